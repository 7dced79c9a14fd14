/*
 * Persists DmedMovimento records in the table "DmedMovimento" for the period repository and other
 * callers. DefinirExtrutura tells LinqToDB which members are columns. Batch insert and update go
 * through the base repository, while deletions are sent as raw SQL through Connection.Instance.
 * Every array-taking method returns without touching the database when IsZeroOrNull is true for
 * its argument.
 */
using Obberel.DI;
using Obberel.Framework;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Helpers;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.Sbo.Empresas;
using TaxOne.Infra.BancoDeDados;

namespace GaldeZa.DI.Dmed.Repositorio
{
    public class DmedMovimentoRepositorio : RepositorioDoDbTaxOne<DmedMovimento>, IDmedMovimentoRepositorio
    {
        /// <summary>
        /// Single place for the table name, shared by the mapping and the hand-written DELETE
        /// statements.
        /// </summary>
        private readonly string _nomeDaTabela = "DmedMovimento";

        public DmedMovimentoRepositorio(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaDoSapConectada)
            : base(controleDeTransacao, empresaDoSapConectada) { }

        /// <summary>
        /// Id is both the primary key and an identity column. Each Ignore keeps a TableAdapter
        /// bookkeeping member out of the LinqToDB mapping, so that member is not read or written as
        /// a column.
        /// </summary>
        protected override void DefinirExtrutura(LinqToDB.Mapping.FluentMappingBuilder fluentMappingBuilder)
        {
            fluentMappingBuilder.Entity<DmedMovimento>().HasTableName(this._nomeDaTabela)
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
                                                        .Ignore(c => c.TableName)
                                                        .Ignore(c => c.KeyFields)
                                                        .Ignore(c => c.Collumns)
                                                        .Ignore(c => c.AutoLog)
                                                        .Ignore(c => c.DataRow)
                                                        .Ignore(c => c.DBName);
        }

        public void IncluirEmLote(params DmedMovimento[] dmedMovimentos)
        {
            if (dmedMovimentos.IsZeroOrNull())
                return;

            base.IncluirEmLote(dmedMovimentos);
        }

        public void Remover(params DmedMovimento[] dmedMovimentos)
        {
            if (dmedMovimentos.IsZeroOrNull())
                return;

            // Issues one DELETE per movement rather than a single IN list. Removing three
            // movements with Ids 4, 9 and 12 therefore runs three statements, each with a
            // one-element IN clause.
            dmedMovimentos.Select(movimento => movimento.Id).ToList().ForEach(movimentoId => 
            {
                // This statement passes through ConvertExtension.ConvertSql before execution,
                // unlike the one in RemoverPorPeriodo.
                var strSql = ConvertExtension.ConvertSql($"DELETE FROM \"{_nomeDaTabela}\" WHERE \"Id\" in ({movimentoId})");
                Connection.Instance.SqlServerExecute(strSql);
            });
        }

        /// <summary>
        /// Deletes every movement whose DmedPeriodoId matches, with no guard, so a period with no
        /// movements simply affects no rows.
        /// </summary>
        public void RemoverPorPeriodo(int periodoId)
        {
            string strSql = $"DELETE FROM \"{_nomeDaTabela}\" WHERE \"DmedPeriodoId\" = {periodoId}";
            Connection.Instance.SqlServerExecute(strSql);
        }

        public void Atualizar(params DmedMovimento[] dmedMovimentos)
        {
            if (dmedMovimentos.IsZeroOrNull())
                return;

            base.Atualizar(dmedMovimentos);
        }

        public List<DmedMovimento> ObterMovimentoPorPeriodo(int periodoId)
        {
            // Falls back to an empty list when ObterPor returns null, so callers can iterate the
            // result without a null check.
            return base.ObterPor(c => c.DmedPeriodoId == periodoId) ?? new List<DmedMovimento>();
        }
    }
}
