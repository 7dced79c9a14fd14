/*
 * Lookup domain for FinalidadeDifToEnum, registered under the table name in Definition. The
 * constructor hooks OnBeforeLoadValues, and its handler supplies three seed entries, Anual, Baixa
 * and Suspensao, with their Portuguese descriptions.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DIF.DIF_TO
{
    public class FinalidadeDifTo : TableAdapterDomain<FinalidadeDifToEnum>
    {
        public FinalidadeDifTo() : base(Definition.TableName)
        {
            OnBeforeLoadValues += OnOnBeforeLoadValues;
        }

        private void OnOnBeforeLoadValues(object sender, TableAdapterEventArgs tableAdapterEventArgs)
        {
            // Each seed entry is a new FinalidadeDifTo, so its own constructor also subscribes
            // this handler.
            InicialValues = new List<TableAdapter>
            {
                new FinalidadeDifTo {ID = FinalidadeDifToEnum.Anual, Description = "Informação Anual"},
                new FinalidadeDifTo {ID = FinalidadeDifToEnum.Baixa, Description = "Baixa Voluntária"},
                new FinalidadeDifTo {ID = FinalidadeDifToEnum.Suspensao, Description = "Suspensão Voluntária"}
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "FinalidadeDifToEnum";
        }
    }
}
