/*
 * Loads an Entidade by ID, makes sure its company is connected through SboCompanyService, and then
 * checks or creates user fields on that company with UserFieldsCreateProxy. Both methods throw
 * when the entity ID does not exist.
 */
using GaldeZa.DI.Entidades;
using System.Collections.Generic;
using GaldeZa.DI.Sbo;

namespace GaldeZa.DI.SboUserFields
{
    public class UserFieldService
    {
        /// <summary>
        /// Maps a table to a user field that must exist on it. It currently holds one pair, OINV
        /// with WB_RouteNumber.
        /// </summary>
        Dictionary<string, string> _tabelasCamposMDFe = new Dictionary<string, string> { { "OINV", "WB_RouteNumber" } };

        public void VerificarSeCamposDeUsuarioMDFeExistem(int entidadeId)
        {
            var entidade = DBTaxOne.CreateObject<Entidade>();
            entidade.ID = entidadeId;

            if (!entidade.GetByKey())
            {
                throw new System.Exception(string.Format("Não foi encontrado entidade com o ID [{0}].", entidadeId));
            }

            // AddCompany keeps an existing connection or opens a new one, so the lookup by
            // CompanyDb on the next line finds an entry.
            SboCompanyService.Instance.AddCompany(entidade);

            var userField = new UserFieldsCreateProxy(SboCompanyService.Instance[entidade.CompanyDb]);

            foreach (KeyValuePair<string, string> pair in _tabelasCamposMDFe)
            {
                // The first missing field stops the check with an exception that asks for the
                // fields to be created from the entity registration screen.
                if (!userField.ExistUserField(pair.Key, pair.Value))
                {
                    throw new System.Exception("Alguns Campos de usuários não foram criados. Para criar os campos basta ir em : Configurações Gerais -> Cadastro de Entidade e clikar em criar campos.");
                }
            }

        }
        
        public void CriarCamposUsuarioNomeCPFMotoristaMDFE(int entidadeId)
        {
            var entidade = DBTaxOne.CreateObject<Entidade>();
            entidade.ID = entidadeId;

            if (!entidade.GetByKey())
            {
                throw new System.Exception(string.Format("Não foi encontrado entidade com o ID [{0}].", entidadeId));
            }

            SboCompanyService.Instance.AddCompany(entidade);

            var userField = new UserFieldsCreateProxy(SboCompanyService.Instance[entidade.CompanyDb]);

            // The field creation is left entirely to the proxy, on the connection obtained above.
            userField.CriarCamposUsuarioNomeCPFMotoristaMDFE();
        }

    }
}
