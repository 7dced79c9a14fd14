/*
 * Defines a domain table whose three rows pair each DmedNaturezaDeclaranteEnum value with a
 * description. It also exposes a public dictionary that maps those same description strings back
 * to the enum values.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.Dmed
{
    public class DmedNaturezaDeclarante : TableAdapterDomain<DmedNaturezaDeclaranteEnum>
    {
        private static readonly string _prestadorServicoSaudeDescricao = "Prestador de serviço de saúde.";
        private static readonly string _operadoraPlanoPrivado = "Operadora de plano privado de assistência à saúde.";
        private static readonly string _prestadorServicoSaudeEOperadoraPlanoPrivado = "Prestador de serviço de saúde e Operadora de plano privado de assistência à saúde.";
        /// <summary>
        /// The keys are the same static strings used as row descriptions in the handler below, so a
        /// stored description can be turned back into its enum value. A description outside these
        /// three throws KeyNotFoundException when looked up with the indexer.
        /// </summary>
        public static Dictionary<string, DmedNaturezaDeclaranteEnum> DescricoesEnumNaturezaDeclarante = new Dictionary<string, DmedNaturezaDeclaranteEnum>
        {
            { _prestadorServicoSaudeDescricao, DmedNaturezaDeclaranteEnum.PrestadorServicoSaude },
            { _operadoraPlanoPrivado, DmedNaturezaDeclaranteEnum.OperadoraPlanoPrivado },
            { _prestadorServicoSaudeEOperadoraPlanoPrivado, DmedNaturezaDeclaranteEnum.PrestadorServicoSaudeEOperadoraPlanoPrivado }
        };

        public DmedNaturezaDeclarante() : base(Definition.TableName)
        {
            // The handler refills InicialValues with the three rows each time the event fires
            // before values are loaded.
            this.OnBeforeLoadValues += DmedNaturezaDeclarante_OnBeforeLoadValues;
        }

        private void DmedNaturezaDeclarante_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            this.InicialValues = new List<TableAdapter>
            {
                new DmedNaturezaDeclarante { ID = DmedNaturezaDeclaranteEnum.PrestadorServicoSaude, Description = _prestadorServicoSaudeDescricao },
                new DmedNaturezaDeclarante { ID = DmedNaturezaDeclaranteEnum.OperadoraPlanoPrivado, Description = _operadoraPlanoPrivado },
                new DmedNaturezaDeclarante { ID = DmedNaturezaDeclaranteEnum.PrestadorServicoSaudeEOperadoraPlanoPrivado, Description = _prestadorServicoSaudeEOperadoraPlanoPrivado }
            };
        }

        /// <summary>
        /// This string, which ends in Enum unlike the class name, is what the constructor hands to
        /// the base as the table name.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DmedNaturezaDeclaranteEnum";
        }
    }
}
