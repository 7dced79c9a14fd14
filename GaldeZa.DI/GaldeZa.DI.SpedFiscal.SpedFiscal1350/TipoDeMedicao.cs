/*
 * Domain table for TipoDeMedicaoEnum. Its seed rows are supplied through the OnBeforeLoadValues
 * event, which the constructor subscribes to.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.SpedFiscal.SpedFiscal1350
{
    public class TipoDeMedicao : TableAdapterDomain<TipoDeMedicaoEnum>
    {

        public struct Definition
        {
            public static readonly string TableName = "TipoDeMedicao";
        }

        public TipoDeMedicao() : base(Definition.TableName)
        {
            OnBeforeLoadValues += TipoDeMedicao_OnBeforeLoadValues;
        }

        void TipoDeMedicao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Supplies the two initial rows, Analogico and Digital, each pairing an enum ID with
            // its display text.
            this.InicialValues = new List<TableAdapter>()
            {
                new TipoDeMedicao() { ID = TipoDeMedicaoEnum.Analogico, Description = "Analógico"},
                new TipoDeMedicao() { ID = TipoDeMedicaoEnum.Digital, Description = "Digital"}
            };
        }
    }
}
