/*
 * T must derive from TableAdapter and have a public parameterless constructor.
 */
using Obberel.DI;

namespace GaldeZa.DI.Helpers
{
    public interface IExportarExcel<T> where T : TableAdapter, new()
    {
        void ExportarExcel(ParametrosExcel<T> parametros);
    }
}
