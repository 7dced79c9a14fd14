/*
 * Thin front over TabelaLogDeRelacao. The constructor wires a relation log onto an adapter and
 * remembers which column to filter by, and ObterLogsPorId returns the log rows whose column
 * matches the id. The static method only sets the database name before wiring.
 */
using Obberel.DI;
using System.Data;
using GaldeZa.DI.LogTables.TabelaDeRelacaoLog;

namespace GaldeZa.DI.LogTables
{
    public class ServicoLogDeRelacao
    {

        private readonly TableAdapter _tableAdapter;
        private readonly TabelaLogDeRelacao _tabelaDeLog;
        private readonly string _campoParaVerificar;

        /// <summary>
        /// Unlike the static method, this constructor does not set DBName. Each construction
        /// attaches another set of handlers, so two services on one adapter write two log rows per
        /// change.
        /// </summary>
        public ServicoLogDeRelacao(TableAdapter tableAdapter, string campoParaVerificar)
        {
            _tableAdapter = tableAdapter;
            _campoParaVerificar = campoParaVerificar;
            _tabelaDeLog = new TabelaLogDeRelacao(_tableAdapter);
        }

        public static void CriarTabelaDeLogDaRelacao(TableAdapter tableAdapter)
        {
            tableAdapter.DBName = DBGaldeZa.DBName();
            new TabelaLogDeRelacao(tableAdapter);
        }

        public DataTable ObterLogsPorId(object id)
        {
            return _tabelaDeLog.ObterLogDeRelacao(_campoParaVerificar, id);
        }
    }
}
