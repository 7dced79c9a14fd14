/*
 * Maps one row of the DocHist table to typed properties. Each column is a private
 * TableAdapterField built from a public column name in FieldsName and a display label in
 * FieldsDescription. Each property reads its field through a typed getter and writes by assigning
 * Value. Two enum properties wrap the integer status columns by casting, and the three binary XML
 * properties return an empty array when no byte array is stored. The copy constructor runs the
 * parameterless one first, so the table name is set before CopyBy copies values in.
 */
using System;
using System.Data;
using Obberel.DI;
using TaxOne.Tipos;

namespace GaldeZa.DI.Nfse
{
    /// <summary>
    /// Every instance creates its own TableAdapterField objects in its field initializers. C# runs
    /// these before the base constructor call, so the fields already exist when
    /// base(Definition.TableName, false) executes.
    /// </summary>
    public class DocHist : TableAdapter
    {
        private readonly TableAdapterField m_BatchId = new TableAdapterField(FieldsName.BatchId, FieldsDescription.BatchId, DbType.Int64,11, 0);
        private readonly TableAdapterField m_BatchIdUpdated = new TableAdapterField(FieldsName.BatchIdUpdated, FieldsDescription.BatchIdUpdated, DbType.Int64);
        private readonly TableAdapterField m_EnviromentId = new TableAdapterField(FieldsName.EnviromentId, FieldsDescription.EnviromentId,DbType.Int32);
        private readonly TableAdapterField m_StatusId = new TableAdapterField(FieldsName.StatusId, FieldsDescription.StatusId, DbType.Int32);
        private readonly TableAdapterField m_DateReturn = new TableAdapterField(FieldsName.DateReturn, FieldsDescription.DateReturn, DbType.DateTime);
        private readonly TableAdapterField m_ReturnId = new TableAdapterField(FieldsName.ReturnId, FieldsDescription.ReturnId, 20);
        private readonly TableAdapterField m_Hist = new TableAdapterField(FieldsName.Hist, FieldsDescription.Hist, 4000);
        private readonly TableAdapterField m_DateAdd = new TableAdapterField(FieldsName.DateAdd, FieldsDescription.DateAdd, DbType.DateTime);
        private readonly TableAdapterField m_UserName = new TableAdapterField(FieldsName.UserName, FieldsDescription.UserName, 200);
        private readonly TableAdapterField m_Machine = new TableAdapterField(FieldsName.Machine, FieldsDescription.Machine, 200);
        private readonly TableAdapterField m_State = new TableAdapterField(FieldsName.State, FieldsDescription.State, 10);
        private readonly TableAdapterField m_KeyNfe = new TableAdapterField(FieldsName.KeyNfe, FieldsDescription.KeyNfe, 200);
        private readonly TableAdapterField m_ProtocolNumber = new TableAdapterField(FieldsName.ProtocolNumber, FieldsDescription.ProtocolNumber, 200);
        /// <summary>
        /// Binary column, read back through an "as byte[]" check in XmlFile rather than a typed
        /// getter.
        /// </summary>
        private readonly TableAdapterField m_XmlFile = new TableAdapterField(FieldsName.XmlFile, FieldsDescription.XmlFile, DbType.Binary);
        private readonly TableAdapterField m_SerialNfse = new TableAdapterField(FieldsName.SerialNfSe, FieldsDescription.SerialNfSe, 30);
        private readonly TableAdapterField m_StatusWebClientId = new TableAdapterField(FieldsName.StatusWebClientId, FieldsDescription.StatusWebClientId,DbType.Int32);
        private readonly TableAdapterField m_Evento = new TableAdapterField(FieldsName.Evento, FieldsDescription.Evento, 100);
        private readonly TableAdapterField m_XmlEnvio = new TableAdapterField(FieldsName.XmlEnvio, FieldsDescription.XmlEnvio, DbType.Binary);
        private readonly TableAdapterField m_XmlRetorno = new TableAdapterField(FieldsName.XmlRetorno, FieldsDescription.XmlRetorno, DbType.Binary);
        /// <summary>
        /// Integer counter column, read with GetInt32, so it is limited to the Int32 range.
        /// </summary>
        private readonly TableAdapterField m_TentativaDeConsultaDeLote = new TableAdapterField(FieldsName.TentativaDeConsultaDeLote, FieldsDescription.TentativaDeConsultaDeLote, DbType.Int32);

