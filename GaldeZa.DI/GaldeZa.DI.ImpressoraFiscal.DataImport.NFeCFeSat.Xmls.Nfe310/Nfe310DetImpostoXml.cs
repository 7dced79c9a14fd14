/*
 * Reads one item's tax block from an NF-e 3.10 XML and turns it into DocumentTaxAmount values and
 * CST strings for own ICMS, ICMS ST, desonerated ICMS, IPI, PIS and COFINS. The constructor does
 * all the work. It stores the deserialized imposto element, then fills ICMS, IPI, COFINS and PIS
 * in that order, so every property is ready once the object exists. Each tax group first gets
 * fresh empty amounts. Its element's Item holds one of several schema variants, which is matched
 * by type and passed to the handler for that variant. All ICMS handlers share the SetIcmsCst path,
 * which builds an "origin.CST" string and remaps Simples Nacional CSOSN codes.
 */
using System.Linq;
using Obberel.DI.B1.Documents;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeEcf.Mapeamento;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe310.Xsd310;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400.Xsd400;
using TaxOne.Tipos;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe310
{
    public class Nfe310DetImpostoXml : IXmlDetImposto
    {
        /// <summary>
        /// The imposto element given to the constructor; it is read only during construction, by
        /// the Get*Tag methods.
        /// </summary>
        private readonly TNFeInfNFeDetImposto _detImposto;

        /// <summary>
        /// Each TryLet call assigns new DocumentTaxAmount objects before checking for a missing
        /// tag, so the TaxFor* properties of those groups are non-null even when the XML has no
        /// such tag.
        /// </summary>
        public Nfe310DetImpostoXml(TNFeInfNFeDetImposto nfeProc)
        {
            _detImposto = nfeProc;
            TryLetIcms();
            TryLetIpi();
            TryLetCofins();
            TryLetPis();
        }

        /// <summary>
        /// The TaxFor* amounts with private setters are created in the constructor. TaxForIcmsEfet,
        /// TaxForIcmsFcp and TaxForIcmsFcpSt are created empty, and no handler here writes to them.
        /// </summary>
        public DocumentTaxAmount TaxForIcms { get; private set; }
        public DocumentTaxAmount TaxForIcmsSt { get; private set; }
        public DocumentTaxAmount TaxForIcmsEfet { get; private set; }
        public DocumentTaxAmount TaxForIcmsFcp { get; private set; }
        public DocumentTaxAmount TaxForIcmsFcpSt { get; private set; }
        public DocumentTaxAmount TaxForIpi { get; private set; }
        public DocumentTaxAmount TaxForCofins { get; private set; }
        public DocumentTaxAmount TaxForPis { get; private set; }
        public DocumentTaxAmount TaxForIcmsDeson { get; private set; }
        /// <summary>
        /// The CstFor* strings are set by the Set*Cst helpers. They stay null when the group's tag
        /// is absent or its Item matches none of the handled variants.
        /// </summary>
        public string CstForIcms { get; set; }
        public string CstForIpi { get; set; }
        public string CstForCofins { get; set; }
        public string CstForPis { get; set; }
        /// <summary>
        /// The members from here down are never assigned in this class, so they keep their defaults
        /// unless a caller sets them.
        /// </summary>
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

        /// <summary>
        /// COFINS comes from the dedicated COFINS property rather than the Items array. Item
        /// carries one of four variants, and each as cast yields null for the others, so only the
        /// matching handler writes to TaxForCofins.
        /// </summary>
        private void TryLetCofins()
        {
            TNFeInfNFeDetImpostoCOFINS cofins = GetCofinsTag();
            TaxForCofins = new DocumentTaxAmount();
            if (cofins == null)
                return;
            ExecuteIfNotNull(cofins.Item as TNFeInfNFeDetImpostoCOFINSCOFINSAliq, GetCofinsByAliq);
            ExecuteIfNotNull(cofins.Item as TNFeInfNFeDetImpostoCOFINSCOFINSNT, GetCofinsByNT);
            ExecuteIfNotNull(cofins.Item as TNFeInfNFeDetImpostoCOFINSCOFINSOutr, GetCofinsByOutr);
            ExecuteIfNotNull(cofins.Item as TNFeInfNFeDetImpostoCOFINSCOFINSQtde, GetCofinsByQtde);
        }
        
        /// <summary>
        /// Same dispatch as COFINS, reading the PIS property and writing TaxForPis and CstForPis.
        /// </summary>
        private void TryLetPis()
        {
            TNFeInfNFeDetImpostoPIS pis = GetPisTag();
            TaxForPis = new DocumentTaxAmount();
            if (pis == null)
                return;
            ExecuteIfNotNull(pis.Item as TNFeInfNFeDetImpostoPISPISAliq, GetPisByAliq);
            ExecuteIfNotNull(pis.Item as TNFeInfNFeDetImpostoPISPISNT, GetPisByNT);
            ExecuteIfNotNull(pis.Item as TNFeInfNFeDetImpostoPISPISOutr, GetPisByOutr);
            ExecuteIfNotNull(pis.Item as TNFeInfNFeDetImpostoPISPISQtde, GetPisByQtde);
        }
        
        /// <summary>
        /// Only the NT and Trib variants are handled. If Item is neither, TaxForIpi stays empty and
        /// CstForIpi stays null.
        /// </summary>
        private void TryLetIpi()
        {
            TIpi ipi = GetIpiTag();
            TaxForIpi = new DocumentTaxAmount();
            if (ipi == null)
                return;
            ExecuteIfNotNull(ipi.Item as TIpiIPINT, GetIpiBy);
            ExecuteIfNotNull(ipi.Item as TIpiIPITrib, GetIpiByTrib);
        }

        /// <summary>
        /// All six ICMS amounts are reset before the null check, so callers can read them even when
        /// there is no ICMS tag. Each line tries one schema group. Item holds a single object, so
        /// in practice one handler runs and the rest see null.
        /// </summary>
        private void TryLetIcms()
        {
            TNFeInfNFeDetImpostoICMS icms = GetIcmsTag();
            TaxForIcms = new DocumentTaxAmount();
            TaxForIcmsSt = new DocumentTaxAmount();
            TaxForIcmsEfet = new DocumentTaxAmount();
            TaxForIcmsFcp = new DocumentTaxAmount();
            TaxForIcmsFcpSt = new DocumentTaxAmount();
            TaxForIcmsDeson = new DocumentTaxAmount();
            if (icms == null)
                return;
            ExecuteIfNotNull(icms.Item as TNFeInfNFeDetImpostoICMSICMS00, GetIcms00By);
            ExecuteIfNotNull(icms.Item as TNFeInfNFeDetImpostoICMSICMS10, SetIcms10By);
            ExecuteIfNotNull(icms.Item as TNFeInfNFeDetImpostoICMSICMS20, GetIcms20By);
            ExecuteIfNotNull(icms.Item as TNFeInfNFeDetImpostoICMSICMS30, GetIcms30By);
            ExecuteIfNotNull(icms.Item as TNFeInfNFeDetImpostoICMSICMS40, GetIcms40By);//deson
            ExecuteIfNotNull(icms.Item as TNFeInfNFeDetImpostoICMSICMS51, GetIcms51By);
            ExecuteIfNotNull(icms.Item as TNFeInfNFeDetImpostoICMSICMS60, GetIcms60By);
            ExecuteIfNotNull(icms.Item as TNFeInfNFeDetImpostoICMSICMS70, GetIcms70By);
            ExecuteIfNotNull(icms.Item as TNFeInfNFeDetImpostoICMSICMS90, GetIcms90By);
            ExecuteIfNotNull(icms.Item as TNFeInfNFeDetImpostoICMSICMSPart, GetIcmsPartby);
            ExecuteIfNotNull(icms.Item as TNFeInfNFeDetImpostoICMSICMSSN101, GetIcms101By);
            ExecuteIfNotNull(icms.Item as TNFeInfNFeDetImpostoICMSICMSSN102, GetIcms102By);
            ExecuteIfNotNull(icms.Item as TNFeInfNFeDetImpostoICMSICMSSN201, GetIcms201By);
            ExecuteIfNotNull(icms.Item as TNFeInfNFeDetImpostoICMSICMSSN202, GetIcms202By);
            ExecuteIfNotNull(icms.Item as TNFeInfNFeDetImpostoICMSICMSSN500, GetIcms500By);
            ExecuteIfNotNull(icms.Item as TNFeInfNFeDetImpostoICMSICMSSN900, GetIcms900By);
            ExecuteIfNotNull(icms.Item as TNFeInfNFeDetImpostoICMSICMSST, GetIcmsStBy);
        }

        /// <summary>
        /// Quantity-based variant: qBCProd goes into BaseSum and vAliqProd into TaxRate. For this
        /// variant BaseSum is therefore a quantity and TaxRate a value per unit, not a percentage.
        /// vCOFINS is copied as given and not recomputed from the two.
        /// </summary>
        private void GetCofinsByQtde(TNFeInfNFeDetImpostoCOFINSCOFINSQtde cofins)
        {
            SetCofinsCst(cofins.CST);
            TaxForCofins.BaseSum = cofins.qBCProd.ParseDecimalXml();
            TaxForCofins.TaxRate = cofins.vAliqProd.ParseDecimalXml();
            TaxForCofins.TaxSum = cofins.vCOFINS.ParseDecimalXml();
        }

        /// <summary>
        /// Only the total is taken. BaseSum and TaxRate keep the defaults of the fresh
        /// DocumentTaxAmount.
        /// </summary>
        private void GetCofinsByOutr(TNFeInfNFeDetImpostoCOFINSCOFINSOutr cofins)
        {
            SetCofinsCst(cofins.CST);
            TaxForCofins.TaxSum = cofins.vCOFINS.ParseDecimalXml();
        }

        /// <summary>
        /// Non-taxed variant: only the CST is recorded, and the amounts stay empty.
        /// </summary>
        private void GetCofinsByNT(TNFeInfNFeDetImpostoCOFINSCOFINSNT cofins)
        {
            SetCofinsCst(cofins.CST);
        }

        /// <summary>
        /// Percentage variant: vBC, pCOFINS and vCOFINS map straight to base, rate and amount.
        /// </summary>
        private void GetCofinsByAliq(TNFeInfNFeDetImpostoCOFINSCOFINSAliq cofins)
        {
            SetCofinsCst(cofins.CST);
            TaxForCofins.BaseSum = cofins.vBC.ParseDecimalXml();
            TaxForCofins.TaxRate = cofins.pCOFINS.ParseDecimalXml();
            TaxForCofins.TaxSum = cofins.vCOFINS.ParseDecimalXml();
        }

        /// <summary>
        /// Mirrors the COFINS quantity variant: a quantity goes in BaseSum and a per-unit value in
        /// TaxRate.
        /// </summary>
        private void GetPisByQtde(TNFeInfNFeDetImpostoPISPISQtde pis)
        {
            SetPisCst(pis.CST);
            TaxForPis.BaseSum = pis.qBCProd.ParseDecimalXml();
            TaxForPis.TaxRate = pis.vAliqProd.ParseDecimalXml();
            TaxForPis.TaxSum = pis.vPIS.ParseDecimalXml();
        }

        /// <summary>
        /// Only the PIS total and CST are taken; base and rate stay at their defaults.
        /// </summary>
        private void GetPisByOutr(TNFeInfNFeDetImpostoPISPISOutr pis)
        {
            SetPisCst(pis.CST);
            TaxForPis.TaxSum = pis.vPIS.ParseDecimalXml();
        }

        private void GetPisByNT(TNFeInfNFeDetImpostoPISPISNT pis)
        {
            SetPisCst(pis.CST);
        }

        /// <summary>
        /// Percentage variant for PIS, with the same field mapping as the COFINS one.
        /// </summary>
        private void GetPisByAliq(TNFeInfNFeDetImpostoPISPISAliq pis)
        {
            SetPisCst(pis.CST);
            TaxForPis.BaseSum = pis.vBC.ParseDecimalXml();
            TaxForPis.TaxRate = pis.pPIS.ParseDecimalXml();
            TaxForPis.TaxSum = pis.vPIS.ParseDecimalXml();
        }

        /// <summary>
        /// Taxed IPI: only CST and vIPI are read, so TaxForIpi gets a total but no base or rate.
        /// </summary>
        private void GetIpiByTrib(TIpiIPITrib ipi)
        {
            SetIpiCst(ipi.CST);
            TaxForIpi.TaxSum = ipi.vIPI.ParseDecimalXml();
        }

        /// <summary>
        /// IPI and ICMS share the Items array with other element types. OfType filters by type, and
        /// FirstOrDefault takes the first match or returns null when none is present.
        /// </summary>
        private TIpi GetIpiTag()
        {
            return _detImposto.Items.OfType<TIpi>().FirstOrDefault();
        }
        
        private TNFeInfNFeDetImpostoCOFINS GetCofinsTag()
        {
            return _detImposto.COFINS;
        }
        
        private TNFeInfNFeDetImpostoPIS GetPisTag()
        {
            return _detImposto.PIS;
        }

        private TNFeInfNFeDetImpostoICMS GetIcmsTag()
        {
            return _detImposto.Items.OfType<TNFeInfNFeDetImpostoICMS>().FirstOrDefault();
        }

        /// <summary>
        /// Generic guard used for every variant dispatch. The class constraint allows the null
        /// comparison and lets the as casts at the call sites feed it directly.
        /// </summary>
        private void ExecuteIfNotNull<TT>(TT detImpostoIcms, System.Action<TT> getIcmsBy) where TT : class
        {
            if (detImpostoIcms != null)
                getIcmsBy(detImpostoIcms);
        }

        private void GetIpiBy(TIpiIPINT ipi)
        {
            SetIpiCst(ipi.CST);
        }

        /// <summary>
        /// Plain ICMS: base, rate and amount go into TaxForIcms, and ST stays empty.
        /// </summary>
        private void GetIcms00By(TNFeInfNFeDetImpostoICMSICMS00 icms)
        {
            SetIcmsCst(icms.orig, icms.CST);
            TaxForIcms.BaseSum = icms.vBC.ParseDecimalXml();
            TaxForIcms.TaxRate = icms.pICMS.ParseDecimalXml();
            TaxForIcms.TaxSum = icms.vICMS.ParseDecimalXml();
        }

        /// <summary>
        /// Own ICMS plus ST. pMVAST and pRedBCST are optional, so they are parsed only when
        /// non-blank; otherwise U_Lucro and U_Reducao1 keep their defaults. The ST base, rate and
        /// amount are parsed unconditionally.
        /// </summary>
        private void SetIcms10By(TNFeInfNFeDetImpostoICMSICMS10 icms)
        {
            SetIcmsCst(icms.orig, icms.CST);
            TaxForIcms.BaseSum = icms.vBC.ParseDecimalXml();
            TaxForIcms.TaxRate = icms.pICMS.ParseDecimalXml();
            TaxForIcms.TaxSum = icms.vICMS.ParseDecimalXml();
            if (!string.IsNullOrWhiteSpace(icms.pMVAST))
            {
                TaxForIcmsSt.U_Lucro = icms.pMVAST.ParseDecimalXml();
            }

            if (!string.IsNullOrWhiteSpace(icms.pRedBCST))
            {
                TaxForIcmsSt.U_Reducao1 = icms.pRedBCST.ParseDecimalXml();
            }

            TaxForIcmsSt.BaseSum = icms.vBCST.ParseDecimalXml();
            TaxForIcmsSt.TaxRate = icms.pICMSST.ParseDecimalXml();
            TaxForIcmsSt.TaxSum = icms.vICMSST.ParseDecimalXml();
        }

        /// <summary>
        /// Reduced base: pRedBC is stored in U_Reducao1 of TaxForIcms and parsed without a blank
        /// check, unlike the SN900 handler.
        /// </summary>
        private void GetIcms20By(TNFeInfNFeDetImpostoICMSICMS20 icms)
        {
            SetIcmsCst(icms.orig, icms.CST);
            TaxForIcms.U_Reducao1 = icms.pRedBC.ParseDecimalXml();
            TaxForIcms.BaseSum = icms.vBC.ParseDecimalXml();
            TaxForIcms.TaxRate = icms.pICMS.ParseDecimalXml();
            TaxForIcms.TaxSum = icms.vICMS.ParseDecimalXml();
        }

        /// <summary>
        /// ST only: TaxForIcms receives nothing but the CST, and all values go into TaxForIcmsSt.
        /// </summary>
        private void GetIcms30By(TNFeInfNFeDetImpostoICMSICMS30 icmsSt)
        {
            SetIcmsCst(icmsSt.orig, icmsSt.CST);
            if (!string.IsNullOrWhiteSpace(icmsSt.pMVAST))
            {
                TaxForIcmsSt.U_Lucro = icmsSt.pMVAST.ParseDecimalXml();
            }

            if (!string.IsNullOrWhiteSpace(icmsSt.pRedBCST))
            {
                TaxForIcmsSt.U_Reducao1 = icmsSt.pRedBCST.ParseDecimalXml();
            }

            TaxForIcmsSt.BaseSum = icmsSt.vBCST.ParseDecimalXml();
            TaxForIcmsSt.TaxRate = icmsSt.pICMSST.ParseDecimalXml();
            TaxForIcmsSt.TaxSum = icmsSt.vICMSST.ParseDecimalXml();
        }

        /// <summary>
        /// Only the desonerated amount is read. TaxForIcms and TaxForIcmsSt stay empty apart from
        /// the CST.
        /// </summary>
        private void GetIcms40By(TNFeInfNFeDetImpostoICMSICMS40 icms)
        {
            SetIcmsCst(icms.orig, icms.CST);
            TaxForIcmsDeson.TaxSum = icms.vICMSDeson.ParseDecimalXml();
        }

        /// <summary>
        /// Same field mapping as the ICMS20 handler, including the unguarded pRedBC.
        /// </summary>
        private void GetIcms51By(TNFeInfNFeDetImpostoICMSICMS51 icms)
        {
            SetIcmsCst(icms.orig, icms.CST);
            TaxForIcms.U_Reducao1 = icms.pRedBC.ParseDecimalXml();
            TaxForIcms.BaseSum = icms.vBC.ParseDecimalXml();
            TaxForIcms.TaxRate = icms.pICMS.ParseDecimalXml();
            TaxForIcms.TaxSum = icms.vICMS.ParseDecimalXml();
        }

        /// <summary>
        /// ST charged earlier: vBCSTRet and vICMSSTRet fill the ST base and amount, while TaxRate
        /// is left untouched.
        /// </summary>
        private void GetIcms60By(TNFeInfNFeDetImpostoICMSICMS60 icms)
        {
            SetIcmsCst(icms.orig, icms.CST);
            TaxForIcmsSt.BaseSum = icms.vBCSTRet.ParseDecimalXml();
            TaxForIcmsSt.TaxSum = icms.vICMSSTRet.ParseDecimalXml();
        }

        /// <summary>
        /// Reduced own ICMS together with ST, combining the ICMS20 and ICMS10 mappings.
        /// </summary>
        private void GetIcms70By(TNFeInfNFeDetImpostoICMSICMS70 icms)
        {
            SetIcmsCst(icms.orig, icms.CST);
            TaxForIcms.BaseSum = icms.vBC.ParseDecimalXml();
            TaxForIcms.U_Reducao1 = icms.pRedBC.ParseDecimalXml();
            TaxForIcms.TaxRate = icms.pICMS.ParseDecimalXml();
            TaxForIcms.TaxSum = icms.vICMS.ParseDecimalXml();
            if (!string.IsNullOrWhiteSpace(icms.pMVAST))
            {
                TaxForIcmsSt.U_Lucro = icms.pMVAST.ParseDecimalXml();
            }

            if (!string.IsNullOrWhiteSpace(icms.pRedBCST))
            {
                TaxForIcmsSt.U_Reducao1 = icms.pRedBCST.ParseDecimalXml();
            }

            TaxForIcmsSt.BaseSum = icms.vBCST.ParseDecimalXml();
            TaxForIcmsSt.TaxRate = icms.pICMSST.ParseDecimalXml();
            TaxForIcmsSt.TaxSum = icms.vICMSST.ParseDecimalXml();
        }

        /// <summary>
        /// Same mapping as the ICMS10 handler.
        /// </summary>
        private void GetIcms90By(TNFeInfNFeDetImpostoICMSICMS90 icms)
        {
            SetIcmsCst(icms.orig, icms.CST);
            TaxForIcms.BaseSum = icms.vBC.ParseDecimalXml();
            TaxForIcms.TaxRate = icms.pICMS.ParseDecimalXml();
            TaxForIcms.TaxSum = icms.vICMS.ParseDecimalXml();
            if (!string.IsNullOrWhiteSpace(icms.pMVAST))
            {
                TaxForIcmsSt.U_Lucro = icms.pMVAST.ParseDecimalXml();
            }

            if (!string.IsNullOrWhiteSpace(icms.pRedBCST))
            {
                TaxForIcmsSt.U_Reducao1 = icms.pRedBCST.ParseDecimalXml();
            }

            TaxForIcmsSt.BaseSum = icms.vBCST.ParseDecimalXml();
            TaxForIcmsSt.TaxRate = icms.pICMSST.ParseDecimalXml();
            TaxForIcmsSt.TaxSum = icms.vICMSST.ParseDecimalXml();
        }

        /// <summary>
        /// Same mapping as the ICMS10 handler, applied to the partition group.
        /// </summary>
        private void GetIcmsPartby(TNFeInfNFeDetImpostoICMSICMSPart icms)
        {
            SetIcmsCst(icms.orig, icms.CST);
            TaxForIcms.BaseSum = icms.vBC.ParseDecimalXml();
            TaxForIcms.TaxRate = icms.pICMS.ParseDecimalXml();
            TaxForIcms.TaxSum = icms.vICMS.ParseDecimalXml();
            if (!string.IsNullOrWhiteSpace(icms.pMVAST))
            {
                TaxForIcmsSt.U_Lucro = icms.pMVAST.ParseDecimalXml();
            }

            if (!string.IsNullOrWhiteSpace(icms.pRedBCST))
            {
                TaxForIcmsSt.U_Reducao1 = icms.pRedBCST.ParseDecimalXml();
            }

            TaxForIcmsSt.BaseSum = icms.vBCST.ParseDecimalXml();
            TaxForIcmsSt.TaxRate = icms.pICMSST.ParseDecimalXml();
            TaxForIcmsSt.TaxSum = icms.vICMSST.ParseDecimalXml();
        }

        /// <summary>
        /// Simples Nacional credit: pCredSN is stored as TaxRate and vCredICMSSN as TaxSum of
        /// TaxForIcms, while BaseSum is not set. ConverTerCst then turns CSOSN 101 into origin.41.
        /// </summary>
        private void GetIcms101By(TNFeInfNFeDetImpostoICMSICMSSN101 icms)
        {
            SetIcmsCst(icms.orig, icms.CSOSN);
            TaxForIcms.TaxRate = icms.pCredSN.ParseDecimalXml();
            TaxForIcms.TaxSum = icms.vCredICMSSN.ParseDecimalXml();
        }

        /// <summary>
        /// Only the CSOSN is taken. ConverTerCst maps it to origin.41 when the code is 102 or 103,
        /// and to origin.00 when it is 300 or 400.
        /// </summary>
        private void GetIcms102By(TNFeInfNFeDetImpostoICMSICMSSN102 icms)
        {
            SetIcmsCst(icms.orig, icms.CSOSN);
        }

        /// <summary>
        /// ST values go into TaxForIcmsSt as in the other ST handlers, and the credit goes into
        /// TaxForIcms as in the 101 handler.
        /// </summary>
        private void GetIcms201By(TNFeInfNFeDetImpostoICMSICMSSN201 icmsSt)
        {
            SetIcmsCst(icmsSt.orig, icmsSt.CSOSN);
            if (!string.IsNullOrWhiteSpace(icmsSt.pMVAST))
            {
                TaxForIcmsSt.U_Lucro = icmsSt.pMVAST.ParseDecimalXml();
            }

            if (!string.IsNullOrWhiteSpace(icmsSt.pRedBCST))
            {
                TaxForIcmsSt.U_Reducao1 = icmsSt.pRedBCST.ParseDecimalXml();
            }
            TaxForIcmsSt.BaseSum = icmsSt.vBCST.ParseDecimalXml();
            TaxForIcmsSt.TaxRate = icmsSt.pICMSST.ParseDecimalXml();
            TaxForIcmsSt.TaxSum = icmsSt.vICMSST.ParseDecimalXml();
            TaxForIcms.TaxRate = icmsSt.pCredSN.ParseDecimalXml();
            TaxForIcms.TaxSum = icmsSt.vCredICMSSN.ParseDecimalXml();
        }

        /// <summary>
        /// ST only, with no credit fields, so TaxForIcms keeps just the CST.
        /// </summary>
        private void GetIcms202By(TNFeInfNFeDetImpostoICMSICMSSN202 icmsSt)
        {
            SetIcmsCst(icmsSt.orig, icmsSt.CSOSN);
            if (!string.IsNullOrWhiteSpace(icmsSt.pMVAST))
            {
                TaxForIcmsSt.U_Lucro = icmsSt.pMVAST.ParseDecimalXml();
            }

            if (!string.IsNullOrWhiteSpace(icmsSt.pRedBCST))
            {
                TaxForIcmsSt.U_Reducao1 = icmsSt.pRedBCST.ParseDecimalXml();
            }

            TaxForIcmsSt.BaseSum = icmsSt.vBCST.ParseDecimalXml();
            TaxForIcmsSt.TaxRate = icmsSt.pICMSST.ParseDecimalXml();
            TaxForIcmsSt.TaxSum = icmsSt.vICMSST.ParseDecimalXml();
        }

        /// <summary>
        /// Retained ST, handled like ICMS60. ConverTerCst accordingly maps CSOSN 500 to origin.60.
        /// </summary>
        private void GetIcms500By(TNFeInfNFeDetImpostoICMSICMSSN500 icmsSt)
        {
            SetIcmsCst(icmsSt.orig, icmsSt.CSOSN);
            TaxForIcmsSt.BaseSum = icmsSt.vBCSTRet.ParseDecimalXml();
            TaxForIcmsSt.TaxSum = icmsSt.vICMSSTRet.ParseDecimalXml();
        }

        /// <summary>
        /// Unlike the ICMS20 and ICMS51 handlers, pRedBC is guarded here, because this group may
        /// omit it.
        /// </summary>
        private void GetIcms900By(TNFeInfNFeDetImpostoICMSICMSSN900 icms)
        {
            SetIcmsCst(icms.orig, icms.CSOSN);
            TaxForIcms.BaseSum = icms.vBC.ParseDecimalXml();
            if (!string.IsNullOrWhiteSpace(icms.pRedBC))
            {
                TaxForIcms.U_Reducao1 = icms.pRedBC.ParseDecimalXml();
            }
            TaxForIcms.TaxRate = icms.pICMS.ParseDecimalXml();
            TaxForIcms.TaxSum = icms.vICMS.ParseDecimalXml();
            if (!string.IsNullOrWhiteSpace(icms.pMVAST))
            {
                TaxForIcmsSt.U_Lucro = icms.pMVAST.ParseDecimalXml();
            }

            if (!string.IsNullOrWhiteSpace(icms.pRedBCST))
            {
                TaxForIcmsSt.U_Reducao1 = icms.pRedBCST.ParseDecimalXml();
            }
            TaxForIcmsSt.BaseSum = icms.vBCST.ParseDecimalXml();
            TaxForIcmsSt.TaxRate = icms.pICMSST.ParseDecimalXml();
            TaxForIcmsSt.TaxSum = icms.vICMSST.ParseDecimalXml();
        }

        /// <summary>
        /// Only the CST is recorded; no amounts are read from this group.
        /// </summary>
        private void GetIcmsStBy(TNFeInfNFeDetImpostoICMSICMSST icms)
        {
            SetIcmsCst(icms.orig, icms.CST);
        }

        /// <summary>
        /// icmsCst is typed as object, so both CST and CSOSN enum values pass through. GetCst sets
        /// the default string first and ConverTerCst may overwrite it. Swapping the two calls would
        /// let the default replace the remapped code.
        /// </summary>
        private void SetIcmsCst(Torig torig, object icmsCst)
        {
            CstForIcms = GetCst(torig.ToString(), icmsCst.ToString());
            ConverTerCst(torig.ToString(), icmsCst.ToString());
        }

        /// <summary>
        /// Example: an origin printing as Item0 and a CSOSN printing as Item102. GetCst gives
        /// "0.102", here cstIcms becomes "102", and CstForIcms becomes "0.41". A regular CST such
        /// as Item10 matches no case and keeps "0.10" from GetCst.
        /// </summary>
        private void ConverTerCst(string origem, string cstIcms)
        {
            // Strips the Item prefix carried by the enum member names before comparing, so the
            // cases match bare numeric codes.
            cstIcms = cstIcms.Replace("Item", string.Empty);
            origem = origem.Replace("Item", string.Empty);

            switch (cstIcms)
            {
                case "500":
                    CstForIcms = origem + ".60";
                    break;
                case "900":
                    CstForIcms = origem + ".90";
                    break;
                case "101":
                case "102":
                case "103":
                    CstForIcms = origem + ".41";
                    break;
                case "201":
                case "202":
                case "203":
                case "300":
                case "400":
                    CstForIcms = origem + ".00";
                    break;
            }
        }

        /// <summary>
        /// The IPI, PIS and COFINS helpers take object so that any of their CST enum types can be
        /// passed. Unlike ICMS, the stored string has no origin prefix.
        /// </summary>
        private void SetIpiCst(object ipiCst)
        {
            CstForIpi = GetIpiCst(ipiCst.ToString());
        }
        
        private void SetPisCst(object pisCst)
        {
            CstForPis = GetPisCst(pisCst.ToString());
        }
        
        private void SetCofinsCst(object ipiCst)
        {
            CstForCofins = GetCofinsCst(ipiCst.ToString());
        }

        /// <summary>
        /// Removes Item from the enum name, so a value printing as Item01 yields "01".
        /// </summary>
        private string GetIpiCst(string cstSuffix)
        {
            return cstSuffix.Replace("Item", string.Empty) ?? "";
        }
        
        private string GetCofinsCst(string cstSuffix)
        {
            return cstSuffix.Replace("Item", string.Empty) ?? "";
        }
        
        private string GetPisCst(string cstSuffix)
        {
            return cstSuffix.Replace("Item", string.Empty) ?? "";
        }

        /// <summary>
        /// Joins origin and code with a dot after stripping Item from each, so names printing as
        /// Item2 and Item20 give "2.20".
        /// </summary>
        private string GetCst(string origin, string cstSuffix)
        {
            return origin.Replace("Item", string.Empty) + "." + cstSuffix.Replace("Item", string.Empty);
        }
    }
}
