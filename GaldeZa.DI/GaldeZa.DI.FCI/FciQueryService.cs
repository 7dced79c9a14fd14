/*
 * Builds SQL for the FCI calculation from a company database and a tax-configuration database, and
 * runs the small lookups itself. The constructor fixes the entity, the server type and which
 * database holds the configuration tables; every later method reads these fields. GetAvgPrice,
 * GetAvgPriceFromDocument and ObtemDepositoLinhaEstruturaCalroTro run scalar queries at once,
 * while the three GetQuery methods only return SQL text for the caller to execute. Every string
 * value placed inside quotes goes through EscaparAspas, and every query passes through
 * ConvertExtension.ConvertSql once it is fully assembled.
 */
using System;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Helpers;
using Obberel.DI;
using Obberel.DI.B1.Documents;

namespace GaldeZa.DI.FCI
{
    public class FciQueryService
    {
        #region Propriedades

        /// <summary>
        /// Component lines in ITT1 whose Type equals this value are left out of the component price
        /// that is subtracted from StockPrice in both history queries.
        /// </summary>
        private const int _tipoProdutoItem = 4;

        /// <summary>
        /// Read once at construction. When false, the queries start with "set dateformat ymd"; when
        /// true, the purchase query also has "||" replaced after conversion.
        /// </summary>
        private readonly bool _isHana;

        /// <summary>
        /// Loaded once by key and then read by every query builder for CompanyDb, ID and
        /// BusinessPlaceId, so the entity must exist.
        /// </summary>
        private readonly Entidade _entidade;

        /// <summary>
        /// Database that holds ConfiguracaoFCI, ConfiguracaoFCIDespesa, EntidadeCategoriaImposto
        /// and ModeloFiscalReferencia. In a hosted environment these tables live in the entity's
        /// own company database; otherwise a fixed database name is used.
        /// </summary>
        private readonly string _taxOneDb;

        #endregion

        #region Constante

        /// <summary>
        /// Dates are written as eight digits, year then month then day, with no separators, and are
        /// compared as quoted literals against DocDate.
        /// </summary>
        private const string DATE_FORMAT = "yyyyMMdd";
        #endregion

        #region Construtor

        public FciQueryService(int entidadeId)
        {
            _isHana = Connection.Instance
                .IsHana;

            _entidade = DBTaxOne.GetByKey<Entidade>(entidadeId);
            _taxOneDb = Connection.Instance.ConnectionParameter.IsHostedEnvironment
                ? _entidade.CompanyDb
                : "SBO_TaxOne";
        }

        #endregion

        #region Metodos Publicos

        public decimal GetAvgPrice(string pCompanyDb, string pItemCode)
        {
            // Reads LstEvlPric for the item from the given company database; IsNull turns a null
            // price into 0.
            string wSql = "select IsNull([LstEvlPric],0) from [" + pCompanyDb + "]..[OITM]" +
                " where [ItemCode] = '" + EscaparAspas(pItemCode) + "'";

            wSql = ConvertExtension.ConvertSql(wSql);

            return Obberel.DI.Connection.Instance.SqlExecuteScalar<decimal>(wSql, null);
        }

        public decimal GetAvgPriceFromDocument(string pCompanyDb, int pDocEntry, string pItemCode)
        {
            // Takes StockPrice from a line of the given invoice that carries the item; if the item
            // is on several lines, top 1 returns just one of them.
            string wSql = string.Format(
                "select top 1" +
                " IsNull([StockPrice],0)" +
                " from [{0}]..[INV1]" +
                " where [DocEntry] = {1}" +
                " and [ItemCode] = '{2}'",
                pCompanyDb,
                pDocEntry,
                EscaparAspas(pItemCode));

            wSql = ConvertExtension.ConvertSql(wSql);

            return Obberel.DI.Connection.Instance.SqlExecuteScalar<decimal>(wSql, null);
        }

