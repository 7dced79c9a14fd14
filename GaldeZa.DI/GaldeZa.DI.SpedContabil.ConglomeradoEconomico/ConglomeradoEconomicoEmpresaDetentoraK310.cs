/*
 * Maps the ConglomeradoEconomicoEmpresaDetentoraK310 table, whose rows carry an eliminated value
 * and a "C" or "D" side and belong to one K300 consolidated account balance through
 * SaldoContaConsolidadaId. After every add, update or remove of a row, the K300 parent's
 * eliminated value is recalculated from all its K310 rows, then its consolidated value and side,
 * and the parent is saved. Before a row is removed, its linked K315 counterpart rows are removed,
 * matched by this row's Id and ParametroEcdId.
 */
using Obberel.DI;
using GaldeZa.DI.SpedContabil.ConglomeradosEconomicos;
using System.Data;
using System.Linq;
using System;
using System.Collections.Generic;

namespace GaldeZa.DI.SpedContabil.ConglomeradoEconomico
{
    public class ConglomeradoEconomicoEmpresaDetentoraK310 : TableAdapter
    {
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_ParametroEcdId = new TableAdapterField(FieldsName.ParametroEcdId, FieldsDescription.ParametroEcdId, DbType.Int32);
        private readonly TableAdapterField m_SaldoContaConsolidadaId = new TableAdapterField(FieldsName.SaldoContaConsolidadaId, FieldsDescription.SaldoContaConsolidadaId, DbType.Int32);
        private readonly TableAdapterField m_CodigoEmpresaConsolidada = new TableAdapterField(FieldsName.CodigoEmpresaConsolidada, FieldsDescription.CodigoEmpresaConsolidada, DbType.Int32);
        private readonly TableAdapterField m_ValorEliminado = new TableAdapterField(FieldsName.ValorEliminado, FieldsDescription.ValorEliminado, DbType.Decimal);
        /// <summary>
        /// Holds one character; the calculation below counts only "C" (credit) and "D" (debit).
        /// </summary>
        private readonly TableAdapterField m_SituacaoEliminado = new TableAdapterField(FieldsName.SituacaoEliminado, FieldsDescription.SituacaoEliminado, 1);

        public struct Definition
        {
            public static readonly string TableName = "ConglomeradoEconomicoEmpresaDetentoraK310";
        }

        public struct FieldsName
        {
            /// <summary>
            /// The column names are taken from the property names through nameof, so renaming a
            /// property renames the column it maps to.
            /// </summary>
            public static readonly string Id = nameof(Id);
            public static readonly string SaldoContaConsolidadaId = nameof(SaldoContaConsolidadaId);
            public static readonly string ParametroEcdId = nameof(ParametroEcdId);
            public static readonly string CodigoEmpresaConsolidada = nameof(CodigoEmpresaConsolidada);
            public static readonly string ValorEliminado = nameof(ValorEliminado);
            public static readonly string SituacaoEliminado = nameof(SituacaoEliminado);
        }

        public struct FieldsDescription
        {
            /// <summary>
            /// These are display labels for the columns; Id and ParametroEcdId reuse their names as
            /// labels.
            /// </summary>
            public static readonly string Id = nameof(Id);
            public static readonly string SaldoContaConsolidadaId = "Saldo Conta Consolidada Id";
            public static readonly string ParametroEcdId = nameof(ParametroEcdId);
            public static readonly string CodigoEmpresaConsolidada = "Código Empresa Consolidada";
            public static readonly string ValorEliminado = "Valor Eliminado";
            public static readonly string SituacaoEliminado = "Situação Eliminado";
        }

        #region [ Construtores ] 

        public ConglomeradoEconomicoEmpresaDetentoraK310() : base(Definition.TableName, false)
        {
            // Removing the K315 rows first keeps counterparts from pointing to a holding row that
            // no longer exists.
            OnBeforeRemove += ConglomeradoEconomicoEmpresaDetentoraK310_OnBeforeRemove;

            // The same handler runs on add, update and remove, so the K300 totals follow every
            // change to its K310 rows.
            OnAfterAdd += CalculoValorExcluidoK300;
            OnAfterUpdate += CalculoValorExcluidoK300;
            OnAfterRemove += CalculoValorExcluidoK300;
        }

        #endregion

        #region [ Eventos ]

