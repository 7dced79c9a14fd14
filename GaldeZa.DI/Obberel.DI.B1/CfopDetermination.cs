using System.Collections.Generic;
using System.Linq;
using Obberel.DI.B1.Documents;
using Obberel.DI.B1.Helpers;
using Obberel.DI.B1.Itens;
using Obberel.DI.B1.SalesTaxCode;

namespace Obberel.DI.B1.NotaFiscal
{
    /// <summary>
    /// Determina o CFOP, os CST e as alíquotas de PIS e COFINS de uma linha pelo código de imposto que a determinação de
    /// códigos (OTCD) deu: o CFOP de saída (vendas) ou de entrada do código (OSTC); de cada linha do código (STC1), pela
    /// categoria do seu tipo de imposto (OSTT.NfTaxId: IPI -4, ICMS -6, PIS -8, COFINS -10, como em TaxAuxiliar), o sufixo do
    /// CST e a alíquota efetiva. O CST do ICMS leva na frente a origem do item (OITM.ProductSrc).
    /// </summary>
    public class CfopDetermination
    {
        private readonly string _companyDb;
        private readonly eTransactionType _transType;
        private readonly int _ipi, _pis, _cofins, _icms;

        public CfopDetermination(string companyDb, eTransactionType transType, int ipiCategory = -4, int pisCategory = -8, int cofinsCategory = -10, int icmsCategory = -6)
        {
            _companyDb = companyDb;
            _transType = transType;
            _ipi = ipiCategory;
            _pis = pisCategory;
            _cofins = cofinsCategory;
            _icms = icmsCategory;
        }

        public string Cfop { get; private set; }
        public string CstForIcms { get; private set; }
        public string CstForIpi { get; private set; }
        public string CstForPis { get; private set; }
        public string CstForCofins { get; private set; }
        public decimal RateForPis { get; private set; }
        public decimal RateForCofins { get; private set; }

        /// <summary>Lê o código de imposto da linha; falso quando ele não existe na empresa.</summary>
        public bool GetCfop(int usage, string taxCode, string itemCode)
        {
            var codigo = B1Helper.GetByKey<TaxCode>(_companyDb, taxCode);
            if (string.IsNullOrEmpty(taxCode) || codigo.Code != taxCode)
                return false;

            Cfop = _transType == eTransactionType.Sale ? codigo.CfopOut : codigo.CfopIn;
            var categorias = _companyDb.GetAll<TaxAuthoritiesType>().ToDictionary(t => t.Id, t => t.NfTaxId);
            var linhas = _companyDb.GetAll<SalesTaxCodesRows>(new KeyValuePair<string, object>(SalesTaxCodesRows.FieldsName.STCCode, taxCode));
            SalesTaxCodesRows Linha(int categoria) => linhas.FirstOrDefault(l => categorias.TryGetValue(l.STAType, out var c) && c == categoria);

            var icms = Linha(_icms);
            CstForIcms = icms == null ? null : B1Helper.GetByKey<Item>(_companyDb, itemCode).ProductSrc + icms.CstSuffix;
            CstForIpi = Linha(_ipi)?.CstSuffix;
            CstForPis = Linha(_pis)?.CstSuffix;
            CstForCofins = Linha(_cofins)?.CstSuffix;
            RateForPis = Linha(_pis)?.EfctivRate ?? 0M;
            RateForCofins = Linha(_cofins)?.EfctivRate ?? 0M;
            return true;
        }
    }
}