        /// <summary>
        /// Passes the DocHist table name from Definition to the base constructor. All column setup
        /// happens in the field initializers above, not in this body.
        /// </summary>
        public DocHist() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Chaining to this() completes base construction with the DocHist table name before CopyBy
        /// takes values from pDocHist.
        /// </summary>
        public DocHist(DocHist pDocHist) : this()
        {
            CopyBy(pDocHist);
        }

        /// <summary>
        /// Reads through GetInt64, matching the Int64 DbType the field was declared with.
        /// </summary>
        public long BatchId
        {
            get => m_BatchId.GetInt64();
            set => m_BatchId.Value = value;
        }

        public long BatchIdUpdated
        {
            get => m_BatchIdUpdated.GetInt32();
            set => m_BatchIdUpdated.Value = value;
        }

        public int EnviromentId
        {
            get => m_EnviromentId.GetInt32();
            set => m_EnviromentId.Value = value;
        }

        public int StatusId
        {
            get => m_StatusId.GetInt32();
            set => m_StatusId.Value = value;
        }

        /// <summary>
        /// Casts the stored integer straight to DocStatusEnum, so a number with no matching member
        /// comes back as an unnamed enum value instead of failing. The setter goes through
        /// StatusId, so both properties share the single m_StatusId field.
        /// </summary>
        public DocStatusEnum StatusIdEnum
        {
            get => (DocStatusEnum)StatusId;
            // Writing StatusIdEnum stores its To<int>() result, so a later read of StatusId shows
            // the integer behind the enum member just set.
            set => StatusId = value.To<int>();
        }

        public DateTime DateReturn
        {
            get => m_DateReturn.GetDateTime();
            set => m_DateReturn.Value = value;
        }

        public int ReturnId
        {
            get => m_ReturnId.GetInt32();
            set => m_ReturnId.Value = value;
        }

        public string Hist
        {
            get => m_Hist.GetString();
            set => m_Hist.Value = value;
        }

        public DateTime DateAdd
        {
            get => m_DateAdd.GetDateTime();
            set => m_DateAdd.Value = value;
        }

        public string UserName
        {
            get => m_UserName.GetString();
            set => m_UserName.Value = value;
        }

        public string Machine
        {
            get => m_Machine.GetString();
            set => m_Machine.Value = value;
        }

        public string State
        {
            get => m_State.GetString();
            set => m_State.Value = value;
        }

        public string KeyNfe
        {
            get => m_KeyNfe.GetString();
            set => m_KeyNfe.Value = value;
        }

        public string ProtocolNumber
        {
            get => m_ProtocolNumber.GetString();
            set => m_ProtocolNumber.Value = value;
        }

        /// <summary>
        /// Returns a fresh empty array when the field holds null or anything that is not a byte[],
        /// so callers can read Length without a null check. For example, assigning null stores
        /// null, and the next read yields a zero-length array.
        /// </summary>
        public byte[] XmlFile
        {
            get => m_XmlFile.Value as byte[] ?? new byte[0];
            set => m_XmlFile.Value = value;
        }

        public string SerialNfse
        {
            get => m_SerialNfse.GetString();
            set => m_SerialNfse.Value = value;
        }

        public int StatusWebClientId
        {
            get => m_StatusWebClientId.GetInt32();
            set => m_StatusWebClientId.Value = value;
        }

        /// <summary>
        /// Same pattern as StatusIdEnum: an unchecked cast on read, and on write it goes through
        /// StatusWebClientId into the m_StatusWebClientId field.
        /// </summary>
        public StatusWebClientNfseEnum StatusWebClientIdEnum
        {
            get => (StatusWebClientNfseEnum)StatusWebClientId;
            set => StatusWebClientId = value.To<int>(); 
        }

