/*
 * Saves DIMPRegistro0100 records and carries each save or removal on to the DIMPRegistro0105
 * children in their DIMPRegistros0105. The children are handled by a DIMPRegistro0105Servico that
 * the constructor pulls from the Ninject kernel. Saves write the parents first, setting each
 * written one back to Normal, and then hand the parents to the 0105 service. Removal deletes every
 * parent's children before the parents themselves.
 */
using LinqToDB.Mapping;
using Ninject;
using System.Linq;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.Sbo.Empresas;
using TaxOne.Ecf.UI;
using TaxOne.Infra.BancoDeDados;

namespace GaldeZa.DI.DIMP.Infra
{
    public class DIMPRegistro0100Servico : RepositorioDoDbTaxOne<DIMPRegistro0100>, IDIMPRegistro0100Servico
    {
        private const string _nomeDaTabela = "DIMPRegistro0100";
        /// <summary>
        /// This is a concrete service resolved in the constructor, not passed in as a parameter.
        /// </summary>
        private readonly DIMPRegistro0105Servico _registro0105Servico;

        public DIMPRegistro0100Servico(IControleDeTransacao controleDeTransacao,
                                            IEmpresaDoSapConectada empresaDoSapConectada)
            : base(controleDeTransacao, empresaDoSapConectada)
        {
            // Uses Ninject's Get on the kernel returned by CurrentKernel, so resolution depends on
            // that kernel's bindings at construction time.
            _registro0105Servico = this.CurrentKernel().Get<DIMPRegistro0105Servico>();
        }

        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            fluentMappingBuilder.Entity<DIMPRegistro0100>()
                .HasTableName(_nomeDaTabela)
                .HasPrimaryKey(c => c.Id)
                .HasIdentity(c => c.Id)
                .Ignore(c => c.PropertyChangingNotify)
                .Ignore(c => c.PropertyChangedNotify)
                .Ignore(c => c.InicialFieldName)
                .Ignore(c => c.TableAdapterLog)
                .Ignore(c => c.WithoutNotLock)
                .Ignore(c => c.InicialValues)
                .Ignore(c => c.LogCollection)
                .Ignore(c => c.InicialValue)
                .Ignore(c => c.SchemaTable)
                .Ignore(c => c.StateRecord)
                .Ignore(c => c.LockNotify)
                .Ignore(c => c.KeyFields)
                .Ignore(c => c.TableName)
                .Ignore(c => c.Collumns)
                .Ignore(c => c.AutoLog)
                .Ignore(c => c.DataRow)
                .Ignore(c => c.DBName);
        }

        public void Incluir(DIMPRegistro0100 registro)
        {
            if (registro == null) return;
            base.Incluir(new DIMPRegistro0100[] { registro });
            registro.StateRecord = Obberel.DI.eState.Normal;
        }

        public void IncluirEmLote(DIMPRegistro0100[] registros)
        {
            if (registros == null) return;
            base.IncluirEmLote(registros);
            registros.ToList().ForEach(c => c.StateRecord = Obberel.DI.eState.Normal);
        }

        public void Atualizar(DIMPRegistro0100[] registros)
        {
            if (registros == null) return;
            base.Atualizar(registros);
            registros.ToList().ForEach(c => c.StateRecord = Obberel.DI.eState.Normal);
        }

        public void Remover(DIMPRegistro0100[] registros)
        {
            if (registros == null) return;
            // Children go first, so no 0105 rows are left behind for 0100 rows that are already
            // deleted.
            RemoverVinculados(registros);
            base.Remover(registros);
        }

        public void IncluirEAtualizarRegistros(DIMPEscrituracao escrituracao)
        {
            IncluirEmLote(escrituracao.DIMPRegistros0100.Where(c => c.StateRecord == Obberel.DI.eState.Inserted).ToArray());

            Atualizar(escrituracao.DIMPRegistros0100.Where(c => c.StateRecord == Obberel.DI.eState.Updated).ToArray());

            // All 0100 records are passed, not only the changed ones, so the 0105 service also
            // checks the children of parents left in Normal state.
            _registro0105Servico.IncluirEAtualizarRegistros(escrituracao.DIMPRegistros0100.ToArray());
        }

        public void IncluirEAtualizarRegistro(DIMPRegistro0100 registro)
        {
            if (registro.StateRecord.Equals(Obberel.DI.eState.Inserted))
            {
                // This uses a one-element batch insert, unlike Incluir, which calls base.Incluir.
                base.IncluirEmLote(new DIMPRegistro0100[] { registro });
                registro.StateRecord = Obberel.DI.eState.Normal;
            }
            else if (registro.StateRecord.Equals(Obberel.DI.eState.Updated))
            {
                base.Atualizar(new DIMPRegistro0100[] { registro });
                registro.StateRecord = Obberel.DI.eState.Normal;
            }

            // The children are saved whatever the parent's state, and after the parent write, so a
            // newly inserted parent is stored before its children.
            _registro0105Servico.IncluirEAtualizarRegistros(registro);
        }

        private void RemoverVinculados(DIMPRegistro0100[] registros)
        {
            // Makes one 0105 Remover call per parent; each item's DIMPRegistros0105 must be
            // non-null.
            foreach (DIMPRegistro0100 item in registros)
            {
                _registro0105Servico.Remover(item.DIMPRegistros0105.ToArray());
            }
        }
    }
}
