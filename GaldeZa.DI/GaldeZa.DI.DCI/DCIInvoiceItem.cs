/*
 * Maps one row of the DCIInvoiceItem table onto typed properties, each backed by a
 * TableAdapterField, and keeps two in-memory child lists: Insumos (items of this same type whose
 * FatherID is this item's ID) and DocumentosDeEntada (entry documents whose ItemID is this item's
 * ID). FillInsumos and FillDocumentosDeEntrada load those children by querying on this.ID, so they
 * are meaningful once the item has its stored ID. Event handlers hooked in the constructor carry
 * the parent's writes to the children: after an add or update the children get this ID stamped on
 * them and are saved, and after a remove they are removed. ValidateFields checks a caller-chosen
 * set of columns by name and stops at the first InvalideLineException.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.DCI.Services;

namespace GaldeZa.DI.DCI
{
    /// <summary>
    /// Row type for the DCIInvoiceItem table. It also acts as its own child type, since an insumo
    /// is another DCIInvoiceItem linked through FatherID.
    /// </summary>
    public class DCIInvoiceItem : TableAdapter, IValidableItem
    {
        /// <summary>
        /// Primary key column. It is the only field built with two extra boolean flags after its
        /// type and lengths. FillInsumos and FillDocumentosDeEntrada read this value as the foreign
        /// key to query on, and the save handler stamps it onto the children.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Numeric fields built with two lengths after the DbType (here 11 and 0) expose a
        /// Precision that ValidateField compares digit counts against. String fields built with a
        /// single length expose a Size that ValidateField compares trimmed text length against.
        /// </summary>
        private TableAdapterField m_InvoiceID = new TableAdapterField(FieldsName.InvoiceID, FieldsDescription.InvoiceID, DbType.Int32);
        /// <summary>
        /// Holds the parent item's ID when this row is an insumo. FillInsumos queries on this
        /// column, and the parent's save handler overwrites it on every child.
        /// </summary>
        private TableAdapterField m_FatherID = new TableAdapterField(FieldsName.FatherID, FieldsDescription.FatherID, DbType.Int32);
        private TableAdapterField m_LineNum = new TableAdapterField(FieldsName.LineNum, FieldsDescription.LineNum, DbType.Int32, 3, 0);
        private TableAdapterField m_NCM = new TableAdapterField(FieldsName.NCM, FieldsDescription.NCM, DbType.Int32, 8, 0);
        /// <summary>
        /// Text fields such as this take a single length argument after the description.
        /// ValidateField checks the trimmed text against the field's Size.
        /// </summary>
        private TableAdapterField m_DescricaoNCM = new TableAdapterField(FieldsName.DescricaoNCM, FieldsDescription.DescricaoNCM, 254);
        private TableAdapterField m_CodigoProduto = new TableAdapterField(FieldsName.CodigoProduto, FieldsDescription.CodigoProduto, 100);
        private TableAdapterField m_DescricaoProduto = new TableAdapterField(FieldsName.DescricaoProduto, FieldsDescription.DescricaoProduto, 200);
        private TableAdapterField m_UnidadeComercial = new TableAdapterField(FieldsName.UnidadeComercial, FieldsDescription.UnidadeComercial, 20);
        private TableAdapterField m_QuantidadeComercial = new TableAdapterField(FieldsName.QuantidadeComercial, FieldsDescription.QuantidadeComercial, DbType.Decimal, 14, 5);
        private TableAdapterField m_ValorUnitario = new TableAdapterField(FieldsName.ValorUnitario, FieldsDescription.ValorUnitario, DbType.Decimal, 20, 7);
        private TableAdapterField m_QuantidadeEstatistica = new TableAdapterField(FieldsName.QuantidadeEstatistica, FieldsDescription.QuantidadeEstatistica, DbType.Decimal, 14, 5);
        private TableAdapterField m_UnidadeEstatistica = new TableAdapterField(FieldsName.UnidadeEstatistica, FieldsDescription.UnidadeEstatistica, 20);
        private TableAdapterField m_IPIDestacado = new TableAdapterField(FieldsName.IPIDestacado, FieldsDescription.IPIDestacado, DbType.Decimal, 15, 2);
        /// <summary>
        /// DiferenteTEC is a switch for validation. AliquotaII and FundamentacaoTEC are only
        /// checked by ValidateField while this flag is true.
        /// </summary>
        private TableAdapterField m_DiferenteTEC = new TableAdapterField(FieldsName.DiferenteTEC, FieldsDescription.DiferenteTEC, DbType.Boolean);
        /// <summary>
        /// DiferenteTIPI works the same way for AliquotaIPI and FundamentacaoTIPI.
        /// </summary>
        private TableAdapterField m_DiferenteTIPI = new TableAdapterField(FieldsName.DiferenteTIPI, FieldsDescription.DiferenteTIPI, DbType.Boolean);
        private TableAdapterField m_AliquotaII = new TableAdapterField(FieldsName.AliquotaII, FieldsDescription.AliquotaII, DbType.Decimal, 5, 2);
        private TableAdapterField m_FundamentacaoTEC = new TableAdapterField(FieldsName.FundamentacaoTEC, FieldsDescription.FundamentacaoTEC, 253);
        private TableAdapterField m_AliquotaIPI = new TableAdapterField(FieldsName.AliquotaIPI, FieldsDescription.AliquotaIPI, DbType.Decimal, 5, 2);
        private TableAdapterField m_FundamentacaoTIPI = new TableAdapterField(FieldsName.FundamentacaoTIPI, FieldsDescription.FundamentacaoTIPI, 253);
        private TableAdapterField m_QuantidadePorProduto = new TableAdapterField(FieldsName.QuantidadePorProduto, FieldsDescription.QuantidadePorProduto, DbType.Decimal, 14, 5);
        private TableAdapterField m_ValorPIS = new TableAdapterField(FieldsName.ValorPIS, FieldsDescription.ValorPIS, DbType.Decimal, 20, 7);
        private TableAdapterField m_ValorCOFINS = new TableAdapterField(FieldsName.ValorCOFINS, FieldsDescription.ValorCOFINS, DbType.Decimal, 20, 7);
        private TableAdapterField m_NumeroDCR = new TableAdapterField(FieldsName.NumeroDCR, FieldsDescription.NumeroDCR, DbType.Int64, 9, 0);
        /// <summary>
        /// The constructor gives this field lengths 11 and 0, but ValidateField checks NumeroDCRE
        /// against a fixed 12 characters rather than against this field's Precision.
        /// </summary>
        private TableAdapterField m_NumeroDCRE = new TableAdapterField(FieldsName.NumeroDCRE, FieldsDescription.NumeroDCRE, DbType.Int64, 11, 0);
        private TableAdapterField m_DCRCoeficienteReducao = new TableAdapterField(FieldsName.DCRCoeficienteReducao, FieldsDescription.DCRCoeficienteReducao, DbType.Decimal, 5, 2);
        private TableAdapterField m_DCRValorImpostoImportacao = new TableAdapterField(FieldsName.DCRValorImpostoImportacao, FieldsDescription.DCRValorImpostoImportacao, DbType.Decimal, 20, 7);
        /// <summary>
        /// This column is named DocumentoReducao, but the property that exposes it is
        /// TipoDocumentoReducao.
        /// </summary>
        private TableAdapterField m_DocumentoReducao = new TableAdapterField(FieldsName.DocumentoReducao, FieldsDescription.DocumentoReducao, DbType.Int32);
        private TableAdapterField m_ProdutoEstrangeiro = new TableAdapterField(FieldsName.ProdutoEstrangeiro, FieldsDescription.ProdutoEstrangeiro, DbType.Boolean);
        private TableAdapterField m_PIComPPB = new TableAdapterField(FieldsName.PIComPPB, FieldsDescription.PIComPPB, DbType.Boolean);
        private TableAdapterField m_PISemPPB = new TableAdapterField(FieldsName.PISemPPB, FieldsDescription.PISemPPB, DbType.Boolean);
        private TableAdapterField m_Nacional = new TableAdapterField(FieldsName.Nacional, FieldsDescription.Nacional, DbType.Boolean);
        private TableAdapterField m_Fonte = new TableAdapterField(FieldsName.Fonte, FieldsDescription.Fonte, 2);
        private TableAdapterField m_TipoItem = new TableAdapterField(FieldsName.TipoItem, FieldsDescription.TipoItem, 3);
        private TableAdapterField m_ItemClass = new TableAdapterField(FieldsName.ItemClass, FieldsDescription.ItemClass, DbType.Int32);
                
        /// <summary>
        /// DocEntry, the QtdDest columns, UltimaDataVenda and QuantidadeTotalUsada are built
        /// without lengths, and ValidateField has no branch for them. Passing their names to
        /// ValidateFields therefore checks nothing.
        /// </summary>
        private TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        private TableAdapterField m_QtdDest1 = new TableAdapterField(FieldsName.QtdDest1, FieldsDescription.QtdDest1, DbType.Decimal);
        private TableAdapterField m_QtdDest2 = new TableAdapterField(FieldsName.QtdDest2, FieldsDescription.QtdDest2, DbType.Decimal);
        private TableAdapterField m_QtdDest3 = new TableAdapterField(FieldsName.QtdDest3, FieldsDescription.QtdDest3, DbType.Decimal);
        private TableAdapterField m_QtdDest4 = new TableAdapterField(FieldsName.QtdDest4, FieldsDescription.QtdDest4, DbType.Decimal);
        private TableAdapterField m_UltimaDataVenda = new TableAdapterField(FieldsName.UltimaDataVenda, FieldsDescription.UltimaDataVenda, DbType.DateTime);
        private TableAdapterField m_QuantidadeTotalUsada = new TableAdapterField(FieldsName.QuantidadeTotalUsada, FieldsDescription.QuantidadeTotalUsada, DbType.Decimal);

        /// <summary>
        /// DCREItemPaiId is stored as its own column. Nothing in this class links it to Insumos,
        /// which are joined through FatherID only.
        /// </summary>
        private TableAdapterField m_DCREItemPaiId = new TableAdapterField(FieldsName.DCREItemPaiId, FieldsDescription.DCREItemPaiId, DbType.Int32);

        /// <summary>
        /// Column names used in three places: to build the fields above, as keys into Collumns when
        /// building queries, and as the strings callers pass to ValidateFields. Each value equals
        /// its member name, and ValidateField matches them case-sensitively.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string InvoiceID = "InvoiceID";
            public static readonly string FatherID = "FatherID";
            public static readonly string LineNum = "LineNum";
            public static readonly string NCM = "NCM";
            public static readonly string DescricaoNCM = "DescricaoNCM";
            public static readonly string CodigoProduto = "CodigoProduto";
            public static readonly string DescricaoProduto = "DescricaoProduto";
            public static readonly string UnidadeComercial = "UnidadeComercial";
            public static readonly string QuantidadeComercial = "QuantidadeComercial";
            public static readonly string ValorUnitario = "ValorUnitario";
            public static readonly string QuantidadeEstatistica = "QuantidadeEstatistica";
            public static readonly string UnidadeEstatistica = "UnidadeEstatistica";
            public static readonly string IPIDestacado = "IPIDestacado";
            public static readonly string DiferenteTEC = "DiferenteTEC";
            public static readonly string DiferenteTIPI = "DiferenteTIPI";
            public static readonly string AliquotaII = "AliquotaII";
            public static readonly string FundamentacaoTEC = "FundamentacaoTEC";
            public static readonly string AliquotaIPI = "AliquotaIPI";
            public static readonly string FundamentacaoTIPI = "FundamentacaoTIPI";
            public static readonly string QuantidadePorProduto = "QuantidadePorProduto";
            public static readonly string ValorPIS = "ValorPIS";
            public static readonly string ValorCOFINS = "ValorCOFINS";
            public static readonly string NumeroDCR = "NumeroDCR";
            public static readonly string NumeroDCRE = "NumeroDCRE";
            public static readonly string DCRCoeficienteReducao = "DCRCoeficienteReducao";
            public static readonly string DCRValorImpostoImportacao = "DCRValorImpostoImportacao";
            public static readonly string DocumentoReducao = "DocumentoReducao";
            public static readonly string ProdutoEstrangeiro = "ProdutoEstrangeiro";
            public static readonly string PIComPPB = "PIComPPB";
            public static readonly string PISemPPB = "PISemPPB";
            public static readonly string Nacional = "Nacional";
            public static readonly string Fonte = "Fonte";
            public static readonly string TipoItem = "TipoItem";
            public static readonly string ItemClass = "ItemClass";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string QtdDest1 = "QtdDest1";
            public static readonly string QtdDest2 = "QtdDest2";
            public static readonly string QtdDest3 = "QtdDest3";
            public static readonly string QtdDest4 = "QtdDest4";
            public static readonly string UltimaDataVenda = "UltimaDataVenda";
            public static readonly string QuantidadeTotalUsada = "QuantidadeTotalUsada";
            public static readonly string DCREItemPaiId = "DCREItemPaiId";
        }

        /// <summary>
        /// Human-readable labels placed into ValidateField's error messages. Some differ from the
        /// column name; for example, LineNum is reported as "Item" and DocEntry as "Nº Doc".
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string InvoiceID = "InvoiceID";
            public static readonly string FatherID = "FatherID";
            public static readonly string LineNum = "Item";
            public static readonly string NCM = "NCM";
            public static readonly string DescricaoNCM = "Descricao NCM";
            public static readonly string CodigoProduto = "Codigo do Produto";
            public static readonly string DescricaoProduto = "Descricao do Produto";
            public static readonly string UnidadeComercial = "Unidade Comercial";
            public static readonly string QuantidadeComercial = "Quantidade Comercial";
            public static readonly string ValorUnitario = "Valor Unitario";
            public static readonly string QuantidadeEstatistica = "Quantidade Estatistica";
            public static readonly string UnidadeEstatistica = "Unidade Estatistica";
            public static readonly string IPIDestacado = "IPI Destacado";
            public static readonly string DiferenteTEC = "Diferente TEC";
            public static readonly string DiferenteTIPI = "Diferente TIPI";
            public static readonly string AliquotaII = "Aliquota II";
            public static readonly string FundamentacaoTEC = "Fundamentacao TEC";
            public static readonly string AliquotaIPI = "Aliquota IPI";
            public static readonly string FundamentacaoTIPI = "Fundamentacao TIPI";
            public static readonly string QuantidadePorProduto = "Quantidade Por Produto";
            public static readonly string ValorPIS = "Valor PIS";
            public static readonly string ValorCOFINS = "Valor COFINS";
            public static readonly string NumeroDCR = "Numero DCR";
            public static readonly string NumeroDCRE = "Numero DCRE";
            public static readonly string DCRCoeficienteReducao = "DCRCoeficienteReducao";
            public static readonly string DCRValorImpostoImportacao = "DCRValorImpostoImportacao";
            public static readonly string DocumentoReducao = "DocumentoReducao";
            public static readonly string ProdutoEstrangeiro = "ProdutoEstrangeiro";
            public static readonly string PIComPPB = "PIComPPB";
            public static readonly string PISemPPB = "PISemPPB";
            public static readonly string Nacional = "Nacional";
            public static readonly string Fonte = "Fonte";
            public static readonly string TipoItem = "TipoItem";
            public static readonly string ItemClass = "ItemClass";
            public static readonly string DocEntry = "Nº Doc";
            public static readonly string QtdDest1 = "Qtd Dest 1";
            public static readonly string QtdDest2 = "Qtd Dest 2";
            public static readonly string QtdDest3 = "Qtd Dest 3";
            public static readonly string QtdDest4 = "Qtd Dest 4";
            public static readonly string UltimaDataVenda = "Ultima Data Venda";
            public static readonly string QuantidadeTotalUsada = "Quantidade Total Usada";
            public static readonly string DCREItemPaiId = "Nº Dcre Item Pai";
        }

        /// <summary>
        /// The base constructor receives the table name. Both child lists start empty, so a new
        /// item saves or removes no children until some are added or loaded.
        /// </summary>
        public DCIInvoiceItem()
            : base("DCIInvoiceItem")
        {
            Insumos = new List<DCIInvoiceItem>();
            DocumentosDeEntada = new List<DCIDocumentoDeEntrada>();

            // Add and update share one handler because both must push the current ID to the
            // children and save them. Removal gets its own handler.
            this.OnAfterAdd += new TableAdapterEventHandler(DCIInvoiceItem_OnAfterSave);
            this.OnAfterUpdate += new TableAdapterEventHandler(DCIInvoiceItem_OnAfterSave);
            this.OnAfterRemove += new TableAdapterEventHandler(DCIInvoiceItem_OnAfterRemove);
        }

        /// <summary>
        /// Removes every child held in the two in-memory lists. Children that were never loaded
        /// through FillInsumos or FillDocumentosDeEntrada are not in the lists, so this handler
        /// does not touch them.
        /// </summary>
        private void DCIInvoiceItem_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            Insumos.ForEach(c => c.Remove());
            DocumentosDeEntada.ForEach(c => c.Remove());
        }

        /// <summary>
        /// Runs after this row has been added or updated, so this.ID is read after the write. The
        /// order matters: the foreign keys are stamped first so SaveLines writes children that
        /// point at this item, and states are reset to Original last so that SaveLines still sees
        /// each child's pending state when it runs.
        /// </summary>
        private void DCIInvoiceItem_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            // Insumos are linked through FatherID and documents through ItemID. Both are
            // overwritten on every save, so any foreign key a caller sets by hand on a child is
            // replaced with this item's ID.
            Insumos.ForEach(c => c.FatherID = this.ID);
            DocumentosDeEntada.ForEach(c => c.ItemID = this.ID);

            // Insumos are saved before documents. Each call goes through the base class's
            // SaveLines with the child type as its generic argument.
            this.SaveLines<DCIInvoiceItem>(Insumos);
            this.SaveLines<DCIDocumentoDeEntrada>(DocumentosDeEntada);

            // Marks every child as Original after the save, including children that were in the
            // Removed state.
            Insumos.ForEach(c => c.StateRecord = eState.Original);
            DocumentosDeEntada.ForEach(c => c.StateRecord = eState.Original);
        }

        /// <summary>
        /// The typed properties below read through the field's Get method for their type and write
        /// by assigning the field's Value, so each property always reflects the underlying column.
        /// </summary>
        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        /// <summary>
        /// This property is spelled InvoiceId, while its column is InvoiceID.
        /// </summary>
        public int InvoiceId
        {
            get { return m_InvoiceID.GetInt32(); }
            set { m_InvoiceID.Value = value; }
        }

        /// <summary>
        /// This is the property the parent's save handler sets on each insumo.
        /// </summary>
        public int FatherID
        {
            get { return m_FatherID.GetInt32(); }
            set { m_FatherID.Value = value; }
        }

        public int LineNum
        {
            get { return m_LineNum.GetInt32(); }
            set { m_LineNum.Value = value; }
        }

        public int NCM
        {
            get { return m_NCM.GetInt32(); }
            set { m_NCM.Value = value; }
        }

        public string DescricaoNCM
        {
            get { return m_DescricaoNCM.GetString(); }
            set { m_DescricaoNCM.Value = value; }
        }

        public string CodigoProduto
        {
            get { return m_CodigoProduto.GetString(); }
            set { m_CodigoProduto.Value = value; }
        }

        public string DescricaoProduto
        {
            get { return m_DescricaoProduto.GetString(); }
            set { m_DescricaoProduto.Value = value; }
        }

        public string UnidadeComercial
        {
            get { return m_UnidadeComercial.GetString(); }
            set { m_UnidadeComercial.Value = value; }
        }

        public decimal QuantidadeComercial
        {
            get { return m_QuantidadeComercial.GetDecimal(); }
            set { m_QuantidadeComercial.Value = value; }
        }

        public decimal ValorUnitario
        {
            get { return m_ValorUnitario.GetDecimal(); }
            set { m_ValorUnitario.Value = value; }
        }

        public decimal QuantidadeEstatistica
        {
            get { return m_QuantidadeEstatistica.GetDecimal(); }
            set { m_QuantidadeEstatistica.Value = value; }
        }

        public string UnidadeEstatistica
        {
            get { return m_UnidadeEstatistica.GetString(); }
            set { m_UnidadeEstatistica.Value = value; }
        }

        public decimal IPIDestacado
        {
            get { return m_IPIDestacado.GetDecimal(); }
            set { m_IPIDestacado.Value = value; }
        }

        /// <summary>
        /// When true, ValidateField also requires AliquotaII and FundamentacaoTEC to be filled.
        /// </summary>
        public bool DiferenteTEC
        {
            get { return m_DiferenteTEC.GetBool(); }
            set { m_DiferenteTEC.Value = value; }
        }
        
        /// <summary>
        /// When true, ValidateField also requires AliquotaIPI and FundamentacaoTIPI to be filled.
        /// </summary>
        public bool DiferenteTIPI
        {
            get { return m_DiferenteTIPI.GetBool(); }
            set { m_DiferenteTIPI.Value = value; }
        }

        public decimal AliquotaII
        {
            get { return m_AliquotaII.GetDecimal(); }
            set { m_AliquotaII.Value = value; }
        }

        public string FundamentacaoTEC
        {
            get { return m_FundamentacaoTEC.GetString(); }
            set { m_FundamentacaoTEC.Value = value; }
        }

        public decimal AliquotaIPI
        {
            get { return m_AliquotaIPI.GetDecimal(); }
            set { m_AliquotaIPI.Value = value; }
        }

        public string FundamentacaoTIPI
        {
            get { return m_FundamentacaoTIPI.GetString(); }
            set { m_FundamentacaoTIPI.Value = value; }
        }

        public decimal QuantidadePorProduto
        {
            get { return m_QuantidadePorProduto.GetDecimal(); }
            set { m_QuantidadePorProduto.Value = value; }
        }

        public decimal ValorPIS
        {
            get { return m_ValorPIS.GetDecimal(); }
            set { m_ValorPIS.Value = value; }
        }

        public decimal ValorCOFINS
        {
            get { return m_ValorCOFINS.GetDecimal(); }
            set { m_ValorCOFINS.Value = value; }
        }

        public long NumeroDCR
        {
            get { return m_NumeroDCR.GetInt64(); }
            set { m_NumeroDCR.Value = value; }
        }

        public long NumeroDCRE
        {
            get { return m_NumeroDCRE.GetInt64(); }
            set { m_NumeroDCRE.Value = value; }
        }

        public decimal DCRCoeficienteReducao
        {
            get { return m_DCRCoeficienteReducao.GetDecimal(); }
            set { m_DCRCoeficienteReducao.Value = value; }
        }

        public decimal DCRValorImpostoImportacao
        {
            get { return m_DCRValorImpostoImportacao.GetDecimal(); }
            set { m_DCRValorImpostoImportacao.Value = value; }
        }

        /// <summary>
        /// Reads and writes the DocumentoReducao column under a different property name.
        /// </summary>
        public int TipoDocumentoReducao
        {
            get { return m_DocumentoReducao.GetInt32(); }
            set { m_DocumentoReducao.Value = value; }
        }

        public bool ProdutoEstrangeiro
        {
            get { return m_ProdutoEstrangeiro.GetBool(); }
            set { m_ProdutoEstrangeiro.Value = value; }
        }

        public bool PIComPPB
        {
            get { return m_PIComPPB.GetBool(); }
            set { m_PIComPPB.Value = value; }
        }

        public bool PISemPPB
        {
            get { return m_PISemPPB.GetBool(); }
            set { m_PISemPPB.Value = value; }
        }

        public bool Nacional
        {
            get { return m_Nacional.GetBool(); }
            set { m_Nacional.Value = value; }
        }

        public string Fonte
        {
            get { return m_Fonte.GetString(); }
            set { m_Fonte.Value = value; }
        }
        public string TipoItem
        {
            get { return m_TipoItem.GetString(); }
            set { m_TipoItem.Value = value; }
        }
        public int ItemClass
        {
            get { return m_ItemClass.GetInt32(); }
            set { m_ItemClass.Value = value; }
        }

        public int DocEntry
        {
            get { return m_DocEntry.GetInt32(); }
            set { m_DocEntry.Value = value; }
        }
        public decimal QtdDest1
        {
            get { return m_QtdDest1.GetDecimal(); }
            set { m_QtdDest1.Value = value; }
        }
        public decimal QtdDest2
        {
            get { return m_QtdDest2.GetDecimal(); }
            set { m_QtdDest2.Value = value; }
        }
        public decimal QtdDest3
        {
            get { return m_QtdDest3.GetDecimal(); }
            set { m_QtdDest3.Value = value; }
        }
        public decimal QtdDest4
        {
            get { return m_QtdDest4.GetDecimal(); }
            set { m_QtdDest4.Value = value; }
        }
        public DateTime UltimaDataVenda
        {
            get { return m_UltimaDataVenda.GetDateTime(); }
            set { m_UltimaDataVenda.Value = value; }
        }
        public decimal QuantidadeTotalUsada
        {
            get { return m_QuantidadeTotalUsada.GetDecimal(); }
            set { m_QuantidadeTotalUsada.Value = value; }
        }

        public int DCREItemPaiId
        {
            get { return m_DCREItemPaiId.GetInt32(); }
            set { m_DCREItemPaiId.Value = value; }
        }
        /// <summary>
        /// Holds every entry document for this item, including those in the Removed state. The
        /// three filtered views below exclude Removed documents.
        /// </summary>
        public List<DCIDocumentoDeEntrada> DocumentosDeEntada { get; set; }
        /// <summary>
        /// Returns documents whose TipoDocumentoEntrada is 1, built as a new list on each call.
        /// Adding to or clearing the returned list does not change DocumentosDeEntada.
        /// </summary>
        public List<DCIDocumentoDeEntrada> DocumentosDeEntadaNF
        {
            get { return DocumentosDeEntada.Where(c => c.TipoDocumentoEntrada == 1 && c.StateRecord != eState.Removed).ToList(); }
        }
        /// <summary>
        /// Same as the view above, but for TipoDocumentoEntrada 0.
        /// </summary>
        public List<DCIDocumentoDeEntrada> DocumentosDeEntadaDI
        {
            get { return DocumentosDeEntada.Where(c => c.TipoDocumentoEntrada == 0 && c.StateRecord != eState.Removed).ToList(); }
        }
        /// <summary>
        /// Same as the view above, but for TipoDocumentoEntrada 2. A document with any code other
        /// than 0, 1 or 2 appears in none of the three views.
        /// </summary>
        public List<DCIDocumentoDeEntrada> DocumentosDeEntadaDSI
        {
            get { return DocumentosDeEntada.Where(c => c.TipoDocumentoEntrada == 2 && c.StateRecord != eState.Removed).ToList(); }
        }

        /// <summary>
        /// Child items of this same type whose FatherID equals this item's ID. The save and remove
        /// handlers walk this list.
        /// </summary>
        public List<DCIInvoiceItem> Insumos { get; set; }

        /// <summary>
        /// Builds a blank DCIDocumentoDeEntrada through DBTaxOne only to obtain its columns for the
        /// query. It then filters on ItemID equal to this.ID and replaces the whole list, which
        /// discards any unsaved documents held in memory.
        /// </summary>
        public void FillDocumentosDeEntrada()
        {
            var docitem = DBTaxOne.CreateObject<DCIDocumentoDeEntrada>();
            var query = new TableQuery(docitem);
            query.Where.Add(new QueryParam(docitem.Collumns[DCIDocumentoDeEntrada.FieldsName.ItemID], this.ID));
            DocumentosDeEntada = docitem.FillCollection<DCIDocumentoDeEntrada>(query);
        }

        /// <summary>
        /// Loads this item's insumos with the same query pattern, this time filtering on FatherID.
        /// It then fills each insumo's entry documents. It does not call FillInsumos on the
        /// insumos, so the load goes only one level deep.
        /// </summary>
        public void FillInsumos()
        {
            var insumo = DBTaxOne.CreateObject<DCIInvoiceItem>();
            var query = new TableQuery(insumo);
            query.Where.Add(new QueryParam(insumo.Collumns[FieldsName.FatherID], this.ID));
            Insumos = insumo.FillCollection<DCIInvoiceItem>(query);
            // Each loaded insumo gets its own documents so that the save and remove handlers of
            // that insumo see them.
            Insumos.ForEach(c => c.FillDocumentosDeEntrada());
        }

        /// <summary>
        /// Validates the named fields in list order and stops at the first failing field by letting
        /// its InvalideLineException propagate. Names without a branch in ValidateField are
        /// accepted silently, and a name listed twice is checked twice.
        /// </summary>
        public void ValidateFields(List<string> fieldsNames)
        {
            foreach (var fieldName in fieldsNames)
            {
                ValidateField(fieldName);
            }
        }

        /// <summary>
        /// Matches fieldName against FieldsName values in an else-if chain. For each matched field,
        /// empty trimmed text throws a "Preencha o campo" error. Most branches then apply a length
        /// limit: numeric values count the length of their trimmed text after OnlyDigits against
        /// Precision, and text values count trimmed length against Size.
        /// </summary>
        private void ValidateField(string fieldName)
        {
            if (fieldName == FieldsName.LineNum)
            {
                // LineNum is checked on its full trimmed text without OnlyDigits, so every
                // character counts toward the Precision limit.
                if (m_LineNum.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.LineNum, "Preencha o campo " + FieldsDescription.LineNum + "!");

                if (m_LineNum.GetString().Trim().Length > m_LineNum.Precision)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.LineNum + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.NCM)
            {
                if (m_NCM.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.NCM, "Preencha o campo " + FieldsDescription.NCM + "!");

                if (m_NCM.GetString().Trim().Length > m_NCM.Precision)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.NCM + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.DescricaoNCM)
            {
                // DescricaoNCM must be non-empty and must fit within Size.
                if (m_DescricaoNCM.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.DescricaoNCM, "Preencha o campo " + FieldsDescription.DescricaoNCM + "!");

                if (m_DescricaoNCM.GetString().Trim().Length > m_DescricaoNCM.Size)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.DescricaoNCM + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.CodigoProduto)
            {
                // CodigoProduto is only required to be non-empty. No length check is made here.
                if (m_CodigoProduto.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.CodigoProduto, "Preencha o campo " + FieldsDescription.CodigoProduto + "!");

            }
            else if (fieldName == FieldsName.DescricaoProduto)
            {
                // DescricaoProduto is the only field that is shortened instead of rejected when it
                // is too long.
                if (m_DescricaoProduto.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.DescricaoProduto, "Preencha o campo " + FieldsDescription.DescricaoProduto + "!");

                // The length test uses the trimmed text, but Substring cuts the untrimmed text.
                // For example, with Size 200, a value of 201 characters with one trailing space
                // passes untouched, while 205 non-space characters are cut to the first 200.
                if (m_DescricaoProduto.GetString().Trim().Length > m_DescricaoProduto.Size)
                    m_DescricaoProduto.Value = m_DescricaoProduto.GetString().Substring(0, m_DescricaoProduto.Size);
            }
            else if (fieldName == FieldsName.UnidadeComercial)
            {
                // UnidadeComercial must be non-empty and must fit within Size.
                if (m_UnidadeComercial.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.UnidadeComercial, "Preencha o campo " + FieldsDescription.UnidadeComercial + "!");

                if (m_UnidadeComercial.GetString().Trim().Length > m_UnidadeComercial.Size)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.UnidadeComercial + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.QuantidadeComercial)
            {
                if (m_QuantidadeComercial.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.QuantidadeComercial, "Preencha o campo " + FieldsDescription.QuantidadeComercial + "!");

                // Only the count after OnlyDigits is compared with Precision, so separators in the
                // text do not count toward the limit.
                if (m_QuantidadeComercial.GetString().Trim().OnlyDigits().Length > m_QuantidadeComercial.Precision)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.QuantidadeComercial + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.ValorUnitario)
            {
                // ValorUnitario must be non-empty.
                if (m_ValorUnitario.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.ValorUnitario, "Preencha o campo " + FieldsDescription.ValorUnitario + "!");

                // ValorUnitario allows one more character than its Precision; every other numeric
                // branch compares against Precision exactly.
                if (m_ValorUnitario.GetString().Trim().OnlyDigits().Length > m_ValorUnitario.Precision+1)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.ValorUnitario + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.QuantidadeEstatistica)
            {
                if (m_QuantidadeEstatistica.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.QuantidadeEstatistica, "Preencha o campo " + FieldsDescription.QuantidadeEstatistica + "!");

                if (m_QuantidadeEstatistica.GetString().Trim().OnlyDigits().Length > m_QuantidadeEstatistica.Precision)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.QuantidadeEstatistica + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.UnidadeEstatistica)
            {
                // UnidadeEstatistica must be non-empty and must fit within Size.
                if (m_UnidadeEstatistica.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.UnidadeEstatistica, "Preencha o campo " + FieldsDescription.UnidadeEstatistica + "!");

                if (m_UnidadeEstatistica.GetString().Trim().Length > m_UnidadeEstatistica.Size)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.UnidadeEstatistica + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.IPIDestacado)
            {
                if (m_IPIDestacado.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.IPIDestacado, "Preencha o campo " + FieldsDescription.IPIDestacado + "!");

                if (m_IPIDestacado.GetString().Trim().OnlyDigits().Length > m_IPIDestacado.Precision)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.IPIDestacado + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.AliquotaII && this.DiferenteTEC)
            {
                // This branch is entered only while DiferenteTEC is true. When the flag is false,
                // the name AliquotaII matches no later branch either, so the field goes unchecked.
                if (m_AliquotaII.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.AliquotaII, "Preencha o campo " + FieldsDescription.AliquotaII + "!");

                if (m_AliquotaII.GetString().Trim().OnlyDigits().Length > m_AliquotaII.Precision && this.DiferenteTEC)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.AliquotaII + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.FundamentacaoTEC && this.DiferenteTEC)
            {
                // Reached only while DiferenteTEC is true; otherwise FundamentacaoTEC is not
                // validated at all.
                if (m_FundamentacaoTEC.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.FundamentacaoTEC, "Preencha o campo " + FieldsDescription.FundamentacaoTEC + "!");

                if (m_FundamentacaoTEC.GetString().Trim().Length > m_FundamentacaoTEC.Size)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.FundamentacaoTEC + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.AliquotaIPI && this.DiferenteTIPI)
            {
                // Reached only while DiferenteTIPI is true; otherwise AliquotaIPI is not validated
                // at all.
                if (m_AliquotaIPI.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.AliquotaIPI, "Preencha o campo " + FieldsDescription.AliquotaIPI + "!");

                if (m_AliquotaIPI.GetString().Trim().OnlyDigits().Length > m_AliquotaIPI.Precision)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.AliquotaIPI + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.FundamentacaoTIPI && this.DiferenteTIPI)
            {
                // Reached only while DiferenteTIPI is true; otherwise FundamentacaoTIPI is not
                // validated at all.
                if (m_FundamentacaoTIPI.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.FundamentacaoTIPI, "Preencha o campo " + FieldsDescription.FundamentacaoTIPI + "!");

                if (m_FundamentacaoTIPI.GetString().Trim().Length > m_FundamentacaoTIPI.Size)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.FundamentacaoTIPI + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.QuantidadePorProduto)
            {
                // QuantidadePorProduto must be non-empty, and its digit count must not exceed
                // Precision.
                if (m_QuantidadePorProduto.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.QuantidadePorProduto, "Preencha o campo " + FieldsDescription.QuantidadePorProduto + "!");

                if (m_QuantidadePorProduto.GetString().Trim().OnlyDigits().Length > m_QuantidadePorProduto.Precision)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.QuantidadePorProduto + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.ValorPIS)
            {
                // ValorPIS must be non-empty, and its digit count must not exceed Precision.
                if (m_ValorPIS.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.ValorPIS, "Preencha o campo " + FieldsDescription.ValorPIS + "!");

                if (m_ValorPIS.GetString().Trim().OnlyDigits().Length > m_ValorPIS.Precision)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.ValorPIS + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.ValorCOFINS)
            {
                // ValorCOFINS must be non-empty, and its digit count must not exceed Precision.
                if (m_ValorCOFINS.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.ValorCOFINS, "Preencha o campo " + FieldsDescription.ValorCOFINS + "!");

                if (m_ValorCOFINS.GetString().Trim().OnlyDigits().Length > m_ValorCOFINS.Precision)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.ValorCOFINS + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.NumeroDCR)
            {
                if (m_NumeroDCR.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.NumeroDCR, "Preencha o campo " + FieldsDescription.NumeroDCR + "!");

                // NumeroDCR compares its raw trimmed text length with Precision, without
                // OnlyDigits.
                if (m_NumeroDCR.GetString().Trim().Length > m_NumeroDCR.Precision)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.NumeroDCR + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.NumeroDCRE)
            {
                if (m_NumeroDCRE.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.NumeroDCRE, "Preencha o campo " + FieldsDescription.NumeroDCRE + "!");

                // The limit here is a fixed 12 characters, not this field's Precision. For
                // example, a 12-digit number passes and a 13-digit one throws.
                if (m_NumeroDCRE.GetString().Trim().Length > 12)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.NumeroDCRE + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.DCRValorImpostoImportacao)
            {
                // DCRValorImpostoImportacao must be non-empty, and its digit count must not exceed
                // Precision.
                if (m_DCRValorImpostoImportacao.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.DCRValorImpostoImportacao, "Preencha o campo " + FieldsDescription.DCRValorImpostoImportacao + "!");

                if (m_DCRValorImpostoImportacao.GetString().Trim().OnlyDigits().Length > m_DCRValorImpostoImportacao.Precision)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.DCRValorImpostoImportacao + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.DCRCoeficienteReducao)
            {
                // DCRCoeficienteReducao must be non-empty, and its digit count must not exceed
                // Precision.
                if (m_DCRCoeficienteReducao.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.DCRCoeficienteReducao, "Preencha o campo " + FieldsDescription.DCRCoeficienteReducao + "!");

                if (m_DCRCoeficienteReducao.GetString().Trim().OnlyDigits().Length > m_DCRCoeficienteReducao.Precision)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.DCRCoeficienteReducao + " Ultrapassa o tamanho máximo permitido!");
            }
        }

        /// <summary>
        /// The cast is the method's only effect. An object of another type raises
        /// InvalidCastException, while null or any DCIInvoiceItem returns without further action.
        /// </summary>
        public void CheckIfIsEqual(object obj)
        {
            var other = (DCIInvoiceItem)obj;
        }

        /// <summary>
        /// Returns GetHashCode as decimal text, so the output shows no column values.
        /// </summary>
        public override string ToString()
        {
            return this.GetHashCode().ToString();
        }
        /// <summary>
        /// Unlike the column properties above, this value is held in an auto-property rather than a
        /// TableAdapterField, and ValidateField has no branch for it.
        /// </summary>
        public int CodDestino { get; set; }

    }
}
