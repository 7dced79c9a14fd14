/*
 * Domain table keyed by VersaoIntegracaoEnum. When the base adapter raises OnBeforeLoadValues, it
 * seeds two rows, Ginfes and GissOnline, each with a description string.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.Nfse
{
    public class VersaoIntegracao : TableAdapterDomain<VersaoIntegracaoEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "VersaoIntegracao";
        }

        public VersaoIntegracao() : base(Definition.TableName)
        {
            OnBeforeLoadValues += VersaoIntegracao_OnBeforeLoadValues;
        }

        /// <summary>
        /// Replaces InicialValues with a fresh two-row list on every raise. A new enum member is
        /// seeded only if a row for it is added here.
        /// </summary>
        void VersaoIntegracao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>()
                {
                    new VersaoIntegracao(){ID = VersaoIntegracaoEnum.Ginfes, Description = "1.00 - Ginfes" },
                    new VersaoIntegracao(){ID = VersaoIntegracaoEnum.GissOnline, Description = "2.00 - GissOnline" }
                };
        }

        /// <summary>
        /// Chaining to this() subscribes the seed handler before CopyBy copies the source's values.
        /// </summary>
        public VersaoIntegracao(VersaoIntegracao versaoIntegracao) : this()
        {
            CopyBy(versaoIntegracao);
        }
    }
}
