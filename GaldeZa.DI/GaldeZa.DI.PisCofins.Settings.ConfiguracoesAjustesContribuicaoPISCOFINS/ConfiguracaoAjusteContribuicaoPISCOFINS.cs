/*
 * Maps two configuration tables onto TableAdapter subclasses. Each class names its table in
 * Definition, its columns in FieldsName and their captions in FieldsDescription, and keeps one
 * TableAdapterField per column. Typed properties read through the field's Get accessor and write
 * into its Value. ConfiguracaoAjusteContribuicaoPISCOFINSServico loads both classes by EntidadeId
 * and, for M215/M615, can group rows on their non-CFOP properties. The M220/M620 class has the
 * same columns without CodigoContribuicaoSocialApurada and ConsiderarDocumentoDeCancelamento, and
 * has no CFOPs array.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.PisCofins.Settings.ConfiguracoesAjustesContribuicaoPISCOFINS
{
    /// <summary>
    /// One instance per row of the M215/M615 table; the service fills a list of these by EntidadeId
    /// and can merge several into one that carries CFOPs.
    /// </summary>
    public class ConfiguracaoAjusteContribuicaoM215M615PISCOFINS : TableAdapter
    {
        /// <summary>
        /// TableName is the table name handed to the base constructor below.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "ConfiguracaoAjusteContribuicaoM215M615PISCOFINS";
        }

        /// <summary>
        /// Column names; the service indexes Collumns with FieldsName.EntidadeId to build its
        /// filter.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string CFOP = "CFOP";
            public static readonly string CST = "CST";
            public static readonly string Utilizacao = "Utilizacao";
            public static readonly string TipoAjuste = "TipoAjuste";
            public static readonly string CodigoAjuste = "CodigoAjuste";
            public static readonly string AliqPIS = "AliqPIS";
            public static readonly string AliqCOFINS = "AliqCOFINS";
            public static readonly string CSTAjuste = "CSTAjuste";
            public static readonly string TipoDocumento = "TipoDocumento";
            public static readonly string Modelo = "Modelo";
            public static readonly string CodigoContribuicaoSocialApurada = "CodigoContribuicaoSocialApurada";
            public static readonly string ConsiderarDocumentoDeCancelamento = "ConsiderarDocumentoDeCancelamento";
        }

        /// <summary>
        /// Captions paired with each column in the TableAdapterField constructors;
        /// CodigoContribuicaoSocialApurada reuses its column name as its caption.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string EntidadeId = "Código Entidade";
            public static readonly string CFOP = "CFOP";
            public static readonly string CST = "CST Documento";
            public static readonly string Utilizacao = "Utilização";
            public static readonly string TipoAjuste = "Tipo Ajuste";
            public static readonly string CodigoAjuste = "Código Ajuste";
            public static readonly string AliqPIS = "Aliq. PIS";
            public static readonly string AliqCOFINS = "Aliq. COFINS";
            public static readonly string CSTAjuste = "CST Ajuste";
            public static readonly string TipoDocumento = "Tipo Documento";
            public static readonly string Modelo = "Modelo";
            public static readonly string CodigoContribuicaoSocialApurada = "CodigoContribuicaoSocialApurada";
            public static readonly string ConsiderarDocumentoDeCancelamento = "Considerar Documento De Cancelamento";
        }

        /// <summary>
        /// _Id is the one field built with the longer constructor, which takes extra size and flag
        /// arguments the other fields leave out.
        /// </summary>
        readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Fields built with a DbType are the ones read back through GetInt32, GetDecimal or
        /// GetBool.
        /// </summary>
        readonly TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        /// <summary>
        /// Fields built with a number and no DbType are the ones read through GetString; the number
        /// is 5 here, 3 for CST and CSTAjuste, and 2 for Modelo.
        /// </summary>
        readonly TableAdapterField _CFOP = new TableAdapterField(FieldsName.CFOP, FieldsDescription.CFOP, 5);
        readonly TableAdapterField _CST = new TableAdapterField(FieldsName.CST, FieldsDescription.CST, 3);
        readonly TableAdapterField _Utilizacao = new TableAdapterField(FieldsName.Utilizacao, FieldsDescription.Utilizacao, DbType.Int32);
        readonly TableAdapterField _TipoAjuste = new TableAdapterField(FieldsName.TipoAjuste, FieldsDescription.TipoAjuste, DbType.Int32);
        readonly TableAdapterField _CodigoAjuste = new TableAdapterField(FieldsName.CodigoAjuste, FieldsDescription.CodigoAjuste, DbType.Int32);
        /// <summary>
        /// Both rates are decimals but enter the grouping differently: AliqCOFINS is part of the
        /// group key, while AliqPIS is copied from the group's first row.
        /// </summary>
        readonly TableAdapterField _AliqPIS = new TableAdapterField(FieldsName.AliqPIS, FieldsDescription.AliqPIS, DbType.Decimal);
        readonly TableAdapterField _AliqCOFINS = new TableAdapterField(FieldsName.AliqCOFINS, FieldsDescription.AliqCOFINS, DbType.Decimal);
        readonly TableAdapterField _CSTAjuste = new TableAdapterField(FieldsName.CSTAjuste, FieldsDescription.CSTAjuste, 3);
        readonly TableAdapterField _TipoDocumento = new TableAdapterField(FieldsName.TipoDocumento, FieldsDescription.TipoDocumento, DbType.Int32);
        readonly TableAdapterField _Modelo = new TableAdapterField(FieldsName.Modelo, FieldsDescription.Modelo, 2);
        /// <summary>
        /// Present in this class but not in the M220/M620 one; the grouping copies it from the
        /// group's first row.
        /// </summary>
        readonly TableAdapterField _CodigoContribuicaoSocialApurada = new TableAdapterField(FieldsName.CodigoContribuicaoSocialApurada, FieldsDescription.CodigoContribuicaoSocialApurada, DbType.Int32);
        /// <summary>
        /// Boolean column that is one of the grouping key values.
        /// </summary>
        readonly TableAdapterField _ConsiderarDocumentoDeCancelamento = new TableAdapterField(FieldsName.ConsiderarDocumentoDeCancelamento, FieldsDescription.ConsiderarDocumentoDeCancelamento, DbType.Boolean);

        /// <summary>
        /// Passes the table name to TableAdapter; C# runs the field initializers above before this
        /// base call, so every field already exists when the base constructor starts.
        /// </summary>
        public ConfiguracaoAjusteContribuicaoM215M615PISCOFINS() : base(Definition.TableName, true)
        {

        }

        /// <summary>
        /// Each property reads through the typed getter of its backing field and writes by
        /// assigning Value, so the property holds no state of its own.
        /// </summary>
        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        /// <summary>
        /// EntidadeId is the filter value that both service queries use.
        /// </summary>
        public int EntidadeId
        {
            get { return _EntidadeId.GetInt32(); }
            set { _EntidadeId.Value = value; }
        }

        /// <summary>
        /// Each stored row holds one CFOP; grouping gathers these into CFOPs.
        /// </summary>
        public string CFOP
        {
            get { return _CFOP.GetString(); }
            set { _CFOP.Value = value; }
        }
        //PARAMETRO CST DOCUMENTO
        public string CST
        {
            get { return _CST.GetString(); }
            set { _CST.Value = value; }
        }

        public int Utilizacao
        {
            get { return _Utilizacao.GetInt32(); }
            set { _Utilizacao.Value = value; }
        }

        /// <summary>
        /// TipoAjuste, CodigoAjuste, CST, CSTAjuste, Utilizacao, Modelo and TipoDocumento are all
        /// group key values, so rows must agree on each of them to merge.
        /// </summary>
        public int TipoAjuste
        {
            get { return _TipoAjuste.GetInt32(); }
            set { _TipoAjuste.Value = value; }
        }

        public int CodigoAjuste
        {
            get { return _CodigoAjuste.GetInt32(); }
            set { _CodigoAjuste.Value = value; }
        }

        public decimal AliqPIS
        {
            get { return _AliqPIS.GetDecimal(); }
            set { _AliqPIS.Value = value; }
        }

        public decimal AliqCOFINS
        {
            get { return _AliqCOFINS.GetDecimal(); }
            set { _AliqCOFINS.Value = value; }
        }

        public string CSTAjuste
        {
            get { return _CSTAjuste.GetString(); }
            set { _CSTAjuste.Value = value; }
        }

        public int TipoDocumento
        {
            get { return _TipoDocumento.GetInt32(); }
            set { _TipoDocumento.Value = value; }
        }

        public string Modelo
        {
            get { return _Modelo.GetString(); }
            set { _Modelo.Value = value; }
        }

        /// <summary>
        /// Copied from the group's first row during grouping, so rows that differ only here still
        /// merge and only the first value survives.
        /// </summary>
        public int CodigoContribuicaoSocialApurada
        {
            get { return _CodigoContribuicaoSocialApurada.GetInt32(); }
            set { _CodigoContribuicaoSocialApurada.Value = value; }
        }

        /// <summary>
        /// Part of the group key, so rows with true and rows with false here stay in separate
        /// groups.
        /// </summary>
        public bool ConsiderarDocumentoDeCancelamento
        {
            get { return _ConsiderarDocumentoDeCancelamento.GetBool(); }
            set { _ConsiderarDocumentoDeCancelamento.Value = value; }
        }

        /// <summary>
        /// Plain auto-property with no TableAdapterField behind it, so it is not a table column;
        /// the grouping in ConfiguracaoAjusteContribuicaoPISCOFINSServico fills it with the merged
        /// CFOP values.
        /// </summary>
        public string[] CFOPs { get; set; }
    }

    /// <summary>
    /// One instance per row of the M220/M620 table; the service returns these ungrouped by
    /// EntidadeId, so each item keeps its single CFOP.
    /// </summary>
    public class ConfiguracaoAjusteContribuicaoM220M620PISCOFINS : TableAdapter
    {
        /// <summary>
        /// Names a different table from the M215/M615 class, while the column names below repeat
        /// the shared ones.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "ConfiguracaoAjusteContribuicaoM220M620PISCOFINS";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string CFOP = "CFOP";
            public static readonly string CST = "CST";
            public static readonly string Utilizacao = "Utilizacao";
            public static readonly string TipoAjuste = "TipoAjuste";
            public static readonly string CodigoAjuste = "CodigoAjuste";
            public static readonly string AliqPIS = "AliqPIS";
            public static readonly string AliqCOFINS = "AliqCOFINS";
            public static readonly string CSTAjuste = "CSTAjuste";
            public static readonly string TipoDocumento = "TipoDocumento";
            public static readonly string Modelo = "Modelo";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string EntidadeId = "Código Entidade";
            public static readonly string CFOP = "CFOP";
            public static readonly string CST = "CST Documento";
            public static readonly string Utilizacao = "Utilização";
            public static readonly string TipoAjuste = "Tipo Ajuste";
            public static readonly string CodigoAjuste = "Código Ajuste";
            public static readonly string AliqPIS = "Aliq. PIS";
            public static readonly string AliqCOFINS = "Aliq. COFINS";
            public static readonly string CSTAjuste = "CST Ajuste";
            public static readonly string TipoDocumento = "Tipo Documento";
            public static readonly string Modelo = "Modelo";
        }

        /// <summary>
        /// Same field set as the M215/M615 class without CodigoContribuicaoSocialApurada and
        /// ConsiderarDocumentoDeCancelamento; _Id again takes the longer constructor.
        /// </summary>
        readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        readonly TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        readonly TableAdapterField _CFOP = new TableAdapterField(FieldsName.CFOP, FieldsDescription.CFOP, 5);
        readonly TableAdapterField _CST = new TableAdapterField(FieldsName.CST, FieldsDescription.CST, 3);
        readonly TableAdapterField _Utilizacao = new TableAdapterField(FieldsName.Utilizacao, FieldsDescription.Utilizacao, DbType.Int32);
        readonly TableAdapterField _TipoAjuste = new TableAdapterField(FieldsName.TipoAjuste, FieldsDescription.TipoAjuste, DbType.Int32);
        readonly TableAdapterField _CodigoAjuste = new TableAdapterField(FieldsName.CodigoAjuste, FieldsDescription.CodigoAjuste, DbType.Int32);
        readonly TableAdapterField _AliqPIS = new TableAdapterField(FieldsName.AliqPIS, FieldsDescription.AliqPIS, DbType.Decimal);
        readonly TableAdapterField _AliqCOFINS = new TableAdapterField(FieldsName.AliqCOFINS, FieldsDescription.AliqCOFINS, DbType.Decimal);

        readonly TableAdapterField _CSTAjuste = new TableAdapterField(FieldsName.CSTAjuste, FieldsDescription.CSTAjuste, 3);
        readonly TableAdapterField _TipoDocumento = new TableAdapterField(FieldsName.TipoDocumento, FieldsDescription.TipoDocumento, DbType.Int32);
        readonly TableAdapterField _Modelo = new TableAdapterField(FieldsName.Modelo, FieldsDescription.Modelo, 2);

        /// <summary>
        /// As in the other class, the table name goes to TableAdapter after the field initializers
        /// have run.
        /// </summary>
        public ConfiguracaoAjusteContribuicaoM220M620PISCOFINS() : base(Definition.TableName, true)
        {

        }

        /// <summary>
        /// Properties mirror the M215/M615 ones: a typed read from the field and a write to Value.
        /// </summary>
        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        public int EntidadeId
        {
            get { return _EntidadeId.GetInt32(); }
            set { _EntidadeId.Value = value; }
        }

        /// <summary>
        /// Holds a single CFOP per item; this class has no CFOPs array because the service returns
        /// its rows ungrouped.
        /// </summary>
        public string CFOP
        {
            get { return _CFOP.GetString(); }
            set { _CFOP.Value = value; }
        }
        //PARAMETRO CST DOCUMENTO
        public string CST
        {
            get { return _CST.GetString(); }
            set { _CST.Value = value; }
        }

        public int Utilizacao
        {
            get { return _Utilizacao.GetInt32(); }
            set { _Utilizacao.Value = value; }
        }

        public int TipoAjuste
        {
            get { return _TipoAjuste.GetInt32(); }
            set { _TipoAjuste.Value = value; }
        }

        public int CodigoAjuste
        {
            get { return _CodigoAjuste.GetInt32(); }
            set { _CodigoAjuste.Value = value; }
        }

        /// <summary>
        /// AliqPIS and AliqCOFINS are decimal columns read through GetDecimal.
        /// </summary>
        public decimal AliqPIS
        {
            get { return _AliqPIS.GetDecimal(); }
            set { _AliqPIS.Value = value; }
        }

        public decimal AliqCOFINS
        {
            get { return _AliqCOFINS.GetDecimal(); }
            set { _AliqCOFINS.Value = value; }
        }

        public string CSTAjuste
        {
            get { return _CSTAjuste.GetString(); }
            set { _CSTAjuste.Value = value; }
        }

        public int TipoDocumento
        {
            get { return _TipoDocumento.GetInt32(); }
            set { _TipoDocumento.Value = value; }
        }

        /// <summary>
        /// Modelo is the last column in this class; the M215/M615 class adds two more after it.
        /// </summary>
        public string Modelo
        {
            get { return _Modelo.GetString(); }
            set { _Modelo.Value = value; }
        }
    }
}
