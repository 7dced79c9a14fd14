using System;
using System.Text;
using Obberel.DI;
using GaldeZa.Tipos;
using GaldeZa.Infra.UnitOfWorks;
using System.Data;

namespace GaldeZa.DI.RessarcimentoICMSADRCST
{
    /// <summary>
    ///     Carreg Hist Apuracao Retida
    /// </summary>
    public class RessarcimentoIcmsADRCSTApuracaoHist : TableAdapter
    {
		#region Diversos
		
		/// <summary>
		///     Nome Real e em Banco de Dados dos campos da tabela de acordo com sua seção específica.
		/// </summary>
		public struct FieldsName
        {
            /// <summary>
            /// These strings are the real column names in the database table. Renaming one without
            /// changing the table breaks the mapping for that field.
            /// </summary>
            public static readonly string ID = "ID";
            public static readonly string RessarcimentoIcmsADRCSTId  = "RessarcimentoIcmsADRCSTId";
            public static readonly string IndOper = "IndOper";
            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "DocEntry";
            /// <summary>
            /// The document type is stored as text in a 30-character column, while the neighbouring
            /// identifiers are integers.
            /// </summary>
            public static readonly string TipoDocumento = "TipoDocumento";
            public static readonly string NumeroOrdemId = "NumeroOrdemId";
            /// <summary>
            /// The item code and item name columns are declared with 40 and 200 characters.
            /// </summary>
            public static readonly string ItemCode = "ItemCode";
            public static readonly string ItemName = "ItemName";
            public static readonly string DateAdd = "DateAdd";
            /// <summary>
            /// The message column is declared with 400 characters, so longer history texts do not
            /// fit.
            /// </summary>
            public static readonly string Message = "Message";
            public static readonly string UserID = "UserID";
            public static readonly string MachineID = "MachineID";
            public static readonly string TipoHist = "TipoHist";

            /// <summary>
            /// Bases and amounts are declared as decimal with precision 19 and scale 2. The rates
            /// in this group are declared with scale 6. For example, a rate of 0.175 fits exactly,
            /// while an amount of 12.345 needs more places than its column keeps.
            /// </summary>
            public static readonly string BaseIcms = "BaseIcms";
            public static readonly string AliqIcms = "AliqIcms";
            public static readonly string ValorIcms = "ValorIcms";
            public static readonly string BaseIcmsSt = "BaseIcmsSt";
            public static readonly string AliqIcmsSt = "AliqIcmsSt";
            public static readonly string ValorIcmsSt = "ValorIcmsSt";
            public static readonly string BaseIcmsStAntecipado = "BaseIcmsStAntecipado";
            public static readonly string AliqIcmsStAntecipado = "AliqIcmsStAntecipado";
            public static readonly string ValorIcmsStAntecipado = "ValorIcmsStAntecipado";
            /// <summary>
            /// The total is stored as its own column. Nothing in this class derives it from the
            /// other amounts, so whoever fills the row must set it.
            /// </summary>
            public static readonly string ValorIcmsTotal = "ValorIcmsTotal";

            /// <summary>
            /// This rate is declared with scale 3, not the scale 6 used by the other rates, so
            /// fewer decimal places are kept. For example, 0.12 fits exactly, while 0.1234 has one
            /// place too many.
            /// </summary>
            public static readonly string AliqIcmsConfronto = "AliqIcmsConfronto";

            /// <summary>
            /// The column for this value is declared with 44 characters.
            /// </summary>
            public static readonly string ChaveAcesso = "ChaveAcesso";
        }

        /// <summary>
        ///     Descrição do campo na interface
        /// </summary>
        public struct FieldsDescription
        {
            /// <summary>
            /// These strings are only the labels shown in the interface. They can change without
            /// affecting storage.
            /// </summary>
            public static readonly string ID = "Código";
            public static readonly string RessarcimentoIcmsADRCSTId  = "Código RessarcimentoIcmsADRCST";
            public static readonly string IndOper = "Ind.Operacao";
            public static readonly string ObjType = "Tipo Objeto";
            public static readonly string DocEntry = "Código Documento";
            public static readonly string TipoDocumento = "Tipo Documento";
            public static readonly string NumeroOrdemId = "Numero Ordem";
            public static readonly string ItemCode = "Código Item";
            public static readonly string ItemName = "Desc. Item";
            public static readonly string DateAdd = "Data Adição";
            public static readonly string Message = "Mensagem";
            public static readonly string UserID = "Código Usuário";
            public static readonly string MachineID = "Código PC";
            public static readonly string TipoHist = "Tipo Hist.";

