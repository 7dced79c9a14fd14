/*
 * Builds production and stock movement lists for one establishment and period, all during
 * construction: closing balances, consumed and produced items, reversed consumptions, disassembly
 * origins and destinations, and appointment corrections. The constructor resolves the machine name
 * and user that scope every temp-table read, then GetAll runs three stored procedures and a fixed
 * sequence of loaders. Each loader builds raw SQL or a TableQuery with joins and user-field
 * checks, maps rows to models, and filters or groups them into a public list. Steps share
 * _parametros, the _opsDocRef lists and ItensProduzidos, so their order in GetAll matters.
 */
using Obberel.DI;
using Obberel.DI.B1.Documents;
using Obberel.DI.B1.Helpers;
using Obberel.DI.B1.Itens;
using Obberel.DI.B1.ProductionOrders;
using Obberel.DI.B1.Users;
using Obberel.DI.B1.Warehouses;
using Obberel.DI.B1.WhseJournal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedFiscal.BlocoKImport;
using TaxOne.Tipos;
using Line = Obberel.DI.B1.Documents.Line;
using Warehouse = Obberel.DI.B1.Warehouses.Warehouse;
using WhseJournal = Obberel.DI.B1.WhseJournal.WhseJournal;

namespace GaldeZa.DI.Sped.Repositories
{
    using Item = Obberel.DI.B1.Itens.Item;
    /// <summary>
    /// Repositório responsável por obter os itens produzidos
    /// </summary>
    public class MovimentoProducaoRepositorioNovo : DataReaderRepositoryBase, IMovimentoProducaoRepository
    {
        /// <summary>
        /// Format for dates spliced as literals into the raw SQL built in this class;
        /// DefinirItensProduzidosApenasOrdemProducao's query uses yyyy-MM-dd instead.
        /// </summary>
        private const string DATE_FORMAT = "yyyyMMdd";
        /// <summary>
        /// Column aliases shared between SELECT lists and row readers: a row is read back by the
        /// same alias the query gave it, so renaming one side alone breaks the mapping.
        /// </summary>
        private const string OITM_ItemCode_Alias = "OITM_ItemCode";
        private const string OITM_ItemName_Alias = "OITM_ItemName";
        /// <summary>
        /// Set on the production order's ItemCode column in ObterMovimentoDeEstoque so it does not
        /// collide with the Itens ItemCode selected in the same query.
        /// </summary>
        private const string OWOR_ItemCodeOp_Alias = "OWOR_ItemCodeOp";
        /// <summary>
        /// Assigned once by GetAll before any loader runs; several builders read this field instead
        /// of their parameter, so they must not be called before that assignment.
        /// </summary>
        private Parametros _parametros;
        /// <summary>
        /// Together with _user.InternalK, scopes every read of the temporary tables (Itens,
        /// Inventario, MovimentoDeEstoque) to the rows of this machine and user; _user.USERID goes
        /// to the customized procedures.
        /// </summary>
        private string _computador;
        private User _user;
        /// <summary>
        /// Table and user-field names are checked with CamposDeUsuario.ExisteColunaUsuario before a
        /// query references them, because these columns may be absent from a company database.
        /// </summary>
        private const string TOWOR = "OWOR";
        private const string TOIGN = "OIGN";
        private const string UTxTipoOp = "U_TX_TipoOP";
        private const string UTxBlocoK = "U_TX_BlocoK";
        private const string UTXtpMovProd = "U_TX_tpMovProd";
        private const string U_BlocoK220 = "U_BlocoK220";
        /// <summary>
        /// Alias under which the queries return the production order's DocEntry, not a separate
        /// document number; ObterValorInt(DocNum) and line[DocNum] read it back.
        /// </summary>
        public const string DocNum = "OWOR_DocNum";
        /// <summary>
        /// Compared with the item type column read as MatType: MATERIA_PRIMA rows become K275
        /// lines, PRODUTO_EMPROCESSO and PRODUTO_ACABADO become K270 headers and are the only types
        /// kept among produced items.
        /// </summary>
        private const string MATERIA_PRIMA = "1";
        private const string PRODUTO_EMPROCESSO = "3";
        private const string PRODUTO_ACABADO = "4";
        /// <summary>
        /// Status character that sets MovimentoFechato in ObterItensProduzidos; any other status
        /// leaves it false.
        /// </summary>
        private static char FECHADO = 'L';

        /// <summary>
        /// Alias for the journal's item code in the disassembly queries; readers take ItemCode from
        /// this alias, not from the item table.
        /// </summary>
        private string WhseJournal_Item = "OINM_ItemCode";

        public List<TabelasTemporarias.Inventario> SaldoFinalDoProduto { get; set; }
        /// <summary>
        /// Replaced by ObterItensProduzidos and then extended by
        /// DefinirItensProduzidosApenasOrdemProducao; stays an empty list when somenteEstoque is
        /// true.
        /// </summary>
        public List<MovimentoProducao> ItensProduzidos { get; set; }
        /// <summary>
        /// Closing stock grouped per item and participant by PreencherSaldoFinal; loaded even when
        /// somenteEstoque is true.
        /// </summary>
        public List<MovimentoProducao> EstoqueEscriturado { get; set; }
        /// <summary>
        /// Stays null when somenteEstoque is true, as do DesmonstagemOrigem and
        /// BlocoKCorrecaoDeApontamentoK270s, because GetAll then skips their loaders.
        /// </summary>
        public List<MovimentoProducao> ItensConsumidos { get; set; }
        /// <summary>
        /// Initialized here so it is an empty list when the entity does not consider reversals, or
        /// when the user column is missing and no query runs.
        /// </summary>
        public List<MovimentoProducao> ItensConsumidosEstornados { get; set; } = new List<MovimentoProducao>();
        public List<Models.Desmonstagem> DesmonstagemOrigem { get; set; }
        /// <summary>
        /// Initialized here because several loaders append to it: the referenced-document loader
        /// when its flag is set, and both disassembly consumption loaders.
        /// </summary>
        public List<Models.Desmonstagem> DesmonstagemDestino { get; set; } = new List<Models.Desmonstagem>();
        /// <summary>
        /// K270 headers, each holding its K275 input lines; rebuilt from scratch by
        /// ObterCorrecaoDeApontamento.
        /// </summary>
        public List<BlocoKCorrecaoDeApontamentoK270> BlocoKCorrecaoDeApontamentoK270s { get; set; }

        /// <summary>
        /// Order numbers taken from referenced documents; PreencherDesmontagemOrigem drops these
        /// orders from ObterDesmontagens so the same order does not enter DesmonstagemOrigem from
        /// both sources.
        /// </summary>
        private List<int> _opsDocRef = new List<int>();
        /// <summary>
        /// Order and item pairs from referenced documents, recorded only when
        /// GerarK120K125DocReferenciados is set; PreencherDesmontagemDestino removes matching pairs
        /// coming from the explosion and manual loaders.
        /// </summary>
        private List<(int OpNum, string ItemCode)> _opsDocRefK215 = new List<(int OpNum, string ItemCode)>();

        /// <summary>
        /// Construction does all the work: it resolves the current user and then loads every list,
        /// so the object is ready as soon as it exists and each new instance queries the databases
        /// again.
        /// </summary>
        public MovimentoProducaoRepositorioNovo(int estabelecimento, DateTime dataInicial, DateTime dataFinal, bool somenteEstoque)
        {
            _computador = Environment.MachineName;
            Connection cnn = Connection.Instance;
            // The user is looked up by the connection's user name in its company database; its
            // InternalK filters temp tables and its USERID is passed to procedures.
            _user = B1Helper.GetUser(Connection.Instance.ConnectionParameter.UserName, cnn.ConnectionParameter.CompanyDb);

            GetAll(estabelecimento, dataInicial, dataFinal, somenteEstoque);
        }


        private void GetAll(int estabelecimento, DateTime dataInicial, DateTime dataFinal, bool somenteEstoque)
        {
            // Reset first so ItensProduzidos is an empty list, not null, when somenteEstoque skips
            // the production loaders.
            ItensProduzidos = new List<MovimentoProducao>();

            // Must run before every loader, since they read _parametros.Entidade for the company
            // database, business place and feature flags.
            _parametros = ObterParametros(estabelecimento, dataInicial, dataFinal, somenteEstoque);

            // The three procedures run before any temp-table read below, each for this entity.
            GaldeZa.DI.Script.sp0008_GetItens spItens = DBTaxOne.CreateObject<GaldeZa.DI.Script.sp0008_GetItens>();
            spItens.Entidade = estabelecimento;
            spItens.Execute();

            GaldeZa.DI.Script.sp0007_1_GetInventario spInventario = DBTaxOne.CreateObject<GaldeZa.DI.Script.sp0007_1_GetInventario>();
            spInventario.Entidade = estabelecimento;
            spInventario.Data = dataFinal;
            // The inventory procedure gets only dataFinal, not the start date.
            spInventario.Execute();

            // Movements are requested for the whole month before dataFinal's month, not for
            // dataInicial to dataFinal.
            var periodoAnterior = ObterDatasDoPeriodoAnterior(dataFinal);

            GaldeZa.DI.Script.sp0700_GetMovimentoEstoque spMovimento = DBTaxOne.CreateObject<GaldeZa.DI.Script.sp0700_GetMovimentoEstoque>();
            spMovimento.Entidade = estabelecimento;
            spMovimento.DataInicio = periodoAnterior.Item1;
            spMovimento.DataFim = periodoAnterior.Item2;
            spMovimento.Execute();

            // Runs even when somenteEstoque is true, so EstoqueEscriturado is filled in both
            // modes.
            ObterSaldoFinalDoProduto(_parametros);
           
            // The period must match dataInicial, dataFinal and the entity exactly; when no
            // ApuracaoPeriodo row does, construction fails with an exception, even in stock-only
            // mode where periodo.ID is not used.
            var periodo = DBTaxOne.GetAll<Apuracao.ApuracaoPeriodo>()
                .Where(periodo => 
                              periodo.DataInicial == _parametros.DataInicial && 
                              periodo.DataFinal == _parametros.DataFinal && 
                              periodo.Entidade == _parametros.Entidade.ID)
                .FirstOrDefault() ?? throw new Exception("Periodo não encontrado.");

            if (!somenteEstoque)
            {
               
                // Order matters below: ObterItensProduzidos replaces ItensProduzidos, so
                // DefinirItensProduzidosApenasOrdemProducao must stay after it to append rather
                // than be overwritten; the referenced-document loader must precede
                // ObterDesmontagens and ObterDesmontagemitensConsumidos because it fills the
                // _opsDocRef lists they filter by.
                ObterItensConsumidos(_parametros, periodo.ID);

                ObterItensProduzidos(_parametros, periodo.ID);

                // Reversals are loaded only when the entity enables
                // ConsiderarEstornoMovProducaoBlocoK; otherwise the list stays empty.
                if(_parametros.Entidade.ConsiderarEstornoMovProducaoBlocoK)
                    ObterItensConsumidosEstornados(_parametros);

                // Created here, before the referenced-document loader appends to it.
                DesmonstagemOrigem = new List<Models.Desmonstagem>();
                ObterDesmontagensOrigemEDestinoPorDocumentoReferenciado(_parametros);

                ObterDesmontagens(_parametros);

                ObterDesmontagemitensConsumidos(_parametros);

                // Turns TransType 59 and 60 rows of the MovimentoDeEstoque temp table, for this
                // machine and user, into K270 and K275 corrections.
                ObterCorrecaoDeApontamento();             

                DefinirItensProduzidosApenasOrdemProducao(_parametros.Entidade, _parametros.DataInicial, _parametros.DataFinal);


            }
        }

       /// <summary>
       /// Loads reversed consumptions from a raw query; when the query text is empty because the
       /// user field is missing, it returns without touching ItensConsumidosEstornados, which keeps
       /// its initial empty list.
       /// </summary>
       private void ObterItensConsumidosEstornados(Parametros parametros)
        {
            string query = ObterQueryItensConsumidosEstornados(parametros);

            if(string.IsNullOrEmpty(query))
                return;

            var itensConsumidosEstornados = new List<MovimentoProducao>();

            // QtdConsumida comes from the journal's InQty column here, while ObterItensConsumidos
            // uses OutQty.
            var result = Connection.Instance.SqlServerQuery(query);
            
            foreach (DataRow line in result.Rows)
            {
                var materiaPrima = new MovimentoProducao();

                materiaPrima.EntidadeId = parametros.Entidade.ID;
                materiaPrima.InscricaoEstadual = parametros.Entidade.IE;
                materiaPrima.Cnpj = parametros.Entidade.CNPJ;

                materiaPrima.BaseRef = line.ObterValorInt(Line.FieldsName.BaseEntry);
                // NumeroOP holds the order's DocEntry, returned under the DocNum alias and
                // converted to text.
                materiaPrima.NumeroOP = line.ObterValorInt(DocNum).ToString();
                materiaPrima.DataInicioOP = line.ObterValorData(ProductionOrder.FieldsName.PostDate);
                materiaPrima.DataSaidaInsumo = line.ObterValorData(WhseJournal.FieldsName.DocDate);
                materiaPrima.TransType = line.ObterValorInt(WhseJournal.FieldsName.TransType);
                materiaPrima.QtdConsumida = line[WhseJournal.FieldsName.InQty].To<decimal>();
                // ItemCode comes from the Itens temp table joined in the query, the name from its
                // Descricao aliased as ItemName.
                materiaPrima.ItemCodeInsumo = line.ObterValorString(TabelasTemporarias.Itens.FieldsName.ItemCode);
                materiaPrima.ItemNameInsumo = line.ObterValorString(Item.FieldsName.ItemName);

                itensConsumidosEstornados.Add(materiaPrima);
            }

            ItensConsumidosEstornados = itensConsumidosEstornados;
        }

