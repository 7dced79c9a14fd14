/*
 * Defines a contract to read the M600 records for a setting, and to save spreadsheet tables under
 * a given parent M610.
 */
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.PisCofins.Settings.Servicos
{
    public interface IRegistroM630ContribuicoesServico
    {
        List<PisCofinsM600> ObterRegistrosM600(PisCofinsSetting pisCofinsSetting);
        void SalvarPorPlanilha(IEnumerable<DataTable> tabelas, PisCofinsM610 m610Pai, PisCofinsSetting pisCofinsSetting);
    }
}
