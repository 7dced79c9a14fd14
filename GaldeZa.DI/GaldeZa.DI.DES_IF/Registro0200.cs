/*
 * Represents one row of the DES-IF 0200 record as a TableAdapter built from TableAdapterField
 * columns. A row is a tariff entry with an identifier, a start date of validity, unit and
 * percentage values, an account code and a mixed-account split. Field names come from FieldsName
 * and labels from FieldsDescription, and properties read through typed getters such as GetDateTime
 * and GetDecimal and write by setting Value. DesIfPeriodoId ties the row to a period, and the copy
 * constructor builds an empty row and then calls CopyBy.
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
    public class DesIfRegistro0200 : TableAdapter
    {
        #region Fields
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_DesIfPeriodoId = new TableAdapterField(FieldsName.DesIfPeriodoId, FieldsDescription.DesIfPeriodoId, DbType.Int32);
        /// <summary>
        /// The tariff identifier is a text column given 4, the same number as the service
        /// identifier in the 0300 record.
        /// </summary>
        private TableAdapterField m_Idto_Tari = new TableAdapterField(FieldsName.Idto_Tari, FieldsDescription.Idto_Tari, 4);
        /// <summary>
        /// The date column and the two decimal columns pass a DbType and no number, unlike the text
        /// columns.
        /// </summary>
        private TableAdapterField m_Dat_Vige = new TableAdapterField(FieldsName.Dat_Vige, FieldsDescription.Dat_Vige, DbType.DateTime);
        /// <summary>
        /// Unit and percentage tariffs are stored in separate columns, and nothing in this class
        /// requires one to be zero when the other is set.
        /// </summary>
        private TableAdapterField m_Val_Tari_Unit = new TableAdapterField(FieldsName.Val_Tari_Unit, FieldsDescription.Val_Tari_Unit, DbType.Decimal);
        private TableAdapterField m_Val_Tari_Perc = new TableAdapterField(FieldsName.Val_Tari_Perc, FieldsDescription.Val_Tari_Perc, DbType.Decimal);
        private TableAdapterField m_Sub_Titu = new TableAdapterField(FieldsName.Sub_Titu, FieldsDescription.Sub_Titu, 30);
        private TableAdapterField m_Des_Mista = new TableAdapterField(FieldsName.Des_Mista, FieldsDescription.Des_Mista, 2);
        #endregion Fields

        #region Lifecycle
        /// <summary>
        /// Passes the table name from Definition and the same false flag as the other record
        /// classes; the columns already exist from the field initializers.
        /// </summary>
        public DesIfRegistro0200() : base(Definition.TableName, false)
        {

        }

        /// <summary>
        /// The parameterless constructor runs first, so CopyBy works on a row already bound to the
        /// DesIfRegistro0200 table name.
        /// </summary>
        public DesIfRegistro0200(DesIfRegistro0200 movimento) : this()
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

        public string Idto_Tari
        {
            get { return m_Idto_Tari.GetString(); }
            set { m_Idto_Tari.Value = value; }
        }

        public DateTime Dat_Vige
        {
            // GetDateTime converts the stored value back to a DateTime, and the setter stores the
            // DateTime in Value as an object.
            get { return m_Dat_Vige.GetDateTime(); }
            set { m_Dat_Vige.Value = value; }
        }

        public decimal Val_Tari_Unit
        {
            get { return m_Val_Tari_Unit.GetDecimal(); }
            set { m_Val_Tari_Unit.Value = value; }
        }

        public decimal Val_Tari_Perc
        {
            get { return m_Val_Tari_Perc.GetDecimal(); }
            set { m_Val_Tari_Perc.Value = value; }
        }

        public string Sub_Titu
        {
            get { return m_Sub_Titu.GetString(); }
            set { m_Sub_Titu.Value = value; }
        }

        public string Des_Mista
        {
            get { return m_Des_Mista.GetString(); }
            set { m_Des_Mista.Value = value; }
        }
        #endregion Properties

        #region Structs

        public struct Definition
        {
            public static readonly string TableName = "DesIfRegistro0200";
        }

        /// <summary>
        /// These column names key each field. The 0100, 0200, 0300 and 0410 records reuse Id,
        /// DesIfPeriodoId and Des_Mista with identical strings.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DesIfPeriodoId = "DesIfPeriodoId";
            public static readonly string Idto_Tari = "Idto_Tari";
            public static readonly string Dat_Vige = "Dat_Vige";
            public static readonly string Val_Tari_Unit = "Val_Tari_Unit";
            public static readonly string Val_Tari_Perc = "Val_Tari_Perc";
            public static readonly string Sub_Titu = "Sub_Titu";
            public static readonly string Des_Mista = "Des_Mista";

        }

        /// <summary>
        /// These labels are text only and play no part in the getters or setters.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string DesIfPeriodoId = "N° do Periodo";
            public static readonly string Idto_Tari = "Código identificador da tarifa";
            public static readonly string Dat_Vige = "Data inicial da vigência";
            public static readonly string Val_Tari_Unit = "Valor unitário como tarifa bancária";
            public static readonly string Val_Tari_Perc = "Valor Percentual como tarifa bancária";
            public static readonly string Sub_Titu = "Código Plano de Contas";
            public static readonly string Des_Mista = "Desdobramento de Conta Mista";

        }

        #endregion Structs
    }
}
