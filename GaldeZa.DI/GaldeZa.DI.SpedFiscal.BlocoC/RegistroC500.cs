/*
 * Builds the C500 lines of the fiscal file from the movements held by the fiscal store, limited to
 * the models in ModelosRegistroC500. The constructor reads the store's layout version once and
 * registers one of three field sets, so a record's columns are fixed for its whole lifetime.
 * Append filters the movements, groups them into one document per key, copies key values into the
 * fields and sums amounts over each group. It then writes the line and passes that same group to
 * every child register in RegistroFilhos. RegistroFilhos must therefore be assigned before Append
 * is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DCI;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;
namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    /// <summary>
    /// One C500 line per grouped document. The field objects are reused for every group, so each
    /// pass must reassign any field it needs to change.
    /// </summary>
    public class RegistroC500 : Registro, IRegistroMovimentoPai
    {
        /// <summary>
        /// Serves two purposes: its layout version picks the field set in the constructor, and its
        /// movements and version are read again on each Append.
        /// </summary>
        private readonly IFiscalStore _fiscalStore;

        private readonly Numerico _indOperacao = new Numerico("IND_OPER", 1, true);

        private readonly Numerico _indEmitente = new Numerico("IND_EMIT", 1, true);

        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60, false, true);

        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true);

        private readonly NumericoCodigoIdentificacao _codigoSituacao = new NumericoCodigoIdentificacao("COD_SIT", 2, true);

        private readonly Alpha _serie = new Alpha("SER", 4);

        private readonly Alpha _subSerie = new Alpha("SUB", 3);

        private readonly Alpha _codConsumoEnergia = new Alpha("COD_CONS", 2);

        private readonly Alpha _numDocFiscal = new Alpha("NUM_DOC", 9);

        private readonly NumericoData _dataEmissao = new NumericoData("DT_DOC", true);

        private readonly NumericoData _dataEntradaSaida = new NumericoData("DT_E_S", true);

        private readonly Numerico _valorMercadoria = new Numerico("VL_DOC", 18, false, false, 2);

        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 18, false, false, 2);

        private readonly Numerico _valorFornecidoConsumido = new Numerico("VL_FORN", 18, false, false, 2);

        private readonly Numerico _valorTotalServicosSemIcms = new Numerico("VL_SERV_NT", 18, false, false, 2);

        private readonly Numerico _valorTotalTerceiros = new Numerico("VL_TERC", 18, false, false, 2);

        private readonly Numerico _valorTotalDespesasAcessorias = new Numerico("VL_DA", 18, false, false, 2);

        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18, false, false, 2);

        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18, false, false, 2);

        private readonly Numerico _valorBaseIcmsSt = new Numerico("VL_BC_ICMS_ST ", 18, false, false, 2);

        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 18, false, false, 2);

        private readonly Alpha _codInfComplementar = new Alpha("COD_INF", 6);

        private readonly Numerico _valorPis = new Numerico("VL_PIS", 18, false, false, 2);

        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 18, false, false, 2);

        private readonly Alpha _tipoligacao = new Alpha("TP_LIGACAO", 1);

        private readonly Alpha _codGrupoTensao = new Alpha("COD_GRUPO_TENSAO", 2);

        private readonly Alpha _chaveDoce = new Alpha("CHV_DOCe", 44);

        private readonly Alpha _finDoce = new Alpha("FIN_DOCe", 1);

        private readonly Alpha _chaveDoceRef = new Alpha("CHV_DOCe_REF", 44);

        private readonly Alpha _indDest = new Alpha("IND_DEST", 1);

        private readonly Alpha _municipioDest = new Alpha("COD_MUN_DEST", 7);

        private readonly Alpha _codigoConta = new Alpha("COD_CTA", 50);
      

        #region Novos Campos Layout 16

        /// <summary>
        /// The fields in this region are registered only when the layout version is Versao16 or
        /// later.
        /// </summary>
        private readonly Alpha _modelofiscalref = new Alpha("COD_MOD_DOC_REF", 2);

        private readonly Alpha _hashdocref = new Alpha("HASH_DOC_REF", 32);

        private readonly Alpha _seriedocref = new Alpha("SER_DOC_REF", 4);

        private readonly Alpha _numdocref = new Alpha("NUM_DOC_REF", 9);

        private readonly Alpha _mesdocref = new Alpha("MES_DOC_REF", 6);

        private readonly Numerico _enerinjet = new Numerico("ENER_INJET", 19, false, false, 2);

        private readonly Numerico _outrasded = new Numerico("OUTRAS_DED", 19, false, false, 2);
        #endregion 

        /// <summary>
        /// The store must be non-null, since AddFields reads its layout version during
        /// construction.
        /// </summary>
        public RegistroC500(IFiscalStore fiscalStore) : base("C500")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        /// <summary>
        /// Versions are tested from newest to oldest, and each branch returns so fields are never
        /// registered twice. For example, any version at or above Versao14 but below Versao16 gets
        /// the 14 set, and anything below Versao14 falls through to the 13 set.
        /// </summary>
        private void AddFields()
        {
            if (_fiscalStore.VersaoLayoutEnum >= VersaoLayoutEnum.Versao16)
            {
                AddFieldsLayout16();
                return;
            }
            if (_fiscalStore.VersaoLayoutEnum >= VersaoLayoutEnum.Versao14)
            {
                AddFieldsLayout14();
                return;
            }
            AddFieldsLayout13();
        }

        /// <summary>
        /// Registers the 26 base fields, from IND_OPER through COD_GRUPO_TENSAO.
        /// </summary>
        private void AddFieldsLayout13()
        {
            AddField(_indOperacao);
            AddField(_indEmitente);
            AddField(_codigoParticipante);
            AddField(_codigoModelo);
            AddField(_codigoSituacao);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_codConsumoEnergia);
            AddField(_numDocFiscal);
            AddField(_dataEmissao);
            AddField(_dataEntradaSaida);
            AddField(_valorMercadoria);
            AddField(_valorDesconto);
            AddField(_valorFornecidoConsumido);
            AddField(_valorTotalServicosSemIcms);
            AddField(_valorTotalTerceiros);
            AddField(_valorTotalDespesasAcessorias);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_valorBaseIcmsSt);
            AddField(_valorIcmsSt);
            AddField(_codInfComplementar);
            AddField(_valorPis);
            AddField(_valorCofins);
            AddField(_tipoligacao);
            AddField(_codGrupoTensao);
        }

        /// <summary>
        /// Registers the 26 base fields in the same order, then appends six more, from CHV_DOCe
        /// through COD_CTA, for 32 in total.
        /// </summary>
        private void AddFieldsLayout14()
        {
            AddField(_indOperacao);
            AddField(_indEmitente);
            AddField(_codigoParticipante);
            AddField(_codigoModelo);
            AddField(_codigoSituacao);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_codConsumoEnergia);
            AddField(_numDocFiscal);
            AddField(_dataEmissao);
            AddField(_dataEntradaSaida);
            AddField(_valorMercadoria);
            AddField(_valorDesconto);
            AddField(_valorFornecidoConsumido);
            AddField(_valorTotalServicosSemIcms);
            AddField(_valorTotalTerceiros);
            AddField(_valorTotalDespesasAcessorias);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_valorBaseIcmsSt);
            AddField(_valorIcmsSt);
            AddField(_codInfComplementar);
            AddField(_valorPis);
            AddField(_valorCofins);
            AddField(_tipoligacao);
            AddField(_codGrupoTensao);
            AddField(_chaveDoce);
            AddField(_finDoce);
            AddField(_chaveDoceRef);
            AddField(_indDest);
            AddField(_municipioDest);
            AddField(_codigoConta);

        }

        /// <summary>
        /// Registers the 32 fields of the 14 set in the same order, followed by the seven fields of
        /// the Layout 16 region, for 39 in total.
        /// </summary>
        private void AddFieldsLayout16()
        {
            AddField(_indOperacao);
            AddField(_indEmitente);
            AddField(_codigoParticipante);
            AddField(_codigoModelo);
            AddField(_codigoSituacao);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_codConsumoEnergia);
            AddField(_numDocFiscal);
            AddField(_dataEmissao);
            AddField(_dataEntradaSaida);
            AddField(_valorMercadoria);
            AddField(_valorDesconto);
            AddField(_valorFornecidoConsumido);
            AddField(_valorTotalServicosSemIcms);
            AddField(_valorTotalTerceiros);
            AddField(_valorTotalDespesasAcessorias);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_valorBaseIcmsSt);
            AddField(_valorIcmsSt);
            AddField(_codInfComplementar);
            AddField(_valorPis);
            AddField(_valorCofins);
            AddField(_tipoligacao);
            AddField(_codGrupoTensao);
            AddField(_chaveDoce);
            AddField(_finDoce);
            AddField(_chaveDoceRef);
            AddField(_indDest);
            AddField(_municipioDest);
            AddField(_codigoConta);
            AddField(_modelofiscalref);
            AddField(_hashdocref);
            AddField(_seriedocref);
            AddField(_numdocref);
            AddField(_mesdocref);
            AddField(_enerinjet);
            AddField(_outrasded);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The filters run in sequence: allowed models, then credit only, then movements valid
            // for the current layout. ToList runs that chain once before grouping. Movements that
            // agree on every key member form one C500 line. For example, two lines of the same
            // bill merge, while a difference in ChaveNfe or TipoLigacao alone splits them into two
            // records.
            foreach (var group in _fiscalStore.Movimentos.SomenteModelos(ModelosRegistroC500).SomenteCredito().SomenteMovimentosValidosAPartirDoLayout(_fiscalStore.VersaoLayoutEnum).ToList().GroupBy(c => new
                     {
                         c.IndicadorOperacao, c.IndicadorEmitente, c.CardCode, c.Model, c.Situacao, c.SeriesStr, c.SubStr, c.Serial, c.DocDoc, c.DocLanc,
                         c.EnergConsCls,
                         c.ChaveNfe,
                         c.MunIBGEDestino,
                         c.TipoLigacao,
                         c.CodGrupoTensao
                     }))
            {
                _indOperacao.Value = group.Key.IndicadorOperacao;
                _indEmitente.Value = group.Key.IndicadorEmitente;
                _codigoParticipante.Value = group.Key.CardCode;
                _codigoModelo.Value = group.Key.Model;
                _codigoSituacao.Value = group.Key.Situacao;
                _serie.Value = group.Key.SeriesStr;
                // SUB is kept only when it passes IsNumeric; otherwise it is set to null.
                _subSerie.Value = group.Key.SubStr.IsNumeric() ? group.Key.SubStr : null;
                // Positive codes are zero-padded to two digits, so 3 becomes "03" and 12 stays
                // "12". Zero or negative values give an empty string.
                _codConsumoEnergia.Value = group.Key.EnergConsCls > 0 ? $"{group.Key.EnergConsCls}".PadLeft(2, '0') : string.Empty;
                _numDocFiscal.Value = group.Key.Serial;
                _dataEmissao.Value = group.Key.DocDoc;
                _dataEntradaSaida.Value = group.Key.DocLanc;
                // Amount fields are totals over every movement in the group. For example, lines of
                // 100.00 and 50.50 give VL_DOC 150.50.
                _valorMercadoria.Value = group.Sum(v => v.ValorMercadoria);
                _valorDesconto.Value = group.Sum(v => v.DescontoTotalLinha);
                _valorFornecidoConsumido.Value = group.Sum(v => v.ValorContabil);
                // For each movement, VL_SERV_NT adds the exempt ICMS amount and the other ICMS
                // amount, and the results are then summed across the group.
                _valorTotalServicosSemIcms.Value = group.Sum(v => v.ValorIcsmIsentas + v.ValorIcmsOutras);
                // VL_TERC is always written as zero, and COD_INF as empty.
                _valorTotalTerceiros.Value = 0m;
                _valorTotalDespesasAcessorias.Value = group.Sum(c => c.ValorOutrasDa);
                _valorBaseIcms.Value = group.Sum(v => v.BaseIcms);
                _valorIcms.Value = group.Sum(c => c.ValorIcms);
                _valorBaseIcmsSt.Value = group.Sum(v => v.BaseIcmsSt);
                _valorIcmsSt.Value = group.Sum(v => v.ValorIcmsSt);
                _codInfComplementar.Value = string.Empty;
                _valorPis.Value = group.Sum(v => v.ValorPis);
                _valorCofins.Value = group.Sum(v => v.ValorCofins);
                // A zero means the field is left empty. The tension group is formatted to two
                // digits, so 5 becomes "05".
                _tipoligacao.Value = group.Key.TipoLigacao == 0 ? string.Empty : group.Key.TipoLigacao.ToString();
                _codGrupoTensao.Value = group.Key.CodGrupoTensao == 0 ? string.Empty : group.Key.CodGrupoTensao.ToString("D2");
                // For model 66, both fields are blanked after the lines above, overriding any
                // value derived from the key.
                if (group.Key.Model.Equals("66"))
                {
                    _tipoligacao.Value = string.Empty;
                    _codGrupoTensao.Value = string.Empty;
                }
                // Only model 66 carries the document key, with FIN_DOCe set to the normal-purpose
                // constant. Other models are cleared explicitly so a value from an earlier group
                // does not leak into this line.
                if (group.Key.Model == "66")
                {
                    _chaveDoce.Value = group.Key.ChaveNfe;
                    _finDoce.Value = Consts.FinalidadeNormal;
                }
                else
                {
                    _chaveDoce.Value = string.Empty;
                    _finDoce.Value = string.Empty;
                }
                // For any operation other than Entrada, IND_DEST comes from the largest movement
                // of the group, using Movimento's own ordering.
                if (group.Key.IndicadorOperacao != IndicadorOperacaoEnum.Entrada)
                {
                    _indDest.Value = group.Max().IndicadorIE;
                }
                _municipioDest.Value = group.Key.MunIBGEDestino;
                // COD_CTA takes the greatest AccountCode in the group under that type's default
                // ordering.
                _codigoConta.Value = group.Max(v => v.AccountCode);
                // The parent line is written first, so its child lines follow directly beneath it.
                // Each child receives the group as its first argument.
                AppendLine(stringBuilder);
                RegistroFilhos.Append(stringBuilder, group);
            }
        }

        /// <summary>
        /// Must be set before Append runs, because Append calls it for every group without a null
        /// check.
        /// </summary>
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }

        /// <summary>
        /// Model codes admitted to C500. The field is public and static so the list can be read
        /// without an instance.
        /// </summary>
        public static readonly string[] ModelosRegistroC500 = { "06", "66", "29", "28" };
    }
}
