/*
 * Stores DecredRegistroR07 records through the shared repository base, which takes the transaction
 * control and the connected company in its constructor. DefinirExtrutura tells LINQ to DB which
 * table and key to use, and it hides the TableAdapter plumbing properties so they are not mapped
 * as columns. The batch methods hide the base ones and return early on an empty array.
 * AtualizarOuIncluir routes each record to insert or update by its StateRecord, while deletion by
 * apuração bypasses the repository with raw SQL through Connection.Instance.
 */
using LinqToDB.Mapping;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DECRED.Dominio;
using TaxOne.Infra.BancoDeDados;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.Sbo.Empresas;
using Obberel.DI;

namespace GaldeZa.DI.DECRED.Infra
{
    public class DecredRegistroR07Servico : RepositorioDoDbTaxOne<DecredRegistroR07>, IDecredRegistroR07Servico
    {
        private const string _nomeDaTabela = "DecredRegistroR07";
        public DecredRegistroR07Servico(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaDoSapConectada) : base(controleDeTransacao, empresaDoSapConectada)
        {
        }

        /// <summary>
        /// Maps the entity to its table with ID as an identity primary key, so the database assigns
        /// ID on insert. Each Ignore removes a base-class property from the mapping, and the final
        /// line binds ID to the column spelled Id.
        /// </summary>
        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            fluentMappingBuilder.Entity<DecredRegistroR07>()
                .HasTableName(_nomeDaTabela)
                .HasPrimaryKey(c => c.ID)
                .HasIdentity(c => c.ID)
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
                .Ignore(c => c.DBName)
                .Ignore(c => c.DefaultCreation)
                .Property(x => x.ID).HasColumnName("Id");
        }

        /// <summary>
        /// Falls back to an empty list when the base query returns null, so callers can iterate the
        /// result without a null check.
        /// </summary>
        public List<DecredRegistroR07> ObterPorDecredApuracaoId(int idApuracaoDecred) => base.ObterPor(c => c.DecredApuracaoId == idApuracaoDecred) ?? new List<DecredRegistroR07>();

        /// <summary>
        /// These methods hide the base ones with new instead of overriding them, so the empty-array
        /// guard applies only when called through a DecredRegistroR07Servico reference. A null
        /// array throws from Any.
        /// </summary>
        public new void IncluirEmLote(DecredRegistroR07[] decredRegistroR07s)
        {
            if (!decredRegistroR07s.Any()) return;
            base.IncluirEmLote(decredRegistroR07s);
        }

        public new void Atualizar(DecredRegistroR07[] decredRegistroR07s)
        {
            if (!decredRegistroR07s.Any()) return;
            base.Atualizar(decredRegistroR07s);
        }

        public new void Remover(DecredRegistroR07[] decredRegistroR07s)
        {
            if (!decredRegistroR07s.Any()) return;
            base.Remover(decredRegistroR07s);
        }

        /// <summary>
        /// Inserts the records in state New and updates those in state Edited, skipping records in
        /// any other state. Each filtered subset goes through the guarded methods above, so an
        /// all-Edited batch makes no insert call.
        /// </summary>
        public void AtualizarOuIncluir(DecredRegistroR07[] decredRegistroR07s)
        {
            if (!decredRegistroR07s.Any()) return;
            IncluirEmLote(decredRegistroR07s.Where(c => c.StateRecord.Equals(eState.New)).ToArray());
            Atualizar(decredRegistroR07s.Where(c => c.StateRecord.Equals(eState.Edited)).ToArray());
        }

        public void RemoverPorDecredApuracaoId(int idApuracaoDecred)
        {
            // Deletes, in one statement and outside the repository base methods, every R07 row
            // whose DecredApuracaoId matches the given id.
            string command = $@"DELETE FROM ""{_nomeDaTabela}"" WHERE ""DecredApuracaoId"" = {idApuracaoDecred}";
            Connection.Instance.SqlServerExecute(command);
        }
    }
}
