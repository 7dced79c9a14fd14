/*
 * Writes the D500 lines of the fiscal file from the store's movements of models 21 and 22, one
 * line per group of movements that form a document. Append picks the movements in a fixed order:
 * entries first, then regular exits, then cancelled exits. It hands each set to one of two writers
 * that fill the shared field objects and emit a line. Regular groups carry sums over their
 * movements and go on to the child records after their own line. Cancelled groups carry only
 * identifying data. Because the field objects keep their values between lines, each writer sets
 * every field before writing.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD500 : Registro, IRegistroMovimentoPai
    {
        private readonly IFiscalStore _fiscalStore;
        /// <summary>
        /// Situation codes filtered out of the cancelled exits when the layout version is 17 or
        /// later.
        /// </summary>
        private readonly string[] _situacoesInutilizacaoDelegada = { "04", "05" };

        public RegistroD500(IFiscalStore fiscalStore) : base("D500")
        {
            _fiscalStore = fiscalStore;
            // Registering the fields in the constructor means they are all in place before any
            // Append call.
            AddFields();
        }

        private readonly Numerico _indicadorOperacao = new Numerico("IND_OPER", 1, true, false, 0);
        private readonly Numerico _indicadorEmitente = new Numerico("IND_EMIT", 1, true, false, 0);
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60, false, true);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true);
        private readonly NumericoCodigoIdentificacao _codigoSituacao = new NumericoCodigoIdentificacao("COD_SIT", 2, true);
        private readonly Alpha _serie = new Alpha("SER", 4, false, false);
        private readonly Alpha _subSerie = new Alpha("SUB", 3, false, false);
        private readonly NumericoCodigoIdentificacao _numeroDocumento = new NumericoCodigoIdentificacao("NUM_DOC", 9, true);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC", true);
        private readonly NumericoData _dataAquisicao = new NumericoData("DT_A_P", false);
        private readonly Numerico _valorDocumento = new Numerico("VL_DOC", 18, false, false, 2);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 18, false, false, 2);
        private readonly Numerico _valorServico = new Numerico("VL_SERV", 18, false, false, 2);
        private readonly Numerico _valorServicoNaoTribIcms = new Numerico("VL_SERV_NT", 18, false, false, 2);
        private readonly Numerico _valorTerceiros = new Numerico("VL_TERC", 18, false, false, 2);
        private readonly Numerico _valorOutrasDa = new Numerico("VL_DA", 18, false, false, 2);
        private readonly Numerico _baseIcms = new Numerico("VL_BC_ICMS", 18, false, false, 2);
        private readonly Numerico _icms = new Numerico("VL_ICMS", 18, false, false, 2);
        private readonly Alpha _infComplementar = new Alpha("COD_INF", 6, false, false);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 18, false, false, 2);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS",18, false, false, 2);
        private readonly Alpha _codContaAnalitica = new Alpha("COD_CTA", 30, false, false);
        private readonly Alpha _tipoAssinante = new Alpha("TP_ASSINANTE", 255, false, false);
		
		private void AddFields()
        {
            AddField(_indicadorOperacao);
            AddField(_indicadorEmitente);
            AddField(_codigoParticipante);
            AddField(_codigoModelo);
            AddField(_codigoSituacao);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroDocumento);
            AddField(_dataDocumento);
            AddField(_dataAquisicao);
            AddField(_valorDocumento);
            AddField(_valorDesconto);
            AddField(_valorServico);
            AddField(_valorServicoNaoTribIcms);
            AddField(_valorTerceiros);
            AddField(_valorOutrasDa);
            AddField(_baseIcms);
            AddField(_icms);
            AddField(_infComplementar);
            AddField(_valorPis);
            AddField(_valorCofins);
            AddField(_codContaAnalitica);
            AddField(_tipoAssinante);
        }
		
        /// <summary>
        /// Writes every D500 line for the period; the parent key argument is not used, because the
        /// movements come straight from the store.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
			// A company marked as not an ICMS contributor whose store has BlocoB set gets no D500
			// lines at all.
			if (_fiscalStore.Estabelecimento.EmpresaNaoContribuinteICMS == true && _fiscalStore.BlocoB == true)
			{
				return;
			}
			
			// Entries are written whatever the 11503 option is; only the exit branch below depends
			// on that option being false.
			var somenteEntrada = _fiscalStore.Movimentos.SomenteModelos(ModelosRegistroD500).SomenteEntradas().SomenteSituacoes(SituacoesRegistroD500);
            AppendSituacaoRegular(stringBuilder, somenteEntrada);
            
            //pula saída se for empresa do 1503
            if (_fiscalStore.Estabelecimento.OptanteConvenio11503Icms == false)
            {
                var somenteSaida = _fiscalStore.Movimentos.SomenteModelos(ModelosRegistroD500).SomenteSaidas().SomenteSituacoes(SituacoesRegistroD500);
                //saida normal
                AppendSituacaoRegular(stringBuilder, somenteSaida);
                
                // Cancelled exits (situations 02 and 03) are collected apart from the regular ones
                // because they are written without values or children.
                var situacoesCanceladas = _fiscalStore.Movimentos.SomenteModelos(ModelosRegistroD500).SomenteSaidas().SomenteSituacoes(SituacoesCanceladas);
                // Both branches write the same cancelled set; from layout 17 on it first passes
                // through the filter that drops the codes in _situacoesInutilizacaoDelegada.
                if (_fiscalStore.VersaoLayoutEnum >= VersaoLayout.VersaoLayout17)
                {
                    AppendSituacaoCancelada(stringBuilder, situacoesCanceladas.SomenteSituacoesDiferentes(_situacoesInutilizacaoDelegada));
                }
                else
                {                   
                    AppendSituacaoCancelada(stringBuilder, situacoesCanceladas);  
                }
            }
        }

        /// <summary>
        /// Emits one valueless line per cancelled document, taking the identifying data from the
        /// group's first movement.
        /// </summary>
        private void AppendSituacaoCancelada(IStringBuilder stringBuilder, IEnumerable<Movimento> situacoesCanceladas)
        {
            // Movements sharing all these keys form one document. Groups are written in ascending
            // DocLanc order, and groups with equal DocLanc keep the order of their first
            // appearance.
            var grupos = situacoesCanceladas.GroupBy(c => new{c.ObjType, c.DocEntry, c.IndicadorOperacao, c.IndicadorEmitente, c.CardCode, c.Model,
                c.Situacao, c.SeriesStr, c.SubStr, c.Serial, c.DocDoc, c.DocLanc, c.ObservacaoComplementar, c.ClasseConsumoTipoAssinante, c.Oberservacao }).OrderBy(c => c.Key.DocLanc);

            foreach (var grupo in grupos)
            {
                // Every field SetCanceladas reads is part of the group key, so any movement of the
                // group gives the same line.
                var movimento = grupo.First();

                SetCanceladas(movimento);

                AppendLine(stringBuilder);
            }
        }

        private void SetCanceladas(Movimento movimento)
        {
            _indicadorEmitente.Value = movimento.IndicadorEmitente;
            _indicadorOperacao.Value = movimento.IndicadorOperacao;
            _codigoModelo.Value = movimento.Model;
            // Fields outside the identifying set are cleared one by one; without this they would
            // still hold the values of the previous line written by either writer.
            _codigoParticipante.Value = null;
            _serie.Value = movimento.SeriesStr;
            _subSerie.Value = movimento.SubStr;
            _numeroDocumento.Value = movimento.Serial.ToString().MaxLengthRight(9);
            _codigoSituacao.Value = movimento.Situacao;
            _dataDocumento.Value = movimento.DocDoc;
            _dataAquisicao.Value = null;
            _valorDocumento.Value = null;
            _valorDesconto.Value = null;
            _valorServico.Value = null;
            _valorServicoNaoTribIcms.Value = null;
            _valorTerceiros.Value = null;
            _valorOutrasDa.Value = null;
            _baseIcms.Value = null;
            _icms.Value = null;
            _infComplementar.Value = null;
            _valorPis.Value = null;
            _valorCofins.Value = null;
            _codContaAnalitica.Value = null;
            _tipoAssinante.Value = null;
        }

        /// <summary>
        /// Emits one D500 line per document group with totals summed over its movements, then lets
        /// the child records write their lines for the same group right after it.
        /// </summary>
        private void AppendSituacaoRegular(IStringBuilder stringBuilder, IEnumerable<Movimento> situacoesRegular)
        {
            var grupos = situacoesRegular.GroupBy(c => new{c.ObjType, c.DocEntry, c.IndicadorOperacao, c.IndicadorEmitente, c.CardCode, c.Model,
                c.Situacao, c.SeriesStr, c.SubStr, c.Serial, c.DocDoc, c.DocLanc, c.CodObservacaoComplementar, c.ClasseConsumoTipoAssinante, c.Oberservacao }).OrderBy(c => c.Key.DocLanc);
            
            foreach (var grupo in grupos)
            {
                // Under profile B, exit groups produce neither a D500 line nor children; entry
                // groups are still written.
                if (_fiscalStore.PerfilSpedFiscalEnum == PerfilSpedFiscalEnum.perfilB)
                {
                    if (grupo.Key.IndicadorOperacao == IndicadorOperacaoEnum.Saida)
                    {
                        continue;
                    }
                }

                _indicadorOperacao.Value = grupo.Key.IndicadorOperacao;
                _indicadorEmitente.Value = grupo.Key.IndicadorEmitente;
                _codigoParticipante.Value = grupo.Key.CardCode;
                _codigoModelo.Value = grupo.Key.Model;
                _codigoSituacao.Value = grupo.Key.Situacao;
                _serie.Value = grupo.Key.SeriesStr;
                _subSerie.Value = grupo.Key.SubStr;
                _numeroDocumento.Value = grupo.Key.Serial.ToString().MaxLengthRight(9);
                _dataDocumento.Value = grupo.Key.DocDoc;
                _dataAquisicao.Value = grupo.Key.DocLanc;
                // Monetary fields are sums over the group's movements, e.g. two lines with
                // ValorContabil 100.00 and 50.50 give VL_DOC 150.50.
                _valorDocumento.Value = grupo.Sum(c => c.ValorContabil);
                _valorDesconto.Value = grupo.Sum(c => c.DescontoTotalLinha);
                _valorServico.Value = grupo.Sum(c => c.ValorMercadoria);
                // Each movement adds its ICMS other and exempt amounts, e.g. 10.00 + 5.00 on one
                // line and 2.00 + 0 on another give 17.00.
                _valorServicoNaoTribIcms.Value = grupo.Sum(c => c.ValorIcmsOutras + c.ValorIcsmIsentas);
                _valorTerceiros.Value = 0m;
                _valorOutrasDa.Value = grupo.Sum(c => c.ValorOutrasDa);
                _baseIcms.Value = grupo.Sum(c => c.BaseIcms);
                _icms.Value = grupo.Sum(c => c.ValorIcms);
                _infComplementar.Value = grupo.Key.CodObservacaoComplementar;
                _valorPis.Value = grupo.Sum(c => c.ValorPis);
                _valorCofins.Value = grupo.Sum(c => c.ValorCofins);
                // COD_CTA takes the greatest AccountCode of the group under the default string
                // comparison, so a group with mixed accounts reports just one of them.
                _codContaAnalitica.Value = grupo.Max(c => c.AccountCode);
                
                // A zero subscriber class means none, and the field is cleared rather than written
                // as 0.
                if (grupo.Key.ClasseConsumoTipoAssinante != 0)
                    _tipoAssinante.Value = grupo.Key.ClasseConsumoTipoAssinante;
                else
                    _tipoAssinante.Value = null;

                AppendLine(stringBuilder);

                // The group is passed on after AppendLine so that child lines follow their parent
                // line.
                RegistroFilhos.Append(stringBuilder, grupo);
            }
        }

        /// <summary>
        /// Assigned from outside this class; the regular path hands every written group to it.
        /// </summary>
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }

        /// <summary>
        /// Only these document models are selected, for entries and exits alike.
        /// </summary>
        private static readonly string[] ModelosRegistroD500 = { "21", "22" };
        /// <summary>
        /// Situations written with values; SituacoesCanceladas below holds the ones written without
        /// values.
        /// </summary>
        private static readonly string[] SituacoesRegistroD500 = { "00", "01", "07", "08" };
        private static readonly string[] SituacoesCanceladas = { "02", "03" };
    }
}
