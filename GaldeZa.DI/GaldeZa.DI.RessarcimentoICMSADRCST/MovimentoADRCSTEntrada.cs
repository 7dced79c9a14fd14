/*
 * Describes one record as a set of TableAdapterField objects, each built from a name in
 * FieldsName, a label in FieldsDescription and a type or size, and exposes each field through a
 * typed property. Reads call the field's typed getter (GetInt32, GetDecimal, GetString or
 * GetDateTime) and writes assign the field's Value, so the property and the field hold the same
 * state. The two nested structs give each field its name and label. Instance field initializers
 * run before the base constructor call, so every field object exists by the time TableAdapter's
 * constructor receives the name and flag.
 */
using System;
using System.Data;
using System.Text;
using Obberel.DI;

namespace GaldeZa.DI.RessarcimentoICMSADRCST
{
    /// <summary>
    /// Derives from TableAdapter and adds no methods of its own. All behaviour beyond the getters
    /// and setters comes from the base class and from TableAdapterField. Each private field backs
    /// exactly one public property of the same name without the underscore. Each property's getter
    /// matches its field's DbType: Int32 fields use GetInt32, Decimal fields use GetDecimal and
    /// DateTime uses GetDateTime. If a field's type is changed, its getter and property type must
    /// change with it.
    /// </summary>
    public class MovimentoADRCSTEntrada : TableAdapter

    {
        /// <summary>
        /// Id is the only field built with the longer constructor form, which passes 11 and 0 after
        /// the DbType and then two true flags. Every other field uses one of the shorter forms
        /// shown below. Keep this argument list intact when editing, because nothing else in the
        /// class repeats those flags.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        /// <summary>
        /// An Int32 field with no size arguments. The three-argument form with a DbType is used for
        /// every integer field except Id. RessarcimentoADRCSTId and EntidadeId are both plain
        /// integers here, and nothing in this class checks what they hold.
        /// </summary>
        private TableAdapterField _RessarcimentoADRCSTId = new TableAdapterField(FieldsName.RessarcimentoADRCSTId, FieldsDescription.RessarcimentoADRCSTId, DbType.Int32);

        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);

