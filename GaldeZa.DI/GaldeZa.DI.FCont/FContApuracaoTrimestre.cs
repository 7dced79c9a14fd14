/*
 * Fixed lookup of five per-quarter apuração states, each pairing a FContApuracaoTrimestreEnum
 * value with a Portuguese description. The constructor subscribes a handler that, whenever
 * OnBeforeLoadValues fires, gives the base InicialValues a freshly built list of these rows.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.FCont
{
    public class FContApuracaoTrimestre : TableAdapterDomain<FContApuracaoTrimestreEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "FContApuracaoTrimestre";
        }

        public FContApuracaoTrimestre() : base (Definition.TableName)
        {
            this.OnBeforeLoadValues += FContApuracaoTrimestre_OnBeforeLoadValues;
        }

        private void FContApuracaoTrimestre_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // The list is replaced, not appended to, on each firing, so changes to an earlier
            // InicialValues list do not carry over.
            base.InicialValues = new List<TableAdapter>()
            {
                new FContApuracaoTrimestre() { ID = FContApuracaoTrimestreEnum.ForaPeriodoEscrituracao, Description = "Fora do Período da escrituração" },
                new FContApuracaoTrimestre() { ID = FContApuracaoTrimestreEnum.Real, Description = "Real" },
                new FContApuracaoTrimestre() { ID = FContApuracaoTrimestreEnum.Arbitrado, Description = "Arbitrado" },
                new FContApuracaoTrimestre() { ID = FContApuracaoTrimestreEnum.Presumido, Description = "Presumido (Somente Trimestral)" },
                new FContApuracaoTrimestre() { ID = FContApuracaoTrimestreEnum.Inativo, Description = "Inativo (Somente Trimestral)" }               
            };
        }
    }
}
