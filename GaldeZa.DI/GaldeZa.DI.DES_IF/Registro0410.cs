/*
 * Represents one row of the DES-IF 0410 record as a TableAdapter of TableAdapterField columns. A
 * row is a balance line for a dependency code, a competence month and an account. It holds the
 * opening balance, debit and credit totals and closing balance as decimals, plus references to a
 * superior account and a COSIF account. Field names come from FieldsName and labels from
 * FieldsDescription, and properties read through typed getters and write by setting Value.
 * DesIfPeriodoId ties the row to a period, and the copy constructor builds an empty row before
 * calling CopyBy.
 */
using Obberel.DI;
using System;
using System.Data;
using System.Text;
using GaldeZa.DI.GA;
using GaldeZa.DI.TX2;
using GaldeZa.DI.TX2.B1;
using GaldeZa.DI.TX2.EF;
using GaldeZa.DI.TX2.Filters;

namespace GaldeZa.DI.DES_IF
{
    public class DesIfRegistro0410 : TableAdapter
    {
        #region Fields
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_DesIfPeriodoId = new TableAdapterField(FieldsName.DesIfPeriodoId, FieldsDescription.DesIfPeriodoId, DbType.Int32);
        /// <summary>
        /// Cod_Depe is labelled as the municipal registration and gets 15.
        /// </summary>
        private TableAdapterField m_Cod_Depe = new TableAdapterField(FieldsName.Cod_Depe, FieldsDescription.Cod_Depe, 15);
        /// <summary>
        /// Ano_mes_Cmpe is a text column of 6, room for a four-digit year and a two-digit month.
        /// Because it is a string, no date check happens here.
        /// </summary>
        private TableAdapterField m_Ano_mes_Cmpe = new TableAdapterField(FieldsName.Ano_mes_Cmpe, FieldsDescription.Ano_mes_Cmpe, 6);
        /// <summary>
        /// Conta gets 30 here, while the 0100 record gives its Conta 50.
        /// </summary>
        private TableAdapterField m_Conta = new TableAdapterField(FieldsName.Conta, FieldsDescription.Conta, 30);
        private TableAdapterField m_Des_Mista = new TableAdapterField(FieldsName.Des_Mista, FieldsDescription.Des_Mista, 2);
        /// <summary>
        /// The four decimal columns are independent: nothing here derives Sald_Final from
        /// Sald_Inic, Valr_Debt and Valr_Cred, so each one is set on its own.
        /// </summary>
        private TableAdapterField m_Sald_Inic = new TableAdapterField(FieldsName.Sald_Inic, FieldsDescription.Sald_Inic, DbType.Decimal);
        private TableAdapterField m_Valr_Debt = new TableAdapterField(FieldsName.Valr_Debt, FieldsDescription.Valr_Debt, DbType.Decimal);
        private TableAdapterField m_Valr_Cred = new TableAdapterField(FieldsName.Valr_Cred, FieldsDescription.Valr_Cred, DbType.Decimal);
        private TableAdapterField m_Sald_Final = new TableAdapterField(FieldsName.Sald_Final, FieldsDescription.Sald_Final, DbType.Decimal);
        private TableAdapterField m_Conta_Supe = new TableAdapterField(FieldsName.Conta_Supe, FieldsDescription.Conta_Supe, 30);
        private TableAdapterField m_Conta_COSIF = new TableAdapterField(FieldsName.Conta_COSIF, FieldsDescription.Conta_COSIF, 30);

        #endregion Fields

        #region Lifecycle
        /// <summary>
        /// The table name and false flag go to the base as in the other records, and all twelve
        /// columns already exist from the field initializers.
        /// </summary>
        public DesIfRegistro0410() : base(Definition.TableName, false)
        {

        }

        /// <summary>
        /// CopyBy runs after this(), so the copy starts from a row already bound to the 0410 table
        /// name.
        /// </summary>
        public DesIfRegistro0410(DesIfRegistro0410 movimento) : this()
        {
            CopyBy(movimento);
        }

        #endregion Lifecycle
        #region Properties

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int DesIfPeriodoId
        {
            get { return m_DesIfPeriodoId.GetInt32(); }
            set { m_DesIfPeriodoId.Value = value; }
        }

        public string Cod_Depe
        {
            get { return m_Cod_Depe.GetString(); }
            set { m_Cod_Depe.Value = value; }
        }

        public string Ano_mes_Cmpe
        {
            get { return m_Ano_mes_Cmpe.GetString(); }
            set { m_Ano_mes_Cmpe.Value = value; }
         }

        public string Conta
        {
            get { return m_Conta.GetString(); }
            set { m_Conta.Value = value; }
        }

        public string Des_Mista
        {
            get { return m_Des_Mista.GetString(); }
            set { m_Des_Mista.Value = value; }
        }

        public decimal Sald_Inic
        {
            get { return m_Sald_Inic.GetDecimal(); }
            set { m_Sald_Inic.Value = value; }
        }

        public decimal Valr_Debt
        {
            get { return m_Valr_Debt.GetDecimal(); }
            set { m_Valr_Debt.Value = value; }
        }

        public decimal Valr_Cred
        {
            get { return m_Valr_Cred.GetDecimal(); }
            set { m_Valr_Cred.Value = value; }
        }

        /// <summary>
        /// Reads only its own field, so setting Valr_Debt or Valr_Cred leaves this value unchanged.
        /// </summary>
        public decimal Sald_Final
        {
            get { return m_Sald_Final.GetDecimal(); }
            set { m_Sald_Final.Value = value; }
        }

        public string Conta_Supe
        {
            get { return m_Conta_Supe.GetString(); }
            set { m_Conta_Supe.Value = value; }
        }

        public string Conta_COSIF
        {
            get { return m_Conta_COSIF.GetString(); }
            set { m_Conta_COSIF.Value = value; }
        }
        #endregion Properties

        #region Structs

        public struct Definition
        {
            public static readonly string TableName = "DesIfRegistro0410";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DesIfPeriodoId = "DesIfPeriodoId";
            public static readonly string Cod_Depe = "Cod_Depe";
            public static readonly string Ano_mes_Cmpe = "Ano_mes_Cmpe";
            public static readonly string Conta = "Conta";
            public static readonly string Des_Mista = "Des_Mista";
            public static readonly string Sald_Inic = "Sald_Inic";
            public static readonly string Valr_Debt = "Valr_Debt";
            public static readonly string Valr_Cred = "Valr_Cred";
            public static readonly string Sald_Final = "Sald_Final";
            public static readonly string Conta_Supe = "Conta_Supe";
            public static readonly string Conta_COSIF = "Conta_COSIF";

        }

        /// <summary>
        /// Unlike the other records, the labels for Id and DesIfPeriodoId repeat the column names;
        /// the remaining labels are Portuguese descriptions.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string DesIfPeriodoId = "DesIfPeriodoId";
            public static readonly string Cod_Depe = "Inscrição Municipal";
            public static readonly string Ano_mes_Cmpe = "Mês e ano de Competência";
            public static readonly string Conta = "Código PGCC.";
            public static readonly string Des_Mista = "Desdobramento de conta mista";
            public static readonly string Sald_Inic = "Valor do saldo inicial";
            public static readonly string Valr_Debt = "Valor Débito";
            public static readonly string Valr_Cred = "Valor Crédito";
            public static readonly string Sald_Final = "Saldo Final";
            public static readonly string Conta_Supe = "Código da Conta hierárquica";
            public static readonly string Conta_COSIF = "Código da Conta COSIF";

        }

        #endregion Structs
    }

}
