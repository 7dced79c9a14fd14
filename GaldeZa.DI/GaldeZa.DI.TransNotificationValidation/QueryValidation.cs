using System.Collections.Generic;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.TransNotificationValidation
{
	/// <summary>
	/// Classe que contém os dados de uma query
	/// </summary>
	public partial class QueryValidation : TableAdapter
	{
		/// <summary>
		/// Campo do identificador da query
		/// </summary>
		readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id,
					FieldsDescription.Id,
					DbType.Int32, 11, null, true, false);

		/// <summary>
		/// Campo da descrição da query
		/// </summary>
		readonly TableAdapterField m_Description = new TableAdapterField(FieldsName.Description, FieldsDescription.Description, 300);

		/// <summary>
		/// Campo do texto da query
		/// </summary>
		readonly TableAdapterField m_Query = new TableAdapterField(FieldsName.Query, FieldsDescription.Query, 4000);

		/// <summary>
		/// Campo do objeto da query
		/// </summary>
		readonly TableAdapterField m_ObjectId = new TableAdapterField(FieldsName.ObjectId, FieldsDescription.ObjectId, DbType.Int32);

		/// <summary>
		/// Campo que indica se a query está ativa
		/// </summary>
		readonly TableAdapterField m_Enabled = new TableAdapterField(FieldsName.Enabled, FieldsDescription.Enabled, DbType.Boolean);

		/// <summary>
		/// Construtor da classe
		/// </summary>
		public QueryValidation()
			: base(Definition.TableName, false)
		{
			// The table is seeded with initial rows, matched through the Id field.
			InicialValue = true;
			InicialFieldName = FieldsName.Id;

		}

		/// <summary>
		/// Construtor da classe
		/// </summary>
		public QueryValidation(QueryValidation pQueryBase)
			: this()
		{
			// this() runs first so the fields and initial-value settings exist before the copied
			// values overwrite them.
			CopyBy(pQueryBase);
		}
		/// <summary>
		/// Identificador da query
		/// </summary>
		public int Id
		{
			get
			{
				return this.m_Id.GetInt32();
			}
			set
			{
				this.m_Id.Value = value;
			}
		}

		/// <summary>
		/// Evento para criação dos dados iniciais
		/// </summary>
		private void QueryBase_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
		{
			//Cria a lista de valores inicias
			InicialValues = new List<TableAdapter>();

			// All adds must run before SetdId so that every seeded validation is in the list when
			// the ids are set.
			AddPartnerValidations();
			AddItemValidations();
			AddDocumentsValidations();
			AddPartnerCnpjValidations();

			//Define os ids como iniciais do Banco
			SetdId(InicialValues);
		}

		/// <summary>
		/// Adiciona validações relacionadas ao Parceiro de Negócio
		/// </summary>
		private void AddPartnerCnpjValidations()
		{
			// A returned row means the CNPJ failed: TaxId0 is trimmed and stripped of '/', '.',
			// '-' (e.g. "12.345.678/0001-90" becomes "12345678000190"). An empty result is skipped
			// rather than flagged, and only rows with an empty Address and AddrType 'S' are
			// checked. The second pair of texts is the same check for the dialect with
			// double-quoted identifiers and IFNULL; keep both in step.
			AddValidation(
				"O CNPJ é inválido. [{companyDb}]..[CRD7].[TaxId0] ",
				@"Select CardCode From [{companyDb}]..[CRD7] 
                    Where CardCode = '{objectEntry}' 
                    And dbo.ReplaceCaracter(RTRIM(LTRIM(IsNull(TaxId0,''))),'/.-','') != '' 
                    And [dbo].[ValidateCnpjNumber](dbo.ReplaceCaracter(RTRIM(LTRIM(IsNull(TaxId0,''))),'/.-','')) = 0 
                    And IsNull(Address ,'') = '' 
                    And AddrType = 'S'",
				"O CNPJ é inválido. {companyDb}.CRD7.TaxId0 ",
				@"Select ""CardCode"" From {companyDb}.CRD7 
                    Where ""CardCode"" = '{objectEntry}' 
                    And Replace(Replace(Replace(RTRIM(LTRIM(IFNULL(""TaxId0"",''))), '/', ''), '.', ''), '-', '') != '' 
                    And ""ValidateCnpjNumber""(Replace(Replace(Replace(RTRIM(LTRIM(IFNULL(""TaxId0"",''))), '/', ''), '.', ''), '-', '')) = 0 
                    And IFNULL(""Address"" ,'') = '' 
                    And ""AddrType"" = 'S'",
				EmpresasSistema.EmpresaDadosFiscalArgentina
				);

			// Same filter as the CNPJ rule, applied to TaxId4 with the CPF validator.
			AddValidation(
				"O CPF é inválido. [{companyDb}]..[CRD7].[TaxId4] ",
				@"Select CardCode From [{companyDb}]..[CRD7] 
                    Where CardCode = '{objectEntry}' 
                    And dbo.ReplaceCaracter(RTRIM(LTRIM(IsNull(TaxId4,''))),'/.-','') != '' 
                    And [dbo].[ValidateCpfNumber](dbo.ReplaceCaracter(RTRIM(LTRIM(IsNull(TaxId4,''))),'/.-','')) = 0 
                    And IsNull(Address ,'') = '' 
                    And AddrType = 'S'",
				"O CPF é inválido. {companyDb}.CRD7.TaxId4 ",
				@"Select ""CardCode"" From {companyDb}.CRD7 
                    Where ""CardCode"" = '{objectEntry}' 
                    And Replace(Replace(Replace(RTRIM(LTRIM(IFNULL(""TaxId4"",''))) , '/', ''), '.', ''), '-', '') != '' 
                    And ""ValidateCpfNumber""(Replace(Replace(Replace(RTRIM(LTRIM(IFNULL(""TaxId4"",''))), '/', ''), '.', ''), '-', '')) = 0 
                    And IFNULL(""Address"" ,'') = '' 
                    And ""AddrType"" = 'S'",
				EmpresasSistema.EmpresaDadosFiscalArgentina
				);
		}
	}
}
