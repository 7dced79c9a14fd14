/*
 * Maps one row of the PisCofins1300RetencaoUsada table onto a TableAdapter subclass. Every column
 * is a private TableAdapterField named from FieldsName and labelled from FieldsDescription, and
 * the public properties read and write those fields. Definition gives the base constructor its
 * table name, and the copy constructor first builds an empty instance, then passes the source to
 * CopyBy. A row ties an entity, a PisCofins1300 record and a setting id to a usage period and
 * three decimal retention amounts.
 */
using System;
using System.Data;
using Obberel.DI;
using Obberel.DI.B1;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofins1300RetencaoUsada : TableAdapter
    {
        /// <summary>
        /// Field initializers run before the base constructor in C#, so all columns exist by the
        /// time TableAdapter is given the table name.
        /// </summary>
        public PisCofins1300RetencaoUsada()
            : base(Definition.TableName) {}

        /// <summary>
        /// The this() call comes first so the target is fully set up before CopyBy receives the
        /// instance to copy from.
        /// </summary>
        public PisCofins1300RetencaoUsada(PisCofins1300RetencaoUsada pisCofins1300RetencaoUsada)
            : this()
        {
            this.CopyBy(pisCofins1300RetencaoUsada);
        }

        #region Fields

        /// <summary>
        /// The key column is the only one with the extra arguments 11, 0, true, true; its summary
        /// describes it as primary and identity.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);

        /// <summary>
        /// Refers to a PisCofins1300 row through its Id, stored as an ordinary Int32.
        /// </summary>
        private TableAdapterField _PisCofins1300Id = new TableAdapterField(FieldsName.PisCofins1300Id, FieldsDescription.PisCofins1300Id, DbType.Int32);

        private TableAdapterField _PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, DbType.Int32);

        private TableAdapterField _PeriodoUsoRetencao = new TableAdapterField(FieldsName.PeriodoUsoRetencao, FieldsDescription.PeriodoUsoRetencao, DbType.DateTime);

        /// <summary>
        /// Like the other amounts here, this decimal field has no precision or scale arguments,
        /// unlike the 18, 2 used in PisCofins1050.
        /// </summary>
        private TableAdapterField _RetencaoUtilizada = new TableAdapterField(FieldsName.RetencaoUtilizada, FieldsDescription.RetencaoUtilizada, DbType.Decimal);

        private TableAdapterField _RetencaoPeriodoSeguinte = new TableAdapterField(FieldsName.RetencaoPeriodoSeguinte, FieldsDescription.RetencaoPeriodoSeguinte, DbType.Decimal);

        private TableAdapterField _RetencaoAnterior = new TableAdapterField(FieldsName.RetencaoAnterior, FieldsDescription.RetencaoAnterior, DbType.Decimal);

        #endregion

        #region Definition

        public struct Definition
        {
            /// <summary>
            /// The table name passed to the base constructor comes only from here.
            /// </summary>
            public static readonly string TableName = "PisCofins1300RetencaoUsada";
        }

        #endregion

        #region FieldsName

        /// <summary>
        /// Each column name equals its property name, and the field initializers use these statics,
        /// so renaming a column touches just this string.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string PisCofins1300Id = "PisCofins1300Id";
            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
            public static readonly string PeriodoUsoRetencao = "PeriodoUsoRetencao";
            public static readonly string RetencaoUtilizada = "RetencaoUtilizada";
            public static readonly string RetencaoPeriodoSeguinte = "RetencaoPeriodoSeguinte";
            public static readonly string RetencaoAnterior = "RetencaoAnterior";
        }

        #endregion

        #region FieldsDescription

        /// <summary>
        /// UI labels; PisCofinsSettingId is labelled Nº Periodo here, while the credit-usage
        /// adapters label the same column Nº Configuração.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string PisCofins1300Id = "Nª Registro 1300";
            public static readonly string PisCofinsSettingId = "Nº Periodo";
            public static readonly string PeriodoUsoRetencao = "Período Uso Retenção";
            public static readonly string RetencaoUtilizada = "Retenção Utilizada";
            public static readonly string RetencaoPeriodoSeguinte = "Retenção Período Seguinte";
            public static readonly string RetencaoAnterior = "Retenção Anterior";
        }

        #endregion

        #region Properties

        /// <summary>
        /// Id, Type: Int32, Default: 0, Primary: True, Identity: True
        /// </summary>
        public int Id
        {
            // Getter converts through GetInt32 and setter stores the boxed value in Value; the
            // remaining properties repeat this, each using the getter for its DbType.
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
        /// PisCofins1300Id, Type: Int32, Default: 0, Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public int PisCofins1300Id
        {
            get { return _PisCofins1300Id.GetInt32(); }
            set { _PisCofins1300Id.Value = value; }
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
        /// PeriodoUsoRetencao, Type: DateTime, Default: , Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public DateTime PeriodoUsoRetencao
        {
            // The usage period comes back as a DateTime through GetDateTime.
            get { return _PeriodoUsoRetencao.GetDateTime(); }
            set { _PeriodoUsoRetencao.Value = value; }
        }

        /// <summary>
        /// RetencaoUtilizada, Type: Decimal, Default: 0.0, Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public decimal RetencaoUtilizada
        {
            // The three retention amounts are read with GetDecimal and written as decimals, with
            // no checks that they balance.
            get { return _RetencaoUtilizada.GetDecimal(); }
            set { _RetencaoUtilizada.Value = value; }
        }

        /// <summary>
        /// RetencaoPeriodoSeguinte, Type: Decimal, Default: 0.0, Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public decimal RetencaoPeriodoSeguinte
        {
            get { return _RetencaoPeriodoSeguinte.GetDecimal(); }
            set { _RetencaoPeriodoSeguinte.Value = value; }
        }

        /// <summary>
        /// RetencaoAnterior, Type: Decimal, Default: 0.0, Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public decimal RetencaoAnterior
        {
            get { return _RetencaoAnterior.GetDecimal(); }
            set { _RetencaoAnterior.Value = value; }
        }

        #endregion        
    }
}
