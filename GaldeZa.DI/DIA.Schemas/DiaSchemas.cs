/*
 * Maps three XML documents onto classes that XmlSerializer reads and writes. Each root class
 * (TEnvGabarito, TDeclaracaoMensal, TNotasDeclarar) holds one inf* child, and that child's class
 * carries the header fields and arrays of nested records. Every type sits in the one namespace
 * held in TEnvGabarito.Namespace, so all elements of the three documents are qualified alike.
 * Element names come from the property names unless an XmlElement or XmlArrayItem attribute
 * renames them. Counts and amounts are strings, so they are written exactly as set, with no
 * numeric formatting here.
 */
using System.Xml.Serialization;

namespace DIA.Schemas
{
    // O contrato XML da DIA (Declaração de Ingresso no Amazonas, SEFAZ-AM, autodesembaraço), com os membros que o ServiceDia lê e grava:
    // a matriz nacional (gabarito) e a declaração mensal que o contribuinte envia, e o arquivo das notas a declarar que a SEFAZ entrega.

    /// <summary>Arquivo da matriz nacional (gabarito): os produtos interestaduais do contribuinte com o seu código de tributação.</summary>
    [XmlType(Namespace = TEnvGabarito.Namespace)]
    [XmlRoot("enviGabaritoAutodesembaraco", Namespace = TEnvGabarito.Namespace, IsNullable = false)]
    public class TEnvGabarito
    {
        /// <summary>
        /// Every XmlType and XmlRoot in this file points here. Changing the value moves every
        /// element of the three documents into the new namespace, and XmlSerializer would then not
        /// match a root element that carries the old one.
        /// </summary>
        public const string Namespace = "http://www.sefaz.am.gov.br/autodesembaraco";

        public TEnvGabaritoInfGabarito infGabarito { get; set; }
    }

    /// <summary>
    /// AnonymousType keeps this class from being a named schema type. Its element name comes from
    /// the infGabarito property, not from the class.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = TEnvGabarito.Namespace)]
    public class TEnvGabaritoInfGabarito
    {
        public string ieContribuinteDeclarante { get; set; }
        public Tano anoEnvio { get; set; }
        public Tmes mesEnvio { get; set; }

        /// <summary>
        /// XmlArrayItem produces a listaProdutos wrapper element that holds one produto element per
        /// array entry.
        /// </summary>
        [XmlArrayItem("produto", IsNullable = false)]
        public TEnvGabaritoInfGabaritoProduto[] listaProdutos { get; set; }

        /// <summary>
        /// Nothing ties this to listaProdutos.Length. Whatever text the caller sets, such as "3"
        /// for three products, is what gets written.
        /// </summary>
        public string numProdutosDeclarados { get; set; }

        [XmlAttribute]
        public string versao { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = TEnvGabarito.Namespace)]
    public class TEnvGabaritoInfGabaritoProduto
    {
        public string codInternoProduto { get; set; }
        public string descInternaProduto { get; set; }
        public TindiceCodGeral indiceCodGeralProduto { get; set; }

        /// <summary>
        /// XmlSerializer reads this companion flag. indiceCodGeralProduto is written only when the
        /// flag is true, and on reading the flag becomes true when the element is present.
        /// </summary>
        [XmlIgnore]
        public bool indiceCodGeralProdutoSpecified { get; set; }

        public string codGeralProduto { get; set; }
        public string codTipoTributacao { get; set; }

        [XmlAttribute]
        public string numOrdemProduto { get; set; }
    }

    /// <summary>Declaração mensal: as notas a declarar do mês, reconhecidas ou não, com a tributação dos seus itens.</summary>
    [XmlType(Namespace = TEnvGabarito.Namespace)]
    [XmlRoot("enviDeclaracaoAutodesembaraco", Namespace = TEnvGabarito.Namespace, IsNullable = false)]
    public class TDeclaracaoMensal
    {
        public TDeclaracaoMensalInfDeclaracaoMensal infDeclaracaoMensal { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = TEnvGabarito.Namespace)]
    public class TDeclaracaoMensalInfDeclaracaoMensal
    {
        public string ieContribuinteDeclarante { get; set; }
        public Tano anoApresentacao { get; set; }
        public Tmes mesApresentacao { get; set; }
        public string nomeResponsavel { get; set; }
        public string foneResponsavel { get; set; }
        public string emailResponsavel { get; set; }

