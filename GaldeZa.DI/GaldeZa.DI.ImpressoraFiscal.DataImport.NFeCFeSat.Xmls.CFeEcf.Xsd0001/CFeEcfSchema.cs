/*
 * Classes do leiaute do CF-e ECF 1.00 (sem namespace no XML, que a importação tira), na forma mais simples com
 * atributos do XmlSerializer, escritas a partir do que CFeEcfXml, CfeEcfDetXml, CfeEcfDetImpostoXml e o
 * cancelamento (CFeECFCanc) leem. Os impostos do item (ICMS, PIS e COFINS) são os grupos do CF-e SAT, com os
 * nomes do CF-e ECF em GlobalUsings.cs.
 */
using System;
using System.Xml.Serialization;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeEcf.Xsd0001
{
    [XmlRoot("CFeECF", Namespace = "", IsNullable = false)]
    public class CFeECF
    {
        public CFeECFInfCFeECF infCFeECF { get; set; }
    }

    public class CFeECFInfCFeECF
    {
        public CFeECFInfCFeECFIde Ide { get; set; }
        public CFeECFInfCFeECFEmit Emit { get; set; }
        public CFeECFInfCFeECFDest Dest { get; set; }
        [XmlElement("Det")]
        public CFeECFInfCFeECFDet[] Det { get; set; }
        public CFeECFInfCFeECFTotal Total { get; set; }
        [XmlElement("MP")]
        public CFeECFInfCFeECFMP[] MP { get; set; }
        public CFeECFInfCFeECFInfAdic infAdic { get; set; }
        [XmlAttribute]
        public string Id { get; set; }
        [XmlAttribute]
        public string Versao { get; set; }
    }

    public class CFeECFInfCFeECFIde
    {
        public string Mod { get; set; }
        public string Nserie { get; set; }
        public string nCFeECF { get; set; }
        public string cNF { get; set; }
        public string nCRZ { get; set; }
        [XmlElement(DataType = "date")]
        public DateTime dEmi { get; set; }
    }

    public class CFeECFInfCFeECFEmit
    {
        public string CNPJ { get; set; }
        public string xNome { get; set; }
        public string xFant { get; set; }
        public string IE { get; set; }
        public string IM { get; set; }
    }

    /// <summary>Destinatário: CNPJ ou CPF (ItemElementName diz qual) e nome.</summary>
    public class CFeECFInfCFeECFDest
    {
        [XmlElement("CNPJ", typeof(string))]
        [XmlElement("CPF", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore]
        public ItemChoiceType ItemElementName { get; set; }
        public string xNome { get; set; }
    }

    [XmlType(IncludeInSchema = false)]
    public enum ItemChoiceType
    {
        CNPJ,
        CPF
    }

    public class CFeECFInfCFeECFDet
    {
        public CFeECFInfCFeECFDetProd Prod { get; set; }
        public CFeECFInfCFeECFDetImposto imposto { get; set; }
        public string infAdProd { get; set; }
        [XmlAttribute]
        public string nItem { get; set; }
    }

    /// <summary>Produto do item; qCancCom é a quantidade cancelada.</summary>
    public class CFeECFInfCFeECFDetProd
    {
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
        public string vAcres { get; set; }
        public string vRatDesc { get; set; }
        public string qCancCom { get; set; }
    }

    public class CFeECFInfCFeECFTotal
    {
        public string vCFeECF { get; set; }
        public CFeECFInfCFeECFTotalDescAcrEntr DescAcrEntr { get; set; }
    }

    public class CFeECFInfCFeECFTotalDescAcrEntr
    {
        public string vDescSubtot { get; set; }
        public string vAcresSubtot { get; set; }
    }

    /// <summary>Meio de pagamento (cMP, como no CF-e SAT).</summary>
    public class CFeECFInfCFeECFMP
    {
        public string cMP { get; set; }
        public string vMP { get; set; }
    }

    public class CFeECFInfCFeECFInfAdic
    {
        public string infCpl { get; set; }
    }

    /// <summary>Informações do cancelamento (infCF-e-ECF do CF-e-ECFCanc): a chave cancelada vem em chCanc.</summary>
    public class CFeECFCancInfCFeECF
    {
        public CFeECFInfCFeECFIde Ide { get; set; }
        public CFeECFInfCFeECFEmit Emit { get; set; }
        [XmlAttribute]
        public string Id { get; set; }
        [XmlAttribute]
        public string chCanc { get; set; }
        [XmlAttribute]
        public string Versao { get; set; }
    }
}
