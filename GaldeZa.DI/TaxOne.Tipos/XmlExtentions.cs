using System.IO;
using System.Xml.Serialization;
using TaxOne.Sefaz;

namespace TaxOne.Tipos
{
    /// <summary>Os objetos dos esquemas (XSD) em texto XML e de volta, como a comunicação com o BACEN os envia e lê.</summary>
    public static class XmlExtentions
    {
        public static string ConvertXSDObjectToString(this object objeto) => objeto.ClasseParaXmlString();

        /// <summary>O objeto que o texto XML descreve; nada quando o texto está vazio ou não é um XML dele.</summary>
        public static T ConvertStringXMLToObject<T>(this string xml) where T : class
        {
            if (string.IsNullOrWhiteSpace(xml))
                return null;
            try
            {
                using (var leitor = new StringReader(xml))
                    return (T)new XmlSerializer(typeof(T)).Deserialize(leitor);
            }
            catch (System.InvalidOperationException)
            {
                return null;
            }
        }
    }
}
