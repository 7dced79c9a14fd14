/*
 * Wraps the GetDescriptionItem stored procedure on top of GaldeZaStoredProcedure. Callers set four
 * parameter fields through the properties (company database, object id, table suffix and document
 * entry) before calling Execute. The constructor passes the procedure name and a single script
 * file name, both "GetDescriptionItem", and sets OnlyCreate to true.
 */
using Obberel.DI;
using Obberel.DI.B1.Documents;

namespace GaldeZa.DI.Nfse.Scripts
{
    public class GetDescriptionItem : GaldeZaStoredProcedure
    {
        /// <summary>
        /// Each parameter uses its own name as its description. CompanyDb is a 128-length string
        /// and TblSuffix a 3-length string, while ObjId and DocEntry are Int32.
        /// </summary>
        private readonly TableAdapterField m_CompanyDb = new TableAdapterField(FieldName.pCompanyDb, FieldName.pCompanyDb, 128);
        private readonly TableAdapterField m_ObjId = new TableAdapterField(FieldName.pObjId, FieldName.pObjId, System.Data.DbType.Int32);
        private readonly TableAdapterField m_TblSuffix = new TableAdapterField(FieldName.pTblSuffix, FieldName.pTblSuffix, 3);
        private readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldName.pDocEntry, FieldName.pDocEntry, System.Data.DbType.Int32);

        public struct Defintion
        {
            public const string Name = "GetDescriptionItem";
            public const string File = "GetDescriptionItem";
        }

        public struct FieldName
        {
            public const string pCompanyDb = "pCompanyDb";
            public const string pObjId = "pObjId";
            public const string pTblSuffix = "pTblSuffix";
            public const string pDocEntry = "pDocEntry";
        }

        public GetDescriptionItem() : base(Defintion.Name, new[] { Defintion.File }) { OnlyCreate = true; }

        public string CompanyDb { get => m_CompanyDb.GetString(); set => m_CompanyDb.Value = value; }
        public int ObjId { get => m_ObjId.GetInt32(); set => m_ObjId.Value = value; }
        public string TblSuffix { get => m_TblSuffix.GetString(); set => m_TblSuffix.Value = value; }
        public int DocEntry { get => m_DocEntry.GetInt32(); set => m_DocEntry.Value = value; }

        /// <summary>
        /// Adds nothing to the base call; withResult defaults to true and is passed on unchanged.
        /// </summary>
        public override bool Execute(bool withResult = true)
        {
            return base.Execute(withResult);
        }
    }
}
