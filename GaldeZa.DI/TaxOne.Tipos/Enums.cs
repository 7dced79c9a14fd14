using System;
using System.ComponentModel;
using System.Reflection;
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

        /// <summary>Um código que o leiaute escreve como texto (o CFOP da NF-e 3.10) já é o que o XML traz.</summary>
        public static string ParseEnumToString(this string valor) => valor;

        /// <summary>
        /// O item do enum de um esquema XML cujo nome no XML (XmlEnum) ou no código é o valor dado; se não
        /// houver, o erro diz o valor, o elemento do XML e o campo da tabela de onde ele veio.
        /// </summary>
        public static T ParseEnumItem<T>(this string valor, string elemento, string tabela, string campo) where T : struct
        {
            foreach (var item in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var xml = item.GetCustomAttributes(typeof(XmlEnumAttribute), false).OfType<XmlEnumAttribute>().FirstOrDefault();
                if ((xml?.Name ?? item.Name) == valor)
                    return (T)item.GetValue(null);
            }
            throw new ArgumentException($"O valor '{valor}' não é aceito em {elemento} (tabela {tabela}, campo {campo}).");
        }
    }
}
