/*
 * Groups a Plots adapter, a TableQuery and a MovimentPlotLow adapter into one internal object. The
 * constructor only stores the three arguments without null checks, and all three stay settable
 * afterwards.
 */
#region

using Obberel.DI;
using GaldeZa.DI.PisCofins.Settings.IntegracaoRealtyOne.Modelos;

#endregion

namespace GaldeZa.DI.PisCofins.Settings.IntegracaoRealtyOne.Repositorio
{
    internal class ConsultaDoRecebimento
    {
        public ConsultaDoRecebimento (Plots plots, TableQuery tableQuery, MovimentPlotLow movimentPlotLow)
        {
            Plots = plots;
            TableQuery = tableQuery;
            MovimentPlotLow = movimentPlotLow;
        }

        public Plots           Plots           { get; set; }
        public TableQuery      TableQuery      { get; set; }
        public MovimentPlotLow MovimentPlotLow { get; set; }
    }
}
