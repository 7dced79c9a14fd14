/*
 * Maps one row of the NotaDeServicoPrestadoDesBh table to typed C# properties. Each column appears
 * three times: as a column name in FieldsName, as a Portuguese label in FieldsDescription, and as
 * a private TableAdapterField built from those two strings plus either a DbType or an integer.
 * Each public property reads through the field's typed getter (GetInt32, GetString, GetDateTime,
 * GetDecimal, GetBool) and writes by assigning the field's Value. Four coded columns also get an
 * enum-typed property that sits on top of the raw property, so the raw and enum views always share
 * one stored value.
 */
using System;
using System.Data;
using System.Text;
using Obberel.DI;
using Obberel.DI.B1;
using GaldeZa.DI.DES_BH.Enuns;
using TaxOne.Tipos;

namespace GaldeZa.DI.DES_BH
{
    /// <summary>
    /// Row adapter whose base is initialised with the table name and false; all column state lives
    /// in the private TableAdapterField members below, so a new column needs a name, a description,
    /// a field and a property.
    /// </summary>
    public class NotaDeServicoPrestadoDesBh : TableAdapter
	{
		#region Constants

		/// <summary>
		/// Holds the table name as a constant. The constructor passes the same text as a literal
		/// rather than reading this member, so renaming the table means changing both places.
		/// </summary>
		public struct Definition
		{
			public static readonly string TableName = "NotaDeServicoPrestadoDesBh" ;
		}
		/// <summary>
		/// Column names, used as the first constructor argument of the matching TableAdapterField.
		/// A name here that no field uses, or a field pointing at the wrong entry, would bind a
		/// property to the wrong column.
		/// </summary>
		public struct FieldsName
		{
			public static readonly string ID = "ID" ;
			public static readonly string EscrituracaoID = "EscrituracaoID" ;
			public static readonly string DocEntry = "DocEntry" ;
			public static readonly string ItemCode = "ItemCode" ;
			public static readonly string DataEmissao = "DataEmissao" ;
			public static readonly string CodAtividadeEconomica = "CodAtividadeEconomica" ;
			public static readonly string CodServicoPrestado = "CodServicoPrestado" ;
			public static readonly string ModeloDocumento = "ModeloDocumento" ;
			public static readonly string SerieDocumento = "SerieDocumento" ;
			public static readonly string SubSerieDocumento = "SubSerieDocumento" ;
			public static readonly string TipoNegocio = "TipoNegocio" ;
			public static readonly string ExigibilidadeISS = "ExigibilidadeISS" ;
			public static readonly string RegimeEspecialTrib = "RegimeEspecialTrib" ;
			public static readonly string TipoRecolhimentoISSQN = "TipoRecolhimentoISSQN" ;
			public static readonly string NumeroDocumento = "NumeroDocumento" ;
			public static readonly string NumeroFinal = "NumeroFinal" ;
			public static readonly string ValorBrutoDocumento = "ValorBrutoDocumento" ;
			public static readonly string ValorServico = "ValorServico" ;
			public static readonly string Aliquota = "Aliquota" ;
			public static readonly string DescricaoEvento = "DescricaoEvento" ;
			public static readonly string DataEvento = "DataEvento" ;
			public static readonly string DataCompetencia = "DataCompetencia" ;
			public static readonly string BaseDeCalculo = "BaseDeCalculo" ;
			public static readonly string ISSDevido = "ISSDevido" ;
			public static readonly string TomadorServIntermed = "TomadorServIntermed" ;
			public static readonly string CardCodeTomador = "CardCodeTomador" ;
			public static readonly string CardCodeTerceiro = "CardCodeTerceiro" ;
			public static readonly string LocalDoServicoPrestado = "LocalDoServicoPrestado" ;
			public static readonly string DataDeEncerramento = "DataDeEncerramento" ;
			public static readonly string SituacaoDoDocumento = "SituacaoDoDocumento" ;
			public static readonly string MotivoCancelamento = "MotivoCancelamento" ;
			public static readonly string MunicipioDoServicoPrestado = "MunicipioDoServicoPrestado" ;
			public static readonly string EstadoDoServicoPrestado = "EstadoDoServicoPrestado" ;
			public static readonly string DescModeloDaNota = "DescModeloDaNota" ;
			public static readonly string ChaveNfse = "ChaveNfse" ;
		}
		/// <summary>
		/// Display labels in Portuguese, one per entry in FieldsName and with identical member
		/// names, passed as the second constructor argument of each field.
		/// </summary>
		public struct FieldsDescription
		{
			public static readonly string ID = "ID" ;
			public static readonly string EscrituracaoID = "ID da Escrituração" ;
			public static readonly string DocEntry = "DocEntry" ;
			public static readonly string ItemCode = "ItemCode" ;
			public static readonly string DataEmissao = "Data de emissão" ;
			public static readonly string CodAtividadeEconomica = "Codigo de Atividade Econômica" ;
			public static readonly string CodServicoPrestado = "Codigo do Servico Prestado" ;
			public static readonly string ModeloDocumento = "Modelo" ;
			public static readonly string SerieDocumento = "Série" ;
			public static readonly string SubSerieDocumento = "Subsérie" ;
			public static readonly string TipoNegocio = "Tipo de Negócio" ;
			public static readonly string ExigibilidadeISS = "Exigibilidade do ISS" ;
			public static readonly string RegimeEspecialTrib = "Regime Especial de Tributação" ;
			public static readonly string TipoRecolhimentoISSQN = "Tipo de recolhimento do ISSQN" ;
			public static readonly string NumeroDocumento = "Número" ;
			public static readonly string NumeroFinal = "Número final" ;
			public static readonly string ValorBrutoDocumento = "Valor Bruto" ;
			public static readonly string ValorServico = "Valor do serviço" ;
			public static readonly string Aliquota = "Alíquota" ;
			public static readonly string DescricaoEvento = "Descrição do Evento" ;
			public static readonly string DataEvento = "Data do evento" ;
			public static readonly string DataCompetencia = "Data de competência" ;
			public static readonly string BaseDeCalculo = "Base de Cálculo" ;
			public static readonly string ISSDevido = "ISS Devido" ;
			public static readonly string TomadorServIntermed = "Tomador de Serviço Intermediário" ;
			public static readonly string CardCodeTomador = "Codigo do Tomador de Serviço" ;
			public static readonly string CardCodeTerceiro = "Codigo do Tomador Intermediario do Serviço" ;
			public static readonly string LocalDoServicoPrestado = "Local Do Serviço Prestado" ;
			public static readonly string DataDeEncerramento = "Data De Encerramento" ;
			public static readonly string SituacaoDoDocumento = "Situação Do Documento" ;
			public static readonly string MotivoCancelamento = "Motivo Cancelamento" ;
			public static readonly string MunicipioDoServicoPrestado = "Municipío Do Serviço Prestado" ;
			public static readonly string EstadoDoServicoPrestado = "UF Do Serviço Prestado" ;
			public static readonly string DescModeloDaNota = "Desc. Do Modelo Da Nota" ;
			public static readonly string ChaveNfse = "Chave da NFSe" ;
		}
		#endregion

