/*
 * Plain settable data record implementing IApuracaoContribuicao: entity, register, PIS and COFINS
 * rates, CST, asset group, CFOP and usage, with no logic.
 */
using GaldeZa.DI.PisCofins.ApuracaoContribuicao;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class ApuracaoContribuicao : IApuracaoContribuicao
    {
        #region Public Properties

        public int EntidadeId { get; set; }

        public string Registro { get; set; }

        public decimal AliqPis { get; set; }

        public decimal AliqCofins { get; set; }

        public string Cst { get; set; }

        public int BensGrupoId { get; set; }

        public string Cfop { get; set; }

        public int Utilizacao { get; set; }

        #endregion Public Properties
    }
}
