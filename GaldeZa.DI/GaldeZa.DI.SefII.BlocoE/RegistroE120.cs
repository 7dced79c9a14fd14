/*
 * Builds the E120 lines. It takes the store's movements whose model is in a fixed list and groups
 * them by document and by every value that must stay constant on one line. Each group fills the
 * shared field objects from its key and from summed amounts, then one line is written and the
 * group is handed to the child records. The field objects are instance state reused for every
 * line, so each pass must assign all of them before AppendLine. RegistroFilhos has to be set
 * before Append, because the children are written right after each parent line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using static GaldeZa.DI.Sped.Consts;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SefII.BlocoE
{
     /// <summary>
     /// One instance can write many lines, one per movement group, by refilling the same field
     /// objects each time.
     /// </summary>
     public class RegistroE120 : Registro, IRegistroMovimentoPai
     {
          #region Campos

        /// <summary>
        /// Supplies the movements, the operation natures looked up for COP, and the period start
        /// used for IND_PGTO.
        /// </summary>
        private readonly IStoreSef _storeSef;
        private readonly Numerico _indicadorOperacao = new Numerico("IND_OPER", 1, true, false, 0);
        private readonly Numerico _indicadorEmitente = new Numerico("IND_EMIT", 1, true, false, 0);
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 28, false, false, null);
        private readonly Numerico _codigoMunicipioServico = new Numerico("COD_MUN_SERV", 7, true, false, 0);
        private readonly Alpha _codigoModeloDocumento = new Alpha("COD_MOD", 2, false, false, null);
        private readonly NumericoCodigoIdentificacao _codigoSituacaoLancamento = new NumericoCodigoIdentificacao("COD_SIT", 2, true);
        private readonly Alpha _serieDocumento = new Alpha("SER", 3, false, false, null);
        private readonly Numerico _subserieDocumento = new Numerico("SUB", 2, false, false, 0);
        private readonly Numerico _numeroDocumento = new Numerico("NUM_DOC", 9, true, false, 0);
        private readonly Alpha _chaveConhecimentoTransporteEletronico = new Alpha("CHV_CTE", 45, false, false, null);
        private readonly NumericoData _dataEmissao = new NumericoData("DT_EMIS", true);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC", true);
        private readonly Alpha _codigoOperacaoPrestacao = new Alpha("COP", 4, false, false, null);
        private readonly Alpha _numeroLancamentoContabil = new Alpha("NUM_LCTO", 12, false, false, null);
        private readonly Numerico _indicadorPagamento = new Numerico("IND_PGTO", 1, true, false, 0);
        private readonly Numerico _valorContabil = new Numerico("VL_CONT", 1, false, false, 2);
        private readonly Numerico _cfop = new Numerico("CFOP", 4, true, false, 0);
        private readonly Numerico _valorBaseCalculoIcms = new Numerico("VL_BC_ICMS", 1, false, false, 2);
        private readonly Numerico _aliquotaIcms = new Numerico("ALIQ_ICMS", 1, false, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 1, false, false, 2);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 1, false, false, 2);
        private readonly Numerico _valorOperacoesIsentasNaoTributadasIcms = new Numerico("VL_ISNT_ICMS", 1, false, false, 2);
        private readonly Numerico _valorOutrasOperacoesIcms = new Numerico("VL_OUT_ICMS", 1, false, false, 2);
        private readonly Alpha _codigoInformacaoObservacao = new Alpha("COD_INF_OBS", 9, false, false, null);

        #endregion Campos

        /// <summary>
        /// Static, so every instance shares it; it turns a movement's Situacao and SituacaoSef into
        /// the code used for COD_SIT.
        /// </summary>
        private static readonly SituacaoRepositorioSef SituacaoRepositorioSef = new SituacaoRepositorioSef();
        /// <summary>
        /// Model codes passed to SomenteModelos to pick the movements this record handles.
        /// </summary>
        private static readonly string[] ModelosRegistroE120 = { "07", "08", "09", "10", "11", "26", "57", "27", "18" };

        public RegistroE120(IStoreSef storeSef)
            : base("E120")
          {
              _storeSef = storeSef;
            AddField();
        }

          private void AddField()
        {
            // Registers all 24 field objects with the base Registro in this sequence. Adding a
            // field means declaring it, registering it here and assigning it on every pass in
            // Append.
            AddField(_indicadorOperacao);
            AddField(_indicadorEmitente);
            AddField(_codigoParticipante);
            AddField(_codigoMunicipioServico);
            AddField(_codigoModeloDocumento);
            AddField(_codigoSituacaoLancamento);
            AddField(_serieDocumento);
            AddField(_subserieDocumento);
            AddField(_numeroDocumento);
            AddField(_chaveConhecimentoTransporteEletronico);
            AddField(_dataEmissao);
            AddField(_dataDocumento);
            AddField(_codigoOperacaoPrestacao);
            AddField(_numeroLancamentoContabil);
            AddField(_indicadorPagamento);
            AddField(_valorContabil);
            AddField(_cfop);
            AddField(_valorBaseCalculoIcms);
            AddField(_aliquotaIcms);
            AddField(_valorIcms);
            AddField(_valorIcmsSt);
            AddField(_valorOperacoesIsentasNaoTributadasIcms);
            AddField(_valorOutrasOperacoesIcms);
            AddField(_codigoInformacaoObservacao);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // ObjType and DocEntry in the key keep documents apart, and the other members split
            // one document into several lines when its items differ. For example, two items of one
            // document with the same key and ValorContabil 100 and 50 give one line with VL_CONT
            // 150, while a different Cfop on the second item gives two lines.
            foreach (var movimentoAgrupado in ObterMovimentosRegistroE120().GroupBy(c => new
                {
                    c.ObjType,
                    c.DocEntry,
                    c.IndicadorOperacao,
                    c.IndicadorEmitente,
                    c.CardCode,
                    c.CodigoIbgeMunicipio,
                    c.Model,
                    c.Situacao,
                    c.SeriesStr,
                    c.SubStr,
                    c.Serial,
                    c.ChaveNfe,
                    c.DocLanc,
                    c.DocDoc,
                    c.Utilizacao,
                    c.AccountCode,
                    c.TipoPagamento,
                    c.Cfop,
                    c.AliqIcms,
                    c.SituacaoSef
                }))
            {
                _indicadorOperacao.Value = movimentoAgrupado.Key.IndicadorOperacao;
                _indicadorEmitente.Value = movimentoAgrupado.Key.IndicadorEmitente;
                _codigoParticipante.Value = movimentoAgrupado.Key.CardCode;
                _codigoMunicipioServico.Value = movimentoAgrupado.Key.CodigoIbgeMunicipio;
                _codigoModeloDocumento.Value = movimentoAgrupado.Key.Model;
                // Sub-groups the movements by the code the repository derives for each one. The
                // loop overwrites the field on every pass, so when the derived codes differ, the
                // last sub-group's code is the one kept.
                foreach (var situacao in movimentoAgrupado.GroupBy(c => new { codigoSituacao = SituacaoRepositorioSef.GetBySituacao(c.Situacao, c.SituacaoSef).CodSituacaoSef }).ToList())
                {
                    // A non-empty SituacaoSef in the group key takes precedence over the code
                    // derived by the repository.
                    _codigoSituacaoLancamento.Value = string.IsNullOrEmpty(movimentoAgrupado.Key.SituacaoSef) ? situacao.Key.codigoSituacao : movimentoAgrupado.Key.SituacaoSef;
                }
                _serieDocumento.Value = movimentoAgrupado.Key.SeriesStr;
               // An empty sub-series is written as null rather than as the raw string.
               _subserieDocumento.Value = movimentoAgrupado.Key.SubStr.IsEmpty() ? null : movimentoAgrupado.Key.SubStr;
                _numeroDocumento.Value = movimentoAgrupado.Key.Serial;
                _chaveConhecimentoTransporteEletronico.Value = movimentoAgrupado.Key.ChaveNfe;
                // DT_EMIS gets DocDoc only for entry operations, and any other IndicadorOperacao
                // leaves it null. DT_DOC below uses DocLanc instead.
                _dataEmissao.Value = movimentoAgrupado.Key.IndicadorOperacao != IndicadorOperacaoEnum.Entrada ? default(DateTime?) : movimentoAgrupado.Key.DocDoc;
                _dataDocumento.Value = movimentoAgrupado.Key.DocLanc;
                // First throws InvalidOperationException when no operation nature has the group's
                // Utilizacao code, which stops the whole Append partway through.
                _codigoOperacaoPrestacao.Value = _storeSef.NaturezasOperacoes.First(c => c.Codigo == movimentoAgrupado.Key.Utilizacao).ClasseOperacao;
                _numeroLancamentoContabil.Value = movimentoAgrupado.Key.AccountCode;
                // SemPagamento becomes Outros when the period starts on or after a fixed cutoff.
                // Before that cutoff, and for any other payment type, TipoPagamento is written
                // unchanged.
                _indicadorPagamento.Value = movimentoAgrupado.Key.TipoPagamento == IndicadorPagamentoSped.SemPagamento && _storeSef.DataInicio >= new DateTime(2012, 07, 01) ? IndicadorPagamentoSped.Outros : movimentoAgrupado.Key.TipoPagamento;
                _cfop.Value = movimentoAgrupado.Key.Cfop;
                // A zero or negative rate leaves ALIQ_ICMS null instead of writing 0.
                if (movimentoAgrupado.Key.AliqIcms > 0)
                {
                    _aliquotaIcms.Value = movimentoAgrupado.Key.AliqIcms;
                }
                else
                {
                    _aliquotaIcms.Value = null;
                }
                // Amounts are summed over the whole group, while the codes above come from its
                // key.
                _valorContabil.Value = movimentoAgrupado.Sum(c => c.ValorContabil);
                _valorBaseCalculoIcms.Value = movimentoAgrupado.Sum(c => c.BaseIcms);
                _valorIcms.Value = movimentoAgrupado.Sum(c => c.ValorIcms);
                _valorIcmsSt.Value = movimentoAgrupado.Sum(c => c.ValorIcmsSt);
                _valorOperacoesIsentasNaoTributadasIcms.Value = movimentoAgrupado.Sum(c => c.ValorIcsmIsentas);
                _valorOutrasOperacoesIcms.Value = movimentoAgrupado.Sum(c => c.ValorIcmsOutras);
                // Only the first movement's observation is written. GroupBy keeps source order, so
                // this is the earliest movement of the group in Movimentos.
                _codigoInformacaoObservacao.Value = movimentoAgrupado.First().Oberservacao;

                // The parent line goes out first, and the children then receive the same group.
                AppendLine(stringBuilder);
                RegistroFilhos.Append(stringBuilder, movimentoAgrupado);
            }
        }

          /// <summary>
          /// Grouped lazily by Append, so Movimentos is read when the foreach starts.
          /// </summary>
          private IEnumerable<Movimento> ObterMovimentosRegistroE120()
        {
              return _storeSef.Movimentos.SomenteModelos(ModelosRegistroE120);
          }

        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
     }
}
