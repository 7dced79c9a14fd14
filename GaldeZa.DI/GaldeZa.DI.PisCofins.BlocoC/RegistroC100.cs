/*
 * Writes the C100 document lines of one establishment and drives the child registers under each of
 * them. Append(stringBuilder, estabelecimento) stores the establishment and runs the general
 * Append, which selects that establishment's movements of the C100 models and splits them by
 * situation code. Documents with any other situation are grouped by (ObjType, DocEntry); each
 * group fills the shared field objects from its first line and from sums over all its lines, one
 * line is appended, and every child register then receives the same group. Documents whose
 * situation is in the list get one line each with only identification fields and no children. The
 * fields are instance state reused for every line, so each set step must run just before its
 * AppendLine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using static GaldeZa.DI.Sped.Consts;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Dominio.Dominio_SqlScripts;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    /// <summary>
    /// One instance is reused per establishment: the selected establishment and every field value
    /// are overwritten on each call rather than kept per document.
    /// </summary>
    public class RegistroC100 : Registro, IRegistroEstabelecimento
    {
        /// <summary>
        /// The child registers are both attached to the base through AddRecords and kept in
        /// _registrosMovimentos, because AppendSituacaoRegular hands each of them the lines of
        /// every regular document; the fields are then registered by AddiFields.
        /// </summary>
        public RegistroC100(IContribStore storeContrib, List<IRegistroMovimentoFilho> registroMovimentos) : base("C100")
        {
            _storeContrib = storeContrib;
            _registrosMovimentos = registroMovimentos;
            AddRecords(registroMovimentos.ToList<IRegistro>());
            AddiFields();
        }

        /// <summary>
        /// Registers the field objects with the base Registro in this sequence. SetMovimento and
        /// SetMovimentoCancelado assign the same objects by reference, so a new field has to be
        /// added here and assigned in both of them, or its value from an earlier line stays in
        /// place.
        /// </summary>
        private void AddiFields()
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

        /// <summary>
        /// Entry point per establishment: _estabelecimento must be set before the general Append
        /// reads movements, so calling the override directly uses whatever establishment was set
        /// last, or none on first use.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }

        /// <summary>
        /// chaveRegistroSuperior is not read. All regular documents, each followed by its child
        /// lines, are written before any short-form line.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Situation codes that send a document to the short-form path; every other code is
            // treated as regular.
            string[] array = new string[4] { "02", "03", "04", "05" };
            var movimentos = ObterMovimentosRegistroC100();
            var situacoesDiferentes = movimentos.SomenteSituacoesDiferentes(array);
            var situacoes = movimentos.SomenteSituacoes(array);
            AppendSituacaoRegular(stringBuilder, situacoesDiferentes);
            AppendSituacaoCanceladoDenegadaOuInutilizada(stringBuilder, situacoes);
        }

        /// <summary>
        /// Chains the store's movement filters: this establishment, the models in
        /// modelosRegistroC100, and neither of the two energy CFOP groups. When the setting
        /// ConsiderarNotasC600PorNcm is on, model 55 lines whose NCM is in the configured C600 list
        /// are taken out as well.
        /// </summary>
        private IEnumerable<Movimento> ObterMovimentosRegistroC100()
        {
            var result = _storeContrib.Movimentos
                .SomenteEstabelecimento(_estabelecimento)
                .SomenteModelos(modelosRegistroC100)
                .SomenteSemCfops(ConstsPisCofins.CfopAquisicaoEnergiaEletrica) //diferente de aquisição de energia eletrica 
                .SomenteSemCfops(ConstsPisCofins.CfopFornecimentoEnergia); //diferente de fornecimento de energia elétrica (saidas)

            if (_storeContrib.PisCofinsSetting.ConsiderarNotasC600PorNcm)
            {
                // The configured NCM codes are deduplicated into an array and used to select the
                // model 55 lines to drop.
                var movimentosRegistroC600PorNCM = result.SomenteModelos("55")
                        .SomenteComNcm(_storeContrib.DefinicoesNcmRegistroC600List.Select(ncm => ncm.NCM).Distinct().ToArray());
                // Except is a set operation, so besides removing the selected lines it also
                // collapses movements that compare equal into one.
                result = result.Except(movimentosRegistroC600PorNCM);
            }
            return result;
        }

        private void AppendSituacaoCanceladoDenegadaOuInutilizada(IStringBuilder stringBuilder, IEnumerable<Movimento> movimentos)
        {
            // A document can span several movement lines; grouping by (ObjType, DocEntry) yields
            // one short-form line per document, taken from its first line.
            var movimentoAgrupadoPorType = movimentos.GroupBy(c => (c.ObjType, c.DocEntry));
            foreach (var movimentoAgrupado in movimentoAgrupadoPorType)
            {
                var movimento = movimentoAgrupado.First();
                SetMovimentoCancelado(movimento);
                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Only the identification fields and the situation are filled; every other field is set to
        /// null so that values left by the previous regular document are not written on this line.
        /// </summary>
        private void SetMovimentoCancelado(Movimento movimento)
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

        /// <summary>
        /// For each document group: fill the fields, append the C100 line, then let each child
        /// register append its own lines for the same movement list, so children always follow
        /// their parent line.
        /// </summary>
        private void AppendSituacaoRegular(IStringBuilder stringBuilder, IEnumerable<Movimento> movimentos)
        {
            var movimentoAgrupadoPorType = movimentos.GroupBy(c => (c.ObjType, c.DocEntry));
            foreach (var movimentoAgrupado in movimentoAgrupadoPorType)
            {
                var movimentosAgrupado = movimentoAgrupado.ToList();
                SetMovimento(movimentosAgrupado);
                AppendLine(stringBuilder);
                foreach (var registroMovimentoFilho in _registrosMovimentos)
                {
                    registroMovimentoFilho.Append(stringBuilder, movimentosAgrupado);
                }
            }
        }

        /// <summary>
        /// Header values such as participant, dates, indicators and situation come from the first
        /// line of the group; monetary fields are sums over all its lines. Example: two lines with
        /// ValorContabil 100 and 50 give VL_DOC 150; with ValorDesconto 10 and ValorDescontoLinha 2
        /// on one line and 0 and 3 on the other, VL_DESC is 15.
        /// </summary>
        private void SetMovimento(List<Movimento> movimentoAgrupado)
        {
            var movimento = movimentoAgrupado.First();
            _indicadorEmitente.Value = movimento.IndicadorEmitente;
            _indicadorOperacao.Value = movimento.IndicadorOperacao;
            _codigoModelo.Value = movimento.Model;
            _serie.Value = movimento.SeriesStr;
            _numeroDocumento.Value = movimento.Serial;
            _chaveNfe.Value = movimento.ChaveNfe;
            _codigoParticipante.Value = movimento.CardCode;
            _dataDocumento.Value = movimento.DocDoc;
            _dataEntradaOuSaida.Value = movimento.DataEntradaSaida;
            // SemPagamento is replaced by Outros when the store's period starts on or after the
            // cut-over date in the condition; earlier periods and any other payment type keep the
            // movement's value.
            _indicadorPagamento.Value = movimento.TipoPagamento == IndicadorPagamentoSped.SemPagamento && _storeContrib.DataInicio >= new DateTime(2012, 7, 1) ? IndicadorPagamentoSped.Outros : movimento.TipoPagamento;
            // Model 65 documents always get IndicadorFreteSemOperacao; other models keep the
            // movement's own freight indicator.
            if (movimento.Model == "65" && movimento.IndicadorFrete != IndicadorFreteSemOperacao)
            {
                _indicadorFrete.Value = IndicadorFreteSemOperacao;
            }
            else
            {
                _indicadorFrete.Value = movimento.IndicadorFrete;
            }

            _codigoSituacao.Value = movimento.Situacao;
            _valorDocumento.Value = movimentoAgrupado.Sum(c => c.ValorContabil);
            _valorDesconto.Value = movimentoAgrupado.Sum(c => c.ValorDesconto + c.ValorDescontoLinha);
            _valorAbatimentoNaoTributado.Value = movimentoAgrupado.Sum(c => c.ValorAbatimento);
            _valorTotalMercadorias.Value = movimentoAgrupado.Sum(c => c.ValorMercadoriaCustoEstoque);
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
        }
        /// <summary>
        /// Model codes accepted for C100; ObterMovimentosRegistroC100 keeps only movements whose
        /// model is in this list.
        /// </summary>
        public static readonly string[] modelosRegistroC100 = new string[] { "01", "1B", "04", "55", "65" };
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Set by Append(stringBuilder, estabelecimento) and read by ObterMovimentosRegistroC100.
        /// </summary>
        private Estabelecimento _estabelecimento;
        /// <summary>
        /// Child registers fed with every regular document's movement lines, in list order.
        /// </summary>
        private readonly List<IRegistroMovimentoFilho> _registrosMovimentos;
        private readonly Numerico _indicadorOperacao = new Numerico("IND_OPER", 1, isMandatory: true, scale: 0);
        private readonly Numerico _indicadorEmitente = new Numerico("IND_EMIT", 1, isMandatory: true, scale: 0);
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60, isMandatory: true);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, isMandatory: true);
        private readonly NumericoCodigoIdentificacao _codigoSituacao = new NumericoCodigoIdentificacao("COD_SIT", 2, isMandatory: true);
        private readonly Alpha _serie = new Alpha("SER", 3);
        private readonly NumericoCodigoIdentificacao _numeroDocumento = new NumericoCodigoIdentificacao("NUM_DOC", 9, isMandatory: true);
        private readonly Alpha _chaveNfe = new Alpha("CHV_NFE", 44);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC", isMandatory: true);
        private readonly NumericoData _dataEntradaOuSaida = new NumericoData("DT_E_S", isMandatory: false);
        private readonly Numerico _valorDocumento = new Numerico("VL_DOC", 19, false, false, 2);
        private readonly Alpha _indicadorPagamento = new Alpha("IND_PGTO", 255, isMandatory: true);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 19, false, false, 2);
        private readonly Numerico _valorAbatimentoNaoTributado = new Numerico("VL_ABAT_NT", 19, false, false, 2);
        private readonly Numerico _valorTotalMercadorias = new Numerico("VL_MERC", 19, false, false, 2);
        private readonly Numerico _indicadorFrete = new Numerico("IND_FRT", 1, scale: 0);
        private readonly Numerico _valorFrete = new Numerico("VL_FRT", 19, false, false, 2);
        private readonly Numerico _valorSeguro = new Numerico("VL_SEG", 19, false, false, 2);
        private readonly Numerico _valorOutrasDespesas = new Numerico("VL_OUT_DA", 19, false, false, 2);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 19, false, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 19, false, false, 2);
        private readonly Numerico _valorBaseIcmsSt = new Numerico("VL_BC_ICMS_ST", 19, false, false, 2);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 19, false, false, 2);
        private readonly Numerico _valorIpi = new Numerico("VL_IPI", 19, false, false, 2);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
        private readonly Numerico _valorPisSt = new Numerico("VL_PIS_ST", 19, false, false, 2);
        private readonly Numerico _valorCofinsSt = new Numerico("VL_COFINS_ST", 19, false, false, 2);
    }
}
