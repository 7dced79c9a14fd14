/*
 * Maps one row of the ConfiguracoesDimeReg36 table through the Obberel.DI TableAdapter base.
 * FieldsName supplies the column names and FieldsDescription the labels. Each private
 * TableAdapterField combines a name, a label and a DbType. The typed public properties read
 * through the field's Get* call and write by assigning Value. Registro36 reads items with these
 * same property names to fill its register 36 lines and their totals.
 */
using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.DIME.Settings
{
    /// <summary>
    /// The base constructor receives Definition.TableName. The field objects are instance
    /// initializers, so each instance carries its own set.
    /// </summary>
    public class ConfiguracaoDimeReg36 : TableAdapter
    {
        public struct Definition
        {
            /// <summary>
            /// Read each time the parameterless constructor runs, so the base gets whatever value
            /// this static field holds at that moment.
            /// </summary>
            public static string TableName = "ConfiguracoesDimeReg36";
        }

        #region FieldsName
        /// <summary>
        /// Column names used by the TableAdapterField instances below. Most come from nameof, so
        /// renaming a member here renames the column it maps to.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = nameof(Id);
            /// <summary>
            /// A literal rather than nameof: the column is spelled DimeSettingID, with an
            /// upper-case ID, unlike the member name.
            /// </summary>
            public static readonly string DimeSettingId = "DimeSettingID";
            public static readonly string CodigoFumdes = nameof(CodigoFumdes);
            public static readonly string CodigoFundoSocial = nameof(CodigoFundoSocial);
            public static readonly string TTDBeneficio = "TTDBeneficio";
            public static readonly string NumeroConcessaoTTD = "NumeroConcessaoTTD";
            public static readonly string SubtipoDCIP = nameof(SubtipoDCIP);
            public static readonly string BaseCalculoOperacao = nameof(BaseCalculoOperacao);
            /// <summary>
            /// nameof keeps the ã, so the mapped column name is ValorIcmsConcessão with the accent,
            /// while the public property further down is spelled ValorIcmsConcessao.
            /// </summary>
            public static readonly string ValorIcmsConcessão = nameof(ValorIcmsConcessão);
            public static readonly string ValorFumdes = nameof(ValorFumdes);
            public static readonly string ValorFundoSocial = nameof(ValorFundoSocial);
            public static readonly string ValorBaseCalcDoIcmsNf = nameof(ValorBaseCalcDoIcmsNf);
            public static readonly string ValorIcmsDevolucao = nameof(ValorIcmsDevolucao);
            public static readonly string ValorFumdesDevolucao = nameof(ValorFumdesDevolucao);
            public static readonly string ValorFundoSocialDevolucao = nameof(ValorFundoSocialDevolucao);
        }
        #endregion

        #region FieldsDescription
        /// <summary>
        /// Labels passed as the second constructor argument of each field, next to the matching
        /// FieldsName entry.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = nameof(Id);
            public static readonly string DimeSettingId = "DimeSettingID";
            public static readonly string CodigoFumdes = "Código Fumdes";
            public static readonly string CodigoFundoSocial = "Código FundoSocial";
            public static readonly string TTDBeneficio = "Benefício TTD";
            /// <summary>
            /// This label member is spelled with ã, unlike FieldsName.NumeroConcessaoTTD;
            /// m_NumeroConcessaoTTD refers to each by its own spelling.
            /// </summary>
            public static readonly string NumeroConcessãoTTD = "Número Concessão TTD";
            public static readonly string SubtipoDCIP = "Subtipo DCIP";
            public static readonly string BaseCalculoOperacao = "Base Cálculo Operação";
            public static readonly string ValorIcmsConcessão = "Valor Icms Concessão";
            public static readonly string ValorFumdes = "Valor Fumdes";
            public static readonly string ValorFundoSocial = "Valor Fundo Social";
            public static readonly string ValorBaseCalcDoIcmsNf = "Valor Base Calculo Do Icms da Nf";
            public static readonly string ValorIcmsDevolucao = "Valor Icms Devolução";
            public static readonly string ValorFumdesDevolucao = "Valor Fumdes Devolução";
            public static readonly string ValorFundoSocialDevolucao = "Valor Fundo Social Devolução";
        }
        #endregion

        #region Atributos
        // Pk|Int

        private readonly TableAdapterField m_Id = new TableAdapterField
        (
            FieldsName.Id,
            FieldsDescription.Id,
            DbType.Int32,
            11,
            0,
            primaryKey: true,
            autoIncrement: true
        );

        private readonly TableAdapterField m_DimeSettingId = new TableAdapterField
        (
            FieldsName.DimeSettingId,
            FieldsDescription.DimeSettingId,
            DbType.Int32
        );

        private readonly TableAdapterField m_CodigoFumdes = new TableAdapterField
        (
            FieldsName.CodigoFumdes,
            FieldsDescription.CodigoFumdes,
            DbType.Int32
        );

        private readonly TableAdapterField m_CodigoFundoSocial = new TableAdapterField
        (
            FieldsName.CodigoFundoSocial,
            FieldsDescription.CodigoFundoSocial,
            DbType.Int32
        );

        /// <summary>
        /// The only text column. This overload gets 20 in place of a DbType, and the property reads
        /// it with GetString. Registro36 passes the text through NoSimbols before putting it into a
        /// numeric field.
        /// </summary>
        private readonly TableAdapterField m_TTDBeneficio = new TableAdapterField
        (
            FieldsName.TTDBeneficio,
            FieldsDescription.TTDBeneficio,
            20
        );

        /// <summary>
        /// Int64 because Registro36 writes this value into a field declared with 15, whose totals
        /// line holds 999999999999999. That number has 15 digits, far past Int32.MaxValue of
        /// 2,147,483,647 (10 digits).
        /// </summary>
        private readonly TableAdapterField m_NumeroConcessaoTTD = new TableAdapterField
        (
            FieldsName.NumeroConcessaoTTD,
            FieldsDescription.NumeroConcessãoTTD,
            DbType.Int64
        );

        private readonly TableAdapterField m_SubtipoDCIP = new TableAdapterField
        (
            FieldsName.SubtipoDCIP,
            FieldsDescription.SubtipoDCIP,
            DbType.Int32
        );

        /// <summary>
        /// The eight amount columns all take Decimal with the same 21, 2 pair, and Registro36 sums
        /// each of them for its totals line.
        /// </summary>
        private readonly TableAdapterField m_BaseCalculoOperacao = new TableAdapterField
        (
            FieldsName.BaseCalculoOperacao,
            FieldsDescription.BaseCalculoOperacao,
            DbType.Decimal,
            21,
            2
        );

        /// <summary>
        /// The backing field keeps the accented spelling of its column; only the property name
        /// drops it.
        /// </summary>
        private readonly TableAdapterField m_ValorIcmsConcessão = new TableAdapterField
        (
            FieldsName.ValorIcmsConcessão,
            FieldsDescription.ValorIcmsConcessão,
            DbType.Decimal,
            21,
            2
        );

        private readonly TableAdapterField m_ValorFumdes = new TableAdapterField
        (
            FieldsName.ValorFumdes,
            FieldsDescription.ValorFumdes,
            DbType.Decimal,
            21,
            2
        );

        private readonly TableAdapterField m_ValorFundoSocial = new TableAdapterField
        (
            FieldsName.ValorFundoSocial,
            FieldsDescription.ValorFundoSocial,
            DbType.Decimal,
            21,
            2
        );

        /// <summary>
        /// Registro36 writes this value into its ValorBaseCalculoIcmsDevolucao field, next to the
        /// other return amounts.
        /// </summary>
        private readonly TableAdapterField m_ValorBaseCalcDoIcmsNf = new TableAdapterField
        (
            FieldsName.ValorBaseCalcDoIcmsNf,
            FieldsDescription.ValorBaseCalcDoIcmsNf,
            DbType.Decimal,
            21,
            2
        );

        private readonly TableAdapterField m_ValorIcmsDevolucao = new TableAdapterField
        (
            FieldsName.ValorIcmsDevolucao,
            FieldsDescription.ValorIcmsDevolucao,
            DbType.Decimal,
            21,
            2
        );

        private readonly TableAdapterField m_ValorFumdesDevolucao = new TableAdapterField
        (
            FieldsName.ValorFumdesDevolucao,
            FieldsDescription.ValorFumdesDevolucao,
            DbType.Decimal,
            21,
            2
        );

        private readonly TableAdapterField m_ValorFundoSocialDevolucao = new TableAdapterField
        (
            FieldsName.ValorFundoSocialDevolucao,
            FieldsDescription.ValorFundoSocialDevolucao,
            DbType.Decimal,
            21,
            2
        );
        #endregion

        #region Construtores e destrutores
        /// <summary>
        /// Field initializers have already run when the base receives the table name, so every
        /// field exists before any base code uses them.
        /// </summary>
        public ConfiguracaoDimeReg36() : base(Definition.TableName)
        {
        }

        /// <summary>
        /// Chains to this() first so the table name and fields are set up, then hands the source
        /// row to the inherited CopyBy.
        /// </summary>
        public ConfiguracaoDimeReg36(ConfiguracaoDimeReg36 registro36)
            : this()
        {
            CopyBy(registro36);
        }
        #endregion

        #region
        /// <summary>
        /// Each property below reads through its field's typed Get* call and writes by assigning
        /// Value, so the TableAdapterField instance, not the property, holds the data.
        /// </summary>
        public int Id
        {
            get
            {
                return m_Id.GetInt32();
            }
            set
            {
                m_Id.Value = value;
            }
        }

        public int DimeSettingId
        {
            get
            {
                return m_DimeSettingId.GetInt32();
            }
            set
            {
                m_DimeSettingId.Value = value;
            }
        }

        public int CodigoFumdes
        {
            get
            {
                return m_CodigoFumdes.GetInt32();
            }
            set
            {
                m_CodigoFumdes.Value = value;
            }
        }

        public int CodigoFundoSocial
        {
            get
            {
                return m_CodigoFundoSocial.GetInt32();
            }
            set
            {
                m_CodigoFundoSocial.Value = value;
            }
        }

        public string TTDBeneficio
        {
            get
            {
                return m_TTDBeneficio.GetString();
            }
            set
            {
                m_TTDBeneficio.Value = value;
            }
        }

        /// <summary>
        /// GetInt64 matches the DbType.Int64 of the backing field.
        /// </summary>
        public long NumeroConcessaoTTD
        {
            get
            {
                return m_NumeroConcessaoTTD.GetInt64();
            }
            set
            {
                m_NumeroConcessaoTTD.Value = value;
            }
        }

        public int SubtipoDCIP
        {
            get
            {
                return m_SubtipoDCIP.GetInt32();
            }
            set
            {
                m_SubtipoDCIP.Value = value;
            }
        }

        public decimal BaseCalculoOperacao
        {
            get
            {
                return m_BaseCalculoOperacao.GetDecimal();
            }
            set
            {
                m_BaseCalculoOperacao.Value = value;
            }
        }

        /// <summary>
        /// Public name without the ã, backed by m_ValorIcmsConcessão. Registro36 reads it under
        /// this unaccented name.
        /// </summary>
        public decimal ValorIcmsConcessao
        {
            get
            {
                return m_ValorIcmsConcessão.GetDecimal();
            }
            set
            {
                m_ValorIcmsConcessão.Value = value;
            }
        }

        public decimal ValorFumdes
        {
            get
            {
                return m_ValorFumdes.GetDecimal();
            }
            set
            {
                m_ValorFumdes.Value = value;
            }
        }

        public decimal ValorFundoSocial
        {
            get
            {
                return m_ValorFundoSocial.GetDecimal();
            }
            set
            {
                m_ValorFundoSocial.Value = value;
            }
        }

        public decimal ValorBaseCalcDoIcmsNf
        {
            get
            {
                return m_ValorBaseCalcDoIcmsNf.GetDecimal();
            }
            set
            {
                m_ValorBaseCalcDoIcmsNf.Value = value;
            }
        }

        public decimal ValorIcmsDevolucao
        {
            get
            {
                return m_ValorIcmsDevolucao.GetDecimal();
            }
            set
            {
                m_ValorIcmsDevolucao.Value = value;
            }
        }

        public decimal ValorFumdesDevolucao
        {
            get
            {
                return m_ValorFumdesDevolucao.GetDecimal();
            }
            set
            {
                m_ValorFumdesDevolucao.Value = value;
            }
        }

        public decimal ValorFundoSocialDevolucao
        {
            get
            {
                return m_ValorFundoSocialDevolucao.GetDecimal();
            }
            set
            {
                m_ValorFundoSocialDevolucao.Value = value;
            }
        }
        #endregion
    }
}
