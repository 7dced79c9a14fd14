/*
 * Gives XmlSerializer the shape of the DOT-ES import XML: a root IMPORTAR_DOTS with repeated
 * DECLARACAO elements, each carrying period, municipality and value fields plus a DETALHAMENTOS
 * list of DETALHAMENTO items. Properties without attributes become child elements named exactly
 * after the property, so renaming a property changes the XML.
 */
using System.Xml.Serialization;

namespace GaldeZa.DI.DotES.Arquivo
{
    /// <summary>
    /// O XML de importação da DOT-ES que o GeradorXMLDotEs serializa: IMPORTAR_DOTS, com as declarações (DECLARACAO)
    /// e, em cada uma, os detalhamentos por município (DETALHAMENTOS/DETALHAMENTO).
    /// </summary>
    [XmlRoot("IMPORTAR_DOTS")]
    public class IMPORTAR_DOTS
    {
        /// <summary>
        /// XmlElement writes each declaration as a direct, repeated DECLARACAO child of the root
        /// with no wrapping element.
        /// </summary>
        [XmlElement("DECLARACAO")]
        public IMPORTAR_DOTSDECLARACAO[] DECLARACAO { get; set; }
    }

    public class IMPORTAR_DOTSDECLARACAO
    {
        public string NUM_INSCEST { get; set; }
        /// <summary>
        /// The period dates are unsigned integers, so they are written as plain digits, not as XML
        /// dates.
        /// </summary>
        public uint DATA_INICIO_DECLARACAO { get; set; }
        public uint DATA_FIM_DECLARACAO { get; set; }
        /// <summary>
        /// As a ushort, the municipality code cannot hold values above 65535.
        /// </summary>
        public ushort CODG_MUNICIPIO { get; set; }
        public byte CODG_APRESENTACAO { get; set; }
        /// <summary>
        /// XmlSerializer writes decimals with the invariant culture, so the separator is always a
        /// dot.
        /// </summary>
        public decimal VALR_ESTOQUE_INICIAL { get; set; }
        public decimal VALR_COMPRA_DEVOL_TRANSF { get; set; }
        public decimal VALR_PROD_RURAL_PROPRIA { get; set; }
        public decimal VALR_AQZ_PESSOA_FISICA { get; set; }
        public decimal VALR_COMPRA_FORA_EST { get; set; }
        public decimal VALR_COMPRA_EXTERIOR { get; set; }
        public decimal VALR_VENDA_DEVOLUCAO { get; set; }
        public decimal VALR_VENDA_FORA_ESTADO { get; set; }
        public decimal VALR_VENDA_EXTERIOR { get; set; }
        public decimal VALR_ESTOQUE_FINAL { get; set; }
        public decimal VALR_TRANSPORTE { get; set; }
        public decimal VALR_COMUNICACAO { get; set; }
        public decimal VALR_ENERGIA_ELETRICA { get; set; }
        public decimal VALR_EXTRACAO_PETROLEO { get; set; }
        public decimal VALR_AGUA { get; set; }
        public decimal VALR_OUTRAS_ATIVIDADES { get; set; }
        public decimal VALR_OUTROS_SER_TRANS { get; set; }
        public string MEMO_OBS { get; set; }

        /// <summary>
        /// XmlArrayItem keeps the DETALHAMENTOS wrapper and names each entry DETALHAMENTO.
        /// </summary>
        [XmlArrayItem("DETALHAMENTO")]
        public IMPORTAR_DOTSDECLARACAODETALHAMENTO[] DETALHAMENTOS { get; set; }
    }

    public class IMPORTAR_DOTSDECLARACAODETALHAMENTO
    {
        public ushort CODG_MUNICIPIO { get; set; }
        public byte CODG_DETALHAMENTO { get; set; }
        public decimal VALR_DETALHADO_1 { get; set; }
        public decimal VALR_DETALHADO_2 { get; set; }
    }
}
