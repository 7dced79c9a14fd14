namespace Obberel.Framework
{
    /// <summary>A conversão do framework é a de TaxOne.Tipos; sem <c>this</c>, para não concorrer com ela nos arquivos que abrem os dois.</summary>
    public static class ConvertExtentions
    {
        public static T To<T>(object value) => global::TaxOne.Tipos.ConvertExtentions.To<T>(value);
    }
}
