/*
 * Maps one row of the PisCofins1500CreditoUsado table onto a TableAdapter subclass. Private
 * TableAdapterField instances carry each column's name from FieldsName and its label from
 * FieldsDescription, and public properties expose them as typed values. The base constructor is
 * given the table name from Definition, and the copy constructor creates an empty instance before
 * passing the source to CopyBy. A row connects an entity, a PisCofins1500 record and a setting id
 * with a usage period and three decimal credit amounts.
 */
using System;
using System.Data;
using Obberel.DI;
using Obberel.DI.B1;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofins1500CreditoUsado : TableAdapter
    {
        /// <summary>
        /// Because instance field initializers run ahead of the base constructor in C#, the column
        /// fields are already built when TableAdapter gets the table name.
        /// </summary>
        public PisCofins1500CreditoUsado()
            : base(Definition.TableName) {}

        /// <summary>
        /// Calling this() first sets up the table name and fields, and only then is the source
        /// instance passed to CopyBy.
        /// </summary>
        public PisCofins1500CreditoUsado(PisCofins1500CreditoUsado pisCofins1500CreditoUsado)
            : this()
        {
            this.CopyBy(pisCofins1500CreditoUsado);
        }

        #region Fields

        /// <summary>
        /// No other field passes the extra arguments 11, 0, true, true; the summary on Id lists it
        /// as primary and identity.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);

        /// <summary>
        /// Holds the Id of a PisCofins1500 row as a plain Int32 column.
        /// </summary>
        private TableAdapterField _PisCofins1500Id = new TableAdapterField(FieldsName.PisCofins1500Id, FieldsDescription.PisCofins1500Id, DbType.Int32);

        private TableAdapterField _PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, DbType.Int32);

        private TableAdapterField _PeriodoUsoCredito = new TableAdapterField(FieldsName.PeriodoUsoCredito, FieldsDescription.PeriodoUsoCredito, DbType.DateTime);

        /// <summary>
        /// These decimal fields are declared without the 18, 2 arguments PisCofins1050 gives its
        /// amounts, so the three-argument overload decides their settings.
        /// </summary>
        private TableAdapterField _ValorCreditoUsado = new TableAdapterField(FieldsName.ValorCreditoUsado, FieldsDescription.ValorCreditoUsado, DbType.Decimal);

        private TableAdapterField _CreditoDisponivel = new TableAdapterField(FieldsName.CreditoDisponivel, FieldsDescription.CreditoDisponivel, DbType.Decimal);

        private TableAdapterField _TotalCreditoDisponivel = new TableAdapterField(FieldsName.TotalCreditoDisponivel, FieldsDescription.TotalCreditoDisponivel, DbType.Decimal);

        #endregion

        #region Definition

        public struct Definition
        {
            /// <summary>
            /// Only place the table name is defined; the base constructor reads it from here.
            /// </summary>
            public static readonly string TableName = "PisCofins1500CreditoUsado";
        }

        #endregion

        #region FieldsName

        /// <summary>
        /// Names equal the property names; the field initializers read these statics, so a rename
        /// happens in one place.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string PisCofins1500Id = "PisCofins1500Id";
            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
            public static readonly string PeriodoUsoCredito = "PeriodoUsoCredito";
            public static readonly string ValorCreditoUsado = "ValorCreditoUsado";
            public static readonly string CreditoDisponivel = "CreditoDisponivel";
            public static readonly string TotalCreditoDisponivel = "TotalCreditoDisponivel";
        }

        #endregion

        #region FieldsDescription

        /// <summary>
        /// Labels do not track the names exactly: CreditoDisponivel is shown as Crédito Período
        /// Seguinte and TotalCreditoDisponivel as Crédito Anterior.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string PisCofins1500Id = "Nº Registro 1500";
            public static readonly string PisCofinsSettingId = "Nº Configuração";
            public static readonly string PeriodoUsoCredito = "Período Uso Credito";
            public static readonly string ValorCreditoUsado = "Crédito Utilizado";
            public static readonly string CreditoDisponivel = "Crédito Período Seguinte";
            public static readonly string TotalCreditoDisponivel = "Crédito Anterior";
        }

        #endregion

        #region Properties

        /// <summary>
        /// Id, Type: Int32, Default: 0, Primary: True, Identity: True
        /// </summary>
        public int Id
        {
            // The getter converts the stored value with GetInt32 and the setter assigns the boxed
            // int to Value; later properties follow suit with the getter that fits their DbType.
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        /// <summary>
        /// EntidadeId, Type: Int32, Default: 0, Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public int EntidadeId
        {
            get { return _EntidadeId.GetInt32(); }
            set { _EntidadeId.Value = value; }
        }

        /// <summary>
        /// PisCofins1500Id, Type: Int32, Default: 0, Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public int PisCofins1500Id
        {
            get { return _PisCofins1500Id.GetInt32(); }
            set { _PisCofins1500Id.Value = value; }
        }

        /// <summary>
        /// PisCofinsSettingId, Type: Int32, Default: , Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public int PisCofinsSettingId
        {
            get { return _PisCofinsSettingId.GetInt32(); }
            set { _PisCofinsSettingId.Value = value; }
        }

        /// <summary>
        /// PeriodoUsoCredito, Type: DateTime, Default: , Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public DateTime PeriodoUsoCredito
        {
            // The period is read back through GetDateTime.
            get { return _PeriodoUsoCredito.GetDateTime(); }
            set { _PeriodoUsoCredito.Value = value; }
        }

        /// <summary>
        /// ValorCreditoUsado, Type: Decimal, Default: 0.0, Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public decimal ValorCreditoUsado
        {
            // All three credit amounts use GetDecimal on read and plain decimal assignment on
            // write.
            get { return _ValorCreditoUsado.GetDecimal(); }
            set { _ValorCreditoUsado.Value = value; }
        }

        /// <summary>
        /// CreditoDisponivel, Type: Decimal, Default: 0.0, Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public decimal CreditoDisponivel
        {
            get { return _CreditoDisponivel.GetDecimal(); }
            set { _CreditoDisponivel.Value = value; }
        }

        /// <summary>
        /// TotalCreditoDisponivel, Type: Decimal, Default: 0.0, Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public decimal TotalCreditoDisponivel
        {
            get { return _TotalCreditoDisponivel.GetDecimal(); }
            set { _TotalCreditoDisponivel.Value = value; }
        }

        #endregion
    }
}
