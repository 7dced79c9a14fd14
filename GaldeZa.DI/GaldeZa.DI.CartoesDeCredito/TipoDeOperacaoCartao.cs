/*
 * Defines the lookup table of card operation types: plain credit/debit, several kinds of voucher,
 * and Pix. Values are supplied through the OnBeforeLoadValues handler attached in the constructor.
 * CartoesCredito stores the chosen code in TipoOperacaoId and exposes it as TipoDeOperacaoEnum.
 */
using System.Collections.Generic;
using Obberel.DI;


namespace GaldeZa.DI.CartoesDeCredito
{
    /// <summary>
    /// Keyed by TipoDeOperacaoEnum, the enum that CartoesCredito.CartoesCreditoTipoOperacaoEnum
    /// casts to.
    /// </summary>
    public class TipoDeOperacaoCartao : TableAdapterDomain<TipoDeOperacaoEnum>
    {
        public TipoDeOperacaoCartao()
            : base(Definition.TableName)
        {
            // The handler is attached per instance, so it runs only when this instance's event
            // fires.
            OnBeforeLoadValues += this.TipoDeOperacao_OnBeforeLoadValues;
        }

        /// <summary>
        /// Replaces InicialValues with six entries on each firing. Both parameters are unused.
        /// </summary>
        private void TipoDeOperacao_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new TipoDeOperacaoCartao
                {
                    // The NaoDefinido member carries the label Crédito/Débito. A row whose
                    // operation code is this member's value shows as an ordinary credit or debit
                    // card.
                    ID = TipoDeOperacaoEnum.NaoDefinido,
                    Description = "Crédito/Débito"
                },
                new TipoDeOperacaoCartao
                {
                    ID = TipoDeOperacaoEnum.ValeAlimentacao,
                    Description = "Vale Alimentação"
                },
                new TipoDeOperacaoCartao
                {
                    ID = TipoDeOperacaoEnum.ValeRefeicao,
                    Description = "Vale Refeição"
                },
                new TipoDeOperacaoCartao
                {
                    ID = TipoDeOperacaoEnum.ValePresente,
                    Description = "Vale Presente"
                },
                new TipoDeOperacaoCartao
                {
                    ID = TipoDeOperacaoEnum.ValeCombustivel,
                    Description = "Vale Combustível"
                },
                new TipoDeOperacaoCartao
                {
                    ID = TipoDeOperacaoEnum.Pix,
                    Description = "Pix"
                }
            };
        }

        /// <summary>
        /// Table name passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "TipoDeOperacaoCartao";
        }
    }
}
