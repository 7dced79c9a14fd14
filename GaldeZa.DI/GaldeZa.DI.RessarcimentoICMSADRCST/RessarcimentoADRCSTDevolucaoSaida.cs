/*
 * Maps one row of the RessarcimentoADRCSTDevolucaoSaida table onto typed C# properties by
 * subclassing TableAdapter. Each property reads through a private TableAdapterField with the
 * matching typed accessor (GetInt32, GetDecimal, GetString, GetDateTime or GetBool) and writes by
 * assigning that field's Value. The class holds no state of its own beyond those field objects.
 * Every field is built from a column name in FieldsName, a display text (normally from
 * FieldsDescription) and either a DbType, with optional precision and scale, or a plain length for
 * text columns.
 */
using System;
using Obberel.DI;
using Obberel.DI.Business;
using System.Data;
using System.Windows.Forms;

namespace GaldeZa.DI.RessarcimentoICMSADRCST
{
	/// <summary>
	/// Instances are value holders only: no method here loads, saves or validates, so reading and
	/// persisting the row rely on the TableAdapter base and on the code that uses this class.
	/// </summary>
	public class RessarcimentoADRCSTDevolucaoSaida : TableAdapter
	{
		/// <summary>
		/// The string passed to the base is the table name and equals the class name. The body is
		/// empty, so all column setup comes from the field initializers further down, which C# runs
		/// before the base constructor executes.
		/// </summary>
		public RessarcimentoADRCSTDevolucaoSaida() : base("RessarcimentoADRCSTDevolucaoSaida",  false)
		{
		}

		/// <summary>
		/// Backed by _Id, the only field created with the explicit 11 and 0 and the two trailing
		/// true arguments; no other column in this class gets those extra arguments.
		/// </summary>
		public int Id
		{
			get { return _Id.GetInt32(); }
			set { _Id.Value = value; }
		}
		
		/// <summary>
		/// This and the other integer identifiers below are plain DbType.Int32 fields created
		/// without size arguments.
		/// </summary>
		public int RessarcimentoADRCSTId
		{
			get { return _RessarcimentoADRCSTId.GetInt32(); }
			set { _RessarcimentoADRCSTId.Value = value; }
		}
		
