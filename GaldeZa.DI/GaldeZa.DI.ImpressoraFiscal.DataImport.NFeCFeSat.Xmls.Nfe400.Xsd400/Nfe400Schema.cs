/*
 * Classes do leiaute da NF-e 4.00 (esquema público nfe_v4.00.xsd e grupos IBS/CBS/IS da reforma
 * tributária), na forma mais simples com atributos do XmlSerializer e só com os membros que a
 * importação de XML lê. Os valores ficam como o XML os escreve (texto); ParseDecimalXml os converte.
 */
using System.Xml.Serialization;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400.Xsd400
{
    /// <summary>
    /// Maps the NF-e 4.00 XML, including the IBS, CBS and IS groups, onto plain classes that
    /// XmlSerializer fills, keeping every value as the text the XML carries. Each class is a node
    /// in the tree infNFe → det → prod/imposto → tax group. Where the layout lets one of several
    /// groups appear, a property typed object carries one XmlElement attribute per allowed element,
    /// and the element's name picks the concrete class. The 3.10 classes in Xsd310 reuse
    /// TNFeInfNFeDetImposto, TNFeInfNFeDetProdDI and TNFeInfNFeDetProdDIAdi from here, so changing
    /// these types changes how both layouts are read.
    /// </summary>
    public static class Xsd400
    {
        /// <summary>
        /// Every XmlType in this file uses this namespace. XmlSerializer matches an element by
        /// namespace and local name together, so an element in any other namespace is treated as
        /// unknown and its property stays null. The value is the same string as Xsd310.Namespace,
        /// so one namespace serves both layouts.
        /// </summary>
        public const string Namespace = "http://www.portalfiscal.inf.br/nfe";
    }

    /// <summary>Item da NF-e (det).</summary>
    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDet
    {
        /// <summary>
        /// Null when the det element has no prod child, because XmlSerializer leaves properties of
        /// absent elements at their default.
        /// </summary>
        public TNFeInfNFeDetProd prod { get; set; }
        /// <summary>
        /// Xsd310.TNFeInfNFeDet uses this same type for its imposto, so the item taxes of 3.10 and
        /// 4.00 go through one set of classes.
        /// </summary>
        public TNFeInfNFeDetImposto imposto { get; set; }
        public string infAdProd { get; set; }
        /// <summary>
        /// Read from the nItem attribute of det, not from a child element, and kept as text, e.g.
        /// "1".
        /// </summary>
        [XmlAttribute]
        public string nItem { get; set; }
    }

    /// <summary>Produto do item.</summary>
    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetProd
    {
        public string cProd { get; set; }
        public string cEAN { get; set; }
        public string xProd { get; set; }
        public string NCM { get; set; }
        /// <summary>
        /// Follows the XmlSerializer rule for optional value types: when the element is absent,
        /// indEscala keeps its default S (value 0) and indEscalaSpecified stays false. Read the
        /// flag before trusting this value.
        /// </summary>
        public TNFeInfNFeDetProdIndEscala indEscala { get; set; }
        /// <summary>
        /// XmlIgnore keeps the flag out of the XML itself. The serializer sets it to true only when
        /// an indEscala element was read.
        /// </summary>
        [XmlIgnore]
        public bool indEscalaSpecified { get; set; }
        public string CNPJFab { get; set; }
        public string cBenef { get; set; }
        public string CFOP { get; set; }
        public string uCom { get; set; }
        public string qCom { get; set; }
        public string vUnCom { get; set; }
        public string vProd { get; set; }
        public string uTrib { get; set; }
        public string qTrib { get; set; }
        public string vFrete { get; set; }
        public string vSeg { get; set; }
        public string vDesc { get; set; }
        public string vOutro { get; set; }
        /// <summary>
        /// No wrapper element: each repeated &lt;DI&gt; sibling becomes one array entry in document
        /// order. The array is null, not empty, when the item has no DI.
        /// </summary>
        [XmlElement("DI")]
        public TNFeInfNFeDetProdDI[] DI { get; set; }
        public string xPed { get; set; }
        /// <summary>
        /// Repeated &lt;rastro&gt; siblings become entries in the same way, and the array is null
        /// when there are none. The 3.10 product class has no such property.
        /// </summary>
        [XmlElement("rastro")]
        public TNFeInfNFeDetProdRastro[] rastro { get; set; }
        /// <summary>
        /// Only &lt;med&gt; elements are mapped into this array, each as a TNFeInfNFeDetProdMed, so
        /// an entry has to be cast to that type before use. The array is null when the item is not
        /// a medicine.
        /// </summary>
        [XmlElement("med", typeof(TNFeInfNFeDetProdMed))]
        public object[] Items { get; set; }
    }

    /// <summary>Declaração de importação.</summary>
    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetProdDI
    {
        public string nDI { get; set; }
        public string dDI { get; set; }
        public string xLocDesemb { get; set; }
        /// <summary>
        /// Enum-typed, so the text must equal one of the TUfEmi names. Any other text makes
        /// deserialization throw InvalidOperationException. With no Specified flag, a missing
        /// UFDesemb leaves AC, the first member.
        /// </summary>
        public TUfEmi UFDesemb { get; set; }
        public string dDesemb { get; set; }
        public string cExportador { get; set; }
        /// <summary>
        /// Each &lt;adi&gt; under the DI becomes one entry. Nfe310AdiXml wraps the same
        /// TNFeInfNFeDetProdDIAdi type, so a change here reaches both layouts.
        /// </summary>
        [XmlElement("adi")]
        public TNFeInfNFeDetProdDIAdi[] adi { get; set; }
    }

    /// <summary>Adição da DI.</summary>
    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetProdDIAdi
    {
        /// <summary>
        /// Kept as text, e.g. "001"; nSeqAdic below is the item's sequence within that addition.
        /// </summary>
        public string nAdicao { get; set; }
        public string nSeqAdic { get; set; }
        public string cFabricante { get; set; }
        public string vDescDI { get; set; }
    }

    /// <summary>Rastreabilidade do produto.</summary>
    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetProdRastro
    {
        public string nLote { get; set; }
        public string qLote { get; set; }
        public string dFab { get; set; }
        public string dVal { get; set; }
        public string cAgreg { get; set; }
    }

    /// <summary>Medicamento.</summary>
    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetProdMed
    {
        public string cProdANVISA { get; set; }
        public string vPMC { get; set; }
    }

    /// <summary>Impostos do item.</summary>
    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImposto
    {
        /// <summary>
        /// ICMS, IPI and IS share one array because the layout can place them side by side. The
        /// element name picks the class, e.g. &lt;IPI&gt; → TIpi, and entries keep document order.
        /// A group is found by its runtime type, and the array is null when none of the three is
        /// present.
        /// </summary>
        [XmlElement("ICMS", typeof(TNFeInfNFeDetImpostoICMS))]
        [XmlElement("IPI", typeof(TIpi))]
        [XmlElement("IS", typeof(TIS1))]
        public object[] Items { get; set; }
        /// <summary>
        /// PIS and COFINS are single elements outside Items, and each holds its own choice of group
        /// in Item.
        /// </summary>
        public TNFeInfNFeDetImpostoPIS PIS { get; set; }
        public TNFeInfNFeDetImpostoCOFINS COFINS { get; set; }
        /// <summary>
        /// Null unless the item carries the IBSCBS group.
        /// </summary>
        public TTribNFe IBSCBS { get; set; }
    }

    /// <summary>ICMS do item: um grupo por CST ou CSOSN.</summary>
    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoICMS
    {
        /// <summary>
        /// Holds exactly one CST or CSOSN group, chosen by element name, e.g. &lt;ICMS00&gt; →
        /// TNFeInfNFeDetImpostoICMSICMS00. An ICMS group whose name is not listed here is skipped
        /// as an unknown element, and Item is then null, so readers must handle null as well as
        /// every listed type.
        /// </summary>
        [XmlElement("ICMS00", typeof(TNFeInfNFeDetImpostoICMSICMS00))]
        [XmlElement("ICMS10", typeof(TNFeInfNFeDetImpostoICMSICMS10))]
        [XmlElement("ICMS20", typeof(TNFeInfNFeDetImpostoICMSICMS20))]
        [XmlElement("ICMS30", typeof(TNFeInfNFeDetImpostoICMSICMS30))]
        [XmlElement("ICMS40", typeof(TNFeInfNFeDetImpostoICMSICMS40))]
        [XmlElement("ICMS51", typeof(TNFeInfNFeDetImpostoICMSICMS51))]
        [XmlElement("ICMS60", typeof(TNFeInfNFeDetImpostoICMSICMS60))]
        [XmlElement("ICMS70", typeof(TNFeInfNFeDetImpostoICMSICMS70))]
        [XmlElement("ICMS90", typeof(TNFeInfNFeDetImpostoICMSICMS90))]
        [XmlElement("ICMSPart", typeof(TNFeInfNFeDetImpostoICMSICMSPart))]
        [XmlElement("ICMSSN101", typeof(TNFeInfNFeDetImpostoICMSICMSSN101))]
        [XmlElement("ICMSSN102", typeof(TNFeInfNFeDetImpostoICMSICMSSN102))]
        [XmlElement("ICMSSN201", typeof(TNFeInfNFeDetImpostoICMSICMSSN201))]
        [XmlElement("ICMSSN202", typeof(TNFeInfNFeDetImpostoICMSICMSSN202))]
        [XmlElement("ICMSSN500", typeof(TNFeInfNFeDetImpostoICMSICMSSN500))]
        [XmlElement("ICMSSN900", typeof(TNFeInfNFeDetImpostoICMSICMSSN900))]
        [XmlElement("ICMSST", typeof(TNFeInfNFeDetImpostoICMSICMSST))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoICMSICMS00
    {
        /// <summary>
        /// Enum-typed origin: the text "0" through "8" becomes Item0 through Item8, and any other
        /// text throws during deserialization.
        /// </summary>
        public Torig orig { get; set; }
        /// <summary>
        /// Text as written, e.g. "00"; the group class already implies the CST, and this field
        /// repeats it.
        /// </summary>
        public string CST { get; set; }
        public string vBC { get; set; }
        public string pICMS { get; set; }
        public string vICMS { get; set; }
        /// <summary>
        /// The FCP pair is optional in the group and stays null when the XML omits it.
        /// </summary>
        public string pFCP { get; set; }
        public string vFCP { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoICMSICMS10
    {
        public Torig orig { get; set; }
        public string CST { get; set; }
        public string vBC { get; set; }
        public string pICMS { get; set; }
        public string vICMS { get; set; }
        /// <summary>
        /// ICMS10 carries the own operation (vBC, pICMS, vICMS) and the substitution part (the ST
        /// fields) together in one group.
        /// </summary>
        public string pMVAST { get; set; }
        public string pRedBCST { get; set; }
        public string vBCST { get; set; }
        public string pICMSST { get; set; }
        public string vICMSST { get; set; }
        public string pFCP { get; set; }
        public string vFCP { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoICMSICMS20
    {
        public Torig orig { get; set; }
        public string CST { get; set; }
        /// <summary>
        /// Base-reduction percentage as text, e.g. "33.33". vBC below is the base after that
        /// reduction, as the XML states it.
        /// </summary>
        public string pRedBC { get; set; }
        public string vBC { get; set; }
        public string pICMS { get; set; }
        public string vICMS { get; set; }
        public string pFCP { get; set; }
        public string vFCP { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoICMSICMS30
    {
        public Torig orig { get; set; }
        public string CST { get; set; }
        /// <summary>
        /// ICMS30 has only the substitution part: there is no own vBC or vICMS, and the FCP here is
        /// the ST one (pFCPST, vFCPST).
        /// </summary>
        public string pMVAST { get; set; }
        public string pRedBCST { get; set; }
        public string vBCST { get; set; }
        public string pICMSST { get; set; }
        public string vICMSST { get; set; }
        public string pFCPST { get; set; }
        public string vFCPST { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoICMSICMS40
    {
        public Torig orig { get; set; }
        public string CST { get; set; }
        /// <summary>
        /// The one value read from ICMS40. In the layout this group serves CST 40, 41 and 50 alike,
        /// so CST is what tells them apart.
        /// </summary>
        public string vICMSDeson { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoICMSICMS51
    {
        public Torig orig { get; set; }
        public string CST { get; set; }
        /// <summary>
        /// ICMS51 keeps the own-operation fields; vICMS is the amount the XML states for the item.
        /// </summary>
        public string pRedBC { get; set; }
        public string vBC { get; set; }
        public string pICMS { get; set; }
        public string vICMS { get; set; }
        public string pFCP { get; set; }
        public string vFCP { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoICMSICMS60
    {
        public Torig orig { get; set; }
        public string CST { get; set; }
        /// <summary>
        /// Values retained earlier in the substitution chain, plus the effective base and rate (the
        /// Efet fields), which stay null when absent.
        /// </summary>
        public string vBCSTRet { get; set; }
        public string vICMSSTRet { get; set; }
        public string pRedBCEfet { get; set; }
        public string vBCEfet { get; set; }
        public string pICMSEfet { get; set; }
        public string vICMSEfet { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoICMSICMS70
    {
        public Torig orig { get; set; }
        public string CST { get; set; }
        public string pRedBC { get; set; }
        public string vBC { get; set; }
        public string pICMS { get; set; }
        public string vICMS { get; set; }
        public string pMVAST { get; set; }
        public string pRedBCST { get; set; }
        public string vBCST { get; set; }
        public string pICMSST { get; set; }
        public string vICMSST { get; set; }
        public string pFCPST { get; set; }
        public string vFCPST { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoICMSICMS90
    {
        public Torig orig { get; set; }
        public string CST { get; set; }
        public string vBC { get; set; }
        public string pICMS { get; set; }
        public string vICMS { get; set; }
        public string pFCP { get; set; }
        public string vFCP { get; set; }
        public string pMVAST { get; set; }
        public string pRedBCST { get; set; }
        public string vBCST { get; set; }
        public string pICMSST { get; set; }
        public string vICMSST { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoICMSICMSPart
    {
        public Torig orig { get; set; }
        /// <summary>
        /// ICMSPart has the own and ST fields of a shared operation; CST here is text such as "10"
        /// or "90".
        /// </summary>
        public string CST { get; set; }
        public string vBC { get; set; }
        public string pICMS { get; set; }
        public string vICMS { get; set; }
        public string pMVAST { get; set; }
        public string pRedBCST { get; set; }
        public string vBCST { get; set; }
        public string pICMSST { get; set; }
        public string vICMSST { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoICMSICMSSN101
    {
        public Torig orig { get; set; }
        /// <summary>
        /// Simples Nacional groups carry CSOSN instead of CST, so code that reads CST gets nothing
        /// from these classes.
        /// </summary>
        public string CSOSN { get; set; }
        /// <summary>
        /// Credit percentage and value that a Simples Nacional issuer allows the buyer, e.g.
        /// pCredSN "2.56".
        /// </summary>
        public string pCredSN { get; set; }
        public string vCredICMSSN { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoICMSICMSSN102
    {
        public Torig orig { get; set; }
        /// <summary>
        /// Only origin and CSOSN: in the layout the ICMSSN102 group also covers CSOSN 103, 300 and
        /// 400.
        /// </summary>
        public string CSOSN { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoICMSICMSSN201
    {
        public Torig orig { get; set; }
        public string CSOSN { get; set; }
        /// <summary>
        /// ST fields read from ICMSSN201 alongside the credit pair below; ICMSSN202 has the same ST
        /// fields with FCPST in place of the credit.
        /// </summary>
        public string pMVAST { get; set; }
        public string pRedBCST { get; set; }
        public string vBCST { get; set; }
        public string pICMSST { get; set; }
        public string vICMSST { get; set; }
        public string pCredSN { get; set; }
        public string vCredICMSSN { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoICMSICMSSN202
    {
        public Torig orig { get; set; }
        public string CSOSN { get; set; }
        public string pMVAST { get; set; }
        public string pRedBCST { get; set; }
        public string vBCST { get; set; }
        public string pICMSST { get; set; }
        public string vICMSST { get; set; }
        public string pFCPST { get; set; }
        public string vFCPST { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoICMSICMSSN500
    {
        public Torig orig { get; set; }
        public string CSOSN { get; set; }
        /// <summary>
        /// Retained ST and FCP-ST values and the effective base and rate; each is null when absent.
        /// </summary>
        public string vBCSTRet { get; set; }
        public string vICMSSTRet { get; set; }
        public string pFCPSTRet { get; set; }
        public string vFCPSTRet { get; set; }
        public string pRedBCEfet { get; set; }
        public string vBCEfet { get; set; }
        public string pICMSEfet { get; set; }
        public string vICMSEfet { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoICMSICMSSN900
    {
        public Torig orig { get; set; }
        public string CSOSN { get; set; }
        /// <summary>
        /// ICMSSN900 can carry own and ST fields together, and any of them may be null.
        /// </summary>
        public string vBC { get; set; }
        public string pRedBC { get; set; }
        public string pICMS { get; set; }
        public string vICMS { get; set; }
        public string pMVAST { get; set; }
        public string pRedBCST { get; set; }
        public string vBCST { get; set; }
        public string pICMSST { get; set; }
        public string vICMSST { get; set; }
        public string pFCPST { get; set; }
        public string vFCPST { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoICMSICMSST
    {
        public Torig orig { get; set; }
        /// <summary>
        /// Only origin and CST are read from ICMSST.
        /// </summary>
        public string CST { get; set; }
    }

    /// <summary>IPI do item.</summary>
    [XmlType(Namespace = Xsd400.Namespace)]
    public class TIpi
    {
        /// <summary>
        /// Either IPITrib (taxed, with base, rate and value) or IPINT (not taxed, CST only); null
        /// when the IPI group holds neither.
        /// </summary>
        [XmlElement("IPITrib", typeof(TIpiIPITrib))]
        [XmlElement("IPINT", typeof(TIpiIPINT))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TIpiIPITrib
    {
        public string CST { get; set; }
        public string vBC { get; set; }
        public string pIPI { get; set; }
        public string vIPI { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TIpiIPINT
    {
        public string CST { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoPIS
    {
        /// <summary>
        /// One of the four PIS groups, picked by element name; readers test the runtime type to
        /// tell them apart.
        /// </summary>
        [XmlElement("PISAliq", typeof(TNFeInfNFeDetImpostoPISPISAliq))]
        [XmlElement("PISQtde", typeof(TNFeInfNFeDetImpostoPISPISQtde))]
        [XmlElement("PISNT", typeof(TNFeInfNFeDetImpostoPISPISNT))]
        [XmlElement("PISOutr", typeof(TNFeInfNFeDetImpostoPISPISOutr))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoPISPISAliq
    {
        public string CST { get; set; }
        public string vBC { get; set; }
        public string pPIS { get; set; }
        public string vPIS { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoPISPISQtde
    {
        public string CST { get; set; }
        /// <summary>
        /// Quantity-based form: base in units (qBCProd) times an amount per unit (vAliqProd), e.g.
        /// "100.0000" × "0.1234".
        /// </summary>
        public string qBCProd { get; set; }
        public string vAliqProd { get; set; }
        public string vPIS { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoPISPISNT
    {
        public string CST { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoPISPISOutr
    {
        /// <summary>
        /// PISOutr can hold either the percentage pair (vBC, pPIS) or the quantity pair (qBCProd,
        /// vAliqProd); the unused pair stays null.
        /// </summary>
        public string CST { get; set; }
        public string vBC { get; set; }
        public string pPIS { get; set; }
        public string qBCProd { get; set; }
        public string vAliqProd { get; set; }
        public string vPIS { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoCOFINS
    {
        /// <summary>
        /// Same shape as PIS, with one class per COFINS group.
        /// </summary>
        [XmlElement("COFINSAliq", typeof(TNFeInfNFeDetImpostoCOFINSCOFINSAliq))]
        [XmlElement("COFINSQtde", typeof(TNFeInfNFeDetImpostoCOFINSCOFINSQtde))]
        [XmlElement("COFINSNT", typeof(TNFeInfNFeDetImpostoCOFINSCOFINSNT))]
        [XmlElement("COFINSOutr", typeof(TNFeInfNFeDetImpostoCOFINSCOFINSOutr))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoCOFINSCOFINSAliq
    {
        public string CST { get; set; }
        public string vBC { get; set; }
        public string pCOFINS { get; set; }
        public string vCOFINS { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoCOFINSCOFINSQtde
    {
        public string CST { get; set; }
        public string qBCProd { get; set; }
        public string vAliqProd { get; set; }
        public string vCOFINS { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoCOFINSCOFINSNT
    {
        public string CST { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDetImpostoCOFINSCOFINSOutr
    {
        /// <summary>
        /// Like PISOutr: either the percentage pair or the quantity pair is filled.
        /// </summary>
        public string CST { get; set; }
        public string vBC { get; set; }
        public string pCOFINS { get; set; }
        public string qBCProd { get; set; }
        public string vAliqProd { get; set; }
        public string vCOFINS { get; set; }
    }

    /// <summary>Imposto Seletivo (IS) do item.</summary>
    [XmlType(Namespace = Xsd400.Namespace)]
    public class TIS1
    {
        /// <summary>
        /// IS group of the item, read as a single entry of TNFeInfNFeDetImposto.Items.
        /// </summary>
        public string CSTIS { get; set; }
        public string cClassTribIS { get; set; }
        public string vBCIS { get; set; }
        public string pIS { get; set; }
        public string vIS { get; set; }
    }

    /// <summary>IBS e CBS do item (grupo IBSCBS).</summary>
    [XmlType(Namespace = Xsd400.Namespace)]
    public class TTribNFe
    {
        /// <summary>
        /// CST and classification of IBS/CBS, as text.
        /// </summary>
        public string CST { get; set; }
        public string cClassTrib { get; set; }
        /// <summary>
        /// Holds a TCIBS only when a gIBSCBS element is present; otherwise null.
        /// </summary>
        [XmlElement("gIBSCBS", typeof(TCIBS))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TCIBS
    {
        /// <summary>
        /// One base shared by the IBS for the UF, the IBS for the municipality and the CBS below.
        /// </summary>
        public string vBC { get; set; }
        public TCIBSGIBSUF gIBSUF { get; set; }
        public TCIBSGIBSMun gIBSMun { get; set; }
        public TCIBSGCBS gCBS { get; set; }
        public TTribRegular gTribRegular { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TCIBSGIBSUF
    {
        /// <summary>
        /// Rate and value of the UF part of IBS; gDif and gRed are optional and null when absent.
        /// The municipal and CBS groups have the same shape.
        /// </summary>
        public string pIBSUF { get; set; }
        public TDif gDif { get; set; }
        public TRed gRed { get; set; }
        public string vIBSUF { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TCIBSGIBSMun
    {
        public string pIBSMun { get; set; }
        public TDif gDif { get; set; }
        public TRed gRed { get; set; }
        public string vIBSMun { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TCIBSGCBS
    {
        public string pCBS { get; set; }
        public TDif gDif { get; set; }
        public TRed gRed { get; set; }
        public string vCBS { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TDif
    {
        /// <summary>
        /// Deferral percentage and deferred value, as text.
        /// </summary>
        public string pDif { get; set; }
        public string vDif { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TRed
    {
        public string pRedAliq { get; set; }
        /// <summary>
        /// Rate reduction percentage and the effective rate that results, both as the XML writes
        /// them.
        /// </summary>
        public string pAliqEfet { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TTribRegular
    {
        /// <summary>
        /// Regular taxation values: CST, classification, and the effective rates and values for IBS
        /// UF, IBS municipality and CBS.
        /// </summary>
        public string CSTReg { get; set; }
        public string cClassTribReg { get; set; }
        public string pAliqEfetRegIBSUF { get; set; }
        public string vTribRegIBSUF { get; set; }
        public string pAliqEfetRegIBSMun { get; set; }
        public string vTribRegIBSMun { get; set; }
        public string pAliqEfetRegCBS { get; set; }
        public string vTribRegCBS { get; set; }
    }

    /// <summary>Informações da NF-e (infNFe), com os grupos que a importação lê do documento inteiro.</summary>
    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFe
    {
        /// <summary>
        /// Identification, emitter and recipient groups, read once per document.
        /// </summary>
        public TNFeInfNFeIde ide { get; set; }
        public TNFeInfNFeEmit emit { get; set; }
        public TNFeInfNFeDest dest { get; set; }
        [XmlElement("det")]
        public TNFeInfNFeDet[] det { get; set; }
        public TNFeInfNFeTransp transp { get; set; }
        /// <summary>
        /// Single element in 4.00, with the means listed in detPag. In 3.10, Xsd310.TNFeInfNFe maps
        /// pag as a repeated element instead.
        /// </summary>
        public TNFeInfNFePag pag { get; set; }
        public TNFeInfNFeInfAdic infAdic { get; set; }
        /// <summary>
        /// Layout version attribute of infNFe, e.g. "4.00".
        /// </summary>
        [XmlAttribute]
        public string versao { get; set; }
        /// <summary>
        /// Holds the access key with the NFe prefix, e.g. "NFe" followed by the 44 digits of the
        /// key.
        /// </summary>
        [XmlAttribute]
        public string Id { get; set; }
    }

    /// <summary>Identificação da NF-e (também no leiaute 3.10).</summary>
    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeIde
    {
        public string mod { get; set; }
        public string serie { get; set; }
        public string nNF { get; set; }
        /// <summary>
        /// Text as written, with the time zone offset; it is not parsed into DateTime here.
        /// </summary>
        public string dhEmi { get; set; }
        public string tpAmb { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeEmit
    {
        public string CNPJ { get; set; }
        public string CPF { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeDest
    {
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string xNome { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeTransp
    {
        public string modFrete { get; set; }
    }

    /// <summary>Pagamento (4.00: os meios em detPag).</summary>
    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFePag
    {
        [XmlElement("detPag")]
        public TNFeInfNFePagDetPag[] detPag { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeInfAdic
    {
        public string infCpl { get; set; }
    }

    /// <summary>Protocolo de autorização (protNFe/infProt).</summary>
    [XmlType(Namespace = Xsd400.Namespace)]
    public class TProtNFeInfProt
    {
        /// <summary>
        /// Key and status from the authorization protocol, kept as text; a cStat of "100" is an
        /// authorized use.
        /// </summary>
        public string chNFe { get; set; }
        public string cStat { get; set; }
    }

    /// <summary>Duplicata da cobrança.</summary>
    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeCobrDup
    {
        public string nDup { get; set; }
        public string dVenc { get; set; }
        public string vDup { get; set; }
    }

    /// <summary>Volume transportado.</summary>
    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeTranspVol
    {
        public string qVol { get; set; }
        public string esp { get; set; }
        public string marca { get; set; }
        public string nVol { get; set; }
        public string pesoL { get; set; }
        public string pesoB { get; set; }
        [XmlElement("lacres")]
        public TNFeInfNFeTranspVolLacres[] lacres { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFeTranspVolLacres
    {
        public string nLacre { get; set; }
    }

    /// <summary>Forma de pagamento.</summary>
    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFePagDetPag
    {
        /// <summary>
        /// Plain text here, unlike the 3.10 enum: a code the 3.10 enum lacks, e.g. "17", is kept
        /// instead of failing deserialization.
        /// </summary>
        public string tPag { get; set; }
        public string vPag { get; set; }
        public TNFeInfNFePagDetPagCard card { get; set; }
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public class TNFeInfNFePagDetPagCard
    {
        /// <summary>
        /// Text as well, so any card brand code is accepted as written.
        /// </summary>
        public string tBand { get; set; }
    }

    /// <summary>Origem da mercadoria (orig): o nome do item sem o prefixo Item é o código.</summary>
    [XmlType(Namespace = Xsd400.Namespace)]
    public enum Torig
    {
        /// <summary>
        /// The XmlEnum attributes map the digit text to the member; the member's position matches
        /// the code, so (int)Item3 == 3.
        /// </summary>
        [XmlEnum("0")]
        Item0,
        [XmlEnum("1")]
        Item1,
        [XmlEnum("2")]
        Item2,
        [XmlEnum("3")]
        Item3,
        [XmlEnum("4")]
        Item4,
        [XmlEnum("5")]
        Item5,
        [XmlEnum("6")]
        Item6,
        [XmlEnum("7")]
        Item7,
        [XmlEnum("8")]
        Item8,
    }

    [XmlType(Namespace = Xsd400.Namespace)]
    public enum TNFeInfNFeDetProdIndEscala
    {
        /// <summary>
        /// S is member 0, which is the value a missing indEscala leaves behind (see
        /// indEscalaSpecified).
        /// </summary>
        S,
        N
    }

    /// <summary>Sigla da UF (e EX, exterior).</summary>
    [XmlType(Namespace = Xsd400.Namespace)]
    public enum TUfEmi
    {
        /// <summary>
        /// Declared in alphabetical order of the abbreviations, with EX last for abroad; AC is the
        /// default value 0.
        /// </summary>
        AC, AL, AM, AP, BA, CE, DF, ES, GO, MA, MG, MS, MT, PA, PB, PE, PI, PR, RJ, RN, RO, RR, RS, SC, SE, SP, TO, EX
    }
}
