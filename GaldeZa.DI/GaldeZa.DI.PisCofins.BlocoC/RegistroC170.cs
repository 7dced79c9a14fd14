/*
 * Writes one C170 line for each item movement that a parent register hands over, skipping model
 * "65" and renumbering the rest from 1 in LineNum order. For each movement, SetMovimento copies
 * its values into the field objects that AddFields registered with the base Registro, and
 * AppendLine then writes them. PIS and COFINS go out either as base plus percentage rate or as
 * quantity base plus value rate. The choice depends on the movement's establishment settings and
 * on its CST. Callers must use Append(stringBuilder, movimentos), because the override only
 * enumerates the list that overload stores.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;

using GaldeZa.Tipos;
using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    public class RegistroC170 : Registro, IRegistroMovimentoFilho
    {
        #region Private Fields
        /// <summary>
        /// Movements of the current parent group, replaced on every call to the list-taking Append;
        /// the override reads them, so it must not run before that overload.
        /// </summary>
        private List<Movimento> _movimentos;
        /// <summary>
        /// Gives SetMovimento the establishments it uses to choose between value-based and
        /// quantity-based PIS/COFINS.
        /// </summary>
        private readonly IContribStore _storeContrib;

        private readonly Numerico _numeroSequencial = new Numerico("NUM_ITEM", 3, isMandatory: true, scale: 0);
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60, isMandatory: true);
        private readonly Alpha _descricaoItem = new Alpha("DESCR_COMPL", 255, isMandatory: false);
        /// <summary>
        /// Quantity keeps five decimal places, unlike the money fields that use the default scale.
        /// </summary>
        private readonly Numerico _quantidade = new Numerico("QTD", 19, isMandatory: false, scale: 5);
        private readonly Alpha _unidade = new Alpha("UNID", 6);
        private readonly Numerico _valorTotalItem = new Numerico("VL_ITEM", 19, isMandatory: true);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 19, false);
        private readonly Alpha _indicadorMovimento = new Alpha("IND_MOV");
        private readonly NumericoCodigoIdentificacao _cstIcms = new NumericoCodigoIdentificacao("CST_ICMS", 3);
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, isMandatory: true);
        private readonly Alpha _codigoNatureza = new Alpha("COD_NAT", 6);

        private readonly Numerico _baseIcms = new Numerico("VL_BC_ICMS", 19, false);
        private readonly Numerico _aliqIcms = new Numerico("ALIQ_ICMS", 6);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 19, false);
        private readonly Numerico _baseIcmsSt = new Numerico("VL_BC_ICMS_ST", 19, false);
        private readonly Numerico _aliqIcmsSt = new Numerico("ALIQ_ICMS_ST", 6);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 19, false);

        private readonly Alpha _indicadorPeriodoApuracaoIpi = new Alpha("IND_APUR");
        private readonly NumericoCodigoIdentificacao _cstIpi = new NumericoCodigoIdentificacao("CST_IPI", 2);
        private readonly Alpha _codigoEnquadramentoLegal = new Alpha("COD_ENQ", 3);
        private readonly Numerico _baseIpi = new Numerico("VL_BC_IPI", 19, false);
        private readonly Numerico _aliqIpi = new Numerico("ALIQ_IPI", 6);
        private readonly Numerico _valorIpi = new Numerico("VL_IPI", 19, false);

        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, isMandatory: true);
        private readonly Numerico _basePis = new Numerico("VL_BC_PIS", 19, false);
        /// <summary>
        /// Percentage rates keep four decimals; this pair and the quantity pair below are filled
        /// alternately, never together, by SetMovimento.
        /// </summary>
        private readonly Numerico _aliqPis = new Numerico("ALIQ_PIS", 8, false, scale: 4);
        /// <summary>
        /// Quantity-based base and rate for PIS, filled only in the branch where the establishment
        /// reports rates in value.
        /// </summary>
        private readonly Numerico _quantidadeBasePis = new Numerico("QUANT_BC_PIS", 19, false, scale: 3);
        private readonly Numerico _quantidadeAliqPis = new Numerico("ALIQ_PIS_QUANT", 19, false, scale: 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false);

        private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, isMandatory: true);
        private readonly Numerico _baseCofins = new Numerico("VL_BC_COFINS", 19, false);
        private readonly Numerico _aliqCofins = new Numerico("ALIQ_COFINS", 8, false, scale: 4);
        private readonly Numerico _quantidadeBaseCofins = new Numerico("QUANT_BC_COFINS", 19, false, scale: 3);
        private readonly Numerico _quantidadeAliqCofins = new Numerico("ALIQ_COFINS_QUANT", 19, false, scale: 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false);

        private readonly Alpha _codigoConta = new Alpha("COD_CTA",60);

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// The store is kept for the per-movement establishment lookup; fields are registered here
        /// once and reused for every line.
        /// </summary>
        public RegistroC170(IContribStore contribStore) : base("C170")
        {
            _storeContrib = contribStore;
            AddFields();
        }

        #endregion Public Constructors

        #region Private Methods

        /// <summary>
        /// Registers each field with the base Registro; keep this sequence in step with the record
        /// layout when adding or moving a field.
        /// </summary>
        private void AddFields()
        {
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

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// chaveRegistroSuperior is ignored. For example, movements with LineNum 4, 2 and 7 plus
        /// one model "65" are written as NUM_ITEM 1, 2, 3 in the order 2, 4, 7. Each LineNum is
        /// overwritten on the shared Movimento objects, so later readers see the new numbers.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
             var lineNum = 1;
             // OrderBy buffers and sorts the whole filtered sequence before yielding, so rewriting
             // LineNum inside the loop does not disturb the order.
             foreach (var movimento in _movimentos.Where(m => m.Model != "65").OrderBy(c => c.LineNum))
            {
                movimento.LineNum = lineNum;
                SetMovimento(movimento);
                AppendLine(stringBuilder);
                lineNum++;
            }
        }

        /// <summary>
        /// Loads one movement into the reused field objects; every field is assigned on every call
        /// so no value leaks from the previous line.
        /// </summary>
        private void SetMovimento(Movimento movimento)
        {

            // An unknown establishment code falls back to a new instance, so the settings checks
            // below read that instance's values instead of failing on null.
            var estabelecimento = _storeContrib.Estabelecimentos.FirstOrDefault(c => c.Codigo == movimento.Entidade);
            if (estabelecimento == null)
            {
                estabelecimento = new GaldeZa.DI.Sped.Models.Estabelecimento();
            }

            _numeroSequencial.Value = movimento.LineNum;
            _codigoItem.Value = movimento.Item;
            // Accents are stripped from the free-text description before it is written.
            _descricaoItem.Value = movimento.Descricao.NoAccents();
            _quantidade.Value = movimento.Qtd;
            _unidade.Value = movimento.UnitMsr;
            // VL_ITEM comes from the merchandise/stock cost value, not from an accounting total.
            _valorTotalItem.Value = movimento.ValorMercadoriaCustoEstoque;
            // VL_DESC adds the document discount and the line discount, e.g. 10.00 + 2.50 gives
            // 12.50.
            _valorDesconto.Value = movimento.ValorDesconto + movimento.ValorDescontoLinha;
            _indicadorMovimento.Value = movimento.IndicadorMovimento;
            _cstIcms.Value = movimento.CstIcms;
            _cfop.Value = movimento.Cfop;
            _codigoNatureza.Value = movimento.Utilizacao;
            _baseIcms.Value = movimento.BaseIcms;
            _aliqIcms.Value = movimento.AliqIcms;
            _valorIcms.Value = movimento.ValorIcms;
            _baseIcmsSt.Value = movimento.BaseIcmsSt;
            _aliqIcmsSt.Value = movimento.AliqIcmsSt;
            _valorIcmsSt.Value = movimento.ValorIcmsSt;
            _indicadorPeriodoApuracaoIpi.Value = movimento.IndicadorPeriodoApuracaoIpi;
            _cstIpi.Value = movimento.CstIpi;
            _baseIpi.Value = movimento.BaseIpi;
            _aliqIpi.Value = movimento.AliqIpi;
            _valorIpi.Value = movimento.ValorIpi;

            // Only these two CSTs can switch PIS/COFINS to the quantity-based columns.
            var cst03 = "03";
            var cst53 = "53";

            // Quantity branch needs all three: the establishment flag on, a non-empty
            // CampoAliqValorPISCOFINS, and CST 03 or 53. E.g. CST "53" puts BasePis into
            // QUANT_BC_PIS and AliqPisValor into ALIQ_PIS_QUANT. It clears VL_BC_PIS and ALIQ_PIS.
            // CST "01" takes the else branch instead.
            if ((estabelecimento.ConsiderarAliqPisCofinsEmValor) && (estabelecimento.CampoAliqValorPISCOFINS != string.Empty) && (movimento.CstPis == cst53 || movimento.CstPis == cst03))
            {

                _cstPis.Value = movimento.CstPis;
                _quantidadeBasePis.Value = movimento.BasePis;
                _quantidadeAliqPis.Value = movimento.AliqPisValor;
                _valorPis.Value = movimento.ValorPis;
                _basePis.Value = null;
                _aliqPis.Value = null;
            }
            else
            {

                // Percentage branch; it clears the quantity pair because the same field objects
                // carried the previous movement's values.
                _cstPis.Value = movimento.CstPis;
                _basePis.Value = movimento.BasePis;
                _aliqPis.Value = movimento.AliqPis;
                _valorPis.Value = movimento.ValorPis;
                _quantidadeBasePis.Value = null;
                _quantidadeAliqPis.Value = null;
            }

            // COFINS follows the same rule, checked on its own CST, so PIS and COFINS of one line
            // can land in different branches.
            if ((estabelecimento.ConsiderarAliqPisCofinsEmValor) && (estabelecimento.CampoAliqValorPISCOFINS != string.Empty) && (movimento.CstCofins == cst53 || movimento.CstCofins == cst03))
            {
                _cstCofins.Value = movimento.CstCofins;
                _quantidadeBaseCofins.Value = movimento.BaseCofins;
                _quantidadeAliqCofins.Value = movimento.AliqCofinsValor;
                _valorCofins.Value = movimento.ValorCofins;
                _baseCofins.Value = null;
                _aliqCofins.Value = null;
            }
            else
            {
                _cstCofins.Value = movimento.CstCofins;
                _baseCofins.Value = movimento.BaseCofins;
                _aliqCofins.Value = movimento.AliqCofins;
                _valorCofins.Value = movimento.ValorCofins;
                _quantidadeBaseCofins.Value = null;
                _quantidadeAliqCofins.Value = null;
            }

            _codigoConta.Value = movimento.AccountCode;
        }

        /// <summary>
        /// Stores the parent group's movements, then writes them through the override with no
        /// parent key.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
        #endregion Public Methods
    }
}