        /// <summary>
        /// Wrapped as listaNotasFiscais, with one notaFiscal element per entry.
        /// </summary>
        [XmlArrayItem("notaFiscal", IsNullable = false)]
        public TDeclaracaoMensalInfDeclaracaoMensalNotaFiscal[] listaNotasFiscais { get; set; }

        /// <summary>
        /// Like numProdutosDeclarados, this is a caller-set string and is not computed from
        /// listaNotasFiscais.
        /// </summary>
        public string numNotasArquivo { get; set; }

        [XmlAttribute]
        public string versao { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = TEnvGabarito.Namespace)]
    public class TDeclaracaoMensalInfDeclaracaoMensalNotaFiscal
    {
        public string chaveNFe { get; set; }
        public string dataEmissaoNFe { get; set; }
        public TBooleano reconheceNFe { get; set; }
        public TBooleano nfeInformadaPeloContribuinte { get; set; }
        public string numItens { get; set; }

        /// <summary>
        /// XmlElement on an array writes the produto elements directly inside notaFiscal with no
        /// wrapper, unlike listaNotasFiscais.
        /// </summary>
        [XmlElement("produto")]
        public TDeclaracaoMensalInfDeclaracaoMensalNotaFiscalProduto[] produto { get; set; }

        [XmlAttribute]
        public string numOrdemNota { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = TEnvGabarito.Namespace)]
    public class TDeclaracaoMensalInfDeclaracaoMensalNotaFiscalProduto
    {
        /// <summary>
        /// The XML name is fixed as numItemNfe, with a lowercase f. The product class of
        /// TNotasDeclarar takes numItemNFe from its property name instead. Renaming this property
        /// leaves the element name unchanged, while renaming that one changes it.
        /// </summary>
        [XmlElement("numItemNfe")]
        public string numItemNFe { get; set; }
        public string codInternoProduto { get; set; }
        public TindiceCodGeral indiceCodGeralProduto { get; set; }

        /// <summary>
        /// Same companion flag as in the gabarito product: unless it is set to true,
        /// indiceCodGeralProduto is left out of the declaration.
        /// </summary>
        [XmlIgnore]
        public bool indiceCodGeralProdutoSpecified { get; set; }

        public string codGeralProduto { get; set; }
        public string codTipoTributacao { get; set; }
        public string valorBaseCalculoItem { get; set; }
        public string valorMultiplicador { get; set; }
        public string valorImpostoDeclarado { get; set; }
        public string prodAcabado { get; set; }
        public string ncmProdAcabado { get; set; }
        public string codPaisOrigem { get; set; }
    }

    /// <summary>Arquivo das notas a declarar que a SEFAZ-AM entrega: as NF-e de outras UF do mês, com os seus itens.</summary>
    [XmlType(Namespace = TEnvGabarito.Namespace)]
    [XmlRoot("arquivoNotasDeclararAutodesembaraco", Namespace = TEnvGabarito.Namespace, IsNullable = false)]
    public class TNotasDeclarar
    {
        public TNotasDeclararInfNotasDeclarar infNotasDeclarar { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = TEnvGabarito.Namespace)]
    public class TNotasDeclararInfNotasDeclarar
    {
        [XmlArrayItem("notaFiscal", IsNullable = false)]
        public TNotasDeclararInfNotasDeclararNotaFiscal[] listaNotasFiscais { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = TEnvGabarito.Namespace)]
    public class TNotasDeclararInfNotasDeclararNotaFiscal
    {
        public string chaveNFe { get; set; }

        [XmlElement("produto")]
        public TNotasDeclararInfNotasDeclararNotaFiscalProduto[] produto { get; set; }

        [XmlAttribute]
        public string numOrdemNota { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = TEnvGabarito.Namespace)]
    public class TNotasDeclararInfNotasDeclararNotaFiscalProduto
    {
        public string numItemNFe { get; set; }
        public string codProdutoNFe { get; set; }
        public string descProduto { get; set; }
        public string codEAN { get; set; }
        public string codNCM { get; set; }
        public string cst { get; set; }
        public string valorItemNFe { get; set; }
    }
}