	    #region Constructor

		/// <summary>
		/// Takes no arguments. Every field initialiser below runs as part of construction, so a new
		/// instance already has its full set of columns.
		/// </summary>
		public NotaDeServicoPrestadoDesBh() : base("NotaDeServicoPrestadoDesBh", false) {}

		#endregion
		
		#region Fields

		/// <summary>
		/// ID is the only field constructed with the extra arguments 11, 0, true and true; all
		/// other fields use the three-argument forms. Their meaning is defined by
		/// TableAdapterField.
		/// </summary>
		private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, (int) 0, true, true);
		public int ID
		{
			get { return m_ID.GetInt32() ; }
			set { m_ID.Value = value ; }
		}
		
		/// <summary>
		/// Integer column read with GetInt32; the property returns int, not a nullable type.
		/// </summary>
		private TableAdapterField m_EscrituracaoID = new TableAdapterField(FieldsName.EscrituracaoID, FieldsDescription.EscrituracaoID, DbType.Int32);
		public int EscrituracaoID
		{
			get { return m_EscrituracaoID.GetInt32() ; }
			set { m_EscrituracaoID.Value = value ; }
		}
		
		private TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
		public int DocEntry
		{
			get { return m_DocEntry.GetInt32() ; }
			set { m_DocEntry.Value = value ; }
		}
		
