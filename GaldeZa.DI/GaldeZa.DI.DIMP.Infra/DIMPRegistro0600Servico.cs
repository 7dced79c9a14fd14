/*
 * Saves DIMPRegistro0600 rows through the inherited repository and mirrors each successful write
 * in the record's in-memory StateRecord. Records arrive either one at a time or as the
 * DIMPRegistros0600 collection of a DIMPEscrituracao. That collection is filtered by state into a
 * batch insert and an update. No parent link is assigned anywhere in this class.
 */
namespace GaldeZa.DI.DIMP.Infra
{
    using System.Linq;
    using LinqToDB.Mapping;
    using Obberel.DI;
    using GaldeZa.DI.DIMP.Dominio;
    using GaldeZa.Dominio.Contexto;
    using GaldeZa.Dominio.Sbo.Empresas;
    using GaldeZa.Infra.BancoDeDados;
#pragma warning disable C1591 // Comentar a visibilidade pública ou de proteção do tipo ou membro

    public class DIMPRegistro0600Servico : RepositorioDoDbGaldeZa<DIMPRegistro0600>, IDIMPRegistro0600Servico
    {
        private const string _nomeDaTabela = "DIMPRegistro0600";

        public DIMPRegistro0600Servico(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaDoSapConectada)
            : base(controleDeTransacao, empresaDoSapConectada)
        {
        }

        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            // Id is a database-generated key; tracking and adapter members are kept out of the
            // column mapping so StateRecord stays in memory only.
            fluentMappingBuilder.Entity<DIMPRegistro0600>()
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

        public void Incluir(DIMPRegistro0600 registro)
        {
            if (registro == null) return;

            // The single record is wrapped in an array for the inherited insert, and is marked
            // stNormal only if that call returns.
            base.Incluir(new DIMPRegistro0600[] { registro });
            registro.StateRecord = eState.stNormal;
        }

        public void IncluirEmLote(DIMPRegistro0600[] registros)
        {
            if (registros == null) return;

            base.IncluirEmLote(registros);
            registros.ToList().ForEach(c => c.StateRecord = eState.stNormal);
        }

        public void Atualizar(DIMPRegistro0600[] registros)
        {
            if (registros == null) return;

            base.Atualizar(registros);
            registros.ToList().ForEach(c => c.StateRecord = eState.stNormal);
        }

        public void Remover(DIMPRegistro0600[] registros)
        {
            if (registros == null) return;

            base.Remover(registros);
        }

        /// <summary>
        /// Unlike the other entry points there is no null check: a null escrituracao or a null
        /// DIMPRegistros0600 throws NullReferenceException.
        /// </summary>
        public void IncluirEAtualizarRegistros(DIMPEscrituracao escrituracao)
        {
            IncluirEmLote(escrituracao.DIMPRegistros0600.Where(c => c.StateRecord == eState.stNew).ToArray());
            // Records just inserted were stNew and are never stChanged, so no record is written
            // twice; records in other states are skipped.
            Atualizar(escrituracao.DIMPRegistros0600.Where(c => c.StateRecord == eState.stChanged).ToArray());
        }

        public void IncluirOuAtualizarRegistro(DIMPRegistro0600 registro)
        {
            if (registro == null) return;

            // Records neither stNew nor stChanged are ignored; a new record is sent through the
            // batch insert as a one-element array.
            if (registro.StateRecord.Equals(eState.stNew))
            {
                base.IncluirEmLote(new DIMPRegistro0600[] { registro });
                registro.StateRecord = eState.stNormal;
            }
            else if (registro.StateRecord.Equals(eState.stChanged))
            {
                base.Atualizar(new DIMPRegistro0600[] { registro });
                registro.StateRecord = eState.stNormal;
            }
        }
    }
}
