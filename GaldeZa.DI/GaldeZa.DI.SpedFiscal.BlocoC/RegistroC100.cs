/*
 * Writes C100 document-header lines into the output builder from the fiscal store's movements, in
 * two passes. First, movements whose model is in ModelosRegistroC100 and whose situation is not
 * cancelled are grouped per document by ObjType, DocEntry and DocLanc. Each group is summed into
 * one header line, followed by the child registers in RegistroFilhos. Then cancelled documents get
 * one line each with only identifying fields filled, followed by one line per entry of
 * DocumentosInutilizados. The same field objects are reused for every line, so each Set method
 * must assign or clear every field before AppendLine, and RegistroFilhos must be assigned before
 * Append runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using static GaldeZa.DI.Sped.Consts;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC100 : Registro, IRegistroMovimentoPai
    {
        private readonly IFiscalStore _fiscalStore;

        private readonly Numerico _indicadorOperacao = new Numerico("IND_OPER", 1, true);
        private readonly Numerico _indicadorEmitente = new Numerico("IND_EMIT", 1, true);
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2);
        private readonly NumericoCodigoIdentificacao _codigoSituacao = new NumericoCodigoIdentificacao("COD_SIT", 2, true);
        private readonly NumericoCodigoIdentificacao _serie = new NumericoCodigoIdentificacao("SER", 3, true);
        private readonly NumericoCodigoIdentificacao _numeroDocumento = new NumericoCodigoIdentificacao("NUM_DOC", 9, true);
        private readonly Alpha _chaveNfe = new Alpha("CHV_NFE", 44, false, false, null);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC", true);
        private readonly NumericoData _dataEntradaOuSaida = new NumericoData("DT_E_S");
        /// <summary>
        /// Monetary fields share the same size arguments; SetMovimento fills each of them with a
        /// sum over all lines of a document.
        /// </summary>
        private readonly Numerico _valorDocumento = new Numerico("VL_DOC", 18, false, false, 2);
        private readonly Alpha _indicadorPagamento = new Alpha("IND_PGTO", 255);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 18, false, false, 2);
        private readonly Numerico _valorAbatimentoNaoTributado = new Numerico("VL_ABAT_NT", 18, false, false, 2);
        private readonly Numerico _valorTotalMercadorias = new Numerico("VL_MERC", 18, false, false, 2);
        private readonly Numerico _indicadorFrete = new Numerico("IND_FRT", 1, false, false, 0);
        private readonly Numerico _valorFrete = new Numerico("VL_FRT", 18, false, false, 2);
        private readonly Numerico _valorSeguro = new Numerico("VL_SEG", 18, false, false, 2);
        private readonly Numerico _valorOutrasDespesas = new Numerico("VL_OUT_DA", 18, false, false, 2);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18, false, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18, false, false, 2);
        private readonly Numerico _valorBaseIcmsSt = new Numerico("VL_BC_ICMS_ST", 18, false, false, 2);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 18, false, false, 2);
        private readonly Numerico _valorIpi = new Numerico("VL_IPI", 18, false, false, 2);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 18, false, false, 2);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 18, false, false, 2);
        private readonly Numerico _valorPisSt = new Numerico("VL_PIS_ST", 18, false, false, 2);
        private readonly Numerico _valorCofinsSt = new Numerico("VL_COFINS_ST", 18, false, false, 2);

        /// <summary>
        /// Append passes this list to SomenteModelos, so movements of any other model never reach
        /// either pass of this register.
        /// </summary>
        public static readonly string[] ModelosRegistroC100 = { "01", "1B", "04", "55", "65" };

        /// <summary>
        /// Child registers written right after each regular header line, receiving that document's
        /// movements; AppendSituacaoRegular calls Append on it, so it must be set before this
        /// register is appended.
        /// </summary>
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }

        /// <summary>
        /// Situations removed from the regular pass in AppendSituacaoRegular; they are handled only
        /// by the cancelled pass.
        /// </summary>
        private readonly string[] _situacoesCancelamento = { "02", "03", "04", "05" };
        /// <summary>
        /// From layout v017 on, cancelled movements with these situations are left out of the
        /// cancelled pass.
        /// </summary>
        private readonly string[] _situacoesInutilizacaoDelegada = { "04", "05" };
        /// <summary>
        /// FinalidadeEmissaoNfe values that make a document a candidate for skipping in
        /// DocumentoDeveSerIgnorado.
        /// </summary>
        private static readonly string[] FinalidadesDebitoCredito = { "5", "6" };

        /// <summary>
        /// AddFields runs once here, and the same field objects are then overwritten for every line
        /// written.
        /// </summary>
        public RegistroC100(IFiscalStore fiscalStore) : base("C100")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        /// <summary>
        /// The order of these calls is the only place in this class where the order of the fields
        /// is set.
        /// </summary>
        private void AddFields()
        {
            AddField(_indicadorOperacao);
            AddField(_indicadorEmitente);
            AddField(_codigoParticipante);
            AddField(_codigoModelo);
            AddField(_codigoSituacao);
            AddField(_serie);
            AddField(_numeroDocumento);
            AddField(_chaveNfe);
            AddField(_dataDocumento);
            AddField(_dataEntradaOuSaida);
            AddField(_valorDocumento);
            AddField(_indicadorPagamento);
            AddField(_valorDesconto);
            AddField(_valorAbatimentoNaoTributado);
            AddField(_valorTotalMercadorias);
            AddField(_indicadorFrete);
            AddField(_valorFrete);
            AddField(_valorSeguro);
            AddField(_valorOutrasDespesas);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_valorBaseIcmsSt);
            AddField(_valorIcmsSt);
            AddField(_valorIpi);
            AddField(_valorPis);
            AddField(_valorCofins);
            AddField(_valorPisSt);
            AddField(_valorCofinsSt);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Writes nothing at all when both conditions hold: the establishment is not an ICMS
            // contributor and BlocoB is set.
            if (_fiscalStore.Estabelecimento.EmpresaNaoContribuinteICMS && _fiscalStore.BlocoB)
                return;

            var movimentosC100 = _fiscalStore.Movimentos.SomenteModelos(ModelosRegistroC100);
            // The regular pass runs first, so every regular document and its children come before
            // any cancelled or range line.
            AppendSituacaoRegular(stringBuilder, movimentosC100);

            // Materialized once so the version check below can pass either the full set or a
            // filtered subset.
            var situacoesCanceladas = movimentosC100.SomenteCancelados().ToList();
            // From v017, situations listed in _situacoesInutilizacaoDelegada are dropped here;
            // earlier layouts write every cancelled movement.
            if (_fiscalStore.VersaoLayoutEnum >= VersaoLayoutEnum.v017)
            {
                AppendSituacaoCanceladaDenegada(stringBuilder, situacoesCanceladas.SomenteSituacoesDiferentes(_situacoesInutilizacaoDelegada));
            }
            else
            {
                AppendSituacaoCanceladaDenegada(stringBuilder, situacoesCanceladas);
            }
        }

        private void AppendSituacaoCanceladaDenegada(IStringBuilder stringBuilder, IEnumerable<Movimento> situacoesCanceladas)
        {
            // Grouped by the same key as the regular pass, so a cancelled document with several
            // lines yields one line. Example: three cancelled lines sharing ObjType, DocEntry and
            // DocLanc give a single C100 line; groups are written in DocLanc order.
            foreach (var documentoCancelado in situacoesCanceladas.GroupBy(c => new
            {
                ObjType = c.ObjType,
                NumDoc = c.DocEntry,
                DocLanc = c.DocLanc
            }).OrderBy(c => c.Key.DocLanc))
            {
                // Only the first line is read, since a cancelled line carries only identifying
                // fields that are the same for the whole group.
                var documento = documentoCancelado.First();
                SetCanceladas(documento);
                AppendLine(stringBuilder);
            }

            // Range entries are written after the cancelled documents in both version branches,
            // ordered by SeriesStr and then Serial.
            foreach (var documentosinutilizados in _fiscalStore.DocumentosInutilizados.OrderBy(c => c.SeriesStr).ThenBy(c => c.Serial))
            {
                SetInutilizadasPorFaixa(documentosinutilizados);
                AppendLine(stringBuilder);

            }
        }

        /// <summary>
        /// Fills only operation, issuer, model, series, number and situation from the range entry;
        /// the key, participant, dates, indicators and every value are cleared so nothing from the
        /// previous line is carried over.
        /// </summary>
        private void SetInutilizadasPorFaixa(DocumentosInutilizadosPorFaixa documentosinutilizados)
        {
            _indicadorEmitente.Value = documentosinutilizados.IndicadorEmitente;
            _indicadorOperacao.Value = documentosinutilizados.IndicadorOperacao;
            _codigoModelo.Value = documentosinutilizados.Modelo;
            _serie.Value = documentosinutilizados.SeriesStr;
            _numeroDocumento.Value = documentosinutilizados.Serial;
            _chaveNfe.Value = null;
            _codigoSituacao.Value = documentosinutilizados.Situacao;
            _codigoParticipante.Value = null;
            _dataDocumento.Value = null;
            _dataEntradaOuSaida.Value = null;
            _indicadorPagamento.Value = null;
            _indicadorFrete.Value = null;

            _valorDocumento.Value = null;
            _valorDesconto.Value = null;
            _valorAbatimentoNaoTributado.Value = null;
            _valorTotalMercadorias.Value = null;
            _valorFrete.Value = null;
            _valorSeguro.Value = null;
            _valorOutrasDespesas.Value = null;
            _valorBaseIcms.Value = null;
            _valorIcms.Value = null;
            _valorBaseIcmsSt.Value = null;
            _valorIcmsSt.Value = null;
            _valorIpi.Value = null;
            _valorPis.Value = null;
            _valorCofins.Value = null;
            _valorPisSt.Value = null;
            _valorCofinsSt.Value = null;
        }

        /// <summary>
        /// Like SetInutilizadasPorFaixa, but the identifying fields and the key come from the
        /// movement; every other field is cleared because the field objects still hold the previous
        /// document's values.
        /// </summary>
        private void SetCanceladas(Movimento movimento)
        {
            _indicadorEmitente.Value = movimento.IndicadorEmitente;
            _indicadorOperacao.Value = movimento.IndicadorOperacao;
            _codigoModelo.Value = movimento.Model;
            _serie.Value = movimento.SeriesStr;
            _numeroDocumento.Value = movimento.Serial;
            _chaveNfe.Value = movimento.ChaveNfe;
            _codigoSituacao.Value = movimento.Situacao;

            _codigoParticipante.Value = null;
            _dataDocumento.Value = null;
            _dataEntradaOuSaida.Value = null;
            _indicadorPagamento.Value = null;
            _indicadorFrete.Value = null;

            _valorDocumento.Value = null;
            _valorDesconto.Value = null;
            _valorAbatimentoNaoTributado.Value = null;
            _valorTotalMercadorias.Value = null;
            _valorFrete.Value = null;
            _valorSeguro.Value = null;
            _valorOutrasDespesas.Value = null;
            _valorBaseIcms.Value = null;
            _valorIcms.Value = null;
            _valorBaseIcmsSt.Value = null;
            _valorIcmsSt.Value = null;
            _valorIpi.Value = null;
            _valorPis.Value = null;
            _valorCofins.Value = null;
            _valorPisSt.Value = null;
            _valorCofinsSt.Value = null;
        }

        private void AppendSituacaoRegular(IStringBuilder stringBuilder, IEnumerable<Movimento> situacoesRegular)
        {
            // Cancelled situations are removed before grouping, and the remaining lines are
            // grouped per document and written in DocLanc order.
            foreach (var documentoAgrupado in situacoesRegular.SomenteSituacoesDiferentes(_situacoesCancelamento).GroupBy(c => new
            {
                ObjType = c.ObjType,
                NumDoc = c.DocEntry,
                DocLanc = c.DocLanc
            }).OrderBy(c => c.Key.DocLanc))
            {
                // Materialized once because the skip check, the field setter and the child
                // registers all read the same lines.
                var linhasDocumento = documentoAgrupado.ToList();
                if (DocumentoDeveSerIgnorado(linhasDocumento))
                    continue;
                SetMovimento(linhasDocumento);
                AppendLine(stringBuilder);
                // Children receive the same list as the header, so their lines follow it directly
                // in the output.
                RegistroFilhos.Append(stringBuilder, linhasDocumento);
            }
        }

        /// <summary>
        /// Identifying, date and indicator fields come from the first line of the group; monetary
        /// fields are sums over all lines. Example: two lines with ValorContabil 100.00 and 50.50
        /// give VL_DOC 150.50.
        /// </summary>
        private void SetMovimento(List<Movimento> movimentoAgrupado)
        {
            var primeiro = movimentoAgrupado.First();

            _indicadorOperacao.Value = primeiro.IndicadorOperacao;
            _indicadorEmitente.Value = primeiro.IndicadorEmitente;
            // Participante is read for every regular document, including model 65, where the
            // result is cleared again below.
            _codigoParticipante.Value = primeiro.Participante.Codigo;
            _codigoModelo.Value = primeiro.Model;
            _codigoSituacao.Value = primeiro.Situacao;
            _serie.Value = primeiro.SeriesStr;
            _numeroDocumento.Value = primeiro.Serial;
            _chaveNfe.Value = primeiro.ChaveNfe;
            _dataDocumento.Value = primeiro.DocDoc;
            _dataEntradaOuSaida.Value = primeiro.DataEntradaSaida;
            _valorDocumento.Value = movimentoAgrupado.Sum(c => c.ValorContabil);
            // The payment code goes through GetIndicadorPagamento, which can replace it based on
            // the store's start date.
            _indicadorPagamento.Value = GetIndicadorPagamento(primeiro.TipoPagamento);
            _valorDesconto.Value = movimentoAgrupado.Sum(c => c.DescontoTotalLinha);
            _valorAbatimentoNaoTributado.Value = movimentoAgrupado.Sum(c => c.ValorAbatimento);
            _valorTotalMercadorias.Value = movimentoAgrupado.Sum(c => c.ValorMercadoriaCustoEstoque);
            _indicadorFrete.Value = primeiro.IndicadorFrete;
            _valorFrete.Value = movimentoAgrupado.Sum(c => c.ValorFrete);
            _valorSeguro.Value = movimentoAgrupado.Sum(c => c.ValorSeguro);
            _valorOutrasDespesas.Value = movimentoAgrupado.Sum(c => c.ValorOutrasDa);
            _valorBaseIcms.Value = movimentoAgrupado.Sum(c => c.BaseIcms);
            _valorIcms.Value = movimentoAgrupado.Sum(c => c.ValorIcms);
            _valorBaseIcmsSt.Value = movimentoAgrupado.Sum(c => c.BaseIcmsSt);
            _valorIcmsSt.Value = movimentoAgrupado.Sum(c => c.ValorIcmsSt);
            _valorIpi.Value = movimentoAgrupado.Sum(c => c.ValorIpi);
            _valorPis.Value = movimentoAgrupado.Sum(c => c.ValorPis);
            _valorCofins.Value = movimentoAgrupado.Sum(c => c.ValorCofins);
            _valorPisSt.Value = movimentoAgrupado.Sum(c => c.ValorPisSt);
            _valorCofinsSt.Value = movimentoAgrupado.Sum(c => c.ValorCofinsSt);

            // For model 65 the participant and the ST, IPI, PIS and COFINS totals are cleared
            // after being summed, so the line keeps only the other values.
            if (primeiro.Model == "65")
            {
                AnulaCamposNotaEletronicaConsumidor(primeiro);
                return;
            }
        }

        private object GetIndicadorPagamento(int tipoPagamento)
        {
            // Replaces SemPagamento with Outros when the store's DataInicio is on or after the
            // fixed cutoff; any other code, or an earlier period, passes through boxed unchanged.
            // Example: SemPagamento with a later DataInicio writes Outros.
            return tipoPagamento == IndicadorPagamentoSped.SemPagamento && _fiscalStore.DataInicio >= new DateTime(2012, 7, 1) ? IndicadorPagamentoSped.Outros : (object)tipoPagamento;
        }

        private void AnulaCamposNotaEletronicaConsumidor(Movimento movimento)
        {
            _codigoParticipante.Value = null;
            _valorBaseIcmsSt.Value = null;
            _valorIcmsSt.Value = null;
            _valorIpi.Value = null;
            _valorPis.Value = null;
            _valorCofins.Value = null;
            _valorPisSt.Value = null;
            _valorCofinsSt.Value = null;
        }

        /// <summary>
        /// A document is skipped only when all hold: the entity option
        /// NaoConsiderarNotasDebitoCredtioC100 is on, the first line's finality is in
        /// FinalidadesDebitoCredito, some line has both CBS and IBS UF above zero, and no line has
        /// any ICMS, ICMS ST, IPI, PIS, COFINS, PIS ST or COFINS ST above zero.
        /// </summary>
        private bool DocumentoDeveSerIgnorado(IEnumerable<Movimento> linhasDocumento)
        {
            if (!_fiscalStore.Entidade.NaoConsiderarNotasDebitoCredtioC100)
                return false;

            var docPrimeiro = linhasDocumento.First();
            // Only the first line's finality is checked, so the other lines of the group do not
            // affect this step.
            if (!FinalidadesDebitoCredito.Contains(docPrimeiro.FinalidadeEmissaoNfe))
                return false;

            // Example: one line with ValorCBS 10 and ValorIbsUF 5 and every other tax zero is
            // skipped; adding ValorIcms 1 on any line makes it written.
            if (linhasDocumento.Any(m => m.ValorCBS > 0 && m.ValorIbsUF > 0))
            {
                return !linhasDocumento.Any(m => m.ValorIcms > 0 || m.ValorIcmsSt > 0 || m.ValorIpi > 0 ||
                                                 m.ValorPis > 0 || m.ValorCofins > 0 || m.ValorPisSt > 0 || m.ValorCofinsSt > 0);
            }

            // A finality in the list without CBS and IBS UF both positive on one line is still
            // written as a regular document.
            return false;
        }
    }
}
