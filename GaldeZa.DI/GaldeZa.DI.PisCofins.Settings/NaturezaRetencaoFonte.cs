/*
 * Defines the withholding-nature options as a domain table of twelve entries: six constants whose
 * text ends in "Regime Não Cumulativo" and six with an RC suffix whose text ends in "Regime
 * Cumulativo". The constructor passes the table name to the base and subscribes a handler. When
 * OnBeforeLoadValues is raised, that handler fills InicialValues by pairing each
 * NaturezaRetencaoFonteEnum member with the constant of the same name. Because the constants are
 * public, other code can read them directly to show or compare the same text.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class NaturezaRetencaoFonte : TableAdapterDomain<NaturezaRetencaoFonteEnum>
    {
        #region Construtores
        /// <summary>
        /// These are public const fields, so their text is copied into any assembly that compiles
        /// against them. Changing a description needs those assemblies rebuilt, or they keep the
        /// old text.
        /// </summary>
        public const string FundacoesFederais = "Retenção por Órgãos, Autarquias e Fundações Federais - Regime Não Cumulativo";
        public const string RetencaoEntidades = "Retenção por outras Entidades da Administração Pública Federal - Regime Não Cumulativo";
        public const string RetençãoPessoasJurídicas = "Retenção por Pessoas Jurídicas de Direito Privado - Regime Não Cumulativo";
        public const string SociedadeCooperativa = "Recolhimento por Sociedade Cooperativa - Regime Não Cumulativo";
        public const string FabricanteMaquinasVeiculos = "Retenção por Fabricante de Máquinas e Veículos - Regime Não Cumulativo";
        public const string OutrasRetencoes = "Outras Retenções - Regime Não Cumulativo";

        /// <summary>
        /// The RC block mirrors the first block one for one, differing only in the regime named at
        /// the end of each text.
        /// </summary>
        public const string FundacoesFederaisRC = "Retenção por Órgãos, Autarquias e Fundações Federais - Regime Cumulativo";
        public const string RetencaoEntidadesRC = "Retenção por outras Entidades da Administração Pública Federal - Regime Cumulativo";
        public const string RetençãoPessoasJurídicasRC = "Retenção por Pessoas Jurídicas de Direito Privado - Regime Cumulativo";
        public const string SociedadeCooperativaRC = "Recolhimento por Sociedade Cooperativa - Regime Cumulativo";
        public const string FabricanteMaquinasVeiculosRC = "Retenção por Fabricante de Máquinas e Veículos - Regime Cumulativo";
        public const string OutrasRetencoesRC = "Outras Retenções - Regime Cumulativo";

        public NaturezaRetencaoFonte() : base(Definition.TableName)
        {
            OnBeforeLoadValues += NaturezaRetencaoFonte_OnBeforeLoadValues;
        }


        #endregion Construtores

        #region Eventos

        private void NaturezaRetencaoFonte_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // List order follows the constants: all six non-cumulative entries come first, then
            // the six cumulative ones. Each entry is a new NaturezaRetencaoFonte whose constructor
            // subscribes its own handler. An enum member added without a line here gets no entry
            // in this list.
            InicialValues = new List<TableAdapter>
            {
                new NaturezaRetencaoFonte{ID = NaturezaRetencaoFonteEnum.FundacoesFederais, Description = FundacoesFederais},
                new NaturezaRetencaoFonte{ID = NaturezaRetencaoFonteEnum.RetencaoEntidades, Description = RetencaoEntidades},
                new NaturezaRetencaoFonte{ID = NaturezaRetencaoFonteEnum.RetençãoPessoasJurídicas, Description = RetençãoPessoasJurídicas},
                new NaturezaRetencaoFonte{ID = NaturezaRetencaoFonteEnum.SociedadeCooperativa, Description = SociedadeCooperativa},
                new NaturezaRetencaoFonte{ID = NaturezaRetencaoFonteEnum.FabricanteMaquinasVeiculos, Description = FabricanteMaquinasVeiculos},
                new NaturezaRetencaoFonte{ID = NaturezaRetencaoFonteEnum.OutrasRetencoes, Description = OutrasRetencoes},
                new NaturezaRetencaoFonte{ID = NaturezaRetencaoFonteEnum.FundacoesFederaisRC, Description = FundacoesFederaisRC},
                new NaturezaRetencaoFonte{ID = NaturezaRetencaoFonteEnum.RetencaoEntidadesRC, Description = RetencaoEntidadesRC},
                new NaturezaRetencaoFonte{ID = NaturezaRetencaoFonteEnum.RetençãoPessoasJurídicasRC, Description = RetençãoPessoasJurídicasRC},
                new NaturezaRetencaoFonte{ID = NaturezaRetencaoFonteEnum.SociedadeCooperativaRC, Description = SociedadeCooperativaRC},
                new NaturezaRetencaoFonte{ID = NaturezaRetencaoFonteEnum.FabricanteMaquinasVeiculosRC, Description = FabricanteMaquinasVeiculosRC},
                new NaturezaRetencaoFonte{ID = NaturezaRetencaoFonteEnum.OutrasRetencoesRC, Description = OutrasRetencoesRC},
            };
        }

        #endregion Eventos

        #region Estruturas

        public struct Definition
        {
            public static readonly string TableName = "NaturezaRetencaoFonteEnum";
        }
        #endregion
    }
}