            public static readonly string BaseIcms = "Base ICMS";
            public static readonly string AliqIcms = "Aliq. ICMS";
            public static readonly string ValorIcms = "Vl.ICMS";
            public static readonly string BaseIcmsSt = "Base ICMS-St";
            public static readonly string AliqIcmsSt = "Aliq. ICMS-St";
            public static readonly string ValorIcmsSt = "Vl.ICMS-St";
            public static readonly string BaseIcmsStAntecipado = "Base ICMS-St Antecipado";
            public static readonly string AliqIcmsStAntecipado = "Aliq. ICMS-StAntecipado";
            public static readonly string ValorIcmsStAntecipado = "Valor ICMS-St Antecipado";
            public static readonly string ValorIcmsTotal = "Vl.ICMS Total";

            public static readonly string AliqIcmsConfronto = "Aliq.ICMS Confronto";

            public static readonly string ChaveAcesso = "Chave Acesso";
        }
		#endregion
		#region Declaração de Campos
        /// <summary>
		///     Objeto de Campo  Hist Retida
		/// </summary>
        private TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, (int)0, true, true);

		/// <summary>
		///     Objeto de Campo  Hist Retida
		/// </summary>
        private TableAdapterField _RessarcimentoIcmsADRCSTId = new TableAdapterField(FieldsName.RessarcimentoIcmsADRCSTId, FieldsDescription.RessarcimentoIcmsADRCSTId, DbType.Int32);

		/// <summary>
		///     Objeto de Campo  Hist Retida
		/// </summary>
        private TableAdapterField _IndOper = new TableAdapterField(FieldsName.IndOper, FieldsDescription.IndOper, DbType.Int32);