        /// <summary>
        /// Takes the parent from this row's own SaldoContaConsolidadaId and ignores sender and e.
        /// Example: K310 rows of C 100 and D 30 give an eliminated value of 70 on side "C". With an
        /// aggregated value of 200, the consolidated value is 200 - 70 = 130, and the consolidated
        /// side is "D" because 130 is not below zero.
        /// </summary>
        private void CalculoValorExcluidoK300(object sender, TableAdapterEventArgs e)
        {
            var saldoContaConsolidadaK300 = DBGaldeZa.GetByKey<ConglomeradoEconomicoSaldoContaK300>(SaldoContaConsolidadaId);

            var saldosContasConsolidadaK310 = DBGaldeZa.GetAll<ConglomeradoEconomicoEmpresaDetentoraK310>(
                new KeyValuePair<string, object>(FieldsName.SaldoContaConsolidadaId, SaldoContaConsolidadaId));

            // Rows whose side is neither "C" nor "D" are left out of both sums.
            decimal somaCredito = saldosContasConsolidadaK310.Where(x => x.SituacaoEliminado == "C").Sum(x => x.ValorEliminado);
            decimal somaDebito = saldosContasConsolidadaK310.Where(x => x.SituacaoEliminado == "D").Sum(x => x.ValorEliminado);

            decimal contaEliminada = Math.Abs(somaCredito - somaDebito);

            // Equal sums, including the case with no rows, record zero eliminated on side "D".
            if (contaEliminada == decimal.Zero)
            {
                saldoContaConsolidadaK300.SituacaoEliminado = "D";
                saldoContaConsolidadaK300.ValorEliminado = decimal.Zero;
            }
            else
            {
                bool contaCredito = somaCredito > somaDebito;
                saldoContaConsolidadaK300.SituacaoEliminado = contaCredito ? "C" : "D";
                saldoContaConsolidadaK300.ValorEliminado = contaEliminada;
            }

            // This is always the non-negative difference between the eliminated and aggregated
            // values, whichever is larger.
            decimal valorConsolidadoEValorEliminado;
            if (saldoContaConsolidadaK300.ValorEliminado > saldoContaConsolidadaK300.ValorAglutinado)
            {
                valorConsolidadoEValorEliminado =
                    saldoContaConsolidadaK300.ValorEliminado - saldoContaConsolidadaK300.ValorAglutinado;
            }
            else
            {
                valorConsolidadoEValorEliminado =
                    saldoContaConsolidadaK300.ValorAglutinado - saldoContaConsolidadaK300.ValorEliminado;
            }

            // On the credit side the consolidated value is that difference. On the debit side it
            // is the magnitude of the sum, so D 50 against 200 gives 250.
            saldoContaConsolidadaK300.ValorConsolidado = saldoContaConsolidadaK300.SituacaoEliminado == "C"
                ? Math.Abs(valorConsolidadoEValorEliminado)
                : Math.Abs(saldoContaConsolidadaK300.ValorAglutinado + saldoContaConsolidadaK300.ValorEliminado);

            // The consolidated side is "C" only when the signed result is below zero, and "D"
            // otherwise, zero included.
            if (saldoContaConsolidadaK300.SituacaoEliminado == "C")
            {
                saldoContaConsolidadaK300.SituacaoConsolidado =
                    (saldoContaConsolidadaK300.ValorAglutinado - saldoContaConsolidadaK300.ValorEliminado) <
                    decimal.Zero
                        ? "C"
                        : "D";
            }
            else
            {
                saldoContaConsolidadaK300.SituacaoConsolidado =
                    (saldoContaConsolidadaK300.ValorAglutinado + saldoContaConsolidadaK300.ValorEliminado) <
                    decimal.Zero
                        ? "C"
                        : "D";
            }

            // The recalculated values reach the database only through this Update call.
            saldoContaConsolidadaK300.Update();
        }

        private void ConglomeradoEconomicoEmpresaDetentoraK310_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
            ObterEmpresasContrapartes().ForEach(c => c.Remove());
        }

        #endregion

        #region [ Métodos Públicos ]

        /// <summary>
        /// Counterparts are matched by EmpresaDetentoraId equal to this row's Id and by the same
        /// ParametroEcdId.
        /// </summary>
        public List<ConglomeradoEconomicoEmpresaContraparteK315> ObterEmpresasContrapartes()
        {
            return DBGaldeZa.GetAll<ConglomeradoEconomicoEmpresaContraparteK315>(
                new KeyValuePair<string, object>(
                    ConglomeradoEconomicoEmpresaContraparteK315.FieldsName.EmpresaDetentoraId, Id),
                new KeyValuePair<string, object>(ConglomeradoEconomicoEmpresaContraparteK315.FieldsName.ParametroEcdId, ParametroEcdId)
            );
        }

        #endregion

        #region [ Propriedades ]

        public int Id
        {
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }

        public int ParametroEcdId
        {
            get => m_ParametroEcdId.GetInt32();
            set => m_ParametroEcdId.Value = value;
        }

        public int SaldoContaConsolidadaId
        {
            get => m_SaldoContaConsolidadaId.GetInt32();
            set => m_SaldoContaConsolidadaId.Value = value;
        }

        public int CodigoEmpresaConsolidada
        {
            get => m_CodigoEmpresaConsolidada.GetInt32();
            set => m_CodigoEmpresaConsolidada.Value = value;
        }

        public decimal ValorEliminado
        {
            get => m_ValorEliminado.GetDecimal();
            set => m_ValorEliminado.Value = value;
        }

        public string SituacaoEliminado
        {
            get => m_SituacaoEliminado.GetString();
            set => m_SituacaoEliminado.Value = value;
        }


        /// <summary>
        /// Every read of this property queries the database again for the parent K300 row.
        /// </summary>
        public ConglomeradoEconomicoSaldoContaK300 ObterSaldoPlanoDeConta => 
            DBGaldeZa.GetByKey<ConglomeradoEconomicoSaldoContaK300>(SaldoContaConsolidadaId);

        #endregion
    }
}
