/*
 * Maps one history record onto the table RessarcimentoIcmsCat42ApuracaoHist through the
 * TableAdapter base. Each column is a private TableAdapterField built from a FieldsName entry, a
 * FieldsDescription label and a type. Each public property reads its field with the matching
 * GetInt32, GetString, GetDateTime or GetDecimal call and writes it by assigning Value. The
 * constructor names the table and subscribes to OnBeforeAdd, so DateAdd, MachineID and UserID are
 * filled in by that handler rather than by callers. TipoHist is exposed twice, as a raw int and as
 * HistTypeEnum, over one shared field.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.RessarcimentoICMSCat42
{
    #region Classe RessarcimentoIcmsCat42ApuracaoHist.cs
    /// <summary>
    /// Holds one record's values in the field objects below; apart from the property accessors, the
    /// only logic in this class is the OnBeforeAdd stamp wired up in the constructor.
    /// </summary>
    public class RessarcimentoIcmsCat42ApuracaoHist : TableAdapter
    {
        /// <summary>
        /// ID is the only field built with the extra arguments 11, 0, true, true; every other int
        /// field passes just the DbType.
        /// </summary>
        private TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// These are instance field initializers, so every new RessarcimentoIcmsCat42ApuracaoHist
        /// gets its own set of field objects holding that instance's values.
        /// </summary>
        private TableAdapterField _RessarcimentoIcmsCat42Id = new TableAdapterField(FieldsName.RessarcimentoIcmsCat42Id, FieldsDescription.RessarcimentoIcmsCat42Id, DbType.Int32);
        private TableAdapterField _IndOper = new TableAdapterField(FieldsName.IndOper, FieldsDescription.IndOper, DbType.Int32);
        private TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        private TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        /// <summary>
        /// String columns pass a single number in place of a DbType: 30 here, 40 and 200 for the
        /// item fields, 400 for Message, 50 for UserID, 100 for MachineID and 44 for ChaveAcesso.
        /// </summary>
        private TableAdapterField _TipoDocumento = new TableAdapterField(FieldsName.TipoDocumento, FieldsDescription.TipoDocumento, 30);
        private TableAdapterField _NumeroOrdemId = new TableAdapterField(FieldsName.NumeroOrdemId, FieldsDescription.NumeroOrdemId, DbType.Int32);
        private TableAdapterField _ItemCode = new TableAdapterField(FieldsName.ItemCode, FieldsDescription.ItemCode, 40);
        private TableAdapterField _ItemName = new TableAdapterField(FieldsName.ItemName, FieldsDescription.ItemName, 200);
        /// <summary>
        /// Whatever a caller puts in DateAdd is replaced whenever OnBeforeAdd fires, because the
        /// handler assigns it unconditionally.
        /// </summary>
        private TableAdapterField _DateAdd = new TableAdapterField(FieldsName.DateAdd, FieldsDescription.DateAdd, DbType.DateTime);
        private TableAdapterField _Message = new TableAdapterField(FieldsName.Message, FieldsDescription.Message, 400);
        private TableAdapterField _UserID = new TableAdapterField(FieldsName.UserID, FieldsDescription.UserID, 50);
        private TableAdapterField _MachineID = new TableAdapterField(FieldsName.MachineID, FieldsDescription.MachineID, 100);
        /// <summary>
        /// This one field backs both the int TipoHist property and the HistTypeEnum TipoHistEnum
        /// property, so writing either changes what the other returns.
        /// </summary>
        private TableAdapterField _TipoHist = new TableAdapterField(FieldsName.TipoHist, FieldsDescription.TipoHist, DbType.Int32);
        /// <summary>
        /// Amount columns (the Base and Valor fields) pass 19 and 2 after DbType.Decimal, while the
        /// rate columns pass 19 and 6.
        /// </summary>
        private TableAdapterField _BaseIcms = new TableAdapterField(FieldsName.BaseIcms, FieldsDescription.BaseIcms, DbType.Decimal, 19, 2);
        private TableAdapterField _AliqIcms = new TableAdapterField(FieldsName.AliqIcms, FieldsDescription.AliqIcms, DbType.Decimal, 19, 6);
        private TableAdapterField _ValorIcms = new TableAdapterField(FieldsName.ValorIcms, FieldsDescription.ValorIcms, DbType.Decimal, 19, 2);
        private TableAdapterField _BaseIcmsSt = new TableAdapterField(FieldsName.BaseIcmsSt, FieldsDescription.BaseIcmsSt, DbType.Decimal, 19, 2);
        private TableAdapterField _AliqIcmsSt = new TableAdapterField(FieldsName.AliqIcmsSt, FieldsDescription.AliqIcmsSt, DbType.Decimal, 19, 6);
        private TableAdapterField _ValorIcmsSt = new TableAdapterField(FieldsName.ValorIcmsSt, FieldsDescription.ValorIcmsSt, DbType.Decimal, 19, 2);
        private TableAdapterField _BaseIcmsStAntecipado = new TableAdapterField(FieldsName.BaseIcmsStAntecipado, FieldsDescription.BaseIcmsStAntecipado, DbType.Decimal, 19, 2);
        private TableAdapterField _AliqIcmsStAntecipado = new TableAdapterField(FieldsName.AliqIcmsStAntecipado, FieldsDescription.AliqIcmsStAntecipado, DbType.Decimal, 19, 6);
        private TableAdapterField _ValorIcmsStAntecipado = new TableAdapterField(FieldsName.ValorIcmsStAntecipado, FieldsDescription.ValorIcmsStAntecipado, DbType.Decimal, 19, 2);
        /// <summary>
        /// ValorIcmsTotal is stored exactly as given; nothing in this class adds up the ICMS, ST
        /// and antecipado values, so whoever sets those values must set this one too.
        /// </summary>
        private TableAdapterField _ValorIcmsTotal = new TableAdapterField(FieldsName.ValorIcmsTotal, FieldsDescription.ValorIcmsTotal, DbType.Decimal, 19, 2);
        /// <summary>
        /// AliqIcmsConfronto is the only rate that passes 19 and 3 instead of 19 and 6.
        /// </summary>
        private TableAdapterField _AliqIcmsConfronto = new TableAdapterField(FieldsName.AliqIcmsConfronto, FieldsDescription.AliqIcmsConfronto, DbType.Decimal, 19, 3);
        private TableAdapterField _ChaveAcesso = new TableAdapterField(FieldsName.ChaveAcesso, FieldsDescription.ChaveAcesso, 44);
        #region construtor
        /// <summary>
        /// Passes the table name and a false flag to the base, then attaches the stamp handler; the
        /// handler is attached once per instance, so each adapter stamps only its own fields.
        /// </summary>
        public RessarcimentoIcmsCat42ApuracaoHist()
            : base("RessarcimentoIcmsCat42ApuracaoHist", false)
        {
            base.OnBeforeAdd += RessarcimentoIcmsCat42ApuracaoHist_OnBeforeAdd;
        }

        /// <summary>
        /// Ignores sender and e and writes through the public properties, so the audit values land
        /// in the same field objects the caller filled.
        /// </summary>
        private void RessarcimentoIcmsCat42ApuracaoHist_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            // The timestamp comes from DataBaseAdapter.GetServerDate, not from the local clock.
            DateAdd = DataBaseAdapter.GetServerDate();
            // Environment.MachineName is the name of the computer running this process, not of the
            // database server.
            MachineID = Environment.MachineName;
            // The user name is read from the static Connection.Instance when the event fires, so
            // it reflects the connection parameters current at that moment, not at construction.
            UserID = Connection.Instance.ConnectionParameter.UserName;
        }
        #endregion

        #region Propriedades

        /// <summary>
        /// Every property below is a pass-through: the getter converts the stored Value with the
        /// typed Get method, and the setter stores the value with no range or length check in this
        /// class (TipoHistEnum stores the enum's int).
        /// </summary>
        public int ID
        {
            get { return _ID.GetInt32(); }
            set { _ID.Value = value; }
        }

        public int RessarcimentoIcmsCat42Id
        {
            get { return _RessarcimentoIcmsCat42Id.GetInt32(); }
            set { _RessarcimentoIcmsCat42Id.Value = value; }
        }

        public int IndOper
        {
            get { return _IndOper.GetInt32(); }
            set { _IndOper.Value = value; }
        }

        public int ObjType
        {
            get { return _ObjType.GetInt32(); }
            set { _ObjType.Value = value; }
        }

        public int DocEntry
        {
            get { return _DocEntry.GetInt32(); }
            set { _DocEntry.Value = value; }
        }

        public string TipoDocumento
        {
            get { return _TipoDocumento.GetString(); }
            set { _TipoDocumento.Value = value; }
        }

        public int NumeroOrdemId
        {
            get { return _NumeroOrdemId.GetInt32(); }
            set { _NumeroOrdemId.Value = value; }
        }

        public string ItemCode
        {
            get { return _ItemCode.GetString(); }
            set { _ItemCode.Value = value; }
        }

        public string ItemName
        {
            get { return _ItemName.GetString(); }
            set { _ItemName.Value = value; }
        }

        public DateTime DateAdd
        {
            get { return _DateAdd.GetDateTime(); }
            set { _DateAdd.Value = value; }
        }

        public int TipoHist 
        {
            get { return _TipoHist.GetInt32(); }
            set { _TipoHist.Value = value; }
        }

        /// <summary>
        /// This is the same storage as TipoHist, seen as HistTypeEnum; for example, setting it to
        /// HistTypeEnum.Closed makes TipoHist return (int)HistTypeEnum.Closed.
        /// </summary>
        public HistTypeEnum TipoHistEnum
        {
            // The cast does not check the int, so a stored number with no matching HistTypeEnum
            // member comes back as an unnamed enum value instead of raising an error.
            get { return (HistTypeEnum)_TipoHist.GetInt32(); }
            set { _TipoHist.Value = (int)value; }
        }

        public string Message
        {
            get { return _Message.GetString(); }
            set { _Message.Value = value; }
        }

        public string UserID
        {
            get { return _UserID.GetString(); }
            set { _UserID.Value = value; }
        }

        public string MachineID
        {
            get { return _MachineID.GetString(); }
            set { _MachineID.Value = value; }
        }

        public decimal BaseIcms
        {
            get { return _BaseIcms.GetDecimal(); }
            set { _BaseIcms.Value = value; }
        }

        public decimal AliqIcms
        {
            get { return _AliqIcms.GetDecimal(); }
            set { _AliqIcms.Value = value; }
        }

        public decimal ValorIcms
        {
            get { return _ValorIcms.GetDecimal(); }
            set { _ValorIcms.Value = value; }
        }

        public decimal BaseIcmsSt
        {
            get { return _BaseIcmsSt.GetDecimal(); }
            set { _BaseIcmsSt.Value = value; }
        }

        public decimal AliqIcmsSt
        {
            get { return _AliqIcmsSt.GetDecimal(); }
            set { _AliqIcmsSt.Value = value; }
        }

        public decimal ValorIcmsSt
        {
            get { return _ValorIcmsSt.GetDecimal(); }
            set { _ValorIcmsSt.Value = value; }
        }

        public decimal BaseIcmsStAntecipado
        {
            get { return _BaseIcmsStAntecipado.GetDecimal(); }
            set { _BaseIcmsStAntecipado.Value = value; }
        }

        public decimal AliqIcmsStAntecipado
        {
            get { return _AliqIcmsStAntecipado.GetDecimal(); }
            set { _AliqIcmsStAntecipado.Value = value; }
        }

        public decimal ValorIcmsStAntecipado
        {
            get { return _ValorIcmsStAntecipado.GetDecimal(); }
            set { _ValorIcmsStAntecipado.Value = value; }
        }

        public decimal ValorIcmsTotal
        {
            get { return _ValorIcmsTotal.GetDecimal(); }
            set { _ValorIcmsTotal.Value = value; }
        }

        public decimal AliqIcmsConfronto
        {
            get { return _AliqIcmsConfronto.GetDecimal(); }
            set { _AliqIcmsConfronto.Value = value; }
        }

        public string ChaveAcesso
        {
            get { return _ChaveAcesso.GetString(); }
            set { _ChaveAcesso.Value = value; }
        }

        #endregion

        /// <summary>
        /// Each TableAdapterField is built with these strings, not with the property names, so
        /// renaming a property leaves its column alone, while editing a string here changes the
        /// column that field maps to. They are static readonly rather than const, so they cannot
        /// serve as switch case labels or attribute arguments.
        /// </summary>
        public struct FieldsName
        {
            public readonly static string ID = "ID";
            public readonly static string RessarcimentoIcmsCat42Id = "RessarcimentoIcmsCat42Id";
            public readonly static string IndOper = "IndOper";
            public readonly static string ObjType = "ObjType";
            public readonly static string DocEntry = "DocEntry";
            public readonly static string TipoDocumento = "TipoDocumento";
            public readonly static string NumeroOrdemId = "NumeroOrdemId";
            public readonly static string ItemCode = "ItemCode";
            public readonly static string ItemName = "ItemName";
            public readonly static string DateAdd = "DateAdd";
            public readonly static string Message = "Message";
            public readonly static string UserID = "UserID";
            public readonly static string MachineID = "MachineID";
            public readonly static string TipoHist = "TipoHist";
            public readonly static string BaseIcms = "BaseIcms";
            public readonly static string AliqIcms = "AliqIcms";
            public readonly static string ValorIcms = "ValorIcms";
            public readonly static string BaseIcmsSt = "BaseIcmsSt";
            public readonly static string AliqIcmsSt = "AliqIcmsSt";
            public readonly static string ValorIcmsSt = "ValorIcmsSt";
            public readonly static string BaseIcmsStAntecipado = "BaseIcmsStAntecipado";
            public readonly static string AliqIcmsStAntecipado = "AliqIcmsStAntecipado";
            public readonly static string ValorIcmsStAntecipado = "ValorIcmsStAntecipado";
            public readonly static string ValorIcmsTotal = "ValorIcmsTotal";
            public readonly static string AliqIcmsConfronto = "AliqIcmsConfronto";
            public readonly static string ChaveAcesso = "ChaveAcesso";
        }

        /// <summary>
        /// This struct parallels FieldsName entry by entry and supplies the second argument of each
        /// TableAdapterField. Adding a column needs an entry in both structs, plus a field and a
        /// property.
        /// </summary>
        public struct FieldsDescription
        {
            public readonly static string ID = "Código";
            public readonly static string RessarcimentoIcmsCat42Id = "Código RessarcimentoIcmsCat42";
            public readonly static string IndOper = "Ind.Operacao";
            public readonly static string ObjType = "Tipo Objeto";
            public readonly static string DocEntry = "Código Documento";
            public readonly static string TipoDocumento = "Tipo Documento";
            public readonly static string NumeroOrdemId = "Numero Ordem";
            public readonly static string ItemCode = "Código Item";
            public readonly static string ItemName = "Desc. Item";
            public readonly static string DateAdd = "Data Adição";
            public readonly static string Message = "Mensagem";
            public readonly static string UserID = "Código Usuário";
            public readonly static string MachineID = "Código PC";
            public readonly static string TipoHist = "Tipo Hist.";
            public readonly static string BaseIcms = "Base ICMS";
            public readonly static string AliqIcms = "Aliq. ICMS";
            public readonly static string ValorIcms = "Vl.ICMS";
            public readonly static string BaseIcmsSt = "Base ICMS-St";
            public readonly static string AliqIcmsSt = "Aliq. ICMS-St";
            public readonly static string ValorIcmsSt = "Vl.ICMS-St";
            public readonly static string BaseIcmsStAntecipado = "Base ICMS-St Antecipado";
            public readonly static string AliqIcmsStAntecipado = "Aliq. ICMS-StAntecipado";
            public readonly static string ValorIcmsStAntecipado = "Valor ICMS-St Antecipado";
            public readonly static string ValorIcmsTotal = "Vl.ICMS Total";
            public readonly static string AliqIcmsConfronto = "Aliq.ICMS Confronto";
            public readonly static string ChaveAcesso = "Chave Acesso";
        }
    }
    #endregion
}
