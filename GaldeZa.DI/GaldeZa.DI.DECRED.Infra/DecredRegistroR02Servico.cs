/*
 * Stores R02 records of a DECRED apuração through the RepositorioDoDbGaldeZa base, reading and
 * deleting them by DecredApuracaoId and writing them in batches. Each insert and update path first
 * runs ValidarParaSalvarOuAtualizar over the whole array, so one record with an over-long Telefone
 * or DDDTelefone stops the batch before anything is written. AtualizarOuIncluir splits an array by
 * each record's in-memory StateRecord and routes the parts to IncluirEmLote and Atualizar.
 * RemoverPorDecredApuracaoId skips the base repository and sends a raw DELETE.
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
    public class DecredRegistroR02Servico : RepositorioDoDbGaldeZa<DecredRegistroR02>, IDecredRegistroR02Servico
    {
        const string _nomeDaTabela = "DecredRegistroR02";

        public DecredRegistroR02Servico(
            IControleDeTransacao controleDeTransacao
            , IEmpresaDoSapConectada empresaDoSapConectada
            ) : base(controleDeTransacao, empresaDoSapConectada)
        { }

        /// <summary>
        /// ID is both key and identity, so the database generates it on insert. The property is
        /// named ID while the column is Id, hence the HasColumnName call at the end. StateRecord is
        /// ignored, so it never reaches the table and only serves to choose between insert and
        /// update.
        /// </summary>
        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            fluentMappingBuilder.Entity<DecredRegistroR02>()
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
        /// Falls back to an empty list when the base returns null, so callers can iterate the
        /// result without a null check.
        /// </summary>
        public List<DecredRegistroR02> ObterPorDecredApuracaoId(int idApuracaoDecred)
            => base.ObterPor(c => c.DecredApuracaoId == idApuracaoDecred) ?? new List<DecredRegistroR02>();

        public new void IncluirEmLote(DecredRegistroR02[] registrosDecredR02)
        {
            // Validation comes first but is a no-op on an empty array, so the order only matters
            // when records are present.
            ValidarParaSalvarOuAtualizar(registrosDecredR02);

            if (!registrosDecredR02.Any()) { return; }
            base.IncluirEmLote(registrosDecredR02);
        }

        public new void Atualizar(DecredRegistroR02[] registrosDecredR02)
        {
            ValidarParaSalvarOuAtualizar(registrosDecredR02);

            if (!registrosDecredR02.Any()) { return; }
            base.Atualizar(registrosDecredR02);
        }

        /// <summary>
        /// Records in Incluido go to insert and records in Alterado go to update; records in any
        /// other state are left out. Each part is validated again inside the called method, and an
        /// empty part returns without reaching the base.
        /// </summary>
        public new void AtualizarOuIncluir(DecredRegistroR02[] registrosDecredR02)
        {
            ValidarParaSalvarOuAtualizar(registrosDecredR02);

            if (!registrosDecredR02.Any()) { return; }
            IncluirEmLote(registrosDecredR02.Where(c => c.StateRecord.Equals(eState.Incluido)).ToArray());
            Atualizar(registrosDecredR02.Where(c => c.StateRecord.Equals(eState.Alterado)).ToArray());
        }

        public new void Remover(DecredRegistroR02[] registrosDecredR02)
        {
            if (!registrosDecredR02.Any()) { return; }
            base.Remover(registrosDecredR02);
        }

        /// <summary>
        /// For idApuracaoDecred 42 the command reads DELETE FROM "DecredRegistroR02" WHERE
        /// "DecredApuracaoId" = 42. The int is written as a bare number, and every R02 row of that
        /// apuração is removed in one statement.
        /// </summary>
        public void RemoverPorDecredApuracaoId(int idApuracaoDecred)
        {
            var comandoSql = $"DELETE FROM \"{_nomeDaTabela}\" WHERE \"DecredApuracaoId\" = {idApuracaoDecred}";
            Connection.Instance.SqlServerExecute(comandoSql, null);
        }

        /// <summary>
        /// Telefone.Count() counts characters. A nine-character Telefone passes and a ten-character
        /// one throws; a DDDTelefone of four passes and one of five throws. The first offending
        /// record ends the loop with an exception.
        /// </summary>
        private void ValidarParaSalvarOuAtualizar(DecredRegistroR02[] registrosDecredR02)
        {
            foreach (var registro in registrosDecredR02)
            {
                if (registro.Telefone.Count() > 9)
                {
                    throw new Exception("O campo Telefone no registro R02 deve ter no máximo 9 caracteres. Por favor, verifique o valor informado.");
                }
                if (registro.DDDTelefone.Count() > 4)
                {
                    throw new Exception("O campo DDD no registro R02 deve ter no máximo 4 caracteres. Por favor, verifique o valor informado.");
                }
            }
        }
    }
}
