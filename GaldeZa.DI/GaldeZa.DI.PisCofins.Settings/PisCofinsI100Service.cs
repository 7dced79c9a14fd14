/*
 * Builds PIS/COFINS I100 records, each carrying nested I200 and I300 records, from ledger lines
 * read per account. For each establishment, the account configurations are grouped by CST, then by
 * field number and account. Each inner group queries the ledger and turns every line into an I300,
 * and those I300s are summed into one I200. The I200s of a CST group are then totalled into one
 * I100. Its PIS and COFINS bases start from the field 02 total, less the field 04 and 05
 * deductions. The two readers resolved in the constructor are the only state shared between calls.
 */
using Obberel.Framework;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.Sped.Models;
using TaxOne.Tipos;
using GaldeZa.Dominio.Sbo.LancamentosContabeis;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Configuracoes.BlocoI;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Enumeradores.BlocoI;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Models.BlocoI;
using GaldeZa.Dominio.FonteDeDadosFiscais.LancamentosContabeis.LancamentosContabeisDoRegistroF120Contribuicoes;
using TaxOne.Ecf.UI;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsI100Service
    {
        /// <summary>
        /// Reader of ledger lines, queried once per field-number and account group in
        /// ObterLinhasLCMs.
        /// </summary>
        private readonly ITodasAsLinhasDoLCMDoSAP _todosLCMs;
        /// <summary>
        /// Reader of the per-account configurations, whose rows for an establishment drive all the
        /// grouping in ObterRegistrosI100PorLCM.
        /// </summary>
        private readonly ITodasAsConfiguracoesContaContabilBlocoI _todasAsConfigCC;

        public PisCofinsI100Service()
        {
            // Both readers are resolved once here, so every call on this instance uses the same
            // pair.
            _todosLCMs = this.Resolve<ITodasAsLinhasDoLCMDoSAP>();
            _todasAsConfigCC = this.Resolve<ITodasAsConfiguracoesContaContabilBlocoI>();
        }

        /// <summary>
        /// Returns one I100 per distinct CST in each establishment's configurations, concatenated
        /// in establishment order. An establishment without configurations adds nothing, and an
        /// empty establishment list gives an empty result. The entity is loaded once and shared by
        /// every ledger query.
        /// </summary>
        public List<PisCofinsI100> ObterRegistrosI100PorLCM(PisCofinsSetting pisCofinsSetting, List<Estabelecimento> estabelecimentos)
        {
            var entidade = DBTaxOne.GetByKey<Entidades.Entidade>(pisCofinsSetting.EntidadeId, "Entidade");
            var todosRegistrosI100 = new List<PisCofinsI100>();

            foreach (var estabelecimento in estabelecimentos)
            {
                // Configurations are looked up by the establishment's Codigo, which is also
                // written as EntidadeId on every record built below.
                var todasConfigs = ObterTodasAsConfiguracoesDeLCMDoRegistroI100(estabelecimento.Codigo);
                //Cria uma lista de I100 (um para cada cst)
                var todosI200 = todasConfigs.GroupBy(c => c.CstPisCofins)
                            .Select(g => new
                            {
                                Configs = g.ToList(),
                                I200List = g.ToList()
                                .GroupBy(c => new { c.NumeroCampo, c.ContaContabil })
                                .Select(grupo => new
                                {
                                    Configs = grupo.ToList(),
                                    I300List = grupo.Take(1).ToList()
                                    .Select(config =>
                                    {
                                        // Because of Take(1), only the first configuration of a
                                        // field-number and account pair queries the ledger. Two
                                        // configurations sharing both therefore produce one set of
                                        // I300s, not two, and the I300 detail code comes from that
                                        // first one.
                                        var lcms = ObterLinhasLCMs(pisCofinsSetting, config, entidade, estabelecimento);
                                        return ObterRegistrosI300PorLcm(lcms, pisCofinsSetting, config, estabelecimento);
                                    })
                                    .SelectMany(registros => registros).ToList()
                                })
                                .Select(primeiroAgrupamento => ObterRegistroI200ApartirDoI300(primeiroAgrupamento.I300List, primeiroAgrupamento.Configs, pisCofinsSetting, entidade, estabelecimento))
                                .ToList()
                            }).Select(segundoAgrupamento => ObterRegistrosI100PorLcm(segundoAgrupamento.I200List, pisCofinsSetting, segundoAgrupamento.Configs, estabelecimento))
                            .ToList();
                todosRegistrosI100.AddRange(todosI200);
            }

            return todosRegistrosI100;
        }
        private IEnumerable<PisCofinsI300> ObterRegistrosI300PorLcm(List<LinhaLancamentoContabilSap> lcms, PisCofinsSetting pisCofinsSetting, ConfiguracaoPorContaContabilBlocoI configNoAgrupamento, Estabelecimento estabelecimento)
        {
            var registrosI300 = new List<PisCofinsI300>();
            foreach (var lcm in lcms)
            {
                var i300 = DBTaxOne.CreateObject<PisCofinsI300>();
                i300.EntidadeId = estabelecimento.Codigo;
                i300.DataMovimento = lcm.RefDate;
                i300.CodDetalhamentoId = configNoAgrupamento.CodigoComplemento;
                // Credit and debit net into an unsigned amount, so a debit-side line counts like a
                // credit-side one: a debit of 250.456 with no credit gives 250.46. Math.Round here
                // rounds halves to even, so 0.125 becomes 0.12.
                i300.ValorDetalhado = Math.Round(Math.Abs(lcm.Credit - lcm.Debit), 2);
                i300.ContaContabil = configNoAgrupamento.ContaContabil;
                registrosI300.Add(i300);
            }
            return registrosI300;
        }
        /// <summary>
        /// Collapses one field-number and account group into a single I200 whose value is the sum
        /// of its I300s; a group whose query returned no lines sums to 0.
        /// </summary>
        private PisCofinsI200 ObterRegistroI200ApartirDoI300(List<PisCofinsI300> registrosI300, List<ConfiguracaoPorContaContabilBlocoI> configsNoAgrupamento, PisCofinsSetting pisCofinsSetting,
            Entidades.Entidade entidade, Estabelecimento estabelecimento)
        {
            var i200 = DBTaxOne.CreateObject<PisCofinsI200>();
            i200.EntidadeId = estabelecimento.Codigo;
            // Dated at the period start, not at any ledger line's date.
            i200.DataMovimento = pisCofinsSetting.DataInicial;
            // FirstOrDefault cannot be null here, because GroupBy yields only non-empty groups.
            i200.NumeroCampoI100 = ObterValorStringDoNumeroCampo(configsNoAgrupamento.FirstOrDefault().NumeroCampo);
            // This four-character cut must match the one in ObterConfiguracaoDaDeducao, which
            // finds a deduction's configuration by comparing against this value.
            i200.CodDetalhamentoId = configsNoAgrupamento.FirstOrDefault().CodigoComplemento.SubstringObterDoInicioAte(4);
            i200.ValorDetalhado = registrosI300.Sum(r => r.ValorDetalhado);
            var cloneI300 = registrosI300.Copy();
            i200.I300List = cloneI300;
            return i200;
        }
        private List<ConfiguracaoPorContaContabilBlocoI> ObterTodasAsConfiguracoesDeLCMDoRegistroI100(int entidadeId)
        {
            return _todasAsConfigCC.ObterTodasPor(entidadeId);
        }
        private List<LinhaLancamentoContabilSap> ObterLinhasLCMs(PisCofinsSetting pisCofinsSetting, ConfiguracaoPorContaContabilBlocoI config, Entidades.Entidade entidade, Estabelecimento estabelecimento)
        {
            // Narrows the query to the setting's date range, the establishment's business place,
            // the entity's company database and ID, and the configuration's account.
            var parametrosBuscaLCM = new ParametrosBuscaLCM(entidade.CompanyDb, pisCofinsSetting.DataInicial, pisCofinsSetting.DataFinal, estabelecimento.BusinessPlaceId, "46", entidade.ID, config.ContaContabil);
            var todosLCMsNoSAP = _todosLCMs.ObterTodasAsLinhasDoLCMDoSAPPorContaContabil(parametrosBuscaLCM);

            return todosLCMsNoSAP.ToList();
        }
        /// <summary>
        /// Totals one CST group's I200s by field number: 02 goes into ValorTotalFaturamento, 04
        /// into ValorTotalGeral and 05 into ValorTotalEspecifico. The CST and both rates come from
        /// the group's first configuration.
        /// </summary>
        private PisCofinsI100 ObterRegistrosI100PorLcm(List<PisCofinsI200> registrosI200, PisCofinsSetting pisCofinsSetting, List<ConfiguracaoPorContaContabilBlocoI> configs, Estabelecimento estabelecimento)
        {
            var config = configs.FirstOrDefault();
            var registroI100 = DBTaxOne.CreateObject<PisCofinsI100>();
            registroI100.EntidadeId = estabelecimento.Codigo;

            var registroNumeroCampo02 = registrosI200.ApenasCom(NumeroCampoIgualA02).Sum(x => x.ValorDetalhado);
            registroI100.ValorTotalFaturamento = registroNumeroCampo02;

            // A CST that does not parse as an integer is stored as 0.
            registroI100.CstPisCofins = ObterCst(config.CstPisCofins);

            var registroNumeroCampo04 = registrosI200.ApenasCom(NumeroCampoIgualA04).Sum(x => x.ValorDetalhado);
            registroI100.ValorTotalGeral = registroNumeroCampo04;

            var registroNumeroCampo05 = registrosI200.ApenasCom(NumeroCampoIgualA05).Sum(x => x.ValorDetalhado);
            registroI100.ValorTotalEspecifico = registroNumeroCampo05;

            var (baseCalculoPis, baseCalculoCofins) = CalcularBasesPisCofins(registroNumeroCampo02, registrosI200, configs);

            registroI100.ValorBasePisPasep = baseCalculoPis;
            registroI100.AliqPisPasep = config.AliqPis;
            // The rate is a percentage: a base of 800 at 1.65 gives 13.20, and the same base at a
            // COFINS rate of 7.6 gives 60.80.
            registroI100.ValorPisPasep = Math.Round((baseCalculoPis * config.AliqPis) / 100, 2);

            registroI100.ValorBaseCofins = baseCalculoCofins;
            registroI100.AliqCofins = config.AliqCofins;
            registroI100.ValorCofins = Math.Round((baseCalculoCofins * config.AliqCofins) / 100, 2);

            registroI100.InformacaoComplementar = string.Empty;
            registroI100.PisCofinsSettingId = pisCofinsSetting.Id;
            registroI100.DataMovimento = pisCofinsSetting.DataInicial;
            var cloneI200 = registrosI200.Copy();
            registroI100.I200List = cloneI200;

            return registroI100;
        }
        /// <summary>
        /// Both bases start at the field 02 total. Each field 04 or 05 I200 is then subtracted from
        /// one or both, according to its configuration's CompoeReducaoBase. A deduction with no
        /// matching configuration, or a flag outside the three handled cases, changes nothing.
        /// </summary>
        private (decimal basePis, decimal baseCofins) CalcularBasesPisCofins(decimal totalReceitas, List<PisCofinsI200> registrosI200, List<ConfiguracaoPorContaContabilBlocoI> configs)
        {
            var baseCalculoPis = totalReceitas;
            var baseCalculoCofins = totalReceitas;

            var todasDeducoes = ObterTodasDeducoes(registrosI200);

            foreach (var deducao in todasDeducoes)
            {
                var configDeducao = ObterConfiguracaoDaDeducao(deducao, configs);
                if (configDeducao != null)
                {
                    AplicarDeducaoNasBases(configDeducao.CompoeReducaoBase, deducao.ValorDetalhado, ref baseCalculoPis, ref baseCalculoCofins);
                }
            }

            // Bases are floored at zero: receipts of 100 with deductions of 150 give -50, which is
            // stored as 0.
            baseCalculoPis = Math.Max(0, baseCalculoPis);
            baseCalculoCofins = Math.Max(0, baseCalculoCofins);

            return (baseCalculoPis, baseCalculoCofins);
        }
        private List<PisCofinsI200> ObterTodasDeducoes(List<PisCofinsI200> registrosI200)
        {
            var deducoes = new List<PisCofinsI200>();
            deducoes.AddRange(registrosI200.ApenasCom(NumeroCampoIgualA04));
            deducoes.AddRange(registrosI200.ApenasCom(NumeroCampoIgualA05));

            return deducoes;
        }
        private void AplicarDeducaoNasBases(CompoeReducaoEnum reducaoEnum, decimal valorDeducao, ref decimal basePis, ref decimal baseCofins)
        {
            switch (reducaoEnum)
            {
                case CompoeReducaoEnum.PIS_E_COFINS:
                    basePis -= valorDeducao;
                    baseCofins -= valorDeducao;
                    break;

                case CompoeReducaoEnum.APENAS_PIS:
                    basePis -= valorDeducao;
                    break;

                case CompoeReducaoEnum.APENAS_COFINS:
                    baseCofins -= valorDeducao;
                    break;
            }
        }
        private ConfiguracaoPorContaContabilBlocoI ObterConfiguracaoDaDeducao(PisCofinsI200 registro, List<ConfiguracaoPorContaContabilBlocoI> configs)
        {
            // Takes the first configuration in the CST group whose cut CodigoComplemento equals
            // the I200's code. A null CodigoComplemento yields null, which matches only an I200
            // whose code is also null.
            return configs.FirstOrDefault(c => c.CodigoComplemento?.SubstringObterDoInicioAte(4) == registro.CodDetalhamentoId);
        }
        private int ObterCst(string cst)
        {
            if (!int.TryParse(cst, out int cstNumber))
            {
                return default(int);
            }
            return cstNumber;
        }
        private string ObterValorStringDoNumeroCampo(NumeroCampoEnum value)
        {
            // Formats the enum's integer value with at least two digits, so 4 becomes "04". The
            // three predicates below compare I200 codes with strings made this same way.
            return ((int)value).ToString("00");
        }
        private bool NumeroCampoIgualA02(PisCofinsI200 registro) => registro.NumeroCampoI100 == ObterValorStringDoNumeroCampo(NumeroCampoEnum.Campo02);

        private bool NumeroCampoIgualA04(PisCofinsI200 registro) => registro.NumeroCampoI100 == ObterValorStringDoNumeroCampo(NumeroCampoEnum.Campo04);

        private bool NumeroCampoIgualA05(PisCofinsI200 registro) => registro.NumeroCampoI100 == ObterValorStringDoNumeroCampo(NumeroCampoEnum.Campo05);
    }

}
