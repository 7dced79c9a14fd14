/*
 * Maps one history row of the NotaModelo22Hist table onto a TableAdapter. Each column is a private
 * TableAdapterField built from a FieldsName entry and its FieldsDescription label, and every
 * public property reads and writes that field's Value instead of holding state itself. Status is a
 * typed view over the same stored number as StatusID, so the two always agree.
 */
using Obberel.DI;
using System;
using System.Data;
using System.Text;
using TaxOne.Tipos;

namespace GaldeZa.DI.Modelo21_22
{
    public class NotaModelo22Hist : TableAdapter
    {
        #region Definition

        /// <summary>
        /// Table name that the default constructor passes to the TableAdapter base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string tableName = "NotaModelo22Hist";
        }

        #endregion Definition

        #region FieldsName & FieldsDescription

        /// <summary>
        /// Column names, each used as the first argument of the matching TableAdapterField below,
        /// so renaming an entry changes the name given to that field.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string Descricao = "Descricao";
            public static readonly string Status = "Status";
            public static readonly string DataHora = "DataHora";
            public static readonly string Usuario = "Usuario";
            public static readonly string MensagemErro = "MensagemErro";
        }

        /// <summary>
        /// Readable Portuguese labels, each passed as the second argument of a TableAdapterField
        /// alongside the matching FieldsName entry.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string DocEntry = "Número do documento";
            public static readonly string Descricao = "Descricão";
            public static readonly string Status = "Status";
            public static readonly string DataHora = "Data/Hora";
            public static readonly string Usuario = "Usuário";
            public static readonly string MensagemErro = "Mensagem de Erro";
        }

        #endregion FieldsName & FieldsDescription

        #region Fields

        /// <summary>
        /// Id is the only field here built with the longer overload, which takes a DbType, 11, null
        /// and two true flags. The text fields pass just a number after the label instead of a
        /// DbType.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, null, true, true);
        private TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        private TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 200);
        private TableAdapterField m_Status = new TableAdapterField(FieldsName.Status, FieldsDescription.Status, DbType.Int32);
        private TableAdapterField m_DataHora = new TableAdapterField(FieldsName.DataHora, FieldsDescription.DataHora, DbType.DateTime);
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, 200);
        private TableAdapterField m_MensagemErro = new TableAdapterField(FieldsName.MensagemErro, FieldsDescription.MensagemErro, 1000);

        #endregion Fields

       #region Construtor

        /// <summary>
        /// Construtor default
        /// </summary>
        public NotaModelo22Hist() : base(Definition.tableName) { /* Comentário do método intencionalmente vazio */ }
        #endregion Construtor

        #region Propriedades

        /// <summary>
        /// Id
        /// </summary>
        public int Id
        {
            // The getter returns the field's value converted by GetInt32 and the setter puts the
            // value into Value, so the TableAdapterField is the only storage behind the property.
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }

        /// <summary>
        /// Número do documento
        /// </summary>
        public int DocEntry
        {
            get => m_DocEntry.GetInt32();
            set => m_DocEntry.Value = value;
        }

        /// <summary>
        /// Descricao
        /// </summary>
        public string Descricao
        {
            get => m_Descricao.GetString();
            set => m_Descricao.Value = value;
        }

        /// <summary>
        /// Id dos Status do registro do Histórico 
        /// </summary>
        public int StatusID
        {
            // StatusID holds the raw number, and Status below reads and writes through it.
            get => m_Status.GetInt16();
            set => m_Status.Value = value;
        }

        /// <summary>
        /// Status configurado para o Registro
        /// </summary>
        public StatusHistEnum Status
        {
            // This is a plain enum cast, so a stored number with no matching StatusHistEnum member
            // comes back as that number without an error. The setter converts with To<int> and
            // stores through StatusID.
            get => (StatusHistEnum)this.StatusID;
            set => this.StatusID = value.To<int>();       
        }

        /// <summary>
        /// Data/Hora do registro
        /// </summary>
        public DateTime DataHora
        {
            get => m_DataHora.GetDateTime();
            set => m_DataHora.Value = value;
        }

        /// <summary>
        /// Usuario em sessão configurado em sessão o usuário do SAP.
        /// </summary>
        public string Usuario
        {
            get => m_Usuario.GetString();
            set => m_Usuario.Value = value;
        }

        /// <summary>
        /// MensagemErro
        /// </summary>
        public string MensagemErro
        {
            get => m_MensagemErro.GetString();
            set => m_MensagemErro.Value = value;
        }

        #endregion // Propriedades
    }
}
