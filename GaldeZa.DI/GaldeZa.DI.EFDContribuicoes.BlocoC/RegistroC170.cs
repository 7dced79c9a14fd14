/*
 * Writes one C170 item line for each movement of the parent document. Movements come from the
 * parent key passed to Append, skip model "65" and are ordered by LineNum. The field objects
 * registered in AddFields are shared state: each pass of the loop overwrites them from one
 * movement and then AppendLine emits them. The establishment matched through Entidade decides how
 * an exempt ICMS difference and per-unit PIS/COFINS rates are reported. Each movement is also
 * handed to the store's apuração methods, depending on its IndOper and model.
 */
using System;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using TaxOne.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    public class RegistroC170 : Registro
    {
        /// <summary>
        /// Store that supplies the establishments and the C010 indicator, and that receives each
        /// written movement for the apuração bases.
        /// </summary>
        private readonly IContribStore _storeContrib;
        private readonly Numerico _numeroSequencial = new Numerico("NUM_ITEM", 3, true, false, 0);
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60, false, true, null);
        private readonly Alpha _descricaoItem = new Alpha("DESCR_COMPL", 255, false, false, null);
        private readonly Numerico _quantidade = new Numerico("QTD", 19, false, false, 5);
        private readonly Alpha _unidade = new Alpha("UNID", 6, false, false, null);
        private readonly Numerico _valorTotalItem = new Numerico("VL_ITEM", 19, true, false, 2);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 19, false, false, 2);
        private readonly Alpha _indicadorMovimento = new Alpha("IND_MOV", 255, false, false, null);
        private readonly NumericoCodigoIdentificacao _cstIcms = new NumericoCodigoIdentificacao("CST_ICMS", 3, false);
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, true);
        private readonly Alpha _codigoNatureza = new Alpha("COD_NAT", 6, false, false, null);
        private readonly Numerico _baseIcms = new Numerico("VL_BC_ICMS", 19, false, false, 2);
        private readonly Numerico _aliqIcms = new Numerico("ALIQ_ICMS", 6, false, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 19, false, false, 2);
        private readonly Numerico _baseIcmsSt = new Numerico("VL_BC_ICMS_ST", 19, false, false, 2);
        private readonly Numerico _aliqIcmsSt = new Numerico("ALIQ_ICMS_ST", 6, false, false, 2);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 19, false, false, 2);
        private readonly Alpha _indicadorPeriodoApuracaoIpi = new Alpha("IND_APUR", 255, false, false, null);
        private readonly Alpha _cstIpi = new Alpha("CST_IPI", 2, false, false, null);
        private readonly Alpha _codigoEnquadramentoLegal = new Alpha("COD_ENQ", 3, false, false, null);
        private readonly Numerico _baseIpi = new Numerico("VL_BC_IPI", 19, false, false, 2);
        private readonly Numerico _aliqIpi = new Numerico("ALIQ_IPI", 6, false, false, 2);
        private readonly Numerico _valorIpi = new Numerico("VL_IPI", 19, false, false, 2);
        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        private readonly Numerico _basePis = new Numerico("VL_BC_PIS", 19, false, false, 2);
        private readonly Numerico _aliqPis = new Numerico("ALIQ_PIS", 8, false, false, 4);
        private readonly Numerico _quantidadeBasePis = new Numerico("QUANT_BC_PIS", 19, false, false, 3);
        private readonly Numerico _quantidadeAliqPis = new Numerico("ALIQ_PIS_QUANT", 19, false, false, 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
        private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);
        private readonly Numerico _baseCofins = new Numerico("VL_BC_COFINS", 19, false, false, 2);
        private readonly Numerico _aliqCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        private readonly Numerico _quantidadeBaseCofins = new Numerico("QUANT_BC_COFINS", 19, false, false, 3);
        private readonly Numerico _quantidadeAliqCofins = new Numerico("ALIQ_COFINS_QUANT", 19, false, false, 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
        private readonly Alpha _codigoConta = new Alpha("COD_CTA", 60, false, false, null);

        /// <summary>
        /// Registers every field before any line can be written, so Append only has to assign
        /// values.
        /// </summary>
        public RegistroC170(IContribStore contribStore) : base("C170") {
            this._storeContrib = contribStore;
            AddFields();
        }

        /// <summary>
        /// Fields are registered in one fixed sequence, and reordering these calls changes the
        /// order the base class receives them in.
        /// </summary>
        private void AddFields() {
            AddField(_numeroSequencial);
            AddField(_codigoItem);
            AddField(_descricaoItem);
            AddField(_quantidade);
            AddField(_unidade);
            AddField(_valorTotalItem);
            AddField(_valorDesconto);
            AddField(_indicadorMovimento);
            AddField(_cstIcms);
            AddField(_cfop);
            AddField(_codigoNatureza);
            AddField(_baseIcms);
            AddField(_aliqIcms);
            AddField(_valorIcms);
            AddField(_baseIcmsSt);
            AddField(_aliqIcmsSt);
            AddField(_valorIcmsSt);
            AddField(_indicadorPeriodoApuracaoIpi);
            AddField(_cstIpi);
            AddField(_codigoEnquadramentoLegal);
            AddField(_baseIpi);
            AddField(_aliqIpi);
            AddField(_valorIpi);
            AddField(_cstPis);
            AddField(_basePis);
            AddField(_aliqPis);
            AddField(_quantidadeBasePis);
            AddField(_quantidadeAliqPis);
            AddField(_valorPis);
            AddField(_cstCofins);
            AddField(_baseCofins);
            AddField(_aliqCofins);
            AddField(_quantidadeBaseCofins);
            AddField(_quantidadeAliqCofins);
            AddField(_valorCofins);
            AddField(_codigoConta);
		}
        /// <summary>
        /// The item counter starts at 1 on every call, so numbering restarts for each parent
        /// document. Model "65" movements are filtered out before the loop, so they never consume a
        /// number.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) {
            var numeroSequencial = 1;
            var movimentos
                = chaveRegistroSuperior
                    .ChaveSuperiorComoMovimentoContribs()
                    .Where(m => m.Model != "65")
                    .OrderBy(c => c.LineNum);
            foreach (var movimento in movimentos) {
                // With no establishment whose Codigo matches the movement's Entidade, a fresh
                // Estabelecimento is used so the flag checks below run on its defaults instead of
                // failing on null.
                var estabelecimento = _storeContrib.Estabelecimentos.FirstOrDefault(c => c.Codigo == movimento.Entidade);
                if (estabelecimento == null) {
                    estabelecimento = new Estabelecimento();
                }

                _numeroSequencial.Value = numeroSequencial;
                _codigoItem.Value = movimento.Item;
                _descricaoItem.Value = movimento.Descridao.NoAccents();

                _quantidade.Value = movimento.Qtd;
                _unidade.Value = movimento.UnitMsr.ToUpper();
                _valorTotalItem.Value = movimento.ValorMercadoriaCustoEstoque();

                // The reported discount is the document-level discount plus the line discount,
                // e.g. 5 + 5 = 10. The exempt-ICMS branch below may clear this value or add to it.
                _valorDesconto.Value = movimento.ValorDesconto + movimento.ValorDescontoLinha;
                // Overrides the quantity set a few lines above: a tax-complement movement with
                // IndOper "0" reports a quantity of 1, and every other movement keeps Qtd.
                _quantidade.Value = movimento.ComplImpostoValor && movimento.IndOper == "0" ? 1.0m : movimento.Qtd;
                _indicadorMovimento.Value = movimento.MovimentoFisico != 0 ? Consts.IndicadorMovimentoNao : Consts.IndicadorMovimentoSim;

                _cstIcms.Value = movimento.CstICMS;
                // An empty CFOP becomes null, so the field receives no value instead of an empty
                // string.
                _cfop.Value = movimento.CFOP == string.Empty ? null : movimento.CFOP;
                _codigoNatureza.Value = movimento.Utilizacao;
                _baseIcms.Value = movimento.BaseICMS;
                _aliqIcms.Value = movimento.AliqICMS;

                // True when a positive PIS base is below the net merchandise value, PIS is
                // charged, merchandise is positive and ICMS is zero. Example: merchandise 100,
                // discounts 5 and 5, BasePIS 60, ICMS 0 gives 60 < 90, so this is true.
                var diferencaIsentaCredito =
                    movimento.BasePIS
                    > 0
                    && movimento.BasePIS
                    < movimento.ValorMercadoria
                    - movimento.ValorDesconto
                    - movimento.ValorDescontoLinha
                    && movimento.ValorPIS > 0
                    && movimento.ValorMercadoria > 0
                    && movimento.ValorICMS == 0;

                // The difference is reported only when the PIS CST is not in the no-credit list.
                var diferenca =
                    !ConstsPisCofins.CST_Sem_Direito_Credito.Contains(movimento.CstPis)
                    && diferencaIsentaCredito;
                if (diferenca) {
                    // Net merchandise minus the PIS base. In the example above this is 100 - 5 - 5
                    // - 60 = 30.
                    var diferencaIsentaSemCredito =
                        movimento.ValorMercadoria
                        - movimento.ValorDesconto
                        - movimento.ValorDescontoLinha
                        - movimento.BasePIS;
                    // Three outcomes follow. NaoInformarIcmsIsentoC170 clears both VL_ICMS and
                    // VL_DESC. ValorIcmsIsentoDeduzidoC170 adds the difference to the discount,
                    // e.g. 10 + 30 = 40, and clears VL_ICMS. Otherwise VL_ICMS carries the
                    // difference, 30.
                    if (estabelecimento.NaoInformarIcmsIsentoC170) {
                        _valorIcms.Value = null;
                        _valorDesconto.Value = null;
                    } else if (estabelecimento.ValorIcmsIsentoDeduzidoC170) {
                        // A discount that is not a decimal here, such as null, counts as 0 before
                        // the difference is added.
                        _valorDesconto.Value = (_valorDesconto.Value as decimal? ?? 0) + diferencaIsentaSemCredito;
                        _valorIcms.Value = null;
                    } else {
                        _valorIcms.Value = diferencaIsentaSemCredito;
                    }
                } else {
                    // Without an exempt difference, VL_ICMS is the movement's own ICMS value.
                    _valorIcms.Value = movimento.ValorICMS;
                }

                _baseIcmsSt.Value = movimento.BaseICMSSt;
                _aliqIcmsSt.Value = movimento.AliqICMSSt;
                _valorIcmsSt.Value = movimento.ValorICMSSt;

                _cstIpi.Value = movimento.CstIPI;
                _baseIpi.Value = movimento.BaseIPI;
                _aliqIpi.Value = movimento.AliqIPI;
                _valorIpi.Value = movimento.ValorIPI;

                const string Cst03 = "03";
                const string Cst53 = "53";
                // Per-unit reporting applies only when the establishment opts in, names a rate
                // field, and the PIS CST is 03 or 53. BasePIS then goes to the quantity base and
                // AliqPisValor to the per-unit rate. Both branches assign all five PIS fields,
                // because the fields are reused across movements and an unassigned one would keep
                // the previous movement's value.
                if (estabelecimento.ConsiderarAliqPisCofinsEmValor
                    && estabelecimento.CampoAliqValorPISCOFINS != string.Empty
                    && (movimento.CstPis == Cst53 || movimento.CstPis == Cst03)) {
                    _cstPis.Value = movimento.CstPis;
                    _quantidadeBasePis.Value = movimento.BasePIS;
                    _quantidadeAliqPis.Value = movimento.AliqPisValor;
                    _valorPis.Value = movimento.ValorPIS;

                    _basePis.Value = null;
                    _aliqPis.Value = null;
                } else {
                    _cstPis.Value = movimento.CstPis;
                    _basePis.Value = movimento.BasePIS;
                    _aliqPis.Value = movimento.AliqPIS;
                    _valorPis.Value = movimento.ValorPIS;
                    _quantidadeBasePis.Value = null;
                    _quantidadeAliqPis.Value = null;
                }
                // The same per-unit choice is made for COFINS on its own CST, so PIS and COFINS
                // can take different branches for the same movement.
                if (estabelecimento.ConsiderarAliqPisCofinsEmValor
                    && estabelecimento.CampoAliqValorPISCOFINS != string.Empty
                    && (movimento.CstCOFINS == Cst53 || movimento.CstCOFINS == Cst03)) {
                    _cstCofins.Value = movimento.CstCOFINS;

                    _quantidadeBaseCofins.Value = movimento.BaseCOFINS;
                    _quantidadeAliqCofins.Value = movimento.AliqCofinsValor;
                    _valorCofins.Value = movimento.ValorCOFINS;

                    _baseCofins.Value = null;
                    _aliqCofins.Value = null;

                } else {
                    _cstCofins.Value = movimento.CstCOFINS;
                    _baseCofins.Value = movimento.BaseCOFINS;
                    _aliqCofins.Value = movimento.AliqCOFINS;
                    _valorCofins.Value = movimento.ValorCOFINS;
                    _quantidadeBaseCofins.Value = null;
                    _quantidadeAliqCofins.Value = null;
                }
                // Runs after both branches so that movements with Situacao "02" always end with
                // blank PIS and COFINS CSTs, whatever was set above.
                if (movimento.Situacao == "02") {
                    _cstPis.Value = null;
                    _cstCofins.Value = null;
                }
                _codigoConta.Value = movimento.AccountCode;

                // Movements that are not model "55" always qualify. Model "55" qualifies only when
                // the store's C010 indicator property is true. Of those, only IndOper "1"
                // movements feed ConsiderarBaseApuracao.
                if (!movimento.Model.Equals("55") || movimento.Model.Equals("55") && _storeContrib.IndicadorEscruturacaoC010EhIndivisualizado_2_C100_C170_C400) {
                    if (movimento.IndOper == "1")
                        _storeContrib.ConsiderarBaseApuracao(movimento, "C170");
                }

                // IndOper "0" movements feed the entradas base regardless of model.
                if (movimento.IndOper == "0")
                    _storeContrib.ConsiderarBaseApuracaoEntradas(movimento, "C170");

                // Emits the line only after every field holds this movement's values, and only
                // then advances the item number.
                AppendLine(stringBuilder);
                numeroSequencial++;
            }
        }

    }
}
