using System;
using System.Xml.Serialization;

namespace GaldeZa.DI.Suframa.Pim.Schemas
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portal.fucapi.br")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.portal.fucapi.br", IsNullable = false)]
    public partial class lote
    {
        public string cnpjDestinatario;
        public string cnpjTransp;
        public string inscSufDestinatario;
        public string ufDestino;
        public string ufOrigem;
        public long qtdeNF;

        [System.Xml.Serialization.XmlArrayItemAttribute("notaFiscal", IsNullable = false)]
        public loteNotaFiscal[] notasFiscais;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long nro;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string versao_sw;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dtEmissao;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.portal.fucapi.br")]
    public partial class loteNotaFiscal
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string chaveAcesso;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool txZero;
    }
}
