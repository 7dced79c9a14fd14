/*
 * Stores DecredRegistroR04 records in the table named by _nomeDaTabela through the generic
 * repository base. It adds a LinqToDB column mapping, a lookup by DecredApuracaoId, batch insert,
 * update and delete wrappers, and a raw DELETE by DecredApuracaoId. Each batch wrapper returns at
 * once on an empty array, so AtualizarOuIncluir can hand them filtered slices that may hold
 * nothing. AtualizarOuIncluir sorts records by their in-memory StateRecord, inserting new ones
 * before updating changed ones.
 */
using System.Collections.Generic;
using System.Linq;
using LinqToDB.Mapping;
using Obberel.DI;
using GaldeZa.DI.DECRED.Dominio;
using GaldeZa.Infra.BancoDeDados;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.Sbo.Empresas;

namespace GaldeZa.DI.DECRED.Infra
{
    public class DecredRegistroR04Servico : RepositorioDoDbGaldeZa<DecredRegistroR04>, IDecredRegistroR04Servico
    {
        /// <summary>
        /// Both the mapping and the raw DELETE use this name, so they always address the same
        /// table.
        /// </summary>
        private const string _nomeDaTabela = "DecredRegistroR04";
        
        public DecredRegistroR04Servico(
            IControleDeTransacao controleDeTransacao,
            IEmpresaDoSapConectada empresaDoSapConectada)
            : base(controleDeTransacao, empresaDoSapConectada)
        {
        }

        /// <summary>
        /// ID becomes an identity primary key stored in column Id. The listed members are left out
        /// of column mapping; StateRecord is one of them, so it is never read or written as a
        /// column and only steers AtualizarOuIncluir.
        /// </summary>
        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            fluentMappingBuilder.Entity<DecredRegistroR04>()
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

        public List<DecredRegistroR04> ObterPorDecredApuracaoId(int idApuracaoDecred)
        {
            // If the base lookup yields null, an empty list comes back instead, so callers can
            // iterate without a null check.
            return ObterPor(c => c.DecredApuracaoId == idApuracaoDecred) ?? new List<DecredRegistroR04>();
        }

        public void IncluirEmLote(DecredRegistroR04[] decredRegistroR04s)
        {
            // An empty array returns here without reaching the base call; a null array makes Any
            // throw ArgumentNullException.
            if (!decredRegistroR04s.Any()) return;
            base.IncluirEmLote(decredRegistroR04s);
        }

        public void Atualizar(DecredRegistroR04[] decredRegistroR04s)
        {
            if (!decredRegistroR04s.Any()) return;
            base.Atualizar(decredRegistroR04s);
        }

        public void Remover(DecredRegistroR04[] decredRegistroR04s)
        {
            if (!decredRegistroR04s.Any()) return;
            base.Remover(decredRegistroR04s);
        }

        public void AtualizarOuIncluir(DecredRegistroR04[] decredRegistroR04s)
        {
            if (!decredRegistroR04s.Any()) return;

            // Records in any state other than Incluido or Alterado are passed over. Example: of
            // three records, two Incluido and one Alterado, two go to IncluirEmLote and one to
            // Atualizar. If none is Incluido, the insert wrapper gets an empty array and returns
            // at once.
            IncluirEmLote(decredRegistroR04s.Where(c => c.StateRecord.Equals(eState.Incluido)).ToArray());
            Atualizar(decredRegistroR04s.Where(c => c.StateRecord.Equals(eState.Alterado)).ToArray());
        }

        public void RemoverPorDecredApuracaoId(int idApuracaoDecred)
        {
            // The int id is written straight into the SQL text, and the command runs through
            // Connection.Instance, not the repository base, removing every row with that
            // DecredApuracaoId.
            var sql = $@"DELETE FROM ""{_nomeDaTabela}"" WHERE ""DecredApuracaoId"" = {idApuracaoDecred}";
            Connection.Instance.SqlServerExecute(sql, null);
        }
    }
}
