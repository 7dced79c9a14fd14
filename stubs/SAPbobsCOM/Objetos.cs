// Substituto da DI API do SAP Business One (SAPbobsCOM): os objetos de negócio que o produto pede a
// Company.GetBusinessObject. Guardam os valores que o produto lhes dá; o lançamento contábil (JournalEntries)
// grava na OJDT/JDT1 da empresa conectada, o documento (Documents) no cabeçalho e nas linhas do seu tipo (o esboço na
// ODRF/DRF1), a tabela, o campo e o objeto de usuário na sua definição (OUTB, CUFD/UFD1, OUDO) e os registros do objeto
// de usuário (GeneralService) na tabela dele; os outros, e qualquer
// um sem conexão, devolvem o código de erro da empresa em Add/Update/Cancel/Remove, e GetByKey não acha nada.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SAPbobsCOM
{
    public abstract class ObjetoDoSap
    {
        protected readonly Company _empresa;

        protected ObjetoDoSap(Company empresa)
        {
            _empresa = empresa;
        }

        protected int Falhar(string operacao)
        {
            return _empresa.Falhar($"{GetType().Name}.{operacao}: a empresa [{_empresa.CompanyDB}] não está conectada; a DI API do SAP Business One não está nesta máquina (substituto SAPbobsCOM).");
        }

        public virtual int Add() => Falhar("Add");

        protected int SemNome() => _empresa.Falhar($"{GetType().Name}.Add: falta o nome do objeto.", Company.ErroNaGravacao);

        public virtual int Update() => Falhar("Update");

        protected bool NaoAchou(object chave)
        {
            Falhar($"GetByKey({chave})");
            return false;
        }
    }

    /// <summary>Linhas de um objeto: a linha corrente guarda os valores, Add abre uma nova.</summary>
    public abstract class Linhas
    {
        private readonly List<Dictionary<string, object>> _linhas = new List<Dictionary<string, object>> { new Dictionary<string, object>() };
        private int _corrente;

        public void Add()
        {
            _linhas.Add(new Dictionary<string, object>());
            _corrente = _linhas.Count - 1;
        }

        public void SetCurrentLine(int lineNum) => _corrente = lineNum;

        public int Count => _linhas.Count;

        /// <summary>As linhas com algum valor dado.</summary>
        internal IEnumerable<Dictionary<string, object>> Preenchidas => _linhas.Where(l => l.Count > 0);

        internal void Limpar()
        {
            _linhas.Clear();
            _linhas.Add(new Dictionary<string, object>());
            _corrente = 0;
        }

        /// <summary>Os valores da linha corrente.</summary>
        internal Dictionary<string, object> Valores => _linhas[_corrente];

        protected TV Get<TV>(string nome) => _linhas[_corrente].TryGetValue(nome, out var v) ? (TV)v : default;

        protected void Set(string nome, object valor) => _linhas[_corrente][nome] = valor;
    }

    public class Documents : ObjetoDoSap
    {
        /// <summary>Esboço (oDrafts): grava na ODRF/DRF1, com o tipo do documento (DocObjectCode) em ObjType.</summary>
        private readonly bool _esboco;

        internal Documents(Company empresa, BoObjectTypes tipo) : base(empresa)
        {
            DocObjectCode = tipo;
            _esboco = tipo == BoObjectTypes.oDrafts;
        }

        public Document_Lines Lines { get; } = new Document_Lines();
        public DocumentsAdditionalExpenses Expenses { get; } = new DocumentsAdditionalExpenses();
        public TaxExtension TaxExtension { get; } = new TaxExtension();
        public UserFields UserFields { get; } = new UserFields();
        public BoObjectTypes DocObjectCode { get; set; }
        public BoDocumentTypes DocType { get; set; }
        public string CardCode { get; set; }
        public string CardName { get; set; }
        public string ControlAccount { get; set; }
        public string PaymentMethod { get; set; }
        public int PaymentGroupCode { get; set; }
        public string NumAtCard { get; set; }
        public DateTime DocDate { get; set; }
        public DateTime DocDueDate { get; set; }
        public DateTime TaxDate { get; set; }
        public int SalesPersonCode { get; set; }
        public int BPL_IDAssignedToInvoice { get; set; }
        public string Comments { get; set; }
        public string JournalMemo { get; set; }
        public string Project { get; set; }
        public int SequenceCode { get; set; }
        public string SequenceModel { get; set; }
        public int SequenceSerial { get; set; }
        public string SeriesString { get; set; }
        public double DocTotal { get; set; }
        public BoYesNoEnum ReserveInvoice { get; set; }
        public BoYesNoEnum ReopenManuallyClosedOrCanceledDocument { get; set; }

        /// <summary>As tabelas (cabeçalho e linhas sem o número) de cada documento que a empresa guarda.</summary>
        private static readonly Dictionary<BoObjectTypes, string> _tabelas = new Dictionary<BoObjectTypes, string>
        {
            [BoObjectTypes.oInvoices] = "INV", [BoObjectTypes.oCreditNotes] = "RIN", [BoObjectTypes.oReturns] = "RDN", [BoObjectTypes.oPurchaseInvoices] = "PCH",
            [BoObjectTypes.oPurchaseCreditNotes] = "RPC", [BoObjectTypes.oPurchaseReturns] = "RPD"
        };

        private static readonly string[] _colunas = { "ItemCode", "Dscription", "Quantity", "Price", "LineTotal", "AcctCode", "CFOPCode", "CSTCode", "TaxCode", "WhsCode", "Project",
            "OcrCode", "OcrCode2", "OcrCode3", "OcrCode4", "OcrCode5", "Usage", "BaseType", "BaseEntry", "BaseLine" };
        private static readonly string[] _campos = { "ItemCode", "ItemDescription", "Quantity", "Price", "LineTotal", "AccountCode", "CFOPCode", "CSTCode", "TaxCode", "WarehouseCode", "ProjectCode",
            "CostingCode", "CostingCode2", "CostingCode3", "CostingCode4", "CostingCode5", "Usage", "BaseType", "BaseEntry", "BaseLine" };

        /// <summary>
        /// Grava o documento no cabeçalho (O...) e nas linhas (...1) do seu tipo, ou da ODRF/DRF1 se for esboço, e os impostos retidos
        /// das linhas (...5), com o próximo DocEntry, que GetNewObjectKey dá.
        /// </summary>
        public override int Add()
        {
            // Only the six sale and purchase types in _tabelas, plus drafts, are saved; any other
            // type gives the error code. The DI API adds orders and other documents too. DocType,
            // TaxExtension, Expenses, batch and serial numbers and UserFields are never written
            // here. The header total is the plain sum of the lines' LineTotal, and DocTotal is
            // ignored. The DI API also works out taxes and expenses.
            if (!_tabelas.TryGetValue(DocObjectCode, out var tabela)) return Falhar("Add");
            if (_esboco) tabela = "DRF";
            return _empresa.Gravar("Documents.Add", () =>
            {
                var docEntry = Convert.ToInt32(_empresa.Escalar($"SELECT IFNULL(MAX(\"DocEntry\"), 0) + 1 FROM \"O{tabela}\""));
                var objType = ((int)DocObjectCode).ToString();
                var linhas = Lines.Preenchidas.ToList();
                if (_cancela != 0)
                    _empresa.Executar($"UPDATE \"O{tabela}\" SET \"CANCELED\" = 'Y', \"DocStatus\" = 'C' WHERE \"DocEntry\" = ?", _cancela);
                // DocNum is set to the same value as DocEntry here, while the DI API takes DocNum
                // from the document's numbering series.
                _empresa.Executar($"INSERT INTO \"O{tabela}\" (\"DocEntry\", \"DocNum\", \"ObjType\", \"DocStatus\", \"CANCELED\", \"DocDate\", \"TaxDate\", \"DocDueDate\", \"CardCode\", \"CardName\", " +
                    "\"DocTotal\", \"SeqCode\", \"BPLId\", \"PeyMethod\", \"NumAtCard\", \"Comments\", \"GroupNum\", \"Model\", \"Serial\", \"SeriesStr\", \"Project\", \"JrnlMemo\") " +
                    "VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
                    docEntry, docEntry, objType, _cancela != 0 ? "C" : "O", _cancela != 0 ? "C" : "N", DocDate, TaxDate, DocDueDate, CardCode, CardName,
                    linhas.Sum(l => l.TryGetValue("LineTotal", out var t) ? Convert.ToDouble(t) : 0), SequenceCode, BPL_IDAssignedToInvoice, PaymentMethod, NumAtCard, Comments,
                    PaymentGroupCode, int.TryParse(SequenceModel, out var modelo) ? modelo : (object)null, SequenceSerial, SeriesString, Project, JournalMemo);
                int linha = 0;
                foreach (var valores in linhas)
                {
                    _empresa.Executar($"INSERT INTO \"{tabela}1\" (\"DocEntry\", \"LineNum\", \"ObjType\", {string.Join(", ", _colunas.Select(c => "\"" + c + "\""))}) VALUES (?, ?, ?{string.Concat(_colunas.Select(_ => ", ?"))})",
                        new object[] { docEntry, linha, objType }.Concat(_campos.Select(c => valores.TryGetValue(c, out var v) ? (c == "Usage" ? int.Parse((string)v) : v) : null)).ToArray());
                    if (valores.TryGetValue(nameof(Document_Lines.WithholdingTaxLines), out var retidos))
                        foreach (var retido in ((WithholdingTaxLines)retidos).Preenchidas)
                            _empresa.Executar($"INSERT INTO \"{tabela}5\" (\"AbsEntry\", \"LineNum\", \"WTCode\", \"TaxbleAmnt\", \"WTAmnt\") VALUES (?, ?, ?, ?, ?)",
                                docEntry, linha, retido.TryGetValue("WTCode", out var c) ? c : null, retido.TryGetValue("TaxableAmount", out var b) ? b : null, retido.TryGetValue("WTAmount", out var r) ? r : null);
                    linha++;
                }
                return docEntry.ToString();
            });
        }

        /// <summary>O DocEntry do documento lido (GetByKey), e o do que o documento de cancelamento cancela.</summary>
        private int _lido;
        private int _cancela;

        private string Tabela => _esboco ? "DRF" : _tabelas.TryGetValue(DocObjectCode, out var tabela) ? tabela : null;

        /// <summary>Lê o cabeçalho e as linhas do documento.</summary>
        public bool GetByKey(int docEntry)
        {
            if (!_empresa.Connected || Tabela == null) return NaoAchou(docEntry);
            var cabecalho = _empresa.Consultar($"SELECT * FROM \"O{Tabela}\" WHERE \"DocEntry\" = ?", docEntry).Rows.Cast<DataRow>().FirstOrDefault();
            if (cabecalho == null)
            {
                _empresa.Falhar($"Documents.GetByKey: não há o documento {docEntry} na O{Tabela} da empresa [{_empresa.CompanyDB}].", Company.ErroNaGravacao);
                return false;
            }
            // Only these header fields and the line columns in _colunas are read back. Withholding
            // tax lines, totals, user fields and the tax extension stay unset, unlike the DI API,
            // which loads the whole document.
            _lido = docEntry;
            CardCode = cabecalho["CardCode"] as string;
            CardName = cabecalho["CardName"] as string;
            DocDate = Data(cabecalho["DocDate"]);
            DocDueDate = Data(cabecalho["DocDueDate"]);
            TaxDate = Data(cabecalho["TaxDate"]);
            Comments = cabecalho["Comments"] as string;
            NumAtCard = cabecalho["NumAtCard"] as string;
            PaymentMethod = cabecalho["PeyMethod"] as string;
            BPL_IDAssignedToInvoice = cabecalho["BPLId"] is DBNull ? 0 : Convert.ToInt32(cabecalho["BPLId"]);
            SequenceCode = cabecalho["SeqCode"] is DBNull ? 0 : Convert.ToInt32(cabecalho["SeqCode"]);
            Lines.Limpar();
            var primeira = true;
            foreach (DataRow linha in _empresa.Consultar($"SELECT * FROM \"{Tabela}1\" WHERE \"DocEntry\" = ? ORDER BY \"LineNum\"", docEntry).Rows)
            {
                if (!primeira) Lines.Add();
                primeira = false;
                for (var i = 0; i < _colunas.Length; i++)
                    if (!(linha[_colunas[i]] is DBNull)) Lines.Valores[_campos[i]] = _campos[i] == "Usage" ? linha[_colunas[i]].ToString() : linha[_colunas[i]];
            }
            return true;
        }

        private static DateTime Data(object valor) => valor is DateTime d ? d : DateTime.MinValue;

        /// <summary>O documento de cancelamento do documento lido: o mesmo documento, que Add grava como cancelamento (CANCELED = 'C') e marca o original cancelado ('Y').</summary>
        public Documents CreateCancellationDocument()
        {
            if (_lido == 0)
            {
                Falhar("CreateCancellationDocument");
                return null;
            }
            var cancelamento = (Documents)MemberwiseClone();
            cancelamento._cancela = _lido;
            cancelamento._lido = 0;
            return cancelamento;
        }

        /// <summary>Grava no documento lido a reabertura pedida (DocStatus 'O') e as datas e observações dadas.</summary>
        public override int Update()
        {
            if (_lido == 0) return Falhar("Update");
            return _empresa.Gravar("Documents.Update", () =>
            {
                // Only the due date, the comments and the reopen flag are written. Every other
                // property changed after GetByKey is dropped, unlike the DI API, which updates the
                // changed fields of the document.
                _empresa.Executar($"UPDATE \"O{Tabela}\" SET \"DocDueDate\" = ?, \"Comments\" = ?, \"DocStatus\" = CASE WHEN ? = 1 THEN 'O' ELSE \"DocStatus\" END WHERE \"DocEntry\" = ?",
                    DocDueDate, Comments, (int)ReopenManuallyClosedOrCanceledDocument, _lido);
                return _lido.ToString();
            });
        }

        /// <summary>Apaga o esboço lido.</summary>
        public int Remove()
        {
            if (_lido == 0 || !_esboco) return Falhar("Remove");
            return _empresa.Gravar("Documents.Remove", () =>
            {
                _empresa.Executar("DELETE FROM \"DRF1\" WHERE \"DocEntry\" = ?", _lido);
                _empresa.Executar("DELETE FROM \"ODRF\" WHERE \"DocEntry\" = ?", _lido);
                return _lido.ToString();
            });
        }
    }

    public class Document_Lines : Linhas
    {
        public DocumentLinesBatchNumbers BatchNumbers { get; } = new DocumentLinesBatchNumbers();
        public SerialNumbers SerialNumbers { get; } = new SerialNumbers();
        public DocumentLinesAdditionalExpenses Expenses { get; } = new DocumentLinesAdditionalExpenses();
        /// <summary>Os impostos retidos da linha corrente.</summary>
        public WithholdingTaxLines WithholdingTaxLines
        {
            get
            {
                var retidos = Get<WithholdingTaxLines>(nameof(WithholdingTaxLines));
                if (retidos == null) Set(nameof(WithholdingTaxLines), retidos = new WithholdingTaxLines());
                return retidos;
            }
        }
        public int BaseEntry { get => Get<int>(nameof(BaseEntry)); set => Set(nameof(BaseEntry), value); }
        public int BaseLine { get => Get<int>(nameof(BaseLine)); set => Set(nameof(BaseLine), value); }
        public int BaseType { get => Get<int>(nameof(BaseType)); set => Set(nameof(BaseType), value); }
        public string ItemCode { get => Get<string>(nameof(ItemCode)); set => Set(nameof(ItemCode), value); }
        public string ItemDescription { get => Get<string>(nameof(ItemDescription)); set => Set(nameof(ItemDescription), value); }
        public double Quantity { get => Get<double>(nameof(Quantity)); set => Set(nameof(Quantity), value); }
        public double Price { get => Get<double>(nameof(Price)); set => Set(nameof(Price), value); }
        public double LineTotal { get => Get<double>(nameof(LineTotal)); set => Set(nameof(LineTotal), value); }
        public string AccountCode { get => Get<string>(nameof(AccountCode)); set => Set(nameof(AccountCode), value); }
        public string Usage { get => Get<string>(nameof(Usage)); set => Set(nameof(Usage), value); }
        public string TaxCode { get => Get<string>(nameof(TaxCode)); set => Set(nameof(TaxCode), value); }
        public string WarehouseCode { get => Get<string>(nameof(WarehouseCode)); set => Set(nameof(WarehouseCode), value); }
        public string ProjectCode { get => Get<string>(nameof(ProjectCode)); set => Set(nameof(ProjectCode), value); }
        public string CostingCode { get => Get<string>(nameof(CostingCode)); set => Set(nameof(CostingCode), value); }
        public string CostingCode2 { get => Get<string>(nameof(CostingCode2)); set => Set(nameof(CostingCode2), value); }
        public string CostingCode3 { get => Get<string>(nameof(CostingCode3)); set => Set(nameof(CostingCode3), value); }
        public string CostingCode4 { get => Get<string>(nameof(CostingCode4)); set => Set(nameof(CostingCode4), value); }
        public string CostingCode5 { get => Get<string>(nameof(CostingCode5)); set => Set(nameof(CostingCode5), value); }
        public string CFOPCode { get => Get<string>(nameof(CFOPCode)); set => Set(nameof(CFOPCode), value); }
        public string CSTCode { get => Get<string>(nameof(CSTCode)); set => Set(nameof(CSTCode), value); }
        public BoYesNoEnum WTLiable { get => Get<BoYesNoEnum>(nameof(WTLiable)); set => Set(nameof(WTLiable), value); }
    }

    public class DocumentLinesBatchNumbers : Linhas
    {
        public string BatchNumber { get => Get<string>(nameof(BatchNumber)); set => Set(nameof(BatchNumber), value); }
        public DateTime ExpiryDate { get => Get<DateTime>(nameof(ExpiryDate)); set => Set(nameof(ExpiryDate), value); }
        public double Quantity { get => Get<double>(nameof(Quantity)); set => Set(nameof(Quantity), value); }
    }

    public class SerialNumbers : Linhas
    {
        public int SystemSerialNumber { get => Get<int>(nameof(SystemSerialNumber)); set => Set(nameof(SystemSerialNumber), value); }
    }

    public class DocumentLinesAdditionalExpenses : Linhas
    {
        public int ExpenseCode { get => Get<int>(nameof(ExpenseCode)); set => Set(nameof(ExpenseCode), value); }
        public double LineTotal { get => Get<double>(nameof(LineTotal)); set => Set(nameof(LineTotal), value); }
    }

    public class DocumentsAdditionalExpenses : Linhas
    {
        public int ExpenseCode { get => Get<int>(nameof(ExpenseCode)); set => Set(nameof(ExpenseCode), value); }
        public double LineTotal { get => Get<double>(nameof(LineTotal)); set => Set(nameof(LineTotal), value); }
        public string TaxCode { get => Get<string>(nameof(TaxCode)); set => Set(nameof(TaxCode), value); }
    }

    public class WithholdingTaxLines : Linhas
    {
        public string WTCode { get => Get<string>(nameof(WTCode)); set => Set(nameof(WTCode), value); }
        public double TaxableAmount { get => Get<double>(nameof(TaxableAmount)); set => Set(nameof(TaxableAmount), value); }
        public double WTAmount { get => Get<double>(nameof(WTAmount)); set => Set(nameof(WTAmount), value); }
    }

    public class TaxExtension
    {
        public string NFRef { get; set; }
        public string Incoterms { get; set; }
        public string Vehicle { get; set; }
        public string VehicleState { get; set; }
        public string Carrier { get; set; }
        public string PackDescription { get; set; }
    }

    public class JournalEntries : ObjetoDoSap
    {
        internal JournalEntries(Company empresa) : base(empresa)
        {
        }

        public JournalEntries_Lines Lines { get; } = new JournalEntries_Lines();
        public UserFields UserFields { get; } = new UserFields();
        public string Memo { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime ReferenceDate { get; set; }
        public DateTime TaxDate { get; set; }
        public int JdtNum { get; private set; }

        private static readonly string[] _colunas = { "Account", "ShortName", "Debit", "Credit", "DueDate", "RefDate", "TaxDate", "LineMemo", "BPLId", "Project", "ProfitCode", "OcrCode2", "OcrCode3", "OcrCode4", "OcrCode5" };
        private static readonly string[] _campos = { "AccountCode", "ShortName", "Debit", "Credit", "DueDate", "ReferenceDate1", "TaxDate", "LineMemo", "BPLID", "ProjectCode", "CostingCode", "CostingCode2", "CostingCode3", "CostingCode4", "CostingCode5" };

        /// <summary>Grava o lançamento na OJDT e as linhas na JDT1, com o próximo TransId, que GetNewObjectKey dá.</summary>
        public override int Add() => _empresa.Gravar("JournalEntries.Add", () => Gravar(null).ToString());

        /// <summary>
        /// Debits are never checked against credits, unlike the DI API, which rejects an unbalanced
        /// entry. UserFields of the entry are not written either.
        /// </summary>
        private int Gravar(int? estornoDe)
        {
            var transId = Convert.ToInt32(_empresa.Escalar("SELECT IFNULL(MAX(\"TransId\"), 0) + 1 FROM \"OJDT\""));
            _empresa.Executar("INSERT INTO \"OJDT\" (\"TransId\", \"Number\", \"RefDate\", \"DueDate\", \"TaxDate\", \"Memo\", \"StornoToTr\") VALUES (?, ?, ?, ?, ?, ?, ?)",
                transId, transId, ReferenceDate, DueDate, TaxDate, Memo, estornoDe);
            int linha = 0;
            foreach (var valores in Lines.Preenchidas)
            {
                var dados = _campos.Select(c => valores.TryGetValue(c, out var v) ? v : null).ToList();
                if (estornoDe != null) { var debito = dados[2]; dados[2] = dados[3]; dados[3] = debito; }
                _empresa.Executar($"INSERT INTO \"JDT1\" (\"TransId\", \"Line_ID\", {string.Join(", ", _colunas.Select(c => "\"" + c + "\""))}) VALUES (?, ?{string.Concat(_colunas.Select(_ => ", ?"))})",
                    new object[] { transId, linha++ }.Concat(dados).ToArray());
            }
            return transId;
        }

        /// <summary>Lê o lançamento e as linhas dele.</summary>
        public bool GetByKey(int transId)
        {
            if (!_empresa.Connected) return NaoAchou(transId);
            var cabecalho = _empresa.Consultar("SELECT * FROM \"OJDT\" WHERE \"TransId\" = ?", transId).Rows.Cast<DataRow>().FirstOrDefault();
            if (cabecalho == null)
            {
                _empresa.Falhar($"JournalEntries.GetByKey: não há o lançamento {transId} na empresa [{_empresa.CompanyDB}].", Company.ErroNaGravacao);
                return false;
            }
            JdtNum = transId;
            Memo = cabecalho["Memo"] as string;
            ReferenceDate = Data(cabecalho["RefDate"]);
            DueDate = Data(cabecalho["DueDate"]);
            TaxDate = Data(cabecalho["TaxDate"]);
            Lines.Limpar();
            var primeira = true;
            foreach (DataRow linha in _empresa.Consultar("SELECT * FROM \"JDT1\" WHERE \"TransId\" = ? ORDER BY \"Line_ID\"", transId).Rows)
            {
                if (!primeira) Lines.Add();
                primeira = false;
                // Only account, short name, amounts, dates and memo are read back. Branch, project
                // and costing codes written by Add stay at their defaults after GetByKey.
                Lines.AccountCode = linha["Account"] as string;
                Lines.ShortName = linha["ShortName"] as string;
                Lines.Debit = linha["Debit"] is DBNull ? 0 : Convert.ToDouble(linha["Debit"]);
                Lines.Credit = linha["Credit"] is DBNull ? 0 : Convert.ToDouble(linha["Credit"]);
                Lines.DueDate = Data(linha["DueDate"]);
                Lines.TaxDate = Data(linha["TaxDate"]);
                Lines.ReferenceDate1 = Data(linha["RefDate"]);
                Lines.LineMemo = linha["LineMemo"] as string;
            }
            return true;
        }

        private static DateTime Data(object valor) => valor is DateTime d ? d : DateTime.MinValue;

        /// <summary>Estorna o lançamento lido: um novo, com débito e crédito trocados, que aponta o original em StornoToTr.</summary>
        public int Cancel()
        {
            if (JdtNum == 0) return Falhar("Cancel");
            return _empresa.Gravar("JournalEntries.Cancel", () => Gravar(JdtNum).ToString());
        }
    }

    public class JournalEntries_Lines : Linhas
    {
        public string AccountCode { get => Get<string>(nameof(AccountCode)); set => Set(nameof(AccountCode), value); }
        public string ShortName { get => Get<string>(nameof(ShortName)); set => Set(nameof(ShortName), value); }
        public double Debit { get => Get<double>(nameof(Debit)); set => Set(nameof(Debit), value); }
        public double Credit { get => Get<double>(nameof(Credit)); set => Set(nameof(Credit), value); }
        public DateTime DueDate { get => Get<DateTime>(nameof(DueDate)); set => Set(nameof(DueDate), value); }
        public DateTime TaxDate { get => Get<DateTime>(nameof(TaxDate)); set => Set(nameof(TaxDate), value); }
        public DateTime ReferenceDate1 { get => Get<DateTime>(nameof(ReferenceDate1)); set => Set(nameof(ReferenceDate1), value); }
        public string LineMemo { get => Get<string>(nameof(LineMemo)); set => Set(nameof(LineMemo), value); }
        public int BPLID { get => Get<int>(nameof(BPLID)); set => Set(nameof(BPLID), value); }
        public string ProjectCode { get => Get<string>(nameof(ProjectCode)); set => Set(nameof(ProjectCode), value); }
        public string CostingCode { get => Get<string>(nameof(CostingCode)); set => Set(nameof(CostingCode), value); }
        public string CostingCode2 { get => Get<string>(nameof(CostingCode2)); set => Set(nameof(CostingCode2), value); }
        public string CostingCode3 { get => Get<string>(nameof(CostingCode3)); set => Set(nameof(CostingCode3), value); }
        public string CostingCode4 { get => Get<string>(nameof(CostingCode4)); set => Set(nameof(CostingCode4), value); }
        public string CostingCode5 { get => Get<string>(nameof(CostingCode5)); set => Set(nameof(CostingCode5), value); }
    }

    /// <summary>Campos de usuário (U_...) de um objeto: Fields.Item("U_X").Value.</summary>
    public class UserFields
    {
        public Fields Fields { get; } = new Fields();
    }

    public class Fields
    {
        private readonly List<Field> _campos = new List<Field>();

        public Field Item(object indice)
        {
            // An unknown field name creates the field on the spot. The DI API instead throws for a
            // user field the object does not have.
            if (indice is string nome)
            {
                var campo = _campos.Find(c => c.Name == nome);
                if (campo == null)
                {
                    campo = new Field(nome);
                    _campos.Add(campo);
                }
                return campo;
            }
            return _campos[Convert.ToInt32(indice)];
        }
    }

    public class Field
    {
        internal Field(string nome)
        {
            Name = nome;
        }

        public string Name { get; }
        public object Value { get; set; }
    }

    public class Items : ObjetoDoSap
    {
        internal Items(Company empresa) : base(empresa)
        {
        }

        public int ProductSource { get; set; }

        /// <summary>
        /// This always returns false with the error set, even when connected, unlike the DI API,
        /// which reads the item master record by its code. ProductSource is kept but never stored.
        /// </summary>
        public bool GetByKey(string itemCode) => NaoAchou(itemCode);
    }

    public class BusinessPartners : ObjetoDoSap
    {
        internal BusinessPartners(Company empresa) : base(empresa)
        {
        }

        /// <summary>
        /// This always returns false with the error set, even when connected, unlike the DI API,
        /// which reads the business partner record by its code.
        /// </summary>
        public bool GetByKey(string cardCode) => NaoAchou(cardCode);
    }

    public class AlternateCatNum : ObjetoDoSap
    {
        /// <summary>
        /// Add and Update always return the company's error code, even with a connection, while the
        /// DI API saves the record. UserQueries, QueryCategories and FormattedSearches behave the
        /// same way, and their GetByKey never finds anything.
        /// </summary>
        internal AlternateCatNum(Company empresa) : base(empresa)
        {
        }
    }

    public class UserTablesMD : ObjetoDoSap
    {
        internal UserTablesMD(Company empresa) : base(empresa)
        {
        }

        public string TableName { get; set; }
        public string TableDescription { get; set; }
        public BoUTBTableType TableType { get; set; }

        /// <summary>Grava a definição da tabela de usuário na OUTB e cria a tabela @NOME com Code e Name.</summary>
        public override int Add() => !_empresa.Connected ? Falhar("Add") : string.IsNullOrEmpty(TableName) ? SemNome() : _empresa.Gravar("UserTablesMD.Add", () =>
        {
            _empresa.Executar("INSERT INTO \"OUTB\" (\"TableName\", \"Descr\", \"ObjectType\") VALUES (?, ?, ?)", TableName, TableDescription, (int)TableType);
            _empresa.Executar($"CREATE TABLE \"@{TableName}\" (\"Code\" VARCHAR(50) PRIMARY KEY, \"Name\" VARCHAR(100))");
            return TableName;
        });

        public bool GetByKey(string tableName)
        {
            var definicao = _empresa.Connected ? _empresa.Consultar("SELECT * FROM \"OUTB\" WHERE \"TableName\" = ?", tableName).Rows.Cast<DataRow>().FirstOrDefault() : null;
            if (definicao == null) return NaoAchou(tableName);
            TableName = tableName;
            TableDescription = definicao["Descr"] as string;
            TableType = (BoUTBTableType)Convert.ToInt32(definicao["ObjectType"]);
            return true;
        }

        /// <summary>Apaga a definição lida, os seus campos de usuário e a tabela.</summary>
        public int Remove() => string.IsNullOrEmpty(TableName) || !_empresa.Connected ? Falhar("Remove") : _empresa.Gravar("UserTablesMD.Remove", () =>
        {
            _empresa.Executar("DELETE FROM \"CUFD\" WHERE \"TableID\" = ?", "@" + TableName);
            _empresa.Executar("DELETE FROM \"OUTB\" WHERE \"TableName\" = ?", TableName);
            _empresa.Executar($"DROP TABLE \"@{TableName}\"");
            return TableName;
        });
    }

    public class UserFieldsMD : ObjetoDoSap
    {
        internal UserFieldsMD(Company empresa) : base(empresa)
        {
        }

        public ValidValuesMD ValidValues { get; } = new ValidValuesMD();
        public string TableName { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public BoFieldTypes Type { get; set; }
        public BoFldSubTypes SubType { get; set; }
        public int EditSize { get; set; }
        public BoYesNoEnum Mandatory { get; set; }
        public string LinkedTable { get; set; }

        private static readonly Dictionary<BoFieldTypes, string> _tipos = new Dictionary<BoFieldTypes, string>
        {
            [BoFieldTypes.db_Alpha] = "VARCHAR", [BoFieldTypes.db_Numeric] = "INTEGER", [BoFieldTypes.db_Date] = "TIMESTAMP", [BoFieldTypes.db_Float] = "DECIMAL(19,6)"
        };

        /// <summary>Grava o campo na CUFD (o próximo FieldID da tabela) e os seus valores válidos na UFD1, e cria a coluna U_ na tabela.</summary>
        public override int Add() => !_empresa.Connected ? Falhar("Add") : string.IsNullOrEmpty(TableName) || string.IsNullOrEmpty(Name) ? SemNome() : _empresa.Gravar("UserFieldsMD.Add", () =>
        {
            var campo = Convert.ToInt32(_empresa.Escalar("SELECT IFNULL(MAX(\"FieldID\"), -1) + 1 FROM \"CUFD\" WHERE \"TableID\" = ?", TableName));
            _empresa.Executar("INSERT INTO \"CUFD\" (\"TableID\", \"FieldID\", \"AliasID\", \"Descr\", \"TypeID\", \"EditSize\", \"NotNull\", \"RTable\") VALUES (?, ?, ?, ?, ?, ?, ?, ?)",
                TableName, campo, Name, Description, ((char)(Type == BoFieldTypes.db_Alpha ? 'A' : Type == BoFieldTypes.db_Numeric ? 'N' : Type == BoFieldTypes.db_Date ? 'D' : 'B')).ToString(),
                EditSize, Mandatory == BoYesNoEnum.tYES ? "Y" : "N", LinkedTable);
            var indice = 0;
            foreach (var valor in ValidValues.Preenchidas)
                _empresa.Executar("INSERT INTO \"UFD1\" (\"TableID\", \"FieldID\", \"IndexID\", \"FldValue\", \"Descr\") VALUES (?, ?, ?, ?, ?)",
                    TableName, campo, indice++, valor.TryGetValue("Value", out var v) ? v : null, valor.TryGetValue("Description", out var d) ? d : null);
            // Only alphanumeric, numeric, date and float types have a column type here. SubType is
            // never stored, while the DI API keeps it with the field definition.
            var tipo = _tipos[Type] + (Type == BoFieldTypes.db_Alpha ? $"({(EditSize > 0 ? EditSize : 254)})" : string.Empty);
            _empresa.Executar($"ALTER TABLE \"{TableName}\" ADD \"U_{Name}\" {tipo}");
            return $"{TableName}\t{campo}";
        });
    }

    public class ValidValuesMD : Linhas
    {
        public string Value { get => Get<string>(nameof(Value)); set => Set(nameof(Value), value); }
        public string Description { get => Get<string>(nameof(Description)); set => Set(nameof(Description), value); }
    }

    public class UserObjectsMD : ObjetoDoSap
    {
        internal UserObjectsMD(Company empresa) : base(empresa)
        {
        }

        public UserObjectMD_FormColumns FormColumns { get; } = new UserObjectMD_FormColumns();
        public UserObjectMD_FindColumns FindColumns { get; } = new UserObjectMD_FindColumns();
        public string Code { get; set; }
        public string Name { get; set; }
        public string TableName { get; set; }
        public BoUDOObjType ObjectType { get; set; }
        public BoYesNoEnum CanCancel { get; set; }
        public BoYesNoEnum CanClose { get; set; }
        public BoYesNoEnum CanCreateDefaultForm { get; set; }
        public BoYesNoEnum EnableEnhancedForm { get; set; }
        public BoYesNoEnum CanDelete { get; set; }
        public BoYesNoEnum CanYearTransfer { get; set; }
        public BoYesNoEnum ManageSeries { get; set; }
        public BoYesNoEnum CanFind { get; set; }
        public string FormSRF { get; set; }

        /// <summary>Grava a definição do objeto de usuário na OUDO.</summary>
        public override int Add() => !_empresa.Connected ? Falhar("Add") : string.IsNullOrEmpty(Code) ? SemNome() : _empresa.Gravar("UserObjectsMD.Add", () =>
        {
            // FormColumns, FindColumns, FormSRF and the form, close, year transfer and enhanced
            // form flags are never written. The DI API stores them with the object definition.
            _empresa.Executar("INSERT INTO \"OUDO\" (\"Code\", \"Name\", \"TableName\", \"TYPE\", \"CanCancel\", \"CanClose\", \"CanDelete\", \"CanFind\", \"MngSeries\") VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?)",
                Code, Name, TableName, (int)ObjectType, SimNao(CanCancel), SimNao(CanClose), SimNao(CanDelete), SimNao(CanFind), SimNao(ManageSeries));
            return Code;
        });

        private static string SimNao(BoYesNoEnum valor) => valor == BoYesNoEnum.tYES ? "Y" : "N";

        public bool GetByKey(string code)
        {
            var definicao = _empresa.Connected ? _empresa.Consultar("SELECT * FROM \"OUDO\" WHERE \"Code\" = ?", code).Rows.Cast<DataRow>().FirstOrDefault() : null;
            if (definicao == null) return NaoAchou(code);
            Code = code;
            Name = definicao["Name"] as string;
            TableName = definicao["TableName"] as string;
            ObjectType = (BoUDOObjType)Convert.ToInt32(definicao["TYPE"]);
            return true;
        }

        /// <summary>Apaga a definição lida.</summary>
        public int Remove() => string.IsNullOrEmpty(Code) || !_empresa.Connected ? Falhar("Remove") : _empresa.Gravar("UserObjectsMD.Remove", () =>
        {
            _empresa.Executar("DELETE FROM \"OUDO\" WHERE \"Code\" = ?", Code);
            return Code;
        });
    }

    public class UserObjectMD_FormColumns : Linhas
    {
        public string FormColumnAlias { get => Get<string>(nameof(FormColumnAlias)); set => Set(nameof(FormColumnAlias), value); }
        public string FormColumnDescription { get => Get<string>(nameof(FormColumnDescription)); set => Set(nameof(FormColumnDescription), value); }
        public int SonNumber { get => Get<int>(nameof(SonNumber)); set => Set(nameof(SonNumber), value); }
    }

    public class UserObjectMD_FindColumns : Linhas
    {
        public string ColumnAlias { get => Get<string>(nameof(ColumnAlias)); set => Set(nameof(ColumnAlias), value); }
        public string ColumnDescription { get => Get<string>(nameof(ColumnDescription)); set => Set(nameof(ColumnDescription), value); }
    }

    public class UserQueries : ObjetoDoSap
    {
        internal UserQueries(Company empresa) : base(empresa)
        {
        }

        public string QueryDescription { get; set; }
        public string Query { get; set; }
        public int QueryCategory { get; set; }

        public bool GetByKey(int internalKey, int queryCategory) => NaoAchou($"{internalKey}, {queryCategory}");
    }

    public class QueryCategories : ObjetoDoSap
    {
        internal QueryCategories(Company empresa) : base(empresa)
        {
        }

        public string Name { get; set; }
    }

    public class FormattedSearches : ObjetoDoSap
    {
        internal FormattedSearches(Company empresa) : base(empresa)
        {
        }

        public string FormID { get; set; }
        public string ItemID { get; set; }
        public string ColumnID { get; set; }
        public BoFormattedSearchActionEnum Action { get; set; }
        public int QueryID { get; set; }

        public bool GetByKey(int index) => NaoAchou(index);
    }

    /// <summary>Consulta SQL pela empresa: sem conexão, DoQuery falha como na DI API.</summary>
    public class Recordset : ObjetoDoSap
    {
        internal Recordset(Company empresa) : base(empresa)
        {
            _empresa = empresa;
        }

        protected readonly Company _empresa;

        /// <summary>
        /// EoF is fixed at true and Fields stays empty, so there is never a row to read, unlike the
        /// DI API, where they follow the query result.
        /// </summary>
        public bool EoF => true;
        public Fields Fields { get; } = new Fields();

        /// <summary>
        /// This throws every time, connected or not, unlike the DI API, which runs the SQL and
        /// loads its rows.
        /// </summary>
        public void DoQuery(string queryStr) => throw _empresa.SemConexao();
    }

    public class CompanyService
    {
        protected readonly Company _empresa;

        internal CompanyService(Company empresa)
        {
            _empresa = empresa;
        }

        public GeneralService GetGeneralService(string serviceCode) => new GeneralService(_empresa, serviceCode);
    }

    /// <summary>Serviço de um objeto de usuário (UDO): lê e grava os registros na tabela do objeto (@ + OUDO.TableName).</summary>
    public class GeneralService
    {
        protected readonly Company _empresa;
        private readonly string _codigo;

        internal GeneralService(Company empresa, string codigo)
        {
            _empresa = empresa;
            _codigo = codigo;
        }

        public object GetDataInterface(GeneralServiceDataInterfaces tipo)
        {
            // Any interface other than general data gets a params object here, whatever the value
            // asked for.
            return tipo == GeneralServiceDataInterfaces.gsGeneralData ? new GeneralData() : (object)new GeneralDataParams();
        }

        private string Tabela()
        {
            if (!_empresa.Connected) throw _empresa.SemConexao();
            var tabela = _empresa.Escalar("SELECT \"TableName\" FROM \"OUDO\" WHERE \"Code\" = ?", _codigo) as string;
            if (tabela != null) return "@" + tabela;
            _empresa.Falhar($"GeneralService: não há o objeto de usuário [{_codigo}] na empresa [{_empresa.CompanyDB}].", Company.ErroNaGravacao);
            throw new InvalidOperationException(_empresa.GetLastErrorDescription());
        }

        /// <summary>O registro do Code dado; sem ele, a exceção, como na DI API.</summary>
        public GeneralData GetByParams(GeneralDataParams parametros)
        {
            var linha = _empresa.Consultar($"SELECT * FROM \"{Tabela()}\" WHERE \"Code\" = ?", parametros.Propriedades["Code"]).Rows.Cast<DataRow>().FirstOrDefault()
                ?? throw new InvalidOperationException($"GeneralService.GetByParams: não há o registro [{parametros.Propriedades["Code"]}] do objeto [{_codigo}].");
            var dados = new GeneralData();
            foreach (DataColumn coluna in linha.Table.Columns)
                dados.SetProperty(coluna.ColumnName, linha[coluna] is DBNull ? null : linha[coluna]);
            return dados;
        }

        /// <summary>Grava o registro com as propriedades dadas.</summary>
        public GeneralDataParams Add(GeneralData dados)
        {
            // Only Add and GetByParams exist here. The DI API's GeneralService can also update,
            // cancel, close and delete records.
            var tabela = Tabela();
            if (_empresa.Gravar("GeneralService.Add", () =>
            {
                _empresa.Executar($"INSERT INTO \"{tabela}\" ({string.Join(", ", dados.Propriedades.Keys.Select(c => "\"" + c + "\""))}) VALUES ({string.Join(", ", dados.Propriedades.Select(_ => "?"))})",
                    dados.Propriedades.Values.ToArray());
                return dados.Propriedades.TryGetValue("Code", out var code) ? Convert.ToString(code) : string.Empty;
            }) != 0) throw new InvalidOperationException(_empresa.GetLastErrorDescription());
            var chave = new GeneralDataParams();
            chave.SetProperty("Code", _empresa.GetNewObjectKey());
            return chave;
        }
    }

    public class GeneralData
    {
        internal readonly Dictionary<string, object> Propriedades = new Dictionary<string, object>();

        public void SetProperty(string nome, object valor) => Propriedades[nome] = valor;
    }

    public class GeneralDataParams
    {
        internal readonly Dictionary<string, object> Propriedades = new Dictionary<string, object>();

        public void SetProperty(string nome, object valor) => Propriedades[nome] = valor;
    }
}
