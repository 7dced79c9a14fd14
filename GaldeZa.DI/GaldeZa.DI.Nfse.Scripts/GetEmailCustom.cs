/*
 * Declares the GetEmailCustom database script with the same four parameters as GetComments:
 * CompanyDb, ObjId, TblSuffix and DocEntry. Each is stored in a TableAdapterField that the
 * properties read and write, and the Execute override only forwards to the base.
 */
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.Nfse.Scripts
{
    public class GetEmailCustom : TaxOneStoredProcedure
    {
        /// <summary>
        /// String fields carry a length, 128 for the database name and 3 for the suffix, while
        /// integer fields carry DbType.Int32. Both string and integer fields use the parameter name
        /// twice.
        /// </summary>
        private TableAdapterField m_CompanyDb = new TableAdapterField(FieldName.pCompanyDb, FieldName.pCompanyDb, 128);
        private TableAdapterField m_ObjId = new TableAdapterField(FieldName.pObjId, FieldName.pObjId, DbType.Int32);
        private TableAdapterField m_TblSuffix = new TableAdapterField(FieldName.pTblSuffix, FieldName.pTblSuffix, 3);
        private TableAdapterField m_DocEntry = new TableAdapterField(FieldName.pDocEntry, FieldName.pDocEntry, DbType.Int32);
        
        public GetEmailCustom() : base(Defintion.Name, new[] { Defintion.File })
        {
            OnlyCreate = true;
        }

        public string CompanyDb
        {
            get => m_CompanyDb.GetString();
            set => m_CompanyDb.Value = value;
        }
        
        public int ObjId
        {
            get => m_ObjId.GetInt32();
            set => m_ObjId.Value = value;
        }
        
        public string TblSuffix
        {
            get => m_TblSuffix.GetString();
            set => m_TblSuffix.Value = value;
        }
        
        public int DocEntry
        {
            get => m_DocEntry.GetInt32();
            set => m_DocEntry.Value = value;
        }

        /// <summary>
        /// Passes the flag through unchanged. In C#, the default of true applies only when the call
        /// is made through a GetEmailCustom reference; a call through a base-typed reference takes
        /// the base declaration's default.
        /// </summary>
        public override bool Execute(bool withResult = true)
        {
            return base.Execute(withResult);
        }

        public struct Defintion
        {
            public const string Name = "GetEmailCustom";
            public const string File = "GetEmailCustom";
        }
        
        public struct FieldName {
            public const string pCompanyDb = "pCompanyDb";
            public const string pObjId = "pObjId";
            public const string pTblSuffix = "pTblSuffix";
            public const string pDocEntry = "pDocEntry";
        }
    }
}
