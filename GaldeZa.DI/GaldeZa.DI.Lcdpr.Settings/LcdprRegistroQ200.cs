/*
 * Maps one row of the LcdprRegistroQ200 table to typed properties: monthly totals of money in and
 * out, plus a final balance and its nature, for a period. It wires no lifecycle events and
 * computes nothing, since each property only reads or writes one TableAdapterField.
 */
using System;
using Obberel.DI;

namespace GaldeZa.DI.Lcdpr.Settings
{
	/// <summary>
	/// Clase que representa la tabla LcdprRegistroQ200
	/// </summary>
	public class LcdprRegistroQ200 : TableAdapter
	{
		public LcdprRegistroQ200() : base(Definition.TableName, false)
        {
        }

		#region Estructura de la tabla

		public struct Definition
		{
			public static readonly string TableName = "LcdprRegistroQ200";
		}

		public struct FieldsName
		{
			public static readonly string ID = "ID";
			public static readonly string LcprPeriodoId = "LcprPeriodoId";
			/// <summary>
			/// MesAno is a string column with 10 after the label, not a date, so ordering or
			/// comparing months depends on how callers format it.
			/// </summary>
			public static readonly string MesAno = "MesAno";
			public static readonly string ValorEntradas = "ValorEntradas";
			public static readonly string ValorSaidas = "ValorSaidas";
			public static readonly string SaldoFinal = "SaldoFinal";
			public static readonly string NaturezaSaldo = "NaturezaSaldo";
		}

        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string LcprPeriodoId = "LcprPeriodoId";
            public static readonly string MesAno = "Mês/ano da entrada ou da saída dos recursos.";
            public static readonly string ValorEntradas = "Valor total de entrada dos recursos no mês.";
            public static readonly string ValorSaidas = "Valor total de saída dos recursos no mês.";
            public static readonly string SaldoFinal = "Saldo Final até o mês";
            public static readonly string NaturezaSaldo = "Natureza do Saldo Final do mês";
        }

        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, System.Data.DbType.Int32, 11, 0, true, true);
		private TableAdapterField m_LcprPeriodoId = new TableAdapterField(FieldsName.LcprPeriodoId, FieldsDescription.LcprPeriodoId, System.Data.DbType.Int32);
		private TableAdapterField m_MesAno = new TableAdapterField(FieldsName.MesAno, FieldsDescription.MesAno, 10);
		/// <summary>
		/// The three money columns pass only DbType.Decimal, without the number pair used by
		/// decimal fields in the other adapters.
		/// </summary>
		private TableAdapterField m_ValorEntradas = new TableAdapterField(FieldsName.ValorEntradas, FieldsDescription.ValorEntradas, System.Data.DbType.Decimal);
		private TableAdapterField m_ValorSaidas = new TableAdapterField(FieldsName.ValorSaidas, FieldsDescription.ValorSaidas, System.Data.DbType.Decimal);
		private TableAdapterField m_SaldoFinal = new TableAdapterField(FieldsName.SaldoFinal, FieldsDescription.SaldoFinal, System.Data.DbType.Decimal);
		private TableAdapterField m_NaturezaSaldo = new TableAdapterField(FieldsName.NaturezaSaldo, FieldsDescription.NaturezaSaldo, 1);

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

		public string MesAno
		{
			get { return m_MesAno.GetString(); }
			set { m_MesAno.Value = value; }
		}

		public decimal ValorEntradas
		{
			get { return m_ValorEntradas.GetDecimal(); }
			set { m_ValorEntradas.Value = value; }
		}

		public decimal ValorSaidas
		{
			get { return m_ValorSaidas.GetDecimal(); }
			set { m_ValorSaidas.Value = value; }
		}

		/// <summary>
		/// Stored as given; nothing here derives it from ValorEntradas and ValorSaidas or checks it
		/// against them. For example, entries of 1000 and exits of 400 do not set SaldoFinal to
		/// 600.
		/// </summary>
		public decimal SaldoFinal
		{
			get { return m_SaldoFinal.GetDecimal(); }
			set { m_SaldoFinal.Value = value; }
		}

		/// <summary>
		/// Backed by a string column declared with 1; the setter accepts any string, including a
		/// longer one, and passes it to the field.
		/// </summary>
		public string NaturezaSaldo
		{
			get { return m_NaturezaSaldo.GetString(); }
			set { m_NaturezaSaldo.Value = value; }
		}
	}
}
