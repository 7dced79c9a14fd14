/*
 * Provides a lookup table named OrigemCredito whose initial rows pair each OrigemCreditoEnum value
 * with a caption; the handler that sets them is subscribed to the before-load event in the
 * constructor.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class OrigemCredito : TableAdapterDomain<OrigemCreditoEnum>
    {
        public const string MercadoInterno = "Operação no Mercado Interno";
        public const string Importacao = "Operação de Importação";
        public const string ValorEmBranco = "Não Informado";
        public struct Definition
        {
            public static readonly string TableName = "OrigemCredito";
        }

        public OrigemCredito()
            : base(Definition.TableName)
        {
            OnBeforeLoadValues += OrigemCredito_OnBeforeLoadValues;
        }

        /// <summary>
        /// Builds three rows, one per caption constant above, and assigns a fresh list each time
        /// the event fires.
        /// </summary>
        private void OrigemCredito_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter> {
                new OrigemCredito { ID =  OrigemCreditoEnum.MercadoInterno, Description = MercadoInterno },
                new OrigemCredito { ID =  OrigemCreditoEnum.Importacao, Description = Importacao },
                new OrigemCredito { ID =  OrigemCreditoEnum.ValorEmBranco, Description = ValorEmBranco },
            };
        }
    }
}
