/*
 * Reads the tax block of one invoice item (TNFeInfNFeDetImposto from the Xsd400 classes) and
 * spreads it into DocumentTaxAmount properties and code strings for the caller. The constructor
 * does all the work at once. It runs the ICMS, IPI, COFINS, PIS, IBS/CBS/IS and custom-reform
 * readers in that order, and afterwards the object is only read. Each reader first gives its
 * properties fresh DocumentTaxAmount instances and then returns early if its tag is absent, so
 * every TaxFor property is non-null after construction. Where a tag holds one of several variant
 * types, each candidate type is tried with an as-cast through ExecuteIfNotNull, and the matching
 * handler copies parsed XML strings into the shared amounts.
 */
using System.Linq;
using Obberel.DI.B1.Documents;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Extentions;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeEcf.Mapeamento;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400.Xsd400;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400
{
    public class Nfe400DetImpostoXml : IXmlDetImposto
    {
        /// <summary>
        /// The item's imposto element; every reader pulls its tag from here, and nothing outside
        /// the constructor's readers uses it.
        /// </summary>
        private readonly TNFeInfNFeDetImposto _detImposto;

        /// <summary>
        /// nfeProc must not be null, because the first reader dereferences it. The two IBSCBS
        /// readers write separate properties, so their relative order does not change the result.
        /// </summary>
        public Nfe400DetImpostoXml(TNFeInfNFeDetImposto nfeProc)
        {
            _detImposto = nfeProc;

            TryLetIcms();
            TryLetIpi();
            TryLetCofins();
            TryLetPis();

            TryLetReformaTributaria();
            TryLetImpostosDaReformaTributariaCustomizados();
        }

        /// <summary>
        /// ICMS amounts are split across six objects: normal, ST, Efet, FCP, FCP-ST and Deson.
        /// Which of them receive values depends on the ICMS variant found by TryLetIcms; the rest
        /// keep the defaults of a new DocumentTaxAmount.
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
        /// IBS UF, IBS Mun, CBS and IS amounts, filled by TryLetReformaTributaria; they stay empty
        /// when IBSCBS is absent.
        /// </summary>
        public DocumentTaxAmount TaxForIbsUf { get; private set; }
        public DocumentTaxAmount TaxForIbsMun { get; private set; }
        public DocumentTaxAmount TaxForCbs { get; private set; }
        public DocumentTaxAmount TaxForIs { get; private set; }

        /// <summary>
        /// Holds the gRed, gTribRegular and gDif values from IBSCBS, filled by
        /// TryLetImpostosDaReformaTributariaCustomizados; never null after construction.
        /// </summary>
        public ReformaTributariaDetImposto ImpostosDaReformaTributaria { get; private set; }

        public string CstForIs { get; set; }
        public string CstForIbsCbs { get; set; }
        public string ClassTribForIbsCbs { get; set; }
        public string ClassTribForIs { get; set; }

        /// <summary>
        /// Set by TryLetReformaTributaria. Cclasstrib and CST stay null without IBSCBS, and CSTReg
        /// and CclasstribReg also need a TCIBS item with gTribRegular.
        /// </summary>
        public string Cclasstrib { get; private set; }
        public string CSTReg { get; private set; }
        public string CST { get; private set; }
        public string CclasstribReg { get; private set; }

        /// <summary>
        /// Hold the codes built by SetIcmsCst, SetIpiCst, SetCofinsCst and SetPisCst; each stays
        /// null when its tag is missing or no handler matches the tag's Item.
        /// </summary>
        public string CstForIcms { get; set; }
        public string CstForIpi { get; set; }
        public string CstForCofins { get; set; }
        public string CstForPis { get; set; }

        private void TryLetImpostosDaReformaTributariaCustomizados()
        {
            // Created before any check so the property is never null, even when IBSCBS or its
            // TCIBS item is missing.
            ImpostosDaReformaTributaria = new ReformaTributariaDetImposto();

            var ibscbsTag = _detImposto.IBSCBS;
            if (ibscbsTag == null)
            {
                return;
            }

            // Item may hold a type other than TCIBS; in that case nothing below is read and every
            // value keeps its default.
            var tBsCbs = ibscbsTag.Item as TCIBS;
            if (tBsCbs == null)
            {
                return;
            }

            // Each effective rate is copied only when its gRed group exists and pAliqEfet is
            // non-blank, so absent groups leave the property at its default instead of passing
            // through ParseToString(2).
            if (tBsCbs.gCBS?.gRed != null && !string.IsNullOrWhiteSpace(tBsCbs.gCBS.gRed.pAliqEfet))
            {
                ImpostosDaReformaTributaria.PercentualAliquotaEfetivaCBS = tBsCbs.gCBS.gRed.pAliqEfet.ParseToString(2);
            }

            if (tBsCbs.gIBSUF?.gRed != null && !string.IsNullOrWhiteSpace(tBsCbs.gIBSUF.gRed.pAliqEfet))
            {
                ImpostosDaReformaTributaria.PercentualAliquotaEfetivaIBSUF = tBsCbs.gIBSUF.gRed.pAliqEfet.ParseToString(2);
            }

            if (tBsCbs.gIBSMun?.gRed != null && !string.IsNullOrWhiteSpace(tBsCbs.gIBSMun.gRed.pAliqEfet))
            {
                ImpostosDaReformaTributaria.PercentualAliquotaEfetivaIBSMun = tBsCbs.gIBSMun.gRed.pAliqEfet.ParseToString(2);
            }

            if (tBsCbs.gTribRegular != null)
            {
                // The CSTReg stored here comes from cClassTribReg through MaxLength(3). The
                // class-level CSTReg is different: TryLetReformaTributaria takes it from
                // gTribRegular.CSTReg.
                if (!string.IsNullOrEmpty(tBsCbs.gTribRegular.cClassTribReg))
                {
                    ImpostosDaReformaTributaria.CSTReg = tBsCbs.gTribRegular.cClassTribReg.MaxLength(3);
                    ImpostosDaReformaTributaria.CclassTribRegular = tBsCbs.gTribRegular.cClassTribReg;
                }

                // Unlike the gRed rates above, these gTribRegular fields go through
                // ParseToString(2) with no blank check, so whatever ParseToString does with null
                // or empty input applies here.
                ImpostosDaReformaTributaria.PercentualAliquotaEfetivaREGCBS =
                    tBsCbs.gTribRegular.pAliqEfetRegCBS.ParseToString(2);

                ImpostosDaReformaTributaria.PercentualAliquotaEfetivaREGIBSUF =
                    tBsCbs.gTribRegular.pAliqEfetRegIBSUF.ParseToString(2);

                ImpostosDaReformaTributaria.PercentualAliquotaEfetivaREGIBSMun =
                    tBsCbs.gTribRegular.pAliqEfetRegIBSMun.ParseToString(2);

                ImpostosDaReformaTributaria.TribRegularIBSUF = tBsCbs.gTribRegular.vTribRegIBSUF.ParseToString(2);
                ImpostosDaReformaTributaria.TribRegularIBSMun = tBsCbs.gTribRegular.vTribRegIBSMun.ParseToString(2);
                ImpostosDaReformaTributaria.TribRegularCBS = tBsCbs.gTribRegular.vTribRegCBS.ParseToString(2);
            }

            // gDif rates and values are stored as decimals via ParseDecimalXml rather than as
            // strings, and each is set only when non-blank. IBSUF, IBSMun and CBS below follow the
            // same pattern.
            if (tBsCbs.gIBSUF?.gDif != null)
            {
                if (!string.IsNullOrWhiteSpace(tBsCbs.gIBSUF.gDif.pDif))
                {
                    ImpostosDaReformaTributaria.ValorAliquotaFcpDifIBSUF = tBsCbs.gIBSUF.gDif.pDif.ParseDecimalXml();
                }

                if (!string.IsNullOrWhiteSpace(tBsCbs.gIBSUF.gDif.vDif))
                {
                    ImpostosDaReformaTributaria.ValorFcpDifIBSUF = tBsCbs.gIBSUF.gDif.vDif.ParseDecimalXml();
                }
            }

            var difIbsMun = tBsCbs.gIBSMun?.gDif;

            if (difIbsMun != null)
            {
                if (!string.IsNullOrWhiteSpace(difIbsMun.pDif))
                {
                    ImpostosDaReformaTributaria.ValorAliquotaFcpDifIBSMun = difIbsMun.pDif.ParseDecimalXml();
                }

                if (!string.IsNullOrWhiteSpace(difIbsMun.vDif))
                {
                    ImpostosDaReformaTributaria.ValorFcpDifIBSMun = difIbsMun.vDif.ParseDecimalXml();
                }
            }

            var difCbs = tBsCbs.gCBS?.gDif;

            if (difCbs != null)
            {
                if (!string.IsNullOrWhiteSpace(difCbs.pDif))
                {
                    ImpostosDaReformaTributaria.ValorAliquotaFcpDifCBS = difCbs.pDif.ParseDecimalXml();
                }

                if (!string.IsNullOrWhiteSpace(difCbs.vDif))
                {
                    ImpostosDaReformaTributaria.ValorFcpDifCBS = difCbs.vDif.ParseDecimalXml();
                }
            }
        }

        /// <summary>
        /// Fills the IBS UF, IBS Mun and CBS amounts and the class-level codes from IBSCBS, then
        /// the IS amount from the item's Items list.
        /// </summary>
        private void TryLetReformaTributaria()
        {
            TaxForIbsUf = new DocumentTaxAmount();
            TaxForIbsMun = new DocumentTaxAmount();
            TaxForCbs = new DocumentTaxAmount();
            TaxForIs = new DocumentTaxAmount();

            var ibscbsTag = _detImposto.IBSCBS;

            // Because of this early return, IS is read only when IBSCBS is present, even though
            // the IS tag sits outside it.
            if (ibscbsTag == null)
            {
                return;
            }

            // CST and Cclasstrib both come from cClassTrib: CST through MaxLength(3), Cclasstrib
            // as the full string.
            CST = ibscbsTag.cClassTrib.MaxLength(3);

            Cclasstrib = ibscbsTag.cClassTrib;

            var tBsCbs = ibscbsTag.Item as TCIBS;

            if (tBsCbs != null)
            {
                // One vBC is shared as BaseSum by IBSUF, IBSMun and CBS, while each group has its
                // own rate and value. pRedAliq goes to U_Reducao1 only when that group has gRed.
                var baseTotal = tBsCbs.vBC.ParseDecimalXml();

                if (tBsCbs.gIBSUF != null)
                {
                    TaxForIbsUf.BaseSum = baseTotal;
                    TaxForIbsUf.TaxRate = tBsCbs.gIBSUF.pIBSUF.ParseDecimalXml();
                    TaxForIbsUf.TaxSum = tBsCbs.gIBSUF.vIBSUF.ParseDecimalXml();
                    if (tBsCbs.gIBSUF.gRed != null)
                    {
                        TaxForIbsUf.U_Reducao1 = tBsCbs.gIBSUF.gRed.pRedAliq.ParseDecimalXml();
                    }
                }

                if (tBsCbs.gIBSMun != null)
                {
                    TaxForIbsMun.BaseSum = baseTotal;
                    TaxForIbsMun.TaxRate = tBsCbs.gIBSMun.pIBSMun.ParseDecimalXml();
                    TaxForIbsMun.TaxSum = tBsCbs.gIBSMun.vIBSMun.ParseDecimalXml();
                    if (tBsCbs.gIBSMun.gRed != null)
                    {
                        TaxForIbsMun.U_Reducao1 = tBsCbs.gIBSMun.gRed.pRedAliq.ParseDecimalXml();
                    }
                }

                if (tBsCbs.gCBS != null)
                {
                    TaxForCbs.BaseSum = baseTotal;
                    TaxForCbs.TaxRate = tBsCbs.gCBS.pCBS.ParseDecimalXml();
                    TaxForCbs.TaxSum = tBsCbs.gCBS.vCBS.ParseDecimalXml();
                    if (tBsCbs.gCBS.gRed != null)
                    {
                        TaxForCbs.U_Reducao1 = tBsCbs.gCBS.gRed.pRedAliq.ParseDecimalXml();
                    }
                }

                // CSTReg and CclasstribReg stay null unless the item carries gTribRegular.
                if (tBsCbs.gTribRegular != null)
                {
                    CSTReg = tBsCbs.gTribRegular.CSTReg;
                    CclasstribReg = tBsCbs.gTribRegular.cClassTribReg;
                }
            }

            // IS está no nível de detalhe (det/imposto/I*), não inside IBSCBS
            var tIs = _detImposto.Items.OfType<TIS1>().FirstOrDefault();
            // Only the first TIS1 in Items is used; vBCIS, pIS and vIS fill base, rate and sum.
            if (tIs != null)
            {
                TaxForIs.BaseSum = tIs.vBCIS.ParseDecimalXml();
                TaxForIs.TaxRate = tIs.pIS.ParseDecimalXml();
                TaxForIs.TaxSum = tIs.vIS.ParseDecimalXml();
            }
        }

        /// <summary>
        /// COFINS arrives as one of four variant types in Item; a failed as-cast gives null, so
        /// only the handler for the runtime type fills TaxForCofins. If Item matches none,
        /// TaxForCofins stays empty and CstForCofins stays null.
        /// </summary>
        private void TryLetCofins()
        {
            var cofins = GetCofinsTag();

            TaxForCofins = new DocumentTaxAmount();

            if (cofins == null)
            {
                return;
            }

            ExecuteIfNotNull(cofins.Item as TNFeInfNFeDetImpostoCOFINSCOFINSAliq, GetCofinsByAliq);
            ExecuteIfNotNull(cofins.Item as TNFeInfNFeDetImpostoCOFINSCOFINSNT, GetCofinsByNT);
            ExecuteIfNotNull(cofins.Item as TNFeInfNFeDetImpostoCOFINSCOFINSOutr, GetCofinsByOutr);
            ExecuteIfNotNull(cofins.Item as TNFeInfNFeDetImpostoCOFINSCOFINSQtde, GetCofinsByQtde);
        }

        /// <summary>
        /// Same scheme as TryLetCofins, writing to TaxForPis and CstForPis.
        /// </summary>
        private void TryLetPis()
        {
            var pis = GetPisTag();

            TaxForPis = new DocumentTaxAmount();

            if (pis == null)
            {
                return;
            }

            ExecuteIfNotNull(pis.Item as TNFeInfNFeDetImpostoPISPISAliq, GetPisByAliq);
            ExecuteIfNotNull(pis.Item as TNFeInfNFeDetImpostoPISPISNT, GetPisByNT);
            ExecuteIfNotNull(pis.Item as TNFeInfNFeDetImpostoPISPISOutr, GetPisByOutr);
            ExecuteIfNotNull(pis.Item as TNFeInfNFeDetImpostoPISPISQtde, GetPisByQtde);
        }

        /// <summary>
        /// IPI is found by type in Items, not through a named property. Only the IPINT and IPITrib
        /// variants are handled, and neither fills BaseSum or TaxRate.
        /// </summary>
        private void TryLetIpi()
        {
            var ipiTag = GetIpiTag();

            TaxForIpi = new DocumentTaxAmount();

            if (ipiTag == null)
            {
                return;
            }

            ExecuteIfNotNull(ipiTag.Item as TIpiIPINT, GetIpiBy);
            ExecuteIfNotNull(ipiTag.Item as TIpiIPITrib, GetIpiByTrib);
        }

        /// <summary>
        /// All six ICMS amounts are created up front, so the caller can read any of them whatever
        /// variant appears. Seventeen variant types are tried in turn; each failed as-cast is null
        /// and skipped, so the handler for Item's runtime type writes the amounts and sets
        /// CstForIcms.
        /// </summary>
        private void TryLetIcms()
        {
            var icmsTag = GetIcmsTag();

            TaxForIcms = new DocumentTaxAmount();
            TaxForIcmsSt = new DocumentTaxAmount();
            TaxForIcmsEfet = new DocumentTaxAmount();
            TaxForIcmsFcp = new DocumentTaxAmount();
            TaxForIcmsFcpSt = new DocumentTaxAmount();
            TaxForIcmsDeson = new DocumentTaxAmount();

            if (icmsTag == null)
            {
                return;
            }

            ExecuteIfNotNull(icmsTag.Item as TNFeInfNFeDetImpostoICMSICMS00, GetIcms00By);
            ExecuteIfNotNull(icmsTag.Item as TNFeInfNFeDetImpostoICMSICMS10, SetIcms10By);
            ExecuteIfNotNull(icmsTag.Item as TNFeInfNFeDetImpostoICMSICMS20, GetIcms20By);
            ExecuteIfNotNull(icmsTag.Item as TNFeInfNFeDetImpostoICMSICMS30, GetIcms30By);
            ExecuteIfNotNull(icmsTag.Item as TNFeInfNFeDetImpostoICMSICMS40, GetIcms40By);
            ExecuteIfNotNull(icmsTag.Item as TNFeInfNFeDetImpostoICMSICMS51, GetIcms51By);
            ExecuteIfNotNull(icmsTag.Item as TNFeInfNFeDetImpostoICMSICMS60, GetIcms60By);
            ExecuteIfNotNull(icmsTag.Item as TNFeInfNFeDetImpostoICMSICMS70, GetIcms70By);
            ExecuteIfNotNull(icmsTag.Item as TNFeInfNFeDetImpostoICMSICMS90, GetIcms90By);
            ExecuteIfNotNull(icmsTag.Item as TNFeInfNFeDetImpostoICMSICMSPart, GetIcmsPartby);
            ExecuteIfNotNull(icmsTag.Item as TNFeInfNFeDetImpostoICMSICMSSN101, GetIcms101By);
            ExecuteIfNotNull(icmsTag.Item as TNFeInfNFeDetImpostoICMSICMSSN102, GetIcms102By);
            ExecuteIfNotNull(icmsTag.Item as TNFeInfNFeDetImpostoICMSICMSSN201, GetIcms201By);
            ExecuteIfNotNull(icmsTag.Item as TNFeInfNFeDetImpostoICMSICMSSN202, GetIcms202By);
            ExecuteIfNotNull(icmsTag.Item as TNFeInfNFeDetImpostoICMSICMSSN500, GetIcms500By);
            ExecuteIfNotNull(icmsTag.Item as TNFeInfNFeDetImpostoICMSICMSSN900, GetIcms900By);
            ExecuteIfNotNull(icmsTag.Item as TNFeInfNFeDetImpostoICMSICMSST, GetIcmsStBy);
        }

        /// <summary>
        /// BaseSum takes qBCProd and TaxRate takes vAliqProd instead of vBC and pCOFINS, so in this
        /// variant those two properties carry different fields than in GetCofinsByAliq.
        /// </summary>
        private void GetCofinsByQtde(TNFeInfNFeDetImpostoCOFINSCOFINSQtde cofins)
        {
            SetCofinsCst(cofins.CST);
            TaxForCofins.BaseSum = cofins.qBCProd.ParseDecimalXml();
            TaxForCofins.TaxRate = cofins.vAliqProd.ParseDecimalXml();
            TaxForCofins.TaxSum = cofins.vCOFINS.ParseDecimalXml();
        }

        /// <summary>
        /// Base, rate and value are copied straight across from vBC, pCOFINS and vCOFINS.
        /// </summary>
        private void GetCofinsByAliq(TNFeInfNFeDetImpostoCOFINSCOFINSAliq cofins)
        {
            SetCofinsCst(cofins.CST);
            TaxForCofins.BaseSum = cofins.vBC.ParseDecimalXml();
            TaxForCofins.TaxRate = cofins.pCOFINS.ParseDecimalXml();
            TaxForCofins.TaxSum = cofins.vCOFINS.ParseDecimalXml();
        }

        /// <summary>
        /// Only the CST is recorded; TaxForCofins keeps its defaults.
        /// </summary>
        private void GetCofinsByNT(TNFeInfNFeDetImpostoCOFINSCOFINSNT cofins)
        {
            SetCofinsCst(cofins.CST);
        }

        /// <summary>
        /// Only vCOFINS is taken, so BaseSum and TaxRate stay at their defaults for this variant.
        /// </summary>
        private void GetCofinsByOutr(TNFeInfNFeDetImpostoCOFINSCOFINSOutr cofins)
        {
            SetCofinsCst(cofins.CST);
            TaxForCofins.TaxSum = cofins.vCOFINS.ParseDecimalXml();
        }

        /// <summary>
        /// Mirrors GetCofinsByAliq with vBC, pPIS and vPIS.
        /// </summary>
        private void GetPisByAliq(TNFeInfNFeDetImpostoPISPISAliq pis)
        {
            SetPisCst(pis.CST);
            TaxForPis.BaseSum = pis.vBC.ParseDecimalXml();
            TaxForPis.TaxRate = pis.pPIS.ParseDecimalXml();
            TaxForPis.TaxSum = pis.vPIS.ParseDecimalXml();
        }

        /// <summary>
        /// CST only, as in GetCofinsByNT.
        /// </summary>
        private void GetPisByNT(TNFeInfNFeDetImpostoPISPISNT pis)
        {
            SetPisCst(pis.CST);
        }

        /// <summary>
        /// As in GetCofinsByOutr, only the value vPIS is kept.
        /// </summary>
        private void GetPisByOutr(TNFeInfNFeDetImpostoPISPISOutr pis)
        {
            SetPisCst(pis.CST);
            TaxForPis.TaxSum = pis.vPIS.ParseDecimalXml();
        }

        /// <summary>
        /// qBCProd and vAliqProd fill BaseSum and TaxRate, mirroring GetCofinsByQtde.
        /// </summary>
        private void GetPisByQtde(TNFeInfNFeDetImpostoPISPISQtde pis)
        {
            SetPisCst(pis.CST);
            TaxForPis.BaseSum = pis.qBCProd.ParseDecimalXml();
            TaxForPis.TaxRate = pis.vAliqProd.ParseDecimalXml();
            TaxForPis.TaxSum = pis.vPIS.ParseDecimalXml();
        }

        /// <summary>
        /// COFINS and PIS are direct properties of the imposto element, whereas ICMS and IPI are
        /// searched by type in Items.
        /// </summary>
        private TNFeInfNFeDetImpostoCOFINS GetCofinsTag()
        {
            var cofins = _detImposto.COFINS;
            return cofins;
        }

        private TNFeInfNFeDetImpostoPIS GetPisTag()
        {
            var pis = _detImposto.PIS;
            return pis;
        }

        /// <summary>
        /// Only the CST and vIPI are kept; TaxForIpi's BaseSum and TaxRate stay at their defaults.
        /// </summary>
        private void GetIpiByTrib(TIpiIPITrib ipi)
        {
            SetIpiCst(ipi.CST);
            TaxForIpi.TaxSum = ipi.vIPI.ParseDecimalXml();
        }

        /// <summary>
        /// Returns the first TIpi in Items, or null when there is none; any later match is ignored.
        /// </summary>
        private TIpi GetIpiTag()
        {
            var ipi = _detImposto.Items.OfType<TIpi>().FirstOrDefault();
            return ipi;
        }

        /// <summary>
        /// Returns the first ICMS element in Items, or null when there is none; any later match is
        /// ignored.
        /// </summary>
        private TNFeInfNFeDetImpostoICMS GetIcmsTag()
        {
            var icmsTag = _detImposto.Items.OfType<TNFeInfNFeDetImpostoICMS>().FirstOrDefault();
            return icmsTag;
        }

        /// <summary>
        /// Runs the handler only for a non-null argument, so each variant type needs one as-cast
        /// line instead of an if block. It serves every tax, despite its ICMS-flavoured parameter
        /// names.
        /// </summary>
        private void ExecuteIfNotNull<TT>(TT detImpostoIcms, System.Action<TT> getIcmsBy) where TT : class
        {
            if (detImpostoIcms != null)
            {
                getIcmsBy(detImpostoIcms);
            }
        }

        /// <summary>
        /// IPINT variant: only the CST is set.
        /// </summary>
        private void GetIpiBy(TIpiIPINT ipi)
        {
            SetIpiCst(ipi.CST);
        }

        /// <summary>
        /// Normal ICMS base, rate and value, plus FCP rate and value; TaxForIcmsFcp gets no BaseSum
        /// here.
        /// </summary>
        private void GetIcms00By(TNFeInfNFeDetImpostoICMSICMS00 icms)
        {
            SetIcmsCst(icms.orig, icms.CST);
            TaxForIcms.BaseSum = icms.vBC.ParseDecimalXml();
            TaxForIcms.TaxRate = icms.pICMS.ParseDecimalXml();
            TaxForIcms.TaxSum = icms.vICMS.ParseDecimalXml();

            TaxForIcmsFcp.TaxRate = icms.pFCP.ParseDecimalXml();
            TaxForIcmsFcp.TaxSum = icms.vFCP.ParseDecimalXml();
        }

        /// <summary>
        /// Fills normal ICMS, ICMS-ST and FCP. pMVAST and pRedBCST are set into U_Lucro and
        /// U_Reducao1 only when non-blank, while the other fields are parsed unconditionally.
        /// FCP-ST is not read for this variant.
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

            TaxForIcmsFcp.TaxRate = icms.pFCP.ParseDecimalXml();
            TaxForIcmsFcp.TaxSum = icms.vFCP.ParseDecimalXml();
        }

        /// <summary>
        /// Like GetIcms00By, plus pRedBC into TaxForIcms.U_Reducao1.
        /// </summary>
        private void GetIcms20By(TNFeInfNFeDetImpostoICMSICMS20 icms)
        {
            SetIcmsCst(icms.orig, icms.CST);
            TaxForIcms.U_Reducao1 = icms.pRedBC.ParseDecimalXml();
            TaxForIcms.BaseSum = icms.vBC.ParseDecimalXml();
            TaxForIcms.TaxRate = icms.pICMS.ParseDecimalXml();
            TaxForIcms.TaxSum = icms.vICMS.ParseDecimalXml();

            TaxForIcmsFcp.TaxRate = icms.pFCP.ParseDecimalXml();
            TaxForIcmsFcp.TaxSum = icms.vFCP.ParseDecimalXml();
        }

        /// <summary>
        /// Only the ST amounts and FCP-ST are filled; TaxForIcms stays empty for this variant.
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

            TaxForIcmsFcpSt.TaxRate = icmsSt.pFCPST.ParseDecimalXml();
            TaxForIcmsFcpSt.TaxSum = icmsSt.vFCPST.ParseDecimalXml();
        }

        /// <summary>
        /// Only vICMSDeson is read, into TaxForIcmsDeson.TaxSum; every other ICMS amount stays at
        /// its defaults.
        /// </summary>
        private void GetIcms40By(TNFeInfNFeDetImpostoICMSICMS40 icms)
        {
            SetIcmsCst(icms.orig, icms.CST);
            TaxForIcmsDeson.TaxSum = icms.vICMSDeson.ParseDecimalXml();
        }

        /// <summary>
        /// Same fields and targets as GetIcms20By.
        /// </summary>
        private void GetIcms51By(TNFeInfNFeDetImpostoICMSICMS51 icms)
        {
            SetIcmsCst(icms.orig, icms.CST);
            TaxForIcms.U_Reducao1 = icms.pRedBC.ParseDecimalXml();
            TaxForIcms.BaseSum = icms.vBC.ParseDecimalXml();
            TaxForIcms.TaxRate = icms.pICMS.ParseDecimalXml();
            TaxForIcms.TaxSum = icms.vICMS.ParseDecimalXml();

            TaxForIcmsFcp.TaxRate = icms.pFCP.ParseDecimalXml();
            TaxForIcmsFcp.TaxSum = icms.vFCP.ParseDecimalXml();
        }

        /// <summary>
        /// vBCSTRet and vICMSSTRet go into TaxForIcmsSt's base and sum, leaving its TaxRate unset.
        /// The Efet group fills TaxForIcmsEfet, including pRedBCEfet as U_Reducao1.
        /// </summary>
        private void GetIcms60By(TNFeInfNFeDetImpostoICMSICMS60 icms)
        {
            SetIcmsCst(icms.orig, icms.CST);

            TaxForIcmsSt.BaseSum = icms.vBCSTRet.ParseDecimalXml();
            TaxForIcmsSt.TaxSum = icms.vICMSSTRet.ParseDecimalXml();
            TaxForIcmsEfet.BaseSum = icms.vBCEfet.ParseDecimalXml();
            TaxForIcmsEfet.U_Reducao1 = icms.pRedBCEfet.ParseDecimalXml();
            TaxForIcmsEfet.TaxRate = icms.pICMSEfet.ParseDecimalXml();
            TaxForIcmsEfet.TaxSum = icms.vICMSEfet.ParseDecimalXml();
        }

        /// <summary>
        /// Normal ICMS with pRedBC, plus the ST block and FCP-ST as in GetIcms30By; the plain FCP
        /// fields are not read.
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

            TaxForIcmsFcpSt.TaxRate = icms.pFCPST.ParseDecimalXml();
            TaxForIcmsFcpSt.TaxSum = icms.vFCPST.ParseDecimalXml();
        }

        /// <summary>
        /// Normal ICMS, ST and FCP, like SetIcms10By; no pRedBC and no FCP-ST are read.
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

            TaxForIcmsFcp.TaxRate = icms.pFCP.ParseDecimalXml();
            TaxForIcmsFcp.TaxSum = icms.vFCP.ParseDecimalXml();
        }

        /// <summary>
        /// Normal ICMS and ST as in GetIcms90By, with no FCP of either kind.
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
        /// pCredSN and vCredICMSSN are stored as TaxForIcms's TaxRate and TaxSum, so for this
        /// variant TaxForIcms carries those fields and its BaseSum stays at default. CSOSN is
        /// passed where other handlers pass CST.
        /// </summary>
        private void GetIcms101By(TNFeInfNFeDetImpostoICMSICMSSN101 icms)
        {
            SetIcmsCst(icms.orig, icms.CSOSN);

            TaxForIcms.TaxRate = icms.pCredSN.ParseDecimalXml();
            TaxForIcms.TaxSum = icms.vCredICMSSN.ParseDecimalXml();
        }

        /// <summary>
        /// CST only; through ConverTerCst, a CSOSN printing as Item102 ends as origin plus ".41".
        /// </summary>
        private void GetIcms102By(TNFeInfNFeDetImpostoICMSICMSSN102 icms)
        {
            SetIcmsCst(icms.orig, icms.CSOSN);
        }

        /// <summary>
        /// ST block plus pCredSN and vCredICMSSN into TaxForIcms as in GetIcms101By; FCP-ST is not
        /// read here, unlike GetIcms202By.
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
        /// ST block and FCP-ST, without the credit fields.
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

            TaxForIcmsFcpSt.TaxRate = icmsSt.pFCPST.ParseDecimalXml();
            TaxForIcmsFcpSt.TaxSum = icmsSt.vFCPST.ParseDecimalXml();
        }

        /// <summary>
        /// Same targets as GetIcms60By, plus FCP-ST from pFCPSTRet and vFCPSTRet.
        /// </summary>
        private void GetIcms500By(TNFeInfNFeDetImpostoICMSICMSSN500 icmsSt)
        {
            SetIcmsCst(icmsSt.orig, icmsSt.CSOSN);
            TaxForIcmsSt.BaseSum = icmsSt.vBCSTRet.ParseDecimalXml();
            TaxForIcmsSt.TaxSum = icmsSt.vICMSSTRet.ParseDecimalXml();
            TaxForIcmsEfet.BaseSum = icmsSt.vBCEfet.ParseDecimalXml();
            TaxForIcmsEfet.U_Reducao1 = icmsSt.pRedBCEfet.ParseDecimalXml();
            TaxForIcmsEfet.TaxRate = icmsSt.pICMSEfet.ParseDecimalXml();
            TaxForIcmsEfet.TaxSum = icmsSt.vICMSEfet.ParseDecimalXml();

            TaxForIcmsFcpSt.TaxRate = icmsSt.pFCPSTRet.ParseDecimalXml();
            TaxForIcmsFcpSt.TaxSum = icmsSt.vFCPSTRet.ParseDecimalXml();
        }

        /// <summary>
        /// Normal ICMS, ST and FCP-ST. Unlike GetIcms20By, pRedBC is applied only when non-blank.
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

            TaxForIcmsFcpSt.TaxRate = icms.pFCPST.ParseDecimalXml();
            TaxForIcmsFcpSt.TaxSum = icms.vFCPST.ParseDecimalXml();
        }

        /// <summary>
        /// The CST value's ToString text has "Item" removed, so a value printing as Item01 yields
        /// "01"; no origin is prefixed, unlike ICMS.
        /// </summary>
        private void SetPisCst(object pisCst)
        {
            CstForPis = GetPisCst(pisCst.ToString());
        }

        private string GetPisCst(string cstSuffix)
        {
            return cstSuffix.Replace("Item", string.Empty);
        }

        /// <summary>
        /// Same stripping as SetPisCst, writing CstForCofins.
        /// </summary>
        private void SetCofinsCst(object ipiCst)
        {
            CstForCofins = GetCofinsCst(ipiCst.ToString());
        }

        private string GetCofinsCst(string cstSuffix)
        {
            return cstSuffix.Replace("Item", string.Empty);
        }

        /// <summary>
        /// ICMSST variant: only CstForIcms is set; no amounts are read.
        /// </summary>
        private void GetIcmsStBy(TNFeInfNFeDetImpostoICMSICMSST icms)
        {
            SetIcmsCst(icms.orig, icms.CST);
        }

        /// <summary>
        /// Takes object because CST and CSOSN come from different types. GetCst must run before
        /// ConverTerCst: the first builds origin.code for every code, and the second overwrites it
        /// only for the codes it lists.
        /// </summary>
        private void SetIcmsCst(Torig torig, object icmsCst)
        {
            CstForIcms = GetCst(torig.ToString(), icmsCst.ToString());

            ConverTerCst(torig.ToString(), icmsCst.ToString());
        }

        /// <summary>
        /// Maps listed codes to another code with the same origin; any code not listed leaves
        /// CstForIcms as GetCst built it. For example, origin Item0 and code Item102 first give
        /// "0.102" in GetCst, then "0.41" here.
        /// </summary>
        private void ConverTerCst(string origem, string cstIcms)
        {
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
        /// IPI code without origin, with "Item" stripped like the PIS and COFINS codes.
        /// </summary>
        private void SetIpiCst(object ipiCst)
        {
            CstForIpi = GetIpiCst(ipiCst.ToString());
        }

        private string GetIpiCst(string cstSuffix)
        {
            return cstSuffix.Replace("Item", string.Empty);
        }

        /// <summary>
        /// Joins origin and code with a dot after stripping "Item" from each; for example, Item2
        /// and Item20 give "2.20".
        /// </summary>
        private string GetCst(string origin, string cstSuffix)
        {
            return origin.Replace("Item", string.Empty) + "." + cstSuffix.Replace("Item", string.Empty);
        }
    }
}
