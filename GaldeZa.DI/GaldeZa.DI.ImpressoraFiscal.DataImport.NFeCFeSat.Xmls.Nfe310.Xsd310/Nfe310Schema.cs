/*
 * Classes do leiaute da NF-e 3.10 (esquema público nfe_v3.10.xsd), na forma mais simples com atributos
 * do XmlSerializer e só com os membros que a importação de XML lê: medicamento, volumes, duplicatas e
 * pagamento (tPag e tBand são enumerações no leiaute 3.10).
 */
using System.Xml.Serialization;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe310.Xsd310
{
    public static class Xsd310
    {
        public const string Namespace = "http://www.portalfiscal.inf.br/nfe";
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