        /// <summary>
        /// Builds the reversal query only when the OIGN table has the U_TX_tpMovProd user field;
        /// otherwise returns an empty string, which the caller treats as nothing to load.
        /// </summary>
        private  string ObterQueryItensConsumidosEstornados(Parametros parametros)
        {
            var existeColunaUsuario = CamposDeUsuario.ExisteColunaUsuario(TOIGN, UTXtpMovProd, parametros.Entidade);
            string query = string.Empty;

            if (!existeColunaUsuario)
            {
                return query;
            }

            var database = parametros.Entidade.CompanyDb; 

            // The dateformat prefix is added only when Connection.Instance.IsHana is false; the
            // whole text then passes through ConvertSql, as every raw query in this class does.
            if (!Connection.Instance.IsHana)
            {
                query = "set dateformat ymd ";
            }

            // Rows are IGN1 lines based on a production order, matched line by line to TransType
            // 59 journal entries dated in the period, limited to the listed TipoItem values in
            // this machine and user's Itens rows, and to entry documents whose U_TX_tpMovProd
            // equals 1.
            query +=
                $@"


                SELECT
                     [T0].[DocDate]    AS DocDateLine
                    ,[T0].[BaseEntry]
                    ,[T1].[DocEntry]   AS OWOR_DocNum
                    ,[T1].[PostDate]
                    ,[T2].[DocDate]
                    ,[T2].[TransType]
                    ,[T2].[InQty]
                    ,[T3].[ItemCode]
                    ,[T3].[Descricao]  AS ItemName
                    ,[T4].[{UTXtpMovProd}]
                FROM [{database}]..[IGN1] T0
                INNER JOIN [{database}]..[OWOR] T1 ON  [T0].[BaseEntry]  = [T1].[DocEntry]
                INNER JOIN [{database}]..[OIVL] T2 ON  [T0].[DocEntry]   = [T2].[CreatedBy]
                                                    AND [T0].[LineNum]    = [T2].[DocLineNum]
                                                    AND [T2].[TransType]  = 59
                INNER JOIN [Itens] T3 ON [T0].[ItemCode]   = [T3].[ItemCode]
                INNER JOIN [{database}]..[OIGN] T4 ON  [T4].[DocEntry]   = [T0].[DocEntry]
                WHERE
                    [T3].[TipoItem]   IN (0,1,2,3,4,5,10)
                    AND [T2].[TransType]  = 59
                    AND [T2].[DocDate]    BETWEEN '{parametros.DataInicial.ToString(DATE_FORMAT)}' AND '{parametros.DataFinal.ToString(DATE_FORMAT)}'
                    AND [T3].[Computador] = '{_computador}'
                    AND [T3].[Usuario]    = {_user.InternalK}
                    AND [T4].[{UTXtpMovProd}] = 1
            ";

            query = query.ConvertSql();

            return query;
        }

        /// <summary>
        /// Returns the first and last day of the month before dataFinal's month, ignoring its day:
        /// one day back from day 1 of dataFinal's month is the previous month's last day, and day 1
        /// of that month is its start; for a dataFinal in January both fall in December of the
        /// prior year.
        /// </summary>
        private Tuple<DateTime, DateTime> ObterDatasDoPeriodoAnterior(DateTime dataFinal)
        {
            var dataFinalPeriodoAnterior = new DateTime(dataFinal.Year, dataFinal.Month, 1).AddDays(-1);
                
            var dayOfMonth = 1;
            
            var dataInicialPeriodoAnterior = new DateTime(dataFinalPeriodoAnterior.Year, dataFinalPeriodoAnterior.Month, dayOfMonth);
            
            
            return new Tuple<DateTime, DateTime>(dataInicialPeriodoAnterior, dataFinalPeriodoAnterior);
        }


        /// <summary>
        /// Walks the movements in query order: finished and in-process items each create a new
        /// K270, raw materials attach a K275 to a K270 of the same order, other types are skipped.
        /// Because lookup happens during the loop, a raw-material row handled before its order's
        /// K270 row gets a header from ObterCorrecaoReg270 instead.
        /// </summary>
        private void ObterCorrecaoDeApontamento()
        {
            var movimentos =  ObterMovimentoDeEstoque();
            BlocoKCorrecaoDeApontamentoK270s = new List<BlocoKCorrecaoDeApontamentoK270>();
            
            foreach (var movimento in movimentos)
            {
                // Types are compared as strings, so MatType must be exactly "4", "3" or "1" to be
                // handled.
                if (movimento.MatType == PRODUTO_ACABADO || movimento.MatType == PRODUTO_EMPROCESSO)
                    PreencherMovimentoK270(movimento);

                if (movimento.MatType == MATERIA_PRIMA)
                    PreencherMovimentoInsumosK275(movimento);
            }
        }


        /// <summary>
        /// Appends zero-quantity production entries for orders that had IGE1 lines based on them in
        /// the period but no qualifying IGN1 line, so these orders still appear in ItensProduzidos.
        /// </summary>
        private void DefinirItensProduzidosApenasOrdemProducao(Entidades.Entidade entidade, DateTime dataInicial, DateTime dataFinal)
        {
            DataTable dtItensProduzidosApenasOrdemProducao;

            var query = ObterConsultaItensProduzidosApenasOrdemProducao(entidade, dataInicial, dataFinal);

            // The raw query runs through the shared connection and returns a DataTable read by
            // column name.
            dtItensProduzidosApenasOrdemProducao = Connection.Instance.SqlServerQuery(query);
           
            var resultProduzidosTemp = ObterItensProduzidosApenasOrdemProducao(dtItensProduzidosApenasOrdemProducao, entidade);

            ItensProduzidos.AddRange(resultProduzidosTemp);
        }

        /// <summary>
        /// The U_TX_BlocoK column is selected, grouped and filtered only when it exists, and its
        /// filter treats null as 1 so orders without a value are kept. The GROUP BY collapses the
        /// IGE1 lines of one order and OIGE date into one row, so an order with lines on two OIGE
        /// dates yields two rows.
        /// </summary>
        private string? ObterConsultaItensProduzidosApenasOrdemProducao(Entidades.Entidade entidade, DateTime dataInicial, DateTime dataFinal)
        {
            var existeColunaUsuario = CamposDeUsuario.ExisteColunaUsuario(TOWOR, UTxBlocoK, entidade);
            var getBlocoKColuna = existeColunaUsuario ? ", [T0].[U_TX_BlocoK]" : string.Empty;
            
            // Orders are excluded when any IGN1 line has them as BaseEntry with BaseType 202, when
            // their Type is 'D', or, with a business place set, when their warehouse has another
            // BPLid; item types 3, 4 and 5 come from this machine and user's Itens rows.
            return @$"
            {(!Connection.Instance.IsHana ? "SET DATEFORMAT YMD;" : string.Empty)}
    
            select

	              [T0].[DocEntry]  
	            , [T0].[Status]  
                , [T0].[PostDate]
	            , [T0].[Type]  
	            , [T0].[CmpltQty]  
	            , [T2].[DocDate]  
	            , [T0].[CloseDate]  
	            , [T0].[{UTxTipoOp}]
                {getBlocoKColuna}
	            , 0 as ""Quantity"" 
	            , [T3].[ItemCode]  
	            , [T3].[Descricao] as ""ItemName""  
                , [T0].[{UTxTipoOp}] 
                , [T0].[CloseDate]

            FROM [{entidade.CompanyDb}]..[OWOR] T0
            INNER JOIN [{entidade.CompanyDb}]..[IGE1] T1 ON T1.[BaseEntry] = T0.[DocEntry] and T1.[BaseType] = T0.[ObjType]
            INNER JOIN [{entidade.CompanyDb}]..[OIGE] T2 ON T2.[DocEntry] = T1.[DocEntry]
            INNER JOIN [Itens] T3 ON  T0.[ItemCode] =T3.[ItemCode] and T3.[Computador]='{_computador}' and T3.[Usuario]={_user.InternalK}
            INNER JOIN [{entidade.CompanyDb}]..[OWHS] T4 ON[T0].[Warehouse] =[T4].[WhsCode]

            where
            {(existeColunaUsuario ? $"ISNULL([T0].[U_TX_BlocoK], 1) = 1 AND" : string.Empty)}
            [T3].[TipoItem]  In ('3','4','5')
            AND [T2].[DocDate]  Between '{dataInicial.ToString("yyyy-MM-dd")}' AND '{dataFinal.ToString("yyyy-MM-dd")}'
            AND [T0].[Type] <> 'D'
            {(entidade.BusinessPlaceId != default ? $"and [T4].[BPLid] = {entidade.BusinessPlaceId}" : string.Empty)}


            and not exists
            (
                select

                    B0.[DocEntry]

                from [{entidade.CompanyDb}]..IGN1 B0

                where B0.[BaseEntry] = T0.[DocEntry]

                and B0.[BaseType] = 202
            )

            group by

	              [T0].[DocEntry]  
	            , [T0].[Status]  
	            , T0.[PostDate]
	            , [T0].[Type]  
	            , [T0].[CmpltQty]  
	            , [T2].[DocDate]  
	            , [T0].[CloseDate]  
	            , [T0].[{UTxTipoOp}]  
	            , [T3].[ItemCode]  
	            , [T3].[Descricao]
	            , [T0].[{UTxTipoOp}]  
                , [T0].[CloseDate]
                {getBlocoKColuna}
            ".ConvertSql();
        }

        /// <summary>
        /// Maps each grouped row to a MovimentoProducao with QtdProduzida 0, fixed TransType 59 and
        /// Tipo "S"; DataSaidaInsumo takes the OIGE document date, and DataFimOP is
        /// DateTime.MinValue when CloseDate reads as an empty string.
        /// </summary>
        private List<MovimentoProducao> ObterItensProduzidosApenasOrdemProducao(DataTable dataTable, Entidades.Entidade entidade)
        {
            List<MovimentoProducao> itensProduzidosApenasOrdemProducao = new List<MovimentoProducao>();
            
            foreach (DataRow line in dataTable.Rows)
            {
                var numero = line[ProductionOrder.FieldsName.DocEntry];

                // Keeps only the digits of DocEntry's text form, the same digit string that
                // ToString gives in the other loaders.
                var numeroOP = numero != null ? numero.ToString().NoSpaces().OnlyNumbers() : string.Empty;

                var tipoOp = (TipoOrdemProducaoEnum)(line[UTxTipoOp] != null
                            ? line.Field<string>(UTxTipoOp).To<int>()
                            : 0);

                var itemProduzido = new MovimentoProducao()
                {
                    EntidadeId =         entidade.ID,
                    InscricaoEstadual =  entidade.IE,
                    Cnpj =               entidade.CNPJ,
                    NumeroOP =           numeroOP,
                    DataInicioOP =       line.Field<DateTime>(ProductionOrder.FieldsName.PostDate),
                    MovimentoFechato = false,
                    DataFimOP = line[ProductionOrder.FieldsName.CloseDate].EmptyIfNull() == string.Empty ? DateTime.MinValue : line.Field<DateTime>(ProductionOrder.FieldsName.CloseDate),
                    ItemCodeProduzido =  line.Field<string>(ProductionOrder.FieldsName.ItemCode),
                    DataSaidaInsumo = line.Field<DateTime>(WhseJournal.FieldsName.DocDate),
                    ItemNameProduzido = line.Field<string>(Item.FieldsName.ItemName),
                    TransType = 59,
                    QtdProduzida = 0,
                    TipoOp = tipoOp,
                    Tipo = "S"
                };

                itensProduzidosApenasOrdemProducao.Add(itemProduzido);
            }

            return itensProduzidosApenasOrdemProducao;
        }

        /// <summary>
        /// Attaches one raw-material movement as a K275 line to its order's K270: the first header
        /// in the list with the same order code, or else one built from the production order. When
        /// neither exists (no such order, or a closed order whose due month is not after its post
        /// month), the movement is dropped.
        /// </summary>
        private void PreencherMovimentoInsumosK275(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento movimentoDeEstoque)
        {
            var movimentoK275 = new BlocoKCorrecaoDeApontamentoK275();

            var movimentoK270 = BlocoKCorrecaoDeApontamentoK270s
                            .FirstOrDefault(c => c.CodOrdemProducao == movimentoDeEstoque.OrdemDeProducao) 
                                ?? ObterCorrecaoReg270(movimentoDeEstoque.OrdemDeProducao.To<int>(), movimentoDeEstoque.OrigemCorrecao);

            if (movimentoK270 == null)
                return;

            movimentoK275.CodItem = movimentoDeEstoque.Item;
            movimentoK275.DocBase = movimentoDeEstoque.DocBase;
            movimentoK275.TransType = movimentoDeEstoque.TransType;
            movimentoK275.NomeItem = movimentoDeEstoque.ItemName;
            movimentoK275.QtdCorrecaoPositiva = movimentoDeEstoque.QtdEntrada;
            movimentoK275.QtdCorrecaoNegativa = movimentoDeEstoque.QtdSaida;

            movimentoK270.CorrecaoDeApontamentoK275.Add(movimentoK275);

            // Remove then Add moves an existing header to the end of the list. With several K270
            // headers for one order, FirstOrDefault picks the earliest listed, so after this move
            // the next raw-material row of that order may attach to a different header.
            BlocoKCorrecaoDeApontamentoK270s.Remove(movimentoK270);
            BlocoKCorrecaoDeApontamentoK270s.Add(movimentoK270);
        }

        /// <summary>
        /// Creates one K270 per finished or in-process movement, with no merging by order.
        /// </summary>
        private void PreencherMovimentoK270(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento movimentoDeEstoque)
        {
            var movimentoK270 = new BlocoKCorrecaoDeApontamentoK270();

            // The apuration window starts one month before the reported start date.
            movimentoK270.DataInicialApuracao = _parametros.DataInicial.AddMonths(-1);

            // The end date is the movement's DueDate only when it is set and earlier than
            // DataInicial; otherwise it is the last day of the month before DataFinal's month,
            // found by going back one day from day 1 of that month.
            movimentoK270.DataFinalApuracao = movimentoDeEstoque.DueDate > DateTime.MinValue && movimentoDeEstoque.DueDate < _parametros.DataInicial
            ? movimentoDeEstoque.DueDate
            : new DateTime(_parametros.DataFinal.Year, _parametros.DataFinal.Month, 1).AddDays(-1);

            movimentoK270.DocBase = movimentoDeEstoque.DocBase;
            movimentoK270.TransType = movimentoDeEstoque.TransType;
            movimentoK270.CodOrdemProducao = movimentoDeEstoque.OrdemDeProducao;
            movimentoK270.CodItem = movimentoDeEstoque.Item;
            movimentoK270.NomeItem = movimentoDeEstoque.ItemName;
            movimentoK270.QtdCorrecaoPositiva = movimentoDeEstoque.QtdEntrada;
            movimentoK270.QtdCorrecaoNegativa = movimentoDeEstoque.QtdSaida;
            movimentoK270.OrigemCorrecaoId = movimentoDeEstoque.OrigemCorrecao;

            BlocoKCorrecaoDeApontamentoK270s.Add(movimentoK270);
        }

