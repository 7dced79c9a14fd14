/*
 * Domain table named by Definition.TableName that maps TipoGiaEnumPR values to descriptions. Its
 * seed rows are supplied through the OnBeforeLoadValues event.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.GIA.GiaPR.TabelasExternasGiaPR
{
    public class TipoGiaPR : TableAdapterDomain<TipoGiaEnumPR>
    {
        public TipoGiaPR() : base(Definition.TableName)
        {
            // The handler is attached in the constructor, so InicialValues is set whenever the
            // base class raises the event before loading values.
            this.OnBeforeLoadValues += this.TipoGiaPR_OnBeforeLoadValues;
        }

        private void TipoGiaPR_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // Two seed rows are defined: Normal and Retificadora.
            InicialValues = new List<TableAdapter> {
                     new TipoGiaPR() { ID=TipoGiaEnumPR.Normal,Description="Normal"},
                     new TipoGiaPR() { ID=TipoGiaEnumPR.Retificadora,Description="Retificadora"}
            };
        }
        public struct Definition
        {
            public static readonly string TableName = "TipoGiaPR";
        }
    }
}