		/// <summary>
		/// String columns use the constructor overload that takes an integer in place of a DbType.
		/// The integer differs per column: 40 here, 9 for CodAtividadeEconomica and 5 for
		/// CodServicoPrestado.
		/// </summary>
		private TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, FieldsDescription.ItemCode, 40);
		public string ItemCode
		{
			get { return m_ItemCode.GetString() ; }
			set { m_ItemCode.Value = value ; }
		}
		
		/// <summary>
		/// Date column exposed as a non-nullable DateTime through GetDateTime.
		/// </summary>
		private TableAdapterField m_DataEmissao = new TableAdapterField(FieldsName.DataEmissao, FieldsDescription.DataEmissao, DbType.DateTime);
		public DateTime DataEmissao
		{
			get { return m_DataEmissao.GetDateTime() ; }
			set { m_DataEmissao.Value = value ; }
		}
		
		/// <summary>
		/// Code kept as a string with integer argument 9, so it is stored as text, not parsed as a
		/// number.
		/// </summary>
		private TableAdapterField m_CodAtividadeEconomica = new TableAdapterField(FieldsName.CodAtividadeEconomica, FieldsDescription.CodAtividadeEconomica, 9);
		public string CodAtividadeEconomica
		{
			get { return m_CodAtividadeEconomica.GetString() ; }
			set { m_CodAtividadeEconomica.Value = value ; }
		}
		
		private TableAdapterField m_CodServicoPrestado = new TableAdapterField(FieldsName.CodServicoPrestado, FieldsDescription.CodServicoPrestado, 5);
		public string CodServicoPrestado
		{
			get { return m_CodServicoPrestado.GetString() ; }
			set { m_CodServicoPrestado.Value = value ; }
		}
		
		private TableAdapterField m_ModeloDocumento = new TableAdapterField(FieldsName.ModeloDocumento, FieldsDescription.ModeloDocumento, 10);
		public string ModeloDocumento
		{
			get { return m_ModeloDocumento.GetString() ; }
			set { m_ModeloDocumento.Value = value ; }
		}
		
		private TableAdapterField m_SerieDocumento = new TableAdapterField(FieldsName.SerieDocumento, FieldsDescription.SerieDocumento, 20);
		public string SerieDocumento
		{
			get { return m_SerieDocumento.GetString() ; }
			set { m_SerieDocumento.Value = value ; }
		}
		
		private TableAdapterField m_SubSerieDocumento = new TableAdapterField(FieldsName.SubSerieDocumento, FieldsDescription.SubSerieDocumento, 6);
		public string SubSerieDocumento
		{
			get { return m_SubSerieDocumento.GetString() ; }
			set { m_SubSerieDocumento.Value = value ; }
		}
		
		/// <summary>
		/// First of the three coded columns stored as strings with integer argument 2, each wrapped
		/// by an enum property below.
		/// </summary>
		private TableAdapterField m_TipoNegocio = new TableAdapterField(FieldsName.TipoNegocio, FieldsDescription.TipoNegocio, 2);
		public string TipoNegocio
		{
			// Both the getter and the setter pass the value through TratarCampoNaoPreenchido with
			// "-1". The stored text and the text returned to callers therefore both go through
			// that call.
			get { return this.m_TipoNegocio.GetString().TratarCampoNaoPreenchido("-1"); }
			set { this.m_TipoNegocio.Value = value.TratarCampoNaoPreenchido("-1") ; }
		}
		
		/// <summary>
		/// Campo TipoNegocio tratado do DB como Enum.
		/// </summary>
		public TipoNegocioEnum TipoNegocioEnum
		{
			// Reads the raw string, applies TratarCampoNaoPreenchido("-1") again, converts it with
			// To<int> and casts the result. For example, a stored "2" becomes 2 and then
			// (TipoNegocioEnum)2. A C# cast to an enum does not check membership, so an integer
			// with no named member still comes back as that enum type.
			get { return (TipoNegocioEnum) TipoNegocio.TratarCampoNaoPreenchido("-1").To<int>(); }
			// Writes through the string property, so the enum's text from RetornarEnumComoString
			// also passes through TratarCampoNaoPreenchido before storage.
			set { this.TipoNegocio = value.RetornarEnumComoString(); }
		}
		
		/// <summary>
		/// Same string, width 2, "-1" handling as TipoNegocio; the enum view below follows the same
		/// read and write path.
		/// </summary>
		private TableAdapterField m_ExigibilidadeISS = new TableAdapterField(FieldsName.ExigibilidadeISS, FieldsDescription.ExigibilidadeISS, 2);
		public string ExigibilidadeISS
		{
			get { return this.m_ExigibilidadeISS.GetString().TratarCampoNaoPreenchido("-1"); }
			set { this.m_ExigibilidadeISS.Value = value.TratarCampoNaoPreenchido("-1") ; }
		}
		
		/// <summary>
		/// Campo ExigibilidadeISS tratado do DB como Enum.
		/// </summary>
		public ExigibilidadeIssQnEnum ExigibilidadeIssQnEnum
		{
			// String to To<int> to ExigibilidadeIssQnEnum, with the same unchecked cast as
			// TipoNegocioEnum.
			get { return (ExigibilidadeIssQnEnum) ExigibilidadeISS.TratarCampoNaoPreenchido("-1").To<int>(); }
			set { this.ExigibilidadeISS = value.RetornarEnumComoString(); }
		}
		
		/// <summary>
		/// Third coded string column with the "-1" handling on both get and set.
		/// </summary>
		private TableAdapterField m_RegimeEspecialTrib = new TableAdapterField(FieldsName.RegimeEspecialTrib, FieldsDescription.RegimeEspecialTrib, 2);
		public string RegimeEspecialTrib
		{
			get { return this.m_RegimeEspecialTrib.GetString().TratarCampoNaoPreenchido("-1"); }
			set { this.m_RegimeEspecialTrib.Value = value.TratarCampoNaoPreenchido("-1") ; }
		}
		
		/// <summary>
		/// Campo RegimeEspecialTrib tratado do DB como Enum.
		/// </summary>
		public RegimeEspecialDeTributacaoEnum RegimeEspecialDeTributacaoEnum
		{
			// Parses RegimeEspecialTrib into RegimeEspecialDeTributacaoEnum the same way. The
			// setter goes back through the string property.
			get { return (RegimeEspecialDeTributacaoEnum) RegimeEspecialTrib.TratarCampoNaoPreenchido("-1").To<int>(); }
			set { this.RegimeEspecialTrib = value.RetornarEnumComoString(); }
		}
		
		/// <summary>
		/// Unlike the three coded columns above, this one is stored as Int32. Its enum view needs
		/// no string parsing and applies no "-1" handling.
		/// </summary>
		private TableAdapterField m_TipoRecolhimentoISSQN = new TableAdapterField(FieldsName.TipoRecolhimentoISSQN, FieldsDescription.TipoRecolhimentoISSQN, DbType.Int32);
		public int TipoRecolhimentoISSQN
		{
			get { return m_TipoRecolhimentoISSQN.GetInt32() ; }
			set { m_TipoRecolhimentoISSQN.Value = value ; }
		}
		
		/// <summary>
		/// Campo TipoRecolhimentoISSQN tratado do DB como Enum.
		/// </summary>
		public TipoRecolhimentoServPrestadoEnum TipoRecolhimentoServPrestadoEnum
		{
			// Direct cast from the stored integer. A value of 0 read through GetInt32 becomes
			// (TipoRecolhimentoServPrestadoEnum)0 whether or not that member exists.
			get { return (TipoRecolhimentoServPrestadoEnum) TipoRecolhimentoISSQN; }
			// Converts the enum to int with To<int> and stores it through the integer property.
			set { this.TipoRecolhimentoISSQN = value.To<int>(); }
		}
		
		/// <summary>
		/// Document number kept as a string with integer argument 15, so leading zeros or non-digit
		/// characters stay as written.
		/// </summary>
		private TableAdapterField m_NumeroDocumento = new TableAdapterField(FieldsName.NumeroDocumento, FieldsDescription.NumeroDocumento, 15);
		public string NumeroDocumento
		{
			get { return m_NumeroDocumento.GetString() ; }
			set { m_NumeroDocumento.Value = value ; }
		}
		
		/// <summary>
		/// Upper end of a number range, typed like NumeroDocumento. The class does not compare the
		/// two values.
		/// </summary>
		private TableAdapterField m_NumeroFinal = new TableAdapterField(FieldsName.NumeroFinal, FieldsDescription.NumeroFinal, 15);
		public string NumeroFinal
		{
			get { return m_NumeroFinal.GetString() ; }
			set { m_NumeroFinal.Value = value ; }
		}
		
		/// <summary>
		/// Monetary and rate columns are DbType.Decimal and are read with GetDecimal, so they keep
		/// their decimal precision without passing through floating point.
		/// </summary>
		private TableAdapterField m_ValorBrutoDocumento = new TableAdapterField(FieldsName.ValorBrutoDocumento, FieldsDescription.ValorBrutoDocumento, DbType.Decimal);
		public decimal ValorBrutoDocumento
		{
			get { return m_ValorBrutoDocumento.GetDecimal() ; }
			set { m_ValorBrutoDocumento.Value = value ; }
		}
		
		private TableAdapterField m_ValorServico = new TableAdapterField(FieldsName.ValorServico, FieldsDescription.ValorServico, DbType.Decimal);
		public decimal ValorServico
		{
			get { return m_ValorServico.GetDecimal() ; }
			set { m_ValorServico.Value = value ; }
		}
		
		/// <summary>
		/// Alíquota is stored as given; the class does not check it or relate it to BaseDeCalculo.
		/// </summary>
		private TableAdapterField m_Aliquota = new TableAdapterField(FieldsName.Aliquota, FieldsDescription.Aliquota, DbType.Decimal);
		public decimal Aliquota
		{
			get { return m_Aliquota.GetDecimal() ; }
			set { m_Aliquota.Value = value ; }
		}
		
		private TableAdapterField m_DescricaoEvento = new TableAdapterField(FieldsName.DescricaoEvento, FieldsDescription.DescricaoEvento, 60);
		public string DescricaoEvento
		{
			get { return m_DescricaoEvento.GetString() ; }
			set { m_DescricaoEvento.Value = value ; }
		}
		
		/// <summary>
		/// Event date, a non-nullable DateTime like DataEmissao.
		/// </summary>
		private TableAdapterField m_DataEvento = new TableAdapterField(FieldsName.DataEvento, FieldsDescription.DataEvento, DbType.DateTime);
		public DateTime DataEvento
		{
			get { return m_DataEvento.GetDateTime() ; }
			set { m_DataEvento.Value = value ; }
		}
		
		/// <summary>
		/// Competence date, kept apart from DataEmissao and DataEvento. Nothing here derives one
		/// date from another.
		/// </summary>
		private TableAdapterField m_DataCompetencia = new TableAdapterField(FieldsName.DataCompetencia, FieldsDescription.DataCompetencia, DbType.DateTime);
		public DateTime DataCompetencia
		{
			get { return m_DataCompetencia.GetDateTime() ; }
			set { m_DataCompetencia.Value = value ; }
		}
		
		/// <summary>
		/// Calculation base as a stored decimal; it is not computed from ValorServico or
		/// ValorBrutoDocumento in this class.
		/// </summary>
		private TableAdapterField m_BaseDeCalculo = new TableAdapterField(FieldsName.BaseDeCalculo, FieldsDescription.BaseDeCalculo, DbType.Decimal);
		public decimal BaseDeCalculo
		{
			get { return m_BaseDeCalculo.GetDecimal() ; }
			set { m_BaseDeCalculo.Value = value ; }
		}
		
		/// <summary>
		/// ISS due is stored, not calculated here. Any link to BaseDeCalculo times Aliquota has to
		/// be kept by callers that set these values.
		/// </summary>
		private TableAdapterField m_ISSDevido = new TableAdapterField(FieldsName.ISSDevido, FieldsDescription.ISSDevido, DbType.Decimal);
		public decimal ISSDevido
		{
			get { return m_ISSDevido.GetDecimal() ; }
			set { m_ISSDevido.Value = value ; }
		}
		
		/// <summary>
		/// Flag column typed DbType.Boolean and read with GetBool.
		/// </summary>
		private TableAdapterField m_TomadorServIntermed = new TableAdapterField(FieldsName.TomadorServIntermed, FieldsDescription.TomadorServIntermed, DbType.Boolean);
		public bool TomadorServIntermed
		{
			get { return m_TomadorServIntermed.GetBool() ; }
			set { m_TomadorServIntermed.Value = value ; }
		}
		
		/// <summary>
		/// Business-partner code of the service taker, a string with integer argument 15.
		/// </summary>
		private TableAdapterField m_CardCodeTomador = new TableAdapterField(FieldsName.CardCodeTomador, FieldsDescription.CardCodeTomador, 15);
		public string CardCodeTomador
		{
			get { return m_CardCodeTomador.GetString() ; }
			set { m_CardCodeTomador.Value = value ; }
		}

		/// <summary>
		/// Second partner code, with the same integer argument 15 as CardCodeTomador. No rule ties
		/// it to TomadorServIntermed in this class.
		/// </summary>
		private TableAdapterField m_CardCodeTerceiro = new TableAdapterField(FieldsName.CardCodeTerceiro, FieldsDescription.CardCodeTerceiro, 15);
		public string CardCodeTerceiro
		{
			get { return m_CardCodeTerceiro.GetString() ; }
			set { m_CardCodeTerceiro.Value = value ; }
		}
		
		/// <summary>
		/// Service location kept as free text with integer argument 20.
		/// </summary>
		private TableAdapterField m_LocalDoServicoPrestado = new TableAdapterField(FieldsName.LocalDoServicoPrestado, FieldsDescription.LocalDoServicoPrestado, 20);
		public string LocalDoServicoPrestado
		{
			get { return m_LocalDoServicoPrestado.GetString() ; }
			set { m_LocalDoServicoPrestado.Value = value ; }
		}
		
		/// <summary>
		/// Closing date as a non-nullable DateTime.
		/// </summary>
		private TableAdapterField m_DataDeEncerramento = new TableAdapterField(FieldsName.DataDeEncerramento, FieldsDescription.DataDeEncerramento, DbType.DateTime);
		public DateTime DataDeEncerramento
		{
			get { return m_DataDeEncerramento.GetDateTime() ; }
			set { m_DataDeEncerramento.Value = value ; }
		}
		
		/// <summary>
		/// Document status stored as a plain integer with no enum wrapper, unlike the coded columns
		/// above.
		/// </summary>
		private TableAdapterField m_SituacaoDoDocumento = new TableAdapterField(FieldsName.SituacaoDoDocumento, FieldsDescription.SituacaoDoDocumento, DbType.Int32);
		public int SituacaoDoDocumento
		{
			get { return m_SituacaoDoDocumento.GetInt32() ; }
			set { m_SituacaoDoDocumento.Value = value ; }
		}
		/// <summary>
		/// Cancellation reason, also a plain Int32 code. It is independent of SituacaoDoDocumento
		/// in this class.
		/// </summary>
		private TableAdapterField m_MotivoCancelamento = new TableAdapterField(FieldsName.MotivoCancelamento, FieldsDescription.MotivoCancelamento, DbType.Int32);
		public int MotivoCancelamento
		{
			get { return m_MotivoCancelamento.GetInt32() ; }
			set { m_MotivoCancelamento.Value = value ; }
		}
		/// <summary>
		/// Municipality name as text with integer argument 200, the largest used alongside
		/// DescModeloDaNota.
		/// </summary>
		private TableAdapterField m_MunicipioDoServicoPrestado = new TableAdapterField(FieldsName.MunicipioDoServicoPrestado, FieldsDescription.MunicipioDoServicoPrestado, 200);
		public string MunicipioDoServicoPrestado
		{
			get { return m_MunicipioDoServicoPrestado.GetString() ; }
			set { m_MunicipioDoServicoPrestado.Value = value ; }
		}
		
		/// <summary>
		/// State column with integer argument 2, matching the "UF" label in FieldsDescription.
		/// </summary>
		private TableAdapterField m_EstadoDoServicoPrestado = new TableAdapterField(FieldsName.EstadoDoServicoPrestado, FieldsDescription.EstadoDoServicoPrestado, 2);
		public string EstadoDoServicoPrestado
		{
			get { return m_EstadoDoServicoPrestado.GetString() ; }
			set { m_EstadoDoServicoPrestado.Value = value ; }
		}
		
		/// <summary>
		/// Text description of the document model, separate from the ModeloDocumento code stored
		/// above.
		/// </summary>
		private TableAdapterField m_DescModeloDaNota = new TableAdapterField(FieldsName.DescModeloDaNota, FieldsDescription.DescModeloDaNota, 200);
		public string DescModeloDaNota
		{
			get { return m_DescModeloDaNota.GetString() ; }
			set { m_DescModeloDaNota.Value = value ; }
		}
		
		/// <summary>
		/// NFS-e key kept as a string with integer argument 60; it is the last column mapped by
		/// this adapter.
		/// </summary>
		private TableAdapterField m_ChaveNfse = new TableAdapterField(FieldsName.ChaveNfse, FieldsDescription.ChaveNfse, 60);
		public string ChaveNfse
		{
			get { return m_ChaveNfse.GetString() ; }
			set { m_ChaveNfse.Value = value ; }
		}
		#endregion

	}
}
