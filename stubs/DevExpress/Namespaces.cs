// Substituto dos componentes DevExpress: os arquivos do produto só abrem estes namespaces (os
// métodos que chamam neles vêm das extensões do próprio produto). Cada namespace existe aqui para
// que esses "using" compilem; nada mais da DevExpress é usado.
namespace DevExpress.Utils.Extensions
{
    internal static class Marca
    {
    }
}

namespace DevExpress.XtraRichEdit.Model
{
    internal static class Marca
    {
    }
}

namespace DevExpress.XtraReports.Native.Data
{
    internal static class Marca
    {
    }
}

namespace DevExpress.Export.Xl
{
    internal static class Marca
    {
    }
}
