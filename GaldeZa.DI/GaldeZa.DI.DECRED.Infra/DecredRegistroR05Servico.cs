/*
 * Reads and writes DecredRegistroR05 rows through the generic repository base. DefinirExtrutura
 * tells LinqToDB which table and key to use and which members are not columns. The public wrappers
 * pass non-empty arrays on to the base insert, update and delete. AtualizarOuIncluir splits one
 * array by StateRecord into an insert batch and an update batch. RemoverPorDecredApuracaoId clears
 * all rows of one DecredApuracaoId with a direct SQL command.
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
    public class DecredRegistroR05Servico : RepositorioDoDbGaldeZa<DecredRegistroR05>, IDecredRegistroR05Servico
    {
        /// <summary>
        /// The same name feeds HasTableName and the DELETE text, keeping the two in step.
        /// </summary>
        private const string _nomeDaTabela = "DecredRegistroR05";
        
        public DecredRegistroR05Servico(
            IControleDeTransacao controleDeTransacao,
            IEmpresaDoSapConectada empresaDoSapConectada)
            : base(controleDeTransacao, empresaDoSapConectada)
        {
        }

        /// <summary>
        /// The Ignore calls drop the listed members from column mapping, StateRecord among them, so
        /// that state stays in memory. ID is the identity primary key, stored in column Id.
        /// </summary>
        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            fluentMappingBuilder.Entity<DecredRegistroR05>()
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

        public List<DecredRegistroR05> ObterPorDecredApuracaoId(int idApuracaoDecred)
        {
            // The null-coalescing fallback means callers always receive a list, empty when nothing
            // matches or the base yields null.
            return ObterPor(c => c.DecredApuracaoId == idApuracaoDecred) ?? new List<DecredRegistroR05>();
        }

        public void IncluirEmLote(DecredRegistroR05[] decredRegistroR05s)
        {
            // Returning here keeps the base call from ever running on an empty array.
            if (!decredRegistroR05s.Any()) return;
            base.IncluirEmLote(decredRegistroR05s);
        }

        public void Atualizar(DecredRegistroR05[] decredRegistroR05s)
        {
            if (!decredRegistroR05s.Any()) return;
            base.Atualizar(decredRegistroR05s);
        }

        public void Remover(DecredRegistroR05[] decredRegistroR05s)
        {
            if (!decredRegistroR05s.Any()) return;
            base.Remover(decredRegistroR05s);
        }

        public void AtualizarOuIncluir(DecredRegistroR05[] decredRegistroR05)
        {
            // An empty input stops here, before either filtered slice is built.
            if (!decredRegistroR05.Any()) return;

            // Inserts run before updates. Example: five records with states Incluido, Alterado,
            // Incluido, Incluido and some other state give three inserts and one update; the fifth
            // is skipped.
            IncluirEmLote(decredRegistroR05.Where(c => c.StateRecord == eState.Incluido).ToArray());
            Atualizar(decredRegistroR05.Where(c => c.StateRecord == eState.Alterado).ToArray());
        }

        public void RemoverPorDecredApuracaoId(int idApuracaoDecred)
        {
            // The int id goes straight into the SQL text. Connection.Instance runs the command and
            // deletes every row for that DecredApuracaoId.
            var sql = $@"DELETE FROM ""{_nomeDaTabela}"" WHERE ""DecredApuracaoId"" = {idApuracaoDecred}";
            Connection.Instance.SqlServerExecute(sql, null);
        }
    }
}
