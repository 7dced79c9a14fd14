/*
 * Builds the C610 item lines from the movements in the first element of chaveRegistroSuperior.
 * Rows flagged Cancelado are dropped first. The rest are grouped by classification, item, unit,
 * CST, CFOP, aliquot and account, and each group writes one line with its summed quantity, values
 * and taxes. The sixteen field objects are shared and fully overwritten on every pass before
 * AppendLine.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC610 : Registro, IRegistroEstabelecimento
    {
        private readonly Numerico _docClassificacao = new Numerico("COD_CLASS", 4, false, false, 0);
        private readonly Alpha _codItem = new Alpha("COD_ITEM", 60, isFixed: true);
        private readonly Numerico _qtdeAcumuladaItem = new Numerico("QTD", 18, scale: 3);
        private readonly Alpha _unidade = new Alpha("UNID", 6, isFixed: true);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 18);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 18);
        private readonly NumericoCodigoIdentificacao _cstIcms = new NumericoCodigoIdentificacao("CST_ICMS", 3, false);
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, false);
        private readonly Numerico _aliqIcms = new Numerico("ALIQ_ICMS", 6, false);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18, false);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18, false);
        private readonly Numerico _valorBaseIcmsSt = new Numerico("VL_BC_ICMS_ST", 18, false);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 18, false);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 18, false);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 18, false);
        private readonly Alpha _codConta = new Alpha("COD_CTA", 30, false);

        public RegistroC610()
            : base("C610")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_docClassificacao);
            AddField(_codItem);
            AddField(_qtdeAcumuladaItem);
            AddField(_unidade);
            AddField(_valorItem);
            AddField(_valorDesconto);
            AddField(_cstIcms);
            AddField(_cfop);
            AddField(_aliqIcms);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_valorBaseIcmsSt);
            AddField(_valorIcmsSt);
            AddField(_valorPis);
            AddField(_valorCofins);
            AddField(_codConta);
        }

        /// <summary>Os itens da consolidação (C600): uma linha por classificação, item, unidade, CST, CFOP, alíquota e conta.</summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The first element must be an IEnumerable<Movimento>; otherwise the as cast gives
            // null and Where throws ArgumentNullException. Because cancelled rows are dropped
            // before grouping, an item that appears only on cancelled rows produces no line at
            // all.
            var itens = (chaveRegistroSuperior[0] as IEnumerable<Movimento>).Where(c => !c.Cancelado).GroupBy(c => new
            {
                c.CodClassificacaoItem,
                c.ItemCode,
                c.UnitMsr,
                c.CstIcms,
                c.Cfop,
                c.AliqIcms,
                c.AccountCode
            });

            // Rows of the same item with different aliquots, CSTs or accounts fall into different
            // groups, so the same COD_ITEM can appear on several lines.
            foreach (var item in itens)
            {
                _docClassificacao.Value = item.Key.CodClassificacaoItem;
                _codItem.Value = item.Key.ItemCode;
                _qtdeAcumuladaItem.Value = item.Sum(c => c.Qtd);
                _unidade.Value = item.Key.UnitMsr;
                // VL_ITEM sums ValorMercadoria over non-cancelled rows, the same rows that C600
                // splits into VL_FORN and VL_SERV_NT. Given the same rows, the VL_ITEM of all
                // lines adds up to those two fields together.
                _valorItem.Value = item.Sum(c => c.ValorMercadoria);
                _valorDesconto.Value = item.Sum(c => c.ValorDesconto);
                // The CST is grouped in its stored form but written through OnlyNumbers.
                _cstIcms.Value = item.Key.CstIcms.OnlyNumbers();
                _cfop.Value = item.Key.Cfop;
                _aliqIcms.Value = item.Key.AliqIcms;
                _valorBaseIcms.Value = item.Sum(c => c.BaseIcms);
                _valorIcms.Value = item.Sum(c => c.ValorIcms);
                _valorBaseIcmsSt.Value = item.Sum(c => c.BaseIcmsSt);
                _valorIcmsSt.Value = item.Sum(c => c.ValorIcmsSt);
                _valorPis.Value = item.Sum(c => c.ValorPis);
                _valorCofins.Value = item.Sum(c => c.ValorCofins);
                _codConta.Value = item.Key.AccountCode;

                AppendLine(stringBuilder);
            }
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
        }
    }
}
