/*
 * Imports NF-e keys for one entity by running the stored procedure Sp_IntegraChavesAgl on the
 * current connection, using HANA or SQL Server call syntax as the connection requires.
 */
namespace GaldeZa.DI.DataImport
{
    using GaldeZa.DI.Entidades;
    using Obberel.DI;
    using GaldeZa.Tipos;

    public class AglMovImport : IImport
    {
        public string Name
        {
            get
            {
                return "Importação de Chaves da NFe";
            }
        }

        public string Description
        {
            get
            {
                return "Importa os dados das Notas Fiscais Eletrônicas das tabelas dos softwares da AGL para as tabelas do GaldeZa.";
            }
        }

        public bool ByEntity
        {
            get
            {
                return true;
            }
        }

        public void Excute(Entidade entidade)
        {
            // On HANA the procedure is called with CALL and the entity ID as a positional
            // argument; the early return stops the SQL Server exec below from also running.
            if (Connection.Instance.IsHana)
            {
                var cmd = "Call \"Sp_IntegraChavesAgl\"({0}) \n".Fmt(entidade.ID);
                Connection.Instance.SqlServerExecute(cmd);                

                return;
            }

            string cmdChaves = string.Format(" exec [dbo].[Sp_IntegraChavesAgl] @Entidade = {0}", entidade.ID);
            Connection.Instance.SqlServerExecute(cmdChaves);
        }

        /// <summary>
        /// Returns -1 for every entity without querying anything.
        /// </summary>
        public int Count(Entidade entidade)
        {
            return -1;
        }
    }
}
