/*
 * Defines one database row shape as 48 TableAdapterField objects held by a TableAdapter subclass,
 * each exposed through a typed property. The constructor passes the table name to the base class.
 * Each field takes its column name from the nested FieldsName struct and its label from
 * FieldsDescription, plus either a DbType or a single size integer. Writes go from a property
 * setter into the field's Value unchanged. Reads come back through the field's GetInt32,
 * GetString, GetDecimal, GetDateTime or GetBool. Per-row state lives only in the field objects;
 * the two nested structs hold shared static strings.
 */
namespace GaldeZa.DI.RessarcimentoICMSADRCST
{
	using System;
	using System.Data;
	using System.Text;
	using Obberel.DI;
	using Obberel.DI.B1.Services;

	public class RessarcimentoADRCSTDevolucaoEntrada : TableAdapter
	{
		/// <summary>
		/// Each instance gets its own new field objects from these initializers, so two adapters
		/// never share stored values. Each field is keyed by its FieldsName entry and labelled by
		/// its FieldsDescription entry; the full namespace path is written out, though the short
		/// struct names would resolve inside this class. Id is the only field built with the
		/// seven-argument form (DbType.Int32, 11, 0, true, true). TableAdapterField decides what
		/// those trailing numbers and flags mean, so check that type before changing them.
		/// </summary>
		private TableAdapterField _Id = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.Id, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
		/// <summary>
		/// Every other Int32 column, such as this one, EntidadeId, DocEntry and LineNum, passes
		/// only the DbType and no extra integers.
		/// </summary>
		private TableAdapterField _RessarcimentoADRCSTId = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.RessarcimentoADRCSTId, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.RessarcimentoADRCSTId, DbType.Int32);
		private TableAdapterField _EntidadeId = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.EntidadeId, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.EntidadeId, DbType.Int32);
		private TableAdapterField _ObjType = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.ObjType, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.ObjType, DbType.Int32);
		private TableAdapterField _DocEntry = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.DocEntry, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.DocEntry, DbType.Int32);
		/// <summary>
		/// DataMov is the only DateTime column; its property reads it back through GetDateTime.
		/// </summary>
		private TableAdapterField _DataMov = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.DataMov, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.DataMov, DbType.DateTime);
		/// <summary>
		/// Text columns pass no DbType, only one integer after the label. Modelo and Serie both
		/// take 10 here, and the properties for these columns read through GetString.
		/// </summary>
		private TableAdapterField _Modelo = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.Modelo, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.Modelo, 10);
		private TableAdapterField _Serie = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.Serie, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.Serie, 10);
		private TableAdapterField _Serial = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.Serial, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.Serial, DbType.Int32);
		/// <summary>
		/// ChaveAcesso and ChaveReferenciada further down are both given 44, so a value copied from
		/// one to the other meets the same declared size.
		/// </summary>
		private TableAdapterField _ChaveAcesso = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.ChaveAcesso, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.ChaveAcesso, 44);
		private TableAdapterField _CardCode = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.CardCode, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.CardCode, 30);
		/// <summary>
		/// The text integers range from 2 for UF up to 200, used by CardName, IE, Descricao and
		/// Unidade.
		/// </summary>
		private TableAdapterField _CardName = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.CardName, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.CardName, 200);
		private TableAdapterField _CNPJ = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.CNPJ, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.CNPJ, 20);
		private TableAdapterField _CPF = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.CPF, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.CPF, 20);
		private TableAdapterField _IE = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.IE, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.IE, 200);
		private TableAdapterField _UF = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.UF, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.UF, 2);
		private TableAdapterField _Municipio = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.Municipio, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.Municipio, 60);
		/// <summary>
		/// CodIBGE is declared as text with 50 rather than as an Int32, so its property hands back
		/// exactly the string the caller stored, with no numeric conversion.
		/// </summary>
		private TableAdapterField _CodIBGE = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.CodIBGE, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.CodIBGE, 50);
		private TableAdapterField _LineNum = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.LineNum, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.LineNum, DbType.Int32);
		private TableAdapterField _Item = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.Item, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.Item, 40);
		private TableAdapterField _Descricao = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.Descricao, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.Descricao, 200);
		private TableAdapterField _Unidade = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.Unidade, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.Unidade, 200);
		/// <summary>
		/// Decimal columns pass DbType.Decimal and two integers, always 19 first. The second
		/// integer is 6 for Quantidade, ItensPorUnidade, SaldoQuantidade, ValorUnitario and the
		/// three Aliq columns.
		/// </summary>
		private TableAdapterField _Quantidade = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.Quantidade, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.Quantidade, DbType.Decimal, 19, 6);
		private TableAdapterField _ItensPorUnidade = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.ItensPorUnidade, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.ItensPorUnidade, DbType.Decimal, 19, 6);
		private TableAdapterField _SaldoQuantidade = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.SaldoQuantidade, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.SaldoQuantidade, DbType.Decimal, 19, 6);
		private TableAdapterField _ValorUnitario = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.ValorUnitario, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.ValorUnitario, DbType.Decimal, 19, 6);
		/// <summary>
		/// The second integer is 2 for every Base and Valor column except ValorUnitario, and for
		/// MVASt. This class never rounds a decimal to either form. A setter stores, say, 10.555m
		/// as given, and any rounding to the declared form happens outside this file.
		/// </summary>
		private TableAdapterField _ValorMercadorias = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.ValorMercadorias, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.ValorMercadorias, DbType.Decimal, 19, 2);
		private TableAdapterField _ValorContabil = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.ValorContabil, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.ValorContabil, DbType.Decimal, 19, 2);
		/// <summary>
		/// CFOP and CstIcms are text columns of 10, not numbers, so codes travel as strings and
		/// nothing here parses or validates them.
		/// </summary>
		private TableAdapterField _CFOP = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.CFOP, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.CFOP, 10);
		private TableAdapterField _CstIcms = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.CstIcms, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.CstIcms, 10);
		private TableAdapterField _MVASt = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.MVASt, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.MVASt, DbType.Decimal, 19, 2);
		private TableAdapterField _BaseIcms = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.BaseIcms, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.BaseIcms, DbType.Decimal, 19, 2);
		private TableAdapterField _AliqIcms = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.AliqIcms, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.AliqIcms, DbType.Decimal, 19, 6);
		private TableAdapterField _ValorIcms = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.ValorIcms, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.ValorIcms, DbType.Decimal, 19, 2);
		private TableAdapterField _BaseIcmsSt = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.BaseIcmsSt, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.BaseIcmsSt, DbType.Decimal, 19, 2);
		private TableAdapterField _AliqIcmsSt = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.AliqIcmsSt, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.AliqIcmsSt, DbType.Decimal, 19, 6);
		private TableAdapterField _ValorIcmsSt = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.ValorIcmsSt, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.ValorIcmsSt, DbType.Decimal, 19, 2);
		private TableAdapterField _BaseFcpIcms = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.BaseFcpIcms, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.BaseFcpIcms, DbType.Decimal, 19, 2);
		private TableAdapterField _AliqFcpIcms = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.AliqFcpIcms, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.AliqFcpIcms, DbType.Decimal, 19, 6);
		private TableAdapterField _ValorFcpIcms = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.ValorFcpIcms, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.ValorFcpIcms, DbType.Decimal, 19, 2);
		private TableAdapterField _ValorSuportado = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.ValorSuportado, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.ValorSuportado, DbType.Decimal, 19, 2);
		/// <summary>
		/// SimplesNacional and IndicadorConsumidor are stored as Int32, not Boolean. Callers may
		/// set any integer, and this class does not restrict the value to 0 or 1.
		/// </summary>
		private TableAdapterField _SimplesNacional = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.SimplesNacional, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.SimplesNacional, DbType.Int32);
		private TableAdapterField _IndicadorConsumidor = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.IndicadorConsumidor, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.IndicadorConsumidor, DbType.Int32);
		/// <summary>
		/// DocEntryNotaEntrada and SerialNotaEntrada are a second pair of integers alongside
		/// DocEntry and Serial. Nothing in this class links the two pairs or checks that they
		/// agree.
		/// </summary>
		private TableAdapterField _DocEntryNotaEntrada = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.DocEntryNotaEntrada, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.DocEntryNotaEntrada, DbType.Int32);
		private TableAdapterField _SerialNotaEntrada = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.SerialNotaEntrada, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.SerialNotaEntrada, DbType.Int32);
		/// <summary>
		/// ChaveReferenciada and LineNumReferenciado are independent columns; setting one does not
		/// require or fill in the other.
		/// </summary>
		private TableAdapterField _ChaveReferenciada = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.ChaveReferenciada, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.ChaveReferenciada, 44);
		private TableAdapterField _LineNumReferenciado = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.LineNumReferenciado, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.LineNumReferenciado, DbType.Int32);
        /// <summary>
        /// This is the only Boolean column, and its property reads through GetBool.
        /// </summary>
        private TableAdapterField _NaoConsiderarArquivo = new TableAdapterField(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsName.NaoConsiderarArquivo, GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoEntrada.FieldsDescription.NaoConsiderarArquivo, DbType.Boolean);

        /// <summary>
        /// The name passed to the base class is spelled the same as the class, with false as the
        /// second argument. C# runs the instance field initializers above before this base
        /// constructor call, so every field object already exists when TableAdapter's constructor
        /// runs.
        /// </summary>
        public RessarcimentoADRCSTDevolucaoEntrada() : base("RessarcimentoADRCSTDevolucaoEntrada", false)
		{
		}

		/// <summary>
		/// Every property below follows this shape: the getter asks its field for a typed value,
		/// and the setter assigns the incoming value to Value unchanged. Nothing here validates,
		/// trims or rounds. TableAdapterField's typed getter decides what comes back for a column
		/// that was never set or holds a database null.
		/// </summary>
		public Int32 Id
		{
			get
			{
				return _Id.GetInt32();
			}
			set
			{
				_Id.Value = value;
			}
		}

		public Int32 RessarcimentoADRCSTId
		{
			get
			{
				return _RessarcimentoADRCSTId.GetInt32();
			}
			set
			{
				_RessarcimentoADRCSTId.Value = value;
			}
		}

		public Int32 EntidadeId
		{
			get
			{
				return _EntidadeId.GetInt32();
			}
			set
			{
				_EntidadeId.Value = value;
			}
		}

		public Int32 ObjType
		{
			get
			{
				return _ObjType.GetInt32();
			}
			set
			{
				_ObjType.Value = value;
			}
		}

		public Int32 DocEntry
		{
			get
			{
				return _DocEntry.GetInt32();
			}
			set
			{
				_DocEntry.Value = value;
			}
		}

		/// <summary>
		/// Any DateTime is accepted, including DateTime.MinValue, and it is stored without
		/// conversion.
		/// </summary>
		public DateTime DataMov
		{
			get
			{
				return _DataMov.GetDateTime();
			}
			set
			{
				_DataMov.Value = value;
			}
		}

		/// <summary>
		/// String setters accept null and accept text longer than the integer declared on the
		/// field; this class neither shortens nor rejects it.
		/// </summary>
		public string Modelo
		{
			get
			{
				return _Modelo.GetString();
			}
			set
			{
				_Modelo.Value = value;
			}
		}

		public string Serie
		{
			get
			{
				return _Serie.GetString();
			}
			set
			{
				_Serie.Value = value;
			}
		}

		public Int32 Serial
		{
			get
			{
				return _Serial.GetInt32();
			}
			set
			{
				_Serial.Value = value;
			}
		}

		/// <summary>
		/// The getter returns the stored text as is. Two keys compare equal only if callers stored
		/// identical strings, because nothing here normalizes spacing or case.
		/// </summary>
		public string ChaveAcesso
		{
			get
			{
				return _ChaveAcesso.GetString();
			}
			set
			{
				_ChaveAcesso.Value = value;
			}
		}

		public string CardCode
		{
			get
			{
				return _CardCode.GetString();
			}
			set
			{
				_CardCode.Value = value;
			}
		}

		public string CardName
		{
			get
			{
				return _CardName.GetString();
			}
			set
			{
				_CardName.Value = value;
			}
		}

		public string CNPJ
		{
			get
			{
				return _CNPJ.GetString();
			}
			set
			{
				_CNPJ.Value = value;
			}
		}

		public string CPF
		{
			get
			{
				return _CPF.GetString();
			}
			set
			{
				_CPF.Value = value;
			}
		}

		public string IE
		{
			get
			{
				return _IE.GetString();
			}
			set
			{
				_IE.Value = value;
			}
		}

		/// <summary>
		/// The declared integer is 2, but a longer string set here is still passed to the field
		/// untouched.
		/// </summary>
		public string UF
		{
			get
			{
				return _UF.GetString();
			}
			set
			{
				_UF.Value = value;
			}
		}

		public string Municipio
		{
			get
			{
				return _Municipio.GetString();
			}
			set
			{
				_Municipio.Value = value;
			}
		}

		public string CodIBGE
		{
			get
			{
				return _CodIBGE.GetString();
			}
			set
			{
				_CodIBGE.Value = value;
			}
		}

		public Int32 LineNum
		{
			get
			{
				return _LineNum.GetInt32();
			}
			set
			{
				_LineNum.Value = value;
			}
		}

		public string Item
		{
			get
			{
				return _Item.GetString();
			}
			set
			{
				_Item.Value = value;
			}
		}

		public string Descricao
		{
			get
			{
				return _Descricao.GetString();
			}
			set
			{
				_Descricao.Value = value;
			}
		}

		public string Unidade
		{
			get
			{
				return _Unidade.GetString();
			}
			set
			{
				_Unidade.Value = value;
			}
		}

		/// <summary>
		/// Decimal properties read through GetDecimal. Storing 2.5m and reading it back involves no
		/// conversion in this class.
		/// </summary>
		public decimal Quantidade
		{
			get
			{
				return _Quantidade.GetDecimal();
			}
			set
			{
				_Quantidade.Value = value;
			}
		}

		public decimal ItensPorUnidade
		{
			get
			{
				return _ItensPorUnidade.GetDecimal();
			}
			set
			{
				_ItensPorUnidade.Value = value;
			}
		}

		/// <summary>
		/// SaldoQuantidade is its own column and is not derived from Quantidade here. Setting
		/// Quantidade to 5 leaves SaldoQuantidade at whatever it held, so callers that track a
		/// balance must set it themselves.
		/// </summary>
		public decimal SaldoQuantidade
		{
			get
			{
				return _SaldoQuantidade.GetDecimal();
			}
			set
			{
				_SaldoQuantidade.Value = value;
			}
		}

		public decimal ValorUnitario
		{
			get
			{
				return _ValorUnitario.GetDecimal();
			}
			set
			{
				_ValorUnitario.Value = value;
			}
		}

		/// <summary>
		/// ValorMercadorias is not computed from Quantidade and ValorUnitario in this class. With
		/// Quantidade 2 and ValorUnitario 10.50, it stays unset until a caller assigns 21.00 or
		/// another value.
		/// </summary>
		public decimal ValorMercadorias
		{
			get
			{
				return _ValorMercadorias.GetDecimal();
			}
			set
			{
				_ValorMercadorias.Value = value;
			}
		}

		public decimal ValorContabil
		{
			get
			{
				return _ValorContabil.GetDecimal();
			}
			set
			{
				_ValorContabil.Value = value;
			}
		}

		public string CFOP
		{
			get
			{
				return _CFOP.GetString();
			}
			set
			{
				_CFOP.Value = value;
			}
		}

		public string CstIcms
		{
			get
			{
				return _CstIcms.GetString();
			}
			set
			{
				_CstIcms.Value = value;
			}
		}

		public decimal MVASt
		{
			get
			{
				return _MVASt.GetDecimal();
			}
			set
			{
				_MVASt.Value = value;
			}
		}

		/// <summary>
		/// BaseIcms, AliqIcms and ValorIcms are three independent columns. Setting the base and the
		/// rate does not produce the value; the same holds for the Icms-St and Fcp triples below.
		/// </summary>
		public decimal BaseIcms
		{
			get
			{
				return _BaseIcms.GetDecimal();
			}
			set
			{
				_BaseIcms.Value = value;
			}
		}

		public decimal AliqIcms
		{
			get
			{
				return _AliqIcms.GetDecimal();
			}
			set
			{
				_AliqIcms.Value = value;
			}
		}

		public decimal ValorIcms
		{
			get
			{
				return _ValorIcms.GetDecimal();
			}
			set
			{
				_ValorIcms.Value = value;
			}
		}

		public decimal BaseIcmsSt
		{
			get
			{
				return _BaseIcmsSt.GetDecimal();
			}
			set
			{
				_BaseIcmsSt.Value = value;
			}
		}

		public decimal AliqIcmsSt
		{
			get
			{
				return _AliqIcmsSt.GetDecimal();
			}
			set
			{
				_AliqIcmsSt.Value = value;
			}
		}

		public decimal ValorIcmsSt
		{
			get
			{
				return _ValorIcmsSt.GetDecimal();
			}
			set
			{
				_ValorIcmsSt.Value = value;
			}
		}

		public decimal BaseFcpIcms
		{
			get
			{
				return _BaseFcpIcms.GetDecimal();
			}
			set
			{
				_BaseFcpIcms.Value = value;
			}
		}

		public decimal AliqFcpIcms
		{
			get
			{
				return _AliqFcpIcms.GetDecimal();
			}
			set
			{
				_AliqFcpIcms.Value = value;
			}
		}

		public decimal ValorFcpIcms
		{
			get
			{
				return _ValorFcpIcms.GetDecimal();
			}
			set
			{
				_ValorFcpIcms.Value = value;
			}
		}

		/// <summary>
		/// ValorSuportado is stored exactly as supplied. No relation to the tax columns is enforced
		/// here.
		/// </summary>
		public decimal ValorSuportado
		{
			get
			{
				return _ValorSuportado.GetDecimal();
			}
			set
			{
				_ValorSuportado.Value = value;
			}
		}

		public Int32 SimplesNacional
		{
			get
			{
				return _SimplesNacional.GetInt32();
			}
			set
			{
				_SimplesNacional.Value = value;
			}
		}

		public Int32 IndicadorConsumidor
		{
			get
			{
				return _IndicadorConsumidor.GetInt32();
			}
			set
			{
				_IndicadorConsumidor.Value = value;
			}
		}

		/// <summary>
		/// Assigning DocEntryNotaEntrada does not look up or change SerialNotaEntrada or
		/// ChaveReferenciada.
		/// </summary>
		public Int32 DocEntryNotaEntrada
		{
			get
			{
				return _DocEntryNotaEntrada.GetInt32();
			}
			set
			{
				_DocEntryNotaEntrada.Value = value;
			}
		}

		public Int32 SerialNotaEntrada
		{
			get
			{
				return _SerialNotaEntrada.GetInt32();
			}
			set
			{
				_SerialNotaEntrada.Value = value;
			}
		}

		public string ChaveReferenciada
		{
			get
			{
				return _ChaveReferenciada.GetString();
			}
			set
			{
				_ChaveReferenciada.Value = value;
			}
		}

		public Int32 LineNumReferenciado
		{
			get
			{
				return _LineNumReferenciado.GetInt32();
			}
			set
			{
				_LineNumReferenciado.Value = value;
			}
		}
		/// <summary>
		/// The only bool property, read through GetBool. Whether an unset column reads as false is
		/// decided by TableAdapterField.
		/// </summary>
		public bool NaoConsiderarArquivo
        {
            get
            {
                return _NaoConsiderarArquivo.GetBool();
            }
            set
            {
                _NaoConsiderarArquivo.Value = value;
            }
        }


        /// <summary>
        /// Each value is the first constructor argument of the matching field above, and each
        /// equals its member's name. The struct holds only static readonly strings, so it serves as
        /// a set of constants and its instances carry no data. Changing a value here changes the
        /// name handed to that field without touching the property that exposes it.
        /// </summary>
        public struct FieldsName
		{
			/// <summary>
			/// The column name used only by the seven-argument Id field.
			/// </summary>
			public static readonly string Id = @"Id";
			public static readonly string RessarcimentoADRCSTId = @"RessarcimentoADRCSTId";
			public static readonly string EntidadeId = @"EntidadeId";
			public static readonly string ObjType = @"ObjType";
			public static readonly string DocEntry = @"DocEntry";
			public static readonly string DataMov = @"DataMov";
			public static readonly string Modelo = @"Modelo";
			public static readonly string Serie = @"Serie";
			public static readonly string Serial = @"Serial";
			public static readonly string ChaveAcesso = @"ChaveAcesso";
			public static readonly string CardCode = @"CardCode";
			public static readonly string CardName = @"CardName";
			public static readonly string CNPJ = @"CNPJ";
			public static readonly string CPF = @"CPF";
			public static readonly string IE = @"IE";
			public static readonly string UF = @"UF";
			public static readonly string Municipio = @"Municipio";
			public static readonly string CodIBGE = @"CodIBGE";
			public static readonly string LineNum = @"LineNum";
			public static readonly string Item = @"Item";
			public static readonly string Descricao = @"Descricao";
			public static readonly string Unidade = @"Unidade";
			public static readonly string Quantidade = @"Quantidade";
			public static readonly string ItensPorUnidade = @"ItensPorUnidade";
			public static readonly string SaldoQuantidade = @"SaldoQuantidade";
			public static readonly string ValorUnitario = @"ValorUnitario";
			public static readonly string ValorMercadorias = @"ValorMercadorias";
			public static readonly string ValorContabil = @"ValorContabil";
			public static readonly string CFOP = @"CFOP";
			public static readonly string CstIcms = @"CstIcms";
			public static readonly string MVASt = @"MVASt";
			public static readonly string BaseIcms = @"BaseIcms";
			public static readonly string AliqIcms = @"AliqIcms";
			public static readonly string ValorIcms = @"ValorIcms";
			public static readonly string BaseIcmsSt = @"BaseIcmsSt";
			public static readonly string AliqIcmsSt = @"AliqIcmsSt";
			public static readonly string ValorIcmsSt = @"ValorIcmsSt";
			public static readonly string BaseFcpIcms = @"BaseFcpIcms";
			public static readonly string AliqFcpIcms = @"AliqFcpIcms";
			public static readonly string ValorFcpIcms = @"ValorFcpIcms";
			public static readonly string ValorSuportado = @"ValorSuportado";
			public static readonly string SimplesNacional = @"SimplesNacional";
			public static readonly string IndicadorConsumidor = @"IndicadorConsumidor";
			public static readonly string DocEntryNotaEntrada = @"DocEntryNotaEntrada";
			public static readonly string SerialNotaEntrada = @"SerialNotaEntrada";
			public static readonly string ChaveReferenciada = @"ChaveReferenciada";
			public static readonly string LineNumReferenciado = @"LineNumReferenciado";
            /// <summary>
            /// A new column needs four matching pieces: an entry here, an entry in
            /// FieldsDescription, a field and a property. They are tied together only by the
            /// references in the field initializers.
            /// </summary>
            public static readonly string NaoConsiderarArquivo = @"NaoConsiderarArquivo";
        }

		/// <summary>
		/// These are the labels passed as each field's second argument, not the column names;
		/// FieldsName holds the names. Several differ sharply from their column, such as Serial
		/// labelled "Número NF" and DocEntry labelled "Documento".
		/// </summary>
		public struct FieldsDescription
		{
			/// <summary>
			/// Id's label is only "Nº". EntidadeId and DocEntryNotaEntrada build longer labels from
			/// that same "Nº" prefix.
			/// </summary>
			public static readonly string Id = @"Nº";
			/// <summary>
			/// This label is the same text as its column name in FieldsName.
			/// </summary>
			public static readonly string RessarcimentoADRCSTId = @"RessarcimentoADRCSTId";
			public static readonly string EntidadeId = @"Nº Entidade";
			public static readonly string ObjType = @"Tipo Documento";
			public static readonly string DocEntry = @"Documento";
			public static readonly string DataMov = @"Data";
			public static readonly string Modelo = @"Modelo";
			public static readonly string Serie = @"Série";
			public static readonly string Serial = @"Número NF";
			public static readonly string ChaveAcesso = @"Chave Acesso";
			public static readonly string CardCode = @"Código Parceiro";
			public static readonly string CardName = @"Nome Parceiro";
			public static readonly string CNPJ = @"CNPJ";
			public static readonly string CPF = @"CPF";
			public static readonly string IE = @"IE";
			public static readonly string UF = @"UF";
			public static readonly string Municipio = @"Municipio";
			public static readonly string CodIBGE = @"Cod. IBGE";
			public static readonly string LineNum = @"Número Linha";
			public static readonly string Item = @"Código Item";
			public static readonly string Descricao = @"Descrição";
			public static readonly string Unidade = @"Unidade";
			public static readonly string Quantidade = @"Quantidade";
			public static readonly string ItensPorUnidade = @"Itens Por Unidade";
			public static readonly string SaldoQuantidade = @"Saldo Quantidade";
			public static readonly string ValorUnitario = @"Valor Unitário";
			public static readonly string ValorMercadorias = @"Valor Mercadorias";
			public static readonly string ValorContabil = @"Valor Contabil";
			public static readonly string CFOP = @"CFOP";
			public static readonly string CstIcms = @"Cst Icms";
			public static readonly string MVASt = @"MVASt";
			public static readonly string BaseIcms = @"Base Icms";
			public static readonly string AliqIcms = @"Aliq Icms";
			public static readonly string ValorIcms = @"Valor Icms";
			public static readonly string BaseIcmsSt = @"Base Icms-St";
			public static readonly string AliqIcmsSt = @"Aliq Icms-St";
			public static readonly string ValorIcmsSt = @"Valor Icms-St";
			public static readonly string BaseFcpIcms = @"Base Fcp Icms";
			public static readonly string AliqFcpIcms = @"Aliq. Fcp Icms";
			public static readonly string ValorFcpIcms = @"Valor Fcp Icms";
			public static readonly string ValorSuportado = @"Valor Suportado";
			public static readonly string SimplesNacional = @"Simples Nacional";
			public static readonly string IndicadorConsumidor = @"Indicador Consumidor";
			public static readonly string DocEntryNotaEntrada = @"Nº Nota Entrada";
			public static readonly string SerialNotaEntrada = @"Serial Nota Entrada";
			public static readonly string ChaveReferenciada = @"Chave Referenciada";
			public static readonly string LineNumReferenciado = @"Linha Referenciada";
            /// <summary>
            /// The last label pairs with the Boolean NaoConsiderarArquivo field, the final column
            /// declared.
            /// </summary>
            public static readonly string NaoConsiderarArquivo = @"Não Considerar No Arquivo";
        }
	}
}