        public string ObtemDepositoLinhaEstruturaCalroTro(string pCompanyDb, string codRoteiro, string pItemCode)
        {
            // MAX turns several matching routing lines into a single warehouse code; with no
            // match, SQL MAX returns NULL.
            var wSql = @"SELECT MAX([U_UPWhsCod]) FROM [" + pCompanyDb + "]..[@UPR_RTE1]" +
                            @" Where [Code] = '" + EscaparAspas(codRoteiro) + "'" +
                            @" AND [U_UPItmCod] = '" + EscaparAspas(pItemCode) + "'";

            wSql = ConvertExtension.ConvertSql(wSql);

            return Obberel.DI.Connection.Instance.SqlExecuteScalar<string>(wSql, null);
        }

        /// <summary>
        /// Returns, without running it, a query for one item's sales (oInvoices, INV tables) or,
        /// for any other tipoDoc, returns (RIN tables) within the sales date window of
        /// parametro.ArquivoFciItem. It yields one row per document line.
        /// </summary>
        public string GetQueryHistoricoDoMovimentoDeVendaOuDevolucaoFciItem(ParametrosFCIService parametro, eDocumentObjectType tipoDoc, int prefixoCfop = 0)
        {
            var tabela = tipoDoc == eDocumentObjectType.oInvoices ? "INV" : "RIN";
            // Each configured CFOP is wrapped in quotes and joined, so 5101 and 6101 become
            // '5101', '6101' for the IN filter further down.
            var cfops = tipoDoc == eDocumentObjectType.oInvoices ? parametro.ConfiguracaoFCI.ConfiguracaoFCICfopVendaLista.Select(v => "'" + v.CFOP + "'")
                                                       : parametro.ConfiguracaoFCI.ConfiguracaoFCICfopDevolucaoSaidaLista.Select(v => "'" + v.CFOP + "'");
            var cfop = string.Join(", ", cfops);

            var wSql = string.Empty;

            // The dateformat prefix is only for SQL Server; it makes the yyyyMMdd literals below
            // be read as year, month, day.
            if (!_isHana)
            {
                wSql = "set dateformat ymd ";
            }

            // StockPrice is the line's stock price minus the highest non-excluded component price
            // in the item's structure, e.g. 100 - 30 = 70, or 100 when there is no structure row.
            // ValorIcms sums the line's taxes whose category is mapped to ICMS for this entity.
            // Despesa sums the document-level expenses (table 3) whose code is configured as
            // Nacional for CFOPs starting 1, 2, 5 or 6, or Estrangeiro for 3 or 7. It is not tied
            // to LineNum, so every line of a document shows that document's total.
            wSql += $@"
             SELECT 
                     T0.[DocEntry], T0.[Serial], T0.[DocDate],
		                T1.[ItemCode], T1.[CFOPCode],
		                SUM(T1.[InvQty]) [Quantity],
                     T1.[WhsCode] [WhsCode],
                     SUM(T1.[LineTotal]) [LineTotal],
                     MAX(T1.[StockPrice]) -
                     ISNULL((SELECT MAX([Price])
                             FROM [{_entidade.CompanyDb}]..ITT1
                             WHERE [Father] = '{EscaparAspas(parametro.ArquivoFciItem.CodigoMercadoria)}'
                             AND [Type] <> {_tipoProdutoItem}
                     ), 0) [StockPrice]
                    ,ISNULL((SELECT 
                         SUM(T_4.[TaxSum]) 
                         FROM [{_entidade.CompanyDb}]..{tabela}4 T_4 INNER JOIN 
                              [{_entidade.CompanyDb}]..OSTT T_3 ON T_4.[staType] = T_3.[AbsId] LEFT JOIN
                              [{_taxOneDb}]..[EntidadeCategoriaImposto] T_5 ON T_5.[CategoriaImpostoId] = T_3.[NfTaxId]
                         WHERE T_4.[DocEntry] = T0.[DocEntry] 
                           AND T_4.[LineNum] = T1.[LineNum]
                           AND T_5.[EntidadeId] = {_entidade.ID} 
                           AND T_5.[TipoImpostoId] = {(int)EntidadeCategoriaImpostoTipoImposto.ICMS}
                     ),0) [ValorIcms]
                     ,ISNULL((SELECT 
                         SUM(T_3.[LineTotal])
                       FROM [{_entidade.CompanyDb}]..{tabela}3 T_3
                       WHERE T_3.[DocEntry] = T0.[DocEntry] 
                         AND ((SUBSTRING(ISNULL(T1.[CFOPCode],''),1,1) IN ('1','2','5','6') AND T_3.[ExpnsCode] IN 
								(SELECT T_7.[Despesa] 
                              FROM [{_taxOneDb}]..[ConfiguracaoFCIDespesa] T_7 INNER JOIN 
                                   [{_taxOneDb}]..[ConfiguracaoFCI] T_8 ON T_7.[ConfiguracaoFCIId] = T_8.[Id]
                              WHERE T_8.[EntidadeId] = {parametro.ConfiguracaoFCI.EntidadeId} AND [Nacional] = 1 ))
							OR (SUBSTRING(ISNULL(T1.[CFOPCode],''),1,1) IN ('3','7') AND T_3.[ExpnsCode] IN 
								(SELECT T_7.[Despesa] 
                              FROM [{_taxOneDb}]..[ConfiguracaoFCIDespesa] T_7 INNER JOIN 
                                   [{_taxOneDb}]..[ConfiguracaoFCI] T_8 ON T_7.[ConfiguracaoFCIId] = T_8.[Id]
                              WHERE T_8.[EntidadeId] = {parametro.ConfiguracaoFCI.EntidadeId} AND [Estrangeiro] = 1 )))
                     ),0) [Despesa]
             FROM [{_entidade.CompanyDb}]..O{tabela} T0 INNER JOIN 
                  [{_entidade.CompanyDb}]..{tabela}1 T1 ON T0.[DocEntry] = T1.[DocEntry]
             WHERE T1.[ItemCode] = '{EscaparAspas(parametro.ArquivoFciItem.CodigoMercadoria)}'
               AND T0.[DocDate] >= '{parametro.ArquivoFciItem.DataInicialConsultadaDeVenda.ToString(DATE_FORMAT)}'
               AND T0.[DocDate] <= '{parametro.ArquivoFciItem.DataFinalConsultadaDeVenda.ToString(DATE_FORMAT)}' ";

            // An empty CFOP list adds no CFOP filter, so every CFOP passes.
            if (!string.IsNullOrWhiteSpace(cfop))
            {
                wSql += $@" AND T1.[CFOPCode] in ({cfop})";
            }

            // A prefix such as 5 keeps only CFOPs whose first character is "5"; 0 or less leaves
            // the filter off.
            if (prefixoCfop > 0)
            {
                wSql += $@" and SUBSTRING(ISNULL(T1.[CFOPCode],''),1,1) = '{prefixoCfop}'";
            }

            // A business-place filter is added only when the entity has one above zero.
            if (_entidade.BusinessPlaceId > 0)
                wSql += $@"  AND T0.[BPLId] = {_entidade.BusinessPlaceId}";

            // Cancelled documents are excluded, and only document models mapped to fiscal model
            // '55' are kept. LineNum in the GROUP BY keeps each line as its own row.
            wSql += $@" AND T0.[CANCELED] = 'N'
               AND T0.[Model] in (SELECT [Referencia] FROM [{_taxOneDb}]..[ModeloFiscalReferencia] where [ModeloFiscal] = '55')
             GROUP BY T0.[DocEntry], T0.[Serial], T0.[DocDate], T1.[LineNum], T1.[ItemCode], T1.[CFOPCode], T1.[WhsCode] ";

            // Converted only after every optional filter has been appended, so the whole statement
            // goes through ConvertSql at once.
            wSql = ConvertExtension.ConvertSql(wSql);

            return wSql;
        }

