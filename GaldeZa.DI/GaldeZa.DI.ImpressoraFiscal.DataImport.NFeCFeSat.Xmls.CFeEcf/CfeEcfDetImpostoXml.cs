/*
 * Turns one item's tax block from an ECF coupon XML into per-tax amounts (base, rate, value) and
 * CST codes. All the work happens in the constructor, which reads COFINS, then ICMS, then PIS.
 * Each of the three reads its tag, resets its DocumentTaxAmount objects, and then passes the tag's
 * Item to a handler chosen by its runtime type through ExecuteIfNotNull. Handlers fill the amounts
 * from the XML decimals and set the CST through helpers that remove the text "Item" from the
 * codes. The tax-reform properties are returned empty.
 */
using System;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeEcf.Mapeamento;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeEcf.Xsd0001;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeSat.Xsd007;
using GaldeZa.Tipos;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeEcf;
using Obberel.DI.B1.Documents;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeEcf
{
    /// <summary>
    /// Read-only view of one item's taxes, filled once at construction. It expects det and
    /// det.imposto to be non-null, because the tag getters dereference _detImposto without a check.
    /// </summary>
    public class CfeEcfDetImpostoXml : IXmlDetImposto
    {

        /// <summary>
        /// Tax block of the item; ICMS is read from its Item, PIS and COFINS from their own
        /// members.
        /// </summary>
        private readonly CFeECFInfCFeECFDetImposto _detImposto;
        /// <summary>
        /// Whole item, kept because the ICMS handlers need the product value and discounts from
        /// Prod.
        /// </summary>
        private readonly CFeECFInfCFeECFDet _det;
        public CfeEcfDetImpostoXml(CFeECFInfCFeECFDet det)
        {
            _det = det;
            _detImposto = det.imposto;
            TryLetCofins();
            TryLetIcms();
            TryLetPis();
        }

        public DocumentTaxAmount TaxForIcms { get; private set; }
        public DocumentTaxAmount TaxForIcmsSt { get; private set; }
        public DocumentTaxAmount TaxForIcmsEfet { get; private set; }
        public DocumentTaxAmount TaxForIcmsFcp { get; private set; }
        public DocumentTaxAmount TaxForIcmsFcpSt { get; private set; }
        /// <summary>
        /// TaxForIpi and TaxForIcmsDeson are not assigned anywhere in this class, so they stay
        /// null.
        /// </summary>
        public DocumentTaxAmount TaxForIpi { get; private set; }
        public DocumentTaxAmount TaxForCofins { get; private set; }
        public DocumentTaxAmount TaxForPis { get; private set; }
        public DocumentTaxAmount TaxForIcmsDeson { get; private set; }
        /// <summary>
        /// The reform taxes are fresh empty amounts, and CST and Cclasstrib below always return
        /// null.
        /// </summary>
        public DocumentTaxAmount TaxForIbsUf { get; } = new DocumentTaxAmount();
        public DocumentTaxAmount TaxForIbsMun { get; } = new DocumentTaxAmount();
        public DocumentTaxAmount TaxForCbs { get; } = new DocumentTaxAmount();
        public DocumentTaxAmount TaxForIs { get; } = new DocumentTaxAmount();
        public ReformaTributariaDetImposto ImpostosDaReformaTributaria { get; } = new ReformaTributariaDetImposto();
        public string CST => null;
        public string Cclasstrib => null;

        public string CstForIcms { get; set; }
        /// <summary>
        /// No code in this class writes CstForIpi.
        /// </summary>
        public string CstForIpi { get; set; }
        public string CstForCofins { get; set; }
        public string CstForPis { get; set; }

        private void TryLetCofins()
        {
            var cofins = GetCofinsTag();
            // The amount is created before the null check, so TaxForCofins is never null after
            // construction, even when the tag is absent.
            TaxForCofins = new DocumentTaxAmount();
            if (cofins == null) return;
            // Each handler runs only when Item is of its type; a type that is not listed leaves
            // the amount empty and the CST unset.
            this.ExecuteIfNotNull(cofins.Item as envCFeCFeInfCFeDetImpostoCOFINSCOFINSAliq, GetCofinsByAliq);
            this.ExecuteIfNotNull(cofins.Item as envCFeCFeInfCFeDetImpostoCOFINSCOFINSNT, GetCofinsByNT);
            this.ExecuteIfNotNull(cofins.Item as envCFeCFeInfCFeDetImpostoCOFINSCOFINSOutr, GetCofinsByOutr);
            this.ExecuteIfNotNull(cofins.Item as envCFeCFeInfCFeDetImpostoCOFINSCOFINSQtde, GetCofinsByQtde);
            this.ExecuteIfNotNull(cofins.Item as envCFeCFeInfCFeDetImpostoCOFINSCOFINSSN, GetCofinsBySn);
        }

        private void TryLetIcms()
        {

            var icms = GetIcmsTag();
            // All five ICMS amounts are reset here, but only TaxForIcms is filled by the handlers
            // below.
            TaxForIcms = new DocumentTaxAmount();
            TaxForIcmsSt = new DocumentTaxAmount();
            TaxForIcmsEfet = new DocumentTaxAmount();
            TaxForIcmsFcp = new DocumentTaxAmount();
            TaxForIcmsFcpSt = new DocumentTaxAmount();

            if (icms == null) return;

            this.ExecuteIfNotNull(icms.Item as CFeECFInfCFeECFDetImpostoICMS00, GetIcms00By);
            this.ExecuteIfNotNull(icms.Item as CFeECFInfCFeECFDetImpostoICMS40, SetIcms40By);
            this.ExecuteIfNotNull(icms.Item as CFeECFInfCFeECFDetImpostoICMSICMSSN102, GetIcms102By);
            this.ExecuteIfNotNull(icms.Item as CFeECFInfCFeECFDetImpostoICMSICMSSN900, GetIcms900By);
        }

        private void TryLetPis()
        {
            var pis = GetPisTag();
            TaxForPis = new DocumentTaxAmount();
            if (pis == null) return;
            this.ExecuteIfNotNull(pis.Item as envCFeCFeInfCFeDetImpostoPISPISAliq, GetPisByAliq); ;
            this.ExecuteIfNotNull(pis.Item as envCFeCFeInfCFeDetImpostoPISPISNT, GetPisByNT); ;
            this.ExecuteIfNotNull(pis.Item as envCFeCFeInfCFeDetImpostoPISPISOutr, GetPisByOutr); ;
            this.ExecuteIfNotNull(pis.Item as envCFeCFeInfCFeDetImpostoPISPISQtde, GetPisByQtde); ;
            this.ExecuteIfNotNull(pis.Item as envCFeCFeInfCFeDetImpostoPISPISSN, GetPisBySn); ;
        }

        private void GetPisBySn(envCFeCFeInfCFeDetImpostoPISPISSN pis)
        {
            SetPisCst(pis.CST);

        }

        private void GetPisByQtde(envCFeCFeInfCFeDetImpostoPISPISQtde pis)
        {
            SetPisCst(pis.CST);
            TaxForPis.BaseSum = pis.qBCProd.ParseDecimalXmlPtBr();
            // The parsed rate is multiplied by 100, so a value of 0.0165 is stored as 1.65. The
            // same scaling applies to COFINS.
            TaxForPis.TaxRate = pis.vAliqProd.ParseDecimalXmlPtBr() * 100;
            TaxForPis.TaxSum = pis.vPIS.ParseDecimalXmlPtBr();
        }

        private void GetPisByOutr(envCFeCFeInfCFeDetImpostoPISPISOutr pis)
        {
            SetPisCst(pis.CST);
            TaxForPis.TaxSum = pis.vPIS.ParseDecimalXmlPtBr();
        }

        private void GetPisByNT(envCFeCFeInfCFeDetImpostoPISPISNT pis)
        {
            SetPisCst(pis.CST);
        }

        private void GetPisByAliq(envCFeCFeInfCFeDetImpostoPISPISAliq pis)
        {
            SetPisCst(pis.CST);
            TaxForPis.BaseSum = pis.vBC.ParseDecimalXmlPtBr();
            TaxForPis.TaxRate = pis.pPIS.ParseDecimalXmlPtBr() * 100;
            TaxForPis.TaxSum = pis.vPIS.ParseDecimalXmlPtBr();

        }
    


        private void GetIcms900By(CFeECFInfCFeECFDetImpostoICMSICMSSN900 icms)
        {
            // Simples Nacional CSOSN 900. The CSOSN is mapped to a normal CST by ConverTerCst
            // through SetIcmsCst.
            SetIcmsCst(icms.Orig, icms.CSOSN);
            var pIcms = icms.pICMS.ParseDecimalXmlPtBr();
            var vDesc = _det.Prod.vDesc.ParseDecimalXmlPtBr();
            var vRatdesc = _det.Prod.vRatDesc.ParseDecimalXmlPtBr();
            var vProd = _det.Prod.vProd.ParseDecimalXmlPtBr();
            var vIcms = icms.vICMS.ParseDecimalXmlPtBr();
            var pIcmsProd = icms.pICMS.ParseDecimalXmlPtBr();
            // The item discount and the apportioned discount are combined before the base is
            // computed.
            vDesc = vDesc + vRatdesc;
            // When the XML gives a value, the base is the net product value rounded to 2 places.
            // Example: vProd 100, vDesc 5 and vRatDesc 3 give a base of 92.00.
            if (pIcms > 0.00m && vIcms > 0.00m)
            {
                var produtoTotalBaseIcms = Math.Round((vProd - vDesc), 2);
                TaxForIcms.BaseSum = produtoTotalBaseIcms;
                TaxForIcms.TaxSum = vIcms;
            }

            else if (pIcms > 0 && vIcms == 0.00m)
            {
                var produtoTotalBaseIcms = vProd - vDesc;
                TaxForIcms.BaseSum = produtoTotalBaseIcms;
                var produtoValorIcms = produtoTotalBaseIcms * (pIcmsProd / 100);
                TaxForIcms.TaxSum = produtoValorIcms;
            }
            // The rate is set in every case. If pICMS is not positive, base and value keep their
            // defaults.
            TaxForIcms.TaxRate = icms.pICMS.ParseDecimalXmlPtBr();


        }

        /// <summary>
        /// CSOSN 102 only carries codes, so only the CST is set and the amounts stay empty.
        /// </summary>
        private void GetIcms102By(CFeECFInfCFeECFDetImpostoICMSICMSSN102 icms)
        {
            SetIcmsCst(icms.Orig, icms.CSOSN);
        }

        /// <summary>
        /// ICMS 40 also only sets the CST.
        /// </summary>
        private void SetIcms40By(CFeECFInfCFeECFDetImpostoICMS40 icms)
        {
            SetIcmsCst(icms.Orig, icms.CST);
        }

        private void GetIcms00By(CFeECFInfCFeECFDetImpostoICMS00 icms)
        {
            // The CST is set first; the amounts below depend only on pICMS and vICMS.
            SetIcmsCst(icms.Orig, icms.CST);

            var icms20 = "20";
            var pIcms = icms.pICMS.ParseDecimalXmlPtBr();
            var vIcms = icms.vICMS.ParseDecimalXmlPtBr();
            var vDesc = _det.Prod.vDesc.ParseDecimalXmlPtBr();
            var vRatdesc = _det.Prod.vRatDesc.ParseDecimalXmlPtBr();
            var vProd = _det.Prod.vProd.ParseDecimalXmlPtBr();
            var pIcmsProd = icms.pICMS.ParseDecimalXmlPtBr();
            vDesc = vDesc + vRatdesc;
            if (pIcms > 0.00m && vIcms > 0.00m)
            {
                // For CST 20 the base is derived back from the declared tax instead of the product
                // value. Example: vICMS 18 at pICMS 12 gives 18 / 0.12 = 150.00.
                if (icms.CST == icms20)
                {
                    //calculo de base de icms, quando Cst for igual a 20
                    var produtoValorBaseIcms = Math.Round((vIcms / (pIcms / 100)), 2).To<string>().Replace(",", ".");
                    TaxForIcms.BaseSum = produtoValorBaseIcms.ParseDecimalXmlPtBr();
                }
                else
                {
                    // For other CSTs the base is the product value less both discounts, rounded to
                    // 2 places.
                    var produtoTotalBaseIcms = Math.Round((vProd - vDesc), 2);
                    TaxForIcms.BaseSum = produtoTotalBaseIcms;
                }
                TaxForIcms.TaxSum = icms.vICMS.ParseDecimalXmlPtBr();
                TaxForIcms.TaxRate = icms.pICMS.ParseDecimalXmlPtBr();


            }

            else if (pIcms > 0.00m && vIcms == 0.00m)
            {
                var calcTotalbaseResult = Math.Round((vProd - vDesc), 2);
                TaxForIcms.BaseSum = calcTotalbaseResult;
                var baseIcmsProduto = Math.Round(calcTotalbaseResult * (pIcmsProd / 100), 2);
                TaxForIcms.TaxSum = baseIcmsProduto;
            }
            // The rate is assigned whichever branch ran, including when neither did.
            TaxForIcms.TaxRate = pIcmsProd;
        }

        private CFeECFInfCFeECFDetImpostoICMS GetIcmsTag()
        {
            // Returns null when Item is not an ICMS element; TryLetIcms then leaves the amounts
            // empty.
            return _detImposto.Item as CFeECFInfCFeECFDetImpostoICMS;
        }

        private void GetCofinsByAliq(envCFeCFeInfCFeDetImpostoCOFINSCOFINSAliq cofins)
        {
            SetCofinsCst(cofins.CST);
            TaxForCofins.BaseSum = cofins.vBC.ParseDecimalXmlPtBr();
            TaxForCofins.TaxRate = cofins.pCOFINS.ParseDecimalXmlPtBr() * 100;
            TaxForCofins.TaxSum = cofins.vCOFINS.ParseDecimalXmlPtBr();
        }
 
        private void GetCofinsByNT(envCFeCFeInfCFeDetImpostoCOFINSCOFINSNT cofins)
        {
            SetCofinsCst(cofins.CST);
        }
        private void GetCofinsByOutr(envCFeCFeInfCFeDetImpostoCOFINSCOFINSOutr cofins)
        {
            SetCofinsCst(cofins.CST);
            TaxForCofins.TaxSum = cofins.vCOFINS.ParseDecimalXmlPtBr();
        }
        private void GetCofinsByQtde(envCFeCFeInfCFeDetImpostoCOFINSCOFINSQtde cofins)
        {
            SetCofinsCst(cofins.CST);
            TaxForCofins.BaseSum = cofins.qBCProd.ParseDecimalXmlPtBr();
            TaxForCofins.TaxRate = cofins.vAliqProd.ParseDecimalXmlPtBr() * 100;
            TaxForCofins.TaxSum = cofins.vCOFINS.ParseDecimalXmlPtBr();
        }
        private void GetCofinsBySn(envCFeCFeInfCFeDetImpostoCOFINSCOFINSSN cofins)
        {
            SetCofinsCst(cofins.CST);
        }

        /// <summary>
        /// Despite the parameter name, this receives the COFINS CST. ToString gives its name, for
        /// example "Item01", which becomes "01".
        /// </summary>
        private void SetCofinsCst(object ipiCst)
        {
            this.CstForCofins = GetCofinsCst(ipiCst.ToString());
        }

        private string GetCofinsCst(string cstSuffix)
        {
            return cstSuffix.Replace("Item", string.Empty) ?? "";
        }

        private void SetIcmsCst(string torig, string icmsCst)
        {
            // First the origin and CST are concatenated, so origin "0" with CST "00" gives "000".
            // ConverTerCst may then overwrite the result.
            this.CstForIcms = GetCst(torig, icmsCst);
            this.ConverTerCst(torig, icmsCst);
        }

        /// <summary>
        /// Maps Simples Nacional CSOSN codes to a dotted origin-and-CST form. For example, origin
        /// "0" with CSOSN "102" becomes "0.41". A code with no case keeps the concatenated value
        /// from GetCst.
        /// </summary>
        private void ConverTerCst(string origem, string cstIcms)
        {
            cstIcms = cstIcms.Replace("Item", string.Empty);
            origem = origem.Replace("Item", string.Empty);
            switch (cstIcms)
            {
                case "500":
                    this.CstForIcms = origem + ".60";
                    break;
                case "900":
                    this.CstForIcms = origem + ".90";
                    break;
                case "101":
                case "102":
                case "103":
                    this.CstForIcms = origem + ".41";
                    break;
                case "201":
                case "202":
                case "203":
                case "300":
                case "400":
                    this.CstForIcms = origem + ".00";
                    break;

            }
        }

        private void SetPisCst(object pisCst)
        {
            this.CstForPis = GetPisCst(pisCst.ToString());
        }

        private string GetPisCst(string cstSuffix)
        {
            return cstSuffix.Replace("Item", string.Empty) ?? "";
        }

        private envCFeCFeInfCFeDetImpostoCOFINS GetCofinsTag()
        {
            return _detImposto.COFINS;
        }
        private envCFeCFeInfCFeDetImpostoPIS GetPisTag()
        {
            return _detImposto.PIS;
        }
        /// <summary>
        /// Runs the handler only for a non-null value, which lets each failed "as" cast in the
        /// TryLet methods be skipped.
        /// </summary>
        private void ExecuteIfNotNull<TT>(TT detImpostoIcms, Action<TT> getIcmsBy)
            where TT: class
        {
            if (detImpostoIcms != null)
                getIcmsBy(detImpostoIcms);
        }
     
        /// <summary>
        /// Strips "Item" from both parts and joins them with no separator.
        /// </summary>
        private string GetCst(string origin, string cstSuffix)
        {
            return origin.Replace("Item", string.Empty) + cstSuffix.Replace("Item", string.Empty);
        }





    }
}
