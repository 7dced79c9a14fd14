/*
 * Saves DmedPeriodo records together with their beneficiaries (DmedMovimentoCpfs) and movements
 * (DmedMovimentos), which are kept out of the period table and stored through the two child
 * repositories. Inserting a period first obtains its generated Id through IncluirComIdentity, then
 * stamps that Id into each child's DmedPeriodoId, and only then inserts the children. Reversing
 * that order would store children pointing at period 0. Updates write the period row, fill missing
 * period ids, then insert or update each child by StateRecord. Removal deletes the period row and
 * then every child row carrying that period id.
 */
using Obberel.DI;
using Obberel.Framework;
using System;
using System.Linq;
using DevExpress.Utils.Extensions;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.Sbo.Empresas;
using TaxOne.Infra.BancoDeDados;

namespace GaldeZa.DI.Dmed.Repositorio
{
    public class DmedPeriodoRepositorio : RepositorioDoDbTaxOne<DmedPeriodo>, IDmedPeriodoRepositorio
    {
        /// <summary>
        /// Concrete child repositories, injected so that period writes can cascade into the
        /// movement and beneficiary tables.
        /// </summary>
        private readonly DmedMovimentoRepositorio _repositorioDmedMovimento;
        private readonly DmedBenefRepositorio _repositorioDmedBenef;
        public DmedPeriodoRepositorio(IEmpresaDoSapConectada empresaDoSapConectada,
                                      IControleDeTransacao controleDeTransacao,
                                      DmedMovimentoRepositorio repositorioDmedMovimento,
                                      DmedBenefRepositorio repositorioDmedBenef)
            : base(controleDeTransacao, empresaDoSapConectada)
        {
            _repositorioDmedMovimento = repositorioDmedMovimento;
            _repositorioDmedBenef = repositorioDmedBenef;
        }

        protected override void DefinirExtrutura(LinqToDB.Mapping.FluentMappingBuilder fluentMappingBuilder)
        {
            // Besides hiding TableAdapter bookkeeping members, the mapping ignores both child
            // collections so LinqToDB does not try to store them as period columns.
            // IndicadorRegistroANS is mapped explicitly to a column of the same name.
            fluentMappingBuilder.Entity<DmedPeriodo>().HasTableName("DmedPeriodo")
                                                      .HasPrimaryKey(c => c.Id)
                                                      .HasIdentity(c => c.Id)

                                                      .Ignore(c => c.PropertyChangingNotify)
                                                      .Ignore(c => c.PropertyChangedNotify)
                                                      .Ignore(c => c.DmedMovimentoCpfs)
                                                      .Ignore(c => c.InicialFieldName)
                                                      .Ignore(c => c.TableAdapterLog)
                                                      .Ignore(c => c.DmedMovimentos)
                                                      .Ignore(c => c.WithoutNotLock)
                                                      .Ignore(c => c.InicialValues)
                                                      .Ignore(c => c.LogCollection)
                                                      .Ignore(c => c.InicialValue)
                                                      .Ignore(c => c.StateRecord)
                                                      .Ignore(c => c.SchemaTable)
                                                      .Ignore(c => c.LockNotify)
                                                      .Ignore(c => c.KeyFields)
                                                      .Ignore(c => c.TableName)
                                                      .Ignore(c => c.Collumns)
                                                      .Ignore(c => c.DataRow)
                                                      .Ignore(c => c.AutoLog)
                                                      .Ignore(c => c.DBName)
                                                      .Property(c => c.IndicadorRegistroANS).HasColumnName("IndicadorRegistroANS");
        }

        /// <summary>
        /// Periods are inserted one by one because each needs its own generated Id. All children of
        /// all periods are then gathered and inserted in a single batch per child type after the
        /// loop; for two periods with 3 and 2 movements, one IncluirEmLote call receives 5
        /// movements.
        /// </summary>
        public void IncluirEmLote(params DmedPeriodo[] dmedPeriodos)
        {
            if (dmedPeriodos.IsZeroOrNull())
                return;

            dmedPeriodos.ForEach(dmedPeriodo =>
            {
                dmedPeriodo.Id = IncluirComIdentity<int>(dmedPeriodo);
                dmedPeriodo.DmedMovimentoCpfs.ForEach(beneficiario => beneficiario.DmedPeriodoId = dmedPeriodo.Id);
                dmedPeriodo.DmedMovimentos.ForEach(movimento => movimento.DmedPeriodoId = dmedPeriodo.Id);
            });

            var beneficiarios = dmedPeriodos.SelectMany(c => c.DmedMovimentoCpfs).ToArray() ?? new DmedBeneficiario[0];
            var movimentos = dmedPeriodos.SelectMany(c => c.DmedMovimentos).ToArray() ?? new DmedMovimento[0];
            IncluirRelacionados(beneficiarios, movimentos);
        }

        /// <summary>
        /// Uses the same id stamping as IncluirEmLote, but inserts each period's children right
        /// after that period, giving one pair of child batches per period.
        /// </summary>
        public void Incluir(params DmedPeriodo[] dmedPeriodos)
        {
            if (dmedPeriodos.IsZeroOrNull())
                return;

            dmedPeriodos.ForEach(dmedPeriodo =>
            {
                dmedPeriodo.Id = IncluirComIdentity<int>(dmedPeriodo);
                dmedPeriodo.DmedMovimentoCpfs.ForEach(beneficiario => beneficiario.DmedPeriodoId = dmedPeriodo.Id);
                dmedPeriodo.DmedMovimentos.ForEach(movimento => movimento.DmedPeriodoId = dmedPeriodo.Id);

                IncluirRelacionados(dmedPeriodo.DmedMovimentoCpfs.ToArray(), dmedPeriodo.DmedMovimentos.ToArray());
            });
        }