		public int EntidadeId
		{
			get { return _EntidadeId.GetInt32(); }
			set { _EntidadeId.Value = value; }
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
		
		/// <summary>
		/// The field is declared as DbType.DateTime rather than DbType.Date, so the type given for
		/// the column includes a time of day as well as the date.
		/// </summary>
		public DateTime DataMov
		{
			get { return _DataMov.GetDateTime(); }
			set { _DataMov.Value = value; }
		}
		
		/// <summary>
		/// A text column limited to 10 characters, the same limit as Serie. The setter hands the
		/// value straight to the field, with no trimming or length check in this class.
		/// </summary>
		public string Modelo
		{
			get { return _Modelo.GetString(); }
			set { _Modelo.Value = value; }
		}
		
		/// <summary>
		/// Serie is text of up to 10 characters while SerieNotaSaida further down is an Int32, so a
		/// value moved between the two needs a conversion.
		/// </summary>
		public string Serie
		{
			get { return _Serie.GetString(); }
			set { _Serie.Value = value; }
		}
		
		/// <summary>
		/// Serial is an Int32 and ChaveAcesso is text, so the two are stored in different column
		/// types.
		/// </summary>
		public int Serial
		{
			get { return _Serial.GetInt32(); }
			set { _Serial.Value = value; }
		}
		
		/// <summary>
		/// Limited to 44 characters, the same length as ChaveReferenciada, so a key copied from one
		/// column into the other fits without truncation.
		/// </summary>
		public string ChaveAcesso
		{
			get { return _ChaveAcesso.GetString(); }
			set { _ChaveAcesso.Value = value; }
		}
		
		public string CardCode
		{
			get { return _CardCode.GetString(); }
			set { _CardCode.Value = value; }
		}
		
		public string CardName
		{
			get { return _CardName.GetString(); }
			set { _CardName.Value = value; }
		}
		
		/// <summary>
		/// CNPJ and CPF share a 20-character limit, while IE below allows 200.
		/// </summary>
		public string CNPJ
		{
			get { return _CNPJ.GetString(); }
			set { _CNPJ.Value = value; }
		}
		
		public string CPF
		{
			get { return _CPF.GetString(); }
			set { _CPF.Value = value; }
		}
		
		public string IE
		{
			get { return _IE.GetString(); }
			set { _IE.Value = value; }
		}
		
		/// <summary>
		/// Only 2 characters are declared for this column; that number in the field initializer is
		/// the only place the limit appears in this class.
		/// </summary>
		public string UF
		{
			get { return _UF.GetString(); }
			set { _UF.Value = value; }
		}
		
		public string Municipio
		{
			get { return _Municipio.GetString(); }
			set { _Municipio.Value = value; }
		}
		
		public string CodIBGE
		{
			get { return _CodIBGE.GetString(); }
			set { _CodIBGE.Value = value; }
		}
		
		/// <summary>
		/// LineNum pairs with DocEntry to identify one document line; LineNumReferenciado further
		/// down is a separate Int32 column.
		/// </summary>
		public int LineNum
		{
			get { return _LineNum.GetInt32(); }
			set { _LineNum.Value = value; }
		}
		
		public string Item
		{
			get { return _Item.GetString(); }
			set { _Item.Value = value; }
		}
		
		public string Descricao
		{
			get { return _Descricao.GetString(); }
			set { _Descricao.Value = value; }
		}
		
		public string Unidade
		{
			get { return _Unidade.GetString(); }
			set { _Unidade.Value = value; }
		}
		
		/// <summary>
		/// Declared with precision 19 and scale 6. This leaves 13 digits before the decimal point,
		/// so the largest value that fits is just under 10^13, and for example 2.1234567 has one
		/// digit more than the scale allows.
		/// </summary>
		public decimal Quantidade
		{
			get { return _Quantidade.GetDecimal(); }
			set { _Quantidade.Value = value; }
		}
		
		/// <summary>
		/// ItensPorUnidade and SaldoQuantidade use the same 19,6 declaration as Quantidade, so
		/// quantities from all three can be combined without losing declared precision.
		/// </summary>
		public decimal ItensPorUnidade
		{
			get { return _ItensPorUnidade.GetDecimal(); }
			set { _ItensPorUnidade.Value = value; }
		}
		
		public decimal SaldoQuantidade
		{
			get { return _SaldoQuantidade.GetDecimal(); }
			set { _SaldoQuantidade.Value = value; }
		}
		
		/// <summary>
		/// The unit value keeps six decimals (19,6) while the totals that follow keep two (19,2).
		/// </summary>
		public decimal ValorUnitario
		{
			get { return _ValorUnitario.GetDecimal(); }
			set { _ValorUnitario.Value = value; }
		}
		
		/// <summary>
		/// ValorMercadorias and ValorContabil are two-decimal amounts; for example 10.005 has one
		/// digit more than the declared scale.
		/// </summary>
		public decimal ValorMercadorias
		{
			get { return _ValorMercadorias.GetDecimal(); }
			set { _ValorMercadorias.Value = value; }
		}
		
		public decimal ValorContabil
		{
			get { return _ValorContabil.GetDecimal(); }
			set { _ValorContabil.Value = value; }
		}
		
		public string CFOP
		{
			get { return _CFOP.GetString(); }
			set { _CFOP.Value = value; }
		}
		
		public string CstIcms
		{
			get { return _CstIcms.GetString(); }
			set { _CstIcms.Value = value; }
		}
		
		/// <summary>
		/// MVASt is declared with scale 2, unlike the Aliq rate columns, which use scale 6.
		/// </summary>
		public decimal MVASt
		{
			get { return _MVASt.GetDecimal(); }
			set { _MVASt.Value = value; }
		}
		
		/// <summary>
		/// For ICMS, ICMS-ST and FCP the same pattern repeats: the Base and Valor columns are
		/// declared 19,2 and the Aliq column between them is declared 19,6.
		/// </summary>
		public decimal BaseIcms
		{
			get { return _BaseIcms.GetDecimal(); }
			set { _BaseIcms.Value = value; }
		}
		
		/// <summary>
		/// A rate declared with six decimals, so a value such as 0.123456 fits exactly.
		/// </summary>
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
		
		public decimal BaseFcpIcms
		{
			get { return _BaseFcpIcms.GetDecimal(); }
			set { _BaseFcpIcms.Value = value; }
		}
		
		public decimal AliqFcpIcms
		{
			get { return _AliqFcpIcms.GetDecimal(); }
			set { _AliqFcpIcms.Value = value; }
		}
		
		public decimal ValorFcpIcms
		{
			get { return _ValorFcpIcms.GetDecimal(); }
			set { _ValorFcpIcms.Value = value; }
		}
		
		/// <summary>
		/// ValorSuportado is a two-decimal amount like the other Valor columns.
		/// </summary>
		public decimal ValorSuportado
		{
			get { return _ValorSuportado.GetDecimal(); }
			set { _ValorSuportado.Value = value; }
		}
		
		/// <summary>
		/// SimplesNacional and IndicadorConsumidor are stored as Int32 rather than Boolean, so they
		/// can hold values other than 0 and 1; NaoConsiderarArquivo is the only Boolean column.
		/// </summary>
		public int SimplesNacional
		{
			get { return _SimplesNacional.GetInt32(); }
			set { _SimplesNacional.Value = value; }
		}
		
		public int IndicadorConsumidor
		{
			get { return _IndicadorConsumidor.GetInt32(); }
			set { _IndicadorConsumidor.Value = value; }
		}
		
		/// <summary>
		/// Unlike the other quantity columns, _QuantidadeAtribuida is created with DbType.Decimal
		/// but no precision or scale arguments.
		/// </summary>
		public decimal QuantidadeAtribuida
		{
			get { return _QuantidadeAtribuida.GetDecimal(); }
			set { _QuantidadeAtribuida.Value = value; }
		}
	
		/// <summary>
		/// DocEntryNotaSaida and SerieNotaSaida are both Int32 columns, separate from the DocEntry
		/// and Serie columns of this row.
		/// </summary>
		public int DocEntryNotaSaida
		{
			get { return _DocEntryNotaSaida.GetInt32(); }
			set { _DocEntryNotaSaida.Value = value; }
		}
	
		public int SerieNotaSaida
		{
			get { return _SerieNotaSaida.GetInt32(); }
			set { _SerieNotaSaida.Value = value; }
		}
	
		/// <summary>
		/// Declared with the same 44-character limit as ChaveAcesso.
		/// </summary>
		public string ChaveReferenciada
		{
			get { return _ChaveReferenciada.GetString(); }
			set { _ChaveReferenciada.Value = value; }
		}
	
		public int LineNumReferenciado
		{
			get { return _LineNumReferenciado.GetInt32(); }
			set { _LineNumReferenciado.Value = value; }
		}
		/// <summary>
		/// Read with GetBool from a DbType.Boolean field.
		/// </summary>
		public bool NaoConsiderarArquivo
		{
			get { return _NaoConsiderarArquivo.GetBool(); }
			set { _NaoConsiderarArquivo.Value = value; }
		}
		/// <summary>
		/// These initializers define the column set. Each one reads FieldsName and
		/// FieldsDescription for its name and text, so renaming a string in those structs changes
		/// the column that the field is created with.
		/// </summary>
		private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id ,DbType.Int32, 11, 0, true, true);
				private TableAdapterField _RessarcimentoADRCSTId = new TableAdapterField(FieldsName.RessarcimentoADRCSTId, FieldsDescription.RessarcimentoADRCSTId ,DbType.Int32);
				private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId ,DbType.Int32);
				private TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType ,DbType.Int32);
				private TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry ,DbType.Int32);
				private TableAdapterField _DataMov = new TableAdapterField(FieldsName.DataMov, FieldsDescription.DataMov ,DbType.DateTime);
				/// <summary>
				/// This overload takes an integer length instead of a DbType and is used for every
				/// text column; the number is the declared maximum length.
				/// </summary>
				private TableAdapterField _Modelo = new TableAdapterField(FieldsName.Modelo, FieldsDescription.Modelo ,10);
				private TableAdapterField _Serie = new TableAdapterField(FieldsName.Serie, FieldsDescription.Serie ,10);
				private TableAdapterField _Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial ,DbType.Int32);
				private TableAdapterField _ChaveAcesso = new TableAdapterField(FieldsName.ChaveAcesso, FieldsDescription.ChaveAcesso ,44);
				private TableAdapterField _CardCode = new TableAdapterField(FieldsName.CardCode, FieldsDescription.CardCode ,30);
				private TableAdapterField _CardName = new TableAdapterField(FieldsName.CardName, FieldsDescription.CardName ,200);
				private TableAdapterField _CNPJ = new TableAdapterField(FieldsName.CNPJ, FieldsDescription.CNPJ ,20);
				private TableAdapterField _CPF = new TableAdapterField(FieldsName.CPF, FieldsDescription.CPF ,20);
				private TableAdapterField _IE = new TableAdapterField(FieldsName.IE, FieldsDescription.IE ,200);
				private TableAdapterField _UF = new TableAdapterField(FieldsName.UF, FieldsDescription.UF ,2);
				private TableAdapterField _Municipio = new TableAdapterField(FieldsName.Municipio, FieldsDescription.Municipio ,60);
				private TableAdapterField _CodIBGE = new TableAdapterField(FieldsName.CodIBGE, FieldsDescription.CodIBGE ,50);
				private TableAdapterField _LineNum = new TableAdapterField(FieldsName.LineNum, FieldsDescription.LineNum ,DbType.Int32);
				private TableAdapterField _Item = new TableAdapterField(FieldsName.Item, FieldsDescription.Item ,40);
				private TableAdapterField _Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao ,200);
				private TableAdapterField _Unidade = new TableAdapterField(FieldsName.Unidade, FieldsDescription.Unidade ,200);
				/// <summary>
				/// The two trailing numbers are precision and scale, so 19, 6 declares 19 digits in
				/// total with 6 after the decimal point.
				/// </summary>
				private TableAdapterField _Quantidade = new TableAdapterField(FieldsName.Quantidade, FieldsDescription.Quantidade ,DbType.Decimal, 19, 6);
				private TableAdapterField _ItensPorUnidade = new TableAdapterField(FieldsName.ItensPorUnidade, FieldsDescription.ItensPorUnidade ,DbType.Decimal, 19, 6);
				private TableAdapterField _SaldoQuantidade = new TableAdapterField(FieldsName.SaldoQuantidade, FieldsDescription.SaldoQuantidade ,DbType.Decimal, 19, 6);
				private TableAdapterField _ValorUnitario = new TableAdapterField(FieldsName.ValorUnitario, FieldsDescription.ValorUnitario ,DbType.Decimal, 19, 6);
				private TableAdapterField _ValorMercadorias = new TableAdapterField(FieldsName.ValorMercadorias, FieldsDescription.ValorMercadorias ,DbType.Decimal, 19, 2);
				private TableAdapterField _ValorContabil = new TableAdapterField(FieldsName.ValorContabil, FieldsDescription.ValorContabil ,DbType.Decimal, 19, 2);
				private TableAdapterField _CFOP = new TableAdapterField(FieldsName.CFOP, FieldsDescription.CFOP ,10);
				private TableAdapterField _CstIcms = new TableAdapterField(FieldsName.CstIcms, FieldsDescription.CstIcms ,10);
				private TableAdapterField _MVASt = new TableAdapterField(FieldsName.MVASt, FieldsDescription.MVASt ,DbType.Decimal, 19, 2);
				private TableAdapterField _BaseIcms = new TableAdapterField(FieldsName.BaseIcms, FieldsDescription.BaseIcms ,DbType.Decimal, 19, 2);
				private TableAdapterField _AliqIcms = new TableAdapterField(FieldsName.AliqIcms, FieldsDescription.AliqIcms ,DbType.Decimal, 19, 6);
				private TableAdapterField _ValorIcms = new TableAdapterField(FieldsName.ValorIcms, FieldsDescription.ValorIcms ,DbType.Decimal, 19, 2);
				private TableAdapterField _BaseIcmsSt = new TableAdapterField(FieldsName.BaseIcmsSt, FieldsDescription.BaseIcmsSt ,DbType.Decimal, 19, 2);
				private TableAdapterField _AliqIcmsSt = new TableAdapterField(FieldsName.AliqIcmsSt, FieldsDescription.AliqIcmsSt ,DbType.Decimal, 19, 6);
				private TableAdapterField _ValorIcmsSt = new TableAdapterField(FieldsName.ValorIcmsSt, FieldsDescription.ValorIcmsSt ,DbType.Decimal, 19, 2);
				private TableAdapterField _BaseFcpIcms = new TableAdapterField(FieldsName.BaseFcpIcms, FieldsDescription.BaseFcpIcms ,DbType.Decimal, 19, 2);
				private TableAdapterField _AliqFcpIcms = new TableAdapterField(FieldsName.AliqFcpIcms, FieldsDescription.AliqFcpIcms ,DbType.Decimal, 19, 6);
				private TableAdapterField _ValorFcpIcms = new TableAdapterField(FieldsName.ValorFcpIcms, FieldsDescription.ValorFcpIcms ,DbType.Decimal, 19, 2);
				private TableAdapterField _ValorSuportado = new TableAdapterField(FieldsName.ValorSuportado, FieldsDescription.ValorSuportado ,DbType.Decimal, 19, 2);
				private TableAdapterField _SimplesNacional = new TableAdapterField(FieldsName.SimplesNacional, FieldsDescription.SimplesNacional ,DbType.Int32);
				private TableAdapterField _IndicadorConsumidor = new TableAdapterField(FieldsName.IndicadorConsumidor, FieldsDescription.IndicadorConsumidor ,DbType.Int32);
				/// <summary>
				/// The only decimal field created without precision and scale arguments.
				/// </summary>
				private TableAdapterField _QuantidadeAtribuida = new TableAdapterField(FieldsName.QuantidadeAtribuida, FieldsDescription.QuantidadeAtribuida ,DbType.Decimal);
				private TableAdapterField _DocEntryNotaSaida = new TableAdapterField(FieldsName.DocEntryNotaSaida, FieldsDescription.DocEntryNotaSaida ,DbType.Int32);
				private TableAdapterField _SerieNotaSaida = new TableAdapterField(FieldsName.SerieNotaSaida, FieldsDescription.SerieNotaSaida ,DbType.Int32);
				private TableAdapterField _ChaveReferenciada = new TableAdapterField(FieldsName.ChaveReferenciada, FieldsDescription.ChaveReferenciada ,44);
				private TableAdapterField _LineNumReferenciado = new TableAdapterField(FieldsName.LineNumReferenciado, FieldsDescription.LineNumReferenciado ,DbType.Int32);
				private TableAdapterField _NaoConsiderarArquivo = new TableAdapterField(FieldsName.NaoConsiderarArquivo, FieldsDescription.NaoConsiderarArquivo ,DbType.Boolean);
		/// <summary>
		/// Holds the column names as static readonly strings shared by the field initializers and
		/// by any code that looks columns up by name. IndicadorEmitente is listed here too,
		/// although its field and property come after FieldsDescription.
		/// </summary>
		public struct FieldsName
		{
			public readonly static string Id = "Id";
			public readonly static string RessarcimentoADRCSTId = "RessarcimentoADRCSTId";
			public readonly static string EntidadeId = "EntidadeId";
			public readonly static string ObjType = "ObjType";
			public readonly static string DocEntry = "DocEntry";
			public readonly static string DataMov = "DataMov";
			public readonly static string Modelo = "Modelo";
			public readonly static string Serie = "Serie";
			public readonly static string Serial = "Serial";
			public readonly static string ChaveAcesso = "ChaveAcesso";
			public readonly static string CardCode = "CardCode";
			public readonly static string CardName = "CardName";
			public readonly static string CNPJ = "CNPJ";
			public readonly static string CPF = "CPF";
			public readonly static string IE = "IE";
			public readonly static string UF = "UF";
			public readonly static string Municipio = "Municipio";
			public readonly static string CodIBGE = "CodIBGE";
			public readonly static string LineNum = "LineNum";
			public readonly static string Item = "Item";
			public readonly static string Descricao = "Descricao";
			public readonly static string Unidade = "Unidade";
			public readonly static string Quantidade = "Quantidade";
			public readonly static string ItensPorUnidade = "ItensPorUnidade";
			public readonly static string SaldoQuantidade = "SaldoQuantidade";
			public readonly static string ValorUnitario = "ValorUnitario";
			public readonly static string ValorMercadorias = "ValorMercadorias";
			public readonly static string ValorContabil = "ValorContabil";
			public readonly static string CFOP = "CFOP";
			public readonly static string CstIcms = "CstIcms";
			public readonly static string MVASt = "MVASt";
			public readonly static string BaseIcms = "BaseIcms";
			public readonly static string AliqIcms = "AliqIcms";
			public readonly static string ValorIcms = "ValorIcms";
			public readonly static string BaseIcmsSt = "BaseIcmsSt";
			public readonly static string AliqIcmsSt = "AliqIcmsSt";
			public readonly static string ValorIcmsSt = "ValorIcmsSt";
			public readonly static string BaseFcpIcms = "BaseFcpIcms";
			public readonly static string AliqFcpIcms = "AliqFcpIcms";
			public readonly static string ValorFcpIcms = "ValorFcpIcms";
			public readonly static string ValorSuportado = "ValorSuportado";
			public readonly static string SimplesNacional = "SimplesNacional";
			public readonly static string IndicadorConsumidor = "IndicadorConsumidor";
			public readonly static string QuantidadeAtribuida = "QuantidadeAtribuida";
			public readonly static string DocEntryNotaSaida = "DocEntryNotaSaida";
			public readonly static string SerieNotaSaida = "SerieNotaSaida";
			public readonly static string ChaveReferenciada = "ChaveReferenciada";
			public readonly static string LineNumReferenciado = "LineNumReferenciado";
			public readonly static string NaoConsiderarArquivo = "NaoConsiderarArquivo";
			/// <summary>
			/// This name is used by m_IndicadorEmitente below, not by the field block above.
			/// </summary>
			public readonly static string IndicadorEmitente = "IndicadorEmitente";
		}
		/// <summary>
		/// Display texts for the columns; some repeat the column name and others use a longer text.
		/// The values are looked up by name, so each member must keep the same name as the matching
		/// member of FieldsName.
		/// </summary>
		public struct FieldsDescription
		{
			/// <summary>
			/// Id is shown as "Nº" even though its column name is "Id".
			/// </summary>
			public readonly static string Id = "Nº";
			public readonly static string RessarcimentoADRCSTId = "RessarcimentoADRCSTId";
			public readonly static string EntidadeId = "Nº Entidade";
			public readonly static string ObjType = "Tipo Documento";
			public readonly static string DocEntry = "Documento";
			public readonly static string DataMov = "Data";
			public readonly static string Modelo = "Modelo";
			public readonly static string Serie = "Série";
			public readonly static string Serial = "Número NF";
			public readonly static string ChaveAcesso = "Chave Acesso";
			public readonly static string CardCode = "Código Parceiro";
			public readonly static string CardName = "Nome Parceiro";
			public readonly static string CNPJ = "CNPJ";
			public readonly static string CPF = "CPF";
			public readonly static string IE = "IE";
			public readonly static string UF = "UF";
			public readonly static string Municipio = "Municipio";
			public readonly static string CodIBGE = "Cod. IBGE";
			public readonly static string LineNum = "Número Linha";
			public readonly static string Item = "Código Item";
			public readonly static string Descricao = "Descrição";
			public readonly static string Unidade = "Unidade";
			public readonly static string Quantidade = "Quantidade";
			public readonly static string ItensPorUnidade = "Itens Por Unidade";
			public readonly static string SaldoQuantidade = "Saldo Quantidade";
			public readonly static string ValorUnitario = "Valor Unitário";
			public readonly static string ValorMercadorias = "Valor Mercadorias";
			public readonly static string ValorContabil = "Valor Contabil";
			public readonly static string CFOP = "CFOP";
			public readonly static string CstIcms = "Cst Icms";
			public readonly static string MVASt = "MVASt";
			public readonly static string BaseIcms = "Base Icms";
			public readonly static string AliqIcms = "Aliq Icms";
			public readonly static string ValorIcms = "Valor Icms";
			public readonly static string BaseIcmsSt = "Base Icms-St";
			public readonly static string AliqIcmsSt = "Aliq Icms-St";
			public readonly static string ValorIcmsSt = "Valor Icms-St";
			public readonly static string BaseFcpIcms = "Base Fcp Icms";
			public readonly static string AliqFcpIcms = "Aliq. Fcp Icms";
			public readonly static string ValorFcpIcms = "Valor Fcp Icms";
			public readonly static string ValorSuportado = "Valor Suportado";
			public readonly static string SimplesNacional = "Simples Nacional";
			public readonly static string IndicadorConsumidor = "Indicador Consumidor";
			public readonly static string QuantidadeAtribuida = "Quantidade Atribuida";
			public readonly static string DocEntryNotaSaida = "Doc Entry Nota Saida";
			public readonly static string SerieNotaSaida = "Série Nota Saida";
			public readonly static string ChaveReferenciada = "Chave Referenciada";
			public readonly static string LineNumReferenciado = "Nº Linha Referenciado";
			public readonly static string NaoConsiderarArquivo = "Não Considerar No Arquivo";
			/// <summary>
			/// This text is defined but not used, because m_IndicadorEmitente passes null as its
			/// description.
			/// </summary>
			public readonly static string IndicadorEmitente = "Indicador Emitente";
		}
				/// <summary>
				/// Unlike the other fields, this one passes null instead of
				/// FieldsDescription.IndicadorEmitente as its description. The (string) cast gives
				/// the null a type so the length overload, used here with a 1-character limit, is
				/// chosen.
				/// </summary>
				private TableAdapterField m_IndicadorEmitente = new TableAdapterField(FieldsName.IndicadorEmitente, (string)null ,1);
				/// <summary>
				/// Follows the same get and set pattern as the other text properties, but reads and
				/// writes m_IndicadorEmitente, which is declared directly above it rather than in
				/// the field block.
				/// </summary>
				public string IndicadorEmitente
		{
			get { return m_IndicadorEmitente.GetString(); }
			set { m_IndicadorEmitente.Value = value; }
		}

	}
}
