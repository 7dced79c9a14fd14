/*
 * Service for the Convenio 201/2017 setup. The constructor resolves the repositories once. One
 * method returns every stored model-per-entity row. The other asks the item-property repository
 * for the properties of one SAP company, chosen by the entity's CompanyDb.
 */
using System.Collections.Generic;
using System.Linq;
using Obberel.DI.B1;
using Obberel.DI.B1.Extension;
using GaldeZa.DI.Core;
using GaldeZa.DI.Entidades;
using GaldeZa.Dominio.Sbo.Empresas;
using GaldeZa.Dominio.Sbo.Produtos;
using GaldeZa.Dominio.Sbo.Usuarios;
using GaldeZa.Ecf.UI;
using GaldeZa.Infra.Sbo.Produtos;
using GaldeZa.Infra.Sbo.Usuarios;

namespace GaldeZa.DI.Convenio.Convenio201_2017
{
    public class Convenio2012017MoleloFATServico
    {
        private readonly ITodosOsItensPropriedade _todosOsItensPropriedade;
        private readonly ITodosOsUsuariosDoSap _todosOsUsuariosDoSap;

        /// <summary>
        /// Both repositories come from the Resolve extension on this instance. Construction
        /// therefore depends on whatever container that extension uses being ready.
        /// </summary>
        public Convenio2012017MoleloFATServico()
        {
            _todosOsItensPropriedade = this.Resolve<TodosOsItensPropriedade>();
            _todosOsUsuariosDoSap = this.Resolve<TodosOsUsuariosDoSap>();
        }

        public List<Convenio2012017MoleloFAT> ObterConfiguracaoConvenio2012017MoleloFAT()
        {
            // Loads every row of the table with no filter and copies them into a mutable list, so
            // that ForEach can update each row.
            List<Convenio2012017MoleloFAT> convenio2012017MoleloFATS = DBGaldeZa.GetAll<Convenio2012017MoleloFAT>().ToList();
            
            // Each loaded row is given the seStateOld record state before the list is returned.
            // Callers therefore receive every row in that state, whatever state GetAll left it in.
            convenio2012017MoleloFATS.ForEach(c => c.StateRecord = Obberel.DI.eState.seStateOld);
            
            return convenio2012017MoleloFATS;
        }

        /// <summary>
        /// Returns the domain ItemPropriedade type. The full namespace is needed because a table
        /// adapter with the same name exists in this namespace.
        /// </summary>
        public IReadOnlyCollection<GaldeZa.Dominio.Sbo.Produtos.ItemPropriedade> ObterItensPropriedade(Entidade entidade)
        {
            // Only CompanyDb is copied from the entity, so the repository sees a company object
            // with no other members set.
            var empresaDoSap = new EmpresaDoSap()
            {
                CompanyDb = entidade.CompanyDb,
            };

            return _todosOsItensPropriedade.ObterTodos(empresaDoSap);
        }
    }
}
