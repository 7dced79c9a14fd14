/*
 * Keeps R03 records of a DECRED apuração in their table through the RepositorioDoDbGaldeZa base,
 * with lookup and bulk deletion keyed by DecredApuracaoId. Writes are batched, and before any
 * insert or update the whole array is checked against the Telefone and DDDTelefone length limits,
 * so a single bad record aborts the batch. AtualizarOuIncluir uses the unmapped StateRecord of
 * each record to decide which rows are inserted and which are updated.
 */
using LinqToDB;
using LinqToDB.Mapping;
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DECRED.Dominio;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.Sbo.Empresas;
using GaldeZa.Infra.BancoDeDados;

namespace GaldeZa.DI.DECRED.Infra
{
    public class DecredRegistroR03Servico : RepositorioDoDbGaldeZa<DecredRegistroR03>, IDecredRegistroR03Servico
    {
        const string _nomeDaTabela = "DecredRegistroR03";

        public DecredRegistroR03Servico(
            IControleDeTransacao controleDeTransacao,
            IEmpresaDoSapConectada empresaDoSapConectada
        ) : base(controleDeTransacao, empresaDoSapConectada)
        { }

        /// <summary>
        /// The database assigns ID as an identity on insert, and the property is mapped to a column
        /// named Id. The Ignore calls drop change-tracking and table-metadata properties from the
        /// mapping, including StateRecord, which stays in memory only.
        /// </summary>
        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            fluentMappingBuilder.Entity<DecredRegistroR03>()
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
                .Property(x => x.ID)
                .HasColumnName("Id");
        }

        /// <summary>
        /// Returns an empty list instead of null when the base lookup finds nothing, so callers
        /// need no null check.
        /// </summary>
        public List<DecredRegistroR03> ObterPorDecredApuracaoId(int idApuracaoDecred)
         => base.ObterPor(c => c.DecredApuracaoId == idApuracaoDecred) ?? new List<DecredRegistroR03>();

        public new void IncluirEmLote(DecredRegistroR03[] decredRegistroR03s)
        {
            ValidarParaSalvarOuAtualizar(decredRegistroR03s);

            if (!decredRegistroR03s.Any()) { return; }
            base.IncluirEmLote(decredRegistroR03s);
        }

        public new void Atualizar(DecredRegistroR03[] decredRegistroR03s)
        {
            ValidarParaSalvarOuAtualizar(decredRegistroR03s);

            if (!decredRegistroR03s.Any()) { return; }
            base.Atualizar(decredRegistroR03s);
        }

        /// <summary>
        /// Unlike the insert and update paths, removal skips length validation and only guards
        /// against an empty array.
        /// </summary>
        public new void Remover(DecredRegistroR03[] decredRegistroR03s)
        {
            if (!decredRegistroR03s.Any()) { return; }
            base.Remover(decredRegistroR03s);
        }

        /// <summary>
        /// The array is validated once here and each filtered part again in IncluirEmLote or
        /// Atualizar. Records neither Incluido nor Alterado are ignored, so unchanged records cause
        /// no write.
        /// </summary>
        public new void AtualizarOuIncluir(DecredRegistroR03[] decredRegistroR03s)
        {
            ValidarParaSalvarOuAtualizar(decredRegistroR03s);

            if (!decredRegistroR03s.Any()) { return; }
            IncluirEmLote(decredRegistroR03s.Where(c => c.StateRecord == eState.Incluido).ToArray());
            Atualizar(decredRegistroR03s.Where(c => c.StateRecord == eState.Alterado).ToArray());
        }

        /// <summary>
        /// With idApuracaoDecred 7 this sends DELETE FROM "DecredRegistroR03" WHERE
        /// "DecredApuracaoId" = 7, removing every R03 row of that apuração in one command outside
        /// the base repository methods.
        /// </summary>
        public void RemoverPorDecredApuracaoId(int idApuracaoDecred)
        {
            var comandoSql = $"DELETE FROM \"{_nomeDaTabela}\" WHERE \"DecredApuracaoId\" = {idApuracaoDecred}";
            Connection.Instance.SqlServerExecute(comandoSql, null);
        }

        /// <summary>
        /// Count() on a string gives its length: a Telefone of 10 characters or a DDDTelefone of 5
        /// throws. Nine and four are the largest lengths accepted, and an empty array passes
        /// untouched.
        /// </summary>
        private void ValidarParaSalvarOuAtualizar(DecredRegistroR03[] registrosDecredR03)
        {
            foreach (var registro in registrosDecredR03)
            {
                if (registro.Telefone.Count() > 9)
                {
                    throw new Exception("O campo Telefone no registro R03 deve ter no máximo 9 caracteres. Por favor, verifique o valor informado.");
                }
                if (registro.DDDTelefone.Count() > 4)
                {
                    throw new Exception("O campo DDD no registro R03 deve ter no máximo 4 caracteres. Por favor, verifique o valor informado.");
                }
            }
        }
    }
}
