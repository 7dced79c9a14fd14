/*
 * Runs the stored procedure Sp_IntegraChaveMasterMaq for one entity, which does all the work; no
 * row count is computed beforehand.
 */
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Helpers;
using Obberel.DI;

namespace GaldeZa.DI.DataImport
{
    public class MasterMaqImport : IImport
    {
        public string Name => "Importação de Chaves da NFe";

        public string Description => "Importa os dados das Notas Fiscais Eletrônicas das tabelas dos softwares da AGL para as tabelas do TaxOne.";

        public bool ByEntity => true;

        public void Excute(Entidade entidade)
        {
            // The entity ID goes into the command unquoted as the @Entidade argument, e.g. ID 3
            // gives @Entidade = 3.
            var query = string.Format(@" exec [dbo].[Sp_IntegraChaveMasterMaq] @Entidade = {0}", entidade.ID);

            Connection.Instance.SqlServerExecute(query);
        }

        public int Count(Entidade entidade)
        {
            // Returns -1 without querying.
            return -1;
        }
    }
}
