using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace TaxOne.Sefaz
{
    /// <summary>Conversão dos documentos dos leiautes em XML para o texto que se grava ou envia.</summary>
    public static class XmlExtensions
    {
        public static string ClasseParaXmlString(this object documento)
        {
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);
            using (var texto = new StringWriterUtf8())
            {
                new XmlSerializer(documento.GetType()).Serialize(texto, documento, namespaces);
                return texto.ToString();
            }
        }

        private class StringWriterUtf8 : StringWriter
        {
            public override Encoding Encoding => Encoding.UTF8;
        }
    }
}