        /// <summary>
        /// Queries the MovimentoDeEstoque temp table (T0), inner joined to the Itens temp table on
        /// item code and left joined to the production order on OrdemDeProducao, so movements
        /// without a matching order still come back with empty order columns.
        /// </summary>
        private List<TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento> ObterMovimentoDeEstoque()
        {
            var movimentoDeEstoque         = DBTaxOne.CreateObject<TabelasTemporarias.MovimentoDeEstoque>();
            var movimentoDeEstoqueQuery    = new TableQuery(movimentoDeEstoque, true, "T0");

            var ordemDeProducao            = new ProductionOrder(this._parametros.Entidade.CompanyDb);
            var ordemDeProducaoQuery       = new TableQuery(ordemDeProducao, false, "T1");

            movimentoDeEstoqueQuery.Fields.Add(ordemDeProducao.Collumns[ProductionOrder.FieldsName.DocEntry]);
            movimentoDeEstoqueQuery.Fields.Add(ordemDeProducao.Collumns[ProductionOrder.FieldsName.CloseDate]);
            movimentoDeEstoqueQuery.Fields.Add(ordemDeProducao.Collumns[ProductionOrder.FieldsName.ItemCode]);
            ordemDeProducao.Collumns[ProductionOrder.FieldsName.ItemCode].Alias = OWOR_ItemCodeOp_Alias;

            var itens         = DBTaxOne.CreateObject<TabelasTemporarias.Itens>();
            var itensQuery    = new TableQuery(itens, false, "T2");

            movimentoDeEstoqueQuery.Fields.Add(itens.Collumns[TabelasTemporarias.Itens.FieldsName.ItemCode]);
            var itensDescricaoField  = itens.Collumns[TabelasTemporarias.Itens.FieldsName.Descricao];
            // Descricao and TipoItem are renamed to ItemName and MatType, the names under which
            // the converter and ObterCorrecaoDeApontamento read them.
            itensDescricaoField.Alias = "ItemName";
            movimentoDeEstoqueQuery.Fields.Add(itensDescricaoField);
            var itensTipoItemField = itens.Collumns[TabelasTemporarias.Itens.FieldsName.TipoItem];
            itensTipoItemField.Alias = "MatType";
            movimentoDeEstoqueQuery.Fields.Add(itensTipoItemField);

            movimentoDeEstoqueQuery.Joins.Add(new Join(itensQuery, new WhereCollection(new QueryParam(movimentoDeEstoque.Collumns[TabelasTemporarias.MovimentoDeEstoque.FieldsName.Item]) { Value1Column = new QueryParam(itens.Collumns[ProductionOrder.FieldsName.ItemCode]) })));
            movimentoDeEstoqueQuery.Joins.Add(new Join(ordemDeProducaoQuery, new WhereCollection(new QueryParam(movimentoDeEstoque.Collumns[TabelasTemporarias.MovimentoDeEstoque.FieldsName.OrdemDeProducao]) { Value1Column = new QueryParam(ordemDeProducao.Collumns[ProductionOrder.FieldsName.DocEntry]) }) { RelationShip = eJoinRelationShip.LeftJoin }));

            // Both temp tables are filtered by machine and user; filtering only MovimentoDeEstoque
            // would let Itens rows of other machines or users join on the same item code and
            // repeat movements.
            movimentoDeEstoqueQuery.Where.Add(new QueryParam(movimentoDeEstoque.Collumns[TabelasTemporarias.MovimentoDeEstoque.FieldsName.Computador], eCondition.Equals, _computador));
            movimentoDeEstoqueQuery.Where.Add(new QueryParam(movimentoDeEstoque.Collumns[TabelasTemporarias.MovimentoDeEstoque.FieldsName.Usuario], eCondition.Equals, _user.InternalK));
            movimentoDeEstoqueQuery.Where.Add(new QueryParam(movimentoDeEstoque.Collumns[TabelasTemporarias.MovimentoDeEstoque.FieldsName.TransType], eCondition.In, new List<int> { 59, 60 }));
            movimentoDeEstoqueQuery.Where.Add(new QueryParam(itens.Collumns[TabelasTemporarias.Itens.FieldsName.Computador], eCondition.Equals, _computador));
            movimentoDeEstoqueQuery.Where.Add(new QueryParam(itens.Collumns[TabelasTemporarias.Itens.FieldsName.Usuario], eCondition.Equals, _user.InternalK));

            // Each row is mapped by ConverterMovimentoDeEstoque and the result is materialized
            // into a list.
            return QueryOptionmized(movimentoDeEstoqueQuery, ConverterMovimentoDeEstoque).ToList();
        }

