/*
 * Writes one C470 line per item in the collection passed as the first key. C460 passes a coupon
 * group there. Items are written sorted by ItemCode, and each line takes the item's own values.
 * The item value uses the same price, discount and surcharge formula as C460, so the lines of one
 * coupon add up to its parent VL_DOC.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.ImpressoraFiscal;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC470 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha _codItem = new Alpha("COD_ITEM", 60);
        private readonly Numerico _qtde = new Numerico("QTD", 18, true, false, 3);
        private readonly Numerico _qtdeCancelada = new Numerico("QTD_CANC", 1, true);
        private readonly Alpha _unidade = new Alpha("UNID", 6);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 18, false, false, 2);
        private readonly NumericoCodigoIdentificacao _cstIcms = new NumericoCodigoIdentificacao("CST_ICMS", 3, false);
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, false);
        private readonly Numerico _aliqIcms = new Numerico("ALIQ_ICMS", 6, false, false, 2);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 18, false, false, 2);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 18, false, false, 2);

        public RegistroC470(IFiscalStore fiscalStore) :
            base("C470")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codItem);
            AddField(_qtde);
            AddField(_qtdeCancelada);
            AddField(_unidade);
            AddField(_valorItem);
            AddField(_cstIcms);
            AddField(_cfop);
            AddField(_aliqIcms);
            AddField(_valorPis);
            AddField(_valorCofins);
        }



        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Any first key that is not a sequence of MovEcfItem, including a missing one, writes
            // nothing.
            var reducao = chaveRegistroSuperior.FirstOrDefault() as IEnumerable<MovEcfItem>;
            if (reducao == null)
                return;

            // OrderBy is stable, so items with the same code keep their incoming order.
            foreach (var cfop in reducao.OrderBy(c => c.ItemCode))
            {
                _codItem.Value = cfop.ItemCode;
                _qtde.Value = cfop.Quantidade;
                // QTD_CANC is written as 0 for every item.
                _qtdeCancelada.Value = 0;
                _unidade.Value = cfop.Unidade;
                // Example: price 20.00, discount 2.00, surcharge 1.00 give (20.00 - 2.00) + 1.00 =
                // 19.00.
                _valorItem.Value = (cfop.PrecoItem - cfop.ValorDesconto) + cfop.ValorAcrescimos;
                _cstIcms.Value = cfop.CstIcms;
                _cfop.Value = cfop.Cfop;
                _aliqIcms.Value = cfop.AliqIcms;
                _valorPis.Value = cfop.ValorPis;
                _valorCofins.Value = cfop.ValorCofins;
                AppendLine(stringBuilder);
            }
        }
    }
}
