using System.Xml.Serialization;

// Classes do leiaute XML dos documentos COSIF (4010, 4016), sem namespace como a remessa (documentoTipoRemessa) do primeiro commit.

/// <summary>O documento 4010 ou 4016 em XML que vai ao BACEN: o código, a raiz do CNPJ, o mês da data-base, a remessa e o saldo de cada conta COSIF.</summary>
[XmlRoot("documento")]
public class documento
{
    [XmlAttribute]
    public string codigoDocumento { get; set; }

    [XmlAttribute]
    public string cnpj { get; set; }

    [XmlAttribute]
    public string dataBase { get; set; }

    [XmlAttribute]
    public documentoTipoRemessa tipoRemessa { get; set; }

    [XmlArray("contas")]
    [XmlArrayItem("conta")]
    public tipoConta[] contas { get; set; }
}

/// <summary>Uma conta COSIF do documento, com o seu saldo.</summary>
public class tipoConta
{
    [XmlAttribute]
    public string codigoConta { get; set; }

    [XmlAttribute]
    public decimal saldo { get; set; }
}
