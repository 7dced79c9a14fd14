using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.FonteDeDadosFiscais.LancamentosContabeis.LancamentosContabeisDoRegistroF120Contribuicoes;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Configuracoes.BlocoI;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Enumeradores.BlocoI;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Models.BlocoI;
using GaldeZa.Dominio.Sbo.LancamentosContabeis;

namespace GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Servicos.BlocoI
{
    /// <summary>Os dados de uma geração automática do bloco I para um estabelecimento.</summary>
    public class ParametrosGeracaoBlocoI
    {
        public int PisCofinsId { get; set; }
        public int EntidadeId { get; set; }
        /// <summary>
        /// Used both to look up the configurations and as EntidadeId of every generated record,
        /// while EntidadeId and BplId only go into the ledger search.
        /// </summary>
        public int CodigoEstabelecimento { get; set; }
        public string CompanyDb { get; set; }
        public int BplId { get; set; }
        /// <summary>
        /// Inicio becomes DataMovimento of each I100 and I200, and Inicio to Fim is the ledger
        /// search period.
        /// </summary>
        public DateTime Inicio { get; set; }
        public DateTime Fim { get; set; }
    }

    public interface ITodosOsRegistrosI100
    {
        void Incluir(params PisCofinsI100LinqModel[] registros);
        /// <summary>Remove os I100 gerados automaticamente do estabelecimento no período, com os seus I200 e I300.</summary>
        void RemoverGeradosAutomaticamente(int entidadeId, DateTime inicio, DateTime fim);
    }

    public interface ITodosOsRegistrosI200
    {
        void Incluir(params PisCofinsI200LinqModel[] registros);
    }

    public interface ITodosOsRegistrosI300
    {
        void Incluir(params PisCofinsI300LinqModel[] registros);
    }

    /// <summary>
    /// Gera os registros I100, I200 e I300 das contas contábeis configuradas para o bloco I: um I100 por CST, um I200
    /// por campo do I100 e conta, um I300 por lançamento da conta no período. As deduções (campos 04 e 05) reduzem a
    /// base do PIS, da COFINS ou das duas, como a configuração diz.
    /// </summary>
    public class BlocoIServico
    {
        /// <summary>
        /// This transaction type is passed in every ledger search made by ObterLinhas.
        /// </summary>
        private const string TipoDeTransacaoDosLancamentos = "46";
        private readonly ITodasAsLinhasDoLCMDoSAP _todasAsLinhasDoLcm;
        private readonly ITodasAsConfiguracoesContaContabilBlocoI _todasAsConfiguracoes;
        private readonly ITodosOsRegistrosI100 _registrosI100;

        public BlocoIServico(ITodasAsLinhasDoLCMDoSAP todasAsLinhasDoLcm, ITodasAsConfiguracoesContaContabilBlocoI todasAsConfiguracoes,
            ITodosOsRegistrosI100 registrosI100, ITodosOsRegistrosI200 registrosI200, ITodosOsRegistrosI300 registrosI300)
        {
            _todasAsLinhasDoLcm = todasAsLinhasDoLcm;
            _todasAsConfiguracoes = todasAsConfiguracoes;
            _registrosI100 = registrosI100;
        }

        public void RemoverRegistrosBlocoIAutomaticos(int codigoEstabelecimento, DateTime inicio, DateTime fim)
        {
            _registrosI100.RemoverGeradosAutomaticamente(codigoEstabelecimento, inicio, fim);
        }

        /// <summary>
        /// Appends one I100 per distinct CST to the caller's list and keeps the entries already in
        /// it; with no configurations nothing is added.
        /// </summary>
        public void GerarRegistrosBlocoIAutomaticos(ParametrosGeracaoBlocoI parametros, ref List<PisCofinsI100LinqModel> registrosI100)
        {
            foreach (var configsDoCst in _todasAsConfiguracoes.ObterTodasPor(parametros.CodigoEstabelecimento).GroupBy(c => c.CstPisCofins))
            {
                var configs = configsDoCst.ToList();
                // For example, configurations (field 02, account A), (field 04, account B) and a
                // second (field 02, account A) give two I200 groups: (02, A) and (04, B).
                var i200s = configs
                    .GroupBy(c => new { c.NumeroCampo, c.ContaContabil })
                    .Select(grupo => CriarI200(parametros, grupo.ToList()))
                    .ToList();
                registrosI100.Add(CriarI100(parametros, configs, i200s));
            }
        }

