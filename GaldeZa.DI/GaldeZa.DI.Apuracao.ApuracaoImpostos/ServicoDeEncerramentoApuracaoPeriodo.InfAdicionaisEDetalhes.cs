/*
 * Builds the closing records for an apportionment period from the store's movements and configured
 * rules. ObterImpostosRecolhimentos picks the collection rules that apply to the establishment.
 * GerarInfAdicionaisAutomatico routes by the establishment's UF to a RS or MT generator. Each
 * generator turns matching movements into ApuracaoPeriodoInfAdicional rows marked Automatico.
 * GerarDetalhesDoDebitoEspecial walks grouped adjustment settings whose codes are group "5"
 * adjustments, then runs the FECOP and FCP paths. Every record is saved through Add or Update as
 * soon as it is filled, and FecharPeriodoApuracao marks the period closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Apuracao.ApuracaoImpostos;
using GaldeZa.DI.Apuracao.InormacoesAdicionais;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos {
    public partial class ServicoDeEncerramentoApuracaoPeriodo {
        /// <summary>
        /// A null or empty estado falls back to the establishment UF, and a null or zero idImposto
        /// to the store's ImpostoId. Rows for the store's own entity win. Only when there are none
        /// are rows with EntidadeId 0 returned, so those act as a shared default. For example, with
        /// rows for entities 0 and 7 and EntidadeId 7, only entity 7's rows come back. The result
        /// may be empty.
        /// </summary>
        private List<ImpostoRecolhimento> ObterImpostosRecolhimentos(IApuracaoStore apuracaoStore, String estado = null, Int32? idImposto = null) {
            var ufEstabelecimento  = estado.StringEhNulaOuVazia() ? apuracaoStore.Estabelecimento.UF : estado;
            var impostoId = idImposto.IsZeroOrNull() ? apuracaoStore.ImpostoId : idImposto;
            var entidadeId = apuracaoStore.EntidadeId;
            var impostosRecolhimento = apuracaoStore.ImpostosRecolhimento.Where(c => c.ImpostoId == impostoId && c.Estado == ufEstabelecimento);
            if (impostosRecolhimento.Any(c => c.EntidadeId == entidadeId)) {
                return impostosRecolhimento.Where(c => c.EntidadeId == entidadeId).ToList();
            }
            return impostosRecolhimento.Where(c => c.EntidadeId == 0).ToList();
        }
        private void GerarInfAdicionaisAutomatico(IApuracaoStore _ApuracaoStore) {
            var _estabelecimento = _ApuracaoStore.Estabelecimento.UF;

            // Any UF outside UnidadesFederativasInfAdicionalAutomatico generates nothing. A listed
            // UF other than RS or MT also falls through both checks below.
            if (!UnidadesFederativasInfAdicionalAutomatico.Contains(_estabelecimento))
                return;

            if (_estabelecimento.Equals("RS"))
                GerarInfAdicionalAutomaticoRS(_ApuracaoStore);

            if (_estabelecimento.Equals("MT"))
                GerarInfAdicionalAutomaticoMT(_ApuracaoStore);
        }
        private void GerarInfAdicionalAutomaticoRS(IApuracaoStore apuracaoStore) {
            // Rules with an empty CNPJ apply to every establishment. Grouping by code, CFOP, CST
            // and NCM yields at most one record per distinct combination.
            var _apuracaoPeriodoInfAdicionalAutomatico = apuracaoStore.ApuracaoPeriodoInfAdicionalAutomaticoICMS.Where(x => string.IsNullOrEmpty(x.Cnpj) || x.Cnpj.Equals(apuracaoStore.Estabelecimento.CNPJ)).GroupBy(o => new { o.CodInfAdicional, o.CodCFOP, o.CodCST, o.CodNCM }).ToList();

            foreach (var item in _apuracaoPeriodoInfAdicionalAutomatico) {
                var _movimentos = new List<Movimento>();

                // An empty NCM in the rule means the NCM filter is not applied.
                if (string.IsNullOrEmpty(item.Key.CodNCM)) {
                    _movimentos = apuracaoStore.Movimentos.SomenteComCfops(item.Key.CodCFOP).SomenteComCstIcms(item.Key.CodCST).ToList();
                }
                else {
                    _movimentos = apuracaoStore.Movimentos.SomenteComCfops(item.Key.CodCFOP).SomenteComCstIcms(item.Key.CodCST).SomenteComNcm(item.Key.CodNCM).ToList();
                }

                if (!_movimentos.IsEmpty()) {
                    // The value is the summed ICMS base of the matching movements. The description
                    // and complement come from the first rule in the group.
                    var _total = _movimentos.Sum(x => x.VlrBcIcms);

                    var _infAdicionalMovimento = DBTaxOne.CreateObject<ApuracaoPeriodoInfAdicional>();
                    _infAdicionalMovimento.PeriodoId = apuracaoStore.ApuracaoPeriodoId;
                    _infAdicionalMovimento.CodInfAdicional = item.Key.CodInfAdicional;
                    _infAdicionalMovimento.Valor = _total;
                    _infAdicionalMovimento.DescInfAdicional = item.First().Descricao;
                    _infAdicionalMovimento.Complemento = item.First().DescComplementar;
                    _infAdicionalMovimento.Origem = OrigemStatusEnum.Automatico;
                    _infAdicionalMovimento.Add();
                }
            }
        }
        private void GerarInfAdicionalAutomaticoMT(IApuracaoStore apuracaoStore) {
            // Grouping here is by code, AgrupadorE115 and complement text, so one group may hold
            // several CFOP, CST and NCM values that are combined into filters.
            var _apuracaoPeriodoInfAdicionalAutomatico = apuracaoStore.ApuracaoPeriodoInfAdicionalAutomaticoICMS.Where(x => string.IsNullOrEmpty(x.Cnpj) || x.Cnpj.Equals(apuracaoStore.Estabelecimento.CNPJ)).GroupBy(o => new { o.CodInfAdicional, o.AgrupadorE115, o.DescComplementar }).ToList();

            foreach (var item in _apuracaoPeriodoInfAdicionalAutomatico) {
                var _movimentos = new List<Movimento>();

                // A group without AgrupadorE115 leaves _movimentos empty and produces no record.
                if (!string.IsNullOrEmpty(item.Key.AgrupadorE115)) {
                    var _cfops = item.Select(x => x.CodCFOP).Distinct().ToArray();
                    var _csts = item.Select(x => x.CodCST).Distinct().ToArray();
                    // Empty NCMs are dropped. A group whose NCMs are all empty therefore skips the
                    // NCM filter, and the CFOP and CST filters likewise apply only when values
                    // exist.
                    var _ncms = item.Select(x => x.CodNCM).Distinct().Where(x => !string.IsNullOrEmpty(x)).ToArray();

                    var _movimentosE115 = apuracaoStore.Movimentos.SomenteComAgrupadorE115(item.Key.AgrupadorE115).SomenteNaoCancelados();

                    if (_cfops.Any())
                        _movimentosE115 = _movimentosE115.SomenteComCfops(_cfops);
                    if (_csts.Any())
                        _movimentosE115 = _movimentosE115.SomenteComCstIcms(_csts);
                    if (_ncms.Any())
                        _movimentosE115 = _movimentosE115.SomenteComNcm(_ncms);

                    _movimentos = _movimentosE115.ToList();
                }

                if (!_movimentos.IsEmpty()) {
                    var _total = _movimentos.Sum(x => x.VlrIcmsOperacaoTotal);
                    // Only the first movement's rate is applied to the whole total, and no
                    // movements means a rate of 0.
                    var _aliquotaIcmsDestacado = _movimentos.FirstOrDefault()?.AliqIcmsDestacado ?? 0;

                    var _complemento = _total * (_aliquotaIcmsDestacado / 100);

                    // A zero result, for example when no rate is set, adds nothing.
                    if (!_complemento.IsZeroOrNull()) {
                        var _infAdicionalMovimento = DBTaxOne.CreateObject<ApuracaoPeriodoInfAdicional>();
                        _infAdicionalMovimento.PeriodoId = apuracaoStore.ApuracaoPeriodoId;
                        _infAdicionalMovimento.CodInfAdicional = item.Key.CodInfAdicional;
                        _infAdicionalMovimento.Valor = _complemento;
                        _infAdicionalMovimento.DescInfAdicional = item.First().Descricao;
                        _infAdicionalMovimento.Complemento = item.Key.DescComplementar;
                        _infAdicionalMovimento.Origem = OrigemStatusEnum.Automatico;
                        _infAdicionalMovimento.Add();
                    }
                }
            }

        }
        /// <summary>
        /// Creates one detail record per call. It starts with code "000", the period end date as
        /// due date, and the summary's amount to pay.
        /// </summary>
        private void GerarDetalhesImpostoRecolher(IApuracaoStore apuracaoStore, ApuracaoPeriodoResumo apuracaoResumo, IEnumerable<ImpostoRecolhimento> icmsRecolhimento) {
            var periodoDetalhe = DBTaxOne.CreateObject<ApuracaoPeriodoDetalhe>();
            string _CodigoRecolhimento = "000";
            // Detalhes do periodo apuracao //
            periodoDetalhe.PeriodoApuracaoId = apuracaoResumo.PeriodoApuracao;
            periodoDetalhe.UF = apuracaoResumo.UF;
            periodoDetalhe.CodigoObrigacao = _CodigoRecolhimento;
            periodoDetalhe.DataVencimentoObrigacao = apuracaoStore.DataFinal;
            periodoDetalhe.ValorRecolher = apuracaoResumo.ValorImpostoRecolher;
            // Each collection rule overwrites the same fields, so with several rules only the last
            // one's values are saved. With no rules the defaults stay. The due date is DataFinal
            // plus DiasVencimento days, e.g. a period ending on the 31st with 10 days falls due on
            // the 10th of the next month.
            foreach (var item in icmsRecolhimento) {
                periodoDetalhe.CodigoObrigacao = item.CodigoRecolhimento;
                periodoDetalhe.CodigoReceita = item.CodigoReceita;
                periodoDetalhe.DataVencimentoObrigacao = apuracaoStore.DataFinal.AddDays(item.DiasVencimento.To<Int32>());
                
            }
            periodoDetalhe.Add();
        }
        private void FecharPeriodoApuracao(ApuracaoPeriodo periodoApuracao) {
            // The status change is written immediately through Update.
            periodoApuracao.StatusEnum = StatusPeriodoEnum.Fechado;
            periodoApuracao.Update();
        }
        private void GerarDetalhesDoDebitoEspecial(IApuracaoStore apuracaoStore, ApuracaoPeriodoResumo apuracaoResumo
            , int impostoicms) {
            // Keeps adjustments for this entity and tax, whose category is in
            // _tipoImpostoIcmsDebitoEspecial and whose effective date is on or before the period
            // start. Rows sharing category, code, obligation, revenue code and due days collapse
            // into one group.
            var agruparporcodigoajuste = apuracaoStore.ImpostosMovimentoAjuste
                .Where(c => c.EntidadeId == apuracaoStore.EntidadeId
                            && c.ImpostoId == apuracaoStore.ImpostoId
                            && _tipoImpostoIcmsDebitoEspecial.Contains(c.CatImposto)
                            && c.DataVigencia <= apuracaoStore.DataInicio).GroupBy(
                    c => new {c.CatImposto, c.CodAjusteId, c.CodigoObrigacao, c.CodigoReceita, c.DiasVencimento})
                .ToList();
            
            // Counts every group, including those skipped below, and this count is passed to
            // GerarDetalhesAjusteEspecial.
            var totaldeagrupamentos = agruparporcodigoajuste.Count;
            foreach (var debitoespecialcodigoajuste in agruparporcodigoajuste) {
                // The code is passed through ComZerosAEsquerda(3) so it can be compared with the
                // AjusteDaApuracao IDs.
                var codigoajuste = debitoespecialcodigoajuste.Key.CodAjusteId.ComZerosAEsquerda(3);
                // Only codes whose adjustment belongs to group "5" produce details.
                if (apuracaoStore.AjusteDaApuracao.Any(c => c.ID == codigoajuste && c.Grupo == "5")) {
                    GerarDetalhesAjusteEspecial(debitoespecialcodigoajuste, apuracaoStore, apuracaoResumo, totaldeagrupamentos, impostoicms);
                }
            }
            // The FECOP and FCP paths run whether or not the loop above added anything.
            GerarDetalheDebitoEspecialFecop(apuracaoStore, apuracaoResumo, impostoicms);
            GerarApuracaoPeriodoDetalheDebitosEspeciaisAgrupa(apuracaoStore, apuracaoResumo, impostoicms);
        }
        private void GerarDetalheDebitoEspecialFecop(IApuracaoStore apuracaoStore, ApuracaoPeriodoResumo apuracaoResumo, int impostoicms) {
            // Same filter as the main path but for the FECOP special-debit category. Only the
            // first group is used, and any further groups are ignored.
            var debitoespecialfecop = apuracaoStore.ImpostosMovimentoAjuste
                .Where(c => c.EntidadeId == apuracaoStore.EntidadeId
                            && c.ImpostoId == apuracaoStore.ImpostoId
                            && c.CatImposto == TipoImpostoEnum.AdicionalFECOPDebitoEspecial.To<Int32>()
                            && c.DataVigencia <= apuracaoStore.DataInicio).GroupBy(
                    c => new { c.CatImposto, c.CodAjusteId, c.CodigoObrigacao, c.CodigoReceita, c.DiasVencimento })
                .FirstOrDefault();
            if (debitoespecialfecop == null)
                return;
            var codigoajuste = debitoespecialfecop.Key.CodAjusteId.ComZerosAEsquerda(3);

            // Passes 0 where the main path passes the group count.
            if (apuracaoStore.AjusteDaApuracao.Any(c => c.ID == codigoajuste && c.Grupo == "5"))
                AdicionarDetalhesDebitoEspecial(apuracaoResumo, debitoespecialfecop, apuracaoStore, 0, impostoicms);
        }
        
        public void GerarApuracaoPeriodoDetalheDebitosEspeciaisAgrupa(IApuracaoStore apuracaoStore, ApuracaoPeriodoResumo apuracaoResumo, int impostoicms) {
            // Collects the IDs of group "5" adjustments. With none, no FCP detail can match, so
            // the method returns before querying.
            var codigosAjustesDebitoEspeciais = apuracaoStore.AjusteDaApuracao
                .Where(c => c.Grupo == "5").Select(c => c.ID).ToArray();
            if(!codigosAjustesDebitoEspeciais.Any()) return;
            var debitoEspecialFecpAgrupaCampanhas = apuracaoStore.ImpostosMovimentoAjuste
                .Where(c => c.EntidadeId == apuracaoStore.EntidadeId
                            && c.ImpostoId == apuracaoStore.ImpostoId
                            && c.CatImposto == TipoImpostoEnum.ICMSAdicionalFCP.To<Int32>()
                            && c.DataVigencia <= apuracaoStore.DataInicio)
                .GroupBy(c => new { c.CatImposto, c.CodAjusteId, c.CodigoObrigacao, c.CodigoReceita, c.DiasVencimento })
                .Where(grupo => codigosAjustesDebitoEspeciais.Contains(grupo.Key.CodAjusteId.ComZerosAEsquerda(3)))
                .FirstOrDefault();
            if (debitoEspecialFecpAgrupaCampanhas == null) return;
            
            AdicionarDetalhesDebitoEspecial(apuracaoResumo, debitoEspecialFecpAgrupaCampanhas, apuracaoStore, 0, impostoicms);
        }
    }
}
