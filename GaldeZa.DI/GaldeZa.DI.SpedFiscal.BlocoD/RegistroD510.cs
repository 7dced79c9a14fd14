/*
 * Writes D510 item lines for the movements of one parent document handed over as a list. Only the
 * list overload produces output; the override from the base record is empty. Lines are written
 * only under profile A and only for exit movements. Items are numbered from 1 within each call,
 * and their classification comes from the store's block K items.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD510 : Registro, IRegistroMovimentoFilho
    {
        private readonly IFiscalStore _fiscalStore;

        public RegistroD510(IFiscalStore fiscalStore) : base("D510")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private readonly NumericoCodigoIdentificacao _sequencial = new NumericoCodigoIdentificacao("NUM_ITEM", 3, true);
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60, false, false);
        private readonly NumericoCodigoIdentificacao _codigoClassificacao = new NumericoCodigoIdentificacao("COD_CLASS", 4, true);
        private readonly Numerico _qtde = new Numerico("QTD", 3, true, false, 3);
        private readonly Alpha _unidade = new Alpha("UNID", 6, true, true);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 18, false, false, 2);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 18, false, false, 2);
        private readonly NumericoCodigoIdentificacao _cstIcms = new NumericoCodigoIdentificacao("CST_ICMS", 3, true);
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, true);
        private readonly Numerico _baseIcms = new Numerico("VL_BC_ICMS", 18, false, false, 2);
        private readonly Numerico _aliqIcms = new Numerico("ALIQ_ICMS", 6, false, false, 2);
        private readonly Numerico _icms = new Numerico("VL_ICMS", 18, false, false, 2);
        private readonly Numerico _baseIcmsOutrasUf = new Numerico("VL_BC_ICMS_UF", 18, false, false, 2);
        private readonly Numerico _icmsOutrasUf = new Numerico("VL_ICMS_UF", 18, false, false, 2);
        private readonly Alpha _tipoReceita = new Alpha("IND_REC", 1, false, false);
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60, false, false);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 18, false, false, 2);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 18, false, false, 2);
        private readonly Alpha _contaAnalitica = new Alpha("COD_CTA", 30, false, false); 

        private void AddFields()
        {
            AddField(_sequencial);
            AddField(_codigoItem);
            AddField(_codigoClassificacao);
            AddField(_qtde);
            AddField(_unidade);
            AddField(_valorItem);
            AddField(_valorDesconto);
            AddField(_cstIcms);
            AddField(_cfop);
            AddField(_baseIcms);
            AddField(_aliqIcms);
            AddField(_icms);
            AddField(_baseIcmsOutrasUf);
            AddField(_icmsOutrasUf);
            AddField(_tipoReceita);
            AddField(_codigoParticipante);
            AddField(_valorPis);
            AddField(_valorCofins);
            AddField(_contaAnalitica);
        }

        /// <summary>
        /// Left empty: D510 lines exist only for a parent's movements, which arrive through the
        /// list overload below.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        /// <summary>
        /// For profile A, writes one line per exit movement in the list, in list order; any other
        /// profile writes nothing.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos)
        {
            if (_fiscalStore.PerfilSpedFiscalEnum == PerfilSpedFiscalEnum.perfilA)
            {
                // The counter is local, so NUM_ITEM restarts at 1 for each parent document and
                // counts only lines actually written, e.g. three exit movements give 1, 2 and 3.
                int indexItem = 1;
                foreach (Movimento movimento in movimentos.SomenteSaidas())
                {
                    // SingleOrDefault throws if more than one block K item has the same code. A
                    // code with no match falls back to a new Item, so COD_CLASS gets that object's
                    // default classification.
                    var item = _fiscalStore.ItemsDoBlocoK.SingleOrDefault(c => c.Codigo == movimento.Item) ?? new Item();

                    _sequencial.Value = indexItem;
                    _codigoItem.Value = movimento.Item;
                    _codigoClassificacao.Value = item.CodigoClassificacaoItem;
                    _qtde.Value = movimento.Qtd;
                    _unidade.Value = movimento.UnitMsr;
                    _valorItem.Value = movimento.ValorMercadoria;
                    _valorDesconto.Value = movimento.DescontoTotalLinha;
                    _cstIcms.Value = movimento.CstIcms;
                    _cfop.Value = movimento.Cfop;
                    _baseIcms.Value = movimento.BaseIcms;
                    _aliqIcms.Value = movimento.AliqIcms;
                    _icms.Value = movimento.ValorIcms;
                    // The other-state ICMS base and value are always written as zero.
                    _baseIcmsOutrasUf.Value = 0m;
                    _icmsOutrasUf.Value = 0m;
                    // IND_REC is always written as "0".
                    _tipoReceita.Value = "0";
                    _codigoParticipante.Value = movimento.CardCode;
                    _valorPis.Value = movimento.ValorPis;
                    _valorCofins.Value = movimento.ValorCofins;
                    // Unlike the parent, which takes the greatest account of its group, each item
                    // line carries its own movement's account.
                    _contaAnalitica.Value = movimento.AccountCode;

                    // Each line is written from the field values just set, so every field is
                    // assigned above before this call.
                    AppendLine(stringBuilder);

                    indexItem++;
                }
            }
        }
    }
}
