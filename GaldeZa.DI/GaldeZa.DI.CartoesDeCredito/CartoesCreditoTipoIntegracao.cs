/*
 * Defines the lookup table saying whether a card payment is integrated with the company's system.
 * It follows the same pattern as the other lookups: the constructor hooks OnBeforeLoadValues, and
 * the handler sets InicialValues.
 */
using System.Collections.Generic;
using Obberel.DI;


namespace GaldeZa.DI.CartoesDeCredito
{
    /// <summary>
    /// CartoesCredito.CartoesCreditoTipoIntegracaoEnum casts the stored integration code to this
    /// same enum.
    /// </summary>
    public class CartoesCreditoTipoIntegracao : TableAdapterDomain<CartoesCreditoTipoIntegracaoEnum>
    {
        public CartoesCreditoTipoIntegracao()
            : base(Definition.TableName)
        {
            // Runs once per instance, so each entry built inside the handler also subscribes its
            // own handler.
            OnBeforeLoadValues += this.CartoesCreditoTipoIntegracao_OnBeforeLoadValues;
        }

        /// <summary>
        /// Builds a new list of three entries each time the event fires, discarding any earlier
        /// list.
        /// </summary>
        private void CartoesCreditoTipoIntegracao_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new CartoesCreditoTipoIntegracao
                {
                    // NaoDefinido comes first, followed by the integrated option and then the
                    // non-integrated option.
                    ID = CartoesCreditoTipoIntegracaoEnum.NaoDefinido,
                    Description = "Não Definido"
                },
                new CartoesCreditoTipoIntegracao
                {
                    ID = CartoesCreditoTipoIntegracaoEnum.PagamentoIntegradoSistemaEmpresa,
                    Description = "Pagamento Integrado com o Sistema da Empresa"
                },
                new CartoesCreditoTipoIntegracao
                {
                    ID = CartoesCreditoTipoIntegracaoEnum.PagamentoNaoIntegradoSistemaEmpresa,
                    Description = "Pagamento Não Integrado com o Sistema da Empresa"
                }
            };
        }

        /// <summary>
        /// Table name passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "CartoesCreditoTipoIntegracao";
        }
    }
}
