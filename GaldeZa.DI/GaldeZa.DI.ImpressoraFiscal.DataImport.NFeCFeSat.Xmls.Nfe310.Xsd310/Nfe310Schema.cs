/*
 * Classes do leiaute da NF-e 3.10 (esquema público nfe_v3.10.xsd), na forma mais simples com atributos
 * do XmlSerializer e só com os membros que a importação de XML lê: itens, medicamento, volumes, duplicatas e
 * pagamento (tPag e tBand são enumerações no leiaute 3.10). Os grupos que o 3.10 escreve como o 4.00 (a DI e
 * os impostos do item) são os de Xsd400; o CFOP fica como o XML o escreve.
 */
using System.Xml.Serialization;
using Xsd400 = GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400.Xsd400;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe310.Xsd310
{
    public static class Xsd310
    {
        public const string Namespace = "http://www.portalfiscal.inf.br/nfe";
    }

    /// <summary>Itens e pagamentos da NF-e 3.10 (infNFe); o resto do documento se lê como no 4.00.</summary>
    [XmlType(Namespace = Xsd310.Namespace)]
    public class TNFeInfNFe
    {
        [XmlElement("det")]
        public TNFeInfNFeDet[] det { get; set; }
        [XmlElement("pag")]
        public TNFeInfNFePag[] pag { get; set; }
    }

    /// <summary>Item da NF-e 3.10 (det).</summary>
    [XmlType(Namespace = Xsd310.Namespace)]
    public class TNFeInfNFeDet
    {
        public TNFeInfNFeDetProd prod { get; set; }
        public Xsd400.TNFeInfNFeDetImposto imposto { get; set; }
        public string infAdProd { get; set; }
        [XmlAttribute]
        public string nItem { get; set; }
    }

    /// <summary>Produto do item (3.10: sem rastro, medicamento com lote).</summary>
    [XmlType(Namespace = Xsd310.Namespace)]
    public class TNFeInfNFeDetProd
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
        public string uTrib { get; set; }
        public string qTrib { get; set; }
        public string vFrete { get; set; }
        public string vSeg { get; set; }
        public string vDesc { get; set; }
        public string vOutro { get; set; }
        [XmlElement("DI")]
        public Xsd400.TNFeInfNFeDetProdDI[] DI { get; set; }
        public string xPed { get; set; }
        [XmlElement("med", typeof(TNFeInfNFeDetProdMed))]
        public object[] Items { get; set; }
    }

    /// <summary>Medicamento (3.10: com lote e datas).</summary>
    [XmlType(Namespace = Xsd310.Namespace)]
    public class TNFeInfNFeDetProdMed
    {
        public string nLote { get; set; }
        public string qLote { get; set; }
        public string dFab { get; set; }
        public string dVal { get; set; }
        public string vPMC { get; set; }
    }

    /// <summary>Volume transportado.</summary>
    [XmlType(Namespace = Xsd310.Namespace)]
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

    [XmlType(Namespace = Xsd310.Namespace)]
    public class TNFeInfNFeTranspVolLacres
    {
        public string nLacre { get; set; }
    }

    /// <summary>Duplicata da cobrança.</summary>
    [XmlType(Namespace = Xsd310.Namespace)]
    public class TNFeInfNFeCobrDup
    {
        public string nDup { get; set; }
        public string dVenc { get; set; }
        public string vDup { get; set; }
    }

    /// <summary>Forma de pagamento.</summary>
    [XmlType(Namespace = Xsd310.Namespace)]
    public class TNFeInfNFePag
    {
        public TNFeInfNFePagTPag tPag { get; set; }
        public string vPag { get; set; }
        public TNFeInfNFePagCard card { get; set; }
    }

    [XmlType(Namespace = Xsd310.Namespace)]
    public class TNFeInfNFePagCard
    {
        public TNFeInfNFePagCardTBand tBand { get; set; }
    }

    /// <summary>Meio de pagamento (tPag).</summary>
    [XmlType(Namespace = Xsd310.Namespace)]
    public enum TNFeInfNFePagTPag
    {
        [XmlEnum("01")]
        Item01,
        [XmlEnum("02")]
        Item02,
        [XmlEnum("03")]
        Item03,
        [XmlEnum("04")]
        Item04,
        [XmlEnum("05")]
        Item05,
        [XmlEnum("10")]
        Item10,
        [XmlEnum("11")]
        Item11,
        [XmlEnum("12")]
        Item12,
        [XmlEnum("13")]
        Item13,
        [XmlEnum("99")]
        Item99,
    }

    /// <summary>Bandeira do cartão (tBand).</summary>
    [XmlType(Namespace = Xsd310.Namespace)]
    public enum TNFeInfNFePagCardTBand
    {
        [XmlEnum("01")]
        Item01,
        [XmlEnum("02")]
        Item02,
        [XmlEnum("03")]
        Item03,
        [XmlEnum("04")]
        Item04,
        [XmlEnum("99")]
        Item99,
    }
}