        /// <summary>
        /// ObjType and DocEntry are separate Int32 fields, so the pair of numbers is set and read
        /// through two independent properties. Setting one leaves the other unchanged.
        /// </summary>
        private TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);

        private TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);

        /// <summary>
        /// DataMov is the only DateTime field in the class. Its property reads it back with
        /// GetDateTime.
        /// </summary>
        private TableAdapterField _DataMov = new TableAdapterField(FieldsName.DataMov, FieldsDescription.DataMov, DbType.DateTime);

        /// <summary>
        /// The first field built with the overload that takes only a number after the description,
        /// with no DbType. Every field built this way is exposed as a string property, and the
        /// number differs per field: 10 here, 44 for ChaveAcesso, 2 for UF and 200 for CardName,
        /// IE, Descricao and Unidade.
        /// </summary>
        private TableAdapterField _Modelo = new TableAdapterField(FieldsName.Modelo, FieldsDescription.Modelo, 10);

        private TableAdapterField _Serie = new TableAdapterField(FieldsName.Serie, FieldsDescription.Serie, 10);

        /// <summary>
        /// Serial is an Int32 while Serie, declared just above, is a string built with 10. Code
        /// that formats or compares the two must treat them as different types.
        /// </summary>
        private TableAdapterField _Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, DbType.Int32);

        /// <summary>
        /// ChaveAcesso is the only string field created with 44.
        /// </summary>
        private TableAdapterField _ChaveAcesso = new TableAdapterField(FieldsName.ChaveAcesso, FieldsDescription.ChaveAcesso, 44);

        private TableAdapterField _CardCode = new TableAdapterField(FieldsName.CardCode, FieldsDescription.CardCode, 30);

        private TableAdapterField _CardName = new TableAdapterField(FieldsName.CardName, FieldsDescription.CardName, 200);

        /// <summary>
        /// CNPJ and CPF are separate string fields, each built with 20. Both can be set on the same
        /// record, because this class does not enforce any link between them.
        /// </summary>
        private TableAdapterField _CNPJ = new TableAdapterField(FieldsName.CNPJ, FieldsDescription.CNPJ, 20);

        private TableAdapterField _CPF = new TableAdapterField(FieldsName.CPF, FieldsDescription.CPF, 20);

        private TableAdapterField _IE = new TableAdapterField(FieldsName.IE, FieldsDescription.IE, 200);

        /// <summary>
        /// UF uses 2, the smallest number among the string fields.
        /// </summary>
        private TableAdapterField _UF = new TableAdapterField(FieldsName.UF, FieldsDescription.UF, 2);

        private TableAdapterField _Municipio = new TableAdapterField(FieldsName.Municipio, FieldsDescription.Municipio, 60);

        private TableAdapterField _CodIBGE = new TableAdapterField(FieldsName.CodIBGE, FieldsDescription.CodIBGE, 50);

        /// <summary>
        /// LineNum is an Int32 separate from DocEntry. Together with the document fields above, it
        /// lets one record carry both document-level and line-level values.
        /// </summary>
        private TableAdapterField _LineNum = new TableAdapterField(FieldsName.LineNum, FieldsDescription.LineNum, DbType.Int32);

        private TableAdapterField _Item = new TableAdapterField(FieldsName.Item, FieldsDescription.Item, 40);

        private TableAdapterField _Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 200);

        private TableAdapterField _Unidade = new TableAdapterField(FieldsName.Unidade, FieldsDescription.Unidade, 200);

        /// <summary>
        /// Quantidade, ItensPorUnidade, SaldoQuantidade and ValorUnitario all pass 19 and 6 after
        /// DbType.Decimal. The totals below pass 19 and 2 instead.
        /// </summary>
        private TableAdapterField _Quantidade = new TableAdapterField(FieldsName.Quantidade, FieldsDescription.Quantidade, DbType.Decimal, 19, 6);

        private TableAdapterField _ItensPorUnidade = new TableAdapterField(FieldsName.ItensPorUnidade, FieldsDescription.ItensPorUnidade, DbType.Decimal, 19, 6);

        /// <summary>
        /// SaldoQuantidade is declared with the same arguments as Quantidade. The class keeps the
        /// two values independent and never computes one from the other.
        /// </summary>
        private TableAdapterField _SaldoQuantidade = new TableAdapterField(FieldsName.SaldoQuantidade, FieldsDescription.SaldoQuantidade, DbType.Decimal, 19, 6);

        private TableAdapterField _ValorUnitario = new TableAdapterField(FieldsName.ValorUnitario, FieldsDescription.ValorUnitario, DbType.Decimal, 19, 6);

        /// <summary>
        /// ValorMercadorias and ValorContabil pass 19 and 2, the same pair used by the Base and
        /// Valor fields for BaseIcms, IcmsSt and FcpIcms, and by ValorSuportado.
        /// </summary>
        private TableAdapterField _ValorMercadorias = new TableAdapterField(FieldsName.ValorMercadorias, FieldsDescription.ValorMercadorias, DbType.Decimal, 19, 2);

        private TableAdapterField _ValorContabil = new TableAdapterField(FieldsName.ValorContabil, FieldsDescription.ValorContabil, DbType.Decimal, 19, 2);

        /// <summary>
        /// CFOP and CSTIcms are strings built with 10, not numbers. Values with leading characters
        /// such as zeros are kept exactly as given and are not converted by this class.
        /// </summary>
        private TableAdapterField _CFOP = new TableAdapterField(FieldsName.CFOP, FieldsDescription.CFOP, 10);

        private TableAdapterField _CSTIcms = new TableAdapterField(FieldsName.CSTIcms, FieldsDescription.CSTIcms, 10);

        /// <summary>
        /// BaseIcms starts a group of Base, Aliq and Valor fields. In these groups the Aliq fields
        /// pass 19 and 6, while the Base and Valor fields pass 19 and 2.
        /// </summary>
        private TableAdapterField _BaseIcms = new TableAdapterField(FieldsName.BaseIcms, FieldsDescription.BaseIcms, DbType.Decimal, 19, 2);

        /// <summary>
        /// MVASt is declared after BaseIcms here, but FieldsName lists MVASt before BaseIcms. The
        /// order of the two structs does not have to match the order of the fields.
        /// </summary>
        private TableAdapterField _MVASt = new TableAdapterField(FieldsName.MVASt, FieldsDescription.MVASt, DbType.Decimal, 19, 2);

        /// <summary>
        /// AliqIcms uses 19 and 6, as do AliqIcmsSt and AliqFcpIcms, unlike the 19 and 2 of the
        /// Base and Valor fields beside it.
        /// </summary>
        private TableAdapterField _AliqIcms = new TableAdapterField(FieldsName.AliqIcms, FieldsDescription.AliqIcms, DbType.Decimal, 19, 6);

        private TableAdapterField _ValorIcms = new TableAdapterField(FieldsName.ValorIcms, FieldsDescription.ValorIcms, DbType.Decimal, 19, 2);

        private TableAdapterField _BaseIcmsSt = new TableAdapterField(FieldsName.BaseIcmsSt, FieldsDescription.BaseIcmsSt, DbType.Decimal, 19, 2);

        private TableAdapterField _AliqIcmsSt = new TableAdapterField(FieldsName.AliqIcmsSt, FieldsDescription.AliqIcmsSt, DbType.Decimal, 19, 6);

        private TableAdapterField _ValorIcmsSt = new TableAdapterField(FieldsName.ValorIcmsSt, FieldsDescription.ValorIcmsSt, DbType.Decimal, 19, 2);

        /// <summary>
        /// The BaseFcpIcms, AliqFcpIcms and ValorFcpIcms trio repeats the same argument pattern as
        /// the BaseIcms and BaseIcmsSt trios: 19 and 2, then 19 and 6, then 19 and 2.
        /// </summary>
        private TableAdapterField _BaseFcpIcms = new TableAdapterField(FieldsName.BaseFcpIcms, FieldsDescription.BaseFcpIcms, DbType.Decimal, 19, 2);

        private TableAdapterField _AliqFcpIcms = new TableAdapterField(FieldsName.AliqFcpIcms, FieldsDescription.AliqFcpIcms, DbType.Decimal, 19, 6);

        private TableAdapterField _ValorFcpIcms = new TableAdapterField(FieldsName.ValorFcpIcms, FieldsDescription.ValorFcpIcms, DbType.Decimal, 19, 2);

        /// <summary>
        /// ValorSuportado is one more 19 and 2 decimal. The class never derives it from any other
        /// field.
        /// </summary>
        private TableAdapterField _ValorSuportado = new TableAdapterField(FieldsName.ValorSuportado, FieldsDescription.ValorSuportado, DbType.Decimal, 19, 2);

        /// <summary>
        /// SimplesNacional and IndicadorConsumidor are Int32 fields, so their properties expose int
        /// rather than bool. This class puts no limit on the values they hold.
        /// </summary>
        private TableAdapterField _SimplesNacional = new TableAdapterField(FieldsName.SimplesNacional, FieldsDescription.SimplesNacional, DbType.Int32);

        private TableAdapterField _IndicadorConsumidor = new TableAdapterField(FieldsName.IndicadorConsumidor, FieldsDescription.IndicadorConsumidor, DbType.Int32);

        /// <summary>
        /// All three Outras fields pass 19 and 6, including the Base and Valor fields. This breaks
        /// the 19 and 2 pattern used by the other Base and Valor groups.
        /// </summary>
        private TableAdapterField _BaseIcmsOutras = new TableAdapterField(FieldsName.BaseIcmsOutras, FieldsDescription.BaseIcmsOutras, DbType.Decimal, 19, 6);

        private TableAdapterField _AliqIcmsOutras = new TableAdapterField(FieldsName.AliqIcmsOutras, FieldsDescription.AliqIcmsOutras, DbType.Decimal, 19, 6);

        private TableAdapterField _ValorIcmsOutras = new TableAdapterField(FieldsName.ValorIcmsOutras, FieldsDescription.ValorIcmsOutras, DbType.Decimal, 19, 6);

        /// <summary>
        /// The four Emissao fields all pass 19 and 6. Their labels in FieldsDescription are
        /// identifier-style strings rather than spaced words.
        /// </summary>
        private TableAdapterField _BaseICMSSTEmissao = new TableAdapterField(FieldsName.BaseICMSSTEmissao, FieldsDescription.BaseICMSSTEmissao, DbType.Decimal, 19, 6);

        private TableAdapterField _pSTEmissao = new TableAdapterField(FieldsName.pSTEmissao, FieldsDescription.pSTEmissao, DbType.Decimal, 19, 6);

        private TableAdapterField _ICMSSTRetEmissao = new TableAdapterField(FieldsName.ICMSSTRetEmissao, FieldsDescription.ICMSSTRetEmissao, DbType.Decimal, 19, 6);

        private TableAdapterField _ICMSSubSTEmissao = new TableAdapterField(FieldsName.ICMSSubSTEmissao, FieldsDescription.ICMSSubSTEmissao, DbType.Decimal, 19, 6);

        /// <summary>
        /// Passes the literal "MovimentoADRCSTEntrada" and false to TableAdapter. Before this call
        /// runs, the field initializers above have already built every TableAdapterField.
        /// </summary>
        public MovimentoADRCSTEntrada() : base("MovimentoADRCSTEntrada", false)
        { }

        /// <summary>
        /// Each property reads and writes only its own backing field. Setting one property never
        /// changes another, and nothing here validates or converts a value before it is assigned to
        /// Value.
        /// </summary>
        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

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
        /// Assigns the DateTime directly to Value, so the time of day is kept as given. This class
        /// does not truncate it.
        /// </summary>
        public DateTime DataMov
        {
            get { return _DataMov.GetDateTime(); }
            set { _DataMov.Value = value; }
        }

        /// <summary>
        /// The string properties pass values straight to Value. The length number given to the
        /// field is not checked here.
        /// </summary>
        public string Modelo
        {
            get { return _Modelo.GetString(); }
            set { _Modelo.Value = value; }
        }

        public string Serie
        {
            get { return _Serie.GetString(); }
            set { _Serie.Value = value; }
        }

        public int Serial
        {
            get { return _Serial.GetInt32(); }
            set { _Serial.Value = value; }
        }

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
        /// Decimal properties assign the value as given. For example, setting Quantidade to
        /// 1.1234567 sends all seven decimal places to Value, and this class does not round it to
        /// match the 6 given at construction.
        /// </summary>
        public decimal Quantidade
        {
            get { return _Quantidade.GetDecimal(); }
            set { _Quantidade.Value = value; }
        }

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

        public decimal ValorUnitario
        {
            get { return _ValorUnitario.GetDecimal(); }
            set { _ValorUnitario.Value = value; }
        }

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

        public string CSTIcms
        {
            get { return _CSTIcms.GetString(); }
            set { _CSTIcms.Value = value; }
        }

        public decimal BaseIcms
        {
            get { return _BaseIcms.GetDecimal(); }
            set { _BaseIcms.Value = value; }
        }

        public decimal MVASt
        {
            get { return _MVASt.GetDecimal(); }
            set { _MVASt.Value = value; }
        }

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

        public decimal ValorSuportado
        {
            get { return _ValorSuportado.GetDecimal(); }
            set { _ValorSuportado.Value = value; }
        }

        /// <summary>
        /// Exposed as int because the backing field is Int32. Callers compare against whatever
        /// integers they store, since no set of allowed values is defined here.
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

        public decimal BaseIcmsOutras
        {
            get { return _BaseIcmsOutras.GetDecimal(); }
            set { _BaseIcmsOutras.Value = value; }
        }

        public decimal AliqIcmsOutras
        {
            get { return _AliqIcmsOutras.GetDecimal(); }
            set { _AliqIcmsOutras.Value = value; }
        }

        public decimal ValorIcmsOutras
        {
            get { return _ValorIcmsOutras.GetDecimal(); }
            set { _ValorIcmsOutras.Value = value; }
        }

        public decimal BaseICMSSTEmissao
        {
            get { return _BaseICMSSTEmissao.GetDecimal(); }
            set { _BaseICMSSTEmissao.Value = value; }
        }

        /// <summary>
        /// pSTEmissao begins with a lowercase letter, unlike the other properties. The property,
        /// the field, the FieldsName entry and the FieldsDescription entry all use that same
        /// spelling, so a rename must change all four.
        /// </summary>
        public decimal pSTEmissao
        {
            get { return _pSTEmissao.GetDecimal(); }
            set { _pSTEmissao.Value = value; }
        }

        public decimal ICMSSTRetEmissao
        {
            get { return _ICMSSTRetEmissao.GetDecimal(); }
            set { _ICMSSTRetEmissao.Value = value; }
        }

        public decimal ICMSSubSTEmissao
        {
            get { return _ICMSSubSTEmissao.GetDecimal(); }
            set { _ICMSSubSTEmissao.Value = value; }
        }

        /// <summary>
        /// A struct holding only static readonly strings, used as a lookup of field names. The
        /// field initializers read these values while an instance is being built. The language runs
        /// the struct's static initialization before the first such read, so none of the names is
        /// unset by then.
        /// </summary>
        public struct FieldsName
        {
            /// <summary>
            /// Every name equals the identifier of its entry, so the name given to each
            /// TableAdapterField matches its property name exactly.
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
            public static readonly string DocEntryNotaSaida = "DocEntryNotaSaida";
            public static readonly string SerieNotaSaida = "SerieNotaSaida";
            public static readonly string BaseIcmsOutras = "BaseIcmsOutras";
            public static readonly string AliqIcmsOutras = "AliqIcmsOutras";
            public static readonly string ValorIcmsOutras = "ValorIcmsOutras";
            public static readonly string BaseICMSSTEmissao = "BaseICMSSTEmissao";
            public static readonly string pSTEmissao = "pSTEmissao";
            public static readonly string ICMSSTRetEmissao = "ICMSSTRetEmissao";
            public static readonly string ICMSSubSTEmissao = "ICMSSubSTEmissao";
        }

        /// <summary>
        /// Supplies the second constructor argument of each field. FieldsName and FieldsDescription
        /// must both have an entry for every field, or the initializer for that field will not
        /// compile.
        /// </summary>
        public struct FieldsDescription
        {
            /// <summary>
            /// Labels may contain accented characters and symbols such as "Nº", unlike the plain
            /// ASCII names in FieldsName.
            /// </summary>
            public static readonly string Id = "Nº";
            /// <summary>
            /// This label is identical to its name, while most neighbouring labels are spaced
            /// words.
            /// </summary>
            public static readonly string RessarcimentoADRCSTId = "RessarcimentoADRCSTId";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string ObjType = "Tipo Documento";
            public static readonly string DocEntry = "Documento";
            public static readonly string DataMov = "Data";
            public static readonly string Modelo = "Modelo";
            public static readonly string Serie = "Série";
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
            public static readonly string BaseIcmsOutras = "Base Icms Outras";
            public static readonly string AliqIcmsOutras = "Aliq Icms Outras";
            public static readonly string ValorIcmsOutras = "Valor Icms Outras";
            /// <summary>
            /// The last four labels are identifier-style strings beginning with "U_TX_", not
            /// readable words like the other labels. Each one still maps one-to-one to its field
            /// through the matching name.
            /// </summary>
            public static readonly string BaseICMSSTEmissao = "U_TX_vBCSTRet";
            public static readonly string pSTEmissao = "U_TX_pST";
            public static readonly string ICMSSTRetEmissao = "U_TX_vICMSSTRet";
            public static readonly string ICMSSubSTEmissao = "U_TX_vICMSSubst";
        }
    }
}
