/*
 * Persists DIMP 1115 rows and cascades to their 1120 children through a DIMPRegistro1120Servico
 * resolved from the current Ninject kernel. Each row's StateRecord decides the write.
 * PersistentNew rows are inserted and PersistentModified rows are updated, and both are reset to
 * PersistentNull afterwards so a repeated save skips them. The 1110-level entry points copy the
 * parent's Id into each 1115 row, write the 1115 rows, and then pass every 1115 row on to the 1120
 * service. Removal deletes the 1120 children before the 1115 rows that own them.
 */
using LinqToDB.Mapping;
using Obberel.DI;
using Ninject;
using System.Linq;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.Sbo.Empresas;
using TaxOne.Ecf.UI;
using TaxOne.Infra.BancoDeDados;

namespace GaldeZa.DI.DIMP.Infra
{
    public class DIMPRegistro1115Servico : RepositorioDoDbTaxOne<DIMPRegistro1115>, IDIMPRegistro1115Servico
    {
        private const string _nomeDaTabela = "DIMPRegistro1115";
        /// <summary>
        /// This is taken from the kernel at construction. Every save and removal here reaches the
        /// 1120 level through it.
        /// </summary>
        private readonly DIMPRegistro1120Servico _registro1120Servico;        

        public DIMPRegistro1115Servico(IControleDeTransacao controleDeTransacao,
                       IEmpresaDoSapConectada empresaDoSapConectada) : base(controleDeTransacao, empresaDoSapConectada)
        {
            _registro1120Servico = this.CurrentKernel().Get<DIMPRegistro1120Servico>();            
        }

        /// <summary>
        /// Maps the table, with Id as an identity primary key, and keeps the state and row-metadata
        /// members out of the column mapping.
        /// </summary>
        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            fluentMappingBuilder.Entity<DIMPRegistro1115>()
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

        public void Incluir(DIMPRegistro1115 registro)
        {
            if (registro is null)
                return;

            base.Incluir(new DIMPRegistro1115[] { registro });
            // Resetting the state here means the row is not picked up again as PersistentNew by a
            // later save.
            registro.StateRecord = eState.PersistentNull;
        }

        public void IncluirEmLote(DIMPRegistro1115[] registros)
        {
            if (registros is null)
                return;

            base.IncluirEmLote(registros);
            registros.ToList()
                .ForEach(c => { c.StateRecord = eState.PersistentNull; });
        }

        public void Atualizar(DIMPRegistro1115[] registros)
        {
            if (registros is null)
                return;

            base.Atualizar(registros);
            registros.ToList()
                .ForEach(c => { c.StateRecord = eState.PersistentNull; });
        }

        public void Remover(DIMPRegistro1115[] registros)
        {
            if (registros is null)
                return;

            // The 1120 rows are deleted first so none of them is left pointing at a removed 1115
            // row.
            RemoverRelacionados(registros);
            base.Remover(registros);
        }

        private void RemoverRelacionados(DIMPRegistro1115[] registros)
        {
            foreach (DIMPRegistro1115 registro in registros)
            {
                _registro1120Servico.Remover(registro.DIMPRegistros1120.ToArray());
            }
        }

        public void IncluirEAtualizarRegistros(DIMPRegistro1110[] registros1110)
        {
            foreach (DIMPRegistro1110 registro1110 in registros1110)
            {
                // In the 1110 service, the parent rows are written before this call. The Id read
                // here is therefore the one the parent holds after its own save.
                PreencherVinculoRegistro(registro1110);

                IncluirEmLote(registro1110.DIMPRegistros1115
                    .Where(c => c.StateRecord == eState.PersistentNew)
                    .ToArray());

                // Rows inserted just above are now PersistentNull, so only rows that arrived as
                // PersistentModified are updated.
                Atualizar(registro1110.DIMPRegistros1115
                    .Where(c => c.StateRecord == eState.PersistentModified)
                    .ToArray());

                // Every 1115 row goes down, not just the written ones, since an unchanged row may
                // still own new or modified 1120 rows.
                _registro1120Servico.IncluirEAtualizarRegistros(registro1110.DIMPRegistros1115.ToArray());
            }
        }

        /// <summary>
        /// This is the single-parent form of the loop above, and the 1110 service's per-row save
        /// calls it.
        /// </summary>
        public void IncluirEAtualizarRegistros(DIMPRegistro1110 registro)
        {
            PreencherVinculoRegistro(registro);

            IncluirEmLote(registro.DIMPRegistros1115
                    .Where(c => c.StateRecord == eState.PersistentNew)
                    .ToArray());

            Atualizar(registro.DIMPRegistros1115
                .Where(c => c.StateRecord == eState.PersistentModified)
                .ToArray());

            _registro1120Servico.IncluirEAtualizarRegistros(registro.DIMPRegistros1115.ToArray());
        }

        public void IncluirOuAtualizarRegistro(DIMPRegistro1115 registro)
        {
            // A null row is skipped, with no write and no cascade to 1120 rows.
            if (registro is null)
                return;

            if (registro.StateRecord.Equals(eState.PersistentNew))
            {
                base.IncluirEmLote(new DIMPRegistro1115[] { registro });
                registro.StateRecord = eState.PersistentNull;
            }
            else if (registro.StateRecord.Equals(eState.PersistentModified))
            {
                base.Atualizar(new DIMPRegistro1115[] { registro });
                registro.StateRecord = eState.PersistentNull;
            }

            // Reached whatever the row's state was, so the 1120 children are saved even when this
            // row itself needed no write.
            _registro1120Servico.IncluirEAtualizarRegistros(registro);
        }

        private void PreencherVinculoRegistro(DIMPRegistro1110 registro1110)
        {
            registro1110.DIMPRegistros1115
                .ForEach(c => { c.DIMPRegistro1110Id = registro1110.Id; });
        }
    }
}