        /// <summary>
        /// Same shape as the sales query, for purchases (oPurchaseInvoices, PCH) or, for any other
        /// tipoDoc, purchase returns (RPC), within the purchase date window.
        /// </summary>
        public string GetQueryHistoricoDoMovimentoDeEntradaFciItem(ParametrosFCIService parametro, eDocumentObjectType tipoDoc, string itemCode)
        {
            var tabela = tipoDoc == eDocumentObjectType.oPurchaseInvoices ? "PCH" : "RPC";
            var cfops = tipoDoc == eDocumentObjectType.oPurchaseInvoices ? parametro.ConfiguracaoFCI.ConfiguracaoFCICfopEntradaLista.Select(v => "'" + v.CFOP + "'")
                                                       : parametro.ConfiguracaoFCI.ConfiguracaoFCICfopDevolucaoEntradaLista.Select(v => "'" + v.CFOP + "'");
            var cfop = string.Join(", ", cfops);

            var wSql = string.Empty;

            // A non-blank itemCode takes precedence over CodigoMercadoria. The escaped value is
            // used both in the structure subquery and in the main filter.
            var codItem = EscaparAspas(!string.IsNullOrWhiteSpace(itemCode) ? itemCode : parametro.ArquivoFciItem.CodigoMercadoria);


            if (!_isHana)
            {
                wSql = "set dateformat ymd ";
            }

            // Quantity is converted to inventory units, e.g. 3 units of 12 each gives 36. ICMS is
            // forced to 0.0 for CFOPs starting with '3'. Despesa adds line-level expenses from
            // tables 13 and 2 for the same LineNum, Nacional for CFOPs starting 1 or 2 and
            // Estrangeiro for 3; each side is wrapped in ISNULL so a missing side counts as 0
            // rather than making the sum NULL.
            wSql += $@"
             SELECT 
                     T0.[DocEntry], T0.[Serial], T0.[DocDate],
		                T1.[ItemCode], T1.[CFOPCode], 
		                SUM(T1.[Quantity] * T1.[NumPerMsr]) [Quantity],
                     T1.[WhsCode] [WhsCode],
                     SUM(T1.[LineTotal]) [LineTotal],
                     MAX(T1.[StockPrice]) -
                     ISNULL((SELECT MAX([Price])
                             FROM [{_entidade.CompanyDb}]..ITT1
                             WHERE [Father] = '{codItem}'
                             AND [Type] <> {_tipoProdutoItem}
                     ), 0) [StockPrice]
                    ,CASE WHEN SUBSTRING(ISNULL(T1.[CFOPCode],''),1,1) = '3' THEN 0.0 ELSE
                      ISNULL((SELECT 
                         SUM(T_4.[TaxSum]) 
                         FROM [{_entidade.CompanyDb}]..{tabela}4 T_4 INNER JOIN 
                              [{_entidade.CompanyDb}]..OSTT T_3 ON T_4.[staType] = T_3.[AbsId] LEFT JOIN
                              [{_taxOneDb}]..[EntidadeCategoriaImposto] T_5 ON T_5.[CategoriaImpostoId] = T_3.[NfTaxId]
                         WHERE T_4.[DocEntry] = T0.[DocEntry] 
                           AND T_4.[LineNum] = T1.[LineNum]
                           AND T_5.[EntidadeId] = {_entidade.ID} 
                           AND T_5.[TipoImpostoId] = {(int) EntidadeCategoriaImpostoTipoImposto.ICMS}
                     ),0) END [ValorIcms]
                    ,ISNULL(
							ISNULL((SELECT 
								SUM(T_3.[LineTotal])
                       FROM [{_entidade.CompanyDb}]..{tabela}13 T_3
                       WHERE T_3.[DocEntry] = T0.[DocEntry] 
                         AND T_3.[LineNum] = T1.[LineNum] 
                         AND ((SUBSTRING(ISNULL(T1.[CFOPCode],''),1,1) IN ('1','2') AND T_3.[ExpnsCode] IN 
								(SELECT T_7.[Despesa] 
                              FROM [{_taxOneDb}]..[ConfiguracaoFCIDespesa] T_7 INNER JOIN 
                                   [{_taxOneDb}]..[ConfiguracaoFCI] T_8 ON T_7.[ConfiguracaoFCIId] = T_8.[Id]
                              WHERE T_8.[EntidadeId] = {parametro.ConfiguracaoFCI.EntidadeId} AND [Nacional] = 1 ))
							OR (SUBSTRING(ISNULL(T1.[CFOPCode],''),1,1) IN ('3') AND T_3.[ExpnsCode] IN 
								(SELECT T_7.[Despesa] 
                              FROM [{_taxOneDb}]..[ConfiguracaoFCIDespesa] T_7 INNER JOIN 
                                   [{_taxOneDb}]..[ConfiguracaoFCI] T_8 ON T_7.[ConfiguracaoFCIId] = T_8.[Id]
                              WHERE T_8.[EntidadeId] = {parametro.ConfiguracaoFCI.EntidadeId} AND [Estrangeiro] = 1 )))
                         ),0)
							
							+
							
							ISNULL((SELECT 
								SUM(T_3.[LineTotal])
                       FROM [{_entidade.CompanyDb}]..{tabela}2 T_3
                       WHERE T_3.[DocEntry] = T0.[DocEntry] 
                         AND T_3.[LineNum] = T1.[LineNum] 
                         AND ((SUBSTRING(ISNULL(T1.[CFOPCode],''),1,1) IN ('1','2') AND T_3.[ExpnsCode] IN 
								(SELECT T_7.[Despesa] 
                              FROM [{_taxOneDb}]..[ConfiguracaoFCIDespesa] T_7 INNER JOIN 
                                   [{_taxOneDb}]..[ConfiguracaoFCI] T_8 ON T_7.[ConfiguracaoFCIId] = T_8.[Id]
                              WHERE T_8.[EntidadeId] = {parametro.ConfiguracaoFCI.EntidadeId} AND [Nacional] = 1 ))
							OR (SUBSTRING(ISNULL(T1.[CFOPCode],''),1,1) IN ('3') AND T_3.[ExpnsCode] IN 
								(SELECT T_7.[Despesa] 
                              FROM [{_taxOneDb}]..[ConfiguracaoFCIDespesa] T_7 INNER JOIN 
                                   [{_taxOneDb}]..[ConfiguracaoFCI] T_8 ON T_7.[ConfiguracaoFCIId] = T_8.[Id]
                              WHERE T_8.[EntidadeId] = {parametro.ConfiguracaoFCI.EntidadeId} AND [Estrangeiro] = 1 )))
                         ),0)
						,0) [Despesa] ";

            // Either branch adds the same two column names, so callers always see QuantidadeFCI
            // and ValorAduaneiroFCI; when the setting is off, they are constant zeros.
            if (parametro.ConfiguracaoFCI.ConsiderarQuantidadeDIValorAduaneiro)
            {
                wSql += $@" , SUM(ISNULL([U_TX_QtdeFCI],0)) [QuantidadeFCI] ";
                wSql += $@" , SUM(ISNULL([U_TX_VlrAduaneiroFCI],0)) [ValorAduaneiroFCI] ";
            }
            else
            {
                wSql += $@" , 0 [QuantidadeFCI] ";
                wSql += $@" , 0.00 [ValorAduaneiroFCI] ";
            }

            // FROM and WHERE are appended only after the optional columns, because those columns
            // must come before FROM.
            wSql += $@"
             FROM [{_entidade.CompanyDb}]..O{tabela} T0 INNER JOIN 
                  [{_entidade.CompanyDb}].." + tabela + $@"1 T1 ON T0.[DocEntry] = T1.[DocEntry]
             WHERE T1.[ItemCode] = '" + codItem + $@"'
               AND T0.[DocDate] >= '" + parametro.ArquivoFciItem.DataInicialConsultadaDeCompra.ToString(DATE_FORMAT) + $@"'
               AND T0.[DocDate] <= '" + parametro.ArquivoFciItem.DataFinalConsultadaDeCompra.ToString(DATE_FORMAT) + $@"' ";

            if (!string.IsNullOrWhiteSpace(cfop))
            {
                wSql += $@" AND T1.[CFOPCode] in ({cfop})";
            }

            if (_entidade.BusinessPlaceId > 0)
                wSql += $@"  AND T0.[BPLId] = {_entidade.BusinessPlaceId}";

            wSql += $@" AND T0.[CANCELED] = 'N'
               AND T0.[Model] in (SELECT [Referencia] FROM [{_taxOneDb}]..[ModeloFiscalReferencia] where [ModeloFiscal] = '55')
             GROUP BY T0.[DocEntry], T0.[Serial], T0.[DocDate], T1.[LineNum], T1.[ItemCode], T1.[CFOPCode], T1.[WhsCode] ";

            wSql = ConvertExtension.ConvertSql(wSql);

            // Runs after ConvertSql and only on HANA, turning every "||" in the converted text
            // into "+".
            if (_isHana)
            {
                wSql = wSql.Replace("||", "+");
            }

            return wSql;
        }

