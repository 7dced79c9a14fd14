/*
 * Supplies the status lookup for Bloco rows: before its values load, it seeds three entries keyed
 * by SatatusBlocoEnum, namely Nenhum, Aberto and Fechado.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.Nfse.Bloco
{
    public class SatatusBloco : TableAdapterDomain<SatatusBlocoEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "SatatusBloco";
        }
        public SatatusBloco() : base(Definition.TableName)
        {
            OnBeforeLoadValues += SatatusBloco_OnBeforeLoadValues;
        }

        void SatatusBloco_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Aberto carries the label Ativo and Fechado the label Inativo;
            // ServicoDeBloco.ObterBloco creates every block as Aberto.
            InicialValues = new List<TableAdapter>()
            {
                new SatatusBloco(){ID = SatatusBlocoEnum.Nenhum, Description = "Não informado"},
                new SatatusBloco(){ID = SatatusBlocoEnum.Aberto, Description = "Ativo"},
                new SatatusBloco(){ID = SatatusBlocoEnum.Fechado, Description = "Inativo"},
            };
        }
    }
}
