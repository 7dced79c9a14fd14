/*
 * Builds one C020 line per document key from the store's movements of models 01, 04 and 55. Append
 * groups those movements by ObjType and DocEntry. For each group, SetMovimento fills the shared
 * field instances from the group's first movement and from sums over the whole group, and
 * AppendLine writes them. The same group is then handed to the records in RegistroFilhos. Because
 * the field objects are reused across groups, each group must be set before its line is written,
 * and RegistroFilhos must be assigned before Append because the constructor leaves it unset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using static GaldeZa.DI.Sped.Consts;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SefII.BlocoC
{
    public class RegistroC020 : Registro, IRegistroMovimentoPai
    {
        private readonly IStoreSef _storeSef;

        /// <summary>
        /// Shared by all instances; SetMovimento uses it to map each movement's Situacao and
        /// SituacaoSef to a COD_SIT code.
        /// </summary>
        private static readonly SituacaoRepositorioSef SituacaoRepositorioSef = new SituacaoRepositorioSef();

        /// <summary>
        /// These field instances are reused for every line: SetMovimento overwrites their values
        /// per group, and AddField registers them in this same sequence.
        /// </summary>
        private readonly Numerico _indicadorOperacao = new Numerico("IND_OPER", 1, true);
        private readonly Numerico _indicadorEmitente = new Numerico("IND_EMIT", 1, true);
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 28);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2);
        private readonly NumericoCodigoIdentificacao _codigoSituacao = new NumericoCodigoIdentificacao("COD_SIT", 2, true);
        private readonly Alpha _serie = new Alpha("SER", 9);
        private readonly Numerico _numeroDocumento = new Numerico("NUM_DOC", 1, true);
        private readonly Alpha _chaveNfe = new Alpha("CHV_NFE", 45);
        private readonly NumericoData _dataEmissao = new NumericoData("DT_EMIS", false);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC", true);
        private readonly Numerico _codNat = new Numerico("COD_NAT", 6, true);
        private readonly Numerico _indicadorPagamento = new Numerico("IND_PGTO", 1, true);
        private readonly Numerico _valorDocumento = new Numerico("VL_DOC", 1, scale: 2);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 1, scale: 2);
        private readonly Numerico _vlAcmo = new Numerico("VL_ACMO", 1, scale: 2);
        private readonly Numerico _valorTotalMercadorias = new Numerico("VL_MERC", 1, scale: 2);
        private readonly Numerico _valorFrete = new Numerico("VL_FRT", 1, scale: 2);
        private readonly Numerico _valorSeguro = new Numerico("VL_SEG", 1, scale: 2);
        private readonly Numerico _valorOutrasDespesas = new Numerico("VL_OUT_DA", 1, scale: 2);
        private readonly Numerico _valorOperacaoIss = new Numerico("VL_OP_ISS", 1, scale: 2);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 1, scale: 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 1, scale: 2);
        private readonly Numerico _valorBaseIcmsSt = new Numerico("VL_BC_ST", 1, scale: 2);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 1, scale: 2);
        private readonly Numerico _valorIcmsAtencipacao = new Numerico("VL_AT", 1, scale: 2);
        private readonly Numerico _valorIpi = new Numerico("VL_IPI", 1, scale: 2);
        private readonly Alpha _codInfObs = new Alpha("COD_INF_OBS", 255);

        /// <summary>
        /// Only movements whose model is one of these reach C020, via SomenteModelos.
        /// </summary>
        private static readonly string[] ModelosRegistroC020 = { "01", "04", "55" };

        public RegistroC020(IStoreSef storeSef) : base("C020")
        {
            _storeSef = storeSef;
            AddField();
        }

        private void AddField()
        {
            AddField(_indicadorOperacao);
            AddField(_indicadorEmitente);
            AddField(_codigoParticipante);
            AddField(_codigoModelo);
            AddField(_codigoSituacao);
            AddField(_serie);
            AddField(_numeroDocumento);
            AddField(_chaveNfe);
            AddField(_dataEmissao);
            AddField(_dataDocumento);
            AddField(_codNat);
            AddField(_indicadorPagamento);
            AddField(_valorDocumento);
            AddField(_valorDesconto);
            AddField(_vlAcmo);
            AddField(_valorTotalMercadorias);
            AddField(_valorFrete);
            AddField(_valorSeguro);
            AddField(_valorOutrasDespesas);
            AddField(_valorOperacaoIss);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_valorBaseIcmsSt);
            AddField(_valorIcmsSt);
            AddField(_valorIcmsAtencipacao);
            AddField(_valorIpi);
            AddField(_codInfObs);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Anonymous-type keys compare by value, so lines sharing ObjType and DocEntry fall
            // into one group; lines keyed (13, 100), (13, 100) and (18, 100) give two C020 lines,
            // because ObjType differs.
            foreach (var movimentosAgrupado in ObterMovimentosRegistroC020().GroupBy(c => new { c.ObjType, c.DocEntry }))
            {
                // The group is materialized once because SetMovimento enumerates it many times and
                // the children receive the same list.
                var movimentos = movimentosAgrupado.ToList();
                SetMovimento(movimentos);
                AppendLine(stringBuilder);
                // Children get the full group, so the records below C020 see every line of this
                // document.
                RegistroFilhos.Append(stringBuilder, movimentos);
            }
        }

        private IEnumerable<Movimento> ObterMovimentosRegistroC020()
        {
            return _storeSef.Movimentos.SomenteModelos(ModelosRegistroC020);
        }

        private void SetMovimento(List<Movimento> movimentoAgrupado)
        {
            // GroupBy never yields an empty group, so First cannot throw here; the header fields
            // come from this movement only.
            var primeiroMovimento = movimentoAgrupado.First();

            _indicadorOperacao.Value = primeiroMovimento.IndicadorOperacao;
            _indicadorEmitente.Value = primeiroMovimento.IndicadorEmitente;
            _codigoParticipante.Value = primeiroMovimento.CardCode;
            _codigoModelo.Value = primeiroMovimento.Model;

            // When the first movement has no SituacaoSef, each distinct mapped code overwrites the
            // value in turn, so the last one in order of first appearance wins: codes 00, 02, 00
            // end as 02. Otherwise the first movement's SituacaoSef is used directly, though
            // GetBySituacao still runs for every movement.
            foreach (var movimentoAgrupadoSituacao in movimentoAgrupado.GroupBy(c => new
            { codigoSituacao = SituacaoRepositorioSef.GetBySituacao(c.Situacao, c.SituacaoSef).CodSituacaoSef }).ToList())
                _codigoSituacao.Value = string.IsNullOrEmpty(primeiroMovimento.SituacaoSef) ? movimentoAgrupadoSituacao.Key.codigoSituacao : primeiroMovimento.SituacaoSef;

            _serie.Value = primeiroMovimento.SeriesStr;
            _numeroDocumento.Value = primeiroMovimento.Serial;
            _chaveNfe.Value = primeiroMovimento.ChaveNfe;
            // DT_EMIS gets DocDoc only for entry operations and is null for any other indicator.
            _dataEmissao.Value = primeiroMovimento.IndicadorOperacao == IndicadorOperacaoSped.Entrada ? primeiroMovimento.DocDoc : (DateTime?)null;
            // Entries date the document by DocLanc, other operations by DocDoc.
            _dataDocumento.Value = primeiroMovimento.IndicadorOperacao == IndicadorOperacaoSped.Entrada ? primeiroMovimento.DocLanc : primeiroMovimento.DocDoc;
            _codNat.Value = primeiroMovimento.Utilizacao;
            // SemPagamento is written as Outros; every other payment type passes through
            // unchanged.
            _indicadorPagamento.Value = primeiroMovimento.TipoPagamento == IndicadorPagamentoSped.SemPagamento
                ? IndicadorPagamentoSped.Outros
                : primeiroMovimento.TipoPagamento;
            // Totals sum every line in the group; these first three are assigned as raw sums,
            // while the later ones pass through GetNullIfIsZero.
            _valorDocumento.Value = movimentoAgrupado.Sum(c => c.ValorContabil);
            _valorDesconto.Value = movimentoAgrupado.Sum(c => c.DescontoTotalLinha);
            // VL_ACMO is set to null for every document.
            _vlAcmo.Value = null;
            _valorTotalMercadorias.Value = movimentoAgrupado.Sum(c => c.ValorMercadoria);
            _valorFrete.Value = movimentoAgrupado.Sum(c => c.ValorFrete).GetNullIfIsZero();
            _valorSeguro.Value = movimentoAgrupado.Sum(c => c.ValorSeguro).GetNullIfIsZero();
            _valorOutrasDespesas.Value = movimentoAgrupado.Sum(c => c.ValorOutrasDa).GetNullIfIsZero();
            _valorOperacaoIss.Value = movimentoAgrupado.Sum(c => c.ValorIss).GetNullIfIsZero();
            _valorBaseIcms.Value = movimentoAgrupado.Sum(c => c.BaseIcms).GetNullIfIsZero();
            _valorIcms.Value = movimentoAgrupado.Sum(c => c.ValorIcms).GetNullIfIsZero();
            _valorBaseIcmsSt.Value = movimentoAgrupado.Sum(c => c.BaseIcmsSt).GetNullIfIsZero();
            _valorIcmsSt.Value = movimentoAgrupado.Sum(c => c.ValorIcmsSt).GetNullIfIsZero();
            _valorIpi.Value = movimentoAgrupado.Sum(c => c.ValorIpi).GetNullIfIsZero();
        }

        /// <summary>
        /// These are the child records that Append hands each document's movement group to; they
        /// must be assigned before Append runs.
        /// </summary>
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
