/*
 * Imports CashOne Z reductions by running Sp_IntegraReducaoCashOne in a SQL Server batch. Neither
 * Excute nor Count uses the entity argument.
 */
namespace GaldeZa.DI.DataImport
{
    using GaldeZa.DI.Entidades;

    using Obberel.DI;

    public class CashOneMovImport : IImport
    {
        public string Name
        {
            get
            {
                return "Importação das Reduções Z do CashOne";
            }
        }

        public string Description
        {
            get
            {
                return "Importa as movimentações que estão presentes no banco de dados SBO_CashOne de integração.";
            }
        }

        public bool ByEntity
        {
            get
            {
                return false;
            }
        }

        public void Excute(Entidade entidade)
        {
            // The batch checks sys.databases first, so on a server without an SBO_CashOne database
            // the procedure is simply skipped.
            string cmdCashOne = @"IF EXISTS(SELECT * FROM sys.databases t0 Where t0.name = 'SBO_CashOne')
            begin
	            exec [Sp_IntegraReducaoCashOne]
            end";

            Connection.Instance.SqlServerExecute(cmdCashOne);
        }
        public int Count(Entidade entidade)
        {
            return -1;
        }
    }
}
