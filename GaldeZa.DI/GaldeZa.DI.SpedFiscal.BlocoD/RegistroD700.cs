/*
 * Builds the SPED register D700 lines from the fiscal store's movements, one line for each
 * document. Append picks the movements (model "62", the situations listed, and, under one NFCom
 * rule, only adjustment outputs plus entries). It passes them to AppendMovimentos, which groups
 * lines into documents, computes totals and fills the field objects. It then writes the line and
 * hands the group's movements to the child registers. The field objects are instance state shared
 * across every group, so each pass must assign every field before AppendLine, and AddFields fixes
 * the order in which they are registered.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.PisCofins.Settings;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD700 : Registro, IRegistroMovimentoPai
    {

        private readonly IFiscalStore _fiscalStore;
        /// <summary>
        /// Used once for every written group to emit the child lines. It is not assigned by this
        /// class's constructor, so it has to be set before Append runs.
        /// </summary>
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
        private readonly Numerico _indicadorOperacao = new Numerico("IND_OPER", 1, true);
        private readonly Numerico _indicadorEmitente = new Numerico("IND_EMIT", 1, true);
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60, false, true);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true);
        private readonly NumericoCodigoIdentificacao _codigoSituacao = new NumericoCodigoIdentificacao("COD_SIT", 2, true);
        private readonly Alpha _serie = new Alpha("SER", 4, false);
        private readonly Numerico _numeroDocumento = new Numerico("NUM_DOC", 9, true);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC", true);
        private readonly NumericoData _dataAquisicao = new NumericoData("DT_A_P");
        private readonly Numerico _valorDocumento = new Numerico("VL_DOC", 19, true, false, 2);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 19, false, false, 2);
        private readonly Numerico _valorPrestServico = new Numerico("VL_SERV", 19, true, false, 2);
        private readonly Numerico _valorServicoNaoTrib = new Numerico("VL_SERV_NT", 19, true, false, 2);
        private readonly Numerico _valorCobradoTerceiros = new Numerico("VL_TERC", 19, true, false, 2);
        private readonly Numerico _valorDespesasAcessorias = new Numerico("VL_DA", 19, true, false, 2);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 19, true, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 19, false, false, 2);
        private readonly Alpha _codigoInfoComplem = new Alpha("COD_INF", 6, false);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
        private readonly Alpha _chaveNfe = new Alpha("CHV_DOCe", 44);
        private readonly Alpha _finDoce = new Alpha("FIN_DOCe", 1);
        private readonly Alpha _tipFat = new Alpha("TIP_FAT", 1);
        private readonly Alpha _modelofiscalref = new Alpha("COD_MOD_DOC_REF", 2);
        private readonly Alpha _chaveDoceRef = new Alpha("CHV_DOCe_REF", 44);
        private readonly Alpha _hashdocref = new Alpha("HASH_DOC_REF", 32);
        private readonly Alpha _seriedocref = new Alpha("SER_DOC_REF", 4);
        private readonly Alpha _numdocref = new Alpha("NUM_DOC_REF", 9);
        private readonly Alpha _mesdocref = new Alpha("MES_DOC_REF", 6);
        private readonly NumericoCodigoIdentificacao _codigoMunicipioDest = new NumericoCodigoIdentificacao("COD_MUN_DEST", 7, true);
        private readonly Numerico _deducoes = new Numerico("DED", 19, true, false, 2);
        private static readonly string[] ModelosRegistroD700 = { "62" };
        /// <summary>
        /// Any movement whose Model is in this list is filtered out in both selection paths of
        /// Append.
        /// </summary>
        private static readonly string[] ModelosProcessadosNoD500 = { "21", "22" };
        private static readonly string[] codigoModeloDocReferencidados = { "21", "22", "62" };
        private static readonly string[] SituacaoRegistroD700 = { "00", "01", "07", "08" };

        /// <summary>
        /// Field objects are registered once here, and every later Append only overwrites their
        /// values.
        /// </summary>
        public RegistroD700(IFiscalStore fiscalStore) : base("D700")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

            // Ends without writing any D700 line when the establishment is flagged as not an ICMS
            // contributor and BlocoB is set.
            if (_fiscalStore.Estabelecimento.EmpresaNaoContribuinteICMS && _fiscalStore.BlocoB) return;


            // RegraGeracaoRegistrosNFCOMEnum.Nenhum and any value without its own case share the
            // default path.
            switch (_fiscalStore.Entidade.GeracaoRegistrosNFCOMEnum)
            {
                case RegraGeracaoRegistrosNFCOMEnum.Nenhum:
                default:

                    // Default selection is model "62", a situation in SituacaoRegistroD700, and a
                    // model outside ModelosProcessadosNoD500, for both entries and outputs.
                    var registrosAAdicionar =
                     _fiscalStore.Movimentos.SomenteModelos(ModelosRegistroD700)
                                            .SomenteSituacoes(SituacaoRegistroD700)
                                            .Where(movimento => !(ModelosProcessadosNoD500.Contains(movimento.Model)));

                    AppendMovimentos(stringBuilder, registrosAAdicionar);

                    break;

                case RegraGeracaoRegistrosNFCOMEnum.ModFiscalSerieDtEmissãoDoc:
                    // Under this rule, outputs are kept only when their finalidade matches
                    // Consts.FinalidadeNFCOMAjuste.
                    var registrosAAdicionarComevento110111 =
                     _fiscalStore.Movimentos.SomenteModelos(ModelosRegistroD700)
                                            .SomenteSituacoes(SituacaoRegistroD700)
                                            .Where(movimento => !(ModelosProcessadosNoD500.Contains(movimento.Model)))
                                            .SomenteFinalidades(Consts.FinalidadeNFCOMAjuste)
                                            .SomenteSaidas();

                    // Entries with the same model and situation filters are added regardless of
                    // finalidade. Union drops items that compare equal, so a movement reached by
                    // both sides is passed once.
                    var situacoesAadicionar = registrosAAdicionarComevento110111.Where(movimento => !(ModelosProcessadosNoD500.Contains(movimento.Model)))
                                                                                .Union(_fiscalStore.Movimentos.SomenteModelos(ModelosRegistroD700)
                                                                                                              .SomenteSituacoes(SituacaoRegistroD700)
                                                                                                              .SomenteEntradas()
                                                                                                              .Where(movimento => !(ModelosProcessadosNoD500.Contains(movimento.Model))));

                    AppendMovimentos(stringBuilder, situacoesAadicionar);

                    break;
            }

        }

        /// <summary>
        /// Each group of movements sharing the header key becomes one D700 line. Groups are written
        /// ordered by IndicadorOperacao and then by DocLanc. Two lines of the same document with
        /// different CodIBGE would form two groups and two lines.
        /// </summary>
        private void AppendMovimentos(IStringBuilder stringBuilder, IEnumerable<Movimento> movimentos)
        {
            foreach (var registros in movimentos.GroupBy(c => new
            {
                c.ObjType,
                c.DocEntry,
                c.IndicadorOperacao,
                c.IndicadorEmitente,
                c.CardCode,
                c.Model,
                c.Situacao,
                c.SeriesStr,
                c.Serial,
                c.DocDoc,
                c.DocLanc,
                c.CodObservacaoComplementar,
                c.Oberservacao,
                c.ChaveNfe,
                c.FinalidadeDoc,
                c.ChaveNFCom,
                c.TipoFaturamento,
                c.CodIBGE
            })
            .OrderBy(c => c.Key.IndicadorOperacao).ThenBy(c => c.Key.DocLanc))
            {
                // Turns on the participant code for outputs as well, but only when the entity's UF
                // is "AP" and the store's D700 participant setting is on.
                var ativo = _fiscalStore.Entidade.UF == "AP" && _fiscalStore.GerarCodigoParticipanteD700AP;

                // Taxed service lines are those with a CST, a positive ICMS base, and a
                // classification code that is present and does not start with "590". Only these
                // feed VL_SERV, the ICMS base and the summed ICMS.
                var registroComCSTIcms = (from m in registros
                                          where
                                               !string.IsNullOrEmpty(m.CstIcms)
                                            && m.BaseIcms > 0
                                            && m.CodClassificacaoItem != null
                                            && !m.CodClassificacaoItem.StartsWith("590")
                                          select m).ToList();

                // Deductions are the lines with a CST and a "590" classification. Math.Abs is
                // taken after summing, so lines of -30 and -20 give 50, while lines of 30 and -20
                // give 10.
                var deducoes = Math.Abs(registros.Where(m => !string.IsNullOrEmpty(m.CstIcms) && m.CodClassificacaoItem != null && m.CodClassificacaoItem.StartsWith("590")).ToList().Sum(m => m.ValorMercadoria));

                // Matches a referenced document by DocEntry and by ObjectType equal to the group's
                // ObjType text. With no match, an empty instance is used, so
                // PreencherCamposDocumentosReferenciados gets no null from here, and its DocEntry
                // check decides whether the reference fields are cleared.
                var documentoReferenciados = _fiscalStore?.DocumentosReferenciados.FirstOrDefault(f =>
                   {
                       if (f.DocEntry == registros.Key.DocEntry)
                           return f.ObjectType == registros.Key.ObjType.ToString();

                       return false;
                   });

                if (documentoReferenciados == null)
                    documentoReferenciados = new DocumentoReferenciadoDoSap();

                _indicadorOperacao.Value = registros.Key.IndicadorOperacao;
                _indicadorEmitente.Value = registros.Key.IndicadorEmitente;
                // The participant code goes out for entries, or for outputs only when the AP
                // setting is active, and is empty otherwise.
                _codigoParticipante.Value = registros.Key.IndicadorOperacao == IndicadorOperacaoEnum.Entrada || ativo ? registros.Key.CardCode : string.Empty;
                _codigoModelo.Value = registros.Key.Model;
                _codigoSituacao.Value = registros.Key.Situacao;
                _serie.Value = registros.Key.SeriesStr;
                _numeroDocumento.Value = registros.Key.Serial.ToString();
                _dataDocumento.Value = registros.Key.DocDoc;
                // The acquisition date is filled only for entries, and outputs get
                // default(DateTime).
                _dataAquisicao.Value = registros.Key.IndicadorOperacao == IndicadorOperacaoEnum.Entrada ? registros.Key.DocLanc : default(DateTime);
                // Taxed ValorContabil of 1000, plus outras and isentas of 200 over all lines,
                // minus deductions of 50, gives VL_DOC 1150.
                _valorDocumento.Value = (registroComCSTIcms.Sum(c => c.ValorContabil) + (registros.Sum(c => c.ValorIcmsOutras) + registros.Sum(c => c.ValorIcsmIsentas))) - deducoes;
                _valorDesconto.Value = registros.Sum(c => c.DescontoTotalLinha);
                _valorPrestServico.Value = registroComCSTIcms.Sum(c => c.ValorContabil);
                // Outras and isentas are summed over every line of the group, not just the taxed
                // ones.
                _valorServicoNaoTrib.Value = (registros.Sum(c => c.ValorIcmsOutras) + registros.Sum(c => c.ValorIcsmIsentas));
                _valorCobradoTerceiros.Value = 0M;
                _valorDespesasAcessorias.Value = registros.Sum(c => c.ValorOutrasDa);
                // Floored at zero, so a taxed base of 800 with deductions of 50 gives 750, and a
                // base of 30 with deductions of 50 gives 0.
                _valorBaseIcms.Value = Math.Max(0, registroComCSTIcms.Sum(c => c.BaseIcms) - deducoes);
                _valorIcms.Value = registros.Sum(x => x.ValorIcms);

                decimal baseIcmsMaisIcsmOutrasImunesIsencoes = registroComCSTIcms.Sum(c => c.BaseIcms);
                decimal valorDoIcms = registroComCSTIcms.Sum(c => c.ValorIcms);

                // The ICMS value set above is replaced here in every case. With both a positive
                // base and deductions, ICMS is recomputed on the reduced base at the first taxed
                // line's rate: base 800, deductions 50 and rate 18 give 750 × 0.18 = 135. The list
                // has at least one element here, since a positive sum needs one. Otherwise ICMS is
                // the sum over the taxed lines only.
                if (baseIcmsMaisIcsmOutrasImunesIsencoes > 0 && deducoes > 0)
                {
                    var baseIcmsMenosDeducoes = Math.Max(0, baseIcmsMaisIcsmOutrasImunesIsencoes - deducoes);
                    var AliquotaICMS = registroComCSTIcms.First().AliqIcms;

                    _valorIcms.Value = baseIcmsMenosDeducoes * (AliquotaICMS / 100M);
                }
                else _valorIcms.Value = valorDoIcms;
                _codigoInfoComplem.Value = registros.Key.CodObservacaoComplementar;
                _valorPis.Value = registros.Sum(c => c.ValorPis);
                _valorCofins.Value = registros.Sum(c => c.ValorCofins);
                // Own-issued documents report the NFCom key, and others report ChaveNfe.
                _chaveNfe.Value = registros.Key.IndicadorEmitente == IndicadorEmitenteEnum.Proprio ? registros.Key.ChaveNFCom : registros.Key.ChaveNfe;
                _finDoce.Value = registros.Key.FinalidadeDoc;
                _tipFat.Value = registros.Key.TipoFaturamento?.ToString() ?? "";
                // COD_MUN_DEST is null for model "62" entries. Otherwise it is the CodIBGE text,
                // or empty when CodIBGE is null.
                _codigoMunicipioDest.Value = registros.Key.Model == "62" && registros.Key.IndicadorOperacao == IndicadorOperacaoEnum.Entrada ? null : registros.Key.CodIBGE?.ToString() ?? "";
                _deducoes.Value = deducoes;

                // The reference fields are shared state too, so they are reset or filled for each
                // group before the line is written.
                PreencherCamposDocumentosReferenciados(registros, documentoReferenciados);

                // The parent line is written before the children, so child lines follow their own
                // D700 line.
                AppendLine(stringBuilder);

                RegistroFilhos.Append(stringBuilder, registros.ToList());
            }
        }

        /// <summary>
        /// Leads to one of three results: all reference fields null when there is no reference, the
        /// model "62" key form, or, for other models, the hash plus either series, number and month
        /// or nothing else.
        /// </summary>
        private void PreencherCamposDocumentosReferenciados(IGrouping<dynamic, Movimento> registros, DocumentoReferenciadoDoSap documentosReferenciados)
        {
            if (documentosReferenciados == null || documentosReferenciados.DocEntry == 0)
            {
                _chaveDoceRef.Value = null;
                _seriedocref.Value = null;
                _numdocref.Value = null;
                _mesdocref.Value = null;
                _hashdocref.Value = null;

                _modelofiscalref.Value = null;

                return;
            }

            if (documentosReferenciados.CodigoModelo == "62")
            {
                // The referenced key is kept only when it is non-empty and the group's
                // FinalidadeDoc is "3". Otherwise it is set to an empty string rather than null.
                _chaveDoceRef.Value = (!string.IsNullOrEmpty(documentosReferenciados.ChaveDoDocumento) && (registros.Key.FinalidadeDoc == "3")) ? documentosReferenciados.ChaveDoDocumento : string.Empty;
                _seriedocref.Value = null;
                _numdocref.Value = null;
                _mesdocref.Value = null;
                _hashdocref.Value = null;

                _modelofiscalref.Value = documentosReferenciados.CodigoModelo;

            }
            else
            {
                // For models other than "62", ChaveDoDocumento is placed in HASH_DOC_REF, even
                // when it is empty.
                _hashdocref.Value = documentosReferenciados.ChaveDoDocumento;

                // Without a key, the document is identified by series, number, model and a month
                // in "MMyyyy" form, so a March document gives "03" followed by its four-digit
                // year.
                if (string.IsNullOrEmpty(documentosReferenciados.ChaveDoDocumento))
                {
                    _chaveDoceRef.Value = null;
                    _seriedocref.Value = documentosReferenciados.Serie;
                    _numdocref.Value = documentosReferenciados.NumeroDocumento;
                    _mesdocref.Value = documentosReferenciados.DataDoDocumento.ToString("MMyyyy");
                    _modelofiscalref.Value = documentosReferenciados.CodigoModelo;
                }
                else
                {
                    // With a key present, only the hash is kept and the other reference fields are
                    // cleared.
                    _chaveDoceRef.Value = null;
                    _seriedocref.Value = null;
                    _numdocref.Value = null;
                    _mesdocref.Value = null;
                    _modelofiscalref.Value = null;
                }

            }
        }

        /// <summary>
        /// Registration order here, not declaration order, is the order of the fields in the list
        /// of registered fields. For example, COD_MOD_DOC_REF is registered before CHV_DOCe_REF,
        /// and COD_MUN_DEST and DED come last.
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
            AddField(_dataDocumento);
            AddField(_dataAquisicao);
            AddField(_valorDocumento);
            AddField(_valorDesconto);
            AddField(_valorPrestServico);
            AddField(_valorServicoNaoTrib);
            AddField(_valorCobradoTerceiros);
            AddField(_valorDespesasAcessorias);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_codigoInfoComplem);
            AddField(_valorPis);
            AddField(_valorCofins);
            AddField(_chaveNfe);
            AddField(_finDoce);
            AddField(_tipFat);
            AddField(_modelofiscalref);
            AddField(_chaveDoceRef);
            AddField(_hashdocref);
            AddField(_seriedocref);
            AddField(_numdocref);
            AddField(_mesdocref);
            AddField(_codigoMunicipioDest);
            AddField(_deducoes);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }
    }
}