        /// <summary>
        /// Returns a query for the latest DocDate of the item, using INV with the sales CFOPs for
        /// Saida and PCH with the entry CFOPs for Entrada; MAX yields NULL when nothing matches.
        /// </summary>
        public string GetQueryUltimaDataDeVendaOuEntradaFciItem(ParametrosFCIService parametro,
            string codigoItem,
            int prefixoCfop,
            Sped.IndicadorOperacaoEnum operacao,
            DateTime dataFinalDeVendaConsultada)
        {
            var tabela = operacao == Sped.IndicadorOperacaoEnum.Saida ? "INV" : "PCH";
            var cfop = string.Empty;
            var cfops = operacao == Sped.IndicadorOperacaoEnum.Entrada ? parametro.ConfiguracaoFCI.ConfiguracaoFCICfopEntradaLista.Select(v => "'" + v.CFOP + "'")
                                                       : parametro.ConfiguracaoFCI.ConfiguracaoFCICfopVendaLista.Select(v => "'" + v.CFOP + "'");
            cfop = string.Join(", ", cfops);

            var wSql = string.Empty;

            if (!_isHana)
            {
                wSql = "set dateformat ymd ";
            }

            wSql += $@"
                    SELECT MAX(T0.[DocDate])
                    FROM [{_entidade.CompanyDb}]..O{tabela} T0 INNER JOIN 
                         [{_entidade.CompanyDb}]..{tabela}1 T1 ON T0.[DocEntry] = T1.[DocEntry]
                    WHERE T1.[ItemCode] = '{EscaparAspas(codigoItem)}' ";

            // The CFOP prefix only narrows sales; for purchases it is ignored.
            if (operacao == Sped.IndicadorOperacaoEnum.Saida && prefixoCfop > 0)
            {
                wSql += $@"AND SUBSTRING(ISNULL(T1.[CFOPCode],''),1,1) = '{prefixoCfop}'";
            }

            if (_entidade.BusinessPlaceId > 0)
                wSql += $@"  AND T0.[BPLId] = {_entidade.BusinessPlaceId}";

            wSql += $@" AND T0.[CANCELED] = 'N'
                      AND T0.[Model] in (SELECT [Referencia] FROM [{_taxOneDb}]..[ModeloFiscalReferencia] where [ModeloFiscal] = '55') ";

            // Purchases are capped at the end of the consulted sales period, so the result is the
            // last purchase on or before that date; sales have no date bound.
            if (operacao == Sped.IndicadorOperacaoEnum.Entrada)
            {
                wSql += $@" AND T0.[DocDate] <= '{dataFinalDeVendaConsultada.ToString(DATE_FORMAT)}' ";
            }

            if (!string.IsNullOrWhiteSpace(cfop))
            {
                wSql += $@" AND T1.[CFOPCode] in ({cfop})";
            }

            wSql = ConvertExtension.ConvertSql(wSql);

            return wSql;
        }

