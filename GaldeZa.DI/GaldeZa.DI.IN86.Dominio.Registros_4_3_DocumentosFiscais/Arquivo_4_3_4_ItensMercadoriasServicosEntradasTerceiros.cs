/*
 * Maps a fiscal document item record to a database table through the TableAdapter base class. The
 * record's columns include document model, series, number and issue date, item number, CFOP,
 * quantities, and IPI and ICMS amounts. Each column is declared three times: its name in
 * FieldsName, its display label in FieldsDescription, and a private TableAdapterField that joins
 * the two with a DbType or a single number. Public properties read through the field's typed
 * getters and write by assigning the field's Value, so the field objects hold the instance's
 * column values. The parameterless constructor hands the name from Definition to the base class,
 * while the copy constructor fills a new instance from an existing one through the inherited
 * CopyBy.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.IN86.Dominio.Registros_4_3_DocumentosFiscais
{
    /// <summary>
    /// Subclass of TableAdapter in which every column is a private TableAdapterField paired with a
    /// public property of the same name; the class adds no methods of its own.
    /// </summary>
    public class Arquivo_4_3_4_ItensMercadoriasServicosEntradasTerceiros : TableAdapter
    {
        /// <summary>
        /// Serves only as a holder for the static table name; nothing in this class creates an
        /// instance of it.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Read only by the parameterless constructor, which passes it to TableAdapter as the
            /// table name, so renaming it changes the name the base class receives.
            /// </summary>
            public static readonly string TableName = "Arquivo_4_3_4_ItensMercadoriasServicosEntradasTerceiros";
        }

        /// <summary>
        /// Column names, one per property; each string is spelled exactly like its member and
        /// property name, so other code can refer to a column without repeating a literal. Because
        /// these are static readonly rather than const, other assemblies read the value at run time
        /// instead of keeping a copy fixed when they were compiled.
        /// </summary>
        public struct FieldsName
        {
            /// <summary>
            /// Id is the only column whose field below is built with extra numeric and boolean
            /// arguments.
            /// </summary>
            public static readonly string Id = "Id";
            public static readonly string IN86ApuracaoId = "IN86ApuracaoId";
            /// <summary>
            /// Integer column named after the Arquivo_4_3_3 record type; like IN86ApuracaoId it is
            /// declared as Int32 and read through GetInt32.
            /// </summary>
            public static readonly string Arquivo_4_3_3_ArquivoMestreMercServEntradasTerceirosId = "Arquivo_4_3_3_ArquivoMestreMercServEntradasTerceirosId";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string ModeloDocumento = "ModeloDocumento";
            public static readonly string SerieSubserie = "SerieSubserie";
            public static readonly string NumeroDocumento = "NumeroDocumento";
            public static readonly string DataEmissaoDocumento = "DataEmissaoDocumento";
            public static readonly string CodParticipante = "CodParticipante";
            public static readonly string NumeroItem = "NumeroItem";
            public static readonly string CodMercadoriaServico = "CodMercadoriaServico";
            public static readonly string DescricaoComplementar = "DescricaoComplementar";
            public static readonly string CFOP = "CFOP";
            public static readonly string NaturezaOperacao = "NaturezaOperacao";
            public static readonly string ClassificacaoFiscalMercadoria = "ClassificacaoFiscalMercadoria";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string Unidade = "Unidade";
            public static readonly string ValorUnitario = "ValorUnitario";
            public static readonly string ValorTotalItem = "ValorTotalItem";
            public static readonly string ValorDescontoItem = "ValorDescontoItem";
            public static readonly string IndicadorTributacaoIPI = "IndicadorTributacaoIPI";
            public static readonly string AliquotaIPI = "AliquotaIPI";
            public static readonly string BaseCalculoIPI = "BaseCalculoIPI";
            public static readonly string ValorIPI = "ValorIPI";
            public static readonly string SituacaoTributariaEstadual = "SituacaoTributariaEstadual";
            public static readonly string IndicadorTributacaoICMS = "IndicadorTributacaoICMS";
            public static readonly string AliquotaICMS = "AliquotaICMS";
            public static readonly string BaseCalculoICMSProprio = "BaseCalculoICMSProprio";
            public static readonly string ValorICMSProprio = "ValorICMSProprio";
            public static readonly string BaseCalculoICMSST = "BaseCalculoICMSST";
            public static readonly string ValorICMSST = "ValorICMSST";
            public static readonly string IndicadorMovimentacaoFisicaMercadoria = "IndicadorMovimentacaoFisicaMercadoria";
            public static readonly string CodSituacaoTributariaIPI = "CodSituacaoTributariaIPI";
            public static readonly string ObjType = "ObjType";
        }

        /// <summary>
        /// Display labels paired member by member with FieldsName; both structs must keep the same
        /// members, because each field below takes one string from each. Id, IN86ApuracaoId, the
        /// Arquivo_4_3_3 id, CFOP, Quantidade and Unidade reuse the column name as the label; the
        /// others are spaced, accented Portuguese text.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string IN86ApuracaoId = "IN86ApuracaoId";
            public static readonly string Arquivo_4_3_3_ArquivoMestreMercServEntradasTerceirosId = "Arquivo_4_3_3_ArquivoMestreMercServEntradasTerceirosId";
            /// <summary>
            /// The DocEntry label shares no text with its column name, so any lookup by label must
            /// use this exact string.
            /// </summary>
            public static readonly string DocEntry = "N° Interno";
            public static readonly string ModeloDocumento = "Modelo Documento";
            public static readonly string SerieSubserie = "Serie Subserie";
            public static readonly string NumeroDocumento = "Numero Documento";
            public static readonly string DataEmissaoDocumento = "Data Emissão Documento";
            public static readonly string CodParticipante = "Código Participante";
            public static readonly string NumeroItem = "Numero Item";
            public static readonly string CodMercadoriaServico = "Código Mercadoria Servico";
            public static readonly string DescricaoComplementar = "Descricão Complementar";
            public static readonly string CFOP = "CFOP";
            public static readonly string NaturezaOperacao = "Natureza Operacão";
            public static readonly string ClassificacaoFiscalMercadoria = "Classificacão Fiscal Mercadoria";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string Unidade = "Unidade";
            public static readonly string ValorUnitario = "Valor Unitário";
            public static readonly string ValorTotalItem = "Valor Total Item";
            public static readonly string ValorDescontoItem = "Valor Desconto do Item";
            public static readonly string IndicadorTributacaoIPI = "Indicador Tributacão IPI";
            public static readonly string AliquotaIPI = "Aliq. IPI";
            public static readonly string BaseCalculoIPI = "Base Cálculo IPI";
            public static readonly string ValorIPI = "Valor IPI";
            public static readonly string SituacaoTributariaEstadual = "Situacão Tributaria Estadual";
            public static readonly string IndicadorTributacaoICMS = "Indicador Tributacão ICMS";
            public static readonly string AliquotaICMS = "Aliq. ICMS";
            public static readonly string BaseCalculoICMSProprio = "Base Calculo ICMS Próprio";
            public static readonly string ValorICMSProprio = "Valor ICMS Próprio";
            public static readonly string BaseCalculoICMSST = "Base Calculo ICMSST";
            public static readonly string ValorICMSST = "Valor ICMSST";
            public static readonly string IndicadorMovimentacaoFisicaMercadoria = "Indicador Movimentacão Fisica Mercadoria";
            public static readonly string CodSituacaoTributariaIPI = "CodSituacão Tributaria IPI";
            public static readonly string ObjType = "Tipo Objeto";
        }

        /// <summary>
        /// Id alone gets 11, 0 and two true arguments after its DbType; every other field uses a
        /// shorter constructor. The order of these declarations follows FieldsName.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _IN86ApuracaoId = new TableAdapterField(FieldsName.IN86ApuracaoId, FieldsDescription.IN86ApuracaoId, DbType.Int32);
        private TableAdapterField _Arquivo_4_3_3_ArquivoMestreMercServEntradasTerceirosId = new TableAdapterField(FieldsName.Arquivo_4_3_3_ArquivoMestreMercServEntradasTerceirosId, FieldsDescription.Arquivo_4_3_3_ArquivoMestreMercServEntradasTerceirosId, DbType.Int32);
        private TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        /// <summary>
        /// String columns are created with a single number instead of a DbType, and every one of
        /// them is read back through GetString. The numbers range from 1 to 45: for example,
        /// ModeloDocumento gets 2, CodParticipante 14 and DescricaoComplementar 45, while the three
        /// Indicador columns get 1.
        /// </summary>
        private TableAdapterField _ModeloDocumento = new TableAdapterField(FieldsName.ModeloDocumento, FieldsDescription.ModeloDocumento, 2);
        private TableAdapterField _SerieSubserie = new TableAdapterField(FieldsName.SerieSubserie, FieldsDescription.SerieSubserie, 5);
        private TableAdapterField _NumeroDocumento = new TableAdapterField(FieldsName.NumeroDocumento, FieldsDescription.NumeroDocumento, DbType.Int32);
        /// <summary>
        /// The only DateTime column; its property converts through GetDateTime.
        /// </summary>
        private TableAdapterField _DataEmissaoDocumento = new TableAdapterField(FieldsName.DataEmissaoDocumento, FieldsDescription.DataEmissaoDocumento, DbType.DateTime);
        private TableAdapterField _CodParticipante = new TableAdapterField(FieldsName.CodParticipante, FieldsDescription.CodParticipante, 14);
        private TableAdapterField _NumeroItem = new TableAdapterField(FieldsName.NumeroItem, FieldsDescription.NumeroItem, DbType.Int32);
        private TableAdapterField _CodMercadoriaServico = new TableAdapterField(FieldsName.CodMercadoriaServico, FieldsDescription.CodMercadoriaServico, 20);
        private TableAdapterField _DescricaoComplementar = new TableAdapterField(FieldsName.DescricaoComplementar, FieldsDescription.DescricaoComplementar, 45);
        private TableAdapterField _CFOP = new TableAdapterField(FieldsName.CFOP, FieldsDescription.CFOP, 4);
        private TableAdapterField _NaturezaOperacao = new TableAdapterField(FieldsName.NaturezaOperacao, FieldsDescription.NaturezaOperacao, 6);
        private TableAdapterField _ClassificacaoFiscalMercadoria = new TableAdapterField(FieldsName.ClassificacaoFiscalMercadoria, FieldsDescription.ClassificacaoFiscalMercadoria, 8);
        /// <summary>
        /// Decimal columns take two numbers after DbType.Decimal. The first number is 17 for every
        /// amount and 5 for AliquotaIPI and AliquotaICMS. The second number is 3 here, 4 for
        /// ValorUnitario, and 2 for all the others.
        /// </summary>
        private TableAdapterField _Quantidade = new TableAdapterField(FieldsName.Quantidade, FieldsDescription.Quantidade, DbType.Decimal, 17, 3);
        private TableAdapterField _Unidade = new TableAdapterField(FieldsName.Unidade, FieldsDescription.Unidade, 3);
        private TableAdapterField _ValorUnitario = new TableAdapterField(FieldsName.ValorUnitario, FieldsDescription.ValorUnitario, DbType.Decimal, 17, 4);
        private TableAdapterField _ValorTotalItem = new TableAdapterField(FieldsName.ValorTotalItem, FieldsDescription.ValorTotalItem, DbType.Decimal, 17, 2);
        private TableAdapterField _ValorDescontoItem = new TableAdapterField(FieldsName.ValorDescontoItem, FieldsDescription.ValorDescontoItem, DbType.Decimal, 17, 2);
        private TableAdapterField _IndicadorTributacaoIPI = new TableAdapterField(FieldsName.IndicadorTributacaoIPI, FieldsDescription.IndicadorTributacaoIPI, 1);
        private TableAdapterField _AliquotaIPI = new TableAdapterField(FieldsName.AliquotaIPI, FieldsDescription.AliquotaIPI, DbType.Decimal, 5, 2);
        private TableAdapterField _BaseCalculoIPI = new TableAdapterField(FieldsName.BaseCalculoIPI, FieldsDescription.BaseCalculoIPI, DbType.Decimal, 17, 2);
        private TableAdapterField _ValorIPI = new TableAdapterField(FieldsName.ValorIPI, FieldsDescription.ValorIPI, DbType.Decimal, 17, 2);
        private TableAdapterField _SituacaoTributariaEstadual = new TableAdapterField(FieldsName.SituacaoTributariaEstadual, FieldsDescription.SituacaoTributariaEstadual, 3);
        private TableAdapterField _IndicadorTributacaoICMS = new TableAdapterField(FieldsName.IndicadorTributacaoICMS, FieldsDescription.IndicadorTributacaoICMS, 1);
        private TableAdapterField _AliquotaICMS = new TableAdapterField(FieldsName.AliquotaICMS, FieldsDescription.AliquotaICMS, DbType.Decimal, 5, 2);
        private TableAdapterField _BaseCalculoICMSProprio = new TableAdapterField(FieldsName.BaseCalculoICMSProprio, FieldsDescription.BaseCalculoICMSProprio, DbType.Decimal, 17, 2);
        private TableAdapterField _ValorICMSProprio = new TableAdapterField(FieldsName.ValorICMSProprio, FieldsDescription.ValorICMSProprio, DbType.Decimal, 17, 2);
        private TableAdapterField _BaseCalculoICMSST = new TableAdapterField(FieldsName.BaseCalculoICMSST, FieldsDescription.BaseCalculoICMSST, DbType.Decimal, 17, 2);
        private TableAdapterField _ValorICMSST = new TableAdapterField(FieldsName.ValorICMSST, FieldsDescription.ValorICMSST, DbType.Decimal, 17, 2);
        private TableAdapterField _IndicadorMovimentacaoFisicaMercadoria = new TableAdapterField(FieldsName.IndicadorMovimentacaoFisicaMercadoria, FieldsDescription.IndicadorMovimentacaoFisicaMercadoria, 1);
        private TableAdapterField _CodSituacaoTributariaIPI = new TableAdapterField(FieldsName.CodSituacaoTributariaIPI, FieldsDescription.CodSituacaoTributariaIPI, 2);
        /// <summary>
        /// Last field; adding a column means adding a FieldsName entry, a FieldsDescription entry,
        /// a field here and a property below, all under the same name.
        /// </summary>
        private TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);

        /// <summary>
        /// Passes the table name and false to TableAdapter; nothing else in this class sets or
        /// reads that flag.
        /// </summary>
        public Arquivo_4_3_4_ItensMercadoriasServicosEntradasTerceiros() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// The copy constructor has no explicit base call, so C# runs TableAdapter's parameterless
        /// constructor, and Definition.TableName is not passed on this path. The field initializers
        /// above still run first, so every field exists before CopyBy is reached.
        /// </summary>
        public Arquivo_4_3_4_ItensMercadoriasServicosEntradasTerceiros(Arquivo_4_3_4_ItensMercadoriasServicosEntradasTerceiros arquivo_4_3_4_ItensMercadoriasServicosEntradasTerceiros)
        {
            // Hands the source instance to the inherited CopyBy; nothing here checks the argument
            // for null before passing it on.
            CopyBy(arquivo_4_3_4_ItensMercadoriasServicosEntradasTerceiros);
        }

        /// <summary>
        /// Every getter converts through a typed accessor of its field (GetInt32, GetDecimal,
        /// GetString or GetDateTime), and every setter assigns the value to the field's Value. As a
        /// result, a property always reflects whatever its field currently holds, including values
        /// set through CopyBy.
        /// </summary>
        public int Id { get { return _Id.GetInt32(); } set { _Id.Value = value; } }
        public int IN86ApuracaoId { get { return _IN86ApuracaoId.GetInt32(); } set { _IN86ApuracaoId.Value = value; } }
        public int Arquivo_4_3_3_ArquivoMestreMercServEntradasTerceirosId { get { return _Arquivo_4_3_3_ArquivoMestreMercServEntradasTerceirosId.GetInt32(); } set { _Arquivo_4_3_3_ArquivoMestreMercServEntradasTerceirosId.Value = value; } }
        public decimal DocEntry { get { return _DocEntry.GetDecimal(); } set { _DocEntry.Value = value; } }
        /// <summary>
        /// String properties return the field content through GetString; nothing in this class
        /// trims or pads a value to the number given at the field's declaration.
        /// </summary>
        public string ModeloDocumento { get { return _ModeloDocumento.GetString(); } set { _ModeloDocumento.Value = value; } }
        public string SerieSubserie { get { return _SerieSubserie.GetString(); } set { _SerieSubserie.Value = value; } }
        public int NumeroDocumento { get { return _NumeroDocumento.GetInt32(); } set { _NumeroDocumento.Value = value; } }
        public DateTime DataEmissaoDocumento { get { return _DataEmissaoDocumento.GetDateTime(); } set { _DataEmissaoDocumento.Value = value; } }
        public string CodParticipante { get { return _CodParticipante.GetString(); } set { _CodParticipante.Value = value; } }
        public int NumeroItem { get { return _NumeroItem.GetInt32(); } set { _NumeroItem.Value = value; } }
        public string CodMercadoriaServico { get { return _CodMercadoriaServico.GetString(); } set { _CodMercadoriaServico.Value = value; } }
        public string DescricaoComplementar { get { return _DescricaoComplementar.GetString(); } set { _DescricaoComplementar.Value = value; } }
        public string CFOP { get { return _CFOP.GetString(); } set { _CFOP.Value = value; } }
        public string NaturezaOperacao { get { return _NaturezaOperacao.GetString(); } set { _NaturezaOperacao.Value = value; } }
        public string ClassificacaoFiscalMercadoria { get { return _ClassificacaoFiscalMercadoria.GetString(); } set { _ClassificacaoFiscalMercadoria.Value = value; } }
        /// <summary>
        /// The getter returns the field through GetDecimal, so the value comes back as decimal even
        /// though the field was declared with a second number of 3 rather than 2.
        /// </summary>
        public decimal Quantidade { get { return _Quantidade.GetDecimal(); } set { _Quantidade.Value = value; } }
        public string Unidade { get { return _Unidade.GetString(); } set { _Unidade.Value = value; } }
        public decimal ValorUnitario { get { return _ValorUnitario.GetDecimal(); } set { _ValorUnitario.Value = value; } }
        public decimal ValorTotalItem { get { return _ValorTotalItem.GetDecimal(); } set { _ValorTotalItem.Value = value; } }
        public decimal ValorDescontoItem { get { return _ValorDescontoItem.GetDecimal(); } set { _ValorDescontoItem.Value = value; } }
        public string IndicadorTributacaoIPI { get { return _IndicadorTributacaoIPI.GetString(); } set { _IndicadorTributacaoIPI.Value = value; } }
        public decimal AliquotaIPI { get { return _AliquotaIPI.GetDecimal(); } set { _AliquotaIPI.Value = value; } }
        public decimal BaseCalculoIPI { get { return _BaseCalculoIPI.GetDecimal(); } set { _BaseCalculoIPI.Value = value; } }
        public decimal ValorIPI { get { return _ValorIPI.GetDecimal(); } set { _ValorIPI.Value = value; } }
        public string SituacaoTributariaEstadual { get { return _SituacaoTributariaEstadual.GetString(); } set { _SituacaoTributariaEstadual.Value = value; } }
        public string IndicadorTributacaoICMS { get { return _IndicadorTributacaoICMS.GetString(); } set { _IndicadorTributacaoICMS.Value = value; } }
        public decimal AliquotaICMS { get { return _AliquotaICMS.GetDecimal(); } set { _AliquotaICMS.Value = value; } }
        public decimal BaseCalculoICMSProprio { get { return _BaseCalculoICMSProprio.GetDecimal(); } set { _BaseCalculoICMSProprio.Value = value; } }
        public decimal ValorICMSProprio { get { return _ValorICMSProprio.GetDecimal(); } set { _ValorICMSProprio.Value = value; } }
        public decimal BaseCalculoICMSST { get { return _BaseCalculoICMSST.GetDecimal(); } set { _BaseCalculoICMSST.Value = value; } }
        public decimal ValorICMSST { get { return _ValorICMSST.GetDecimal(); } set { _ValorICMSST.Value = value; } }
        public string IndicadorMovimentacaoFisicaMercadoria { get { return _IndicadorMovimentacaoFisicaMercadoria.GetString(); } set { _IndicadorMovimentacaoFisicaMercadoria.Value = value; } }
        public string CodSituacaoTributariaIPI { get { return _CodSituacaoTributariaIPI.GetString(); } set { _CodSituacaoTributariaIPI.Value = value; } }
        /// <summary>
        /// ObjType is read through GetInt32 like the other Int32 columns.
        /// </summary>
        public int ObjType { get { return _ObjType.GetInt32(); } set { _ObjType.Value = value; } }
    }
}
