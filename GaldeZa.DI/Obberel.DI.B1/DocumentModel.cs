/*
 * Describes the fiscal document models of the company database. DocumentModel maps ONFM with its
 * integer AbsEntry key and read-write properties. eDocumentModelID names AbsEntry values that
 * Document.Model stores, and DocumentModelID turns an enum value back into its integer.
 */
using System;
using System.Data;

namespace Obberel.DI.B1.Documents
{
    /// <summary>Modelo de nota fiscal do SAP Business One (tabela ONFM do banco da empresa): o código do modelo (55, 01, ...) e o seu nome.</summary>
    public class DocumentModel : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string AbsEntry = "AbsEntry";
            public static readonly string NfmName = "NfmName";
            public static readonly string NfmDescrip = "NfmDescrip";
            public static readonly string UserSign = "UserSign";
            public static readonly string UserSign2 = "UserSign2";
            public static readonly string UpdateDate = "UpdateDate";
            public static readonly string NfmCode = "NfmCode";
        }

        /// <summary>
        /// Integer key; NfmCode below holds the two-character model code separately from this key.
        /// </summary>
        private readonly TableAdapterField m_AbsEntry = new TableAdapterField(FieldsName.AbsEntry, "Id", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_NfmName = new TableAdapterField(FieldsName.NfmName, "Nome", 20);
        private readonly TableAdapterField m_NfmDescrip = new TableAdapterField(FieldsName.NfmDescrip, "Descrição", 100);
        private readonly TableAdapterField m_UserSign = new TableAdapterField(FieldsName.UserSign, "Usuário", DbType.Int32);
        private readonly TableAdapterField m_UserSign2 = new TableAdapterField(FieldsName.UserSign2, "Usuário da alteração", DbType.Int32);
        /// <summary>
        /// The only date column here, read through GetDateTime to match the DbType.DateTime
        /// declared for it.
        /// </summary>
        private readonly TableAdapterField m_UpdateDate = new TableAdapterField(FieldsName.UpdateDate, "Data da alteração", DbType.DateTime);
        private readonly TableAdapterField m_NfmCode = new TableAdapterField(FieldsName.NfmCode, "Modelo", 2);

        public DocumentModel() : base("ONFM", false) { }

        /// <summary>
        /// Chains to the parameterless constructor so the table name is ONFM before DBName selects
        /// the company database.
        /// </summary>
        public DocumentModel(string companyDb) : this()
        {
            DBName = companyDb;
        }

        public int AbsEntry { get { return m_AbsEntry.GetInt32(); } set { m_AbsEntry.Value = value; } }
        public string NfmName { get { return m_NfmName.GetString(); } set { m_NfmName.Value = value; } }
        public string NfmDescrip { get { return m_NfmDescrip.GetString(); } set { m_NfmDescrip.Value = value; } }
        public int UserSign { get { return m_UserSign.GetInt32(); } set { m_UserSign.Value = value; } }
        public int UserSign2 { get { return m_UserSign2.GetInt32(); } set { m_UserSign2.Value = value; } }
        public DateTime UpdateDate { get { return m_UpdateDate.GetDateTime(); } set { m_UpdateDate.Value = value; } }
        public string NfmCode { get { return m_NfmCode.GetString(); } set { m_NfmCode.Value = value; } }
    }

    /// <summary>Modelo da nota fiscal de um documento: o número do modelo (AbsEntry da ONFM) que o documento guarda em Model.</summary>
    public enum eDocumentModelID
    {
        /// <summary>Nota fiscal de serviço de comunicação, modelo 21 (a de telecomunicação é a 22).</summary>
        SaidaComunicacao = 21
    }

    /// <summary>
    /// An enum cast accepts any int, so Document.Model can hold AbsEntry values that have no name
    /// in eDocumentModelID. ToInt32 returns them unchanged: 21 gives 21, and an unnamed 55 cast in
    /// also comes back as 55.
    /// </summary>
    public static class DocumentModelID
    {
        public static int ToInt32(eDocumentModelID model) => (int)model;
    }
}
