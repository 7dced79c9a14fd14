/*
 * Supplies the fixed lookup list for IndicadorOperacoesBlocoIEnum through TableAdapterDomain,
 * pairing each enum member with a Portuguese text. Before the base loads its values, the handler
 * fills InicialValues with one instance per member, each carrying the enum value as ID and the
 * matching constant as Description.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    using Obberel.DI;
    using System.Collections.Generic;

    public class IndicadorOperacoesBlocoI : TableAdapterDomain<IndicadorOperacoesBlocoIEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "IndicadorOperacoesBlocoIEnum";
        }

        /// <summary>
        /// These constants become the Description stored for the matching enum member, so editing
        /// one changes the text tied to that code.
        /// </summary>
        public const string OperacoesInstituicoesFinanceirasAssemelhadas = "Exclusivamente operações de Instituições Financeiras e Assemelhadas";
        public const string OperacoesSegurosPrivados = "Exclusivamente operações de Seguros Privados";
        public const string OperacoesPrevidenciaComplementar = "Exclusivamente operações de Previdência Complementar";
        public const string OperacoesCapitalizacao = "Exclusivamente operações de Capitalização";
        public const string OperacoesPlanosAssistenciaSaude = "Exclusivamente operações de Planos de Assistência à Saúde";
        public const string RealizouOperacoes = "Realizou operações referentes a mais de um dos indicadores acima";

        public IndicadorOperacoesBlocoI() : base(Definition.TableName)
        {
            OnBeforeLoadValues += IndicadorOperacoes_OnBeforeLoadValues;
        }

        /// <summary>
        /// Rebuilds InicialValues on every load, with six entries in the order shown. Each entry is
        /// a new instance whose own constructor also subscribes this handler. An enum member added
        /// later gets no entry until a line for it is added here.
        /// </summary>
        private void IndicadorOperacoes_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>()
            {
                new IndicadorOperacoesBlocoI(){ID = IndicadorOperacoesBlocoIEnum.OperacoesInstituicoesFinanceirasAssemelhadas, Description = OperacoesInstituicoesFinanceirasAssemelhadas},
                new IndicadorOperacoesBlocoI(){ID = IndicadorOperacoesBlocoIEnum.OperacoesSegurosPrivados, Description = OperacoesSegurosPrivados},
                new IndicadorOperacoesBlocoI(){ID = IndicadorOperacoesBlocoIEnum.OperacoesPrevidenciaComplementar, Description = OperacoesPrevidenciaComplementar},
                new IndicadorOperacoesBlocoI(){ID = IndicadorOperacoesBlocoIEnum.OperacoesCapitalizacao, Description = OperacoesCapitalizacao},
                new IndicadorOperacoesBlocoI(){ID = IndicadorOperacoesBlocoIEnum.OperacoesPlanosAssistenciaSaude, Description = OperacoesPlanosAssistenciaSaude},
                new IndicadorOperacoesBlocoI(){ID = IndicadorOperacoesBlocoIEnum.RealizouOperacoes, Description = RealizouOperacoes},
            };
        }
    }
}
