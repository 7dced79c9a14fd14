/*
 * Describes a table of ICMS fiscal benefit codes with Code, Description and State columns, and
 * seeds it with default rows. Each property reads and writes its own TableAdapterField. The
 * constructor turns on initial values and hooks the seeding handler to OnBeforeLoadValues.
 */
using Obberel.DI;
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.SefII.TabelaExternas
{
	public class TabelaBeneficioFiscalIcms : TableAdapter
	{
		/// <summary>
		/// Code is a string column of length 11 that defaults to an empty string. Description takes
		/// 300 characters and State takes 2, which fits a state abbreviation such as PE.
		/// </summary>
		private readonly TableAdapterField m_Code = new TableAdapterField(FieldsName.Code, FieldsDescription.Code, DbType.String, 11, (object)string.Empty, true, false);

		private readonly TableAdapterField m_Description = new TableAdapterField(FieldsName.Description, FieldsDescription.Description, 300);

		private readonly TableAdapterField m_State = new TableAdapterField(FieldsName.State, FieldsDescription.State, 2);

#pragma warning disable 1591

		public struct Definition
		{
			public static readonly string TableName = "TabelaBeneficioFiscalIcms";
		}

		/// <summary>
		/// FieldsDescription holds the English labels and FieldsName the Portuguese ones. The field
		/// constructors above take FieldsName first and FieldsDescription second.
		/// </summary>
		public struct FieldsDescription
		{
			public static readonly string Description = "Description";
			public static readonly string Code = "Code";
			public static readonly string State = "State";
		}

		public struct FieldsName
		{
			public static readonly string Description = "Descrição";
			public static readonly string Code = "Código";
			public static readonly string State = "Estado";
		}

#pragma warning restore 1591

		public TabelaBeneficioFiscalIcms()
			: base(Definition.TableName, false)
		{
			base.InicialValue = true;
			base.OnBeforeLoadValues += TabelaBeneficioFiscalIcms_OnBeforeLoadValues;
		}

		public string Code
		{
			get { return m_Code.GetString(); }
			set { m_Code.Value = value; }
		}

		public string Description
		{
			get { return m_Description.GetString(); }
			set { m_Description.Value = value; }
		}

		public string State
		{
			get { return m_State.GetString(); }
			set { m_State.Value = value; }
		}

		private void TabelaBeneficioFiscalIcms_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
		{
			// Rebuilt on every event. The first row is 'Não Definido' with an empty code and State
			// left unset, followed by the PE001 row for Pernambuco.
			InicialValues = new List<TableAdapter>();

			InicialValues.Add(new TabelaBeneficioFiscalIcms()
			{
				Code = string.Empty,
				Description = "Não Definido",
			});

			InicialValues.Add(new TabelaBeneficioFiscalIcms()
			{
				Code = "PE001",
				Description = "Programa de Desenvolvimento do Estado de Pernambuco - Prodepe",
				State = "PE",
			});
		}
	}
}