        /// <summary>
        /// Creates two views over the company's product-structure tables and runs each statement at
        /// once. Create View has no existence check here, so the views must not already exist.
        /// </summary>
        public void CriarViewsEstruturaProdutosCustomizada()
        {
            var wSql = $@"Create View ""TX_VW_OITT"" as
	
	                -- Independente do Select, deve retornar essas colunas com os mesmos nomes
	
	                Select ""Code"", ""TreeType"", ""Qauntity"" 
	                from [{_entidade.CompanyDb}]..OITT
                ";

            Connection.Instance.SqlServerQuery(wSql);

            wSql = $@"Create View ""TX_VW_ITT1"" as
	
	                -- Independente do Select, deve retornar essas colunas com os mesmos nomes
	
	                Select ""Father"", ""ChildNum"", ""Code"", ""Quantity"", ""Warehouse""
	                from [{_entidade.CompanyDb}]..ITT1
                ";

            Connection.Instance.SqlServerQuery(wSql);
        }

        #endregion

        #region Metodos Privados

        /// <summary>
        /// Doubles each single quote so a value stays inside its SQL literal, e.g. A'B becomes
        /// A''B; null is returned as null.
        /// </summary>
        private static string EscaparAspas(string valor)
        {
            return valor?.Replace("'", "''");
        }

        #endregion
    }
}
