/*
 * Supplies the fixed choices for the CriterioReconhecimentoDctfEnum domain table, one entry per
 * listed CriterioReconhecimentoDctfEnum member. The constructor passes the table name to
 * TableAdapterDomain and attaches a handler to OnBeforeLoadValues. Each time that event fires, the
 * handler installs a fresh six-entry list in InicialValues. The display texts live in Definition,
 * so the seeded list and any other code that reads Definition use the same strings.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DCTF.Settings
{
    public class CriterioReconhecimento : TableAdapterDomain<CriterioReconhecimentoDctfEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "CriterioReconhecimentoDctfEnum";

            /// <summary>
            /// Exactly one entry below uses each description. Editing a string here changes the
            /// label in the seeded list and wherever else that field is read.
            /// </summary>
            public static readonly string DescricaoNaoPreenchido = "Não preenchido";
            public static readonly string DescricaoRegimeCaixa = "Regime de Caixa";
            public static readonly string DescricaoRegimeCompetencia = "Regime de Competência";
            public static readonly string DescricaoRegimeCaixaMinisterial = "Regime de Caixa – Portaria Ministerial";
            public static readonly string DescricaoNaoSeAplica = "Não se aplica";
            public static readonly string DescricaoSemAlteracaoRegime = "Sem alteração do regime";
        }

        public CriterioReconhecimento()
            : base(Settings.CriterioReconhecimento.Definition.TableName)
        {
            this.OnBeforeLoadValues += CriterioReconhecimento_OnBeforeLoadValues;
        }

        void CriterioReconhecimento_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            base.InicialValues = new List<TableAdapter>() 
            {
                new CriterioReconhecimento(){ ID = CriterioReconhecimentoDctfEnum.NãoPreenchido, Description = Definition.DescricaoNaoPreenchido},
                new CriterioReconhecimento(){ ID = CriterioReconhecimentoDctfEnum.RegimeCaixa, Description = Definition.DescricaoRegimeCaixa},
                new CriterioReconhecimento(){ ID = CriterioReconhecimentoDctfEnum.RegimeCompetência, Description = Definition.DescricaoRegimeCompetencia},
                new CriterioReconhecimento(){ ID = CriterioReconhecimentoDctfEnum.RegimeCaixaPortariaMinisterial, Description = Definition.DescricaoRegimeCaixaMinisterial},
                new CriterioReconhecimento(){ ID = CriterioReconhecimentoDctfEnum.NãoAplica, Description = Definition.DescricaoNaoSeAplica},
                new CriterioReconhecimento(){ ID = CriterioReconhecimentoDctfEnum.SemAlteraçãoRegime, Description = Definition.DescricaoSemAlteracaoRegime}
            };
        }
    }
}
