/*
 * Stores DMED beneficiaries in the DmedBeneficiario table through the TaxOne repository base. A
 * LinqToDB mapping binds the entity to the table and keeps its internal state properties out of
 * the columns. Batch insert and update pass to the base class only when the array has items.
 * Deletions are run as raw SQL statements, either one per beneficiary Id or all rows of a period
 * at once. The period query never returns null.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

using LinqToDB.Mapping;

using Obberel.DI;
using Obberel.Framework;

using GaldeZa.DI.Helpers;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.Sbo.Empresas;
using TaxOne.Infra.BancoDeDados;

namespace GaldeZa.DI.Dmed.Repositorio
{
    public class DmedBenefRepositorio : RepositorioDoDbTaxOne<DmedBeneficiario>, IDmedBenefRepositorio
    {
        private readonly string _nomeDaTabela = "DmedBeneficiario";

        public DmedBenefRepositorio(IControleDeTransacao controleDeTransacao,
            IEmpresaDoSapConectada empresaDoSapConectada)
            : base(controleDeTransacao, empresaDoSapConectada)
        {
        }

        #region Implementation of BaseRepository<DmedBeneficiario>

        /// <summary>
        /// The mapping makes Id the primary key and lists every infrastructure property as ignored,
        /// so LinqToDB does not try to read or write them as columns.
        /// </summary>
        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            fluentMappingBuilder.Entity<DmedBeneficiario>()
                .HasTableName(_nomeDaTabela)
                .HasPrimaryKey(c => c.Id)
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

        public void IncluirEmLote(params DmedBeneficiario[] dmedBenef)
        {
            // A null or empty array returns at once, so the base class is never called with
            // nothing to insert.
            if (dmedBenef.IsZeroOrNull()) return;

            base.IncluirEmLote(dmedBenef);
        }

        public void Atualizar(params DmedBeneficiario[] dmedBenef)
        {
            if (dmedBenef.IsZeroOrNull()) return;

            // The same guard as the insert applies, so only non-empty arrays reach the base
            // update.
            base.Atualizar(dmedBenef);
        }

        public void Remover(params DmedBeneficiario[] dmedBeneficiarios)
        {
            if (dmedBeneficiarios.IsZeroOrNull()) return;

            // Only the Ids are used, and each one becomes its own DELETE statement. Three
            // beneficiaries therefore run three commands.
            var beneficiariosId = dmedBeneficiarios.Select(beneficiario => beneficiario.Id).ToList();

            beneficiariosId.ForEach(beneficiarioId =>
            {
                // Each command is passed through ConvertSql before it is executed.
                var comandoDeExclusao = ($"DELETE FROM \"{_nomeDaTabela}\" WHERE \"Id\" in ({beneficiarioId})").ConvertSql();

                Connection.Instance.SqlServerExecute(comandoDeExclusao);
            });
        }

        public void RemoverPorPeriodo(int periodoId)
        {
            // Deletes every beneficiary of the period with a single statement. For example, period
            // 42 runs a delete where DmedPeriodoId = 42.
            var comandoDeExclusao = $"DELETE FROM \"{_nomeDaTabela}\" WHERE \"DmedPeriodoId\" = {periodoId}";

            Connection.Instance.SqlServerExecute(comandoDeExclusao);
        }

        public List<DmedBeneficiario> ObterBeneficiariosPorPeriodo(int periodoId)
        {
            // When ObterPor returns null, an empty list is returned instead, so callers can
            // iterate the result without a null check.
            return ObterPor(beneficiarioDoBanco => beneficiarioDoBanco.DmedPeriodoId == periodoId) ?? new List<DmedBeneficiario>();
        }

        #endregion
    }
}