        /// <summary>
        /// Period rows are updated before the children. A child whose DmedPeriodoId is still 0
        /// receives the period's Id, so a child added to an existing period is linked before it is
        /// inserted.
        /// </summary>
        public void Atualizar(params DmedPeriodo[] dmedPeriodos)
        {
            if (dmedPeriodos.IsZeroOrNull())
                return;

            base.Atualizar(dmedPeriodos);

            dmedPeriodos.ForEach(dmedPeriodo =>
            {
                AtribuirPeriodoSeVazio(dmedPeriodo.DmedMovimentoCpfs, dmedPeriodo.Id);
                AtribuirPeriodoSeVazio(dmedPeriodo.DmedMovimentos, dmedPeriodo.Id);
                AtualizarOuAdicionandoRelacionados(dmedPeriodo.DmedMovimentoCpfs.ToArray(), dmedPeriodo.DmedMovimentos.ToArray());
            });
        }

        public void Remover(params DmedPeriodo[] dmedPeriodos)
        {
            if (dmedPeriodos.IsZeroOrNull())
                return;

            // The period row is deleted before its children. RemoverRelacionados then deletes by
            // period id, so children are removed even when they are not loaded in the collections.
            dmedPeriodos.ForEach(dmedPeriodo =>
            {
                var strSql = $"DELETE FROM \"DmedPeriodo\" WHERE \"Id\" = '{dmedPeriodo.Id}'";
                Connection.Instance.SqlServerExecute(strSql);
                RemoverRelacionados(dmedPeriodo.Id);
            });
        }

        /// <summary>
        /// Movements are inserted before beneficiaries, and each child repository receives its
        /// whole array as one batch.
        /// </summary>
        public void IncluirRelacionados(DmedBeneficiario[] dmedBeneficiarios, DmedMovimento[] dmedMovimentos)
        {
            _repositorioDmedMovimento.IncluirEmLote(dmedMovimentos);           
            _repositorioDmedBenef.IncluirEmLote(dmedBeneficiarios);            
        }

        /// <summary>
        /// Splits children by StateRecord: srInsert goes to a batch insert and srUpdate to an
        /// update, while any other state is left untouched. With movements in states srInsert,
        /// srUpdate and srInsert, two are inserted in one batch and one is updated. The insert
        /// branches are guarded by Any(), and the movement update relies on
        /// DmedMovimentoRepositorio.Atualizar skipping an empty array.
        /// </summary>
        public void AtualizarOuAdicionandoRelacionados(DmedBeneficiario[] dmedBeneficiarios, DmedMovimento[] dmedMovimentos)
        {
            var movimentosIncluir = dmedMovimentos.Where(movimento => movimento.StateRecord == eState.srInsert).ToArray();
            if (movimentosIncluir.Any())
                _repositorioDmedMovimento.IncluirEmLote(movimentosIncluir);

            var beneficiariosIncluir = dmedBeneficiarios.Where(beneficiario => beneficiario.StateRecord == eState.srInsert).ToArray();
            if (beneficiariosIncluir.Any())
                _repositorioDmedBenef.IncluirEmLote(beneficiariosIncluir);

            _repositorioDmedMovimento.Atualizar(dmedMovimentos.Where(movimento => movimento.StateRecord.Equals(eState.srUpdate)).ToArray());
            _repositorioDmedBenef.Atualizar(dmedBeneficiarios.Where(beneficiario => beneficiario.StateRecord.Equals(eState.srUpdate)).ToArray());
        }

        /// <summary>
        /// Deletes by DmedPeriodoId in both child tables, movements first.
        /// </summary>
        public void RemoverRelacionados(int dmedPeriodoId)
        {
            _repositorioDmedMovimento.RemoverPorPeriodo(dmedPeriodoId);
            _repositorioDmedBenef.RemoverPorPeriodo(dmedPeriodoId);
        }

        /// <summary>
        /// Replaces only a zero DmedPeriodoId. With periodoId 7, a beneficiary holding 0 becomes 7,
        /// while one already holding 5 keeps 5; the overload below applies the same rule to
        /// movements.
        /// </summary>
        private void AtribuirPeriodoSeVazio(System.Collections.Generic.List<DmedBeneficiario> beneficiarios, int periodoId)
        {
            beneficiarios.ForEach(beneficiario =>
            {
                if (beneficiario.DmedPeriodoId == 0)
                    beneficiario.DmedPeriodoId = periodoId;
            });
        }

        private void AtribuirPeriodoSeVazio(System.Collections.Generic.List<DmedMovimento> movimentos, int periodoId)
        {
            movimentos.ForEach(movimento =>
            {
                if (movimento.DmedPeriodoId == 0)
                    movimento.DmedPeriodoId = periodoId;
            });
        }  
        
        private static T[] ObterSeNuloOuVazio<T>(T[] array, Func<T[]> obterDados)
        {
            if (array.Count().IsZeroOrNull())
                return array;

            return obterDados() ?? new T[0];
        }
    }
}
