using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.Sbo.LancamentosContabeis;
using GaldeZa.DI.PisCofins.Settings.RegimeCompetenciaCaixa;

namespace GaldeZa.DI.EFDContribuicoes
{
    public partial class ContribStore : IContribStore
    {
        /// <summary>
        /// One movement per grouped entry; rates, CST fallbacks and nature code all come from the
        /// same config key.
        /// </summary>
        private List<MovimentoContrib> CriarMovimentos(IGrouping<dynamic, ConfiguracaoLCMRegimeCompetenciaCaixa> config, IEnumerable<IGrouping<dynamic, LinhaLancamentoContabilComCamposUsuario>> lcmsAgrupados, int entidadeId)
        {
            // Key rates are percentages. The movement keeps them as-is, but tax uses the fraction:
            // AliqPIS 1.65 becomes 0.0165, so a base of 1000 gives VL_PIS 16.5.
            dynamic aliqPis = config.Key.AliqPIS / 100m;
            dynamic aliqCofins = config.Key.AliqCOFINS / 100m;

            var movimentos = lcmsAgrupados.Select(lcm =>
            {
                var totalCredit = lcm.Sum(c => c.Credit - c.Debit);
                // A net debit balance is clamped to zero, so base and tax are never negative.
                // Credit 1000 with debit 1200 nets -200 and becomes 0.
                var valorContabil = totalCredit < 0 ? 0 : totalCredit;

                return new MovimentoContrib
                {
                    //"CST_PIS"
                    CstPis = !String.IsNullOrEmpty(lcm.Key.CstPis) ? lcm.Key.CstPis : config.Key.CSTPIS, //Isso é um tanto esquisito pq o campo é usado de maneiras diferentes nas telas do taxplus.
                    //"ALIQ_PIS"
                    AliqPIS = config.Key.AliqPIS,
                    //"VL_CONTABIL"
                    ValorContabil = valorContabil,
                    //"Cta"
                    AccountCode = lcm.Key.Account,
                    //"VL_BC_PIS"
                    BasePIS = valorContabil,
                    //"VL_PIS"
                    ValorPIS = valorContabil * aliqPis,
                    //"CST_COFINS"
                    CstCOFINS = !String.IsNullOrEmpty(lcm.Key.CstCofins) ? lcm.Key.CstCofins : config.Key.CSTCOFINS, //Isso é um tanto esquisito pq o campo é usado de maneiras diferentes nas telas do taxplus.
                    //"ALIQ_COFINS"
                    AliqCOFINS = config.Key.AliqCOFINS,
                    //"VL_BC_COFINS"
                    BaseCOFINS = valorContabil,
                    //"VL_COFINS"
                    ValorCOFINS = valorContabil * aliqCofins,
                    //"IND_OPER": 1, Débito (Faturamento) 
                    IndOper = "1",
                    Entidade = entidadeId,
                    ObjType = 30,
                    CodigoNaturezaDaReceita = config.Key.CodigoNatureza
                };
            });

            // Materializes the lazy Select so each movement is built once, here.
            return movimentos.ToList();
        }
    }
}