        public string Evento
        {
            get => m_Evento.GetString();
            set => m_Evento.Value = value;
        }

        /// <summary>
        /// Same empty-array fallback as XmlFile, applied to the stored outgoing XML bytes.
        /// </summary>
        public byte[] XmlEnvio
        {
            get => m_XmlEnvio.Value as byte[] ?? new byte[0];
            set => m_XmlEnvio.Value = value;
        }

        /// <summary>
        /// Same empty-array fallback as XmlFile, applied to the stored returned XML bytes.
        /// </summary>
        public byte[] XmlRetorno
        {
            get => m_XmlRetorno.Value as byte[] ?? new byte[0];
            set => m_XmlRetorno.Value = value;
        }

        public int TentativaDeConsultaDeLote
        {
            get => m_TentativaDeConsultaDeLote.GetInt32();
            set => m_TentativaDeConsultaDeLote.Value = value;
        }

        // NESTED TYPES

        public struct Definition
        {
            /// <summary>
            /// Table name handed to the base constructor by the parameterless constructor.
            /// </summary>
            public static readonly string TableName = "DocHist";
        }

        /// <summary>
        /// Public column names, each given as the first argument of one field initializer above.
        /// The SerialNfse property is backed by the column named "SerialNfSe", with a capital S.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string BatchId = "BatchId";
            public static readonly string BatchIdUpdated = "BatchIdUpdated";
            public static readonly string EnviromentId = "EnviromentId";
            public static readonly string StatusId = "StatusId";
            public static readonly string DateAdd = "DateAdd";
            public static readonly string DateReturn = "DateReturn";
            public static readonly string ReturnId = "ReturnId";
            public static readonly string Hist = "Hist";
            public static readonly string UserName = "UserName";
            public static readonly string Machine = "Machine";
            public static readonly string State = "State";
            public static readonly string KeyNfe = "KeyNfe";
            public static readonly string ProtocolNumber = "ProtocolNumber";
            public static readonly string XmlFile = "XmlFile";
            public static readonly string SerialNfSe = "SerialNfSe";
            public static readonly string StatusWebClientId = "StatusWebClientId";
            public static readonly string Evento = "Evento";
            public static readonly string XmlEnvio = "XmlEnvio";
            public static readonly string XmlRetorno = "XmlRetorno";
            public static readonly string TentativaDeConsultaDeLote = "TentativaDeConsultaDeLote";
        }

        /// <summary>
        /// Private Portuguese display labels, used only as the second argument of the field
        /// initializers in this class.
        /// </summary>
        private struct FieldsDescription
        {
            public static readonly string BatchId = "N° do Lote";
            public static readonly string BatchIdUpdated = "N° do Lote Modificado";
            public static readonly string EnviromentId = "Ambiente";
            public static readonly string StatusId = "Status";
            public static readonly string DateAdd = "Data de Adição";
            public static readonly string DateReturn = "Data de Retorno";
            public static readonly string ReturnId = "Código do Retorno";
            public static readonly string Hist = "Histórico";
            public static readonly string UserName = "Usuário";
            public static readonly string Machine = "Máquina";
            public static readonly string State = "Estado";
            public static readonly string KeyNfe = "Chave da NFe/NFSe";
            public static readonly string ProtocolNumber = "N° Protocolo";
            public static readonly string XmlFile = "Arquivo Xml";
            public static readonly string SerialNfSe = "N° da NFSe";
            public static readonly string StatusWebClientId = "Situação WebClient";
            public static readonly string Evento = "Evento";
            public static readonly string XmlEnvio = "Xml de Envio";
            public static readonly string XmlRetorno = "Xml de Retorno";
            public static readonly string TentativaDeConsultaDeLote = "Tentativa de Consulta de Lote";
        }
        
    }
}
