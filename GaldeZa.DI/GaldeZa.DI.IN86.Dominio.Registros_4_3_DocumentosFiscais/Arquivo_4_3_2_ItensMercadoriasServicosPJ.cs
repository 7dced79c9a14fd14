/*
 * Maps one row of the Arquivo_4_3_2_ItensMercadoriasServicosPJ table onto typed properties through
 * the TableAdapter base class. Each column is held by a private TableAdapterField, which is built
 * from a name in FieldsName, a label in FieldsDescription and either a DbType or a single integer.
 * Each public property reads its field with a typed getter and writes it by assigning Value, so
 * all of the record's state lives in those field objects. The default constructor gives the base
 * the table name from Definition. The copy constructor instead fills the new instance from an
 * existing record through CopyBy.
 */
using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.IN86.Dominio.Registros_4_3_DocumentosFiscais
{
    /// <summary>
    /// A record object whose properties are thin typed views over the TableAdapterField instances
    /// declared below; the class keeps no other state of its own.
    /// </summary>
    public class Arquivo_4_3_2_ItensMercadoriasServicosPJ : TableAdapter
    {
        #region Fields
        /// <summary>
        /// _Id is the only field given two extra boolean arguments after its 11 and 0. What those
        /// flags switch on is decided inside TableAdapterField, so copy them exactly when adding a
        /// similar column.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Whole-number link columns such as this one and the next pass only a DbType and no size
        /// numbers. Their properties read them back with GetInt32.
        /// </summary>
        private TableAdapterField _IN86ApuracaoId = new TableAdapterField(FieldsName.IN86ApuracaoId, FieldsDescription.IN86ApuracaoId, DbType.Int32);
        private TableAdapterField _Arquivo_4_3_1_MestreMercadoriasServicosPJId = new TableAdapterField(FieldsName.Arquivo_4_3_1_MestreMercadoriasServicosPJId, FieldsDescription.Arquivo_4_3_1_MestreMercadoriasServicosPJId, DbType.Int32);
        private TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        /// <summary>
        /// String columns use the overload that takes one integer in place of a DbType. Every
        /// string property below has one of these fields, and the integers used across them are 1,
        /// 2, 3, 4, 5, 6, 8, 20 and 45.
        /// </summary>
        private TableAdapterField _IndicadorMovimento = new TableAdapterField(FieldsName.IndicadorMovimento, FieldsDescription.IndicadorMovimento, 1);
        private TableAdapterField _ModeloDocumento = new TableAdapterField(FieldsName.ModeloDocumento, FieldsDescription.ModeloDocumento, 2);
        private TableAdapterField _SerieSubserie = new TableAdapterField(FieldsName.SerieSubserie, FieldsDescription.SerieSubserie, 5);
        private TableAdapterField _NumeroDocumento = new TableAdapterField(FieldsName.NumeroDocumento, FieldsDescription.NumeroDocumento, DbType.Int32);
        /// <summary>
        /// DataEmissaoDocumento is the only column declared as DbType.DateTime, and its property
        /// reads it back with GetDateTime.
        /// </summary>
        private TableAdapterField _DataEmissaoDocumento = new TableAdapterField(FieldsName.DataEmissaoDocumento, FieldsDescription.DataEmissaoDocumento, DbType.DateTime);
        private TableAdapterField _NumeroItem = new TableAdapterField(FieldsName.NumeroItem, FieldsDescription.NumeroItem, DbType.Int32);
        private TableAdapterField _CodMercadoriaServico = new TableAdapterField(FieldsName.CodMercadoriaServico, FieldsDescription.CodMercadoriaServico,20);
        private TableAdapterField _DescricaoComplementar = new TableAdapterField(FieldsName.DescricaoComplementar, FieldsDescription.DescricaoComplementar, 45);
        private TableAdapterField _CFOP = new TableAdapterField(FieldsName.CFOP, FieldsDescription.CFOP, 4);
        private TableAdapterField _CodNaturezaOperacao = new TableAdapterField(FieldsName.CodNaturezaOperacao, FieldsDescription.CodNaturezaOperacao, 6);
        private TableAdapterField _ClassificacaoFiscalMercadoria = new TableAdapterField(FieldsName.ClassificacaoFiscalMercadoria, FieldsDescription.ClassificacaoFiscalMercadoria, 8);
        /// <summary>
        /// Decimal columns pass two integers after DbType.Decimal. Quantidade uses 17 and 3,
        /// ValorUnitario uses 17 and 4, the money amounts use 17 and 2, and the two rate columns
        /// use 5 and 2. Keep any new decimal column in step with the stored column.
        /// </summary>
        private TableAdapterField _Quantidade = new TableAdapterField(FieldsName.Quantidade, FieldsDescription.Quantidade, DbType.Decimal, 17, 3);
        private TableAdapterField _Unidade = new TableAdapterField(FieldsName.Unidade, FieldsDescription.Unidade, 3);
        private TableAdapterField _ValorUnitario = new TableAdapterField(FieldsName.ValorUnitario, FieldsDescription.ValorUnitario, DbType.Decimal, 17, 4);
        private TableAdapterField _ValorTotalItem = new TableAdapterField(FieldsName.ValorTotalItem, FieldsDescription.ValorTotalItem, DbType.Decimal, 17, 2);
        private TableAdapterField _ValorDescontoItem = new TableAdapterField(FieldsName.ValorDescontoItem, FieldsDescription.ValorDescontoItem, DbType.Decimal, 17, 2);
        private TableAdapterField _IndicadorTributacaoIPI = new TableAdapterField(FieldsName.IndicadorTributacaoIPI, FieldsDescription.IndicadorTributacaoIPI, 1);
        /// <summary>
        /// AliquotaIPI here and AliquotaICMS further down are the only decimal fields whose first
        /// number is 5 instead of 17.
        /// </summary>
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
        /// Fields, FieldsName entries, FieldsDescription entries and properties are all listed in
        /// the same column order, ending with ObjType. Keeping that order makes it easy to check
        /// that the four lists still match.
        /// </summary>
        private TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        #endregion Fields

        #region Properties
        /// <summary>
        /// Definition only holds the table name as a static value. Because it is static readonly
        /// rather than const, other assemblies read it at run time instead of copying it in when
        /// they compile.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// This is the name the default constructor passes to TableAdapter, so it has to match
            /// the stored table.
            /// </summary>
            public static readonly string TableName = "Arquivo_4_3_2_ItensMercadoriasServicosPJ";
        }

        /// <summary>
        /// FieldsName gives each column's name, and each entry is the first argument of the
        /// matching TableAdapterField. Every entry is spelled exactly like the property it backs,
        /// which keeps lookups by column name and by property name the same.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string IN86ApuracaoId = "IN86ApuracaoId";
            public static readonly string Arquivo_4_3_1_MestreMercadoriasServicosPJId = "Arquivo_4_3_1_MestreMercadoriasServicosPJId";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string IndicadorMovimento = "IndicadorMovimento";
            public static readonly string ModeloDocumento = "ModeloDocumento";
            public static readonly string SerieSubserie = "SerieSubserie";
            public static readonly string NumeroDocumento = "NumeroDocumento";
            public static readonly string DataEmissaoDocumento = "DataEmissaoDocumento";
            public static readonly string NumeroItem = "NumeroItem";
            public static readonly string CodMercadoriaServico = "CodMercadoriaServico";
            public static readonly string DescricaoComplementar = "DescricaoComplementar";
            public static readonly string CFOP = "CFOP";
            public static readonly string CodNaturezaOperacao = "CodNaturezaOperacao";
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
        /// FieldsDescription holds the readable label for each column, which is passed as the
        /// second TableAdapterField argument. The first three entries just repeat the column name.
        /// The rest are Portuguese labels, some shortened, such as Alíq. for the rate columns.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string IN86ApuracaoId = "IN86ApuracaoId";
            public static readonly string Arquivo_4_3_1_MestreMercadoriasServicosPJId = "Arquivo_4_3_1_MestreMercadoriasServicosPJId";
            /// <summary>
            /// Labels contain non-ASCII characters such as the degree-like ordinal sign and
            /// accented letters, so the source file's encoding must keep them unchanged or the
            /// labels will be garbled.
            /// </summary>
            public static readonly string DocEntry = "N° Interno";
            public static readonly string IndicadorMovimento = "Indicador Movimento";
            public static readonly string ModeloDocumento = "Modelo";
            public static readonly string SerieSubserie = "Série";
            public static readonly string NumeroDocumento = "N° Documento";
            public static readonly string DataEmissaoDocumento = "Data Emissão";
            public static readonly string NumeroItem = "N° Item";
            public static readonly string CodMercadoriaServico = "Código Mercadoria Serviço";
            public static readonly string DescricaoComplementar = "Descricão Complementar";
            public static readonly string CFOP = "CFOP";
            public static readonly string CodNaturezaOperacao = "Código Natureza Operacão";
            public static readonly string ClassificacaoFiscalMercadoria = "Classificacão Fiscal Mercadoria";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string Unidade = "Unidade";
            public static readonly string ValorUnitario = "Valor Unitario";
            public static readonly string ValorTotalItem = "Valor Total Item";
            public static readonly string ValorDescontoItem = "Valor Desconto Item";
            public static readonly string IndicadorTributacaoIPI = "Indicador Tributacão IPI";
            public static readonly string AliquotaIPI = "Alíq. IPI";
            public static readonly string BaseCalculoIPI = "Base Calculo IPI";
            public static readonly string ValorIPI = "Valor IPI";
            public static readonly string SituacaoTributariaEstadual = "Situacão Tributária Estadual";
            public static readonly string IndicadorTributacaoICMS = "Indicador Tributacão ICMS";
            public static readonly string AliquotaICMS = "Alíq. ICMS";
            public static readonly string BaseCalculoICMSProprio = "Base Calculo ICMS Próprio";
            public static readonly string ValorICMSProprio = "Valor ICMS Próprio";
            public static readonly string BaseCalculoICMSST = "Base Calculo ICMSST";
            public static readonly string ValorICMSST = "Valor ICMSST";
            public static readonly string IndicadorMovimentacaoFisicaMercadoria = "Indicador Movimentacão Fisica Mercadoria";
            public static readonly string CodSituacaoTributariaIPI = "Código Situacão Tributária IPI";
            /// <summary>
            /// ObjType is the one column whose label differs in wording from its name without being
            /// a spaced-out version of it.
            /// </summary>
            public static readonly string ObjType = "Tipo Objeto";
        }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// In C#, instance field initializers run before the base constructor call. So every
        /// TableAdapterField above already exists when TableAdapter receives the table name and the
        /// false argument.
        /// </summary>
        public Arquivo_4_3_2_ItensMercadoriasServicosPJ() : base(Definition.TableName, false) { }


        /// <summary>
        /// This constructor chains implicitly to the base's parameterless constructor, not to the
        /// one given Definition.TableName. It then fills this instance by handing the given record
        /// to CopyBy.
        /// </summary>
        public Arquivo_4_3_2_ItensMercadoriasServicosPJ(Arquivo_4_3_2_ItensMercadoriasServicosPJ arquivo_4_3_2_ItensMercadoriasServicosPJ)
        {
            CopyBy(arquivo_4_3_2_ItensMercadoriasServicosPJ);
        }
        #endregion Constructors

        #region MyRegion
        /// <summary>
        /// Each property passes straight through. The getter calls the field's typed getter and the
        /// setter stores the value in Value, so this class does no validation, trimming or rounding
        /// of its own.
        /// </summary>
        public int Id { get => _Id.GetInt32(); set => _Id.Value = value; }
        public int IN86ApuracaoId { get => _IN86ApuracaoId.GetInt32(); set => _IN86ApuracaoId.Value = value; }
        public int Arquivo_4_3_1_MestreMercadoriasServicosPJId { get => this._Arquivo_4_3_1_MestreMercadoriasServicosPJId.GetInt32(); set => this._Arquivo_4_3_1_MestreMercadoriasServicosPJId.Value = value; }
        public decimal DocEntry { get => _DocEntry.GetDecimal(); set => _DocEntry.Value = value; }
        /// <summary>
        /// String properties do not cut values to the integer given to their field. Any length
        /// handling is left to TableAdapterField or to whatever writes the row.
        /// </summary>
        public string IndicadorMovimento { get => _IndicadorMovimento.GetString(); set => _IndicadorMovimento.Value = value; }
        public string ModeloDocumento { get => _ModeloDocumento.GetString(); set => _ModeloDocumento.Value = value; }
        public string SerieSubserie { get => _SerieSubserie.GetString(); set => _SerieSubserie.Value = value; }
        public int NumeroDocumento { get => _NumeroDocumento.GetInt32(); set => _NumeroDocumento.Value = value; }
        /// <summary>
        /// Reading this goes through GetDateTime on the field. This class decides nothing about
        /// what comes back for a row where no date was set.
        /// </summary>
        public DateTime DataEmissaoDocumento { get => _DataEmissaoDocumento.GetDateTime(); set => _DataEmissaoDocumento.Value = value; }
        public int NumeroItem { get => _NumeroItem.GetInt32(); set => _NumeroItem.Value = value; }
        public string CodMercadoriaServico { get => _CodMercadoriaServico.GetString(); set => _CodMercadoriaServico.Value = value; }
        public string DescricaoComplementar { get => _DescricaoComplementar.GetString(); set => _DescricaoComplementar.Value = value; }
        public string CFOP { get => _CFOP.GetString(); set => _CFOP.Value = value; }
        public string CodNaturezaOperacao { get => _CodNaturezaOperacao.GetString(); set => _CodNaturezaOperacao.Value = value; }
        public string ClassificacaoFiscalMercadoria { get => _ClassificacaoFiscalMercadoria.GetString(); set => _ClassificacaoFiscalMercadoria.Value = value; }
        /// <summary>
        /// Decimal setters hand the value on unchanged, so a value with more decimal places than
        /// the field's second number is not rounded here.
        /// </summary>
        public decimal Quantidade { get => _Quantidade.GetDecimal(); set => _Quantidade.Value = value; }
        public string Unidade { get => _Unidade.GetString(); set => _Unidade.Value = value; }
        public decimal ValorUnitario { get => _ValorUnitario.GetDecimal(); set => _ValorUnitario.Value = value; }
        public decimal ValorTotalItem { get => _ValorTotalItem.GetDecimal(); set => _ValorTotalItem.Value = value; }
        public decimal ValorDescontoItem { get => _ValorDescontoItem.GetDecimal(); set => _ValorDescontoItem.Value = value; }
        public string IndicadorTributacaoIPI { get => _IndicadorTributacaoIPI.GetString(); set => _IndicadorTributacaoIPI.Value = value; }
        /// <summary>
        /// AliquotaIPI is kept apart from BaseCalculoIPI and ValorIPI. This class never derives one
        /// from the others, so callers must set all three consistently.
        /// </summary>
        public decimal AliquotaIPI { get => _AliquotaIPI.GetDecimal(); set => _AliquotaIPI.Value = value; }
        public decimal BaseCalculoIPI { get => _BaseCalculoIPI.GetDecimal(); set => _BaseCalculoIPI.Value = value; }
        public decimal ValorIPI { get => _ValorIPI.GetDecimal(); set => _ValorIPI.Value = value; }
        public string SituacaoTributariaEstadual { get => _SituacaoTributariaEstadual.GetString(); set => _SituacaoTributariaEstadual.Value = value; }
        public string IndicadorTributacaoICMS { get => _IndicadorTributacaoICMS.GetString(); set => _IndicadorTributacaoICMS.Value = value; }
        /// <summary>
        /// The ICMS group works the same way. AliquotaICMS, BaseCalculoICMSProprio,
        /// ValorICMSProprio, BaseCalculoICMSST and ValorICMSST are each stored as given, with no
        /// values computed between them.
        /// </summary>
        public decimal AliquotaICMS { get => _AliquotaICMS.GetDecimal(); set => _AliquotaICMS.Value = value; }
        public decimal BaseCalculoICMSProprio { get => _BaseCalculoICMSProprio.GetDecimal(); set => _BaseCalculoICMSProprio.Value = value; }
        public decimal ValorICMSProprio { get => _ValorICMSProprio.GetDecimal(); set => _ValorICMSProprio.Value = value; }
        public decimal BaseCalculoICMSST { get => _BaseCalculoICMSST.GetDecimal(); set => _BaseCalculoICMSST.Value = value; }
        public decimal ValorICMSST { get => _ValorICMSST.GetDecimal(); set => _ValorICMSST.Value = value; }
        /// <summary>
        /// Single-character indicator columns like this one are plain strings. Nothing in this
        /// class limits which codes may be stored.
        /// </summary>
        public string IndicadorMovimentacaoFisicaMercadoria { get => _IndicadorMovimentacaoFisicaMercadoria.GetString(); set => _IndicadorMovimentacaoFisicaMercadoria.Value = value; }
        public string CodSituacaoTributariaIPI { get => _CodSituacaoTributariaIPI.GetString(); set => _CodSituacaoTributariaIPI.Value = value; }
        /// <summary>
        /// Adding a column takes four matching edits: a field above, a FieldsName entry, a
        /// FieldsDescription entry and a property here. The field's constructor overload must also
        /// match the property's type and its Get method.
        /// </summary>
        public int ObjType { get => _ObjType.GetInt32(); set => _ObjType.Value = value; }
        #endregion MyRegion
    }
}
