/*
 * Classes do leiaute do CF-e SAT (esquema público CfeRecepcao 0.07, sem namespace no XML), na forma
 * mais simples com atributos do XmlSerializer e só com os membros que a importação de XML lê.
 */
using System.Xml.Serialization;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeSat.Xsd007
{
    /// <summary>
    /// Informações do CF-e SAT (infCFe do CFe) e do seu cancelamento (infCFe do CFeCanc, com a chave cancelada
    /// em chCanc), com os grupos que a importação lê do documento inteiro.
    /// </summary>
    public class envCFeCFeInfCFe
    {
        /// <summary>
        /// CFeSatXml reads nCFe, dEmi with hEmi, tpAmb, nserieSAT and mod from this group. When ide
        /// is missing, those readings fall back to null, default(DateTime) and 0.
        /// </summary>
        public envCFeCFeInfCFeIde ide { get; set; }
        public envCFeCFeInfCFeEmit emit { get; set; }
        public envCFeCFeInfCFeDest dest { get; set; }
        /// <summary>
        /// Repeated det elements sit directly under infCFe, so XmlElement maps them to this array
        /// with no wrapper. With no det, the array stays null and CFeSatXml.Det returns an empty
        /// array instead.
        /// </summary>
        [XmlElement("det")]
        public envCFeCFeInfCFeDet[] det { get; set; }
        public envCFeCFeInfCFeTotal total { get; set; }
        /// <summary>
        /// Each MP under pgto becomes one CFeSatMPXml; a missing pgto or MP gives an empty payment
        /// list.
        /// </summary>
        public envCFeCFeInfCFePgto pgto { get; set; }
        public envCFeCFeInfCFeInfAdic infAdic { get; set; }
        /// <summary>
        /// CFeSatXml.ChNFe removes every "CFe" from this attribute to leave the bare access key.
        /// </summary>
        [XmlAttribute]
        public string Id { get; set; }
        [XmlAttribute]
        public string versao { get; set; }
        /// <summary>
        /// Filled only in the cancellation's infCFe, and CFeSatCancel strips "CFe" from it the same
        /// way. The sale document never reads it, and its ChCanc falls back to ChNFe.
        /// </summary>
        [XmlAttribute]
        public string chCanc { get; set; }
    }

    public class envCFeCFeInfCFeIde
    {
        /// <summary>
        /// Turned into Model by int.TryParse, so text that is not a number gives 0.
        /// </summary>
        public string mod { get; set; }
        public string nserieSAT { get; set; }
        public string nCFe { get; set; }
        /// <summary>
        /// Date and time come as two strings: Data joins dEmi with hEmi right-padded to six digits
        /// and parses yyyyMMddHHmmss. So hEmi "1230" reads as 12:30:00 and a missing hEmi as
        /// midnight, while an unparsable result gives default(DateTime).
        /// </summary>
        public string dEmi { get; set; }
        public string hEmi { get; set; }
        public string tpAmb { get; set; }
    }

    public class envCFeCFeInfCFeEmit
    {
        /// <summary>
        /// Only the CNPJ is read for the emitter; unlike the NF-e, there is no CPF fallback, so a
        /// missing value leaves EmitterCnpj null.
        /// </summary>
        public string CNPJ { get; set; }
    }

    public class envCFeCFeInfCFeDest
    {
        /// <summary>
        /// A missing CNPJ, CPF or xNome, or a missing dest group, reaches the caller as an empty
        /// string, not null.
        /// </summary>
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string xNome { get; set; }
    }

    public class envCFeCFeInfCFeTotal
    {
        public string vCFe { get; set; }
        /// <summary>
        /// The subtotal discount and surcharge are read from here with ParseDecimalXml; without
        /// total or DescAcrEntr, both become 0.
        /// </summary>
        public envCFeCFeInfCFeTotalDescAcrEntr DescAcrEntr { get; set; }
    }

    /// <summary>Desconto e acréscimo sobre o subtotal.</summary>
    public class envCFeCFeInfCFeTotalDescAcrEntr
    {
        public string vDescSubtot { get; set; }
        public string vAcresSubtot { get; set; }
    }

    public class envCFeCFeInfCFePgto
    {
        /// <summary>
        /// MP repeats directly inside pgto with no wrapper, hence the XmlElement mapping to an
        /// array.
        /// </summary>
        [XmlElement("MP")]
        public envCFeCFeInfCFePgtoMP[] MP { get; set; }
    }

    /// <summary>Meio de pagamento (cMP: 01 dinheiro, 03 cartão de crédito...).</summary>
    public class envCFeCFeInfCFePgtoMP
    {
        /// <summary>
        /// Kept as text: CFeSatMPXml turns it into TipoPag with To&lt;int&gt; and turns vMP into
        /// ValorPag with ParseDecimalXml, and its BandCartao is always 0.
        /// </summary>
        public string cMP { get; set; }
        public string vMP { get; set; }
    }

    public class envCFeCFeInfCFeInfAdic
    {
        public string infCpl { get; set; }
    }

    /// <summary>Item do CF-e SAT (det).</summary>
    public class envCFeCFeInfCFeDet
    {
        /// <summary>
        /// CFeSatXml.Det wraps each det in a CfeSatDetXml.
        /// </summary>
        public envCFeCFeInfCFeDetProd prod { get; set; }
        public envCFeCFeInfCFeDetImposto imposto { get; set; }
        public string infAdProd { get; set; }
        /// <summary>
        /// nItem is an attribute of det, not a child element.
        /// </summary>
        [XmlAttribute]
        public string nItem { get; set; }
    }

    public class envCFeCFeInfCFeDetProd
    {
        /// <summary>
        /// Every product field, amounts included, is kept as text, so XmlSerializer does no number
        /// parsing and a badly formatted amount does not stop the deserialization; conversion is
        /// left to whoever reads the item.
        /// </summary>
        public string cProd { get; set; }
        public string cEAN { get; set; }
        public string xProd { get; set; }
        public string NCM { get; set; }
        public string CFOP { get; set; }
        public string uCom { get; set; }
        public string qCom { get; set; }
        public string vUnCom { get; set; }
        public string vProd { get; set; }
        public string vDesc { get; set; }
        public string vOutro { get; set; }
        public string vRatDesc { get; set; }
        public string vRatAcr { get; set; }
    }

    /// <summary>Impostos do item.</summary>
    public class envCFeCFeInfCFeDetImposto
    {
        /// <summary>
        /// The ICMS wrapper element lands here typed as object, holding an
        /// envCFeCFeInfCFeDetImpostoICMS, so readers must cast it. The concrete ICMS group is one
        /// level further down, in that class's own Item.
        /// </summary>
        [XmlElement("ICMS", typeof(envCFeCFeInfCFeDetImpostoICMS))]
        public object Item { get; set; }
        public envCFeCFeInfCFeDetImpostoPIS PIS { get; set; }
        public envCFeCFeInfCFeDetImpostoCOFINS COFINS { get; set; }
    }

    public class envCFeCFeInfCFeDetImpostoICMS
    {
        /// <summary>
        /// The child element's name picks the type among ICMS00, ICMS40, ICMSSN102 and ICMSSN900.
        /// An ICMS group with any other name matches no mapping, and Item stays null.
        /// </summary>
        [XmlElement("ICMS00", typeof(envCFeCFeInfCFeDetImpostoICMSICMS00))]
        [XmlElement("ICMS40", typeof(envCFeCFeInfCFeDetImpostoICMSICMS40))]
        [XmlElement("ICMSSN102", typeof(envCFeCFeInfCFeDetImpostoICMSICMSSN102))]
        [XmlElement("ICMSSN900", typeof(envCFeCFeInfCFeDetImpostoICMSICMSSN900))]
        public object Item { get; set; }
    }

    public class envCFeCFeInfCFeDetImpostoICMSICMS00
    {
        public string Orig { get; set; }
        public string CST { get; set; }
        /// <summary>
        /// Only ICMS00 and ICMSSN900 carry a rate and value; ICMS40 and ICMSSN102 have just the
        /// origin and the code.
        /// </summary>
        public string pICMS { get; set; }
        public string vICMS { get; set; }
    }

    public class envCFeCFeInfCFeDetImpostoICMSICMS40
    {
        public string Orig { get; set; }
        public string CST { get; set; }
    }

    public class envCFeCFeInfCFeDetImpostoICMSICMSSN102
    {
        public string Orig { get; set; }
        /// <summary>
        /// The Simples Nacional groups carry CSOSN where the others carry CST.
        /// </summary>
        public string CSOSN { get; set; }
    }

    public class envCFeCFeInfCFeDetImpostoICMSICMSSN900
    {
        public string Orig { get; set; }
        public string CSOSN { get; set; }
        public string pICMS { get; set; }
        public string vICMS { get; set; }
    }

    public class envCFeCFeInfCFeDetImpostoPIS
    {
        /// <summary>
        /// As with ICMS, the element name among these five decides the class stored in Item. Each
        /// class has its own fields, so a reader must test the type before reading vPIS, which
        /// PISNT and PISSN lack.
        /// </summary>
        [XmlElement("PISAliq", typeof(envCFeCFeInfCFeDetImpostoPISPISAliq))]
        [XmlElement("PISQtde", typeof(envCFeCFeInfCFeDetImpostoPISPISQtde))]
        [XmlElement("PISNT", typeof(envCFeCFeInfCFeDetImpostoPISPISNT))]
        [XmlElement("PISSN", typeof(envCFeCFeInfCFeDetImpostoPISPISSN))]
        [XmlElement("PISOutr", typeof(envCFeCFeInfCFeDetImpostoPISPISOutr))]
        public object Item { get; set; }
    }

    public class envCFeCFeInfCFeDetImpostoPISPISAliq
    {
        public string CST { get; set; }
        public string vBC { get; set; }
        public string pPIS { get; set; }
        public string vPIS { get; set; }
    }

    public class envCFeCFeInfCFeDetImpostoPISPISQtde
    {
        public string CST { get; set; }
        public string qBCProd { get; set; }
        public string vAliqProd { get; set; }
        public string vPIS { get; set; }
    }

    public class envCFeCFeInfCFeDetImpostoPISPISNT
    {
        public string CST { get; set; }
    }

    public class envCFeCFeInfCFeDetImpostoPISPISSN
    {
        public string CST { get; set; }
    }

    public class envCFeCFeInfCFeDetImpostoPISPISOutr
    {
        public string CST { get; set; }
        public string vPIS { get; set; }
    }

    public class envCFeCFeInfCFeDetImpostoCOFINS
    {
        /// <summary>
        /// COFINS mirrors PIS: five alternative groups, with vCOFINS present only in COFINSAliq,
        /// COFINSQtde and COFINSOutr.
        /// </summary>
        [XmlElement("COFINSAliq", typeof(envCFeCFeInfCFeDetImpostoCOFINSCOFINSAliq))]
        [XmlElement("COFINSQtde", typeof(envCFeCFeInfCFeDetImpostoCOFINSCOFINSQtde))]
        [XmlElement("COFINSNT", typeof(envCFeCFeInfCFeDetImpostoCOFINSCOFINSNT))]
        [XmlElement("COFINSSN", typeof(envCFeCFeInfCFeDetImpostoCOFINSCOFINSSN))]
        [XmlElement("COFINSOutr", typeof(envCFeCFeInfCFeDetImpostoCOFINSCOFINSOutr))]
        public object Item { get; set; }
    }

    public class envCFeCFeInfCFeDetImpostoCOFINSCOFINSAliq
    {
        public string CST { get; set; }
        public string vBC { get; set; }
        public string pCOFINS { get; set; }
        public string vCOFINS { get; set; }
    }

    public class envCFeCFeInfCFeDetImpostoCOFINSCOFINSQtde
    {
        public string CST { get; set; }
        public string qBCProd { get; set; }
        public string vAliqProd { get; set; }
        public string vCOFINS { get; set; }
    }

    public class envCFeCFeInfCFeDetImpostoCOFINSCOFINSNT
    {
        public string CST { get; set; }
    }

    public class envCFeCFeInfCFeDetImpostoCOFINSCOFINSSN
    {
        public string CST { get; set; }
    }

    public class envCFeCFeInfCFeDetImpostoCOFINSCOFINSOutr
    {
        public string CST { get; set; }
        public string vCOFINS { get; set; }
    }
}
