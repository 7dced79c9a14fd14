/*
 * Defines the object graph that XmlSerializer turns into the lot XML. The root holds the taker,
 * the reference, the note count and an array of declarations. Each declaration wraps its note
 * data, service, provider and item list. Element names come from the property names unless an
 * attribute changes them. Optional numbers are written only when their Specified flag is set, and
 * the CPF or CNPJ element is chosen by a separate enum value.
 */
using System;
using System.Xml.Serialization;

// As classes do XML da declaração de serviços tomados de Baixa Grande do Ribeiro, do gerador de XSD, que o primeiro commit traz só com o
// ItemChoiceType: escritas a partir do DESBaixaGrandeDoRibeiroServico, com os elementos que ele preenche, no nome de cada propriedade.
namespace GaldeZa.DI.DES.DESBaixaGrandeDoRibeiro.Dominio
{
    [Serializable]
    public class loteNotaFiscalTomador
    {
        public identificacaoTomador Tomador { get; set; }
        public string Referencia { get; set; }
        /// <summary>
        /// Nothing here takes this number from the length of LoteNotaFiscalTomador, so whoever
        /// fills the lot sets both.
        /// </summary>
        public int QuantidadeNotas { get; set; }
        /// <summary>
        /// The array is written as a LoteNotaFiscalTomador wrapper element with one
        /// DeclaracaoPrestacaoServicoTomador element per item. Because IsNullable is false, null
        /// entries are skipped instead of being written as nil elements.
        /// </summary>
        [XmlArrayItem("DeclaracaoPrestacaoServicoTomador", IsNullable = false)]
        public declaracaoPrestacaoServicoTomador[] LoteNotaFiscalTomador { get; set; }
    }

    [Serializable]
    public class identificacaoTomador
    {
        public string CodEmpresa { get; set; }
        public cpfCnpj CpfCnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
    }

    /// <summary>O CNPJ ou o CPF: o elemento leva o nome que ItemElementName escolhe.</summary>
    [Serializable]
    public class cpfCnpj
    {
        /// <summary>
        /// XmlSerializer writes Item as a Cnpj or a Cpf element, according to the value of
        /// ItemElementName. That value must name one of these two elements.
        /// </summary>
        [XmlElement("Cnpj", typeof(string))]
        [XmlElement("Cpf", typeof(string))]
        [XmlChoiceIdentifier(nameof(ItemElementName))]
        public string Item { get; set; }

        /// <summary>
        /// The selector itself is not written to the XML. Set it together with Item, or the wrong
        /// element name is used.
        /// </summary>
        [XmlIgnore]
        public ItemChoiceType ItemElementName { get; set; }
    }

    [Serializable]
    public class declaracaoPrestacaoServicoTomador
    {
        public infDeclaracaoPrestacaoServicoTomador InfDeclaracaoPrestacaoServicoTomador { get; set; }
    }

    [Serializable]
    public class infDeclaracaoPrestacaoServicoTomador
    {
        public infNotaFiscal DadosNotaFiscal { get; set; }
        public dadosServicoTomador Servico { get; set; }
        public dadosPrestador Prestador { get; set; }
        [XmlArrayItem("ItemNota", IsNullable = false)]
        public itensNota[] ItensNotas { get; set; }
    }

    [Serializable]
    public class infNotaFiscal
    {
        public identificacaoNotaFiscal IdentificacaoNotaFiscal { get; set; }
        /// <summary>
        /// DataType "date" writes only the date part, so any time of day on DataEmissao is dropped.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime DataEmissao { get; set; }
    }

    [Serializable]
    public class identificacaoNotaFiscal
    {
        public string Numero { get; set; }
        public string Serie { get; set; }
        public string Especie { get; set; }
    }

    [Serializable]
    public class dadosServicoTomador
    {
        public aliquotasDeclaracaoServico Aliquotas { get; set; }
        public sbyte IssRetido { get; set; }
        public string CodAtividade { get; set; }
        public string CodAtividadeDesdobro { get; set; }
        public string CodigoPais { get; set; }
        /// <summary>
        /// Value-type properties without a Specified flag are always written, so a code left unset
        /// goes out as 0.
        /// </summary>
        public int CodigoMunicipio { get; set; }
    }

    /// <summary>As alíquotas do serviço; cada XxxSpecified diz se o elemento Xxx vai no XML.</summary>
    [Serializable]
    public class aliquotasDeclaracaoServico
    {
        public decimal Aliquota { get; set; }
        /// <summary>
        /// XmlSerializer writes Aliquota only when AliquotaSpecified is true. It defaults to false,
        /// so setting Aliquota alone leaves the element out. Each rate below works the same way.
        /// </summary>
        [XmlIgnore] public bool AliquotaSpecified { get; set; }
        public decimal AliquotaPis { get; set; }
        [XmlIgnore] public bool AliquotaPisSpecified { get; set; }
        public decimal AliquotaCofins { get; set; }
        [XmlIgnore] public bool AliquotaCofinsSpecified { get; set; }
        public decimal AliquotaInss { get; set; }
        [XmlIgnore] public bool AliquotaInssSpecified { get; set; }
        public decimal AliquotaIr { get; set; }
        [XmlIgnore] public bool AliquotaIrSpecified { get; set; }
        public decimal AliquotaCsll { get; set; }
        [XmlIgnore] public bool AliquotaCsllSpecified { get; set; }
    }

    [Serializable]
    public class dadosPrestador
    {
        public identificacaoPrestador IdentificacaoPrestador { get; set; }
        public string RazaoSocial { get; set; }
        public string NomeFantasia { get; set; }
        public endereco Endereco { get; set; }
        /// <summary>
        /// These sbyte values have no Specified flag, so they are always written, as 0 when unset.
        /// </summary>
        public sbyte ExigibilidadeISS { get; set; }
        public sbyte RegimeEspecialTributacao { get; set; }
        public sbyte OptanteSimplesNacional { get; set; }
        public sbyte IncentivoFiscal { get; set; }
    }

    [Serializable]
    public class identificacaoPrestador
    {
        public string CodEmpresa { get; set; }
        public cpfCnpj CpfCnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
    }

    [Serializable]
    public class endereco
    {
        /// <summary>
        /// The property has the same name as its class's element, so the XML has an Endereco
        /// element nested inside the Endereco element.
        /// </summary>
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public int CodigoMunicipio { get; set; }
        public string Uf { get; set; }
        public string Cep { get; set; }
    }

    [Serializable]
    public class itensNota
    {
        public string DescriNfi { get; set; }
        public string MedidaNfi { get; set; }
        public decimal QuantidadeNfi { get; set; }
        public decimal VlrUnitarioNfi { get; set; }
        public decimal DesccondicionalNfi { get; set; }
        /// <summary>
        /// DesccondicionalNfi is written only when this flag is true. The quantity and unit price
        /// above are always written.
        /// </summary>
        [XmlIgnore] public bool DesccondicionalNfiSpecified { get; set; }
    }
}
