/*
 * Maps one record to typed C# properties on top of an Obberel.DI.TableAdapter. Each column is a
 * private TableAdapterField, built from a string in FieldsName, a string in FieldsDescription and
 * either a DbType or a bare integer. A public property of matching C# type reads the column
 * through the field's typed getter and writes it by assigning the field's Value. The class keeps
 * no column values of its own: every read and write goes through the field objects. Nothing beyond
 * construction is required, because C# runs the instance field initializers before the base
 * constructor call, so each field object already exists when base(...) executes.
 */
using System.Data;
using System;

namespace GaldeZa.DI.RessarcimentoICMSADRCST
{
	/// <summary>
	/// A row type whose columns are the TableAdapterField members below. Adding a column takes four
	/// matching edits: a FieldsName entry, a FieldsDescription entry, a field declaration and a
	/// property. The field initializer reads both struct entries, so leaving either one out is a
	/// compile error rather than a runtime gap.
	/// </summary>
	public class RessarcimentoADRCSTEntrada : Obberel.DI.TableAdapter
	{
		/// <summary>
		/// Id is the only field built with the seven-argument constructor: DbType.Int32 followed by
		/// 11, 0, true and true. Every other field uses three or five arguments. A new field that
		/// must behave like Id has to copy this exact argument list, not the shorter forms.
		/// </summary>
		private Obberel.DI.TableAdapterField _Id = new Obberel.DI.TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
		/// <summary>
		/// Plain integer columns pass only DbType.Int32 after the name and description, with no
		/// extra numbers or flags. The other integer columns follow this same form, except Id.
		/// </summary>
		private Obberel.DI.TableAdapterField _RessarcimentoADRCSTId = new Obberel.DI.TableAdapterField(FieldsName.RessarcimentoADRCSTId, FieldsDescription.RessarcimentoADRCSTId, System.Data.DbType.Int32);
		private Obberel.DI.TableAdapterField _EntidadeId = new Obberel.DI.TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
		private Obberel.DI.TableAdapterField _ObjType = new Obberel.DI.TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, System.Data.DbType.Int32);
		private Obberel.DI.TableAdapterField _DocEntry = new Obberel.DI.TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, System.Data.DbType.Int32);
		/// <summary>
		/// DataMov is the only DateTime column. Its DbType has to stay in step with the property
		/// below, which reads it with GetDateTime.
		/// </summary>
		private Obberel.DI.TableAdapterField _DataMov = new Obberel.DI.TableAdapterField(FieldsName.DataMov, FieldsDescription.DataMov, System.Data.DbType.DateTime);
		/// <summary>
		/// Text columns pass a bare integer in place of a DbType. Here it is 10, the same value
		/// Serie, CFOP and CSTIcms use. Each text column's integer differs by column, so a new text
		/// field should take the number from the column it mirrors.
		/// </summary>
		private Obberel.DI.TableAdapterField _Modelo = new Obberel.DI.TableAdapterField(FieldsName.Modelo, FieldsDescription.Modelo, 10);
		private Obberel.DI.TableAdapterField _Serie = new Obberel.DI.TableAdapterField(FieldsName.Serie, FieldsDescription.Serie, 10);
		private Obberel.DI.TableAdapterField _Serial = new Obberel.DI.TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, System.Data.DbType.Int32);
		/// <summary>
		/// ChaveAcesso is the only column given 44. UF, further down, is given 2, the smallest
		/// value among the text columns.
		/// </summary>
		private Obberel.DI.TableAdapterField _ChaveAcesso = new Obberel.DI.TableAdapterField(FieldsName.ChaveAcesso, FieldsDescription.ChaveAcesso, 44);
		private Obberel.DI.TableAdapterField _CardCode = new Obberel.DI.TableAdapterField(FieldsName.CardCode, FieldsDescription.CardCode, 30);
		private Obberel.DI.TableAdapterField _CardName = new Obberel.DI.TableAdapterField(FieldsName.CardName, FieldsDescription.CardName, 200);
		private Obberel.DI.TableAdapterField _CNPJ = new Obberel.DI.TableAdapterField(FieldsName.CNPJ, FieldsDescription.CNPJ, 20);
		private Obberel.DI.TableAdapterField _CPF = new Obberel.DI.TableAdapterField(FieldsName.CPF, FieldsDescription.CPF, 20);
		private Obberel.DI.TableAdapterField _IE = new Obberel.DI.TableAdapterField(FieldsName.IE, FieldsDescription.IE, 200);
		private Obberel.DI.TableAdapterField _UF = new Obberel.DI.TableAdapterField(FieldsName.UF, FieldsDescription.UF, 2);
		private Obberel.DI.TableAdapterField _Municipio = new Obberel.DI.TableAdapterField(FieldsName.Municipio, FieldsDescription.Municipio, 60);
		private Obberel.DI.TableAdapterField _CodIBGE = new Obberel.DI.TableAdapterField(FieldsName.CodIBGE, FieldsDescription.CodIBGE, 50);
		private Obberel.DI.TableAdapterField _LineNum = new Obberel.DI.TableAdapterField(FieldsName.LineNum, FieldsDescription.LineNum, System.Data.DbType.Int32);
		private Obberel.DI.TableAdapterField _Item = new Obberel.DI.TableAdapterField(FieldsName.Item, FieldsDescription.Item, 40);
		private Obberel.DI.TableAdapterField _Descricao = new Obberel.DI.TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 200);
		private Obberel.DI.TableAdapterField _Unidade = new Obberel.DI.TableAdapterField(FieldsName.Unidade, FieldsDescription.Unidade, 200);
		/// <summary>
		/// Decimal columns pass DbType.Decimal followed by two numbers. Quantities, the unit value
		/// and the Aliq rates use 19 and 6, while the money totals, the Base and Valor tax amounts,
		/// MVASt and ValorSuportado use 19 and 2. A new decimal column should copy the pair used by
		/// the sibling it matches.
		/// </summary>
		private Obberel.DI.TableAdapterField _Quantidade = new Obberel.DI.TableAdapterField(FieldsName.Quantidade, FieldsDescription.Quantidade, System.Data.DbType.Decimal, 19, 6);
		private Obberel.DI.TableAdapterField _ItensPorUnidade = new Obberel.DI.TableAdapterField(FieldsName.ItensPorUnidade, FieldsDescription.ItensPorUnidade, System.Data.DbType.Decimal, 19, 6);
		private Obberel.DI.TableAdapterField _SaldoQuantidade = new Obberel.DI.TableAdapterField(FieldsName.SaldoQuantidade, FieldsDescription.SaldoQuantidade, System.Data.DbType.Decimal, 19, 6);
		private Obberel.DI.TableAdapterField _QuantidadeAtribuida = new Obberel.DI.TableAdapterField(FieldsName.QuantidadeAtribuida, FieldsDescription.QuantidadeAtribuida, System.Data.DbType.Decimal, 19, 6);
		private Obberel.DI.TableAdapterField _ValorUnitario = new Obberel.DI.TableAdapterField(FieldsName.ValorUnitario, FieldsDescription.ValorUnitario, System.Data.DbType.Decimal, 19, 6);
		/// <summary>
		/// ValorMercadorias and ValorContabil use 19 and 2, unlike ValorUnitario just above, which
		/// uses 19 and 6.
		/// </summary>
		private Obberel.DI.TableAdapterField _ValorMercadorias = new Obberel.DI.TableAdapterField(FieldsName.ValorMercadorias, FieldsDescription.ValorMercadorias, System.Data.DbType.Decimal, 19, 2);
		private Obberel.DI.TableAdapterField _ValorContabil = new Obberel.DI.TableAdapterField(FieldsName.ValorContabil, FieldsDescription.ValorContabil, System.Data.DbType.Decimal, 19, 2);
		private Obberel.DI.TableAdapterField _CFOP = new Obberel.DI.TableAdapterField(FieldsName.CFOP, FieldsDescription.CFOP, 10);
		private Obberel.DI.TableAdapterField _CSTIcms = new Obberel.DI.TableAdapterField(FieldsName.CSTIcms, FieldsDescription.CSTIcms, 10);
		/// <summary>
		/// MVASt uses 19 and 2, the same pair as the Base and Valor amounts, not the 19 and 6 that
		/// the Aliq columns use.
		/// </summary>
		private Obberel.DI.TableAdapterField _MVASt = new Obberel.DI.TableAdapterField(FieldsName.MVASt, FieldsDescription.MVASt, System.Data.DbType.Decimal, 19, 2);
		private Obberel.DI.TableAdapterField _BaseIcms = new Obberel.DI.TableAdapterField(FieldsName.BaseIcms, FieldsDescription.BaseIcms, System.Data.DbType.Decimal, 19, 2);
		private Obberel.DI.TableAdapterField _AliqIcms = new Obberel.DI.TableAdapterField(FieldsName.AliqIcms, FieldsDescription.AliqIcms, System.Data.DbType.Decimal, 19, 6);
		private Obberel.DI.TableAdapterField _ValorIcms = new Obberel.DI.TableAdapterField(FieldsName.ValorIcms, FieldsDescription.ValorIcms, System.Data.DbType.Decimal, 19, 2);
		private Obberel.DI.TableAdapterField _BaseIcmsSt = new Obberel.DI.TableAdapterField(FieldsName.BaseIcmsSt, FieldsDescription.BaseIcmsSt, System.Data.DbType.Decimal, 19, 2);
		private Obberel.DI.TableAdapterField _AliqIcmsSt = new Obberel.DI.TableAdapterField(FieldsName.AliqIcmsSt, FieldsDescription.AliqIcmsSt, System.Data.DbType.Decimal, 19, 6);
		private Obberel.DI.TableAdapterField _ValorIcmsSt = new Obberel.DI.TableAdapterField(FieldsName.ValorIcmsSt, FieldsDescription.ValorIcmsSt, System.Data.DbType.Decimal, 19, 2);
		private Obberel.DI.TableAdapterField _BaseFcpIcms = new Obberel.DI.TableAdapterField(FieldsName.BaseFcpIcms, FieldsDescription.BaseFcpIcms, System.Data.DbType.Decimal, 19, 2);
		private Obberel.DI.TableAdapterField _AliqFcpIcms = new Obberel.DI.TableAdapterField(FieldsName.AliqFcpIcms, FieldsDescription.AliqFcpIcms, System.Data.DbType.Decimal, 19, 6);
		private Obberel.DI.TableAdapterField _ValorFcpIcms = new Obberel.DI.TableAdapterField(FieldsName.ValorFcpIcms, FieldsDescription.ValorFcpIcms, System.Data.DbType.Decimal, 19, 2);
		private Obberel.DI.TableAdapterField _ValorSuportado = new Obberel.DI.TableAdapterField(FieldsName.ValorSuportado, FieldsDescription.ValorSuportado, System.Data.DbType.Decimal, 19, 2);
		/// <summary>
		/// SimplesNacional and IndicadorConsumidor are stored as Int32, not Boolean. Their
		/// properties therefore expose int, and any value that fits an int is accepted on write.
		/// </summary>
		private Obberel.DI.TableAdapterField _SimplesNacional = new Obberel.DI.TableAdapterField(FieldsName.SimplesNacional, FieldsDescription.SimplesNacional, System.Data.DbType.Int32);
		private Obberel.DI.TableAdapterField _IndicadorConsumidor = new Obberel.DI.TableAdapterField(FieldsName.IndicadorConsumidor, FieldsDescription.IndicadorConsumidor, System.Data.DbType.Int32);
		/// <summary>
		/// NaoConsiderarArquivo is the only DbType.Boolean column, and it is the only one read
		/// through GetBool.
		/// </summary>
		private Obberel.DI.TableAdapterField _NaoConsiderarArquivo = new Obberel.DI.TableAdapterField(FieldsName.NaoConsiderarArquivo, FieldsDescription.NaoConsiderarArquivo, System.Data.DbType.Boolean);
		/// <summary>
		/// All three Outras columns use 19 and 6, including BaseIcmsOutras and ValorIcmsOutras. The
		/// Base and Valor columns of the ICMS, ST and FCP groups use 19 and 2.
		/// </summary>
		private Obberel.DI.TableAdapterField _BaseIcmsOutras = new Obberel.DI.TableAdapterField(FieldsName.BaseIcmsOutras, FieldsDescription.BaseIcmsOutras, System.Data.DbType.Decimal, 19, 6);
        private Obberel.DI.TableAdapterField _AliqIcmsOutras = new Obberel.DI.TableAdapterField(FieldsName.AliqIcmsOutras, FieldsDescription.AliqIcmsOutras, System.Data.DbType.Decimal, 19, 6);
        private Obberel.DI.TableAdapterField _ValorIcmsOutras = new Obberel.DI.TableAdapterField(FieldsName.ValorIcmsOutras, FieldsDescription.ValorIcmsOutras, System.Data.DbType.Decimal, 19, 6);

        /// <summary>
        /// The body is empty because all per-column setup happens in the field initializers, which
        /// run before this base(...) call. The base receives the string
        /// "RessarcimentoADRCSTEntrada" and false.
        /// </summary>
        public RessarcimentoADRCSTEntrada() : base("RessarcimentoADRCSTEntrada", false)
		{
		}

		/// <summary>
		/// Every property follows this pattern. The getter converts through the field's typed
		/// accessor (GetInt32 here), and the setter hands the C# value straight to Value. The
		/// declared property type is what keeps writes consistent with the DbType chosen for the
		/// field. To change a column's type, change the DbType, the getter call and the property
		/// type together.
		/// </summary>
		public int Id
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

		public int RessarcimentoADRCSTId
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

		public int EntidadeId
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

		public int ObjType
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

		public int DocEntry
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
		/// Reads through GetDateTime, matching the DbType.DateTime declared on _DataMov. What a
		/// missing value returns is decided inside TableAdapterField.
		/// </summary>
		public System.DateTime DataMov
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
		/// Text properties read with GetString and write the string unchanged. The integer given to
		/// the field at declaration is not checked here, so any length reaches Value as is.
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

		/// <summary>
		/// Serial is an int, while Serie, declared above it, is a string. Code that copies between
		/// the two needs an explicit conversion.
		/// </summary>
		public int Serial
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

		public int LineNum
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
		/// Quantidade, ItensPorUnidade, SaldoQuantidade and QuantidadeAtribuida are independent
		/// columns. No property derives one from another, so a caller that changes one must set any
		/// related balance itself.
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

        /// <summary>
        /// This property is declared after SaldoQuantidade, while its FieldsName entry sits further
        /// down near the end of that struct. Property order and struct order are independent,
        /// because each field refers to its entries by name.
        /// </summary>
        public decimal QuantidadeAtribuida
        {
            get
            {
                return _QuantidadeAtribuida.GetDecimal();
            }
            set
            {
                _QuantidadeAtribuida.Value = value;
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

		public string CSTIcms
		{
			get
			{
				return _CSTIcms.GetString();
			}
			set
			{
				_CSTIcms.Value = value;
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

		/// <summary>
		/// Exposed as int, matching DbType.Int32, so callers compare against numbers rather than
		/// true or false.
		/// </summary>
		public int SimplesNacional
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

		public int IndicadorConsumidor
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
		/// The only property read with GetBool. Switching the field away from DbType.Boolean would
		/// require changing this getter and the property type as well.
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

		public decimal BaseIcmsOutras
		{
			get
			{
				return _BaseIcmsOutras.GetDecimal();
			}
			set
			{
				_BaseIcmsOutras.Value = value;
			}
		}

        public decimal AliqIcmsOutras
        {
			get
			{
				return _AliqIcmsOutras.GetDecimal();
			}
			set
			{
				_AliqIcmsOutras.Value = value;
			}
		}

        /// <summary>
        /// The last column. Its Base, Aliq and Valor trio all use 19 and 6, and no property
        /// computes Valor from Base and Aliq.
        /// </summary>
        public decimal ValorIcmsOutras
        {
            get
            {
                return _ValorIcmsOutras.GetDecimal();
            }
            set
            {
                _ValorIcmsOutras.Value = value;
            }
        }

        #region Struts

        /// <summary>
        /// Holds the column name strings that the field initializers pass first. They are static
        /// readonly rather than const, so they cannot appear as switch case labels or attribute
        /// arguments. Each value equals its member name, which keeps a column's name, field and
        /// property aligned.
        /// </summary>
        public struct FieldsName
		{
			/// <summary>
			/// Entries are referenced by member name, not by position, so reordering this struct
			/// has no effect on the fields.
			/// </summary>
			public static readonly string Id = "Id";
			public static readonly string RessarcimentoADRCSTId = "RessarcimentoADRCSTId";
			public static readonly string EntidadeId = "EntidadeId";
			public static readonly string ObjType = "ObjType";
			public static readonly string DocEntry = "DocEntry";
			public static readonly string DataMov = "DataMov";
			public static readonly string Modelo = "Modelo";
			public static readonly string Serie = "Serie";
			public static readonly string Serial = "Serial";
			public static readonly string ChaveAcesso = "ChaveAcesso";
			public static readonly string CardCode = "CardCode";
			public static readonly string CardName = "CardName";
			public static readonly string CNPJ = "CNPJ";
			public static readonly string CPF = "CPF";
			public static readonly string IE = "IE";
			public static readonly string UF = "UF";
			public static readonly string Municipio = "Municipio";
			public static readonly string CodIBGE = "CodIBGE";
			public static readonly string LineNum = "LineNum";
			public static readonly string Item = "Item";
			public static readonly string Descricao = "Descricao";
			public static readonly string Unidade = "Unidade";
			public static readonly string Quantidade = "Quantidade";
			public static readonly string ItensPorUnidade = "ItensPorUnidade";
			public static readonly string SaldoQuantidade = "SaldoQuantidade";
			public static readonly string ValorUnitario = "ValorUnitario";
			public static readonly string ValorMercadorias = "ValorMercadorias";
			public static readonly string ValorContabil = "ValorContabil";
			public static readonly string CFOP = "CFOP";
			public static readonly string CSTIcms = "CSTIcms";
			public static readonly string MVASt = "MVASt";
			public static readonly string BaseIcms = "BaseIcms";
			public static readonly string AliqIcms = "AliqIcms";
			public static readonly string ValorIcms = "ValorIcms";
			public static readonly string BaseIcmsSt = "BaseIcmsSt";
			public static readonly string AliqIcmsSt = "AliqIcmsSt";
			public static readonly string ValorIcmsSt = "ValorIcmsSt";
			public static readonly string BaseFcpIcms = "BaseFcpIcms";
			public static readonly string AliqFcpIcms = "AliqFcpIcms";
			public static readonly string ValorFcpIcms = "ValorFcpIcms";
			public static readonly string ValorSuportado = "ValorSuportado";
			public static readonly string SimplesNacional = "SimplesNacional";
			public static readonly string IndicadorConsumidor = "IndicadorConsumidor";
			public static readonly string QuantidadeAtribuida = "QuantidadeAtribuida";
			/// <summary>
			/// DocEntryNotaSaida and SerieNotaSaida have no matching entry in FieldsDescription.
			/// Building a field from them would need description entries added first.
			/// </summary>
			public static readonly string DocEntryNotaSaida = "DocEntryNotaSaida";
			public static readonly string SerieNotaSaida = "SerieNotaSaida";
			public static readonly string NaoConsiderarArquivo = "NaoConsiderarArquivo";
			public static readonly string BaseIcmsOutras = "BaseIcmsOutras";
			public static readonly string AliqIcmsOutras = "AliqIcmsOutras";
			public static readonly string ValorIcmsOutras = "ValorIcmsOutras";
		}

		/// <summary>
		/// Holds the human-readable Portuguese text passed as each field's second argument, one
		/// entry per declared field. A field initializer that names a missing entry will not
		/// compile.
		/// </summary>
		public struct FieldsDescription
		{
			/// <summary>
			/// The description strings are free text with accents and punctuation, such as "Nº", so
			/// they cannot stand in for the FieldsName values.
			/// </summary>
			public static readonly string Id = "Nº";
			public static readonly string RessarcimentoADRCSTId = "RessarcimentoADRCSTId";
			public static readonly string EntidadeId = "Nº Entidade";
			public static readonly string ObjType = "Tipo Documento";
			public static readonly string DocEntry = "Documento";
			public static readonly string DataMov = "Data";
			public static readonly string Modelo = "Modelo";
			public static readonly string Serie = "Série";
			/// <summary>
			/// Serial is described with different text from its name, as are several others, for
			/// example CardCode and LineNum. Look up a column by its FieldsName value, not by this
			/// text.
			/// </summary>
			public static readonly string Serial = "Número NF";
			public static readonly string ChaveAcesso = "Chave Acesso";
			public static readonly string CardCode = "Código Parceiro";
			public static readonly string CardName = "Nome Parceiro";
			public static readonly string CNPJ = "CNPJ";
			public static readonly string CPF = "CPF";
			public static readonly string IE = "IE";
			public static readonly string UF = "UF";
			public static readonly string Municipio = "Municipio";
			public static readonly string CodIBGE = "Cod. IBGE";
			public static readonly string LineNum = "Número Linha";
			public static readonly string Item = "Código Item";
			public static readonly string Descricao = "Descrição";
			public static readonly string Unidade = "Unidade";
			public static readonly string Quantidade = "Quantidade";
			public static readonly string ItensPorUnidade = "Itens Por Unidade";
			public static readonly string SaldoQuantidade = "Saldo Quantidade";
			public static readonly string QuantidadeAtribuida = "Quantidade Atribuida";
			public static readonly string ValorUnitario = "Valor Unitário";
			public static readonly string ValorMercadorias = "Valor Mercadorias";
			public static readonly string ValorContabil = "Valor Contábil";
			public static readonly string CFOP = "CFOP";
			public static readonly string CSTIcms = "CST Icms";
			public static readonly string MVASt = "MVASt";
			public static readonly string BaseIcms = "Base Icms";
			public static readonly string AliqIcms = "Aliq Icms";
			public static readonly string ValorIcms = "Valor Icms";
			public static readonly string BaseIcmsSt = "Base Icms-St";
			public static readonly string AliqIcmsSt = "Aliq Icms-St";
			public static readonly string ValorIcmsSt = "Valor Icms-St";
			public static readonly string BaseFcpIcms = "Base Fcp Icms";
			public static readonly string AliqFcpIcms = "Aliq. Fcp Icms";
			public static readonly string ValorFcpIcms = "Valor Fcp Icms";
			public static readonly string ValorSuportado = "Valor Suportado";
			public static readonly string SimplesNacional = "Simples Nacional";
			public static readonly string IndicadorConsumidor = "Indicador Consumidor";
			/// <summary>
			/// Text for the only Boolean column. It differs from the name "NaoConsiderarArquivo" in
			/// spacing and accents.
			/// </summary>
			public static readonly string NaoConsiderarArquivo = "Não Considerar No Arquivo";
			public static readonly string BaseIcmsOutras = "Base Icms Outras";
			public static readonly string AliqIcmsOutras = "Aliq Icms Outras";
			public static readonly string ValorIcmsOutras = "Valor Icms Outras";
		}
		#endregion
	}
}
