/*
 * Saves DIMPRegistro0201 rows through the inherited repository and keeps each record's in-memory
 * StateRecord in step with what was written. Records come in directly or as the DIMPRegistros0201
 * children of DIMPRegistro0200 parents. Children are first given the parent's Id, then split by
 * state: stNew goes to the batch insert, stChanged to the update. Records are set to stNormal only
 * after the base call returns, so a later save skips them; if that call throws, their states are
 * left as they were.
 */
namespace GaldeZa.DI.DIMP.Infra
{
    using System;
    using System.Linq;
    using LinqToDB.Mapping;
    using Obberel.DI;
    using GaldeZa.DI.DIMP.Dominio;
    using GaldeZa.Dominio.Contexto;
    using GaldeZa.Dominio.Sbo.Empresas;
    using GaldeZa.Infra.BancoDeDados;
#pragma warning disable C1591 // Comentar a visibilidade pública ou de proteção do tipo ou membro

    public class DIMPRegistro0201Servico : RepositorioDoDbGaldeZa<DIMPRegistro0201>, IDIMPRegistro0201Servico
    {
        private const string _nomeDaTabela = "DIMPRegistro0201";

        public DIMPRegistro0201Servico(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaDoSapConectada)
            : base(controleDeTransacao, empresaDoSapConectada)
        {
        }

        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            // Maps the entity to its table with Id as a database-generated key and keeps the
            // change-tracking and adapter members out of the column mapping, so StateRecord exists
            // only in memory.
            fluentMappingBuilder.Entity<DIMPRegistro0201>()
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

        public void Incluir(DIMPRegistro0201 registro)
        {
            if (registro == null) return;

            // The inherited insert takes an array, so the single record is wrapped in one; the
            // reset below runs only if that call returns normally.
            base.Incluir(new DIMPRegistro0201[] { registro });
            registro.StateRecord = eState.stNormal;
        }

        public void IncluirEmLote(DIMPRegistro0201[] registros)
        {
            if (registros == null) return;

            base.IncluirEmLote(registros);
            // Marks every inserted record stNormal so the state filters in
            // IncluirEAtualizarRegistros won't pick them up again.
            registros.ToList().ForEach(c => c.StateRecord = eState.stNormal);
        }

        public void Atualizar(DIMPRegistro0201[] registros)
        {
            if (registros == null) return;

            base.Atualizar(registros);
            registros.ToList().ForEach(c => c.StateRecord = eState.stNormal);
        }

        public void Remover(DIMPRegistro0201[] registros)
        {
            if (registros == null) return;

            base.Remover(registros);
        }

        public void IncluirEAtualizarRegistros(DIMPRegistro0200[] registros)
        {
            if (registros == null) return;

            foreach (var registro in registros)
            {
                // The parent Id has to be set before the insert so that new children are written
                // with DIMPRegistro0200Id filled. For example, parent Id 7 with children in stNew,
                // stChanged and stNormal: all three get 7, the first is inserted, the second
                // updated, and the third isn't written.
                PreencherVinculo(registro);
                IncluirEmLote(registro.DIMPRegistros0201.Where(c => c.StateRecord == eState.stNew).ToArray());
                Atualizar(registro.DIMPRegistros0201.Where(c => c.StateRecord == eState.stChanged).ToArray());
            }
        }

        public void IncluirEAtualizarRegistros(DIMPRegistro0200 registro)
        {
            if (registro == null) return;

            PreencherVinculo(registro);
            IncluirEmLote(registro.DIMPRegistros0201.Where(c => c.StateRecord == eState.stNew).ToArray());
            Atualizar(registro.DIMPRegistros0201.Where(c => c.StateRecord == eState.stChanged).ToArray());
        }

        public void IncluirOuAtualizarRegistro(DIMPRegistro0201 registro)
        {
            if (registro == null) return;

            // Any state other than stNew or stChanged, such as stNormal, falls through both
            // branches and nothing is written.
            if (registro.StateRecord.Equals(eState.stNew))
            {
                base.IncluirEmLote(new DIMPRegistro0201[] { registro });
                registro.StateRecord = eState.stNormal;
            }
            else if (registro.StateRecord.Equals(eState.stChanged))
            {
                base.Atualizar(new DIMPRegistro0201[] { registro });
                registro.StateRecord = eState.stNormal;
            }
        }

        private void PreencherVinculo(DIMPRegistro0200 registro)
        {
            // Overwrites DIMPRegistro0200Id on every child, whatever its state; a null child
            // collection throws here.
            registro.DIMPRegistros0201.ForEach(c => c.DIMPRegistro0200Id = registro.Id);
        }
    }
}
