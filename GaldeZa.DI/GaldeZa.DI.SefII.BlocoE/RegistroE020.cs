/*
 * Builds E020 lines, one per document, from the injected IStoreSef's movements whose model is in
 * the list 01, 04, 55. Append groups the movements by ObjType and DocEntry. SetMovimento then
 * copies identification data from the group's first movement and sums the amount columns over the
 * whole group. AppendLine writes the line from the shared field instances, and the same group is
 * passed to the child registers in RegistroFilhos. Each field is reused for every group, so each
 * group's fill must come before its write.
 */
namespace GaldeZa.DI.SefII.BlocoE
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Sped;
    using Sped.Campos;
    using Sped.Extentions;

    public class RegistroE020 : Registro, IRegistroMovimentoPai
    {
        /// <summary>
        /// Shared by every instance; SetMovimento uses it only to turn each movement's Situacao and
        /// SituacaoSef pair into a CodSituacaoSef.
        /// </summary>
        private static readonly SituacaoRepositorioSef SituacaoRepositorioSef = new SituacaoRepositorioSef();
        /// <summary>
        /// Document models handed to SomenteModelos to pick the movements this register reports.
        /// </summary>
        private static readonly string[] ModelosRegistroE020 = { "01", "04", "55" };
        /// <summary>
        /// Supplies the movements, the operation-nature table read for COP, and the contributor
        /// profile that decides whether the IPI columns are filled.
        /// </summary>
        private readonly IStoreSef _storeSef;
        /// <summary>
        /// Each field object holds the value for the line being built. SetMovimento assigns every
        /// one of them for each group, so nothing from the previous document carries over.
        /// </summary>
        private readonly Numerico _indicadorOperacao = new Numerico("IND_OPER", 1, true, false, 0);
        private readonly Numerico _indicadorEmitente = new Numerico("IND_EMIT", 1, true, false, 0);
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 28, false, false, null);
        private readonly Alpha _codigoModeloDocumento = new Alpha("COD_MOD", 2, false, false, null);
        private readonly NumericoCodigoIdentificacao _codigoSituacao = new NumericoCodigoIdentificacao("COD_SIT", 2, true);
        private readonly NumericoCodigoIdentificacao _serie = new NumericoCodigoIdentificacao("SER", 3, true);
        private readonly Numerico _numeroDocumento = new Numerico("NUM_DOC", 1, true, false, 0);
        private readonly Alpha _chaveNfe = new Alpha("CHV_NFE", 45, false, false, null);
        private readonly NumericoData _dataEmissao = new NumericoData("DT_EMIS", false);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC", true);
        private readonly Alpha _codigoNatureza = new Alpha("COD_NAT", 6, false, false, null);
        private readonly Alpha _codigoOperacao = new Alpha("COP", 4, false, false, null);
        private readonly Alpha _numeroLancamentoContabil = new Alpha("NUM_LCTO", 12, false, false, null);
        private readonly Numerico _indicadorPagamento = new Numerico("IND_PGTO", 1, false, false, 0);
        private readonly Numerico _valorContabil = new Numerico("VL_CONT", 1, false, false, 2);
        private readonly Numerico _valorOperacaoIss = new Numerico("VL_OP_ISS", 1, false, false, 2);
        private readonly Numerico _valorBaseCalculoIcms = new Numerico("VL_BC_ICMS", 1, false, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 1, false, false, 2);
        private readonly Numerico _valorIcsmSt = new Numerico("VL_ICMS_ST", 1, false, false, 2);
        private readonly Numerico _valorIcmsStEntrada = new Numerico("VL_ST_E", 1, false, false, 2);
        private readonly Numerico _valorIcmsStSaida = new Numerico("VL_ST_S", 1, false, false, 2);
        private readonly Numerico _valorIcmsAntecipacaoTributaria = new Numerico("VL_AT", 1, false, false, 2);
        private readonly Numerico _valorOperacoesIsentasNaoTributadasIcms = new Numerico("VL_ISNT_ICMS", 1, false, false, 2);
        private readonly Numerico _valorOutrasOperacoesIcms = new Numerico("VL_OUT_ICMS", 1, false, false, 2);
        private readonly Numerico _valorBaseCalculoIpi = new Numerico("VL_BC_IPI", 1, false, false, 2);
        private readonly Numerico _valorIpi = new Numerico("VL_IPI", 1, false, false, 2);
        private readonly Numerico _valorOperacoesIsentasNaoTributadasIpi = new Numerico("VL_ISNT_IPI", 1, false, false, 2);
        private readonly Numerico _valorOutrasOperacoesIpi = new Numerico("VL_OUT_IPI", 1, false, false, 2);
        private readonly Alpha _codigoInformacaoObservacao = new Alpha("COD_INF_OBS", 9, false, false, null);

        /// <summary>
        /// Stores the store before registering the fields. RegistroFilhos is not set here and has
        /// to be assigned before Append runs.
        /// </summary>
        public RegistroE020(IStoreSef storeSef)
            : base(RegistroNome.Registro_E020)
        {
            _storeSef = storeSef;
            AddField();
        }

        /// <summary>
        /// Registers the field instances with the base Registro one after another. AppendLine later
        /// writes from these same instances, so values assigned in SetMovimento reach the output
        /// through them.
        /// </summary>
        private void AddField()
        {
            AddField(_indicadorOperacao);
            AddField(_indicadorEmitente);
            AddField(_codigoParticipante);
            AddField(_codigoModeloDocumento);
            AddField(_codigoSituacao);
            AddField(_serie);
            AddField(_numeroDocumento);
            AddField(_chaveNfe);
            AddField(_dataEmissao);
            AddField(_dataDocumento);
            AddField(_codigoNatureza);
            AddField(_codigoOperacao);
            AddField(_numeroLancamentoContabil);
            AddField(_indicadorPagamento);
            AddField(_valorContabil);
            AddField(_valorOperacaoIss);
            AddField(_valorBaseCalculoIcms);
            AddField(_valorIcms);
            AddField(_valorIcsmSt);
            AddField(_valorIcmsStEntrada);
            AddField(_valorIcmsStSaida);
            AddField(_valorIcmsAntecipacaoTributaria);
            AddField(_valorOperacoesIsentasNaoTributadasIcms);
            AddField(_valorOutrasOperacoesIcms);
            AddField(_valorBaseCalculoIpi);
            AddField(_valorIpi);
            AddField(_valorOperacoesIsentasNaoTributadasIpi);
            AddField(_valorOutrasOperacoesIpi);
            AddField(_codigoInformacaoObservacao);
        }

        /// <summary>
        /// The chaveRegistroSuperior arguments are not used; each run covers the store's whole
        /// filtered movement list.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimentos = ObterMovimentosRegistroE020();
            // One group per document: movements with equal ObjType and DocEntry, for example three
            // item lines of one invoice, become a single E020 line.
            var movimentosAgrupados = movimentos.GroupBy(c => new { c.ObjType, c.DocEntry });
            foreach (var movimentoAgrupado in movimentosAgrupados)
            {
                // Turned into a List once, so the same list goes to SetMovimento and to the child
                // registers.
                var movList = movimentoAgrupado.ToList();
                SetMovimento(movList);
                // Written after SetMovimento fills the fields and before the children run, so each
                // document line precedes its own child lines.
                AppendLine(stringBuilder);
                RegistroFilhos.Append(stringBuilder, movList);
            }
        }

        /// <summary>
        /// Identification columns come from the first movement, and amounts are sums over the whole
        /// list. The list must not be empty, or First throws.
        /// </summary>
        private void SetMovimento(List<Movimento> movimentoAgrupado)
        {
            var movimento = movimentoAgrupado.First();
            _indicadorOperacao.Value = movimento.IndicadorOperacao;
            _indicadorEmitente.Value = movimento.IndicadorEmitente;
            _codigoParticipante.Value = movimento.CardCode;
            _codigoModeloDocumento.Value = movimento.Model;
            // Groups the movements by the code the repository maps their situation to. GroupBy
            // keeps first-appearance order.
            var situacaoSefs = movimentoAgrupado.GroupBy(c => new { codigoSituacao = SituacaoRepositorioSef.GetBySituacao(c.Situacao,c.SituacaoSef).CodSituacaoSef }).ToList();
            foreach (var situacaoSef in situacaoSefs)
            {
                // A non-empty SituacaoSef on the first movement wins outright. Otherwise the loop
                // leaves the last group's code: lines mapping to codes A, B, A form groups A then
                // B, so COD_SIT ends as B.
                _codigoSituacao.Value = string.IsNullOrEmpty(movimento.SituacaoSef) ?situacaoSef.Key.codigoSituacao:movimento.SituacaoSef  ;
            }
            // A null series becomes the decimal 0; otherwise the series string is used as is.
            if (movimento.SeriesStr == null)
            {
                _serie.Value = 0M;
            }
            else
            {
                _serie.Value = movimento.SeriesStr;
            }

            _numeroDocumento.Value = movimento.Serial;
            _chaveNfe.Value = movimento.ChaveNfe;
            // DT_EMIS is filled only for entries; any other operation indicator leaves it empty.
            _dataEmissao.Value =
               movimento.IndicadorOperacao != IndicadorOperacao.Entrada ? (DateTime?)null : movimento.DocDoc;
            _dataDocumento.Value = movimento.DocLanc;
            _codigoNatureza.Value = movimento.Utilizacao;
            // Looks up the operation nature whose Codigo equals the movement's Utilizacao. First
            // throws InvalidOperationException when nothing matches, which stops the whole Append.
            _codigoOperacao.Value = _storeSef.NaturezasOperacoes.First(c => c.Codigo == movimento.Utilizacao)
                .ClasseOperacao;
            _numeroLancamentoContabil.Value = movimento.AccountCode;
            // IND_PGTO here and VL_AT below are always set to null by this register.
            _indicadorPagamento.Value = null;
            _valorContabil.Value = movimentoAgrupado.Sum(c => c.ValorContabil);
            _valorOperacaoIss.Value = movimentoAgrupado.Sum(c => c.ValorIss);
            _valorBaseCalculoIcms.Value = movimentoAgrupado.Sum(c => c.BaseIcms);
            _valorIcms.Value = movimentoAgrupado.Sum(c => c.ValorIcms);
            _valorIcsmSt.Value = movimentoAgrupado.Sum(c => c.ValorIcmsSt);
            // A zero ST total is cleared so the column is left empty; for example, sums of 0.00
            // and 0.00 give null.
            if ((decimal)_valorIcsmSt.Value == 0)
            {
                _valorIcsmSt.Value = null;
            }

            // Only movements passing SomenteCredito count toward VL_ST_E, with the same
            // zero-to-null rule.
            _valorIcmsStEntrada.Value = movimentoAgrupado.SomenteCredito().Sum(c => c.ValorIcmsSt);
            if ((decimal)_valorIcmsStEntrada.Value == 0)
            {
                _valorIcmsStEntrada.Value = null;
            }
            // VL_ST_S sums the movements passing SomenteContribuicaoSocial and keeps the sum even
            // when it is zero.
            _valorIcmsStSaida.Value = movimentoAgrupado.SomenteContribuicaoSocial().Sum(c => c.ValorIcmsSt);
            _valorIcmsAntecipacaoTributaria.Value = null;
            _valorOperacoesIsentasNaoTributadasIcms.Value = movimentoAgrupado.Sum(c => c.ValorIcsmIsentas);
            _valorOutrasOperacoesIcms.Value = movimentoAgrupado.Sum(c => c.ValorIcmsOutras);
            // The IPI columns start as null on every group and get their sums only when the
            // profile's IndIpi is ContribuinteIpi.
            _valorBaseCalculoIpi.Value = null;
            _valorIpi.Value = null;
            _valorOperacoesIsentasNaoTributadasIpi.Value = null;
            _valorOutrasOperacoesIpi.Value = null;
            if (_storeSef.PerfilContribuinte.IndIpi == PerfilContribuinte.IndicadorIpi.ContribuinteIpi)
            {
                _valorBaseCalculoIpi.Value = movimentoAgrupado.Sum(c => c.BaseIpi);
                _valorIpi.Value = movimentoAgrupado.Sum(c => c.ValorIpi);
                _valorOperacoesIsentasNaoTributadasIpi.Value = movimentoAgrupado.Sum(c => c.ValorIpiIsentas);
                _valorOutrasOperacoesIpi.Value = movimentoAgrupado.Sum(c => c.ValorIpiOutras);
            }

            _codigoInformacaoObservacao.Value = movimento.Oberservacao;
        }

        private IEnumerable<Movimento> ObterMovimentosRegistroE020()
        {
            return _storeSef.Movimentos.SomenteModelos(ModelosRegistroE020);
        }

        /// <summary>
        /// Child registers that receive each document's movement list right after its E020 line is
        /// written.
        /// </summary>
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