		/// <summary>
		///     Objeto de Campo  Hist Retida
		/// </summary>
        private TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);

		/// <summary>
		///     Objeto de Campo  Hist Retida
		/// </summary>
        private TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);

		/// <summary>
		///     Objeto de Campo  Hist Retida
		/// </summary>
        private TableAdapterField _TipoDocumento = new TableAdapterField(FieldsName.TipoDocumento, FieldsDescription.TipoDocumento, 30);

		/// <summary>
		///     Objeto de Campo  Hist Retida
		/// </summary>
        private TableAdapterField _NumeroOrdemId = new TableAdapterField(FieldsName.NumeroOrdemId, FieldsDescription.NumeroOrdemId, DbType.Int32);

		/// <summary>
		///     Objeto de Campo  Hist Retida
		/// </summary>
        private TableAdapterField _ItemCode = new TableAdapterField(FieldsName.ItemCode, FieldsDescription.ItemCode, 40);

		/// <summary>
		///     Objeto de Campo  Hist Retida
		/// </summary>
        private TableAdapterField _ItemName = new TableAdapterField(FieldsName.ItemName, FieldsDescription.ItemName, 200);

		/// <summary>
		///     Objeto de Campo  Hist Retida
		/// </summary>
        private TableAdapterField _DateAdd = new TableAdapterField(FieldsName.DateAdd, FieldsDescription.DateAdd, DbType.DateTime);

		/// <summary>
		///     Objeto de Campo  Hist Retida
		/// </summary>
        private TableAdapterField _Message = new TableAdapterField(FieldsName.Message, FieldsDescription.Message, 400);

		/// <summary>
		///     Objeto de Campo  Hist Retida
		/// </summary>
        private TableAdapterField _UserID = new TableAdapterField(FieldsName.UserID, FieldsDescription.UserID, 50);

		/// <summary>
		///     Objeto de Campo  Hist Retida
		/// </summary>
        private TableAdapterField _MachineID = new TableAdapterField(FieldsName.MachineID, FieldsDescription.MachineID, 100);

		/// <summary>
		///     Objeto de Campo  Hist Retida
		/// </summary>
        private TableAdapterField _TipoHist = new TableAdapterField(FieldsName.TipoHist, FieldsDescription.TipoHist, DbType.Int32);

		/// <summary>
		///     Objeto de Campo  Hist Retida
		/// </summary>
        private TableAdapterField _BaseIcms = new TableAdapterField(FieldsName.BaseIcms, FieldsDescription.BaseIcms, DbType.Decimal, 19, 2);

		/// <summary>
		///     Objeto de Campo  Hist Retida
		/// </summary>
        private TableAdapterField _AliqIcms = new TableAdapterField(FieldsName.AliqIcms, FieldsDescription.AliqIcms, DbType.Decimal, 19, 6);

		/// <summary>
		///     Objeto de Campo  Hist Retida
		/// </summary>
        private TableAdapterField _ValorIcms = new TableAdapterField(FieldsName.ValorIcms, FieldsDescription.ValorIcms, DbType.Decimal, 19, 2);

		/// <summary>
		///     Objeto de Campo  Hist Retida
		/// </summary>
        private TableAdapterField _BaseIcmsSt = new TableAdapterField(FieldsName.BaseIcmsSt, FieldsDescription.BaseIcmsSt, DbType.Decimal, 19, 2);

		/// <summary>
		///     Objeto de Campo  Hist Retida
		/// </summary>
        private TableAdapterField _AliqIcmsSt = new TableAdapterField(FieldsName.AliqIcmsSt, FieldsDescription.AliqIcmsSt, DbType.Decimal, 19, 6);

		/// <summary>
		///     Objeto de Campo  Hist Retida
		/// </summary>
        private TableAdapterField _ValorIcmsSt = new TableAdapterField(FieldsName.ValorIcmsSt, FieldsDescription.ValorIcmsSt, DbType.Decimal, 19, 2);

		/// <summary>
		///     Objeto de Campo  Hist Retida
		/// </summary>
        private TableAdapterField _BaseIcmsStAntecipado = new TableAdapterField(FieldsName.BaseIcmsStAntecipado, FieldsDescription.BaseIcmsStAntecipado, DbType.Decimal, 19, 2);

		/// <summary>
		///     Objeto de Campo  Hist Retida
		/// </summary>
        private TableAdapterField _AliqIcmsStAntecipado = new TableAdapterField(FieldsName.AliqIcmsStAntecipado, FieldsDescription.AliqIcmsStAntecipado, DbType.Decimal, 19, 6);

		/// <summary>
		///     Objeto de Campo  Hist Retida
		/// </summary>
        private TableAdapterField _ValorIcmsStAntecipado = new TableAdapterField(FieldsName.ValorIcmsStAntecipado, FieldsDescription.ValorIcmsStAntecipado, DbType.Decimal, 19, 2);

		/// <summary>
		///     Objeto de Campo  Hist Retida
		/// </summary>
        private TableAdapterField _ValorIcmsTotal = new TableAdapterField(FieldsName.ValorIcmsTotal, FieldsDescription.ValorIcmsTotal, DbType.Decimal, 19, 2);

		/// <summary>
		///     Objeto de Campo  Hist Retida
		/// </summary>
        private TableAdapterField _AliqIcmsConfronto = new TableAdapterField(FieldsName.AliqIcmsConfronto, FieldsDescription.AliqIcmsConfronto, DbType.Decimal, 19, 3);

		/// <summary>
		///     Objeto de Campo  Hist Retida
		/// </summary>
        private TableAdapterField _ChaveAcesso = new TableAdapterField(FieldsName.ChaveAcesso, FieldsDescription.ChaveAcesso, 44);


		#endregion
		#region Construtor
	    /// <summary>
		///     Construtor
		/// </summary>
		public RessarcimentoIcmsADRCSTApuracaoHist()
			: base("RessarcimentoIcmsADRCSTApuracaoHist", false)
        {
            // The handler is attached in the constructor so that every instance stamps its audit
            // fields before an insert. It is bound only to OnBeforeAdd, so these fields are not
            // refreshed on any other operation.
            OnBeforeAdd += RessarcimentoIcmsADRCSTApuracaoHist_OnBeforeAdd;
        }

        /// <summary>
        /// This runs immediately before each add. It overwrites whatever the caller put in DateAdd,
        /// MachineID and UserID, so setting those properties beforehand has no effect on an
        /// inserted row.
        /// </summary>
        private void RessarcimentoIcmsADRCSTApuracaoHist_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            // The date comes from the database server rather than from the local clock. Rows added
            // from different machines are therefore stamped against one shared clock.
            DateAdd = DataBaseAdapter.GetServerDate();
            // The machine name is stored in a column declared with 100 characters.
            MachineID = Environment.MachineName;
            // The user name is read from the current connection parameters and stored in a column
            // declared with 50 characters.
            UserID = Connection.Instance.ConnectionParameter.UserName;
        }
		#endregion
		#region Propriedades	
		/// <summary>
		///     Propriedade  Seção
		/// </summary>
		public int ID { get { return _ID.GetInt32(); } set { _ID.Value = value; } }

		/// <summary>
		///     Propriedade  Seção
		/// </summary>
        public int RessarcimentoIcmsADRCSTId { get { return _RessarcimentoIcmsADRCSTId.GetInt32(); } set { _RessarcimentoIcmsADRCSTId.Value = value; } }

		/// <summary>
		///     Propriedade  Seção
		/// </summary>
		public int IndOper { get { return _IndOper.GetInt32(); } set { _IndOper.Value = value; } }

		/// <summary>
		///     Propriedade  Seção
		/// </summary>
		public int ObjType { get { return _ObjType.GetInt32(); } set { _ObjType.Value = value; } }

		/// <summary>
		///     Propriedade  Seção
		/// </summary>
		public int DocEntry { get { return _DocEntry.GetInt32(); } set { _DocEntry.Value = value; } }

		/// <summary>
		///     Propriedade  Seção
		/// </summary>
		public string TipoDocumento { get { return _TipoDocumento.GetString(); } set { _TipoDocumento.Value = value; } }

		/// <summary>
		///     Propriedade  Seção
		/// </summary>
		public int NumeroOrdemId { get { return _NumeroOrdemId.GetInt32(); } set { _NumeroOrdemId.Value = value; } }

		/// <summary>
		///     Propriedade  Seção
		/// </summary>
		public string ItemCode { get { return _ItemCode.GetString(); } set { _ItemCode.Value = value; } }

		/// <summary>
		///     Propriedade  Seção
		/// </summary>
		public string ItemName { get { return _ItemName.GetString(); } set { _ItemName.Value = value; } }

		/// <summary>
		///     Propriedade  Seção
		/// </summary>
		public DateTime DateAdd { get { return _DateAdd.GetDateTime(); } set { _DateAdd.Value = value; } }

        /// <summary>
        /// This is the raw integer view of the same column that TipoHistEnum exposes.
        /// </summary>
        public int TipoHist { get { return _TipoHist.GetInt32(); } set { _TipoHist.Value = value; } }
        /// <summary>
        /// This property shares its storage with TipoHist. Setting either one changes the other.
        /// The cast does not check its value, so a stored integer with no matching HistTypeEnum
        /// member comes back as an undefined enum value instead of raising an error.
        /// </summary>
        public HistTypeEnum TipoHistEnum { get { return (HistTypeEnum)_TipoHist.GetInt32(); } set { _TipoHist.Value = (int)value; } }

        /// <summary>
        ///     Propriedade  Seção
        /// </summary>
        public string Message { get { return _Message.GetString(); } set { _Message.Value = value; } }

		/// <summary>
		///     Propriedade  Seção
		/// </summary>
		public string UserID { get { return _UserID.GetString(); } set { _UserID.Value = value; } }

		/// <summary>
		///     Propriedade  Seção
		/// </summary>
		public string MachineID { get { return _MachineID.GetString(); } set { _MachineID.Value = value; } }

		/// <summary>
		///     Propriedade  Seção
		/// </summary>
		public decimal BaseIcms { get { return _BaseIcms.GetDecimal(); } set { _BaseIcms.Value = value; } }

		/// <summary>
		///     Propriedade  Seção
		/// </summary>
		public decimal AliqIcms { get { return _AliqIcms.GetDecimal(); } set { _AliqIcms.Value = value; } }

		/// <summary>
		///     Propriedade  Seção
		/// </summary>
		public decimal ValorIcms { get { return _ValorIcms.GetDecimal(); } set { _ValorIcms.Value = value; } }

		/// <summary>
		///     Propriedade  Seção
		/// </summary>
		public decimal BaseIcmsSt { get { return _BaseIcmsSt.GetDecimal(); } set { _BaseIcmsSt.Value = value; } }

		/// <summary>
		///     Propriedade  Seção
		/// </summary>
		public decimal AliqIcmsSt { get { return _AliqIcmsSt.GetDecimal(); } set { _AliqIcmsSt.Value = value; } }

		/// <summary>
		///     Propriedade  Seção
		/// </summary>
		public decimal ValorIcmsSt { get { return _ValorIcmsSt.GetDecimal(); } set { _ValorIcmsSt.Value = value; } }

		/// <summary>
		///     Propriedade  Seção
		/// </summary>
		public decimal BaseIcmsStAntecipado { get { return _BaseIcmsStAntecipado.GetDecimal(); } set { _BaseIcmsStAntecipado.Value = value; } }

		/// <summary>
		///     Propriedade  Seção
		/// </summary>
		public decimal AliqIcmsStAntecipado { get { return _AliqIcmsStAntecipado.GetDecimal(); } set { _AliqIcmsStAntecipado.Value = value; } }

		/// <summary>
		///     Propriedade  Seção
		/// </summary>
		public decimal ValorIcmsStAntecipado { get { return _ValorIcmsStAntecipado.GetDecimal(); } set { _ValorIcmsStAntecipado.Value = value; } }

		/// <summary>
		///     Propriedade  Seção
		/// </summary>
		public decimal ValorIcmsTotal { get { return _ValorIcmsTotal.GetDecimal(); } set { _ValorIcmsTotal.Value = value; } }

		/// <summary>
		///     Propriedade  Seção
		/// </summary>
		public decimal AliqIcmsConfronto { get { return _AliqIcmsConfronto.GetDecimal(); } set { _AliqIcmsConfronto.Value = value; } }

		/// <summary>
		///     Propriedade  Seção
		/// </summary>
		public string ChaveAcesso { get { return _ChaveAcesso.GetString(); } set { _ChaveAcesso.Value = value; } }


        #endregion
    }
}
