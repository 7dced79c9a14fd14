/*
 * Domain table of DMA filling-obligation options keyed by ObrigacaoPreenchimentoDmaEnum. Just
 * before the values load, the handler sets InicialValues to two rows, SemObrigacao and
 * ComObrigacao, with their descriptions.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.DmaBA.Settings
{
    public class ObrigacaoPreenchimentoDma : TableAdapterDomain<ObrigacaoPreenchimentoDmaEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "ObrigacaoPreenchimentoDma";
        }

        public ObrigacaoPreenchimentoDma() : base(ObrigacaoPreenchimentoDma.Definition.TableName)
        {
            // Subscribed in the constructor, so every instance supplies its initial rows before
            // loading.
            OnBeforeLoadValues += className_OnBeforeLoadValues;
        }

        private void className_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new ObrigacaoPreenchimentoDma{ ID = ObrigacaoPreenchimentoDmaEnum.SemObrigacao, Description = "Sem Obrigação" },
                new ObrigacaoPreenchimentoDma{ ID = ObrigacaoPreenchimentoDmaEnum.ComObrigacao, Description = "Com Obrigação" }
            };
        }

    }
}
