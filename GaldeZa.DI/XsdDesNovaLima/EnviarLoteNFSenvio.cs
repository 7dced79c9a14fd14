/*
 * Object model that XmlSerializer turns into the NFS-e batch submission XML. EnviarLoteNFSenvio
 * holds a LoteNfse, whose ListaNfse carries each note as Nfse/InfNfse with the service values, the
 * provider and the taker. The root element is named after EnviarLoteNFSenvio and each child
 * element after its property, written in declaration order, so renaming or reordering a property
 * changes the XML. tcCpfCnpj names its single element after ItemElementName.
 */
using System;
using System.Xml.Serialization;

// As classes do XML do lote de NFS-e da DES de Nova Lima (leiaute Abaco 1.00), do gerador de XSD, que o primeiro commit traz só com o
// ItemChoiceType: escritas a partir do DesNovaLimaMgArquivoXml, com os elementos e atributos que ele preenche, no nome de cada propriedade.
namespace XsdDesNovaLima
{
    [Serializable]
    public class EnviarLoteNFSenvio
    {
        public LoteNfse LoteNfse { get; set; }
    }

    [Serializable]
    public class LoteNfse
    {
        /// <summary>
        /// Written as the id attribute of LoteNfse, not as a child element.
        /// </summary>
        [XmlAttribute]
        public string id { get; set; }
        public string NumeroLote { get; set; }
        public string Cnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
        /// <summary>
        /// Not derived from ListaNfse; whatever the caller sets is written as is, and because it is
        /// an int with no flag, 0 is written too.
        /// </summary>
        public int QuantidadeNfs { get; set; }
        /// <summary>
        /// Serialized as a ListaNfse wrapper with one Nfse child per entry; null entries are left
        /// out rather than written as nil.
        /// </summary>
        [XmlArrayItem("Nfse", IsNullable = false)]
        public tcListaNfse[] ListaNfse { get; set; }
    }

    [Serializable]
    public class tcListaNfse
    {
        public tcInfListaNfse InfNfse { get; set; }
    }

    [Serializable]
    public class tcInfListaNfse
    {
        [XmlAttribute]
        public string id { get; set; }
        public string Numero { get; set; }
        /// <summary>
        /// The date data type writes only year, month and day, dropping the time part.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime DataEmissao { get; set; }
        public string Serie { get; set; }
        public int Tipo { get; set; }
        public string NaturezaOperacao { get; set; }
        public string Competencia { get; set; }
        public tcDadosServico Servico { get; set; }
        public tcIdentificacaoPrestador PrestadorServico { get; set; }
        public tcDadosTomador TomadorServico { get; set; }
    }

    [Serializable]
    public class tcDadosServico
    {
        public tcValores Valores { get; set; }
        public string ItemListaServico { get; set; }
        public string Discriminacao { get; set; }
    }

    /// <summary>Os valores da nota; cada XxxSpecified diz se o elemento Xxx vai no XML.</summary>
    [Serializable]
    public class tcValores
    {
        /// <summary>
        /// ValorServicos has no Specified flag, so it is always written, even at 0.
        /// </summary>
        public decimal ValorServicos { get; set; }
        public decimal ValorDeducoes { get; set; }
        /// <summary>
        /// The flag alone decides: ValorDeducoes set to 150.00 with the flag false still leaves the
        /// element out, and the flag true with the value 0 writes 0.
        /// </summary>
        [XmlIgnore] public bool ValorDeducoesSpecified { get; set; }
        public decimal ValorPis { get; set; }
        [XmlIgnore] public bool ValorPisSpecified { get; set; }
        public decimal ValorCofins { get; set; }
        [XmlIgnore] public bool ValorCofinsSpecified { get; set; }
        public decimal ValorInss { get; set; }
        [XmlIgnore] public bool ValorInssSpecified { get; set; }
        public decimal ValorIr { get; set; }
        [XmlIgnore] public bool ValorIrSpecified { get; set; }
        public decimal ValorCsll { get; set; }
        [XmlIgnore] public bool ValorCsllSpecified { get; set; }
        /// <summary>
        /// Always written, with no flag.
        /// </summary>
        public sbyte IssRetido { get; set; }
        public decimal ValorIss { get; set; }
        [XmlIgnore] public bool ValorIssSpecified { get; set; }
        public decimal ValorIssRetido { get; set; }
        [XmlIgnore] public bool ValorIssRetidoSpecified { get; set; }
        public decimal OutrasRetencoes { get; set; }
        [XmlIgnore] public bool OutrasRetencoesSpecified { get; set; }
        public decimal BaseCalculo { get; set; }
        [XmlIgnore] public bool BaseCalculoSpecified { get; set; }
        public decimal Aliquota { get; set; }
        [XmlIgnore] public bool AliquotaSpecified { get; set; }
        public decimal ValorLiquidoNfse { get; set; }
        [XmlIgnore] public bool ValorLiquidoNfseSpecified { get; set; }
        public decimal DescontoIncondicionado { get; set; }
        [XmlIgnore] public bool DescontoIncondicionadoSpecified { get; set; }
        public decimal DescontoCondicionado { get; set; }
        [XmlIgnore] public bool DescontoCondicionadoSpecified { get; set; }
    }

    [Serializable]
    public class tcIdentificacaoPrestador
    {
        public tcDadosPrestador IdentificacaoPrestador { get; set; }
        public string RazaoSocial { get; set; }
        public tcEndereco Endereco { get; set; }
        public tcContato Contato { get; set; }
    }

    [Serializable]
    public class tcDadosPrestador
    {
        public string Cnpj { get; set; }
    }

    [Serializable]
    public class tcEndereco
    {
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public int CodigoMunicipio { get; set; }
        [XmlIgnore] public bool CodigoMunicipioSpecified { get; set; }
        public string Uf { get; set; }
        /// <summary>
        /// Cep is an int, so a code that starts with zero loses that digit in the XML: 01310100 is
        /// written as 1310100.
        /// </summary>
        public int Cep { get; set; }
        [XmlIgnore] public bool CepSpecified { get; set; }
    }

    [Serializable]
    public class tcContato
    {
        public string Email { get; set; }
    }

    [Serializable]
    public class tcDadosTomador
    {
        public tcIdentificacaoTomador IdentificacaoTomador { get; set; }
    }

    [Serializable]
    public class tcIdentificacaoTomador
    {
        public tcCpfCnpj CpfCnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
    }

    /// <summary>O CNPJ ou o CPF: o elemento leva o nome que ItemElementName escolhe.</summary>
    [Serializable]
    public class tcCpfCnpj
    {
        /// <summary>
        /// Which element name goes out depends on ItemElementName: the ItemChoiceType member
        /// matching Cnpj writes a Cnpj element, and the one matching Cpf writes a Cpf element.
        /// </summary>
        [XmlElement("Cnpj", typeof(string))]
        [XmlElement("Cpf", typeof(string))]
        [XmlChoiceIdentifier(nameof(ItemElementName))]
        public string Item { get; set; }

        [XmlIgnore]
        public ItemChoiceType ItemElementName { get; set; }
    }

    [Serializable]
    public class tcIdentificacaoRps
    {
        public string Numero { get; set; }
        public string Serie { get; set; }
        public int Tipo { get; set; }
    }
}
