/*
 * Maps the tax group of one CF-e SAT item into the IXmlDetImposto shape. The constructor reads
 * COFINS, ICMS and PIS in that order. Each reader first resets its amounts, then fetches its group
 * and, if the group is present, runs only the handler whose type matches the group's Item. The
 * handlers copy CST codes and the base, rate and value into DocumentTaxAmount objects; the ICMS
 * base is sometimes derived from the product's value and discounts. The IBS, CBS and IS amounts
 * and the reform-tax holder are created empty.
 */
using System;

using Obberel.DI.B1.Documents;

using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeEcf.Mapeamento;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeSat.Xsd007;
using GaldeZa.Tipos;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeSat
{
    public class CfeSatDetImpostoXml : IXmlDetImposto
    {
        private readonly envCFeCFeInfCFeDetImposto _detImposto;
        /// <summary>
        /// The whole item is kept, not just its tax group, because the ICMS handlers compute the
        /// base from the product's value and discount fields.
        /// </summary>
        private readonly envCFeCFeInfCFeDet _det;

        public CfeSatDetImpostoXml(envCFeCFeInfCFeDet det)
        {
            _det = det;
            _detImposto = det.imposto;

            // Each TryLet method creates its DocumentTaxAmount objects before it checks for a
            // missing group. The tax properties are therefore non-null after construction even
            // when the XML lacks that tax.
            TryLetCofins();
            TryLetIcms();
            TryLetPis();
            // These amounts are not filled from the XML. They stay as freshly constructed empty
            // objects.
            TaxForIbsUf = new DocumentTaxAmount();
            TaxForIbsMun = new DocumentTaxAmount();
            TaxForCbs = new DocumentTaxAmount();
            TaxForIs = new DocumentTaxAmount();
            ImpostosDaReformaTributaria = new ReformaTributariaDetImposto();
        }

        public DocumentTaxAmount TaxForIcms { get; private set; }

        public DocumentTaxAmount TaxForIcmsSt { get; private set; }

        public DocumentTaxAmount TaxForIcmsEfet { get; private set; }

        public DocumentTaxAmount TaxForIcmsFcp { get; private set; }

        public DocumentTaxAmount TaxForIcmsFcpSt { get; private set; }

        public DocumentTaxAmount TaxForIpi { get; private set; }

        public DocumentTaxAmount TaxForCofins { get; private set; }

        public DocumentTaxAmount TaxForPis { get; private set; }

        public DocumentTaxAmount TaxForIcmsDeson { get; private set; }

        public string CstForIcms { get; set; }

        public string CstForIpi { get; set; }

        public string CstForCofins { get; set; }

        public string CstForPis { get; set; }

        public DocumentTaxAmount TaxForIbsUf { get; set; }

        public DocumentTaxAmount TaxForIbsMun { get; set; }

        public DocumentTaxAmount TaxForCbs { get; set; }

        public DocumentTaxAmount TaxForIs { get; set; }

        public string CstForIs { get; set; }

        public string CstForIbsCbs { get; set; }

        public string ClassTribForIbsCbs { get; set; }

        public string ClassTribForIs { get; set; }

        public string Cclasstrib { get; set; }

        public string CSTReg { get; set; }

        public string CclasstribReg { get; set; }

        public ReformaTributariaDetImposto ImpostosDaReformaTributaria { get; set; }

        public string CST { get; set; }

        private void TryLetCofins()
        {
            var cofins = GetCofinsTag();
            TaxForCofins = new DocumentTaxAmount();
            if (cofins == null) return;
            // Each `as` cast yields null unless Item is of that class, so only the matching
            // handler runs. An Item of any other type leaves CstForCofins unset and the amounts at
            // their defaults.
            ExecuteIfNotNull(cofins.Item as envCFeCFeInfCFeDetImpostoCOFINSCOFINSAliq, GetCofinsByAliq);
            ExecuteIfNotNull(cofins.Item as envCFeCFeInfCFeDetImpostoCOFINSCOFINSNT, GetCofinsByNT);
            ExecuteIfNotNull(cofins.Item as envCFeCFeInfCFeDetImpostoCOFINSCOFINSOutr, GetCofinsByOutr);
            ExecuteIfNotNull(cofins.Item as envCFeCFeInfCFeDetImpostoCOFINSCOFINSQtde, GetCofinsByQtde);
            ExecuteIfNotNull(cofins.Item as envCFeCFeInfCFeDetImpostoCOFINSCOFINSSN, GetCofinsBySn);
        }

        private void TryLetIcms()
        {
            var icms = GetIcmsTag();
            this.TaxForIcms = new DocumentTaxAmount();
            this.TaxForIcmsSt = new DocumentTaxAmount();
            this.TaxForIcmsEfet = new DocumentTaxAmount();
            this.TaxForIcmsFcp = new DocumentTaxAmount();
            this.TaxForIcmsFcpSt = new DocumentTaxAmount();
            if (icms == null) return;
            // Only these four ICMS variants are handled. For any other Item type, CstForIcms is
            // not set.
            ExecuteIfNotNull(icms.Item as envCFeCFeInfCFeDetImpostoICMSICMS00, GetIcms00By);
            ExecuteIfNotNull(icms.Item as envCFeCFeInfCFeDetImpostoICMSICMS40, SetIcms40By);
            ExecuteIfNotNull(icms.Item as envCFeCFeInfCFeDetImpostoICMSICMSSN102, GetIcms102By);
            ExecuteIfNotNull(icms.Item as envCFeCFeInfCFeDetImpostoICMSICMSSN900, GetIcms900By);
        }

        private void TryLetPis()
        {
            var pis = GetPisTag();
            TaxForPis = new DocumentTaxAmount();
            if (pis == null) return;
            ExecuteIfNotNull(pis.Item as envCFeCFeInfCFeDetImpostoPISPISAliq, GetPisByAliq);
            ExecuteIfNotNull(pis.Item as envCFeCFeInfCFeDetImpostoPISPISNT, GetPisByNT);
            ExecuteIfNotNull(pis.Item as envCFeCFeInfCFeDetImpostoPISPISOutr, GetPisByOutr);
            ExecuteIfNotNull(pis.Item as envCFeCFeInfCFeDetImpostoPISPISQtde, GetPisByQtde);
            ExecuteIfNotNull(pis.Item as envCFeCFeInfCFeDetImpostoPISPISSN, GetPisBySn);
        }

        private void GetPisBySn(envCFeCFeInfCFeDetImpostoPISPISSN pis)
        {
            SetPisCst(pis.CST);
        }

        /// <summary>
        /// In the quantity form, the base is the product quantity and the rate is the per-unit
        /// amount, scaled by 100 as in the percentage form.
        /// </summary>
        private void GetPisByQtde(envCFeCFeInfCFeDetImpostoPISPISQtde pis)
        {
            SetPisCst(pis.CST);
            TaxForPis.BaseSum = pis.qBCProd.ParseDecimalXml();
            TaxForPis.TaxRate = pis.vAliqProd.ParseDecimalXml() * 100;
            TaxForPis.TaxSum = pis.vPIS.ParseDecimalXml();
        }

        /// <summary>
        /// Only the tax value is copied here, so BaseSum and TaxRate keep their defaults.
        /// </summary>
        private void GetPisByOutr(envCFeCFeInfCFeDetImpostoPISPISOutr pis)
        {
            SetPisCst(pis.CST);
            TaxForPis.TaxSum = pis.vPIS.ParseDecimalXml();
        }

        private void GetPisByNT(envCFeCFeInfCFeDetImpostoPISPISNT pis)
        {
            SetPisCst(pis.CST);
        }

        /// <summary>
        /// The XML rate is scaled by 100; for example, a pPIS of 0.0165 becomes a TaxRate of 1.65.
        /// </summary>
        private void GetPisByAliq(envCFeCFeInfCFeDetImpostoPISPISAliq pis)
        {
            SetPisCst(pis.CST);
            TaxForPis.BaseSum = pis.vBC.ParseDecimalXml();
            TaxForPis.TaxRate = pis.pPIS.ParseDecimalXml() * 100;
            TaxForPis.TaxSum = pis.vPIS.ParseDecimalXml();
        }

        /// <summary>
        /// The base is set only when the rate is positive: vProd minus the item discount plus the
        /// apportioned discount. The rate and value are copied as given, without the ×100 scaling
        /// applied to PIS and COFINS.
        /// </summary>
        private void GetIcms900By(envCFeCFeInfCFeDetImpostoICMSICMSSN900 icms)
        {
            SetIcmsCst(icms.Orig, icms.CSOSN);
            var pICMS = icms.pICMS.ParseDecimalXml();
            var vICMS = icms.vICMS.ParseDecimalXml();
            var vDescItem = _det.prod.vDesc.ParseDecimalXml();
            var vDescRateado = _det.prod.vRatDesc.ParseDecimalXml();
            var vProd = _det.prod.vProd.ParseDecimalXml();

            vDescItem += vDescRateado;

            if (pICMS > 0)
            {
                var valorBaseCalc = vProd - vDescItem;
                this.TaxForIcms.BaseSum = valorBaseCalc;
            }

            this.TaxForIcms.TaxRate = icms.pICMS.ParseDecimalXml();
            this.TaxForIcms.TaxSum = icms.vICMS.ParseDecimalXml();
        }

        /// <summary>
        /// Only the CST is recorded; the ICMS amounts keep the defaults set in TryLetIcms.
        /// </summary>
        private void GetIcms102By(envCFeCFeInfCFeDetImpostoICMSICMSSN102 icms)
        {
            SetIcmsCst(icms.Orig, icms.CSOSN);
        }

        private void SetIcms40By(envCFeCFeInfCFeDetImpostoICMSICMS40 icms)
        {
            SetIcmsCst(icms.Orig, icms.CST);
        }

        private void GetIcms00By(envCFeCFeInfCFeDetImpostoICMSICMS00 icms)
        {
            SetIcmsCst(icms.Orig, icms.CST);

            // When the CST equals "20", the base is derived back from the tax value and rate
            // instead of from the item price.
            var larProd = "20";
            var pICMS = icms.pICMS.ParseDecimalXml();
            var vICMS = icms.vICMS.ParseDecimalXml();
            var vDescItem = _det.prod.vDesc.ParseDecimalXml();
            var vDescRateado = _det.prod.vRatDesc.ParseDecimalXml();
            var vProd = _det.prod.vProd.ParseDecimalXml();
            vDescItem += vDescRateado;

            // When pICMS is zero or negative, neither branch runs and BaseSum stays at its
            // default.
            if (pICMS > 0 && vICMS > 0)
            {
                if (icms.CST == larProd)
                {
                    // For example, vICMS 9 and pICMS 18 give 9 / 0.18 = 50.00. The result is
                    // rounded to two places, turned into text with any comma separator replaced by
                    // a dot, and parsed back.
                    string baseCal = Math.Round(vICMS / (pICMS / 100), 2).To<string>().Replace(",", ".");
                    this.TaxForIcms.BaseSum = baseCal.ParseDecimalXml();
                }
                else
                {
                    // For example, vProd 100, vDesc 5 and vRatDesc 2 give a base of 100 - 7 = 93.
                    var valorBaseCalc = vProd - vDescItem;
                    this.TaxForIcms.BaseSum = valorBaseCalc;
                }
            }
            else if (pICMS > 0 && vICMS == 0)
            {
                var valorBaseCalc = vProd - vDescItem;
                this.TaxForIcms.BaseSum = valorBaseCalc;
            }

            this.TaxForIcms.TaxRate = icms.pICMS.ParseDecimalXml();
            this.TaxForIcms.TaxSum = icms.vICMS.ParseDecimalXml();
        }

        private envCFeCFeInfCFeDetImpostoICMS GetIcmsTag()
        {
            // ICMS sits in the shared Item slot, unlike COFINS and PIS, which have their own
            // properties. Any other content in Item yields null.
            return this._detImposto.Item is envCFeCFeInfCFeDetImpostoICMS ? (envCFeCFeInfCFeDetImpostoICMS)this._detImposto.Item : null;
        }

        private void GetCofinsByAliq(envCFeCFeInfCFeDetImpostoCOFINSCOFINSAliq cofins)
        {
            SetCofinsCst(cofins.CST);
            TaxForCofins.BaseSum = cofins.vBC.ParseDecimalXml();
            TaxForCofins.TaxRate = cofins.pCOFINS.ParseDecimalXml() * 100;
            TaxForCofins.TaxSum = cofins.vCOFINS.ParseDecimalXml();
        }

        private void GetCofinsByNT(envCFeCFeInfCFeDetImpostoCOFINSCOFINSNT cofins)
        {
            SetCofinsCst(cofins.CST);
        }

        private void GetCofinsByOutr(envCFeCFeInfCFeDetImpostoCOFINSCOFINSOutr cofins)
        {
            SetCofinsCst(cofins.CST);
            TaxForCofins.TaxSum = cofins.vCOFINS.ParseDecimalXml();
        }

        private void GetCofinsByQtde(envCFeCFeInfCFeDetImpostoCOFINSCOFINSQtde cofins)
        {
            SetCofinsCst(cofins.CST);
            TaxForCofins.BaseSum = cofins.qBCProd.ParseDecimalXml();
            TaxForCofins.TaxRate = cofins.vAliqProd.ParseDecimalXml() * 100;
            TaxForCofins.TaxSum = cofins.vCOFINS.ParseDecimalXml();
        }

        private void GetCofinsBySn(envCFeCFeInfCFeDetImpostoCOFINSCOFINSSN cofins)
        {
            SetCofinsCst(cofins.CST);
        }

        /// <summary>
        /// The CST value is turned into text with ToString, and every "Item" substring is then
        /// removed.
        /// </summary>
        private void SetCofinsCst(object ipiCst)
        {
            CstForCofins = GetCofinsCst(ipiCst.ToString());
        }

        private string GetCofinsCst(string cstSuffix)
        {
            return cstSuffix.Replace("Item", string.Empty) ?? "";
        }

        /// <summary>
        /// First the origin and CST are stored concatenated. ConverTerCst may then overwrite that
        /// value. For example, origin "0" with CSOSN "102" becomes "0102" and then "0.41".
        /// </summary>
        private void SetIcmsCst(string torig, string icmsCst)
        {
            this.CstForIcms = GetCst(torig, icmsCst);
            ConverTerCst(torig, icmsCst);
        }

        /// <summary>
        /// After "Item" is stripped, the listed codes map to origin plus a dotted two-digit code.
        /// Codes not in the switch, such as an ICMS00 CST, keep the concatenated value from GetCst.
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
        /// This generic helper lets each `as` cast feed its handler without repeating the null
        /// check.
        /// </summary>
        private void ExecuteIfNotNull<TT>(TT detImpostoIcms, Action<TT> getIcmsBy)
            where TT : class
        {
            if (detImpostoIcms != null)
            {
                getIcmsBy(detImpostoIcms);
            }
        }

        private string GetCst(string origin, string cstSuffix)
        {
            // "Item" is stripped from both parts before they are joined with no separator.
            return origin.Replace("Item", string.Empty) + cstSuffix.Replace("Item", string.Empty);
        }
    }
}
