/*
 * Fixed lookup of four taxation forms keyed by FContFormaTributacaoEnum.
 * FContParam.FormaTributacaoEnum casts its stored int to this enum. The constructor subscribes the
 * handler that supplies these rows as InicialValues on OnBeforeLoadValues.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.FCont
{
    public class FContFormaTributacao : TableAdapterDomain<FContFormaTributacaoEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "FContFormaTributacao";
        }

        public FContFormaTributacao() : base (Definition.TableName)
        {
            this.OnBeforeLoadValues += FContFormaTributacao_OnBeforeLoadValues;
        }

        private void FContFormaTributacao_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // Both presumido variants are marked quarterly-only in their text. The list is
            // replaced, not appended, each time.
            base.InicialValues = new List<TableAdapter>()
            {
                new FContFormaTributacao() { ID = FContFormaTributacaoEnum.Real, Description = "Real" },
                new FContFormaTributacao() { ID = FContFormaTributacaoEnum.RealArbitrario, Description = "Real Arbitrado" },
                new FContFormaTributacao() { ID = FContFormaTributacaoEnum.RealPresumido, Description = "Real Presumido (Trimestral)" },
                new FContFormaTributacao() { ID = FContFormaTributacaoEnum.RealPresumidoArbitrario, Description = "Real Presumido Arbitrado (Trimestral)" }               
            };
        }
    }
}
