/*
 * Declares the GetComments database script and its four parameters, each held in a
 * TableAdapterField whose value the typed properties read and write. Callers set CompanyDb, ObjId,
 * TblSuffix and DocEntry on an instance, and the TaxOneStoredProcedure base runs it.
 */
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.Nfse.Scripts
{
    public class GetComments : TaxOneStoredProcedure
    {
        /// <summary>
        /// Each field passes its parameter name as both of its first two arguments. The string
        /// fields take a length, 128 here and 3 for the suffix, while the integer fields take
        /// DbType.Int32.
        /// </summary>
        private readonly TableAdapterField m_CompanyDb = new TableAdapterField(FieldsName.pCompanyDb, FieldsName.pCompanyDb, 128);
        private readonly TableAdapterField m_ObjId = new TableAdapterField(FieldsName.pObjId, FieldsName.pObjId, DbType.Int32);
        private readonly TableAdapterField m_TblSuffix = new TableAdapterField(FieldsName.pTblSuffix, FieldsName.pTblSuffix, 3);
        private readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.pDocEntry, FieldsName.pDocEntry, DbType.Int32);
        
        public GetComments() : base(Definition.Name, new[] { Definition.File }) 
        {
            // OnlyCreate is a base-class flag set on every instance. The script name and the file
            // name passed above are the same constant.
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

        public struct Definition
        {
            public const string Name = "GetComments";
            public const string File = "GetComments";
        }
        
        public struct FieldsName {
            public const string pCompanyDb = "pCompanyDb";
            public const string pObjId = "pObjId";
            public const string pTblSuffix = "pTblSuffix";
            public const string pDocEntry = "pDocEntry";
        }
    }
}