        private PisCofinsI200LinqModel CriarI200(ParametrosGeracaoBlocoI parametros, List<ConfiguracaoPorContaContabilBlocoI> configs)
        {
            // A group built by GroupBy is never empty, so First always finds a configuration.
            var config = configs.First();
            // Only the group's first configuration drives the ledger search, so repeated
            // configurations for the same field and account do not read the lines twice. Each
            // value is the absolute difference of credit and debit, rounded to two places, so
            // debit 0 and credit 150.456 give 150.46.
            var i300s = configs.Take(1).SelectMany(c => ObterLinhas(parametros, c).Select(lcm => new PisCofinsI300LinqModel
            {
                EntidadeId = parametros.CodigoEstabelecimento,
                DataMovimento = lcm.RefDate,
                CodDetalhamentoId = c.CodigoComplemento,
                ValorDetalhado = Math.Round(Math.Abs(lcm.Credit - lcm.Debit), 2),
                ContaContabil = c.ContaContabil,
                GeradoAutomatico = true
            })).ToList();

            return new PisCofinsI200LinqModel
            {
                EntidadeId = parametros.CodigoEstabelecimento,
                DataMovimento = parametros.Inicio,
                NumeroCampoI100 = NumeroDoCampo(config.NumeroCampo),
                CodDetalhamentoId = (config.CodigoComplemento ?? string.Empty).Length > 4 ? config.CodigoComplemento.Substring(0, 4) : config.CodigoComplemento,
                ValorDetalhado = i300s.Sum(r => r.ValorDetalhado),
                ContaContabil = config.ContaContabil,
                GeradoAutomatico = true,
                i300s = i300s
            };
        }

        private IEnumerable<LinhaLancamentoContabilSap> ObterLinhas(ParametrosGeracaoBlocoI parametros, ConfiguracaoPorContaContabilBlocoI config)
        {
            var busca = new ParametrosBuscaLCM(parametros.CompanyDb, parametros.Inicio, parametros.Fim, parametros.BplId,
                TipoDeTransacaoDosLancamentos, parametros.EntidadeId, config.ContaContabil);
            // A null result counts as no lines, which gives an I200 with value 0 and no I300s.
            return _todasAsLinhasDoLcm.ObterTodasAsLinhasDoLCMDoSAPPorContaContabil(busca) ?? Enumerable.Empty<LinhaLancamentoContabilSap>();
        }

        private static PisCofinsI100LinqModel CriarI100(ParametrosGeracaoBlocoI parametros, List<ConfiguracaoPorContaContabilBlocoI> configs, List<PisCofinsI200LinqModel> i200s)
        {
            var config = configs.First();
            // Both bases start from the field 02 total and are then lowered by the field 04 and 05
            // I200s.
            var faturamento = SomaDoCampo(i200s, NumeroCampoEnum.Campo02);
            var basePis = faturamento;
            var baseCofins = faturamento;

            foreach (var deducao in i200s.Where(i => i.NumeroCampoI100 == NumeroDoCampo(NumeroCampoEnum.Campo04) || i.NumeroCampoI100 == NumeroDoCampo(NumeroCampoEnum.Campo05)))
            {
                // The deduction is matched back to its configuration by account and by the same
                // two-digit field text.
                var configDaDeducao = configs.FirstOrDefault(c => c.ContaContabil == deducao.ContaContabil && NumeroDoCampo(c.NumeroCampo) == deducao.NumeroCampoI100);
                if (configDaDeducao == null)
                    continue;
                // APENAS_COFINS skips the PIS base, APENAS_PIS skips the COFINS base, and any
                // other value reduces both. With revenue 1000 and a field 04 deduction of 200
                // marked APENAS_PIS, the PIS base is 800 and the COFINS base stays 1000.
                if (configDaDeducao.CompoeReducaoBase != CompoeReducaoEnum.APENAS_COFINS)
                    basePis -= deducao.ValorDetalhado;
                if (configDaDeducao.CompoeReducaoBase != CompoeReducaoEnum.APENAS_PIS)
                    baseCofins -= deducao.ValorDetalhado;
            }

            // Deductions larger than the revenue end at zero: deductions of 1200 against 1000 give
            // a base of 0, not -200.
            basePis = Math.Max(0, basePis);
            baseCofins = Math.Max(0, baseCofins);

            return new PisCofinsI100LinqModel
            {
                EntidadeId = parametros.CodigoEstabelecimento,
                DataMovimento = parametros.Inicio,
                PisCofinsSettingId = parametros.PisCofinsId,
                CstPisCofins = int.TryParse(config.CstPisCofins, out var cst) ? cst : 0,
                ValorTotalFaturamento = faturamento,
                ValorTotalGeral = SomaDoCampo(i200s, NumeroCampoEnum.Campo04),
                ValorTotalEspecifico = SomaDoCampo(i200s, NumeroCampoEnum.Campo05),
                ValorBasePisPasep = basePis,
                AliqPisPasep = config.AliqPis,
                ValorPisPasep = Math.Round(basePis * config.AliqPis / 100, 2),
                ValorBaseCofins = baseCofins,
                AliqCofins = config.AliqCofins,
                ValorCofins = Math.Round(baseCofins * config.AliqCofins / 100, 2),
                InformacaoComplementar = string.Empty,
                GeradoAutomatico = true,
                i200s = i200s
            };
        }

        private static decimal SomaDoCampo(List<PisCofinsI200LinqModel> i200s, NumeroCampoEnum campo) =>
            i200s.Where(i => i.NumeroCampoI100 == NumeroDoCampo(campo)).Sum(i => i.ValorDetalhado);

        /// <summary>
        /// Formats the enum's numeric value with two digits, so 4 becomes "04". Every field
        /// comparison here relies on this same formatting.
        /// </summary>
        private static string NumeroDoCampo(NumeroCampoEnum campo) => ((int)campo).ToString("00");
    }
}
