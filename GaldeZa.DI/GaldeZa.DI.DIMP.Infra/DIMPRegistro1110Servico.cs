/*
 * Persists DIMP 1110 rows and cascades to their 1115 children through a DIMPRegistro1115Servico
 * resolved from the current Ninject kernel. Each row's StateRecord decides what is written.
 * PersistentNew rows are inserted, PersistentModified rows are updated, and every written row is
 * then set to PersistentNull. The entry points that take 1100 rows first stamp each 1110 child
 * with its parent's Id. They then write the 1110 rows and hand all of them to the 1115 service,
 * which repeats the same pattern one level down. Removal runs the other way, deleting the 1115
 * children before their 1110 parents.
 */
using LinqToDB.Mapping;
using Obberel.DI;
using Ninject;
using System;
using System.Linq;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.Sbo.Empresas;
using TaxOne.Ecf.UI;
using TaxOne.Infra.BancoDeDados;

namespace GaldeZa.DI.DIMP.Infra
{
    public class DIMPRegistro1110Servico : RepositorioDoDbTaxOne<DIMPRegistro1110>, IDIMPRegistro1110Servico
    {
        private const string _nomeDaTabela = "DIMPRegistro1110";
        /// <summary>
        /// This is resolved from the kernel in the constructor rather than passed in. It is used
        /// for every cascade down to 1115 rows, both on save and on removal.
        /// </summary>
        private readonly DIMPRegistro1115Servico _registro1115Servico;

        public DIMPRegistro1110Servico(IControleDeTransacao controleDeTransacao,
                       IEmpresaDoSapConectada empresaDoSapConectada) : base(controleDeTransacao, empresaDoSapConectada)
        {
            _registro1115Servico = this.CurrentKernel().Get<DIMPRegistro1115Servico>();
        }

        /// <summary>
        /// Maps the entity to its table with Id as an identity primary key. StateRecord and the
        /// other change-tracking and row-metadata members are ignored so they are not treated as
        /// columns.
        /// </summary>
        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            fluentMappingBuilder.Entity<DIMPRegistro1110>()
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

        public void Incluir(DIMPRegistro1110 registro)
        {
            if (registro is null)
                return;

            base.Incluir(new DIMPRegistro1110[] { registro });
            // Marking the row PersistentNull after the write keeps a later state-driven save from
            // inserting it again.
            registro.StateRecord = eState.PersistentNull;
        }

        public void IncluirEmLote(DIMPRegistro1110[] registros)
        {
            if (registros is null)
                return;

            base.IncluirEmLote(registros);
            registros.ToList()
                .ForEach(c => { c.StateRecord = eState.PersistentNull; });
        }

        public void Atualizar(DIMPRegistro1110[] registros)
        {
            if (registros is null)
                return;

            base.Atualizar(registros);
            registros.ToList()
                .ForEach(c => { c.StateRecord = eState.PersistentNull; });
        }

        public void Remover(DIMPRegistro1110[] registros)
        {
            if (registros is null)
                return;

            // The children are removed first so that no 1115 row is left holding the
            // DIMPRegistro1110Id of a deleted 1110 row.
            RemoverVinculados(registros);
            base.Remover(registros);
        }

        private void RemoverVinculados(DIMPRegistro1110[] registros)
        {
            foreach (DIMPRegistro1110 registro in registros)
            {
                _registro1115Servico
                    .Remover(registro.DIMPRegistros1115.ToArray());
            }
        }

        public void IncluirEAtualizarRegistros(DIMPRegistro1100[] registros1100)
        {
            foreach (DIMPRegistro1100 registro1100 in registros1100)
            {
                // The link is set before the writes so that new and modified rows carry the
                // current parent Id into the table.
                PreencherVinculoRegistros(registro1100);

                IncluirEmLote(registro1100.DIMPRegistros1110
                    .Where(c => c.StateRecord == eState.PersistentNew)
                    .ToArray());

                // IncluirEmLote has already turned the new rows into PersistentNull, so this
                // filter only picks up rows that were modified. No row is written twice.
                Atualizar(registro1100.DIMPRegistros1110
                    .Where(c => c.StateRecord == eState.PersistentModified)
                    .ToArray());

                // All children are passed, unchanged ones included, because an unchanged 1110 row
                // may still have new or modified 1115 rows below it.
                _registro1115Servico.IncluirEAtualizarRegistros(registro1100.DIMPRegistros1110.ToArray());
            }
        }

        public void IncluirOuAtualizarRegistro(DIMPRegistro1100 registro)
        {
            PreencherVinculoRegistros(registro);

            IncluirEmLote(registro.DIMPRegistros1110
                   .Where(c => c.StateRecord == eState.PersistentNew)
                   .ToArray());

            Atualizar(registro.DIMPRegistros1110
                .Where(c => c.StateRecord == eState.PersistentModified)
                .ToArray());

            _registro1115Servico.IncluirEAtualizarRegistros(registro.DIMPRegistros1110.ToArray());
        }

        public void IncluirOuAtualizarRegistro(DIMPRegistro1110 registro)
        {
            // Rows in any other state are not written here, but their 1115 children are still
            // saved by the call below.
            if (registro.StateRecord.Equals(eState.PersistentNew))
            {
                base.IncluirEmLote(new DIMPRegistro1110[] { registro });
                registro.StateRecord = eState.PersistentNull;
            }
            else if (registro.StateRecord.Equals(eState.PersistentModified))
            {
                base.Atualizar(new DIMPRegistro1110[] { registro });
                registro.StateRecord = eState.PersistentNull;
            }

            _registro1115Servico.IncluirEAtualizarRegistros(registro);
        }

        private void PreencherVinculoRegistros(DIMPRegistro1100 registro1100)
        {
            registro1100.DIMPRegistros1110
                .ForEach(c => { c.DIMPRegistro1100Id = registro1100.Id; });
        }
    }
}
