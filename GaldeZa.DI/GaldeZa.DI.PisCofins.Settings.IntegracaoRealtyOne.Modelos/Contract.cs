/*
 * Maps the Contract table as a TableAdapter subclass. Each column is a private TableAdapterField
 * keyed by a FieldsName string, and each public property reads that field through a typed getter
 * and writes it by assigning its Value. The table name comes from Definition.TableName. The base
 * is constructed with defaultCreation false, and the Create override does nothing.
 */
namespace GaldeZa.DI.PisCofins.Settings.IntegracaoRealtyOne.Modelos
{
    #region

    using Obberel.DI;
    using System;
    using System.Data;

    #endregion

    public class Contract : TableAdapter
    {
        /// <summary>
        /// The Int32, DateTime and Decimal columns pass a DbType. The two string columns below pass
        /// a number instead and are read with GetString.
        /// </summary>
        private readonly TableAdapterField m_ID                = new(FieldsName.ID, null, DbType.Int32);
        private readonly TableAdapterField m_SignatureDate     = new(FieldsName.SignatureDate, null, DbType.DateTime);
        private readonly TableAdapterField m_DocTotal          = new(FieldsName.DocTotal, null, DbType.Decimal);
        private readonly TableAdapterField m_Undertaking      = new(FieldsName.Undertaking, null, DbType.Int32);
        /// <summary>
        /// This field uses 20, the same number given to UndertakingBlock.ID, which is also a
        /// string.
        /// </summary>
        private readonly TableAdapterField m_UndertakingBlock      = new(FieldsName.UndertakingBlock, null, 20);
        private readonly TableAdapterField m_BusinessPartner   = new(FieldsName.BusinessPartner, null, 20);

        /// <summary>
        /// The base receives the table name from Definition rather than from a literal, so renaming
        /// the table means changing only Definition.TableName.
        /// </summary>
        public Contract() : base(Definition.TableName, defaultCreation: false)
        {

        }

        public override void Create()
        {
        }

        public struct Definition
        {
            public static readonly string TableName = "Contract";
        }

        public int ID
        {
            get => m_ID.GetInt32();
            set => m_ID.Value = value;
        }

        public DateTime SignatureDate
        {
            get => m_SignatureDate.GetDateTime();
            set => m_SignatureDate.Value = value;
        }

        public decimal DocTotal
        {
            get => m_DocTotal.GetDecimal();
            set => m_DocTotal.Value = value;
        }

        public int Undertaking
        {
            get => m_Undertaking.GetInt32();
            set => m_Undertaking.Value = value;
        }

        public string UndertakingBlock
        {
            get => m_UndertakingBlock.GetString();
            set => m_UndertakingBlock.Value = value;
        }

        public string BusinessPartner
        {
            get => m_BusinessPartner.GetString();
            set => m_BusinessPartner.Value = value;
        }

        public partial struct FieldsName
        {
            /// <summary>
            /// These strings are the names the field declarations above pass as the first argument
            /// to TableAdapterField. Changing one changes the name that field is built with.
            /// </summary>
            public static readonly string ID = "ID";
            public static readonly string SignatureDate = "SignatureDate";
            public static readonly string DocTotal = "DocTotal";
            public static readonly string Undertaking = "Undertaking";
            public static readonly string UndertakingBlock = "UndertakingBlock";
            public static readonly string BusinessPartner = "BusinessPartner";


        }
    }

}
