/*
 * Emits one D100 line per group of movimentos that share the same operation, issuer, number,
 * model, series, subseries, situation, participant and origin and destination municipality.
 * Regular-situation groups are written first, each followed by its child registers, and cancelled
 * groups are written after them without children. Every line comes from filling the shared field
 * objects and then calling AppendLine, so each set method must assign every field before the line
 * is written. The field layout is fixed once in the constructor from the store's layout version.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD100 : Registro, IRegistroMovimentoPai
    {
        /// <summary>
        /// Document models handled by D100; movimentos of any other model are ignored by Append.
        /// </summary>
        public static readonly string[] ModelosRegistroD100 = { "07", "08", "8B", "09", "10", "11", "26", "27", "57", "67" };
        /// <summary>
        /// Situation codes treated as regular; only groups in these situations get full values and
        /// child registers.
        /// </summary>
        public static readonly string[] SituacoesRegular = { "00", "01", "06", "08" };

        /// <summary>
        /// Child registers written after each regular line; the constructor does not assign it, so
        /// it has to be set before Append reaches a regular group.
        /// </summary>
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
        private readonly IFiscalStore _fiscalStore;


        private readonly Numerico _indicadorOperacao = new Numerico("IND_OPER", 1);
        private readonly Numerico _indicadorEmitente = new Numerico("IND_EMIT", 1);
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60, false, true);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true);
        private readonly NumericoCodigoIdentificacao _codigoSituacao = new NumericoCodigoIdentificacao("COD_SIT", 2, true);
        private readonly NumericoCodigoIdentificacao _serie = new NumericoCodigoIdentificacao("SER", 3);
        private readonly Alpha _subSerie = new Alpha("SUB", 3);
        private readonly NumericoCodigoIdentificacao _numeroDocumento = new NumericoCodigoIdentificacao("NUM_DOC", 9);
        private readonly Alpha _chaveCte = new Alpha("CHV_CTE", 44);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC");
        private readonly NumericoData _dataAquisicao = new NumericoData("DT_A_P", false);
        private readonly Numerico _tipoCte = new Numerico("TP_CT-e", 1, false);
        private readonly Alpha _chaveCteRef = new Alpha("CHV_CTE_REF", 44);
        private readonly Numerico _valorDocumento = new Numerico("VL_DOC", 18, false, false, 2);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 18, false, false, 2);
        private readonly Numerico _indicadorFrete = new Numerico("IND_FRT", 1, isMandatory: false);
        private readonly Numerico _valorPrestServico = new Numerico("VL_SERV", 18, false, false, 2);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18, false, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18, false, false, 2);
        private readonly Numerico _valorIcmsNaoTributado = new Numerico("VL_NT", 18, false, false, 2);
        private readonly Alpha _codigoInfoComplem = new Alpha("COD_INF", 6, isMandatory: false);
        private readonly Alpha _codigoContaAnalitica = new Alpha("COD_CTA", 30, isMandatory: false);
        private readonly Alpha _codigoMunicipioOrigem = new Alpha("COD_MUN_ORIG", 7, isMandatory: false);
        private readonly Alpha _codigoMunicipioDestino = new Alpha("COD_MUN_DEST", 7, isMandatory: false);

        /// <summary>
        /// From layout V017 on, cancelled movimentos in these two situations are left out of D100.
        /// </summary>
        private readonly string[] _situacoesInutilizacaoDelegada = { "04", "05" };



        public RegistroD100(IFiscalStore fiscalStore) : base("D100")
        {
            _fiscalStore = fiscalStore;

            AddFields();
        }


        /// <summary>
        /// Layouts V012 and later get 24 fields and anything older gets the 22-field list; the
        /// choice is made once, so the store's version must be final before construction.
        /// </summary>
        private void AddFields()
        {
            if (_fiscalStore.VersaoLayoutEnum >= VersaoLayoutEnum.V012)
            {
                AddFieldsVersion12();
                return;
            }

            AddFieldsVersion11();
        }

        private void AddFieldsVersion12()
        {
            AddField(_indicadorOperacao);
            AddField(_indicadorEmitente);
            AddField(_codigoParticipante);
            AddField(_codigoModelo);
            AddField(_codigoSituacao);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroDocumento);
            AddField(_chaveCte);
            AddField(_dataDocumento);
            AddField(_dataAquisicao);
            AddField(_tipoCte);
            AddField(_chaveCteRef);
            AddField(_valorDocumento);
            AddField(_valorDesconto);
            AddField(_indicadorFrete);
            AddField(_valorPrestServico);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_valorIcmsNaoTributado);
            AddField(_codigoInfoComplem);
            AddField(_codigoContaAnalitica);
            AddField(_codigoMunicipioOrigem);
            AddField(_codigoMunicipioDestino);
        }

        /// <summary>
        /// Same order as the newer layout but COD_MUN_ORIG and COD_MUN_DEST are never registered
        /// here, even though the set methods still assign them.
        /// </summary>
        private void AddFieldsVersion11()
        {
            AddField(_indicadorOperacao);
            AddField(_indicadorEmitente);
            AddField(_codigoParticipante);
            AddField(_codigoModelo);
            AddField(_codigoSituacao);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroDocumento);
            AddField(_chaveCte);
            AddField(_dataDocumento);
            AddField(_dataAquisicao);
            AddField(_tipoCte);
            AddField(_chaveCteRef);
            AddField(_valorDocumento);
            AddField(_valorDesconto);
            AddField(_indicadorFrete);
            AddField(_valorPrestServico);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_valorIcmsNaoTributado);
            AddField(_codigoInfoComplem);
            AddField(_codigoContaAnalitica);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Nothing is written when the establishment is not an ICMS taxpayer and BlocoB is
            // true; a null BlocoB counts as not true.
            if (_fiscalStore.Estabelecimento.EmpresaNaoContribuinteICMS && _fiscalStore.BlocoB == true)
                return;

            // Both queries re-read _fiscalStore.Movimentos; the whole regular set is written
            // before the cancelled set, which fixes the line order.
            var situacoesRegular = _fiscalStore.Movimentos
                                               .SomenteModelos(ModelosRegistroD100)
                                               .SomenteSituacoes(SituacoesRegular);

            AppendSituacaoRegular(stringBuilder, situacoesRegular);

            var situacoesCanceladas = _fiscalStore.Movimentos
                                                  .SomenteModelos(ModelosRegistroD100)
                                                  .SomenteCancelados();
            // Example: under V017 a cancelled movimento with situation 04 is dropped, while under
            // an older layout it still produces a line.
            if (_fiscalStore.VersaoLayoutEnum >= VersaoLayoutEnum.V017)
                AppendSituacaoCanceladaDenegada(stringBuilder, situacoesCanceladas.SomenteSituacoesDiferentes(_situacoesInutilizacaoDelegada));
            else
            {
                AppendSituacaoCanceladaDenegada(stringBuilder, situacoesCanceladas);
            }
        }

        private void AppendSituacaoCanceladaDenegada(IStringBuilder stringBuilder,
                                                     IEnumerable<Movimento> situacoesCanceladas)
        {
            // Grouping uses the same ten-property key as the regular path, so several cancelled
            // rows of one document give a single line.
            foreach (var docCancelado in situacoesCanceladas.GroupBy(c => new { c.IndicadorOperacao, c.IndicadorEmitente, c.Serial, c.Model, c.SeriesStr, c.SubStr, c.Situacao, c.CardCode, c.MunIBGEOrigem, c.MunIBGEDestino }))
            {
                var cteCancelados = docCancelado.ToList();
                SetCanceladas(cteCancelados);
                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Takes its values from the first movimento of a group; GroupBy never yields an empty
        /// group, so that element is always present. All 24 fields are overwritten because the
        /// field objects still hold the previous line's values.
        /// </summary>
        private void SetCanceladas(IEnumerable<Movimento> docCancelados)
        {
            var primeiroDocCancelado = docCancelados.FirstOrDefault();

            _indicadorOperacao.Value = primeiroDocCancelado.IndicadorOperacao;
            _indicadorEmitente.Value = primeiroDocCancelado.IndicadorEmitente;
            _numeroDocumento.Value = primeiroDocCancelado.Serial;
            _codigoModelo.Value = primeiroDocCancelado.Model;
            _serie.Value = primeiroDocCancelado.SeriesStr;
            _subSerie.Value = primeiroDocCancelado.SubStr;
            _codigoSituacao.Value = primeiroDocCancelado.Situacao;
            // Participant, dates, CT-e type, reference key, codes and all amounts are blanked,
            // leaving only identification, situation and access key on a cancelled line.
            _codigoParticipante.Value = null;
            _chaveCte.Value = primeiroDocCancelado.ChaveNfe;
            _dataDocumento.Value = null;
            _dataAquisicao.Value = null;
            _tipoCte.Value = null;
            _chaveCteRef.Value = string.Empty;
            _codigoInfoComplem.Value = string.Empty;
            _codigoContaAnalitica.Value = string.Empty;
            _indicadorFrete.Value = string.Empty;
            _valorDocumento.Value = null;
            _valorDesconto.Value = null;
            _valorPrestServico.Value = null;
            _valorBaseIcms.Value = null;
            _valorIcms.Value = null;
            _valorIcmsNaoTributado.Value = null;
            _codigoMunicipioOrigem.Value = string.Empty;
            _codigoMunicipioDestino.Value = string.Empty;
        }


        private void AppendSituacaoRegular(IStringBuilder stringBuilder, IEnumerable<Movimento> situacoesRegular)
        {
            // Rows sharing all ten key properties collapse into one D100 line, e.g. two item rows
            // of the same document become one line whose amounts are summed in SetMovimento.
            foreach (var agrupaDoc in situacoesRegular.GroupBy(c => new { c.IndicadorOperacao,
                                                                          c.IndicadorEmitente,
                                                                          c.Serial,
                                                                          c.Model,
                                                                          c.SeriesStr,
                                                                          c.SubStr,
                                                                          c.Situacao,
                                                                          c.CardCode,
                                                                          c.MunIBGEOrigem,
                                                                          c.MunIBGEDestino }))
            {
                var docs = agrupaDoc.ToList();

                SetMovimento(docs);

                AppendLine(stringBuilder);

                // The child registers receive the group's movimentos only after the parent line
                // has been written, keeping each parent line directly above its children.
                RegistroFilhos.Append(stringBuilder, agrupaDoc);
            }
        }

        private void SetMovimento(IEnumerable<Movimento> itens)
        {
            // Fields outside the grouping key, such as the access key, dates, freight indicator
            // and account code, come from the first movimento of the group.
            var item = itens.First();

            _indicadorOperacao.Value = item.IndicadorOperacao;
            _indicadorEmitente.Value = item.IndicadorEmitente;
            _numeroDocumento.Value = item.Serial;
            _codigoModelo.Value = item.Model;
            _serie.Value = item.SeriesStr;
            _subSerie.Value = item.SubStr;
            _codigoSituacao.Value = item.Situacao;
            _codigoParticipante.Value = item.CardCode;
            _chaveCte.Value = item.ChaveNfe;
            _dataDocumento.Value = item.DocDoc;
            _dataAquisicao.Value = item.DataEntradaSaida;

            // The CT-e type is kept only for models 57 and 67; for other models it is cleared so a
            // value from a previous line cannot carry over.
            if (item.Model == "57" || item.Model == "67")
                _tipoCte.Value = item.TipoCTe;
            else
                _tipoCte.Value = null;

            // The referenced key is filled only when the CT-e type text equals the substitute type
            // constant; in every other case, including a null type, it is emptied.
            if (_tipoCte.Value != null && _tipoCte.Value.ToString().Equals(Consts.TiposCte.CTeSubstituto))
                _chaveCteRef.Value = item.ChaveAcessoCTeSubstituido;
            else
                _chaveCteRef.Value = string.Empty;

            _codigoInfoComplem.Value = item.CodObservacaoComplementar;
            _codigoContaAnalitica.Value = item.AccountCode;
            _indicadorFrete.Value = item.IndicadorFrete;
            // Amounts are group totals: with two movimentos of ValorContabil 100 and 50, both
            // VL_DOC and VL_SERV become 150. VL_NT adds the other and exempt ICMS values of every
            // movimento.
            _valorDocumento.Value = itens.Sum(c => c.ValorContabil);
            _valorDesconto.Value = itens.Sum(c => c.DescontoTotalLinha);
            _valorPrestServico.Value = itens.Sum(c => c.ValorContabil);
            _valorBaseIcms.Value = itens.Sum(c => c.BaseIcms);
            _valorIcms.Value = itens.Sum(c => c.ValorIcms);
            _valorIcmsNaoTributado.Value = itens.Sum(c => c.ValorIcmsOutras + c.ValorIcsmIsentas);
            _codigoMunicipioOrigem.Value = item.MunIBGEOrigem;
            _codigoMunicipioDestino.Value = item.MunIBGEDestino;

            // Only an empty string triggers these fallbacks; on an outbound operation the origin
            // becomes the establishment's municipality and the destination the participant's, and
            // inbound operations swap the two.
            if (item.MunIBGEOrigem == string.Empty && item.IndicadorOperacao == IndicadorOperacaoEnum.Saida)
                _codigoMunicipioOrigem.Value = _fiscalStore.Estabelecimento.CodigoMunicipio;

            if (item.MunIBGEOrigem == string.Empty && item.IndicadorOperacao == IndicadorOperacaoEnum.Entrada)
                _codigoMunicipioOrigem.Value = item.Participante.CodigoMunicipio;

            if (item.MunIBGEDestino == string.Empty && item.IndicadorOperacao == IndicadorOperacaoEnum.Saida)
                _codigoMunicipioDestino.Value = item.Participante.CodigoMunicipio;

            if (item.MunIBGEDestino == string.Empty && item.IndicadorOperacao == IndicadorOperacaoEnum.Entrada)
                _codigoMunicipioDestino.Value = _fiscalStore.Estabelecimento.CodigoMunicipio;
        }
    }
}
