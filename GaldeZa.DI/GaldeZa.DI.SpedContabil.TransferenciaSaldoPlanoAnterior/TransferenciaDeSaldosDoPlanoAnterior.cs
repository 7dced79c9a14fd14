/*
 * Maps one row of the TransferenciaDeSaldosDoPlanoAnterior table, which holds an entity's period
 * opening balance for an account and cost center, plus a CodigoDaContaAnterior value. Each
 * property wraps a TableAdapterField named from FieldsName. ServicoDosSaldosDoPlanoAnterior
 * queries these rows by EntidadeId and Data and calls Salvar and Remove on them. Salvar picks
 * insert or update from Id, saves through DBTaxOne, and then returns the record to the select
 * state.
 */
using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.SpedContabil.TransferenciaSaldoPlanoAnterior
{
    public class TransferenciaDeSaldosDoPlanoAnterior : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "TransferenciaDeSaldosDoPlanoAnterior";
        }

        /// <summary>
        /// ObterPor builds its filters from EntidadeId and Data here, so renaming either column
        /// string affects both the mapping and those queries.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string Data = "Data";
            public static readonly string CodigoDaConta = "CodigoDaConta";
            public static readonly string CodigoDoCentroDeCustos = "CodigoDoCentroDeCustos";
            public static readonly string SaldoInicial = "SaldoInicial";
            public static readonly string IndicadorSituacao = "IndicadorSituacao";
            public static readonly string CodigoDaContaAnterior = "CodigoDaContaAnterior";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string Data = "Data";
            public static readonly string CodigoDaConta = "Código da Conta Analítica";
            public static readonly string CodigoDoCentroDeCustos = "Código do Centro de Custos";
            public static readonly string SaldoInicial = "Saldo Inicial do Período";
            public static readonly string IndicadorSituacao = "Indicador da Situaçao do Saldo Inicial";
            public static readonly string CodigoDaContaAnterior = "CodigoDaContaAnterior";

        }

        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        /// <summary>
        /// Data is the column ObterPor compares against both ends of its inclusive date range.
        /// </summary>
        private readonly TableAdapterField m_Data = new TableAdapterField(FieldsName.Data, FieldsDescription.Data, DbType.DateTime);
        public DateTime Data
        {
            get { return m_Data.GetDateTime(); }
            set { m_Data.Value = value; }
        }

        private readonly TableAdapterField m_CodigoDaConta = new TableAdapterField(FieldsName.CodigoDaConta, FieldsDescription.CodigoDaConta, 100);
        public string CodigoDaConta
        {
            get { return m_CodigoDaConta.GetString(); }
            set { m_CodigoDaConta.Value = value; }
        }

        private readonly TableAdapterField m_CodigoDoCentroDeCustos = new TableAdapterField(FieldsName.CodigoDoCentroDeCustos, FieldsDescription.CodigoDoCentroDeCustos, 100);
        public string CodigoDoCentroDeCustos
        {
            get { return m_CodigoDoCentroDeCustos.GetString(); }
            set { m_CodigoDoCentroDeCustos.Value = value; }
        }

        private readonly TableAdapterField m_SaldoInicial = new TableAdapterField(FieldsName.SaldoInicial, FieldsDescription.SaldoInicial, DbType.Decimal, 19, 2);
        public decimal SaldoInicial
        {
            get { return m_SaldoInicial.GetDecimal(); }
            set { m_SaldoInicial.Value = value; }
        }

        private readonly TableAdapterField m_IndicadorSituacao = new TableAdapterField(FieldsName.IndicadorSituacao, FieldsDescription.IndicadorSituacao, 1);
        public string IndicadorSituacao
        {
            get { return m_IndicadorSituacao.GetString(); }
            set { m_IndicadorSituacao.Value = value; }
        }

        private readonly TableAdapterField m_CodigoDaContaAnterior = new TableAdapterField(FieldsName.CodigoDaContaAnterior, FieldsDescription.CodigoDaContaAnterior, 100);
        public string CodigoDaContaAnterior
        {
            get { return m_CodigoDaContaAnterior.GetString(); }
            set { m_CodigoDaContaAnterior.Value = value; }
        }

        public TransferenciaDeSaldosDoPlanoAnterior() : base (Definition.TableName)
        {
            // New rows are stamped with the current date and time, including the time of day.
            // Because ObterPor's upper bound is inclusive, a dataFinal at midnight leaves out a
            // row stamped later that same day.
            Data = System.DateTime.Now;
        }
        /// <summary>
        /// StateRecord is set before DBTaxOne.Save is called, so the save sees either Insert or
        /// Update for this row.
        /// </summary>
        public void Salvar()
        {
            // Example: a freshly built row with Id 0 is set to Insert, and a row with Id 42 is set
            // to Update.
            if (Id > 0)
            {
                StateRecord = eState.Update;
            }
            else
            {
                StateRecord = eState.Insert;
            }
            DBTaxOne.Save(this);
            // This reset runs only when Save returns; if Save throws, StateRecord stays at Insert
            // or Update.
            StateRecord = eState.Select;
        }
    }
}
