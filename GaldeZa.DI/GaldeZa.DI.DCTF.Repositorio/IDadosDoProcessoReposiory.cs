/*
 * Storage for DCTF suspensions: debts read by debit-setting id, suspension lists per debt and
 * suspended debts per list, with save and remove for each. It also removes a list together with
 * its debts and imports spreadsheet DataTables under a debit-setting id.
 */
using System.Collections.Generic;
using System.Data;
using GaldeZa.DI.DCTF.Layout.JSON;
using GaldeZa.DI.DCTF.Settings;

namespace GaldeZa.DI.DCTF.Repositorio
{
    public interface IDadosDoProcessoRepository
    {
        List<MovDctfRegistro> GetDebitosByDebitoSettingId(int debitoSettingId);

        List<ListaSuspensoes> GetListaSuspensoesByDebitos(int debitoId);

        List<ListaDebitosSuspensos> GetListaDebitosSuspensosByListaSuspensaoId(int listaSuspensaoId);

        void SaveListaSuspensoes(ListaSuspensoes listaSuspensoes);

        void SaveDebitosSuspensos(ListaDebitosSuspensos debitosSuspensos);

        void RemoverListaSuspensoes(ListaSuspensoes listaSuspensoes);

        void RemoverDebitosSuspensos(ListaDebitosSuspensos debitosSuspensos);

        /// <summary>
        /// Takes only the list id, unlike the two removals above that take whole objects.
        /// </summary>
        void RemoverListaSuspensaoComDebitos(int listaSuspensaoId);

        void ImportarPlanilha(List<DataTable> dataTables, int debitoSettingId);
    }
}
