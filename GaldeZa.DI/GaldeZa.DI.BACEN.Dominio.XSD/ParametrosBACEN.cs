using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace GaldeZa.DI.BACEN.Dominio.XSD
{
    [Serializable]
    [GeneratedCode("XmlSchemaClassGenerator", "2.0.210.0")]
    [XmlType("Parametros", Namespace = "", AnonymousType = true)]
    [DesignerCategory("code")]
    [XmlRoot("Parametros", Namespace = "")]
    public class ParametrosBACEN
    {
        [XmlElement("IdentificadorDocumento", Namespace = "")]
        public string IdentificadorDocumento { get; set; }

        [XmlElement("Hash", Namespace = "")]
        public string Hash { get; set; }

        [XmlElement("Tamanho", Namespace = "")]
        public string Tamanho { get; set; }

        [XmlElement("NomeArquivo", Namespace = "")]
        public string NomeArquivo { get; set; }

        [XmlElement("Observacao", Namespace = "")]
        public string Observacao { get; set; }

        [XmlElement("Destinatarios", Namespace = "")]
        public string Destinatarios { get; set; }
    }
}