        /// <summary>
        /// Copies every column of the temp table into the correction model by field name, plus the
        /// joined item code, name, type and order DocEntry; the same record dictionary is handed by
        /// reference to every Field call.
        /// </summary>
        private TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento ConverterMovimentoDeEstoque(IDataReader movimetnoLinha, Dictionary<string, int> record)
        {
            return new TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento
            {
                Computador = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Computador, ref record),
                Usuario = movimetnoLinha.FieldInt32(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Usuario, ref record),
                Entidade = movimetnoLinha.FieldInt32(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Entidade, ref record),
                DocBase = movimetnoLinha.FieldInt32(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.DocBase, ref record),
                TransType = movimetnoLinha.FieldInt32(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.TransType, ref record),
                Deposito = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Deposito, ref record),
                DescDeposito = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.DescDeposito, ref record),
                CodPropriedade = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.CodPropriedade, ref record),
                Propriedade = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Propriedade, ref record),
                BPCode = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.BPCode, ref record),
                CardName = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.CardName, ref record),
                CNPJ = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.CNPJ, ref record),
                CPF = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.CPF, ref record),
                SUFRAMA = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.SUFRAMA, ref record),
                IE = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.IE, ref record),
                UF = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.UF, ref record),
                PkAddres = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.PkAddres, ref record),
                Municipio = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Municipio, ref record),
                Endereco = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Endereco, ref record),
                Numero = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Numero, ref record),
                Complemento = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Complemento, ref record),
                Bairro = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Bairro, ref record),
                Cep = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Cep, ref record),
                Pais = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Pais, ref record),
                CodIBGE = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.CodIBGE, ref record),
                Item = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Item, ref record),
                Descricao = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Descricao, ref record),
                TipoItem = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.TipoItem, ref record),
                Ncm = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Ncm, ref record),
                Unidade = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Unidade, ref record),
                QtdEntrada = movimetnoLinha.FieldDecimal(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.QtdEntrada, ref record),
                QtdSaida = movimetnoLinha.FieldDecimal(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.QtdSaida, ref record),
                VlTotal = movimetnoLinha.FieldDecimal(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.VlTotal, ref record),
                ContaContabil = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.ContaContabil, ref record),
                GrupoItens = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.GrupoItens, ref record),
                OrdemDeProducao = movimetnoLinha.FieldString(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.OrdemDeProducao, ref record),
                OrigemCorrecao = movimetnoLinha.FieldInt32(TabelasTemporarias.MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.OrigemCorrecao, ref record),
                ItemCode = movimetnoLinha.FieldString(Item.FieldsName.ItemCode, ref record),
                ItemName = movimetnoLinha.FieldString(Item.FieldsName.ItemName, ref record),
                MatType = movimetnoLinha.FieldString(Item.FieldsName.MatType, ref record),
                DocEntryOp = movimetnoLinha.FieldInt32(ProductionOrder.FieldsName.DocEntry, ref record)
            };
        }

        /// <summary>
        /// Builds a zero-quantity K270 header from the production order itself, dated with the
        /// reported period. Returns null when the order is missing, or when it is Closed and its
        /// DueDate month is not later than its PostDate month; months compare as Year*12+Month, so
        /// a PostDate in month 11 of year Y (12Y+11) and a DueDate in month 1 of Y+1 (12Y+13) count
        /// as later. Orders not Closed always get a header.
        /// </summary>
        private BlocoKCorrecaoDeApontamentoK270? ObterCorrecaoReg270(int numeroOp, int origemCorrecao)
        {
            var ordemDeProducao = ObterOrdemDeProducao(numeroOp);

            if (
                ordemDeProducao == null ||
                (ordemDeProducao.Status == ProductionOrderStatusType.Closed && !(ordemDeProducao.DueDate.Year * 12 + ordemDeProducao.DueDate.Month > ordemDeProducao.PostDate.Year * 12 + ordemDeProducao.PostDate.Month))
            )
                return null;

            return new BlocoKCorrecaoDeApontamentoK270
            {
                CodOrdemProducao = ordemDeProducao.DocEntry.To<string>(),
                DataInicialApuracao = _parametros.DataInicial,
                DataFinalApuracao = _parametros.DataFinal,
                CodItem = ordemDeProducao.ItemCode,
                NomeItem = ObterItemName(ordemDeProducao.ItemCode),
                QtdCorrecaoPositiva = 0,
                QtdCorrecaoNegativa = 0,
                OrigemCorrecaoId = origemCorrecao
            };
        }

        /// <summary>
        /// Returns null without querying for numbers of zero or less; otherwise the first order
        /// with that DocEntry, or null if none.
        /// </summary>
        private ProductionOrder? ObterOrdemDeProducao(int numeroOp)
        {
            if (numeroOp <= 0)
                return null;

            var ordemDeProducao      = new ProductionOrder(this._parametros.Entidade.CompanyDb);
            var ordemDeProducaoQuery = new TableQuery(ordemDeProducao, false);

            ordemDeProducaoQuery.Where.Add(new QueryParam(ordemDeProducao.Collumns[ProductionOrder.FieldsName.DocEntry], numeroOp));

            return ordemDeProducao.FillCollection<ProductionOrder>(ordemDeProducaoQuery).FirstOrDefault();
        }

        /// <summary>
        /// Returns an empty string for a null or empty code instead of calling B1Helper.GetItem.
        /// </summary>
        private string? ObterItemName(string movimentoItem)
        {
            if (string.IsNullOrEmpty(movimentoItem))
                return string.Empty;

            return B1Helper.GetItem(movimentoItem, _parametros.Entidade.CompanyDb).ItemName;
        }


        /// <summary>
        /// Runs both disassembly consumption loaders; each appends to DesmonstagemDestino and drops
        /// pairs already recorded from referenced documents.
        /// </summary>
        private void ObterDesmontagemitensConsumidos(Parametros parametros)
        {
            DefinirItensDesmontagemsBaixaExplosao(parametros);
            DefinirItensDesmontagemsBaixaManual(parametros);
        }

        /// <summary>
        /// Reads TransType 60 journal entries of IGE1 lines based on Type D orders, matched by
        /// document entry and line number; the item table joins on the order's own item code and
        /// supplies ItemName, while ItemCode comes from the journal.
        /// </summary>
        private void DefinirItensDesmontagemsBaixaExplosao(Parametros parametros)
        {
            var businessPlaceId = parametros.Entidade.BusinessPlaceId;

            var ordemDeProducao            = new ProductionOrder(parametros.Entidade.CompanyDb);
            var ordemDeProducaoQuery       = new TableQuery(ordemDeProducao, false, "T0");
            var linhaDocumentoDestino      = new Line(parametros.Entidade.CompanyDb, eDocumentObjectType.InventoryGenExit);
            var linhaDocumentoDestinoQuery = new TableQuery(linhaDocumentoDestino, false, "T2");
            var diarioMovimentacaoEstoque  = new WhseJournal(parametros.Entidade.CompanyDb);
            var diarioMovimentacaoQuery    = new TableQuery(diarioMovimentacaoEstoque, false, "T1");
            var deposito                   = new Warehouse(parametros.Entidade.CompanyDb);
            var depositoQuery              = new TableQuery(deposito, false, "T3");
            var item                       = new Item(parametros.Entidade.CompanyDb);
            var itemQuery                  = new TableQuery(item, false, "T4");

            ordemDeProducaoQuery.Fields.Add(diarioMovimentacaoEstoque.Collumns[Item.FieldsName.ItemCode], diarioMovimentacaoQuery.Alias, WhseJournal_Item);
            ordemDeProducaoQuery.Fields.Add(item.Collumns[Item.FieldsName.ItemCode],    itemQuery.Alias,    OITM_ItemCode_Alias);
            ordemDeProducaoQuery.Fields.Add(item.Collumns[Item.FieldsName.ItemName],    itemQuery.Alias,    OITM_ItemName_Alias);
            ordemDeProducaoQuery.Fields.Add(ordemDeProducao.Collumns[ProductionOrder.FieldsName.DocEntry],    ordemDeProducaoQuery.Alias);
            ordemDeProducaoQuery.Fields.Add(ordemDeProducao.Collumns[ProductionOrder.FieldsName.PostDate],    ordemDeProducaoQuery.Alias);
            ordemDeProducaoQuery.Fields.Add(ordemDeProducao.Collumns[ProductionOrder.FieldsName.DueDate],     ordemDeProducaoQuery.Alias);
            ordemDeProducaoQuery.Fields.Add(ordemDeProducao.Collumns[ProductionOrder.FieldsName.CmpltQty],    ordemDeProducaoQuery.Alias);
            ordemDeProducaoQuery.Fields.Add(ordemDeProducao.Collumns[ProductionOrder.FieldsName.Type],        ordemDeProducaoQuery.Alias);
            // Adds U_TX_TipoOP to the select list, or throws if the order table lacks it;
            // ObterTipoOp falls back to Normal when the value cannot be read.
            VerificarCampoDeUsuario(ordemDeProducaoQuery, ordemDeProducao, parametros);
            ordemDeProducaoQuery.Fields.Add(diarioMovimentacaoEstoque.Collumns[WhseJournal.FieldsName.BASE_REF],  diarioMovimentacaoQuery.Alias);
            ordemDeProducaoQuery.Fields.Add(diarioMovimentacaoEstoque.Collumns[WhseJournal.FieldsName.TransType], diarioMovimentacaoQuery.Alias);
            ordemDeProducaoQuery.Fields.Add(diarioMovimentacaoEstoque.Collumns[WhseJournal.FieldsName.InQty],     diarioMovimentacaoQuery.Alias);
            ordemDeProducaoQuery.Fields.Add(diarioMovimentacaoEstoque.Collumns[WhseJournal.FieldsName.OutQty],    diarioMovimentacaoQuery.Alias);

            var relationshipOps = new QueryParam(linhaDocumentoDestino.Collumns[Line.FieldsName.BaseEntry])
            {
                Value1Column = new QueryParam(ordemDeProducao.Collumns[ProductionOrder.FieldsName.DocEntry])
            };

            var relationshipDiario = new QueryParam(linhaDocumentoDestino.Collumns[Line.FieldsName.DocEntry])
            {
                Value1Column = new QueryParam(diarioMovimentacaoEstoque.Collumns[WhseJournal.FieldsName.CreatedBy])
            };

            var relationshipDiarioLine = new QueryParam(linhaDocumentoDestino.Collumns[Line.FieldsName.LineNum])
            {
                Value1Column = new QueryParam(diarioMovimentacaoEstoque.Collumns[WhseJournal.FieldsName.DocLineNum])
            };

            var wheresLineDocumentoDestino = new WhereCollection(relationshipDiario)
            {
                relationshipDiarioLine
            };

            var relationshipDeposito = new QueryParam(linhaDocumentoDestino.Collumns[Warehouse.FieldsName.WhsCode])
            {
                Value1Column = new QueryParam(deposito.Collumns[Warehouse.FieldsName.WhsCode])
            };

            var relationshipProdutoOP = new QueryParam(item.Collumns[Item.FieldsName.ItemCode])
            {
                Value1Column = new QueryParam(ordemDeProducao.Collumns[WhseJournal.FieldsName.ItemCode])
            };


            ordemDeProducaoQuery.Joins.Add(new Join(linhaDocumentoDestinoQuery, new WhereCollection(relationshipOps)));
            ordemDeProducaoQuery.Joins.Add(new Join(diarioMovimentacaoQuery, wheresLineDocumentoDestino));
            ordemDeProducaoQuery.Joins.Add(new Join(itemQuery, new WhereCollection(relationshipProdutoOP)));
            

            // Only Type D orders, TransType 60 journal rows, and journal dates inside the period.
            ordemDeProducaoQuery.Where.Add(new QueryParam(ordemDeProducao.Collumns[ProductionOrder.FieldsName.Type], eCondition.Equals, "D"));
            ordemDeProducaoQuery.Where.Add(new QueryParam(diarioMovimentacaoEstoque.Collumns[WhseJournal.FieldsName.TransType], eCondition.Equals, "60"));
            ordemDeProducaoQuery.Where.Add(new QueryParam(diarioMovimentacaoEstoque.Collumns[WhseJournal.FieldsName.DocDate], eCondition.Between, parametros.DataInicial, parametros.DataFinal));


            // The warehouse is joined on the line's WhsCode, so the business place filter applies
            // per line, not per order, and only for a positive id.
            if (businessPlaceId > 0)
            {
                ordemDeProducaoQuery.Joins.Add(new Join(depositoQuery, new WhereCollection(relationshipDeposito)));
                ordemDeProducaoQuery.Where.Add(new QueryParam(deposito.Collumns[Warehouse.FieldsName.BPLid], eCondition.Equals, businessPlaceId));
            }

            // Each journal row becomes one Desmonstagem carrying both InQty and OutQty;
            // PreencherDesmontagemDestino then keeps only rows with QtdEntrada above zero.
            var desmontagens = QueryOptionmized(ordemDeProducaoQuery, (reader, record) => new Models.Desmonstagem
            {
                EntidadeId = parametros.Entidade.ID,
                InscricaoEstadual = parametros.Entidade.IE,
                Cnpj = parametros.Entidade.CNPJ,

                ItemCode = reader.FieldString(WhseJournal_Item, ref record),
                ItemName = reader.FieldString(OITM_ItemName_Alias, ref record),
                NumeroOP = reader.FieldInt32(ProductionOrder.FieldsName.DocEntry, ref record),

                DataInicioOP = ObterData(reader, ProductionOrder.FieldsName.PostDate, ref record),
                DataFimOP = ObterData(reader, ProductionOrder.FieldsName.DueDate, ref record),

                QtdProduzida = reader.FieldDecimal(ProductionOrder.FieldsName.CmpltQty, ref record),
                Tipo = reader.FieldString(ProductionOrder.FieldsName.Type, ref record),
                TipoOp = ObterTipoOp(reader, ref record),
                BaseRef = reader.FieldString(WhseJournal.FieldsName.BASE_REF, ref record).To<int>(),
                TransType = reader.FieldInt32(WhseJournal.FieldsName.TransType, ref record),
                QtdEntrada = reader.FieldDecimal(WhseJournal.FieldsName.InQty, ref record),
                QtdSaida = reader.FieldDecimal(WhseJournal.FieldsName.OutQty, ref record)
            });

            // removerOpsDocRef is true so order and item pairs already taken from referenced
            // documents are removed.
            PreencherDesmontagemDestino(desmontagens.ToList(), true);
        }

        /// <summary>
        /// Same shape as the explosion loader, but over InventoryGenEntry lines with TransType 59
        /// journal entries.
        /// </summary>
        private void DefinirItensDesmontagemsBaixaManual(Parametros parametros)
        {
            var businessPlaceId = parametros.Entidade.BusinessPlaceId;

            var ordemDeProducao            = new ProductionOrder(parametros.Entidade.CompanyDb);
            var ordemDeProducaoQuery       = new TableQuery(ordemDeProducao, false, "T0");
            var linhaDocumentoDestino      = new Line(parametros.Entidade.CompanyDb, eDocumentObjectType.InventoryGenEntry);
            var linhaDocumentoDestinoQuery = new TableQuery(linhaDocumentoDestino, false, "T2");
            var diarioMovimentacaoEstoque  = new WhseJournal(parametros.Entidade.CompanyDb);
            var diarioMovimentacaoQuery    = new TableQuery(diarioMovimentacaoEstoque, false, "T1");
            var deposito                   = new Warehouse(parametros.Entidade.CompanyDb);
            var depositoQuery              = new TableQuery(deposito, false, "T3");
            var item                       = new Item(parametros.Entidade.CompanyDb);
            var itemQuery                  = new TableQuery(item, false, "T4");

            ordemDeProducaoQuery.Fields.Add(diarioMovimentacaoEstoque.Collumns[Item.FieldsName.ItemCode], diarioMovimentacaoQuery.Alias, WhseJournal_Item);
            ordemDeProducaoQuery.Fields.Add(item.Collumns[Item.FieldsName.ItemCode],    itemQuery.Alias,    OITM_ItemCode_Alias);
            ordemDeProducaoQuery.Fields.Add(item.Collumns[Item.FieldsName.ItemName],    itemQuery.Alias,    OITM_ItemName_Alias);
            ordemDeProducaoQuery.Fields.Add(ordemDeProducao.Collumns[ProductionOrder.FieldsName.DocEntry],    ordemDeProducaoQuery.Alias);
            ordemDeProducaoQuery.Fields.Add(ordemDeProducao.Collumns[ProductionOrder.FieldsName.PostDate],    ordemDeProducaoQuery.Alias);
            ordemDeProducaoQuery.Fields.Add(ordemDeProducao.Collumns[ProductionOrder.FieldsName.DueDate],     ordemDeProducaoQuery.Alias);
            ordemDeProducaoQuery.Fields.Add(ordemDeProducao.Collumns[ProductionOrder.FieldsName.CmpltQty],    ordemDeProducaoQuery.Alias);
            ordemDeProducaoQuery.Fields.Add(ordemDeProducao.Collumns[ProductionOrder.FieldsName.Type],        ordemDeProducaoQuery.Alias);
            VerificarCampoDeUsuario(ordemDeProducaoQuery, ordemDeProducao, parametros);
            ordemDeProducaoQuery.Fields.Add(diarioMovimentacaoEstoque.Collumns[WhseJournal.FieldsName.BASE_REF],  diarioMovimentacaoQuery.Alias);
            ordemDeProducaoQuery.Fields.Add(diarioMovimentacaoEstoque.Collumns[WhseJournal.FieldsName.TransType], diarioMovimentacaoQuery.Alias);
            ordemDeProducaoQuery.Fields.Add(diarioMovimentacaoEstoque.Collumns[WhseJournal.FieldsName.InQty],     diarioMovimentacaoQuery.Alias);
            ordemDeProducaoQuery.Fields.Add(diarioMovimentacaoEstoque.Collumns[WhseJournal.FieldsName.OutQty],    diarioMovimentacaoQuery.Alias);

            var relationshipOps = new QueryParam(linhaDocumentoDestino.Collumns[Line.FieldsName.BaseEntry])
            {
                Value1Column = new QueryParam(ordemDeProducao.Collumns[ProductionOrder.FieldsName.DocEntry])
            };

            var relationshipDiario = new QueryParam(linhaDocumentoDestino.Collumns[Line.FieldsName.DocEntry])
            {
                Value1Column = new QueryParam(diarioMovimentacaoEstoque.Collumns[WhseJournal.FieldsName.CreatedBy])
            };

            var relationshipDiarioLine = new QueryParam(linhaDocumentoDestino.Collumns[Line.FieldsName.LineNum])
            {
                Value1Column = new QueryParam(diarioMovimentacaoEstoque.Collumns[WhseJournal.FieldsName.DocLineNum])
            };

            var wheresLineDocumentoDestino = new WhereCollection(relationshipDiario)
            {
                relationshipDiarioLine
            };

            var relationshipDeposito = new QueryParam(linhaDocumentoDestino.Collumns[Warehouse.FieldsName.WhsCode])
            {
                Value1Column = new QueryParam(deposito.Collumns[Warehouse.FieldsName.WhsCode])
            };

            // The item joins on the line's item code here, so ItemName describes the line's item
            // rather than the order's product as in the explosion loader.
            var relationshipProdutoOP = new QueryParam(item.Collumns[Item.FieldsName.ItemCode])
            {
                Value1Column = new QueryParam(linhaDocumentoDestino.Collumns[WhseJournal.FieldsName.ItemCode])
            };


            ordemDeProducaoQuery.Joins.Add(new Join(linhaDocumentoDestinoQuery, new WhereCollection(relationshipOps)));
            ordemDeProducaoQuery.Joins.Add(new Join(diarioMovimentacaoQuery, wheresLineDocumentoDestino));
            ordemDeProducaoQuery.Joins.Add(new Join(itemQuery, new WhereCollection(relationshipProdutoOP)));


            ordemDeProducaoQuery.Where.Add(new QueryParam(ordemDeProducao.Collumns[ProductionOrder.FieldsName.Type], eCondition.Equals, "D"));
            ordemDeProducaoQuery.Where.Add(new QueryParam(diarioMovimentacaoEstoque.Collumns[WhseJournal.FieldsName.TransType], eCondition.Equals, "59"));
            ordemDeProducaoQuery.Where.Add(new QueryParam(diarioMovimentacaoEstoque.Collumns[WhseJournal.FieldsName.DocDate], eCondition.Between, parametros.DataInicial, parametros.DataFinal));


            if (businessPlaceId > 0)
            {
                ordemDeProducaoQuery.Joins.Add(new Join(depositoQuery, new WhereCollection(relationshipDeposito)));
                ordemDeProducaoQuery.Where.Add(new QueryParam(deposito.Collumns[Warehouse.FieldsName.BPLid], eCondition.Equals, businessPlaceId));
            }

            var desmontagens = QueryOptionmized(ordemDeProducaoQuery, (reader, record) => new Models.Desmonstagem
            {
                EntidadeId = parametros.Entidade.ID,
                InscricaoEstadual = parametros.Entidade.IE,
                Cnpj = parametros.Entidade.CNPJ,

                ItemCode = reader.FieldString(WhseJournal_Item, ref record),
                ItemName = reader.FieldString(OITM_ItemName_Alias, ref record),
                NumeroOP = reader.FieldInt32(ProductionOrder.FieldsName.DocEntry, ref record),

                DataInicioOP = ObterData(reader, ProductionOrder.FieldsName.PostDate, ref record),
                DataFimOP = ObterData(reader, ProductionOrder.FieldsName.DueDate, ref record),

                QtdProduzida = reader.FieldDecimal(ProductionOrder.FieldsName.CmpltQty, ref record),
                Tipo = reader.FieldString(ProductionOrder.FieldsName.Type, ref record),
                TipoOp = ObterTipoOp(reader, ref record),
                BaseRef = reader.FieldString(WhseJournal.FieldsName.BASE_REF, ref record).To<int>(),
                TransType = reader.FieldInt32(WhseJournal.FieldsName.TransType, ref record),
                QtdEntrada = reader.FieldDecimal(WhseJournal.FieldsName.InQty, ref record),
                QtdSaida = reader.FieldDecimal(WhseJournal.FieldsName.OutQty, ref record)
            });

            PreencherDesmontagemDestino(desmontagens.ToList(), true);
        }

        /// <summary>
        /// Reads documents linked to orders through the IGN21 reference table and turns each row
        /// into an entry and an exit Desmonstagem. Every order number goes to _opsDocRef, and with
        /// GerarK120K125DocReferenciados each order and entry item pair to _opsDocRefK215, so later
        /// loaders skip them. Origins are always filled from these rows, destinations only when
        /// that flag is set.
        /// </summary>
        private void ObterDesmontagensOrigemEDestinoPorDocumentoReferenciado(Parametros parametros)
        {
           var desmontagens = new List<Models.Desmonstagem>();
           
		   var query        =  ObterQueryDesmontagemDocumentoRerenciado(parametros);
           
           foreach (DataRow line in Connection.Instance.SqlServerQuery(query).Rows)
            {
                
                // Both halves come from the same row, so one row's quantities split between origin
                // and destination.
                var desmontagemEntrada = ObtemDesmontagemPelaQuery(parametros, line, IndicadorOperacaoEnum.Entrada);
                desmontagens.Add(desmontagemEntrada);
                
                var desmontagemSaida = ObtemDesmontagemPelaQuery(parametros, line, IndicadorOperacaoEnum.Saida);
                desmontagens.Add(desmontagemSaida);
                
                // Recorded once per row, so an order can repeat; the removal step applies
                // Distinct.
                _opsDocRef.Add(desmontagemEntrada.NumeroOP);

                if(_parametros.Entidade.GerarK120K125DocReferenciados)
                    _opsDocRefK215.Add((desmontagemEntrada.NumeroOP, desmontagemEntrada.ItemCode));
            }
            
            // Passing false keeps these rows; the exclusion lists apply only to the other loaders.
            PreencherDesmontagemOrigem(desmontagens, false);
            
            if(_parametros.Entidade.GerarK120K125DocReferenciados)
                PreencherDesmontagemDestino(desmontagens, false);
        }

        /// <summary>
        /// Builds one side of a referenced-document row. Entrada takes the IGN1 item and InQty and
        /// leaves QtdSaida unset; Saida takes the order's item and OutQty and leaves QtdEntrada
        /// unset. That split decides where each half lands: origins keep only QtdSaida above zero,
        /// destinations only QtdEntrada above zero.
        /// </summary>
        private Models.Desmonstagem ObtemDesmontagemPelaQuery(Parametros parametros, DataRow line, IndicadorOperacaoEnum operacaoEnum)
        {
            var desmontagem = new Models.Desmonstagem()
            {
                EntidadeId = parametros.Entidade.ID,
                InscricaoEstadual= parametros.Entidade.IE,
                Cnpj = parametros.Entidade.CNPJ,
                NumeroOP = line[DocNum].To<int>(),
                DataInicioOP = line[ProductionOrder.FieldsName.PostDate].To<DateTime>(),
                DataFimOP = line[ProductionOrder.FieldsName.DueDate].To<DateTime>(),
                QtdProduzida = line[ProductionOrder.FieldsName.CmpltQty].To<decimal>(),
                Tipo = line[ProductionOrder.FieldsName.Type].ToString(),
                TipoOp = TipoOrdemProducaoEnum.Normal,
                BaseRef = line[WhseJournal.FieldsName.BASE_REF].To<int>(),
                TransType = line[WhseJournal.FieldsName.TransType].To<int>()
            };

            if (operacaoEnum == IndicadorOperacaoEnum.Entrada) 
            {
                desmontagem.ItemCode = line["ItemCodeEnt"].ToString();
                desmontagem.ItemName = line["ItemNameEnt"].ToString();
                desmontagem.QtdEntrada = line[WhseJournal.FieldsName.InQty].To<decimal>(); 
            } 
            else if (operacaoEnum == IndicadorOperacaoEnum.Saida) 
            {
                desmontagem.ItemCode = line["ItemCodeOP"].ToString();
                desmontagem.ItemName = line["ItemNameOP"].ToString();
                desmontagem.QtdSaida = line[WhseJournal.FieldsName.OutQty].To<decimal>();
            }

            return desmontagem;
        }
        
        /// <summary>
        /// Joins each IGE1 line based on an order to every IGN1 line of documents whose IGN21
        /// reference points at that order with RefObjType '202', so an order with 2 IGE1 lines and
        /// a referencing document with 3 lines yields 6 rows. The period is tested on the order's
        /// PostDate, and BASE_REF and TransType come back as 0.
        /// </summary>
        private string ObterQueryDesmontagemDocumentoRerenciado(Parametros parametros)
        {
            bool colunaUsuarioBlocoK220 = CamposDeUsuario.ExisteColunaUsuario(TOWOR, U_BlocoK220, parametros.Entidade);
            bool colunaUsuarioBlocoK = CamposDeUsuario.ExisteColunaUsuario(TOWOR, UTxBlocoK, parametros.Entidade);
            var database = parametros.Entidade.CompanyDb;

            var stringQuery = string.Empty;
            if (!Connection.Instance.IsHana)
            {
                stringQuery = "set dateformat ymd ";
            }

            // Each user-field filter is added only when its column exists: null U_TX_BlocoK counts
            // as 1 and is kept, null U_BlocoK220 counts as 0, so only orders marked 1 in that
            // field are excluded.
            stringQuery += $@" 

                 SELECT 
	                 T6.[ItemCode] AS [ItemCodeEnt]
	                ,T6.[Dscription] AS [ItemNameEnt] 
	                ,T1.[ItemCode] AS [ItemCodeOP] 
	                ,T2.[ItemName] AS [ItemNameOP]
	                ,T1.[DocEntry] AS [OWOR_DocNum] 
	                ,T1.[PostDate]  
	                ,T1.[DueDate]  
	                ,T5.[IssueDate] AS [CloseDate]
	                ,T6.[Quantity] as [CmpltQty]  
	                ,T1.[Type]  
	                ,T1.[U_TX_BlocoK]  
	                ,T6.[Quantity] AS [InQty]  
	                ,T0.[Quantity] AS [OutQty]
	                ,0 AS [BASE_REF]  
	                ,0 AS [TransType]  
                  FROM [{database}]..[IGE1] T0  INNER JOIN 
	                   [{database}]..[OWOR] T1 ON [T0].[BaseEntry] =[T1].[DocEntry] INNER JOIN 	                   
                       [{database}]..[OITM] T2 ON [T1].[ItemCode] =[T2].[ItemCode] INNER JOIN 
	                   [{database}]..[OWHS] T3  ON [T0].[WhsCode] =[T3].[WhsCode] INNER JOIN 
	                   [{database}]..[IGN21] T5 ON T5.[RefDocEntr] = T1.[DocEntry] AND T5.[RefObjType] = '202' INNER JOIN
	                   [{database}]..[IGN1] T6 ON T5.[DocEntry] = T6.[DocEntry] 
                 WHERE {(colunaUsuarioBlocoK ? $"ISNULL([T1].[U_TX_BlocoK], 1) = 1 AND" : string.Empty)}
                      {(colunaUsuarioBlocoK220 ? $"ISNULL([T1].[U_BlocoK220], 0) <> 1 AND" : string.Empty)}
                      T1.[PostDate] >= '{parametros.DataInicial.ToString(DATE_FORMAT)}'
                      AND T1.[PostDate] <= '{parametros.DataFinal.ToString(DATE_FORMAT)}' ";

            if (parametros.Entidade.BusinessPlaceId > 0)
            {
                // Appended after the date filters, so it joins the WHERE with AND; the BPLid is
                // that of the IGE1 line's warehouse.
                stringQuery += $"  AND T3.[BPLid] = {parametros.Entidade.BusinessPlaceId}";
            }
            
            stringQuery = stringQuery.ConvertSql();
            
            return stringQuery;
        }

        private TableQuery ObterConsultaDesmontagem(Parametros parametros)
        {
            var bplid = parametros.Entidade.BusinessPlaceId;
            var linhasDoDocumentoDestino   = new Line(parametros.Entidade.CompanyDb, eDocumentObjectType.InventoryGenExit);
            var linhaDestinoQuery          = new TableQuery(linhasDoDocumentoDestino, false, "T0");
            var ops                        = ObterTabelaOrdemDeProducao(parametros.Entidade);              
            var opsQuery                   = new TableQuery(ops, false, "T1");
            var diarioPropriedadesDeposito = new WhseJournal(parametros.Entidade.CompanyDb);
            var diarioPropriedadesQuery    = new TableQuery(diarioPropriedadesDeposito, false, "T2");
            var depositos                  = new Warehouse(parametros.Entidade.CompanyDb);
            var depositosQuery             = new TableQuery(depositos, false, "T3");
            var itens                      = new Item(parametros.Entidade.CompanyDb);
            var itensQuery                 = new TableQuery(itens, false, "T4");

            

            linhaDestinoQuery.Fields.Add(diarioPropriedadesDeposito.Collumns[Item.FieldsName.ItemCode], diarioPropriedadesQuery.Alias, WhseJournal_Item);
            linhaDestinoQuery.Fields.Add(itens.Collumns[Item.FieldsName.ItemCode],                     itensQuery.Alias,              OITM_ItemCode_Alias);
            linhaDestinoQuery.Fields.Add(itens.Collumns[Item.FieldsName.ItemName],                     itensQuery.Alias,              OITM_ItemName_Alias);
            linhaDestinoQuery.Fields.Add(ops.Collumns[ProductionOrder.FieldsName.DocEntry],            opsQuery.Alias,                DocNum);
            linhaDestinoQuery.Fields.Add(ops.Collumns[ProductionOrder.FieldsName.PostDate],            opsQuery.Alias);
            linhaDestinoQuery.Fields.Add(ops.Collumns[ProductionOrder.FieldsName.DueDate],             opsQuery.Alias);
            linhaDestinoQuery.Fields.Add(ops.Collumns[ProductionOrder.FieldsName.CloseDate],           opsQuery.Alias);
            linhaDestinoQuery.Fields.Add(ops.Collumns[ProductionOrder.FieldsName.ItemCode],            opsQuery.Alias);
            linhaDestinoQuery.Fields.Add(ops.Collumns[ProductionOrder.FieldsName.CmpltQty],            opsQuery.Alias);
            linhaDestinoQuery.Fields.Add(ops.Collumns[ProductionOrder.FieldsName.Type],                opsQuery.Alias);

            if (CamposDeUsuario.ExisteColunaUsuario(TOWOR, UTxBlocoK, parametros.Entidade))
                linhaDestinoQuery.Fields.Add(ops.Collumns[UTxBlocoK], opsQuery.Alias);

            if (CamposDeUsuario.ExisteColunaUsuario(TOWOR, UTxTipoOp, parametros.Entidade))
                linhaDestinoQuery.Fields.Add(ops.Collumns[UTxTipoOp], opsQuery.Alias);

            linhaDestinoQuery.Fields.Add(diarioPropriedadesDeposito.Collumns[WhseJournal.FieldsName.InQty],     diarioPropriedadesQuery.Alias);
            linhaDestinoQuery.Fields.Add(diarioPropriedadesDeposito.Collumns[WhseJournal.FieldsName.OutQty],    diarioPropriedadesQuery.Alias);
            linhaDestinoQuery.Fields.Add(diarioPropriedadesDeposito.Collumns[WhseJournal.FieldsName.BASE_REF],  diarioPropriedadesQuery.Alias);
            linhaDestinoQuery.Fields.Add(diarioPropriedadesDeposito.Collumns[WhseJournal.FieldsName.TransType], diarioPropriedadesQuery.Alias);

            var relationshipOps = new QueryParam(linhasDoDocumentoDestino.Collumns[Line.FieldsName.BaseEntry])
            {
                Value1Column = new QueryParam(ops.Collumns[ProductionOrder.FieldsName.DocEntry])
            };

            var relationshipDiario = new QueryParam(linhasDoDocumentoDestino.Collumns[Line.FieldsName.DocEntry])
            {
                Value1Column = new QueryParam(diarioPropriedadesDeposito.Collumns[WhseJournal.FieldsName.CreatedBy])
            };

            var relationshipDiarioLine = new QueryParam(linhasDoDocumentoDestino.Collumns[Line.FieldsName.ItemCode])
            {
                Value1Column = new QueryParam(diarioPropriedadesDeposito.Collumns[WhseJournal.FieldsName.ItemCode])
            };

            var wheresLineDocumentoDestino = new WhereCollection(relationshipDiario)
            {
                relationshipDiarioLine,
                new QueryParam(diarioPropriedadesDeposito.Collumns[WhseJournal.FieldsName.TransType], eCondition.Equals, 60)
            };

            var relationshipDeposito = new QueryParam(linhasDoDocumentoDestino.Collumns[Warehouse.FieldsName.WhsCode])
            {
                Value1Column = new QueryParam(depositos.Collumns[Obberel.DI.B1.Warehouses.Warehouse.FieldsName.WhsCode])
            };

            var relationshipProdutoOP = new QueryParam(itens.Collumns[Item.FieldsName.ItemCode])
            {
                Value1Column = new QueryParam(ops.Collumns[WhseJournal.FieldsName.ItemCode])
            };


            linhaDestinoQuery.Joins.Add(new Join(opsQuery, new WhereCollection(relationshipOps)));
            linhaDestinoQuery.Joins.Add(new Join(diarioPropriedadesQuery, wheresLineDocumentoDestino));
            linhaDestinoQuery.Joins.Add(new Join(depositosQuery, new WhereCollection(relationshipDeposito)));
            linhaDestinoQuery.Joins.Add(new Join(itensQuery, new WhereCollection(relationshipProdutoOP)));
            

            linhaDestinoQuery.Where.Add(new QueryParam(diarioPropriedadesDeposito.Collumns[WhseJournal.FieldsName.TransType], eCondition.Equals, "60"));
            linhaDestinoQuery.Where.Add(new QueryParam(diarioPropriedadesDeposito.Collumns[WhseJournal.FieldsName.DocDate], eCondition.Between, parametros.DataInicial, parametros.DataFinal));           
            linhaDestinoQuery.Where.Add(new QueryParam(ops.Collumns[ProductionOrder.FieldsName.Type], eCondition.Equals, "D"));


            if (CamposDeUsuario.ExisteColunaUsuario(TOWOR, U_BlocoK220, parametros.Entidade))
                linhaDestinoQuery.Where.Add(new QueryParam(ops.Collumns[U_BlocoK220], eCondition.Different, 1));

            if (bplid > 0)
                linhaDestinoQuery.Where.Add(new QueryParam(depositos.Collumns[Warehouse.FieldsName.BPLid], eCondition.Equals, bplid));

            return linhaDestinoQuery;
        }

        private TableAdapterFieldCollection ObterCamposDesmontagem(Parametros parametros)
        {
            var ops = ObterTabelaOrdemDeProducao(parametros.Entidade);
            var diarioPropriedadesDeposito = new WhseJournal();

            var columns = new TableAdapterFieldCollection();
            columns.Add(new TableAdapterField(WhseJournal_Item,    WhseJournal_Item,    100));
            columns.Add(new TableAdapterField(OITM_ItemCode_Alias, OITM_ItemCode_Alias, 100));
            columns.Add(new TableAdapterField(OITM_ItemName_Alias, OITM_ItemName_Alias, 100));
            columns.Add(new TableAdapterField(DocNum,              DocNum,              100));
            columns.Add(ops.Collumns[ProductionOrder.FieldsName.PostDate]);
            columns.Add(ops.Collumns[ProductionOrder.FieldsName.DueDate]);
            columns.Add(ops.Collumns[ProductionOrder.FieldsName.CloseDate]);
            columns.Add(ops.Collumns[ProductionOrder.FieldsName.ItemCode]);
            columns.Add(ops.Collumns[ProductionOrder.FieldsName.CmpltQty]);
            columns.Add(ops.Collumns[ProductionOrder.FieldsName.Type]);

            if (CamposDeUsuario.ExisteColunaUsuario(TOWOR, UTxBlocoK, parametros.Entidade))
                columns.Add(ops.Collumns[UTxBlocoK]);

            columns.Add(diarioPropriedadesDeposito.Collumns[WhseJournal.FieldsName.InQty]);
            columns.Add(diarioPropriedadesDeposito.Collumns[WhseJournal.FieldsName.OutQty]);
            columns.Add(diarioPropriedadesDeposito.Collumns[WhseJournal.FieldsName.BASE_REF]);
            columns.Add(diarioPropriedadesDeposito.Collumns[WhseJournal.FieldsName.TransType]);

            if (CamposDeUsuario.ExisteColunaUsuario(TOWOR, UTxTipoOp, parametros.Entidade))
                columns.Add(ops.Collumns[UTxTipoOp]);

            return columns;
        }

        private TableQuery ObterConsultaDesmontagensComCampoDeUsuarioConsiderarOrdemProducaoBlocoK(Parametros parametros)
        {
            var query = new TableQuery();

            var comBlocoKSim = ObterConsultaDesmontagem(parametros);
            var comBlocoKNao = ObterConsultaDesmontagem(parametros);
            var ops = ObterTabelaOrdemDeProducao(parametros.Entidade);

            ObterCamposDesmontagem(parametros).ForEach(c =>
            {
                c.TableAlias = query.Alias;
                query.Fields.Add(c);
            });

            comBlocoKSim.Where.Add(new QueryParam(ops.Collumns[UTxBlocoK], eCondition.Equals, BlocoKEnum.Sim) { AliasTableName = "T1" });
            comBlocoKNao.Where.Add(new QueryParam(ops.Collumns[UTxBlocoK], eCondition.NullQuery) { AliasTableName = "T1" });

            query.Alias = "T0"; 
            query.InternalQuery.Add(comBlocoKSim);
            query.InternalQuery.Add(comBlocoKNao);
            query.Union = eUnionType.UnionAll;

            return query;
        }

        /// <summary>
        /// Loads disassembly orders through raw SQL and passes them to PreencherDesmontagemOrigem
        /// with removal on, so orders already taken from referenced documents are dropped and only
        /// rows with QtdSaida above zero are kept.
        /// </summary>
        private void ObterDesmontagens(Parametros parametros)
        {           
            var desmontagens = new List<Models.Desmonstagem>();

            var query = ObterConsultaDaDesmontagem(parametros);
            foreach (DataRow line in Connection.Instance.SqlServerQuery(query).Rows)
            {
                var desmontagem = new Models.Desmonstagem();
                desmontagem.EntidadeId = parametros.Entidade.ID;
                desmontagem.InscricaoEstadual = parametros.Entidade.IE;
                desmontagem.Cnpj = parametros.Entidade.CNPJ;
                // Rows are read by the aliases in ObterConsultaDaDesmontagem: DocNum carries the
                // order DocEntry and OITM_ItemName the product name.
                desmontagem.NumeroOP = line.ObterValorInt(DocNum);
                desmontagem.DataInicioOP = line.ObterValorData(ProductionOrder.FieldsName.PostDate);
                // DataFimOP is the order's CloseDate here, while the TableQuery disassembly
                // loaders use DueDate.
                desmontagem.DataFimOP = line.ObterValorData(ProductionOrder.FieldsName.CloseDate);
                desmontagem.ItemCode = line.ObterValorString(ProductionOrder.FieldsName.ItemCode);
                desmontagem.QtdProduzida = line[ProductionOrder.FieldsName.CmpltQty].To<decimal>();
                desmontagem.Tipo = line.ObterValorString(ProductionOrder.FieldsName.Type);
                // A missing or unconvertible U_TX_TipoOP falls back to Normal and a failing
                // U_TX_BlocoK read to Sim; without the BlocoK column the cast is applied to 1.
                try { desmontagem.TipoOp = (TipoOrdemProducaoEnum)line.ObterValorInt(UTxTipoOp); }
                catch { desmontagem.TipoOp = TipoOrdemProducaoEnum.Normal; }
                try { desmontagem.BlocoK = (BlocoKEnum)(CamposDeUsuario.ExisteColunaUsuario(TOWOR, UTxBlocoK, parametros.Entidade) ? line.ObterValorInt(UTxBlocoK) : 1); }
                catch { desmontagem.BlocoK = BlocoKEnum.Sim; }                
                desmontagem.QtdEntrada = line[WhseJournal.FieldsName.InQty].To<decimal>();
                desmontagem.QtdSaida = line[WhseJournal.FieldsName.OutQty].To<decimal>();
                // An empty BASE_REF becomes 0 instead of being converted.
                desmontagem.BaseRef = string.IsNullOrEmpty(line.ObterValorString(WhseJournal.FieldsName.BASE_REF)) ? 0 : line.ObterValorString(WhseJournal.FieldsName.BASE_REF).To<int>();
                desmontagem.TransType = line.ObterValorInt(WhseJournal.FieldsName.TransType);
                desmontagem.ItemName = line.ObterValorString(OITM_ItemName_Alias);

                desmontagens.Add(desmontagem);
            }

            PreencherDesmontagemOrigem(desmontagens, true);
        }

        /// <summary>
        /// Journal rows match IGE1 lines by document entry and item code, not line number, so two
        /// lines of one document with the same item each join both journal rows of that item; OITM
        /// is joined on the order's product.
        /// </summary>
        private string ObterConsultaDaDesmontagem(Parametros parametros)
        {
            bool colunaUsuarioBlocoK220 = CamposDeUsuario.ExisteColunaUsuario(TOWOR, U_BlocoK220, parametros.Entidade);
            bool colunaUsuarioBlocoK = CamposDeUsuario.ExisteColunaUsuario(TOWOR, UTxBlocoK, parametros.Entidade);
            var database = parametros.Entidade.CompanyDb;

            var query = String.Empty;

            if (!Connection.Instance.IsHana)
            {
                query = "set dateformat ymd ";
            }

            // Null U_TX_BlocoK is kept as '1' and null U_BlocoK220 as '0'; the business place
            // filter is on the IGE1 line's warehouse and is added only for a positive id.
            query = query + $@" 

                SELECT 
	                [T2].[ItemCode] AS OINM_ItemCode 
	                , [T4].[ItemCode] AS OITM_ItemCode 
	                , [T4].[ItemName] AS OITM_ItemName 
	                , [T1].[DocEntry] AS OWOR_DocNum 
	                , [T1].[PostDate]  
	                , [T1].[DueDate]  
	                , [T1].[CloseDate]  
	                , [T1].[ItemCode]  
	                , [T1].[CmpltQty]  
	                , [T1].[Type]  
	                , [T1].[U_TX_BlocoK]  
	                , [T1].[U_TX_TipoOP]  
	                , [T2].[InQty]  
	                , [T2].[OutQty]  
	                , [T2].[BASE_REF]  
	                , [T2].[TransType]  
                    FROM [{database}]..[IGE1] T0  
                    INNER JOIN  [{database}]..[OWOR] T1  ON 	[T0].[BaseEntry] =[T1].[DocEntry] 
                    INNER JOIN  [{database}]..[OIVL] T2  ON 	[T0].[DocEntry] =[T2].[CreatedBy] AND [T0].[ItemCode] =[T2].[ItemCode] AND [T2].[TransType] =60
                    INNER JOIN  [{database}]..[OWHS] T3  ON 	[T0].[WhsCode] =[T3].[WhsCode] 
                    INNER JOIN  [{database}]..[OITM] T4  ON 	[T4].[ItemCode] =[T1].[ItemCode] 
                    WHERE 

                        [T2].[TransType] =60
	                    AND [T2].[DocDate]  Between  '{parametros.DataInicial.ToString(DATE_FORMAT)}'  AND  '{parametros.DataFinal.ToString(DATE_FORMAT)}'
	                    AND [T1].[Type] ='D'

	                    {(colunaUsuarioBlocoK ? "and ISNULL([T1].[U_TX_BlocoK], '1') = '1' " : string.Empty)}
                        {(colunaUsuarioBlocoK220 ? "and ISNULL([T1].[U_BlocoK220], '0') <> '1' " : string.Empty)}

                        {(parametros.Entidade.BusinessPlaceId > 0 ? $"AND [T3].[BPLid] ={parametros.Entidade.BusinessPlaceId}" : string.Empty)} 
            ";

            query = query.ConvertSql();

            return query;
        }

        /// <summary>
        /// Keeps rows with QtdEntrada above zero, optionally removes order and item pairs from
        /// referenced documents, then merges rows per order and item. QtdProduzida is summed while
        /// the other fields, quantities included, take the group maximum: two rows of order 10,
        /// item A with QtdEntrada 5 and 3 and QtdProduzida 5 and 3 give QtdEntrada 5 and
        /// QtdProduzida 8.
        /// </summary>
        private void PreencherDesmontagemDestino(List<Models.Desmonstagem> desmontagens, bool removerOpsDocRef)
        {
            var desmontagensSaida = desmontagens
                                    .Where(c => c.QtdEntrada > 0).ToList();

            // Distinct collapses repeated pairs, since the referenced-document loader adds one per
            // row.
            if (removerOpsDocRef)
                foreach (var op in _opsDocRefK215.Distinct())
                    desmontagensSaida.RemoveAll(c => c.NumeroOP == op.OpNum && c.ItemCode == op.ItemCode);

            var result = desmontagensSaida.GroupBy(c
                                                    => new { NumeroOp = c.NumeroOP, Coditem = c.ItemCode })
                                                        .Select(g => new Models.Desmonstagem
                                                        {
                                                            EntidadeId = g.Max(d => d.EntidadeId),
                                                            InscricaoEstadual = g.Max(d => d.InscricaoEstadual),
                                                            Cnpj = g.Max(d => d.Cnpj),
                                                            NumeroOP = g.Key.NumeroOp,
                                                            DataInicioOP = g.Max(d => d.DataInicioOP),
                                                            DataFimOP = g.Max(d => d.DataFimOP),
                                                            ItemCode = g.Key.Coditem,
                                                            ItemName = g.Max(d => d.ItemName),
                                                            BaseRef = g.Max(d => d.BaseRef),
                                                            TransType = g.Max(d => d.TransType),
                                                            QtdProduzida = g.Sum(d => d.QtdProduzida),
                                                            TipoOp = g.Max(d => d.TipoOp),
                                                            Tipo = g.Max(d => d.Tipo),
                                                            QtdSaida = g.Max(d => d.QtdSaida),
                                                            QtdEntrada = g.Max(d => d.QtdEntrada)
                                                        }).ToList();

            DesmonstagemDestino.AddRange(result);
        }

        /// <summary>
        /// Keeps rows with QtdSaida above zero, optionally drops whole orders listed in _opsDocRef,
        /// and appends one merged row per order.
        /// </summary>
        private void PreencherDesmontagemOrigem(List<Models.Desmonstagem> desmontagens, bool removerOpsDocRef)
        {
            var desmontagensOrigem = desmontagens
                                    .Where(c => c.QtdSaida > 0).ToList();

            if(removerOpsDocRef)
                foreach (var op in _opsDocRef.Distinct())
                    desmontagensOrigem.RemoveAll(c => c.NumeroOP == op);
            
            DesmonstagemOrigem.AddRange(AgruparDesmontagemOrigemOrigem(desmontagensOrigem));
        }

        /// <summary>
        /// Groups by order number only, so rows of different items in one order merge; ItemCode and
        /// ItemName become the greatest value under the default string comparison, QtdProduzida is
        /// summed, and QtdSaida and QtdEntrada take the maximum. Rows of order 7 with QtdSaida 4
        /// and 6 give one row with QtdSaida 6.
        /// </summary>
        private static List<Models.Desmonstagem> AgruparDesmontagemOrigemOrigem(List<Models.Desmonstagem> desmontagens)
        {
            return desmontagens.GroupBy(c => c.NumeroOP).Select(g => new Models.Desmonstagem  {
                EntidadeId = g.Max(d => d.EntidadeId),
                InscricaoEstadual = g.Max(d => d.InscricaoEstadual),
                Cnpj = g.Max(d => d.Cnpj),
                NumeroOP = g.Key,
                DataInicioOP = g.Max(d => d.DataInicioOP),
                DataFimOP = g.Max(d => d.DataFimOP),
                ItemCode = g.Max(d => d.ItemCode),
                ItemName = g.Max(d => d.ItemName),
                BaseRef = g.Max(d => d.BaseRef),
                TransType = g.Max(d => d.TransType),
                QtdProduzida = g.Sum(d => d.QtdProduzida),
                TipoOp = g.Max(d => d.TipoOp),
                Tipo = g.Max(d => d.Tipo),
                QtdSaida = g.Max(d => d.QtdSaida),
                QtdEntrada = g.Max(d => d.QtdEntrada)
            }).ToList();
        }


        /// <summary>
        /// Reads the Inventario temp rows of this entity, machine and user for item types 0 to 6
        /// and 10, and turns them into EstoqueEscriturado.
        /// </summary>
        private void ObterSaldoFinalDoProduto(Parametros parametros)
        {
            var movimetnoEstoque = DBTaxOne.CreateObject<TabelasTemporarias.Inventario>();
            var query            = new TableQuery(movimetnoEstoque, false);

            query.Where.Add(new QueryParam(movimetnoEstoque.Collumns[TabelasTemporarias.Inventario.FieldsName.Entidade],    eCondition.Equals, parametros.Entidade.ID));
            query.Where.Add(new QueryParam(movimetnoEstoque.Collumns[TabelasTemporarias.Inventario.FieldsName.Computador], eCondition.Equals, _computador));
            query.Where.Add(new QueryParam(movimetnoEstoque.Collumns[TabelasTemporarias.Inventario.FieldsName.Usuario],    eCondition.Equals, _user.InternalK));
            query.Where.Add(new QueryParam(movimetnoEstoque.Collumns[TabelasTemporarias.Inventario.FieldsName.TipoItem],   eCondition.In, new List<int> { 0, 1, 2, 3, 4, 5, 6, 10 }
            ));

            var inventarios = movimetnoEstoque.FillCollection<TabelasTemporarias.Inventario>(query);
            PreencherSaldoFinal(inventarios, parametros);
        }

        private void PreencherSaldoFinal(List<TabelasTemporarias.Inventario> inventarios, Parametros parametros)
        {
            // Groups by item and participant identity (code, description, type, partner, property
            // code, address key, documents, state, country); address details take the group
            // maximum and Qtd and VlTotal are summed. Groups with total Qtd of zero or less are
            // dropped, so rows of +4 and -4 for one key disappear.
            var grupos = inventarios.GroupBy(inv => new { inv.Item, inv.Descricao, inv.TipoItem, inv.BPCode, inv.CardName, inv.CodPropriedade, inv.PkAddres, inv.CNPJ, inv.IE, inv.CPF, inv.SUFRAMA, inv.UF, inv.Pais })
                                    .Select(x => new
                                    {
                                        x.Key.Item, x.Key.Descricao, x.Key.TipoItem, x.Key.BPCode, x.Key.CardName, x.Key.CodPropriedade, x.Key.CNPJ, x.Key.IE, x.Key.CPF, x.Key.SUFRAMA, x.Key.UF, x.Key.PkAddres,
                                        Municipio = x.Max(c => c.Municipio),
                                        Endereco = x.Max(c => c.Endereco),
                                        Numero = x.Max(c => c.Numero),
                                        Complemento = x.Max(c => c.Complemento),
                                        Bairro = x.Max(c => c.Bairro),
                                        Cep = x.Max(c => c.Cep),
                                        Pais = x.Key.Pais,
                                        CodIBGE = x.Max(c => c.CodIBGE),
                                        Qtd = x.Sum(c => c.Qtd),
                                        VlTotal = x.Sum(c => c.VlTotal)
                                    }).Where(c => c.Qtd > 0);

            // Replaced on every call, so only the last load is kept.
            EstoqueEscriturado = new List<MovimentoProducao>();

            foreach (var grupo in grupos)
            {
                var movimetno = new MovimentoProducao();
                // Each balance spans the whole reported period and uses the item description for
                // both the input and produced names.
                movimetno.DataInicioOP = parametros.DataInicial;
                movimetno.DataFimOP = parametros.DataFinal;
                movimetno.ItemNameInsumo = grupo.Descricao;
                movimetno.ItemNameProduzido = grupo.Descricao;
                movimetno.SaldoItem = grupo.Qtd;
                movimetno.TipoItem = grupo.TipoItem.To<int>();
                movimetno.IndicadorEstoque = ObterEstoque(grupo.CodPropriedade);
                movimetno.ItemCodeSaldo = grupo.Item;
                // The participant code is derived from CNPJ and CPF stripped of symbols, the
                // state, the entity's participant origin setting, the partner code, IE and the
                // entity's flag for concatenating partner code with IE.
                movimetno.CodigoParticipante = TaxAuxiliar.ObterCodigoParticipanteAPartirConfiguracaoEntidade(grupo.CNPJ.NoSimbols(), grupo.CPF.NoSimbols(), grupo.UF, parametros.Entidade.OrigemParticipante, grupo.BPCode, grupo.IE, parametros.Entidade.ConcatenarCodigoDoPNComIE);                
                movimetno.NomeParticipante = grupo.CardName;
                movimetno.Cnpj = grupo.CNPJ;
                movimetno.BPCPF = grupo.CPF;
                movimetno.SUFRAMA = grupo.SUFRAMA;
                movimetno.InscricaoEstadual = grupo.IE;
                movimetno.UF = grupo.UF;
                movimetno.PkAddres = grupo.PkAddres;
                movimetno.Municipio = grupo.Municipio;
                movimetno.Endereco = grupo.Endereco;
                movimetno.Numero = grupo.Numero;
                movimetno.Complemento = grupo.Complemento;
                movimetno.Bairro = grupo.Bairro;
                movimetno.Cep = grupo.Cep;
                movimetno.Pais = grupo.Pais;
                movimetno.CodIBGE = grupo.CodIBGE;
                movimetno.BPCode = grupo.BPCode;

                EstoqueEscriturado.Add(movimetno);
            }
        }

        /// <summary>
        /// "1" and "2" get their own indicators; any other value, null or empty included, maps to
        /// PropriedadeDeTerceirosEmPosseDoInformante.
        /// </summary>
        private IndicadorEstoqueEnum ObterEstoque(string codPropriedade)
        {
            switch (codPropriedade)
            {
                case "1":
                    return IndicadorEstoqueEnum.PropriedadeDoInformanteEmSeuPoder;
                case "2":
                    return IndicadorEstoqueEnum.PropriedadeDoInformateEmPosseDeTerceiros;
                default:
                    return IndicadorEstoqueEnum.PropriedadeDeTerceirosEmPosseDoInformante;
            }
        }

        /// <summary>
        /// Optionally runs the customized K250 procedure first, then reads consumption: IGE1 lines
        /// based on orders, matched to TransType 60 journal entries by document entry and line
        /// number, for items of the listed types in this machine and user's Itens rows, with
        /// journal dates in the period.
        /// </summary>
        private void ObterItensConsumidos(Parametros parametros, int periodoId)
        {
            if (parametros.Entidade.ConsiderarBlocoK250Customizado)
                ExecutarProcedureRegistro250Customizado(parametros, periodoId);

            var diario = new WhseJournal(parametros.Entidade.CompanyDb);
            var diarioQuery = new TableQuery(diario, false, "T2");
            
            var itens = DBTaxOne.CreateObject<TabelasTemporarias.Itens>();
            var itensQuery = new TableQuery(itens, false, "T3");

            var linhasDoDocumentoDestino = new Line(parametros.Entidade.CompanyDb, eDocumentObjectType.InventoryGenExit);
            var linhaDestinoQuery = new TableQuery(linhasDoDocumentoDestino, false, "T0");

            var ops = new ProductionOrder(parametros.Entidade.CompanyDb);
            var opQuery = new TableQuery(ops, false, "T1");

            // The line's DocDate is aliased DocDateLine so it does not clash with the journal's
            // DocDate, which the reader uses as DataSaidaInsumo.
            linhaDestinoQuery.Fields.Add(linhasDoDocumentoDestino.Collumns[Line.FieldsName.DocDate], linhaDestinoQuery.Alias, "DocDateLine");
            linhaDestinoQuery.Fields.Add(linhasDoDocumentoDestino.Collumns[Line.FieldsName.BaseEntry], linhaDestinoQuery.Alias);
            linhaDestinoQuery.Fields.Add(ops.Collumns[ProductionOrder.FieldsName.DocEntry], opQuery.Alias, DocNum);
            linhaDestinoQuery.Fields.Add(ops.Collumns[ProductionOrder.FieldsName.PostDate], opQuery.Alias);
            linhaDestinoQuery.Fields.Add(ops.Collumns[ProductionOrder.FieldsName.Type], opQuery.Alias);
            linhaDestinoQuery.Fields.Add(diario.Collumns[WhseJournal.FieldsName.DocDate], diarioQuery.Alias);
            linhaDestinoQuery.Fields.Add(diario.Collumns[WhseJournal.FieldsName.TransType], diarioQuery.Alias);
            linhaDestinoQuery.Fields.Add(diario.Collumns[WhseJournal.FieldsName.OutQty], diarioQuery.Alias);
            linhaDestinoQuery.Fields.Add(itens.Collumns[TabelasTemporarias.Itens.FieldsName.ItemCode], itensQuery.Alias);
            var itensDescricaoField = itens.Collumns[TabelasTemporarias.Itens.FieldsName.Descricao];
            itensDescricaoField.Alias = "ItemName";
            linhaDestinoQuery.Fields.Add(itensDescricaoField);
            VerificarCampoDeUsuario(linhaDestinoQuery, ops, parametros);
            // VerificarCampoDeUsuario adds the field without a table, so it is pinned to the order
            // alias T1 here; this indexer needs the field that call just added.
            linhaDestinoQuery.Fields[UTxTipoOp].TableAlias = "T1";
            
            var relationshipOps = new QueryParam(linhasDoDocumentoDestino.Collumns[Line.FieldsName.BaseEntry])
            {
                Value1Column = new QueryParam(ops.Collumns[ProductionOrder.FieldsName.DocEntry])
            };

            var relationshipDiario = new QueryParam(linhasDoDocumentoDestino.Collumns[Line.FieldsName.DocEntry])
            {
                Value1Column = new QueryParam(diario.Collumns[WhseJournal.FieldsName.CreatedBy])
            };

            var relationshipDiarioLine = new QueryParam(linhasDoDocumentoDestino.Collumns[Line.FieldsName.LineNum])
            {
                Value1Column = new QueryParam(diario.Collumns[WhseJournal.FieldsName.DocLineNum])
            };

            var wheresLineDocumentoDestino = new WhereCollection(relationshipDiario)
            {
                relationshipDiarioLine,
                new QueryParam(diario.Collumns[WhseJournal.FieldsName.TransType], eCondition.Equals, 60)
            };

            var relationshipProduto = new QueryParam(linhasDoDocumentoDestino.Collumns[Line.FieldsName.ItemCode])
            {
                Value1Column = new QueryParam(itens.Collumns[TabelasTemporarias.Itens.FieldsName.ItemCode])
            };


            linhaDestinoQuery.Joins.Add(new Join(opQuery, new WhereCollection(relationshipOps)));
            linhaDestinoQuery.Joins.Add(new Join(diarioQuery, wheresLineDocumentoDestino));
            linhaDestinoQuery.Joins.Add(new Join(itensQuery, new WhereCollection(relationshipProduto)));

            // Type codes are passed as strings here, while ObterSaldoFinalDoProduto passes
            // integers for the same TipoItem column.
            var tipoItens = new[] { "0", "1", "2", "3", "4", "5", "10" };

            linhaDestinoQuery.Where.Add(new QueryParam(itens.Collumns[TabelasTemporarias.Itens.FieldsName.TipoItem], eCondition.In, tipoItens));
            linhaDestinoQuery.Where.Add(new QueryParam(diario.Collumns[WhseJournal.FieldsName.TransType], eCondition.Equals, "60"));
            linhaDestinoQuery.Where.Add(new QueryParam(diario.Collumns[WhseJournal.FieldsName.DocDate], eCondition.Between, parametros.DataInicial, parametros.DataFinal));
            linhaDestinoQuery.Where.Add(new QueryParam(itens.Collumns[TabelasTemporarias.Itens.FieldsName.Computador], eCondition.Equals, _computador));
            linhaDestinoQuery.Where.Add(new QueryParam(itens.Collumns[TabelasTemporarias.Itens.FieldsName.Usuario], eCondition.Equals, _user.InternalK));

            // QtdConsumida is the journal OutQty; every consumption is marked as the informant's
            // own stock in its possession, and TipoOp falls back to Normal when unreadable.
            var consumidos = QueryOptionmized(linhaDestinoQuery, (reader, record) => new MovimentoProducao
            {
                EntidadeId = parametros.Entidade.ID,
                InscricaoEstadual = parametros.Entidade.IE,
                Cnpj = parametros.Entidade.CNPJ,
                BaseRef = reader.FieldInt32(Line.FieldsName.BaseEntry, ref record),
                NumeroOP = reader.FieldInt32(DocNum, ref record).ToString(),
                DataInicioOP = ObterData(reader, ProductionOrder.FieldsName.PostDate, ref record),
                ItemCodeInsumo = reader.FieldString(ProductionOrder.FieldsName.ItemCode, ref record),
                Tipo = reader.FieldString(ProductionOrder.FieldsName.Type, ref record),
                DataSaidaInsumo = ObterData(reader, WhseJournal.FieldsName.DocDate, ref record),
                TransType = reader.FieldInt32(WhseJournal.FieldsName.TransType, ref record),
                QtdConsumida = reader.FieldDecimal(WhseJournal.FieldsName.OutQty, ref record),
                IndicadorEstoque = IndicadorEstoqueEnum.PropriedadeDoInformanteEmSeuPoder,
                TipoOp = ObterTipoOp(reader, ref record),
                ItemNameInsumo = reader.FieldString(Item.FieldsName.ItemName, ref record)
            });

            ItensConsumidos = consumidos.ToList();
        }

        /// <summary>
        /// Loads the entity by key; later steps depend on its CompanyDb, BusinessPlaceId and
        /// feature flags.
        /// </summary>
        private Parametros ObterParametros(int estabelecimento, DateTime dataInicial, DateTime dataFinal, bool somenteEstoque)
        {
            return new Parametros
            {
                Entidade = DBTaxOne.GetByKey<Entidades.Entidade>(estabelecimento, "Entidade"),
                DataInicial = dataInicial,
                DataFinal = dataFinal,
                SomenteStoque = somenteEstoque
            };
        }

        /// <summary>
        /// Returns an order table object extended with U_TX_TipoOP, U_TX_BlocoK and U_BlocoK220 as
        /// Int32 columns, each only if it exists for the entity, so queries can reference them by
        /// name.
        /// </summary>
        private ProductionOrder ObterTabelaOrdemDeProducao(Entidades.Entidade entidade)
        {
            var ordens = new ProductionOrder(entidade.CompanyDb);
            CamposDeUsuario.AdicionaColunaDeUsuarioCasoExista(ordens, UTxTipoOp, DbType.Int32, entidade);
            CamposDeUsuario.AdicionaColunaDeUsuarioCasoExista(ordens, UTxBlocoK, DbType.Int32, entidade);
            CamposDeUsuario.AdicionaColunaDeUsuarioCasoExista(ordens, U_BlocoK220, DbType.Int32, entidade);
            return ordens;
        }

        #region Itens Produzidos

        /// <summary>
        /// Builds the produced-items query: InventoryGenEntry lines (T0) joined to their base order
        /// (T1), to journal entries with the same document entry, object type and item (T2), and to
        /// this machine and user's Itens rows (T4); the order's warehouse (T3) is joined only for a
        /// positive business place.
        /// </summary>
        private TableQuery ObterConsultaItensProduzidos(Parametros parametros)
        {
            var linhasDoDocumentoDestino = new Line(parametros.Entidade.CompanyDb, eDocumentObjectType.InventoryGenEntry);
            var queryDoc = new TableQuery(linhasDoDocumentoDestino, false, "T0");

            var ops = ObterTabelaOrdemDeProducao(parametros.Entidade);          
            var opsQuery = new TableQuery(ops, false, "T1");

            var diarioDeEstoque = new WhseJournal(parametros.Entidade.CompanyDb);
            var diarioQuery = new TableQuery(diarioDeEstoque, false, "T2");

            var deposito = new Warehouse(parametros.Entidade.CompanyDb);
            var depositoQuery = new TableQuery(deposito, false, "T3");

            var itens = DBTaxOne.CreateObject<TabelasTemporarias.Itens>();
            var itensQuery = new TableQuery(itens, false, "T4");

            linhasDoDocumentoDestino.Collumns.Where(c => c.Name == Line.FieldsName.BaseEntry).ToList().ForEach(c =>
                queryDoc.Fields.Add(c));

            ops.Collumns.Where(c => c.Name == ProductionOrder.FieldsName.DocEntry
                                 || c.Name == ProductionOrder.FieldsName.PostDate
                                 || c.Name == ProductionOrder.FieldsName.CloseDate
                                 || c.Name == ProductionOrder.FieldsName.CmpltQty
                                 || c.Name == ProductionOrder.FieldsName.Type
                                 || c.Name == ProductionOrder.FieldsName.Status
                                 || c.Name == UTxTipoOp
                                 || c.Name == UTxBlocoK).ToList().ForEach(c =>
                queryDoc.Fields.Add(c));
        
            // The line quantity becomes QtdProduzida in the reader.
            queryDoc.Fields.Add(linhasDoDocumentoDestino.Collumns[Line.FieldsName.Quantity]);

            diarioDeEstoque.Collumns.Where(c => c.Name == WhseJournal.FieldsName.TransType || c.Name == WhseJournal.FieldsName.DocDate).ToList().ForEach(c =>
               queryDoc.Fields.Add(c));

            queryDoc.Fields.Add(itens.Collumns[TabelasTemporarias.Itens.FieldsName.ItemCode]);
            var itensDescricaoField = itens.Collumns[TabelasTemporarias.Itens.FieldsName.Descricao];
            // Renamed so the outer union query and ObterWhereItensProduzidos find the description
            // and type under ItemName and MatType.
            itensDescricaoField.Alias = "ItemName";
            queryDoc.Fields.Add(itensDescricaoField);
            var itensTipoItemField = itens.Collumns[TabelasTemporarias.Itens.FieldsName.TipoItem];
            itensTipoItemField.Alias = "MatType";
            queryDoc.Fields.Add(itensTipoItemField);


            var relationshipOps = new QueryParam(linhasDoDocumentoDestino.Collumns[Line.FieldsName.BaseEntry])
            {
                Value1Column = new QueryParam(ops.Collumns[ProductionOrder.FieldsName.DocEntry])
            };

            var relationshipDiario = new QueryParam(linhasDoDocumentoDestino.Collumns[Line.FieldsName.DocEntry])
            {
                Value1Column = new QueryParam(diarioDeEstoque.Collumns[WhseJournal.FieldsName.CreatedBy])
            };

            // Journal rows must share the line's object type as TransType, besides document entry
            // and item, so entries of other document kinds with the same DocEntry are not joined.
            var relationshipDiarioLine = new QueryParam(linhasDoDocumentoDestino.Collumns[Line.FieldsName.ObjType])
            {
                Value1Column = new QueryParam(diarioDeEstoque.Collumns[WhseJournal.FieldsName.TransType])
            };

            var relationshipDiarioLineProduto = new QueryParam(linhasDoDocumentoDestino.Collumns[Line.FieldsName.ItemCode])
            {
                Value1Column = new QueryParam(diarioDeEstoque.Collumns[WhseJournal.FieldsName.ItemCode])
            };

            var wheresLineDocumentoDestino = new WhereCollection(relationshipDiario)
            {
                relationshipDiarioLine,
                relationshipDiarioLineProduto
            };
            
            var relationshipProduto = new QueryParam(linhasDoDocumentoDestino.Collumns[Line.FieldsName.ItemCode])
            {
                Value1Column = new QueryParam(itens.Collumns[TabelasTemporarias.Itens.FieldsName.ItemCode])
            };


            queryDoc.Joins.Add(new Join(opsQuery, new WhereCollection(relationshipOps)));
            queryDoc.Joins.Add(new Join(diarioQuery, wheresLineDocumentoDestino));

            queryDoc.Joins.Add(new Join(itensQuery, new WhereCollection(relationshipProduto)));

            // Reads _parametros rather than the parameter, so GetAll must have assigned it first.
            if(_parametros.Entidade.BusinessPlaceId > 0)
            {
                var relationshipDeposito = new QueryParam(ops.Collumns[ProductionOrder.FieldsName.Warehouse])
                {
                    Value1Column = new QueryParam(deposito.Collumns[Warehouse.FieldsName.WhsCode])
                };

                queryDoc.Joins.Add(new Join(depositoQuery, new WhereCollection(relationshipDeposito)));
            }

            if (_parametros.Entidade.BusinessPlaceId > 0) 
                queryDoc.Where.Add(new QueryParam(deposito.Collumns[Warehouse.FieldsName.BPLid], eCondition.Equals, _parametros.Entidade.BusinessPlaceId));

            // TransType 60 rows are left out here; ObterItensConsumidos reads exactly those.
            queryDoc.Where.Add(new QueryParam(diarioDeEstoque.Collumns[WhseJournal.FieldsName.TransType], eCondition.Different, "60"));
            queryDoc.Where.Add(new QueryParam(diarioDeEstoque.Collumns[WhseJournal.FieldsName.DocDate], eCondition.Between, parametros.DataInicial, parametros.DataFinal));
            queryDoc.Where.Add(new QueryParam(ops.Collumns[ProductionOrder.FieldsName.Type], eCondition.Different, "D")); // Criterio para não considerar OP de desmontagem.
            queryDoc.Where.Add(new QueryParam(itens.Collumns[TabelasTemporarias.Itens.FieldsName.Computador], eCondition.Equals, _computador));
            queryDoc.Where.Add(new QueryParam(itens.Collumns[TabelasTemporarias.Itens.FieldsName.Usuario], eCondition.Equals, _user.InternalK));
            return queryDoc;
        }

        /// <summary>
        /// Lists the outer select columns for the union query from table objects created without a
        /// company database; their names must match what ObterConsultaItensProduzidos selects,
        /// including U_TX_BlocoK only when that column exists.
        /// </summary>
        private TableAdapterFieldCollection ObterCamposItensProduzidos(Parametros parametros)
        {
            var ops = ObterTabelaOrdemDeProducao(parametros.Entidade);
            var linhasDoDocumentoDestino = new Line();
            var diarioDeEstoque = new WhseJournal();
            var itens = new Item();

            var cols = new TableAdapterFieldCollection();
            cols.Add(linhasDoDocumentoDestino.Collumns[Line.FieldsName.BaseEntry]);
            cols.Add(ops.Collumns[ProductionOrder.FieldsName.DocEntry]);
            cols.Add(ops.Collumns[ProductionOrder.FieldsName.PostDate]);
            cols.Add(ops.Collumns[ProductionOrder.FieldsName.CloseDate]);
            cols.Add(ops.Collumns[ProductionOrder.FieldsName.CmpltQty]);
            cols.Add(ops.Collumns[ProductionOrder.FieldsName.Type]);
            cols.Add(ops.Collumns[ProductionOrder.FieldsName.Status]);
            cols.Add(ops.Collumns[UTxTipoOp]);

            if (CamposDeUsuario.ExisteColunaUsuario(TOWOR, UTxBlocoK, parametros.Entidade))
                cols.Add(ops.Collumns[UTxBlocoK]);

            cols.Add(linhasDoDocumentoDestino.Collumns[Line.FieldsName.Quantity]);
            cols.Add(diarioDeEstoque.Collumns[WhseJournal.FieldsName.TransType]);
            cols.Add(diarioDeEstoque.Collumns[WhseJournal.FieldsName.DocDate]);
            cols.Add(itens.Collumns[Item.FieldsName.ItemCode]);
            cols.Add(itens.Collumns[Item.FieldsName.ItemName]);
            cols.Add(itens.Collumns[Item.FieldsName.MatType]);

            return cols;
        }


        /// <summary>
        /// Used when U_TX_BlocoK exists: two copies of the produced-items query, one for
        /// U_TX_BlocoK equal to Sim and one for null, combined with UNION ALL under the outer alias
        /// T0, so orders with any other value are left out. The MatType filter sits on the outer
        /// query and covers both halves.
        /// </summary>
        private TableQuery ObterConsultaItensProduzidosComCampoDeUsuarioConsiderarOrdemProducaoBlocoK(Parametros parametros)
        {
            var internalQuery = new TableQuery();

            var comBlocoKSim =  ObterConsultaItensProduzidos(parametros);
            var comBlocoKNao =  ObterConsultaItensProduzidos(parametros);
            var ops = ObterTabelaOrdemDeProducao(parametros.Entidade);

            ObterCamposItensProduzidos(parametros).ForEach(c => {
                c.TableAlias = internalQuery.Alias;
                internalQuery.Fields.Add(c);
            });           

            internalQuery.Where.Add(ObterWhereItensProduzidos(internalQuery));

            comBlocoKSim.Where.Add(new QueryParam(ops.Collumns[UTxBlocoK], eCondition.Equals, BlocoKEnum.Sim) { AliasTableName = "T1" });
            comBlocoKNao.Where.Add(new QueryParam(ops.Collumns[UTxBlocoK], eCondition.NullQuery) { AliasTableName = "T1" });

            internalQuery.InternalQuery.Add(comBlocoKSim);
            internalQuery.InternalQuery.Add(comBlocoKNao);
            internalQuery.Union = eUnionType.UnionAll;
            internalQuery.Alias = "T0";

            return internalQuery;
        }
         
        /// <summary>
        /// Keeps only in-process and finished items by comparing the MatType column of the given
        /// query with PRODUTO_EMPROCESSO and PRODUTO_ACABADO.
        /// </summary>
        private QueryParam ObterWhereItensProduzidos(TableQuery query)
        {
            string[] values = new[] { PRODUTO_EMPROCESSO, PRODUTO_ACABADO };
            return new QueryParam(query.Fields[Item.FieldsName.MatType], eCondition.In, values);
        }

        /// <summary>
        /// Optionally runs the customized K255 procedure, chooses the union query when U_TX_BlocoK
        /// exists or the plain query with the MatType filter otherwise, and replaces
        /// ItensProduzidos with the mapped rows.
        /// </summary>
        private void ObterItensProduzidos(Parametros parametros, int periodoId)
        {
            if (parametros.Entidade.ConsiderarBlocoK250Customizado)
                ExecutarProcedureRegistro255Customizado(parametros, periodoId);

            TableQuery query;

            // The column check decides the query shape; the reader repeats the same check for
            // BlocoK.
            if (CamposDeUsuario.ExisteColunaUsuario(TOWOR, UTxBlocoK, parametros.Entidade))
                query = ObterConsultaItensProduzidosComCampoDeUsuarioConsiderarOrdemProducaoBlocoK(parametros);
            else {
                query = ObterConsultaItensProduzidos(parametros);
                query.Where.Add(ObterWhereItensProduzidos(query));
            }

            var movimentosProduzidos = QueryOptionmized(query, (reader, record) => {
                var itemProduzido = new MovimentoProducao();
                // Status is read as a char; only FECHADO marks the movement closed.
                var closingStatus = reader.Field<char>(ProductionOrder.FieldsName.Status);

                itemProduzido.EntidadeId = parametros.Entidade.ID;
                itemProduzido.InscricaoEstadual = parametros.Entidade.IE;
                itemProduzido.Cnpj = parametros.Entidade.CNPJ;
                itemProduzido.NumeroOP = reader.FieldInt32(ProductionOrder.FieldsName.DocEntry, ref record).ToString();
                itemProduzido.DataInicioOP = ObterData(reader, ProductionOrder.FieldsName.PostDate, ref record);
                itemProduzido.MovimentoFechato = closingStatus == FECHADO;
                itemProduzido.DataFimOP = ObterData(reader, WhseJournal.FieldsName.DocDate, ref record);
                itemProduzido.ItemCodeProduzido = reader.FieldString(ProductionOrder.FieldsName.ItemCode, ref record);
                // DataFimOP still holds the journal DocDate here, so DataSaidaInsumo gets that
                // date; the later reassignment of DataFimOP to CloseDate does not change it, and
                // moving this line below that one would.
                itemProduzido.DataSaidaInsumo = itemProduzido.DataFimOP;
                itemProduzido.ItemNameProduzido = reader.FieldString(Item.FieldsName.ItemName, ref record);
                itemProduzido.DataInicioOP = ObterData(reader, ProductionOrder.FieldsName.PostDate, ref record);
                itemProduzido.BaseRef = reader.FieldInt32(Line.FieldsName.BaseEntry, ref record);
                itemProduzido.DataFimOP = ObterData(reader, ProductionOrder.FieldsName.CloseDate, ref record);
                itemProduzido.TransType = reader.FieldInt32(WhseJournal.FieldsName.TransType, ref record);
                // One MovimentoProducao per joined row with the line quantity; no grouping happens
                // here.
                itemProduzido.QtdProduzida = reader.FieldDecimal(Line.FieldsName.Quantity, ref record);
                itemProduzido.TipoOp = (TipoOrdemProducaoEnum)reader.FieldString(UTxTipoOp, ref record).To<int>();
                // Without the column BlocoK defaults to Sim; with it, an empty value gives null
                // through ObterBlocoK.
                itemProduzido.BlocoK = CamposDeUsuario.ExisteColunaUsuario(TOWOR, UTxBlocoK, parametros.Entidade) ? ObterBlocoK(reader.FieldString(UTxBlocoK, ref record)) : BlocoKEnum.Sim;
                itemProduzido.Tipo = reader.FieldString(ProductionOrder.FieldsName.Type, ref record);

                return itemProduzido;
            });

            ItensProduzidos = movimentosProduzidos.ToList();
        }

        /// <summary>
        /// Null for a null or empty string, otherwise the integer cast to BlocoKEnum.
        /// </summary>
        private BlocoKEnum? ObterBlocoK(string valor)
        {
            if (string.IsNullOrEmpty(valor))
                return null;

            return (BlocoKEnum)valor.To<int>();
        }

        #endregion


        /// <summary>
        /// Swallows any read or conversion error and returns Normal, so a missing column or
        /// non-numeric text does not stop the load.
        /// </summary>
        private TipoOrdemProducaoEnum ObterTipoOp(IDataReader reader, ref Dictionary<string, int> record)
        {
            try { return (TipoOrdemProducaoEnum)reader.FieldString(UTxTipoOp, ref record).To<int>(); } catch (Exception) { }
            return TipoOrdemProducaoEnum.Normal;
        }

        private DateTime ObterData(IDataReader linha, string docDate, ref Dictionary<string, int> record)
        {
            return linha.FieldDateTime(docDate, ref record);
        }

        /// <summary>
        /// Checks the table named by tableAdapter in the entity's company database and throws if
        /// U_TX_TipoOP is missing; otherwise appends it to the select list under its own name,
        /// without a table alias.
        /// </summary>
        private void VerificarCampoDeUsuario(TableQuery queryOrdemDeProducao, TableAdapter tableAdapter, Parametros parametros)
        {
            if (!Connection.Instance.ExistsColumn(parametros.Entidade.CompanyDb, tableAdapter.TableName, UTxTipoOp))
                throw new Exception("Campo de Usuário [U_TX_TipoOP] não encontrado !");

            queryOrdemDeProducao.Fields.Add(new TableAdapterField(UTxTipoOp, UTxTipoOp, 1));
        }

        /// <summary>
        /// Passes the entity, period, user id and block K period id to the customized K250
        /// procedure; a failure is rethrown as a new Exception whose message embeds the original
        /// text, without keeping it as InnerException.
        /// </summary>
        private void ExecutarProcedureRegistro250Customizado(Parametros parametros, int blocoKPeriodoId)
        {
            var procedureK250 = DBTaxOne.CreateObject<GaldeZa.DI.Script.SpedFiscal.sp0148_SFD_BlK_250_Customizado>();
            procedureK250.Entidade = parametros.Entidade.ID;
            procedureK250.DataInicio = parametros.DataInicial;
            procedureK250.DataFim = parametros.DataFinal;
            procedureK250.Usuario = _user.USERID;
            procedureK250.BlocoKPeriodoId = blocoKPeriodoId;

            try { procedureK250.Execute(); } catch (Exception erro) { throw new Exception($"Erro ao executar procedure K250 - [{erro}]"); }
        }

        /// <summary>
        /// Same call pattern as K250, for the K255 procedure, run before produced items are read.
        /// </summary>
        private void ExecutarProcedureRegistro255Customizado(Parametros parametros, int blocoKPeriodoId)
        {
            var procedureK255 = DBTaxOne.CreateObject<GaldeZa.DI.Script.SpedFiscal.sp0149_SFD_BlK_255_Customizado>();
            procedureK255.Entidade = parametros.Entidade.ID;
            procedureK255.DataInicio = parametros.DataInicial;
            procedureK255.DataFim = parametros.DataFinal;
            procedureK255.Usuario = _user.USERID;
            procedureK255.BlocoKPeriodoId = blocoKPeriodoId;

            try { procedureK255.Execute(); } catch (Exception erro) { throw new Exception($"Erro ao executar procedure K255 - [{erro}]"); }
        }
    }
}
