/*
 * Stores DIMPRegistro1200 rows and passes each row's DIMPRegistro1220 children to a
 * DIMPRegistro1220Servico resolved from the kernel. Saves work from parent to child: the parents
 * marked Insert or Update are written first, and then every parent is given to the child service,
 * which copies the parent Id into its children and writes them. Removal runs the other way round,
 * deleting the children before the parents. Each write resets StateRecord to None.
 */
using Ninject;
using Obberel.DI;
using GaldeZa.Infra.BancoDeDados;
using System;
using System.Linq;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.Sbo.Empresas;
using GaldeZa.Ecf.UI;
using LinqToDB;
using LinqToDB.Mapping;

namespace GaldeZa.DI.DIMP.Infra
{
    public class DIMPRegistro1200Servico : RepositorioDoDbGaldeZa<DIMPRegistro1200>, IDIMPRegistro1200Servico
    {
        private const string _nomeDaTabela = "DIMPRegistro1200";
        private readonly DIMPRegistro1220Servico _registro1220Servico;

        public DIMPRegistro1200Servico(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaDoSapConectada) : base(controleDeTransacao, empresaDoSapConectada)
        {
            // The child service is taken from the current Ninject kernel when this object is
            // built, not passed in through the constructor.
            _registro1220Servico = this.CurrentKernel().Get<DIMPRegistro1220Servico>();
        }

        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            // Apart from the type and table name, this mapping is the same as in the sibling
            // services, with StateRecord kept off the table.
            fluentMappingBuilder.Entity<DIMPRegistro1200>().HasTableName(_nomeDaTabela)
                                    .HasPrimaryKey(c => c.Id).HasIdentity(c => c.Id)
                                    .Ignore(c => c.PropertyChangingNotify).Ignore(c => c.PropertyChangedNotify).Ignore(c => c.InicialFieldName)
                                    .Ignore(c => c.TableAdapterLog).Ignore(c => c.WithoutNotLock).Ignore(c => c.InicialValues)
                                    .Ignore(c => c.LogCollection).Ignore(c => c.InicialValue).Ignore(c => c.SchemaTable)
                                    .Ignore(c => c.StateRecord).Ignore(c => c.LockNotify).Ignore(c => c.KeyFields)
                                    .Ignore(c => c.TableName).Ignore(c => c.Collumns).Ignore(c => c.AutoLog)
                                    .Ignore(c => c.DataRow).Ignore(c => c.DBName); ;
        }

        public void Incluir(DIMPRegistro1200 registro)
        {
            if (registro == null)
                return;
            base.Incluir(new [] { registro });
            // Resetting the flag keeps later batch saves from writing this record again.
            registro.StateRecord = eState.None;
        }

        public void IncluirEmLote(DIMPRegistro1200[] registros)
        {
            if (registros == null)
                return;
            base.IncluirEmLote(registros);
            registros.ToList().ForEach(c => { c.StateRecord = eState.None; });
        }

        public void Atualizar(DIMPRegistro1200[] registros)
        {
            if (registros == null)
                return;
            base.Atualizar(registros);
            registros.ToList().ForEach(c => { c.StateRecord = eState.None; });
        }

        public void Remover(DIMPRegistro1200[] registros)
        {
            if (registros == null)
                return;
            // Children are deleted first, so no DIMPRegistro1220 row is left pointing at a deleted
            // parent. Each parent's DIMPRegistros1220 must not be null.
            RemoverVinculado(registros);
            base.Remover(registros);
        }

        public void IncluirEAtualizarRegistros(DIMPEscrituracao escrituracao)
        {
            // Example: one parent in Insert and one in Update, each with two children in Insert.
            // Each parent is written by its own call and marked None, and then all four children
            // are inserted with their parent's Id.
            IncluirEmLote(escrituracao.DIMPRegistros1200.Where(c => c.StateRecord == eState.Insert).ToArray());
            Atualizar(escrituracao.DIMPRegistros1200.Where(c => c.StateRecord == eState.Update).ToArray());

            // The whole list is passed on, including parents marked None, so the children of an
            // unchanged parent are still saved.
            _registro1220Servico.IncluirEAtualizarRegistros(escrituracao.DIMPRegistros1200.ToArray());
        }

        public void IncluirOuAtualizarRegistro(DIMPRegistro1200 registro)
        {
            if (registro == null)
                return;

            if (registro.StateRecord.Equals(eState.Insert))
            {
                base.IncluirEmLote(new [] { registro });
                registro.StateRecord = eState.None;
            }
            else if (registro.StateRecord.Equals(eState.Update))
            {
                base.Atualizar(new [] { registro });
                registro.StateRecord = eState.None;
            }

            // The child step runs whatever the parent's state is, even when the parent itself was
            // not written.
            _registro1220Servico.IncluirEAtualizarRegistros(registro);
        }

        private void RemoverVinculado(DIMPRegistro1200[] registros)
        {
            foreach (var item in registros)
            {
                _registro1220Servico.Remover(item.DIMPRegistros1220.ToArray());
            }
        }
    }
}
