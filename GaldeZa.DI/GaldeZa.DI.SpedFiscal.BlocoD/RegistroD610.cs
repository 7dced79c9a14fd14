/*
 * Writes one D610 line per movement into a string builder. The constructor creates the field
 * objects once and registers them with the base Registro. Append then copies each movement's
 * values into those same fields and calls AppendLine. The item classification code is looked up
 * among the fiscal store's Bloco K items by matching the movement's item code.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.TabelasTemporarias;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD610 : Registro, IRegistroMovimentoFilho
    {
        /// <summary>
        /// Store whose ItemsDoBlocoK list supplies the classification code for each movement's
        /// item.
        /// </summary>
        private readonly IFiscalStore _fiscalStore;

        private readonly NumericoCodigoIdentificacao _codClassificacao =
            new NumericoCodigoIdentificacao("COD_CLASS", 4, true);

        private readonly Alpha _codItem = new Alpha("COD_ITEM", 60, false);
        private readonly Numerico _qtde = new Numerico("QTD", 1, true, false, 3);
        private readonly Alpha _unidade = new Alpha("UNID", 6, false);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 18, false);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 18, false);

        private readonly NumericoCodigoIdentificacao _cstIcms =
            new NumericoCodigoIdentificacao("CST_ICMS", 3, false);

        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, false);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18, false);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18, false);
        private readonly Numerico _aliqIcms = new Numerico("ALIQ_ICMS", 6, false);
        private readonly Numerico _baseIcmsOutrasUf = new Numerico("VL_BC_ICMS_UF", 18, false);
        private readonly Numerico _icmsOutrasUf = new Numerico("VL_ICMS_UF", 18, false);
        private readonly Numerico _reducaoBaseIcms = new Numerico("VL_RED_BC", 18, false);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 18, false);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 18, false);
        private readonly Alpha _contaAnalitica = new Alpha("COD_CTA", 30, false);

        public RegistroD610(IFiscalStore fiscalStore) : base("D610")
        {
            _fiscalStore = fiscalStore;
            // Registration happens in the constructor, so every instance has its fields in place
            // before Append can be called.
            AddFields();
        }

        private void AddFields()
        {
            // The order of these calls, not the order of assignments in Append, is the order the
            // fields are added to the base record. For example, ALIQ_ICMS is added before
            // VL_BC_ICMS and VL_ICMS even though Append assigns it after them.
            this.AddField(_codClassificacao);
            this.AddField(_codItem);
            this.AddField(_qtde);
            this.AddField(_unidade);
            this.AddField(_valorItem);
            this.AddField(_valorDesconto);
            this.AddField(_cstIcms);
            this.AddField(_cfop);
            this.AddField(_aliqIcms);
            this.AddField(_valorBaseIcms);
            this.AddField(_valorIcms);
            this.AddField(_baseIcmsOutrasUf);
            this.AddField(_icmsOutrasUf);
            this.AddField(_reducaoBaseIcms);
            this.AddField(_valorPis);
            this.AddField(_valorCofins);
            this.AddField(_contaAnalitica);
        }

        /// <summary>
        /// Each movement in the list yields exactly one AppendLine call, and an empty list appends
        /// nothing. The field objects are shared across iterations, and each pass assigns them
        /// before writing.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            foreach (var movimento in movimentos)
            {
                // SingleOrDefault throws if two Bloco K items share the movement's code. When none
                // matches, a new Item stands in, so the classification code comes from that
                // object's default rather than from a null reference.
                var itemEstoque = _fiscalStore.ItemsDoBlocoK.SingleOrDefault(v => v.Codigo == movimento.Item) ??
                                  new Item();
                _codClassificacao.Value = itemEstoque.CodigoClassificacaoItem;
                _codItem.Value = movimento.Item;
                _qtde.Value = movimento.Qtd;
                _unidade.Value = movimento.UnitMsr;
                _valorItem.Value = movimento.ValorMercadoria;
                _valorDesconto.Value = movimento.DescontoTotalLinha;
                _cstIcms.Value = movimento.CstIcms;
                _cfop.Value = movimento.Cfop;
                _valorIcms.Value = movimento.ValorIcmsMod21;
                _valorBaseIcms.Value = movimento.BaseIcmsMod21;
                _aliqIcms.Value = movimento.AliqIcms;
                _valorPis.Value = movimento.ValorPis;
                _valorCofins.Value = movimento.ValorCofins;
                _contaAnalitica.Value = movimento.AccountCode;
                // Writes the line from the current field values before the next movement reassigns
                // them.
                AppendLine(stringBuilder);
            }
        }
    }
}
