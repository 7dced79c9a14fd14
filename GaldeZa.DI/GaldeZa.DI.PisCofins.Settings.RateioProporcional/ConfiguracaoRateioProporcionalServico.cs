/*
 * Service over proportional-apportionment configurations: it lists an entity's configurations,
 * saves one and refreshes its children, checks whether an entity already has a configuration of a
 * given type, replicates one configuration to other entities inside a single transaction, and
 * flattens child rows into string lists. Replication builds fresh objects, copies the type and
 * child values, and leaves it to the parent's add handler to stamp the new ID into the copied
 * children. Setting StateRecord to Normal after loading or saving marks the objects as unchanged
 * for later saves.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.PisCofins.Settings.RateioProporcional
{
    public class ConfiguracaoRateioProporcionalServico
    {
        /// <summary>
        /// Filters on EntidadeId, then sets each result to Normal so a later save treats it as
        /// unchanged. An entity with no rows gives an empty list.
        /// </summary>
        public List<ConfiguracaoRateioProporcional> ObterConfiguracoesRateioPor(int entidadeId)
        {
            List<ConfiguracaoRateioProporcional> configuracaoRateios = DBTaxOne.GetAll<ConfiguracaoRateioProporcional>(new KeyValuePair<string, dynamic>(ConfiguracaoRateioProporcional.FieldsName.EntidadeId, entidadeId)).ToList();
            configuracaoRateios.ForEach(c => c.StateRecord = eState.Normal);
            return configuracaoRateios;
        }

        /// <summary>
        /// After Save the children are reloaded, so the lists hold the stored rows with their
        /// database IDs, and the parent and every child are set back to Normal. The reload replaces
        /// the lists the caller passed in.
        /// </summary>
        public void SalvarConfiguracaoRateioProporcional(ConfiguracaoRateioProporcional configuracaoRateioProporcional)
        {
            DBTaxOne.Save(configuracaoRateioProporcional);
            configuracaoRateioProporcional.CarregarConfiguracaoCFOP();
            configuracaoRateioProporcional.CarregarConfiguracaoContaContabil();
            configuracaoRateioProporcional.StateRecord = eState.Normal;
            configuracaoRateioProporcional.ConfiguracoesRateioProporcionalCFOP.ForEach(c => c.StateRecord = eState.Normal);
            configuracaoRateioProporcional.ConfiguracoesRateioProporcionalContaContabil.ForEach(c => c.StateRecord = eState.Normal);
        }

        /// <summary>
        /// Builds a query with one condition on EntidadeId and one on TipoConfiguracao and returns
        /// true if it yields any row; the rows themselves are discarded.
        /// </summary>
        public bool VerificarExisteConfiguracao(int entidadeId, int tipoConfiguracao)
        {
            ConfiguracaoRateioProporcional configuracao = DBTaxOne.CreateObject<ConfiguracaoRateioProporcional>();
            TableQuery query = new TableQuery(configuracao, false);
            query.Wheres.Add(new WhereCollection(new QueryParam(configuracao.Collumns[ConfiguracaoRateioProporcional.FieldsName.EntidadeId], eCondition.Equal, entidadeId)));
            query.Wheres.Add(new WhereCollection(new QueryParam(configuracao.Collumns[ConfiguracaoRateioProporcional.FieldsName.TipoConfiguracao], eCondition.Equal, tipoConfiguracao)));
            return configuracao.FillCollection<ConfiguracaoRateioProporcional>(query).ToList().Any();
        }

        /// <summary>
        /// Inside one TransManager scope each entity gets a new configuration with the existing
        /// type and copies of the existing children, and Add fires the save handler that writes
        /// those children. Complete is reached only when every entity passes; if CopiarConfiguracao
        /// throws for the third of five entities, Complete is skipped. An empty entity list
        /// completes with nothing written. Children come from configuracaoExistente's lists as they
        /// stand, so they must be loaded beforehand.
        /// </summary>
        public void ReplicarConfiguracao(ConfiguracaoRateioProporcional configuracaoExistente, List<Entidades.Entidade> entidades)
        {
            using (TransManager trans = TransManager.GetTrans())
            {
                foreach (Entidades.Entidade entidade in entidades)
                {
                    ConfiguracaoRateioProporcional novaConfiguracao = DBTaxOne.CreateObject<ConfiguracaoRateioProporcional>();
                    CopiarConfiguracao(novaConfiguracao, configuracaoExistente, entidade);
                    CopicarConfiguracaoCFOP(novaConfiguracao, configuracaoExistente);
                    CopicarConfiguracaoContaContabil(novaConfiguracao, configuracaoExistente);
                    novaConfiguracao.Add();
                }
                trans.Complete();
            }
        }

        /// <summary>
        /// Sets entity and type, then throws if that entity already has a configuration of this
        /// type. The enum cast makes the message show the type's member name when the value is
        /// defined, and the bare number otherwise.
        /// </summary>
        private void CopiarConfiguracao(ConfiguracaoRateioProporcional novaConfiguracao, ConfiguracaoRateioProporcional configuracaoExistente, Entidades.Entidade entidade)
        {
            novaConfiguracao.EntidadeId = entidade.ID;
            novaConfiguracao.TipoConfiguracao = configuracaoExistente.TipoConfiguracao;

            if (this.VerificarExisteConfiguracao(novaConfiguracao.EntidadeId, novaConfiguracao.TipoConfiguracao))
                throw new Exception(String.Format("Já existe uma configuração do tipo {0} para a entidade {1}.", (ConfiguracaoRateioProporcionalEnum)novaConfiguracao.TipoConfiguracao, entidade.RazaoSocial));
        }

        /// <summary>
        /// Only the CFOP code and description are copied; ID and parent key are left for the
        /// database and the parent's add handler.
        /// </summary>
        private void CopicarConfiguracaoCFOP(ConfiguracaoRateioProporcional novaConfiguracao, ConfiguracaoRateioProporcional configuracaoExistente)
        {
            foreach (ConfiguracaoRateioProporcionalCFOP configuracaoExistenteCFOP in configuracaoExistente.ConfiguracoesRateioProporcionalCFOP)
            {
                ConfiguracaoRateioProporcionalCFOP novaConfiguracaoCFOP = DBTaxOne.CreateObject<ConfiguracaoRateioProporcionalCFOP>();
                novaConfiguracaoCFOP.CFOP = configuracaoExistenteCFOP.CFOP;
                novaConfiguracaoCFOP.CFOPDescricao = configuracaoExistenteCFOP.CFOPDescricao;
                novaConfiguracao.ConfiguracoesRateioProporcionalCFOP.Add(novaConfiguracaoCFOP);
            }
        }

        /// <summary>
        /// Copies code, name and TipoRateio; as with CFOP rows, the keys are left unset until the
        /// parent's add handler runs.
        /// </summary>
        private void CopicarConfiguracaoContaContabil(ConfiguracaoRateioProporcional novaConfiguracao, ConfiguracaoRateioProporcional configuracaoExistente)
        {
            foreach (ConfiguracaoRateioProporcionalContaContabil configuracaoExistenteContaContabil in configuracaoExistente.ConfiguracoesRateioProporcionalContaContabil)
            {
                ConfiguracaoRateioProporcionalContaContabil novaConfiguracaoContaContabil = DBTaxOne.CreateObject<ConfiguracaoRateioProporcionalContaContabil>();
                novaConfiguracaoContaContabil.ContaContabil = configuracaoExistenteContaContabil.ContaContabil;
                novaConfiguracaoContaContabil.NomeContaContabil = configuracaoExistenteContaContabil.NomeContaContabil;
                novaConfiguracaoContaContabil.TipoRateio = configuracaoExistenteContaContabil.TipoRateio;
                novaConfiguracao.ConfiguracoesRateioProporcionalContaContabil.Add(novaConfiguracaoContaContabil);
            }
        }

        /// <summary>
        /// Returns the codes in input order with duplicates kept; an empty input gives an empty
        /// list, and a null one throws when the foreach enumerates it.
        /// </summary>
        public List<string> ObterCFOPS(List<ConfiguracaoRateioProporcionalCFOP> configuracoesRateioCFOP)
        {
            List<string> ListaCFOPS = new List<string>();

            foreach (ConfiguracaoRateioProporcionalCFOP configuracaoRateioCFOP in configuracoesRateioCFOP)
            {
                ListaCFOPS.Add(configuracaoRateioCFOP.CFOP);
            }

            return ListaCFOPS;
        }
        /// <summary>
        /// Same projection for account codes: input order, duplicates kept, empty in gives empty
        /// out.
        /// </summary>
        public List<string> ObterListaContasContabeis(List<ConfiguracaoRateioProporcionalContaContabil> configuracoesRateioContaContabil)
        {
            List<string> listaContasContabeis = new List<string>();

            foreach (ConfiguracaoRateioProporcionalContaContabil configuracaoRateioContaContabil in configuracoesRateioContaContabil)
            {
                listaContasContabeis.Add(configuracaoRateioContaContabil.ContaContabil);
            }

            return listaContasContabeis;
        }
    }
}
