using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace TaxOne.Tipos
{
    public static class Enums
    {
        /// <summary>O texto do atributo Description (ou EnumDescription) do item; sem ele, o nome do item.</summary>
        public static string GetDescription(this System.Enum valor)
        {
            var campo = valor.GetType().GetField(valor.ToString());
            var descricao = campo?.GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault();
            return descricao != null ? descricao.Description : valor.ToString();
        }

        /// <summary>O nome do item como o XML o escreve (XmlEnum); sem ele, o nome do item.</summary>
        public static string ParseEnumToString(this System.Enum valor)
        {
            var campo = valor.GetType().GetField(valor.ToString());
            var xml = campo?.GetCustomAttributes(typeof(XmlEnumAttribute), false).OfType<XmlEnumAttribute>().FirstOrDefault();
            return xml?.Name ?? valor.ToString();
        }
    }
}
