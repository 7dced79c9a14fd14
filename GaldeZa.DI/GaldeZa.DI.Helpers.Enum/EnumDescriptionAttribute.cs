using System;
using System.ComponentModel;

namespace GaldeZa.DI.Helpers.Enum
{
    /// <summary>
    /// O código que o leiaute da declaração dá ao item do enum ([EnumDescription(2)]; null quando o item
    /// não tem código). É um DescriptionAttribute: GetDescription e ObterDescricao o leem.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EnumDescriptionAttribute : DescriptionAttribute
    {
        public EnumDescriptionAttribute(object valor) : base(valor?.ToString())
        {
            Valor = valor;
        }

        public object Valor { get; }
    }
}
