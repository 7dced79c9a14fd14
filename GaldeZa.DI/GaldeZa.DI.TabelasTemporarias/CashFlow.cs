/*
 * Describes the columns of a temporary table named CashFlow and gives one typed property per
 * column for holding a row in code. Each column is a private TableAdapterField built from a name
 * in the nested FieldsName struct, with either a plain number or a System.Data.DbType as third
 * argument. Number-built columns match string properties, and DbType-built ones match int,
 * DateTime, decimal or bool properties. The properties are auto-properties with their own storage,
 * and nothing shown copies their values into or out of the TableAdapterField fields.
 */
using System;
using Obberel.DI;

namespace GaldeZa.DI.TabelasTemporarias
{
	/// <summary>
	/// Passes its table name to GaldeZaTabelaTemporaria, and the columns come from the field
	/// initializers below. Adding a column means adding a FieldsName entry and a field, plus a
	/// property to keep the pairing.
	/// </summary>
	public class CashFlow : GaldeZaTabelaTemporaria
	{
		#region Variaveis
		/// <summary>
		/// Every field passes null as second argument, and columns paired with string properties
		/// pass a number here, such as 100 for Computador.
		/// </summary>
		private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, null, 100);
		private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, null, System.Data.DbType.Int32);
		private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, null, System.Data.DbType.Int32);
		private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, null, System.Data.DbType.Int32);
		private TableAdapterField m_Data = new TableAdapterField(FieldsName.Data, null, System.Data.DbType.DateTime);
		private TableAdapterField m_Countid = new TableAdapterField(FieldsName.Countid, null, System.Data.DbType.Int32);
		private TableAdapterField m_CountName = new TableAdapterField(FieldsName.CountName, null, 400);
		private TableAdapterField m_LineMemo = new TableAdapterField(FieldsName.LineMemo, null, 1000);
		/// <summary>
		/// InValue and OutValue are separate decimal columns with no extra numbers, unlike the 17,
		/// 3 decimals of MovProducaoBlocoK.
		/// </summary>
		private TableAdapterField m_InValue = new TableAdapterField(FieldsName.InValue, null, System.Data.DbType.Decimal);
		private TableAdapterField m_OutValue = new TableAdapterField(FieldsName.OutValue, null, System.Data.DbType.Decimal);
		private TableAdapterField m_BplId = new TableAdapterField(FieldsName.BplId, null, System.Data.DbType.Int32);
		private TableAdapterField m_BplName = new TableAdapterField(FieldsName.BplName, null, 400);
		/// <summary>
		/// Yearx and Monthx are text columns given 8 and 4, not numeric types, so any ordering on
		/// them compares characters: "10" sorts before "9" unless values share one width.
		/// </summary>
		private TableAdapterField m_Yearx = new TableAdapterField(FieldsName.Yearx, null, 8);
		private TableAdapterField m_Monthx = new TableAdapterField(FieldsName.Monthx, null, 4);
		private TableAdapterField m_MonthNamex = new TableAdapterField(FieldsName.MonthNamex, null, 100);
		private TableAdapterField m_Fatherid = new TableAdapterField(FieldsName.Fatherid, null, System.Data.DbType.Int32);
		private TableAdapterField m_FatherAccountCode = new TableAdapterField(FieldsName.FatherAccountCode, null, 100);
		private TableAdapterField m_FatherAccountName = new TableAdapterField(FieldsName.FatherAccountName, null, 500);
		private TableAdapterField m_AccountCode = new TableAdapterField(FieldsName.AccountCode, null, 100);
		private TableAdapterField m_AccountName = new TableAdapterField(FieldsName.AccountName, null, 200);
		private TableAdapterField m_Account = new TableAdapterField(FieldsName.Account, null, 15);
		private TableAdapterField m_Antecipation = new TableAdapterField(FieldsName.Antecipation, null, System.Data.DbType.Int32);
		private TableAdapterField m_DocType = new TableAdapterField(FieldsName.DocType, null, 20);
		private TableAdapterField m_NumDoc = new TableAdapterField(FieldsName.NumDoc, null, System.Data.DbType.Int32);
		private TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, null, 100);
		private TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, null, 200);
		private TableAdapterField m_CPFCNPJParticipante = new TableAdapterField(FieldsName.CPFCNPJParticipante, null, 40);
		private TableAdapterField m_TransId = new TableAdapterField(FieldsName.TransId, null, System.Data.DbType.Int32);
		private TableAdapterField m_ImpostoRetido = new TableAdapterField(FieldsName.ImpostoRetido, null, System.Data.DbType.Boolean);
		private TableAdapterField m_LancamentoPorConta = new TableAdapterField(FieldsName.LancamentoPorConta, null, System.Data.DbType.Boolean);

		#endregion
		/// <summary>
		/// Column names as static readonly strings whose values equal their member names. Being
		/// readonly rather than const, they cannot serve as switch cases or attribute arguments,
		/// and changing a value renames the column.
		/// </summary>
		public struct FieldsName
		{
			public static readonly string Computador = "Computador";
			public static readonly string Usuario = "Usuario";
			public static readonly string Entidade = "Entidade";
			public static readonly string Id = "Id";
			public static readonly string Data = "Data";
			public static readonly string Countid = "Countid";
			public static readonly string CountName = "CountName";
			public static readonly string LineMemo = "LineMemo";
			public static readonly string InValue = "InValue";
			public static readonly string OutValue = "OutValue";
			public static readonly string BplId = "BplId";
			public static readonly string BplName = "BplName";
			public static readonly string Yearx = "Yearx";
			public static readonly string Monthx = "Monthx";
			public static readonly string MonthNamex = "MonthNamex";
			public static readonly string Fatherid = "Fatherid";
			public static readonly string FatherAccountCode = "FatherAccountCode";
			public static readonly string FatherAccountName = "FatherAccountName";
			public static readonly string AccountCode = "AccountCode";
			public static readonly string AccountName = "AccountName";
			public static readonly string Account = "Account";
			public static readonly string Antecipation = "Antecipation";
			public static readonly string DocType = "DocType";
			public static readonly string NumDoc = "NumDoc";
			public static readonly string CardCode = "CardCode";
			public static readonly string CardName = "CardName";
			public static readonly string CPFCNPJParticipante = "CPFCNPJParticipante";
			public static readonly string TransId = "TransId";
			public static readonly string ImpostoRetido = "ImpostoRetido";
			public static readonly string LancamentoPorConta = "LancamentoPorConta";
		}

		/// <summary>
		/// C# runs the field initializers above before any base constructor, so every
		/// TableAdapterField already exists when the table name and false reach the base.
		/// </summary>
		public CashFlow()
			: base("CashFlow", false)
		{
		}

		/// <summary>
		/// Computador starts as null, like every string property here.
		/// </summary>
		public string Computador
		{
			get; set;
		}
		public int Usuario
		{
			get; set;
		}
		public int Entidade
		{
			get; set;
		}
		public int Id
		{
			get; set;
		}
		/// <summary>
		/// Data is a non-nullable DateTime, so a new CashFlow holds DateTime.MinValue here until it
		/// is set.
		/// </summary>
		public System.DateTime Data
		{
			get; set;
		}
		public int Countid
		{
			get; set;
		}
		public string CountName
		{
			get; set;
		}
		public string LineMemo
		{
			get; set;
		}
		/// <summary>
		/// Like the other int, decimal and bool properties, InValue defaults to zero, so an unset
		/// value cannot be told apart from a real zero.
		/// </summary>
		public decimal InValue
		{
			get; set;
		}
		public decimal OutValue
		{
			get; set;
		}
		public int BplId
		{
			get; set;
		}
		public string BplName
		{
			get; set;
		}
		/// <summary>
		/// Yearx, Monthx and MonthNamex are strings, and nothing shown checks them against Data or
		/// against the numbers 8, 4 and 100 given to their columns.
		/// </summary>
		public string Yearx
		{
			get; set;
		}
		public string Monthx
		{
			get; set;
		}
		public string MonthNamex
		{
			get; set;
		}
		public int Fatherid
		{
			get; set;
		}
		public string FatherAccountCode
		{
			get; set;
		}
		public string FatherAccountName
		{
			get; set;
		}
		public string AccountCode
		{
			get; set;
		}
		public string AccountName
		{
			get; set;
		}
		public string Account
		{
			get; set;
		}
		public int Antecipation
		{
			get; set;
		}
		public string DocType
		{
			get; set;
		}
		public int NumDoc
		{
			get; set;
		}
		public string CardCode
		{
			get; set;
		}
		public string CardName
		{
			get; set;
		}
		public string CPFCNPJParticipante
		{
			get; set;
		}
		public int TransId
		{
			get; set;
		}
		public bool ImpostoRetido
		{
			get; set;
		}
		public bool LancamentoPorConta
		{
			get; set;
		}
	}
}
