/*
 * Defines a contract to read the M200 records for a setting, and to save spreadsheet tables under
 * a given parent M210.
 */
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.PisCofins.Settings.Servicos
{
    public interface IRegistroM230ContribuicoesServico
    {
        List<PisCofinsM200> ObterRegistrosM200(PisCofinsSetting pisCofinsSetting);
        void SalvarPorPlanilha(IEnumerable<DataTable> tabelas, PisCofinsM210 m210Pai, PisCofinsSetting pisCofinsSetting);
    }
}
