using System;
using System.Data;
using System.Globalization;

namespace GaldeZa.Dominio.Sbo
{
    /// <summary>Lê uma linha de consulta num modelo: cada coluna vai à propriedade de mesmo nome, convertida ao tipo dela; nulos ficam no padrão.</summary>
    public static class LeitorDeRegistros
    {
        public static T Ler<T>(IDataRecord reader) where T : new()
        {
            var modelo = new T();
            for (var i = 0; i < reader.FieldCount; i++)
            {
                var propriedade = typeof(T).GetProperty(reader.GetName(i));
                var valor = reader.GetValue(i);
                if (propriedade == null || !propriedade.CanWrite || valor is DBNull)
                    continue;
                var tipo = Nullable.GetUnderlyingType(propriedade.PropertyType) ?? propriedade.PropertyType;
                propriedade.SetValue(modelo, tipo == typeof(bool) && valor is string texto
                    ? texto == "Y" || texto == "1"
                    : Convert.ChangeType(valor, tipo, CultureInfo.InvariantCulture));
            }
            return modelo;
        }
    }
}
