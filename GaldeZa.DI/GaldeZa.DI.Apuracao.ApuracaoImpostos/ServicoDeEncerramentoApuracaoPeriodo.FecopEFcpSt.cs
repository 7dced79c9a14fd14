/*
 * Computes FECOP/FCP totals from the period's movements and turns them into apuração adjustments
 * and summary reports for the closing service. Each entry point first selects the store's
 * adjustment entries for its entity and tax whose category is FECOP deduction or FECOP special
 * debit and whose DataVigencia is not after the period start. It then sums the FCP values of
 * output movements and of input movements. Positive amounts go to _servicoGeracaoAjusteApuracao
 * with a code from ObterCodigoSefazConformeCodAjusteEUf. The FCP ST path also saves a credit,
 * debit and balance report through GerarRelatorioAjuste.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Apuracao.Estados.TaxasSaldos;
using GaldeZa.DI.Fiscal.Apuracao;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Dominio.Apuracao;
using GaldeZa.Dominio.Apuracao.AjusteApuracaoRelatorio;
using GaldeZa.Dominio.ApuracaoImpostos.Resultados;
using TaxOne.Tipos;
using GaldeZa.Dominio.Interno.Ipc;
using GaldeZa.Dominio.Interno.Ipc.Tipos;
using GaldeZa.DI.Impostos.Conferencias;
using TaxOne.Tipos.estruturas;
using TaxOne.Ecf.UI;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {

        /// <summary>
        /// Adds the special-debit adjustment on ValorFcpIcms for the first
        /// AdicionalFECOPDebitoEspecial entry. With considerarEntrada, inputs are netted against
        /// outputs: outputs 100 and inputs 40 give 60, and with false the amount is 100. Nothing is
        /// added when there is no such entry, when the owed balance is not positive, or when the
        /// resulting amount is not positive.
        /// </summary>
        private void ProcessarAjustesFECOPDebitoEspecial(IApuracaoStore apuracaoStore, List<MovimentoAjusteVinculado> impostosFECOP, decimal saldoApuradoDevedor,
            List<Movimento> movimentos, bool considerarEntrada = true)
        {
            var impostoDebitoEspecial = impostosFECOP.FirstOrDefault(c => c.CatImposto == TipoImpostoEnum.AdicionalFECOPDebitoEspecial.To<int>());

            if (impostoDebitoEspecial == null || saldoApuradoDevedor <= 0)
                return;

            // Only movements matching the entry's own operation feed the sums.
            var movimentosFiltrados = movimentos.AplicarFiltroApuracao(impostoDebitoEspecial.OperacaoEnum);

            var valorFcpIcmsSt = movimentosFiltrados.SomenteSaidas().Sum(x => x.ValorFcpIcms);
            var valorFcpIcmsStEntrada = movimentosFiltrados.SomenteEntradas().Sum(x => x.ValorFcpIcms);

            var valorFcpIcmsStParaAjuste = considerarEntrada ? valorFcpIcmsSt - valorFcpIcmsStEntrada : valorFcpIcmsSt;

            if (valorFcpIcmsStParaAjuste <= 0) return;

            _servicoGeracaoAjusteApuracao.AdicionarAjustesFECPRJouPE(apuracaoStore, impostoDebitoEspecial, movimentos, saldoApuradoDevedor, valorFcpIcmsStParaAjuste, ObterCodigoSefazConformeCodAjusteEUf(apuracaoStore, impostoDebitoEspecial.CodAjusteId, apuracaoStore.Estabelecimento.UF));
        }

        /// <summary>
        /// Returns (output total, input total) of ValorFcpIcms over the store's movements, leaving
        /// out Situacao "02" and movements whose value is not positive. The operation filter used
        /// depends on the distinct operations found among the entries.
        /// </summary>
        private (decimal, decimal) CalcularValoresTotaisFCP(IApuracaoStore apuracaoStore, List<MovimentoAjusteVinculado> impostosFECOP)
        {
            var operacoes = impostosFECOP.Select(a => a.OperacaoEnum).Distinct().ToList();

            // With a single distinct operation, the first entry's operation stands for all of
            // them. For example, outputs of 100 and 30 and an input of 20 give (130, 20).
            if (operacoes.Count == 1)
            {
                var impostoParaProcessar = impostosFECOP.First();
                var movimentosFiltradosFcpSt = apuracaoStore.Movimentos
                    .Where(c => c.Situacao != "02" && c.ValorFcpIcms > 0)
                    .AplicarFiltroApuracao(impostoParaProcessar.OperacaoEnum)
                    .ToList();

                return (movimentosFiltradosFcpSt.SomenteSaidas().Sum(x => x.ValorFcpIcms), movimentosFiltradosFcpSt.SomenteEntradas().Sum(x => x.ValorFcpIcms));
            }

            // With two defined operations, the sums accumulate once per entry rather than once per
            // distinct operation.
            if (operacoes.Count == 2 && !operacoes.Contains(IndTipoApuracaoEnum.NaoDefinido))
            {
                decimal valorFcpSt = 0;
                decimal valorFcpStEntrada = 0;

                foreach (var impostoParaProcessar in impostosFECOP)
                {
                    var movimentosFiltradosFcpSt = apuracaoStore.Movimentos
                        .Where(c => c.Situacao != "02" && c.ValorFcpIcms > 0)
                        .AplicarFiltroApuracao(impostoParaProcessar.OperacaoEnum)
                        .ToList();

                    valorFcpSt += movimentosFiltradosFcpSt.SomenteSaidas().Sum(x => x.ValorFcpIcms);
                    valorFcpStEntrada += movimentosFiltradosFcpSt.SomenteEntradas().Sum(x => x.ValorFcpIcms);
                }

                return (valorFcpSt, valorFcpStEntrada);
            }

            // This fallback covers an empty list, more than two operations, or a pair that
            // includes NaoDefinido, and it filters with NaoDefinido.
            var movimentosFiltrados = apuracaoStore.Movimentos
                .Where(c => c.Situacao != "02" && c.ValorFcpIcms > 0)
                .AplicarFiltroApuracao(IndTipoApuracaoEnum.NaoDefinido)
                .ToList();

            return (movimentosFiltrados.SomenteSaidas().Sum(x => x.ValorFcpIcms), movimentosFiltrados.SomenteEntradas().Sum(x => x.ValorFcpIcms));
        }

        /// <summary>
        /// The balance is clamped at zero, so debit 50 and credit 80 report 0 rather than -30,
        /// while the credit and debit fields keep their raw values.
        /// </summary>
        public void GerarRelatorioAjustesFCP(IApuracaoStore apuracaoStore, decimal valorDebito, decimal valorCredito, string imposto)
        {
            var saldoApurado = valorDebito - valorCredito;

            if (saldoApurado < 0)
                saldoApurado = 0;

            var camposRelatorio = new List<CamposRelatorioAjusteApuracao>
            {
                new CamposRelatorioAjusteApuracao
                {
                    Descricao = "Demonstrativo Crédito " + imposto,
                    Valor = valorCredito
                },
                new CamposRelatorioAjusteApuracao
                {
                    Descricao = "Demonstrativo Débito " + imposto,
                    Valor = valorDebito
                },
                new CamposRelatorioAjusteApuracao
                {
                    Descricao = "Demonstrativo " + imposto + " Apurado",
                    Valor = saldoApurado
                }
            };

            GerarRelatorioAjuste(apuracaoStore, camposRelatorio, imposto);
        }

        /// <summary>
        /// Resolves the report repository on each call and saves a new report keyed by the store's
        /// entity, period and tax, with categoria as NomeCategoria.
        /// </summary>
        public void GerarRelatorioAjuste(IApuracaoStore apuracaoStore, List<CamposRelatorioAjusteApuracao> camposRelatorio, string categoria)
        {
            var relatorios = this.Resolve<ITodosOsRelatoriosAjusteApuracao>();

            var relatorio = new RelatorioAjusteApuracao();

            relatorio.EntidadeId = apuracaoStore.EntidadeId;
            relatorio.ApuracaoId = apuracaoStore.ApuracaoPeriodoId;
            relatorio.TipoImposto = apuracaoStore.ImpostoId;
            relatorio.NomeCategoria = categoria;
            relatorio.Campos = camposRelatorio;

            relatorios.Salvar(relatorio);
        }

        /// <summary>
        /// In the PE flow, ValorFcpIcms drives both adjustments, and the work runs only when output
        /// FCP is positive and exceeds input FCP. For example, outputs of 50 and inputs of 50 stop
        /// at the gate.
        /// </summary>
        private void GerarAjustesFECOPPE(IApuracaoStore apuracaoStore, decimal saldoApuradoDevedor)
        {
            // OrderBy is stable, so entries of the same category keep the store's order, and
            // FirstOrDefault in the processors picks the first of them.
            var impostosANDD = apuracaoStore.ImpostosMovimentoAjuste
                .Where(c => c.EntidadeId == apuracaoStore.EntidadeId
                         && c.ImpostoId == apuracaoStore.ImpostoId
                         && (c.CatImposto == TipoImpostoEnum.AdicionalFECOPDeducao.To<int>() || c.CatImposto == TipoImpostoEnum.AdicionalFECOPDebitoEspecial.To<int>())
                         && c.DataVigencia <= apuracaoStore.DataInicio)
                .OrderBy(c => c.CatImposto)
                .ToList();

            if (!impostosANDD.Any()) return;

            var (totalFcpSaida, totalFcpEntrada) = CalcularValoresTotaisFCP(apuracaoStore, impostosANDD);

            if (!(totalFcpSaida > 0 && totalFcpSaida > totalFcpEntrada)) return;
            // Validation happens only after the totals gate, so configurations are not checked
            // when there is nothing to adjust.
            ValidarConfiguracoesFECOP(impostosANDD);

            // The same exclusions as in CalcularValoresTotaisFCP apply here, but no operation
            // filter; each processor applies its own entry's operation.
            var movimentosComValoresFcpIcms = apuracaoStore.Movimentos.Where(c => c.Situacao != "02" && c.ValorFcpIcms > 0).ToList();

            // The deduction is processed before the special debit, and false is passed as the last
            // argument.
            ProcessarAjustesFECOPDeducao(apuracaoStore, impostosANDD, saldoApuradoDevedor, movimentosComValoresFcpIcms, false);

            ProcessarAjustesFECOPDebitoEspecialPE(apuracaoStore, impostosANDD, saldoApuradoDevedor, movimentosComValoresFcpIcms);
        }

        /// <summary>
        /// Works like ProcessarAjustesFECOPDebitoEspecial, except that inputs are never subtracted
        /// and the owed balance only gates the call and is not passed on. The adjustment goes
        /// through AdicionarAjustesFECP with the establishment's UF.
        /// </summary>
        private void ProcessarAjustesFECOPDebitoEspecialPE(IApuracaoStore apuracaoStore, List<MovimentoAjusteVinculado> impostosFECOP, decimal saldoApuradoDevedor,
            List<Movimento> movimentos)
        {
            var impostoDebitoEspecial = impostosFECOP.FirstOrDefault(c => c.CatImposto == TipoImpostoEnum.AdicionalFECOPDebitoEspecial.To<int>());

            if (impostoDebitoEspecial == null || saldoApuradoDevedor <= 0)
                return;

            var movimentosFiltrados = movimentos.AplicarFiltroApuracao(impostoDebitoEspecial.OperacaoEnum);
            var valorFcpIcmsSt = movimentosFiltrados.SomenteSaidas().Sum(x => x.ValorFcpIcms);

            if (valorFcpIcmsSt <= 0) return;

            _servicoGeracaoAjusteApuracao.AdicionarAjustesFECP(apuracaoStore, impostoDebitoEspecial, movimentos, valorFcpIcmsSt, ObterCodigoSefazConformeCodAjusteEUf(apuracaoStore, impostoDebitoEspecial.CodAjusteId, apuracaoStore.Estabelecimento.UF), 3, apuracaoStore.Estabelecimento.UF);
        }

        /// <summary>
        /// Shared by the internal and RJ interstate ST flows, this sums ValorFcpIcmsSt (not
        /// ValorFcpIcms) over outputs and inputs. Both adjustments, special debit first and then
        /// deduction, receive the full net, and each is skipped when the net is not positive. For
        /// example, outputs of 80 and inputs of 30 give 50 to each. The report is saved even when
        /// the net is zero or negative.
        /// </summary>
        private void GerarAjustesFCPSTBase(IApuracaoStore apuracaoStore, string uf, List<MovimentoAjusteVinculado> impostoFECOP, List<Movimento> movimentos)
        {
            ValidarConfiguracoesFECOP(impostoFECOP);
            var valorFcpSt = movimentos.SomenteSaidas().Sum(x => x.ValorFcpIcmsSt);
            var valorFcpStEntrada = movimentos.SomenteEntradas().Sum(x => x.ValorFcpIcmsSt);
            var valorFcpStApurado = valorFcpSt - valorFcpStEntrada;
            ProcessarAjustesFECOPDebitoEspecialICMSST(apuracaoStore, impostoFECOP, movimentos, valorFcpStApurado, uf);
            ProcessarAjustesFECOPDeducaoICMSST(apuracaoStore, impostoFECOP, movimentos, valorFcpStApurado, uf);
            GerarRelatorioAjustesFCP(apuracaoStore, valorFcpSt, valorFcpStEntrada, "FCP ST");
        }

        private void GerarAjustesFCPSTInterno(IApuracaoStore apuracaoStore, string uf)
        {
            // The second OrderBy becomes the primary key, and because LINQ ordering is stable,
            // CatImposto only orders entries with equal DataVigencia. FirstOrDefault downstream
            // therefore picks the earliest-vigência entry of each category.
            var impostosANDD = apuracaoStore.ImpostosMovimentoAjuste
                .Where(c => c.EntidadeId == apuracaoStore.EntidadeId
                         && c.ImpostoId == apuracaoStore.ImpostoId
                         && (c.CatImposto == TipoImpostoEnum.AdicionalFECOPDeducao.To<int>() || c.CatImposto == TipoImpostoEnum.AdicionalFECOPDebitoEspecial.To<int>())
                         && c.DataVigencia <= apuracaoStore.DataInicio)
                .SemOperacaoOuOperacaoInterna()
                .OrderBy(c => c.CatImposto)
                .OrderBy(c => c.DataVigencia)
                .ToList();

            var movimentosFcpStInterna = apuracaoStore.Movimentos
                .Where(c => c.Situacao != "02" && c.ValorFcpIcmsSt > 0)
                .SomenteInternas()
                .ToList();

            // Returns before validation or any report when no internal movement carries FCP ST.
            // The entry list itself may be empty, in which case the processors find no entry and
            // add nothing.
            if (movimentosFcpStInterna == null || !movimentosFcpStInterna.Any())
                return;

            GerarAjustesFCPSTBase(apuracaoStore, uf, impostosANDD, movimentosFcpStInterna);
        }

        private void GerarAjustesFCPSTInterestadualRJ(IApuracaoStore apuracaoStore, string uf)
        {
            var impostosANDD = apuracaoStore.ImpostosMovimentoAjuste
                .Where(c => c.EntidadeId == apuracaoStore.EntidadeId
                         && c.ImpostoId == apuracaoStore.ImpostoId
                         && (c.CatImposto == TipoImpostoEnum.AdicionalFECOPDeducao.To<int>() || c.CatImposto == TipoImpostoEnum.AdicionalFECOPDebitoEspecial.To<int>())
                         && c.DataVigencia <= apuracaoStore.DataInicio)
                .SemOperacaoOuOperacaoInterestadual()
                .OrderBy(c => c.CatImposto)
                .OrderBy(c => c.DataVigencia)
                .ToList();

            // Only interstate movements whose Estado is "RJ" count. With no empty check, the base
            // routine still runs and saves a report with zero totals when the list is empty.
            var movimentosFcpStInterestadualRJ = apuracaoStore.Movimentos
                .Where(c => c.Situacao != "02" && c.ValorFcpIcmsSt > 0 && c.Estado == "RJ")
                .SomenteInterestaduais()
                .ToList();

            GerarAjustesFCPSTBase(apuracaoStore, uf, impostosANDD, movimentosFcpStInterestadualRJ);
        }

        /// <summary>
        /// The SEFAZ code lookup uses the establishment's UF, while the uf argument is the one
        /// passed to AdicionarAjustesFECP.
        /// </summary>
        private void ProcessarAjustesFECOPDebitoEspecialICMSST(IApuracaoStore apuracaoStore, List<MovimentoAjusteVinculado> movimentosAjuste, List<Movimento> movimentos, decimal valorFcpSt, string uf)
        {
            var impostoAjusteDebitoEspecial = movimentosAjuste.FirstOrDefault(c => c.CatImposto == TipoImpostoEnum.AdicionalFECOPDebitoEspecial.To<int>());

            if (impostoAjusteDebitoEspecial == null)
                return;

            if (valorFcpSt <= 0) return;
            _servicoGeracaoAjusteApuracao.AdicionarAjustesFECP(apuracaoStore, impostoAjusteDebitoEspecial, movimentos, valorFcpSt, ObterCodigoSefazConformeCodAjusteEUf(apuracaoStore, impostoAjusteDebitoEspecial.CodAjusteId, apuracaoStore.Estabelecimento.UF), 3, uf);
        }

        /// <summary>
        /// Uses the first deduction entry in the given order, which is the earliest vigência when
        /// called from the internal and RJ flows.
        /// </summary>
        private void ProcessarAjustesFECOPDeducaoICMSST(IApuracaoStore apuracaoStore, List<MovimentoAjusteVinculado> movimentosAjuste, List<Movimento> movimentos, decimal valorFcpSt, string uf)
        {
            var impostoAjusteDeducao = movimentosAjuste.FirstOrDefault(c => c.CatImposto == TipoImpostoEnum.AdicionalFECOPDeducao.To<int>());

            if (impostoAjusteDeducao == null)
                return;

            if (valorFcpSt <= 0) return;
            _servicoGeracaoAjusteApuracao.AdicionarAjustesFECP(apuracaoStore, impostoAjusteDeducao, movimentos, valorFcpSt, ObterCodigoSefazConformeCodAjusteEUf(apuracaoStore, impostoAjusteDeducao.CodAjusteId, apuracaoStore.Estabelecimento.UF), 3, uf);
        }
    }
}
