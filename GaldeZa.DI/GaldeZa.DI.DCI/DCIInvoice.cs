/*
 * Maps one DCI invoice record onto typed properties through TableAdapter, and holds its child
 * items and its court-order/rectification entries in memory. Each property reads or writes a
 * TableAdapterField. Three setters also update a second field: the two alphanumeric CNPJ setters
 * and the UF setter. The constructor hooks save and remove events. Before an add or update,
 * duplicate court-order or rectification entries are rejected. After an add or update, the invoice
 * ID is stamped on the children and they are saved; after a remove, the children are removed. The
 * Fill methods reload the children by InvoiceID, and ValidateFields checks the named fields one at
 * a time, throwing on the first failure.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using GaldeZa.Dominio.OCRC;
using GaldeZa.Dominio.OITC;
using GaldeZa.DI.SBO;
using GaldeZa.Dominio.SETT;
using GaldeZa.Dominio.ONOMC.SBO;
using GaldeZa.Dominio.SBOL.SBO;

namespace GaldeZa.DI.DCI
{
    /// <summary>
    /// The item lists start empty in the constructor and are only loaded from the database by
    /// FillItens and FillMandadosERetificacoes, so a record fetched by key has no children until
    /// those are called.
    /// </summary>
    public class DCIInvoice : TableAdapter, IValidableItem
    {
        #region Properties

        /// <summary>
        /// Each field pairs a column name from FieldsName with a label from FieldsDescription; the
        /// label ends up in the validation messages. ValidateField checks the trimmed text of
        /// numeric fields against their Precision and of text fields against their Size.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, FieldsDescription.CardCode, 30);
        private TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, FieldsDescription.CardName, 200);
        private TableAdapterField m_SettingID = new TableAdapterField(FieldsName.SettingID, FieldsDescription.SettingID, DbType.Int32);
        private TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        /// <summary>
        /// The internador CNPJ is kept twice, as this Int64 column and as the text column below;
        /// the text setter keeps both in step.
        /// </summary>
        private TableAdapterField m_CNPJInternador = new TableAdapterField(FieldsName.CNPJInternador, FieldsDescription.CNPJInternador, DbType.Int64, 14, 0);
        private TableAdapterField m_CNPJInternadorAlfa = new TableAdapterField(FieldsName.CNPJInternadorAlfa, FieldsDescription.CNPJInternadorAlfa, 14);
        private TableAdapterField m_IEInternador = new TableAdapterField(FieldsName.IEInternador, FieldsDescription.IEInternador, DbType.Int64, 14, 0);
        /// <summary>
        /// Serial is numeric and validated against Precision, while Serie and SubSerie below are
        /// text validated against Size.
        /// </summary>
        private TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, DbType.Int32, 6, 0);
        private TableAdapterField m_Serie = new TableAdapterField(FieldsName.Serie, FieldsDescription.Serie, 5);
        private TableAdapterField m_SubSerie = new TableAdapterField(FieldsName.SubSerie, FieldsDescription.SubSerie, 5);
        private TableAdapterField m_DataEmissao = new TableAdapterField(FieldsName.DataEmissao, FieldsDescription.DataEmissao, DbType.DateTime);
        private TableAdapterField m_DataSaida = new TableAdapterField(FieldsName.DataSaida, FieldsDescription.DataSaida, DbType.DateTime);
        private TableAdapterField m_CNPJ = new TableAdapterField(FieldsName.CNPJ, FieldsDescription.CNPJ, DbType.Int64, 14, 0);
        /// <summary>
        /// Same numeric/text pairing as the internador CNPJ, for the other party's CNPJ.
        /// </summary>
        private TableAdapterField m_CNPJAlfa = new TableAdapterField(FieldsName.CNPJAlfa, FieldsDescription.CNPJAlfa, 14);
        private TableAdapterField m_CPF = new TableAdapterField(FieldsName.CPF, FieldsDescription.CPF, DbType.Int64, 11, 0);
        private TableAdapterField m_UF = new TableAdapterField(FieldsName.UF, FieldsDescription.UF, 2);
        private TableAdapterField m_NomeUF = new TableAdapterField(FieldsName.NomeUF, FieldsDescription.NomeUF, 50);
        private TableAdapterField m_ALC = new TableAdapterField(FieldsName.ALC, FieldsDescription.ALC, DbType.Boolean);
        private TableAdapterField m_CodDestino = new TableAdapterField(FieldsName.CodDestino, FieldsDescription.CodDestino, DbType.Int32, 1, 0);
        private TableAdapterField m_CodIBGE = new TableAdapterField(FieldsName.CodIBGE, FieldsDescription.CodIBGE, 7);
        private TableAdapterField m_CFOP = new TableAdapterField(FieldsName.CFOP, FieldsDescription.CFOP, DbType.Int32, 4, 0);
        private TableAdapterField m_Mandado = new TableAdapterField(FieldsName.Mandado, FieldsDescription.Mandado, DbType.Boolean);
        private TableAdapterField m_Retificacao = new TableAdapterField(FieldsName.Retificacao, FieldsDescription.Retificacao, DbType.Boolean);
        private TableAdapterField m_Banco = new TableAdapterField(FieldsName.Banco, FieldsDescription.Banco, DbType.Int32, 3, 0);
        private TableAdapterField m_Agencia = new TableAdapterField(FieldsName.Agencia, FieldsDescription.Agencia, DbType.Int32, 4, 0);
        private TableAdapterField m_Conta = new TableAdapterField(FieldsName.Conta, FieldsDescription.Conta, DbType.Int64, 19, 0);
        /// <summary>
        /// The field name carries an accent while its column constant does not; the Restituicao
        /// property is the only reader.
        /// </summary>
        private TableAdapterField m_Restituição = new TableAdapterField(FieldsName.Restituicao, FieldsDescription.Restituicao, DbType.Boolean);
        private TableAdapterField m_NumeroDCI = new TableAdapterField(FieldsName.NumeroDCI, FieldsDescription.NumeroDCI, DbType.Int64, 10, 0);
        private TableAdapterField m_NumeroProcesso = new TableAdapterField(FieldsName.NumeroProcesso, FieldsDescription.NumeroProcesso, DbType.Int64, 17, 0);
        private TableAdapterField m_DCIMensalId = new TableAdapterField(FieldsName.DCIMensalId, FieldsDescription.DCIMensalId, DbType.Int32);
        private TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        private TableAdapterField m_CodigoProduto = new TableAdapterField(FieldsName.CodigoProduto, FieldsDescription.CodigoProduto, 100);
        private TableAdapterField m_DescricaoProduto = new TableAdapterField(FieldsName.DescricaoProduto, FieldsDescription.DescricaoProduto, 200);
        private TableAdapterField m_QuantidadeComercial = new TableAdapterField(FieldsName.QuantidadeComercial, FieldsDescription.QuantidadeComercial, DbType.Decimal, 14, 5);
        private TableAdapterField m_TipoItem = new TableAdapterField(FieldsName.TipoItem, FieldsDescription.TipoItem, DbType.Int32);
        /// <summary>
        /// Written only by the TipoItemDesc setter; that property's getter never reads this field
        /// back.
        /// </summary>
        private TableAdapterField m_TipoItemDesc = new TableAdapterField(FieldsName.TipoItemDesc, FieldsDescription.TipoItemDesc, 150);


        public int ID
        {
            // This value becomes the InvoiceID of every child in DCIInvoice_OnAfterSave and is the
            // filter key in both Fill methods.
            get { return this.m_ID.GetInt32(); }
            set { this.m_ID.Value = value; }
        }

        public string CardCode
        {
            get { return this.m_CardCode.GetString(); }
            set { this.m_CardCode.Value = value; }
        }

        public string CardName
        {
            get { return this.m_CardName.GetString(); }
            set { this.m_CardName.Value = value; }
        }

        public int SettingID
        {
            get { return this.m_SettingID.GetInt32(); }
            set { this.m_SettingID.Value = value; }
        }

        public int DocEntry
        {
            get { return this.m_DocEntry.GetInt32(); }
            set { this.m_DocEntry.Value = value; }
        }

        public Int64 CNPJInternador
        {
            get { return this.m_CNPJInternador.GetInt64(); }
            set { this.m_CNPJInternador.Value = value; }
        }

        public string CNPJInternadorAlfa
        {
            get { return this.m_CNPJInternadorAlfa.GetString(); }
            set
            {
                // The normalized text is stored first and the raw input is parsed second, so if
                // ToInt64OnlyDigits throws (for example on more than 19 digits), the text column
                // has already changed while the numeric one keeps its old value.
                this.m_CNPJInternadorAlfa.Value = Constantes.NormalizarCnpjParaArquivo(value);
                this.m_CNPJInternador.Value = ToInt64OnlyDigits(value);
            }
        }

        public string CNPJInternadorParaArquivo
        {
            // Both the text and the numeric form are handed over; Constantes.ObterCnpjParaArquivo
            // decides which one produces the file value.
            get { return Constantes.ObterCnpjParaArquivo(this.CNPJInternadorAlfa, this.CNPJInternador); }
        }

        public long IEInternador
        {
            // Same Int64 type as the other numeric identifiers; validation checks it for emptiness
            // and length only, with no check-digit test.
            get { return m_IEInternador.GetInt64(); }
            set { m_IEInternador.Value = value; }
        }

        public int Serial
        {
            get { return this.m_Serial.GetInt32(); }
            set { this.m_Serial.Value = value; }
        }

        public string Serie
        {
            get { return this.m_Serie.GetString(); }
            set { this.m_Serie.Value = value; }
        }

        public string SubSerie
        {
            get { return this.m_SubSerie.GetString(); }
            set { this.m_SubSerie.Value = value; }
        }

        public DateTime? DataEmissao
        {
            // Nullable; ValidateField tests only the underlying Value for null, with no range
            // check.
            get { return this.m_DataEmissao.GetDateTime(); }
            set { this.m_DataEmissao.Value = value; }
        }

        public DateTime? DataSaida
        {
            get { return this.m_DataSaida.GetDateTime(); }
            set { this.m_DataSaida.Value = value; }
        }

        public Int64 CNPJ
        {
            get { return this.m_CNPJ.GetInt64(); }
            set { this.m_CNPJ.Value = value; }
        }

        public string CNPJAlfa
        {
            get { return this.m_CNPJAlfa.GetString(); }
            set
            {
                // Same two-step write as CNPJInternadorAlfa: normalized text first, then the
                // digits parsed from the raw input into the Int64 column.
                this.m_CNPJAlfa.Value = Constantes.NormalizarCnpjParaArquivo(value);
                this.m_CNPJ.Value = ToInt64OnlyDigits(value);
            }
        }

        public string CNPJParaArquivo
        {
            // Mirrors CNPJInternadorParaArquivo for the recipient's CNPJ.
            get { return Constantes.ObterCnpjParaArquivo(this.CNPJAlfa, this.CNPJ); }
        }

        public bool PossuiCNPJ
        {
            // True if either form is present, so a record that has only the numeric CNPJ, or only
            // text that Constantes.PossuiCnpj accepts, still counts as having a CNPJ.
            get { return Constantes.PossuiCnpj(this.CNPJAlfa)|| this.CNPJ != 0; }
        }

        public Int64 CPF
        {
            get { return this.m_CPF.GetInt64(); }
            set { this.m_CPF.Value = value; }
        }

        public string UF
        {
            get { return this.m_UF.GetString(); }
            set {
                // Setting UF overwrites NomeUF with Constantes.GetNomeUF(value), so a name set by
                // hand through NomeUF is lost whenever UF is set after it; to keep a custom name,
                // set NomeUF last.
                this.m_UF.Value = value;
                this.m_NomeUF.Value = Constantes.GetNomeUF(value);
            }
        }

        public string NomeUF
        {
            get { return this.m_NomeUF.GetString(); }
            // Independent setter; it can override the name that the UF setter derived.
            set { this.m_NomeUF.Value = value; }
        }

        public bool ALC
        {
            get { return this.m_ALC.GetBool(); }
            set { this.m_ALC.Value = value; }
        }

        public int CodDestino
        {
            get { return this.m_CodDestino.GetInt32(); }
            set { this.m_CodDestino.Value = value; }
        }

        public string CodIBGE
        {
            get { return this.m_CodIBGE.GetString(); }
            set { this.m_CodIBGE.Value = value; }
        }

        public int CFOP
        {
            get { return this.m_CFOP.GetInt32(); }
            set { this.m_CFOP.Value = value; }
        }

        public bool Mandado
        {
            // Mandado, Retificacao and Restituicao are plain flags here; Retificacao and
            // Restituicao also decide whether NumeroDCI and NumeroProcesso are validated.
            get { return this.m_Mandado.GetBoolean(); }
            set { this.m_Mandado.Value = value; }
        }

        public bool Retificacao
        {
            get { return this.m_Retificacao.GetBoolean(); }
            set { this.m_Retificacao.Value = value; }
        }

        public Int32 Banco
        {
            get { return this.m_Banco.GetInt32(); }
            set { this.m_Banco.Value = value; }
        }

        public Int32 Agencia
        {
            get { return this.m_Agencia.GetInt32(); }
            set { this.m_Agencia.Value = value; }
        }

        public Int64 Conta
        {
            get { return this.m_Conta.GetInt64(); }
            set { this.m_Conta.Value = value; }
        }

        public Int64 NumeroDCI
        {
            // Validated only while Retificacao is true; otherwise ValidateField skips it even when
            // asked.
            get { return this.m_NumeroDCI.GetInt64(); }
            set { this.m_NumeroDCI.Value = value; }
        }

        public bool Restituicao
        {
            get { return this.m_Restituição.GetBoolean(); }
            set { this.m_Restituição.Value = value; }
        }

        public Int64 NumeroProcesso
        {
            // Validated only while Restituicao is true.
            get { return this.m_NumeroProcesso.GetInt64(); }
            set { this.m_NumeroProcesso.Value = value; }
        }

        public Int32 DCIMensalId
        {
            get { return this.m_DCIMensalId.GetInt32(); }
            set { this.m_DCIMensalId.Value = value; }
        }

        public Int32 ObjType
        {
            get { return this.m_ObjType.GetInt32(); }
            set { this.m_ObjType.Value = value; }
        }

        public string CodigoProduto
        {
            get { return this.m_CodigoProduto.GetString(); }
            set { this.m_CodigoProduto.Value = value; }
        }

        public string DescricaoProduto
        {
            get { return this.m_DescricaoProduto.GetString(); }
            set { this.m_DescricaoProduto.Value = value; }
        }

        public Decimal QuantidadeComercial
        {
            get { return this.m_QuantidadeComercial.GetDecimal(); }
            set { this.m_QuantidadeComercial.Value = value; }
        }

        public int TipoItem
        {
            get { return this.m_TipoItem.GetInt32(); }
            set { m_TipoItem.Value = value; }
        }

        public string TipoItemDesc
        {
            // The getter ignores the stored description and always derives it from TipoItem by
            // casting to TipoItemEnum; an integer with no named enum member comes back as its
            // digits, e.g. TipoItem 99 returns "99".
            get { return ((TipoItemEnum)TipoItem).ToString(); }
            // Stores a value in m_TipoItemDesc that the getter above never returns.
            set { m_TipoItemDesc.Value = value; }
        }


        #endregion

        #region Properties Virtuals
        /// <summary>
        /// Replaced wholesale by FillItens. The derived lists below call Where on this list, so
        /// assigning null makes all of them throw.
        /// </summary>
        public List<DCIInvoiceItem> Itens { get; set; }

        /// <summary>
        /// Builds a new list on each access, leaving out items marked Removed; adding to or
        /// removing from the returned list does not change Itens.
        /// </summary>
        public List<DCIInvoiceItem> ItensNaoRemovidos => Itens.Where(c => c.StateRecord != eState.Removed).ToList();
        public List<DCIInvoiceItem> ItensProdutoEstrangeiro => ItensNaoRemovidos.Where(c => c.ProdutoEstrangeiro).ToList();
        /// <summary>
        /// Items with PIComPPB are split by TipoDocumentoReducao: 0 goes here, 1 goes to
        /// ItensPIComPPBDCRE. Any other value lands in neither list.
        /// </summary>
        public List<DCIInvoiceItem> ItensPIComPPBDCR => ItensNaoRemovidos.Where(c => c.PIComPPB && c.TipoDocumentoReducao == 0).ToList();
        public List<DCIInvoiceItem> ItensPIComPPBDCRE => ItensNaoRemovidos.Where(c => c.PIComPPB && c.TipoDocumentoReducao == 1).ToList();
        public List<DCIInvoiceItem> ItensPISemPPB => ItensNaoRemovidos.Where(c => c.PISemPPB).ToList();
        public List<DCIInvoiceItem> ItensNacional => ItensNaoRemovidos.Where(c => c.Nacional).ToList();

        /// <summary>
        /// Holds both kinds of entry; Tipo 0 marks a court order and Tipo 1 a rectification, as the
        /// two filters below show.
        /// </summary>
        public List<DCIMandadoRetificacao> MandadosERetificacoes { get; set; }
        /// <summary>
        /// Any Tipo other than 0 or 1 appears in neither list, and removed entries are left out of
        /// both.
        /// </summary>
        public List<DCIMandadoRetificacao> MandadosJudiciais => MandadosERetificacoes.Where(c => c.Tipo == 0 && c.StateRecord != eState.Removed).ToList();
        public List<DCIMandadoRetificacao> Retificacoes => MandadosERetificacoes.Where(c => c.Tipo == 1 && c.StateRecord != eState.Removed).ToList();
        #endregion

        #region Construtor
        /// <summary>
        /// One handler serves both before-add and before-update, and another serves both after-add
        /// and after-update, so inserts and updates run the same child logic.
        /// </summary>
        public DCIInvoice() : base("DCIInvoice")
        {
            this.Itens = new List<DCIInvoiceItem>();
            this.MandadosERetificacoes = new List<DCIMandadoRetificacao>();
            OnAfterRemove += DCIInvoice_OnAfterRemove;
            OnBeforeAdd += DCIInvoice_OnBeforeSave;
            OnBeforeUpdate += DCIInvoice_OnBeforeSave;
            OnAfterUpdate += DCIInvoice_OnAfterSave;
            OnAfterAdd += DCIInvoice_OnAfterSave;
        }

        private void DCIInvoice_OnBeforeSave(object sender, TableAdapterEventArgs e)
        {
            // Uniqueness is checked on the Modalidade and Descricao pair among non-removed court
            // orders only. The rectifications are checked separately, so the same pair may appear
            // once in each list.
            if (!this.MandadosJudiciais.AreAllDistinctBy(c => new ln<string, string>(c.Modalidade, c.Descricao)))
                throw new Exception("Existem Mandados Judiciais com modalidades iguais!");

            // Throws a plain Exception rather than InvalideLineException, so it carries no field
            // name.
            if (!this.Retificacoes.AreAllDistinctBy(c => new ln<string, string>(c.Modalidade, c.Descricao)))
                throw new Exception("Existem Retificacoes com modalidades iguais!");
        }

        private void DCIInvoice_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            // Every child gets this.ID, including removed ones, before SaveLines runs, so each
            // saved row carries the parent key; after an add, this is the ID just assigned to the
            // record.
            Itens.ForEach(c => c.InvoiceId = this.ID);
            MandadosERetificacoes.ForEach(c => c.InvoiceID = this.ID);

            // The parent is already written when this runs. Items are saved before their Insumos,
            // and Insumos are saved for every item, not only those FillItens loaded them for.
            SaveLines(this.Itens);
            SaveLines(this.MandadosERetificacoes);
            Itens.ForEach(c => SaveLines(c.Insumos));

            // Once saved, New entries are marked Old so the next save treats them as existing
            // rows. Removed entries stay in the lists with their state unchanged, and the Insumos
            // states are not touched here.
            MandadosERetificacoes.ForEach(c => { if (c.StateRecord == eState.New) c.StateRecord = eState.Old; });
            Itens.ForEach(c => { if (c.StateRecord == eState.New) c.StateRecord = eState.Old; });
        }

        private void DCIInvoice_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            // Calls Remove on every child, including those already marked Removed. Insumos are not
            // removed directly by this handler.
            Itens.ForEach(c => c.Remove());
            MandadosERetificacoes.ForEach(c => c.Remove());
        }
        #endregion

        #region Fill
        /// <summary>
        /// A blank DCIInvoiceItem from DBGaldeZa.CreateObject serves as the template for the query:
        /// all rows whose InvoiceID equals this.ID. Unsaved in-memory items are discarded when the
        /// list is replaced.
        /// </summary>
        public void FillItens()
        {
            DCIInvoiceItem invoiceItem = DBGaldeZa.CreateObject<DCIInvoiceItem>();
            TableQuery filter = new TableQuery(invoiceItem);
            filter.Where.Add(new QueryParam(invoiceItem.Collumns[DCIInvoiceItem.FieldsName.InvoiceID], this.ID));
            // On an unsaved record, ID is 0, so this looks up children with InvoiceID 0.
            this.Itens = invoiceItem.FillCollection<DCIInvoiceItem>(filter);

            this.Itens.ForEach(c =>
            {
                // Entry documents are loaded for every item, while Insumos are loaded only for
                // items flagged PISemPPB.
                c.FillDocumentosDeEntrada();

                if (c.PISemPPB)
                    c.FillInsumos();
            });
        }

        /// <summary>
        /// Same query pattern as FillItens, keyed on this.ID. It replaces MandadosERetificacoes
        /// entirely, so unsaved entries are dropped.
        /// </summary>
        public void FillMandadosERetificacoes()
        {
            DCIMandadoRetificacao mandadoRetificacao = DBGaldeZa.CreateObject<DCIMandadoRetificacao>();
            TableQuery filter = new TableQuery(mandadoRetificacao);
            filter.Where.Add(new QueryParam(mandadoRetificacao.Collumns[DCIMandadoRetificacao.FieldsName.InvoiceID], this.ID));
            this.MandadosERetificacoes = mandadoRetificacao.FillCollection<DCIMandadoRetificacao>(filter);
        }
        #endregion

        #region Validadores

        /// <summary>
        /// Validates in the order given and stops at the first InvalideLineException. Names that
        /// match no branch pass silently, and a name listed twice is checked twice.
        /// </summary>
        public void ValidateFields(List<string> fieldsNames)
        {
            foreach (string fieldName in fieldsNames)
            {
                ValidateField(fieldName);
            }
        }

        /// <summary>
        /// A single else-if chain: at most one branch runs per name. A name whose branch guard is
        /// false (for example CNPJ while CPF has text) matches nothing later either, so it passes
        /// unvalidated.
        /// </summary>
        private void ValidateField(string fieldName)
        {
            if (fieldName == FieldsName.CNPJInternador)
            {
                //Validação não ser vazio
                if (m_CNPJInternador.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.CNPJInternador, "Preencha o campo " + FieldsDescription.CNPJInternador + "!");
                //Validação tamanho máximo
                else if (m_CNPJInternador.GetString().Trim().Length > m_CNPJInternador.Precision)
                    throw new InvalideLineException(FieldsName.CNPJInternador, "O campo " + FieldsDescription.CNPJInternador + " Ultrapassa o tamanho máximo permitido!");
                //Validação se CNPJ valido
                else if (!m_CNPJInternador.GetString().Trim().ValideCNPJ())
                    throw new InvalideLineException(FieldsName.CNPJInternador, "CNPJ inválido!");
            }
            else if (fieldName == FieldsName.CNPJInternadorAlfa)
            {
                // The check runs on the normalized text, so input that normalizes to an empty
                // string counts as missing rather than too long.
                var cnpjNormalizado = Constantes.NormalizarCnpjParaArquivo(m_CNPJInternadorAlfa.GetString().Trim());
                if (cnpjNormalizado == string.Empty)
                    throw new InvalideLineException(FieldsName.CNPJInternadorAlfa, "Preencha o campo " + FieldsDescription.CNPJInternadorAlfa + "!");
                else if (cnpjNormalizado.Length > this.m_CNPJInternadorAlfa.Size)
                    throw new InvalideLineException(FieldsName.CNPJInternadorAlfa, "O campo " + FieldsDescription.CNPJInternadorAlfa + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.IEInternador)
            {
                //Validação não ser vazio
                if (m_IEInternador.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.IEInternador, "Preencha o campo " + FieldsDescription.IEInternador + "!");
                //Validação tamanho máximo
                else if (m_IEInternador.GetString().Trim().Length > m_IEInternador.Precision)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.IEInternador + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.Serial)
            {
                //Validação não ser vazio
                if (m_Serial.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.Serial, "Preencha o campo " + FieldsDescription.Serial + "!");
                //Validação tamanho máximo
                else if (m_Serial.GetString().Trim().Length > m_Serial.Precision)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.Serial + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.Serie)
            {
                //Validação não ser vazio
                if (m_Serie.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.Serie, "Preencha o campo " + FieldsDescription.Serie + "!");
                //Validação tamanho máximo
                else if (m_Serie.GetString().Trim().Length > m_Serie.Size)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.Serie + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.SubSerie)
            {
                //Validação não ser vazio
                if (m_SubSerie.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.SubSerie, "Preencha o campo " + FieldsDescription.SubSerie + "!");
                //Validação tamanho máximo
                else if (m_SubSerie.GetString().Trim().Length > m_SubSerie.Size)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.SubSerie + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.DataEmissao)
            {
                // DataEmissao and DataSaida only need a value; any non-null date passes.
                if (m_DataEmissao.Value == null)
                    throw new InvalideLineException(FieldsName.DataEmissao, "Preencha o campo " + FieldsDescription.DataEmissao);
            }
            else if (fieldName == FieldsName.DataSaida)
            {
                if (m_DataSaida.Value == null)
                    throw new InvalideLineException(FieldsName.DataSaida, "Preencha o campo " + FieldsDescription.DataSaida);
            }
            else if (fieldName == FieldsName.CFOP)
            {
                //Validação não ser vazio
                if (m_CFOP.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.CFOP, "Preencha o campo " + FieldsDescription.CFOP + "!");
                //Validação tamanho máximo
                else if (m_CFOP.GetString().Trim().Length > m_CFOP.Precision)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.CFOP + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.CNPJ && string.IsNullOrEmpty(m_CPF.GetString().Trim()))
            {
                //Validação não ser vazio
                if (m_CNPJ.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.CNPJ, "Preencha o campo " + FieldsDescription.CNPJ + "!");
                //Validação tamanho máximo
                else if (m_CNPJ.GetString().Trim().Length > m_CNPJ.Precision)
                    throw new InvalideLineException(FieldsName.CNPJ, "O campo " + FieldsDescription.CNPJ + " Ultrapassa o tamanho máximo permitido!");
                //Validação se CNPJ valido
                else if (!m_CNPJ.GetString().Trim().ValideCNPJ())
                    throw new InvalideLineException(FieldsName.CNPJ, "CNPJ inválido!");
            }
            else if (fieldName == FieldsName.CNPJAlfa && string.IsNullOrEmpty(m_CPF.GetString().Trim()))
            {
                // Entered only while the CPF text is empty; with a CPF present, the alphanumeric
                // CNPJ is not checked at all.
                var cnpjAlfaNormalizado = Constantes.NormalizarCnpjParaArquivo(m_CNPJAlfa.GetString().Trim());
                if (cnpjAlfaNormalizado == string.Empty)
                    throw new InvalideLineException(FieldsName.CNPJAlfa, "Preencha o campo " + FieldsDescription.CNPJAlfa + "!");
                else if (cnpjAlfaNormalizado.Length > this.m_CNPJAlfa.Size)
                    throw new InvalideLineException(FieldsName.CNPJAlfa, "O campo " + FieldsDescription.CNPJAlfa + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.CPF && string.IsNullOrEmpty(m_CNPJ.GetString().Trim()) && !Constantes.PossuiCnpj(this.m_CNPJAlfa.GetString()))
            {
                //Validação não ser vazio
                if (m_CPF.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.CPF, "Preencha o campo " + FieldsDescription.CPF + "!");
                //Validação tamanho máximo
                else if (m_CPF.GetString().Trim().Length > m_CPF.Precision)
                    throw new InvalideLineException(FieldsName.CPF, "O campo " + FieldsDescription.CPF + " Ultrapassa o tamanho máximo permitido!");
                //Validação se CPF valido
                else if (!m_CPF.GetString().Trim().ValideCPF())
                    throw new InvalideLineException(FieldsName.CPF, "CPF inválido!");
            }
            else if (fieldName == FieldsName.UF)
            {
                //Validação não ser vazio
                if (m_UF.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.UF, "Preencha o campo " + FieldsDescription.UF + "!");
                //Validação tamanho máximo
                else if (m_UF.GetString().Trim().Length > m_UF.Size)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.UF + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.NomeUF)
            {
                //Validação não ser vazio
                if (m_NomeUF.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.NomeUF, "Preencha o campo " + FieldsDescription.NomeUF + "!");
                //Validação tamanho máximo
                else if (m_NomeUF.GetString().Trim().Length > m_NomeUF.Size)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.NomeUF + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.Banco)
            {
                //Validação não ser vazio
                if (m_Banco.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.Banco, "Preencha o campo " + FieldsDescription.Banco + "!");
                //Validação tamanho máximo
                else if (m_Banco.GetString().Trim().Length > m_Banco.Precision)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.Banco + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.Agencia)
            {
                //Validação não ser vazio
                if (m_Agencia.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.Agencia, "Preencha o campo " + FieldsDescription.Agencia + "!");
                //Validação tamanho máximo
                else if (m_Agencia.GetString().Trim().Length > m_Agencia.Precision)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.Agencia + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.Conta)
            {
                //Validação não ser vazio
                if (m_Conta.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.Conta, "Preencha o campo " + FieldsDescription.Conta + "!");
                //Validação tamanho máximo
                else if (m_Conta.GetString().Trim().Length > m_Conta.Precision)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.Conta + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.NumeroDCI && Retificacao)
            {
                //Validação não ser vazio
                if (m_NumeroDCI.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.NumeroDCI, "Preencha o campo " + FieldsDescription.NumeroDCI + " na aba Retificação!");
                //Validação tamanho máximo
                else if (m_NumeroDCI.GetString().Trim().Length > m_NumeroDCI.Precision)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.NumeroDCI + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.NumeroProcesso && Restituicao)
            {
                //Validação não ser vazio
                if (m_NumeroProcesso.GetString().Trim() == string.Empty)
                    throw new InvalideLineException(FieldsName.NumeroProcesso, "Preencha o campo " + FieldsDescription.NumeroProcesso + " na aba Retificação!");
                //Validação tamanho máximo
                else if (m_NumeroProcesso.GetString().Trim().Length > m_NumeroProcesso.Precision)
                    throw new InvalideLineException(fieldName, "O campo " + FieldsDescription.NumeroProcesso + " Ultrapassa o tamanho máximo permitido!");
            }
            else if (fieldName == FieldsName.DescricaoProduto && m_DescricaoProduto.GetString().Trim().Length > m_DescricaoProduto.Size)
            {
                // Truncates to Size instead of throwing. The test uses the trimmed length, but
                // Substring cuts the untrimmed text, so with Size 200 and two leading spaces,
                // those spaces count toward the 200 characters kept.
                m_DescricaoProduto.Value = m_DescricaoProduto.GetString().Substring(0, m_DescricaoProduto.Size);
            }
        }
        #endregion

        #region Funções
        public void CheckIfIsEqual(object obj)
        {
        }
        /// <summary>
        /// Returns 0 for null, empty or whitespace input, and also when OnlyDigits yields a blank
        /// result. Otherwise Convert.ToInt64 parses the result and throws FormatException or
        /// OverflowException if it is not a number that fits in Int64.
        /// </summary>
        private static long ToInt64OnlyDigits(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return 0;
            }

            var digits = value.OnlyDigits();
            return string.IsNullOrWhiteSpace(digits) ? 0 : Convert.ToInt64(digits);
        }

        /// <summary>
        /// Does nothing for a record with ID 0 or below, so a new record keeps its edited values.
        /// For a saved record, it calls GetByKey and then refills both child lists, dropping
        /// unsaved child changes.
        /// </summary>
        public void DiscardChanges()
        {
            //Retorno do valor na tabela Base
            if (ID > 0)
            {
                GetByKey();
                FillItens();
                FillMandadosERetificacoes();
            }
        }
        #endregion

        #region Fields Description
        /// <summary>
        /// Column names that ValidateField compares against and that the Fill queries use through
        /// Collumns. Several differ from their property names (IEInternador, Serie, SubSerie,
        /// CodDestino), so callers must pass these constants, not property names.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string CardCode = "CardCode";
            public static readonly string CardName = "CardName";
            public static readonly string SettingID = "SettingID";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string CNPJInternador = "CNPJInternador";
            public static readonly string CNPJInternadorAlfa = "CNPJInternadorAlfa";
            /// <summary>
            /// The IEInternador column is named "EInternador"; it must match the stored column
            /// exactly.
            /// </summary>
            public static readonly string IEInternador = "EInternador";
            public static readonly string Serial = "Serial";
            /// <summary>
            /// Serie and SubSerie map to the columns SeriesStr and SubStr.
            /// </summary>
            public static readonly string Serie = "SeriesStr";
            public static readonly string SubSerie = "SubStr";
            public static readonly string DataEmissao = "DataEmissao";
            public static readonly string DataSaida = "DataSaida";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string CNPJAlfa = "CNPJAlfa";
            public static readonly string CPF = "CPF";
            public static readonly string UF = "UF";
            public static readonly string NomeUF = "NomeUF";
            public static readonly string ALC = "ALC";
            /// <summary>
            /// CodDestino maps to the column CodigoDestino.
            /// </summary>
            public static readonly string CodDestino = "CodigoDestino";
            public static readonly string CodIBGE = "CodIBGE";
            public static readonly string CFOP = "CFOP";
            public static readonly string Mandado = "Mandado";
            public static readonly string Retificacao = "Retificacao";
            public static readonly string Banco = "Banco";
            public static readonly string Agencia = "Agencia";
            public static readonly string Conta = "Conta";
            public static readonly string NumeroDCI = "NumeroDCI";
            public static readonly string Restituicao = "Restituicao";
            public static readonly string NumeroProcesso = "NumeroProcesso";
            public static readonly string DCIMensalId = "DCIMensalId";
            public static readonly string ObjType = "ObjType";
            public static readonly string CodigoProduto = "CodigoProduto";
            public static readonly string DescricaoProduto = "DescricaoProduto";
            public static readonly string QuantidadeComercial = "QuantidadeComercial";
            public static readonly string TipoItem = "TipoItem";
            public static readonly string TipoItemDesc = "TipoItemDesc";
        }

        /// <summary>
        /// Labels inserted into the validation messages. The CNPJInternador/CNPJInternadorAlfa pair
        /// and the CNPJ/CNPJAlfa pair share a label, so only the exception's FieldsName argument
        /// tells which column failed.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string CardCode = "CardCode";
            public static readonly string CardName = "CardName";
            public static readonly string SettingID = "SettingID";
            /// <summary>
            /// DocEntry is shown with the label "Nº".
            /// </summary>
            public static readonly string DocEntry = "Nº";
            public static readonly string CNPJInternador = "CNPJ Internador";
            public static readonly string CNPJInternadorAlfa = "CNPJ Internador";
            public static readonly string IEInternador = "Inscrição Estadual";
            public static readonly string Serial = "Serial";
            public static readonly string Serie = "Serie";
            public static readonly string SubSerie = "SubSerie";
            public static readonly string DataEmissao = "Data de Emissao";
            public static readonly string DataSaida = "Data de Saida";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string CNPJAlfa = "CNPJ";
            public static readonly string CPF = "CPF";
            public static readonly string UF = "Estado";
            public static readonly string NomeUF = "Nome Estado";
            public static readonly string ALC = "ALC";
            public static readonly string CodDestino = "CodigoDestino";
            public static readonly string CodIBGE = "Código IBGE";
            public static readonly string CFOP = "CFOP";
            public static readonly string Mandado = "Mandado";
            public static readonly string Retificacao = "Retificacao";
            public static readonly string Banco = "Banco";
            public static readonly string Agencia = "Agencia";
            public static readonly string Conta = "Conta";
            public static readonly string NumeroDCI = "NumeroDCI";
            public static readonly string Restituicao = "Restituicao";
            public static readonly string NumeroProcesso = "NumeroProcesso";
            public static readonly string DCIMensalId = "DCIMensalId";
            /// <summary>
            /// ObjType is shown with the label "Tipo Documento".
            /// </summary>
            public static readonly string ObjType = "Tipo Documento";
            public static readonly string CodigoProduto = "Codigo Produto";
            public static readonly string DescricaoProduto = "Descricao Produto";
            public static readonly string QuantidadeComercial = "Quantidade Comercial";
            public static readonly string TipoItem = "TipoItem";
            /// <summary>
            /// TipoItemDesc is labelled "Tipo Produto", though its value comes from the
            /// TipoItemEnum name.
            /// </summary>
            public static readonly string TipoItemDesc = "Tipo Produto";
        }

       
        #endregion
    }
}
