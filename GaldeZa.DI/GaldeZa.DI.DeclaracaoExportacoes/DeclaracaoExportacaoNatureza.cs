/*
 * Supplies the fixed set of natures an export declaration can have, through a domain table keyed
 * by NaturezaEnum.
 */
using Obberel.Core;
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.DeclaracaoExportacoes
{
    public class DeclaracaoExportacaoNatureza : TableAdapterDomain<NaturezaEnum>
    {
        public DeclaracaoExportacaoNatureza() : base(Definition.TableName)
        {
            this.OnBeforeLoadValues += DeclaracaoExportacaoNatureza_OnBeforeLoadValues;
        }

        public struct Definition
        {
            public static readonly string TableName = "DeclaracaoExportacaoNatureza";
        }

        /// <summary>
        /// Before the values are loaded, InicialValues is set to exactly two rows, Exportação
        /// Direta and Exportação Indireta, each keyed by its NaturezaEnum member.
        /// </summary>
        private void DeclaracaoExportacaoNatureza_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            this.InicialValues = new List<TableAdapter>
            {
                new DeclaracaoExportacaoNatureza
                {
                    ID = NaturezaEnum.ExportacaoDireta,
                    Description = "Exportação Direta"
                },
                new DeclaracaoExportacaoNatureza
                {
                    ID = NaturezaEnum.ExportacaoIndireta,
                    Description = "Exportação Indireta"
                }
            };
        }

        /// <summary>
        /// Chains to the parameterless constructor so the load handler is attached before CopyBy
        /// copies the source.
        /// </summary>
        public DeclaracaoExportacaoNatureza(DeclaracaoExportacaoNatureza pDeclaracaoExportacaoNatureza) : this()
        {
            CopyBy(pDeclaracaoExportacaoNatureza);
        }
    }
}
