/*
 * Maps one row of the LcdprRegistro0045 table to typed properties: a period id, a property id, and
 * a counterparty's type, CPF/CNPJ, name and percentage. Each property reads or writes one
 * TableAdapterField. No lifecycle events are wired, so reading or saving a row touches only this
 * table.
 */
using System;
using Obberel.DI;

namespace GaldeZa.DI.Lcdpr.Settings
{
	/// <summary>
	/// Clase que representa la tabla LcdprRegistro0045
	/// </summary>
	public class LcdprRegistro0045 : TableAdapter
	{
		/// <summary>
		/// Passes the table name and false to the base adapter and registers no handlers.
		/// </summary>
		public LcdprRegistro0045() : base(Definition.TableName, false)
        {
        }

		#region Estructura de la tabla

		public struct Definition
		{
			public static readonly string TableName = "LcdprRegistro0045";
		}

		public struct FieldsName
		{
			public static readonly string ID = "ID";
			/// <summary>
			/// Column and property are spelled LcprPeriodoId, without the d used in other names;
			/// filters need this exact spelling.
			/// </summary>
			public static readonly string LcprPeriodoId = "LcprPeriodoId";
			public static readonly string LcdprImovelId = "LcdprImovelId";
			public static readonly string TipoContraparte = "TipoContraparte";
			public static readonly string CpfCnpjContraparte = "CpfCnpjContraparte";
			public static readonly string NomeContraparte = "NomeContraparte";
			public static readonly string PercContraparte = "PercContraparte";
		}

        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string LcprPeriodoId = "LcprPeriodoId";
            public static readonly string FormadeApuracao = "FormadeApuracao";
            public static readonly string LcdprImovelId = "Código do Imóvel no LCDPR";
            public static readonly string TipoContraparte = "Tipo de Terceiro";
            public static readonly string CpfCnpjContraparte = "CPF/CNPJ do terceiro";
            public static readonly string NomeContraparte = "Nome do terceiro";
            public static readonly string PercContraparte = "Percentual de participação";
        }

        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, System.Data.DbType.Int32, 11, 0, true, true);
		private TableAdapterField m_LcprPeriodoId = new TableAdapterField(FieldsName.LcprPeriodoId, FieldsDescription.LcprPeriodoId, System.Data.DbType.Int32);
		/// <summary>
		/// Shares its label with LcdprImovelRural's ID field. It is stored as a plain Int32, with
		/// no check here that such a row exists.
		/// </summary>
		private TableAdapterField m_LcdprImovelId = new TableAdapterField(FieldsName.LcdprImovelId, FieldsDescription.LcdprImovelId, System.Data.DbType.Int32);
		private TableAdapterField m_TipoContraparte = new TableAdapterField(FieldsName.TipoContraparte, FieldsDescription.TipoContraparte, System.Data.DbType.Int32);
		/// <summary>
		/// Kept as a string, so any punctuation or leading zeros in the CPF/CNPJ are stored as
		/// given.
		/// </summary>
		private TableAdapterField m_CpfCnpjContraparte = new TableAdapterField(FieldsName.CpfCnpjContraparte, FieldsDescription.CpfCnpjContraparte, 20);
		private TableAdapterField m_NomeContraparte = new TableAdapterField(FieldsName.NomeContraparte, FieldsDescription.NomeContraparte, 100);
		/// <summary>
		/// Decimal declared with 5 and 2 after the DbType, narrower than the 19 and 2 used for
		/// ParticipacaoPercentual in the rural-property adapter.
		/// </summary>
		private TableAdapterField m_PercContraparte = new TableAdapterField(FieldsName.PercContraparte, FieldsDescription.PercContraparte, System.Data.DbType.Decimal, 5, 2);

        #endregion

        public int ID
		{
			get { return m_ID.GetInt32(); }
			set { m_ID.Value = value; }
		}

		public int LcprPeriodoId
		{
			get { return m_LcprPeriodoId.GetInt32(); }
			set { m_LcprPeriodoId.Value = value; }
		}

		public int LcdprImovelId
		{
			get { return m_LcdprImovelId.GetInt32(); }
			set { m_LcdprImovelId.Value = value; }
		}

		public int TipoContraparte
		{
			get { return m_TipoContraparte.GetInt32(); }
			set { m_TipoContraparte.Value = value; }
		}

		public string CpfCnpjContraparte
		{
			get { return m_CpfCnpjContraparte.GetString(); }
			set { m_CpfCnpjContraparte.Value = value; }
		}

		public string NomeContraparte
		{
			get { return m_NomeContraparte.GetString(); }
			set { m_NomeContraparte.Value = value; }
		}

		/// <summary>
		/// No range check: a percentage such as 150 or -5 is accepted by the setter and passed to
		/// the field unchanged.
		/// </summary>
		public decimal PercContraparte
		{
			get { return m_PercContraparte.GetDecimal(); }
			set { m_PercContraparte.Value = value; }
		}
	}
}
