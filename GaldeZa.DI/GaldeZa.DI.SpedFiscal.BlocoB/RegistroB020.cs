/*
 * Writes B020 lines for service documents taken from the fiscal store's movements. Append keeps
 * only movements whose model code is in BlocoB.ModelosBlocoB020, then splits them into
 * non-cancelled and cancelled sets. Each set is inner-joined with ItensServico, so only movements
 * whose Item matches a service item code take part. The field objects are shared mutable state:
 * each group overwrites their values before AppendLine writes them. Regular groups also pass their
 * movements to RegistroFilhos, which must be assigned before Append is called.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.SpedFiscal.Contabilizado.Utilities;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoB
{
    public class RegistroB020 : Registro, IRegistroMovimentoPai
    {
        private readonly IFiscalStore _fiscalStore;

        private readonly Numerico _indicadorOperacao = new Numerico("IND_OPER", 1, true, false, 0);
        private readonly Numerico _indicadorEmitente = new Numerico("IND_EMIT", 1, true, false, 0);
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60, false, true);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true);
        private readonly NumericoCodigoIdentificacao _codigoSituacao = new NumericoCodigoIdentificacao("COD_SIT", 2, true);
        private readonly NumericoCodigoIdentificacao _serie = new NumericoCodigoIdentificacao("SER", 3, true);
        private readonly NumericoCodigoIdentificacao _numeroDocumento = new NumericoCodigoIdentificacao("NUM_DOC", 9, true);
        private readonly Alpha _chaveNfe = new Alpha("CHV_NFE", 44, false, false);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC", true);
        private readonly Numerico _municipioServico = new Numerico("COD_MUN_SERV", 1, false, false, 0);
        private readonly Numerico _valorDocumento = new Numerico("VL_CONT", 18, false, false, 2);
        private readonly Numerico _valorMaterialTerceiro = new Numerico("VL_MAT_T_MERC", 18, false, false, 2);
        private readonly Numerico _valorSubEmpreitada = new Numerico("VL_SUB", 18, false, false, 2);
        private readonly Numerico _valorIssNaoTributado = new Numerico("VL_ISNT_ISS", 18, false, false, 2);
        private readonly Numerico _valorDeducaoBC = new Numerico("VL_DED_BC", 18, false, false, 2);
        private readonly Numerico _valorBaseISS = new Numerico("VL_BC_ISS", 18, false, false, 2);
        private readonly Numerico _valorBaseISSRetencao = new Numerico("VL_BC_ISS_RT", 18, false, false, 2);
        private readonly Numerico _valorISSRetencao = new Numerico("VL_ISS_RT", 18, false, false, 2);
        private readonly Numerico _valorIss = new Numerico("VL_ ISS", 18, false, false, 2);
        private readonly Alpha _codigoInf = new Alpha("COD_INF",6,false,true);

        public RegistroB020(IFiscalStore fiscalStore) : base("B020")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        /// <summary>
        /// Registers the field objects with the base record once, from the constructor. The same
        /// instances are rewritten and reused for every line appended afterwards.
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
            AddField(_municipioServico);
            AddField(_valorDocumento);
            AddField(_valorMaterialTerceiro);
            AddField(_valorSubEmpreitada);
            AddField(_valorIssNaoTributado);
            AddField(_valorDeducaoBC);
            AddField(_valorBaseISS);
            AddField(_valorBaseISSRetencao);
            AddField(_valorISSRetencao);
            AddField(_valorIss);
            AddField(_codigoInf);
        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Both queries use the same model filter, so each movement lands in exactly one of the
            // two sets, depending on its cancellation state.
            var situacoesRegular = _fiscalStore.Movimentos
                .SomenteModelos(BlocoB.ModelosBlocoB020)
                .SomenteNaoCancelados();

            var situacoesCancelada = _fiscalStore.Movimentos
                .SomenteModelos(BlocoB.ModelosBlocoB020)
                .SomenteCancelados();

            // All regular lines, each followed by its child lines, come before all cancelled
            // lines.
            AppendSituacaoRegular(stringBuilder, situacoesRegular);
            AppendSituacaoCanceladaDenegada(stringBuilder, situacoesCancelada);
        }

        private void AppendSituacaoCanceladaDenegada(IStringBuilder stringBuilder, IEnumerable<Movimento> movimentos)
        {
            // The join can return the same movement once per matching service item, and a document
            // can have several rows. Grouping by ObjType, DocEntry and DocLanc collapses them to
            // one line per document, ordered by DocLanc. For example, a cancelled document with
            // three service rows yields one line.
            foreach (var group in movimentos
                .Join(_fiscalStore.ItensServico, msc => msc.Item, it => it.Codigo, (msc, it) => msc)
                .GroupBy(c => new { c.ObjType, c.DocEntry, c.DocLanc })
                .OrderBy(c => c.Key.DocLanc))
            {
                // Only the first row of the group supplies the identifying values; the other rows
                // are ignored.
                var movimento = group.First();
                SetCanceladas(movimento);
                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Every value field is reset to null so amounts from a previous line cannot carry over. A
        /// cancelled line carries only identification and situation.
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
            _municipioServico.Value = null;
            _valorDocumento.Value = null;
            _valorMaterialTerceiro.Value = null;
            _valorSubEmpreitada.Value = null;
            _valorIssNaoTributado.Value = null;
            _valorDeducaoBC.Value = null;
            _valorBaseISS.Value = null;
            _valorBaseISSRetencao.Value = null;
            _valorISSRetencao.Value = null;
            _valorIss.Value = null;
            _codigoInf.Value = null;
        }
        
        private void AppendSituacaoRegular(IStringBuilder stringBuilder, IEnumerable<Movimento> situacoesRegular)
        {
            // Each header value is part of the group key, so rows of one document that differ in
            // any of them, such as participant or observation code, produce separate B020 lines.
            // ToList materialises the groups before any line is written.
            foreach (var group in situacoesRegular
                .Join(_fiscalStore.ItensServico, ms => ms.Item, it => it.Codigo, (ms, it) => ms)
                .GroupBy(c => new { c.ObjType, c.DocEntry, c.IndicadorOperacao, c.IndicadorEmitente, c.Model, c.Situacao, c.SeriesStr, c.Serial, c.ChaveNfe, c.DocDoc, c.CodigoIbgeMunicipio, c.DocLanc,c.Participante.Codigo,c.CodObservacaoLancamentoFiscal })
                .OrderBy(c => c.Key.DocLanc)
                .ToList())
            {

                _indicadorOperacao.Value = group.Key.IndicadorOperacao;
                _indicadorEmitente.Value = group.Key.IndicadorEmitente;
                _codigoParticipante.Value = group.Key.Codigo;
                // Model "99" is written as "03"; every other model code is written unchanged.
                _codigoModelo.Value = group.Key.Model == "99" ? "03" : group.Key.Model;
                _codigoSituacao.Value = group.Key.Situacao;
                _serie.Value = group.Key.SeriesStr;
                _numeroDocumento.Value = group.Key.Serial;
                _chaveNfe.Value = group.Key.ChaveNfe;
                _dataDocumento.Value = group.Key.DocDoc;
                _municipioServico.Value = group.Key.CodigoIbgeMunicipio;
                // Amounts are summed over every joined row in the group.
                _valorDocumento.Value = group.Sum(c => c.ValorContabil);
                // Third-party material, subcontracting and base deductions are always written as
                // zero.
                _valorMaterialTerceiro.Value = decimal.Zero;
                _valorSubEmpreitada.Value = decimal.Zero;
                // The non-taxed amount is the accounting total minus the ISS base. For example,
                // rows totalling 1000 with an ISS base of 800 give 200.
                var valor = group.Sum(c => c.ValorContabil) - group.Sum(c=>c.ValorBaseIss);
                _valorIssNaoTributado.Value = valor;
                _valorDeducaoBC.Value = decimal.Zero;
                _valorBaseISS.Value = group.Sum(c=>c.ValorBaseIss);
                _valorBaseISSRetencao.Value = group.Sum(c => c.BaseIssRetido);
                _valorISSRetencao.Value = group.Sum(c => c.ValorIssRetido);
                _valorIss.Value = group.Sum(c => c.ValorIss);
                _codigoInf.Value = group.Key.CodObservacaoLancamentoFiscal;
                if (group.Key.Model == "65")
                {
                    _codigoParticipante.Value = null;
                }
                AppendLine(stringBuilder);
                // After the header line, the child records receive this group's movements as a
                // list, so their lines follow it directly.
                RegistroFilhos.Append(stringBuilder, group.ToList());
            }
        }

        /// <summary>
        /// Child records that write under each regular B020 line. This property must be assigned,
        /// or the call above fails.
        /// </summary>
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
