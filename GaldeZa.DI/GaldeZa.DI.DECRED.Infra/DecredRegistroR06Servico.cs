/*
 * Repository for DecredRegistroR06 built on the generic database base class. The mapping names the
 * table, makes ID an identity primary key in column Id and hides the listed members from LinqToDB.
 * Batch wrappers skip empty arrays before calling the base. AtualizarOuIncluir uses each record's
 * in-memory StateRecord to pick insert or update. A lookup and a raw DELETE both work on
 * DecredApuracaoId.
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
    public class DecredRegistroR06Servico : RepositorioDoDbGaldeZa<DecredRegistroR06>, IDecredRegistroR06Servico
    {
        /// <summary>
        /// The mapping and the raw DELETE both read this constant, so they cannot disagree on the
        /// table.
        /// </summary>
        private const string _nomeDaTabela = "DecredRegistroR06";
        
        public DecredRegistroR06Servico(
            IControleDeTransacao controleDeTransacao,
            IEmpresaDoSapConectada empresaDoSapConectada)
            : base(controleDeTransacao, empresaDoSapConectada)
        {
        }

        /// <summary>
        /// The member list passed to Ignore is kept out of column mapping. StateRecord is on it, so
        /// the state used by AtualizarOuIncluir is never stored as a column.
        /// </summary>
        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            fluentMappingBuilder.Entity<DecredRegistroR06>()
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

        public List<DecredRegistroR06> ObterPorDecredApuracaoId(int idApuracaoDecred)
        {
            // Gives back an empty list rather than null, so the caller can loop over the result
            // directly.
            return ObterPor(c => c.DecredApuracaoId == idApuracaoDecred) ?? new List<DecredRegistroR06>();
        }

        public void IncluirEmLote(DecredRegistroR06[] decredRegistroR06s)
        {
            // Stops on an empty array; a null array makes Any throw ArgumentNullException.
            if (!decredRegistroR06s.Any()) return;
            base.IncluirEmLote(decredRegistroR06s);
        }

        public void Atualizar(DecredRegistroR06[] decredRegistroR06s)
        {
            if (!decredRegistroR06s.Any()) return;
            base.Atualizar(decredRegistroR06s);
        }

        public void Remover(DecredRegistroR06[] decredRegistroR06s)
        {
            if (!decredRegistroR06s.Any()) return;
            base.Remover(decredRegistroR06s);
        }

        public void AtualizarOuIncluir(DecredRegistroR06[] decredRegistroR06s)
        {
            // With an empty input, neither filter runs and no base call is made.
            if (!decredRegistroR06s.Any()) return;

            // Only Incluido records are inserted and only Alterado ones updated, in that order.
            // Example: two Alterado records and no Incluido one give an empty insert array, which
            // returns at once, and an update of two.
            IncluirEmLote(decredRegistroR06s.Where(c => c.StateRecord == eState.Incluido).ToArray());
            Atualizar(decredRegistroR06s.Where(c => c.StateRecord == eState.Alterado).ToArray());
        }

        public void RemoverPorDecredApuracaoId(int idApuracaoDecred)
        {
            // Builds the DELETE with the int id placed in the text and runs it through
            // Connection.Instance, removing every row that has this DecredApuracaoId.
            var sql = $@"DELETE FROM ""{_nomeDaTabela}"" WHERE ""DecredApuracaoId"" = {idApuracaoDecred}";
            Connection.Instance.SqlServerExecute(sql, null);
        }
    }
}
