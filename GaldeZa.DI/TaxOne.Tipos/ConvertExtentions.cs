using System;
using System.Globalization;
using System.Linq;

namespace TaxOne.Tipos
{
    /// <summary>
    /// Conversões entre os tipos que os campos, as linhas do banco e os arquivos trazem.
    /// Nulo, DBNull e texto vazio dão o valor padrão do tipo (texto vazio para string);
    /// números e datas em texto seguem a cultura corrente.
    /// </summary>
    public static class ConvertExtentions
    {
        /// <summary>O primeiro item, ou um novo quando não há.</summary>
        public static T PrimeiroOuNovoObjeto<T>(this System.Collections.Generic.IEnumerable<T> itens) where T : new() => itens.FirstOrDefault() ?? new T();

        /// <summary>Se o valor é um dos dados.</summary>
        public static bool In<T>(this T valor, params T[] valores) => valores.Contains(valor);

        /// <summary>O valor da propriedade pública com esse nome; nulo quando o objeto não a tem.</summary>
        public static object GetProperty(this object objeto, string nome) => objeto?.GetType().GetProperty(nome)?.GetValue(objeto);

        public static T To<T>(this object value)
        {
            return (T)To(value, typeof(T));
        }

        public static object To(this object value, Type tipo)
        {
            var destino = Nullable.GetUnderlyingType(tipo) ?? tipo;
            var texto = value as string;

            if (value == null || value is DBNull || (texto != null && texto.Trim().Length == 0 && destino != typeof(string)))
            {
                if (destino == typeof(string))
                    return string.Empty;
                return tipo.IsValueType && destino == tipo ? Activator.CreateInstance(tipo) : null;
            }

            if (tipo.IsInstanceOfType(value))
                return value;

            if (destino.IsEnum)
            {
                if (texto != null && !int.TryParse(texto, out _))
                    return System.Enum.Parse(destino, texto.Trim(), true);
                return System.Enum.ToObject(destino, Convert.ChangeType(value, System.Enum.GetUnderlyingType(destino), CultureInfo.CurrentCulture));
            }

            if (destino == typeof(bool) && texto != null)
            {
                switch (texto.Trim().ToUpperInvariant())
                {
                    case "1": case "S": case "SIM": case "Y": case "YES": case "TRUE": return true;
                    default: return false;
                }
            }

            if (texto != null)
                texto = texto.Trim();

            if (value is System.Enum && destino != typeof(string))
                value = Convert.ChangeType(value, System.Enum.GetUnderlyingType(value.GetType()));

            return Convert.ChangeType(texto ?? value, destino, CultureInfo.CurrentCulture);
        }
    }
}
