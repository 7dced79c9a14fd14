/*
 * Saves DIMPRegistro0002 records through the inherited repository and maps the entity to its
 * table. Each record carries a StateRecord flag that callers set to Inserted or Updated. The save
 * methods use that flag to choose between insert and update, then set the record back to Normal
 * once the base write returns. Because the state filters skip Normal records, a second save of the
 * same escrituracao does not write unchanged records again.
 */
using LinqToDB.Mapping;
using Obberel.DI;
using System.Linq;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.Sbo.Empresas;
using TaxOne.Infra.BancoDeDados;

namespace GaldeZa.DI.DIMP.Infra
{
    public class DIMPRegistro0002Servico : RepositorioDoDbTaxOne<DIMPRegistro0002>, IDIMPRegistro0002Servico
    {
        private const string _nomeDaTabela = "DIMPRegistro0002";

        public DIMPRegistro0002Servico(IControleDeTransacao controleDeTransacao,
                                       IEmpresaDoSapConectada empresaDoSapConectada)
            : base(controleDeTransacao, empresaDoSapConectada) { }

        /// <summary>
        /// LinqToDB mapping: Id is the primary key and a database identity, and each Ignore keeps a
        /// property out of the column mapping, so StateRecord and the other bookkeeping members are
        /// never read or written as columns. A new non-column property on the entity needs its own
        /// Ignore here.
        /// </summary>
        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            fluentMappingBuilder.Entity<DIMPRegistro0002>()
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

        public void Incluir(DIMPRegistro0002 registro)
        {
            // A null record is a silent no-op rather than an error.
            if (registro == null) return;

            base.Incluir(new DIMPRegistro0002[] { registro });
            // The state changes only after the base insert returns, so if that call throws, the
            // record keeps Inserted and a later save still picks it up.
            registro.StateRecord = eState.Normal;
        }

        public void IncluirEmLote(DIMPRegistro0002[] dimpRegistros0002)
        {
            if (dimpRegistros0002 == null) return;

            base.IncluirEmLote(dimpRegistros0002);
            // ToList copies the array only to use ForEach; every record in the batch becomes
            // Normal.
            dimpRegistros0002.ToList().ForEach(c => c.StateRecord = eState.Normal);
        }

        public void Atualizar(DIMPRegistro0002[] dimpRegistros0002)
        {
            if (dimpRegistros0002 == null) return;

            base.Atualizar(dimpRegistros0002);
            dimpRegistros0002.ToList().ForEach(c => c.StateRecord = eState.Normal);
        }

        public void Remover(DIMPRegistro0002[] dimpRegistros0002)
        {
            if (dimpRegistros0002 == null) return;

            // Unlike the insert and update paths, removal leaves StateRecord unchanged.
            base.Remover(dimpRegistros0002);
        }

        /// <summary>
        /// Neither escrituracao nor its DIMPRegistros0002 is null-checked. Order matters: the
        /// insert step turns Inserted records into Normal before the update filter runs. Example:
        /// with A Inserted, B Updated and C Normal, A is inserted, B is updated and C is skipped.
        /// When nothing matches, an empty array still reaches the base.
        /// </summary>
        public void IncluirEAtualizarRegistros(DIMPEscrituracao escrituracao)
        {
            IncluirEmLote(escrituracao.DIMPRegistros0002.Where(c => c.StateRecord == eState.Inserted).ToArray());

            Atualizar(escrituracao.DIMPRegistros0002.Where(c => c.StateRecord == eState.Updated).ToArray());
        }

        public void IncluirEAtualizarRegistro(DIMPRegistro0002 registro)
        {
            // Records in any other state, such as Normal, are left alone. The update branch calls
            // the base directly, with the same effect as Atualizar on a single record.
            if (registro.StateRecord.Equals(eState.Inserted)) Incluir(registro);
            else if (registro.StateRecord.Equals(eState.Updated))
            {
                base.Atualizar(new DIMPRegistro0002[] { registro });
                registro.StateRecord = eState.Normal;
            }
        }
    }
}
