/*
 * Writes the E100 lines of a SEF II file. The store's movements whose model is one of five codes
 * are grouped by document date, model, series, partner code and serial, and each group becomes one
 * line. That line is followed by the lines its child records write for the same group. The field
 * objects are instance state registered once in the constructor. For each group SetMovimento
 * overwrites their values before AppendLine writes them, so those two calls must run in that
 * order, one group at a time.
 */
namespace GaldeZa.DI.SefII.BlocoE
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Sped;
    using SefII.Repositories;
    using Sped.Campos;
    using Sped.Extentions;
    using GaldeZa.Tipos;

    public class RegistroE100 : Registro, IRegistroMovimentoPai
    {
        /// <summary>
        /// Static, so one instance serves every RegistroE100; SetMovimento uses it to map a
        /// movement's situation pair to the COD_SIT code.
        /// </summary>
        private static readonly SituacaoRepositorioSef SituacaoRepositorioSef = new SituacaoRepositorioSef();

        /// <summary>
        /// Source of the movements and of the operation natures that are looked up for COP.
        /// </summary>
        private readonly IStoreSef _storeSef;
        private readonly Numerico _indicadorOperacao = new Numerico("IND_OPER", 1, true);
        private readonly Numerico _indicadorEmitente = new Numerico("IND_EMIT", 1, true);
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 28, false);
        private readonly Numerico _codigoMunicipioServico = new Numerico("COD_MUN_SERV", 7);
        private readonly Alpha _codigoModeloDocumento = new Alpha("COD_MOD", 2, false);
        private readonly NumericoCodigoIdentificacao _codigoSituacaoLancamento = new NumericoCodigoIdentificacao("COD_SIT", 2);
        private readonly Numerico _quantidadeDocumentosCancelados = new Numerico("QTD_CANC", 1);
        private readonly Alpha _serieDocumento = new Alpha("SER", 3, false);
        private readonly Alpha _subserieDocumento = new Alpha("SUB", 2, false);
        private readonly Alpha _codigoConsolidacao = new Alpha("COD_CONS", 2, false);
        private readonly Numerico _numeroDocumento = new Numerico("NUM_DOC", 9, true);
        private readonly Numerico _quantidadeDocumentos = new Numerico("QTD_DOC", 1);
        private readonly NumericoData _dataEmissao = new NumericoData("DT_EMIS", false);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC");
        private readonly Alpha _codigoOperacaoPrestacao = new Alpha("COP", 4, false);
        private readonly Alpha _numeroLancamentoContabil = new Alpha("NUM_LCTO", 12, false);
        private readonly Numerico _valorContabil = new Numerico("VL_CONT");
        private readonly Numerico _valorOperacaoIss = new Numerico("VL_OP_ISS");
        private readonly Numerico _valorBaseCalculoIcms = new Numerico("VL_BC_ICMS");
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS");
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST");
        private readonly Numerico _valorOperacoesIsentasNaoTributadasIcms = new Numerico("VL_ISNT_ICMS");
        private readonly Numerico _valorOutrasOperacoesIcms = new Numerico("VL_OUT_ICMS");
        private readonly Alpha _codigoInformacaoObservacao = new Alpha("COD_INF_OBS", 9, false);
        /// <summary>
        /// Only movements with one of these model codes become E100 lines;
        /// ObterMovimentosRegistroE100 applies this filter.
        /// </summary>
        private static readonly string[] ModelosRegistroE100 = { "06", "21", "22", "28", "29" };

        /// <summary>
        /// Registers the fields once; later calls only change their values.
        /// </summary>
        public RegistroE100(IStoreSef storeSef) : base("E100")
        {
            _storeSef = storeSef;
            AddField();
        }

        private void AddField()
        {
            AddField(_indicadorOperacao);
            AddField(_indicadorEmitente);
            AddField(_codigoParticipante);
            AddField(_codigoMunicipioServico);
            AddField(_codigoModeloDocumento);
            AddField(_codigoSituacaoLancamento);
            AddField(_quantidadeDocumentosCancelados);
            AddField(_serieDocumento);
            AddField(_subserieDocumento);
            AddField(_codigoConsolidacao);
            AddField(_numeroDocumento);
            AddField(_quantidadeDocumentos);
            AddField(_dataEmissao);
            AddField(_dataDocumento);
            AddField(_codigoOperacaoPrestacao);
            AddField(_numeroLancamentoContabil);
            AddField(_valorContabil);
            AddField(_valorOperacaoIss);
            AddField(_valorBaseCalculoIcms);
            AddField(_valorIcms);
            AddField(_valorIcmsSt);
            AddField(_valorOperacoesIsentasNaoTributadasIcms);
            AddField(_valorOutrasOperacoesIcms);
            AddField(_codigoInformacaoObservacao);
        }

        /// <summary>
        /// chaveRegistroSuperior is not read here: the rows come from the store, not from a parent
        /// key.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // ReSharper disable once ImplicitlyCapturedClosure
            foreach (var movimentosFilho in from registro in ObterMovimentosRegistroE100() group registro by new { DataDocumento = registro.DocDoc, registro.Model, registro.SeriesStr, registro.CardCode, registro.Serial })
            {
                // Materialized so SetMovimento and the child records enumerate the same list
                // without grouping again.
                var movimentoAgrupado = movimentosFilho.ToList();

                // Values must be set before AppendLine, which writes the current field values.
                // Afterwards the children receive the same group: if E105 is among them, two items
                // of one document with different CFOPs give one E100 line and two E105 lines.
                SetMovimento(movimentoAgrupado);
                AppendLine(stringBuilder);

                RegistroFilhos.Append(stringBuilder, movimentoAgrupado);
            }
        }

        private void SetMovimento(List<Movimento> movimentoAgrupado)
        {
            // A group produced by group-by is never empty, so First cannot fail here. Header
            // fields come from this first movement, while the amounts and the cancelled count
            // cover the whole group.
            var movimento = movimentoAgrupado.First();
            _indicadorOperacao.Value = movimento.IndicadorOperacao;
            _indicadorEmitente.Value = movimento.IndicadorEmitente;
            _codigoParticipante.Value = movimento.Participante.Codigo;
            _codigoMunicipioServico.Value = movimento.CodigoIbgeMunicipio;
            _codigoModeloDocumento.Value = movimento.Model;

            // Each movement's Situacao and SituacaoSef pair is mapped through the repository to
            // its SEF situation code.
            var porSituacao = movimentoAgrupado.GroupBy(c => new { codigoSituacao = SituacaoRepositorioSef.GetBySituacao(c.Situacao, c.SituacaoSef).CodSituacaoSef }).ToList();

            foreach (var agrupadoPorSituacao in porSituacao)
            {
                // A non-empty SituacaoSef on the first movement takes precedence over the
                // looked-up code; the line holds only one situation value.
                _codigoSituacaoLancamento.Value = string.IsNullOrEmpty(movimento.SituacaoSef) ? agrupadoPorSituacao.Key.codigoSituacao : movimento.SituacaoSef;
            }

            // Counts the movements in this group that the SomenteCancelados filter keeps.
            _quantidadeDocumentosCancelados.Value = movimentoAgrupado.SomenteCancelados().Count();
            _serieDocumento.Value = movimento.SeriesStr;
            _subserieDocumento.Value = movimento.SubStr;
            _codigoConsolidacao.Value = movimento.CodigoClasseConsumo;
            // When the consumption class equals Consts.ConsumoResidencialPessoaFisica, NUM_DOC
            // takes that class code converted to int instead of the serial.
            _numeroDocumento.Value = movimento.CodigoClasseConsumo == Consts.ConsumoResidencialPessoaFisica ? movimento.CodigoClasseConsumo.To<int>()  : movimento.Serial;
            _quantidadeDocumentos.Value = 1;
            // The emission date is filled only for entries; for any other operation indicator it
            // is null.
            _dataEmissao.Value = movimento.IndicadorOperacao == IndicadorOperacao.Entrada ? movimento.DocDoc : (DateTime?)null;
            _dataDocumento.Value = movimento.DocLanc;
            // First throws InvalidOperationException when no operation nature has a code equal to
            // the movement's Utilizacao, which stops the whole Append.
            _codigoOperacaoPrestacao.Value = _storeSef.NaturezasOperacoes.First(c => c.Codigo == movimento.Utilizacao).ClasseOperacao;
            _numeroLancamentoContabil.Value = movimento.AccountCode;
            // Amounts are summed over the group, e.g. accounting values 100.00 and 50.00 in one
            // group give VL_CONT 150.00.
            _valorContabil.Value = movimentoAgrupado.Sum(c => c.ValorContabil);
            _valorOperacaoIss.Value = movimentoAgrupado.Sum(c => c.ValorIss);
            _valorBaseCalculoIcms.Value = movimentoAgrupado.Sum(c => c.BaseIcms);
            _valorIcms.Value = movimentoAgrupado.Sum(c => c.ValorIcms);
            _valorIcmsSt.Value = movimentoAgrupado.Sum(c => c.ValorIcmsSt);
            _valorOperacoesIsentasNaoTributadasIcms.Value = movimentoAgrupado.Sum(c => c.ValorIcsmIsentas);
            _valorOutrasOperacoesIcms.Value = movimentoAgrupado.Sum(c => c.ValorIcmsOutras);
            _codigoInformacaoObservacao.Value = movimento.Oberservacao;
        }

        private IEnumerable<Movimento> ObterMovimentosRegistroE100()
        {
            // Only filters by model; the grouping into lines happens in Append.
            return _storeSef.Movimentos.SomenteModelos(ModelosRegistroE100);
        }

        // ReSharper disable once AutoPropertyCanBeMadeGetOnly.Global
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
