/*
 * Maps one row of the LcdprRegistro9999 table to typed properties backed by TableAdapterField
 * objects. The row holds an accountant's name, CPF/CNPJ, CRC, e-mail and phone, tied to a period
 * through LcprPeriodoId. No lifecycle events are wired, so the class only carries values between
 * the caller and the base adapter.
 */
using System;
using Obberel.DI;

namespace GaldeZa.DI.Lcdpr.Settings
{
	/// <summary>
	/// Clase que representa la tabla LcdprRegistro9999
	/// </summary>
	public class LcdprRegistro9999 : TableAdapter
	{
		/// <summary>
		/// No handlers are registered; the base adapter does all loading and saving.
		/// </summary>
		public LcdprRegistro9999() : base(Definition.TableName, false)
        {
        }

		#region Estructura de la tabla

		public struct Definition
		{
			public static readonly string TableName = "LcdprRegistro9999";
		}

		public struct FieldsName
		{
			public static readonly string ID = "ID";
			public static readonly string LcprPeriodoId = "LcprPeriodoId";
			public static readonly string NomeContador = "NomeContador";
			public static readonly string CPFCNPJContador = "CPFCNPJContador";
			public static readonly string CRCContador = "CRCContador";
			public static readonly string EmailContador = "EmailContador";
			public static readonly string TelefoneContador = "TelefoneContador";
		}

        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string LcprPeriodoId = "LcprPeriodoId";
            public static readonly string NomeContador = "Nome do Contador";
            public static readonly string CPFCNPJContador = "CPF/CNPJ do Contador";
            public static readonly string CRCContador = "CRC Contador.";
            public static readonly string Nome = "Nome";
            public static readonly string EmailContador = "E-mail Contador";
            public static readonly string TelefoneContador = "Telefone Contador";
        }

        /// <summary>
        /// Key field declared the same way as in the other LCDPR adapters: Int32 with 11, 0 and two
        /// true flags.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, System.Data.DbType.Int32, 11, 0, true, true);
		private TableAdapterField m_LcprPeriodoId = new TableAdapterField(FieldsName.LcprPeriodoId, FieldsDescription.LcprPeriodoId, System.Data.DbType.Int32);
		/// <summary>
		/// Every non-key column here is a string. CPFCNPJContador, CRCContador and TelefoneContador
		/// pass 20, while NomeContador and EmailContador pass 100.
		/// </summary>
		private TableAdapterField m_NomeContador = new TableAdapterField(FieldsName.NomeContador, FieldsDescription.NomeContador, 100);
		private TableAdapterField m_CPFCNPJContador = new TableAdapterField(FieldsName.CPFCNPJContador, FieldsDescription.CPFCNPJContador, 20);
		private TableAdapterField m_CRCContador = new TableAdapterField(FieldsName.CRCContador, FieldsDescription.CRCContador, 20);
		private TableAdapterField m_EmailContador = new TableAdapterField(FieldsName.EmailContador, FieldsDescription.EmailContador, 100);
		private TableAdapterField m_TelefoneContador = new TableAdapterField(FieldsName.TelefoneContador, FieldsDescription.TelefoneContador, 20);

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

		public string NomeContador
		{
			get { return m_NomeContador.GetString(); }
			set { m_NomeContador.Value = value; }
		}

		/// <summary>
		/// Stored as text, so a CPF or CNPJ keeps any leading zeros or punctuation it is given.
		/// </summary>
		public string CPFCNPJContador
		{
			get { return m_CPFCNPJContador.GetString(); }
			set { m_CPFCNPJContador.Value = value; }
		}

		public string CRCContador
		{
			get { return m_CRCContador.GetString(); }
			set { m_CRCContador.Value = value; }
		}

		/// <summary>
		/// No format check on the e-mail; the setter passes any string to the field.
		/// </summary>
		public string EmailContador
		{
			get { return m_EmailContador.GetString(); }
			set { m_EmailContador.Value = value; }
		}

		/// <summary>
		/// The phone is a string too, so digits, spaces and symbols are all stored as given.
		/// </summary>
		public string TelefoneContador
		{
			get { return m_TelefoneContador.GetString(); }
			set { m_TelefoneContador.Value = value; }
		}
	}
}
