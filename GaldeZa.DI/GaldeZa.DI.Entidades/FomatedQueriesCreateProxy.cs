/*
 * Registers predefined SQL lookups as SAP Business One user queries and binds each one to a user
 * field on a set of forms as a formatted search. Each public AddQuery method builds a SELECT with
 * the dialect generator and hands it to AddIfNotExistsOrUpdateQuery or AddIfNotExists. Those
 * methods check OUQR by query name, create the query under a "TaxOne" category when it is missing,
 * and write one CSHS entry per form id pointing at it. A query still stored under its older " - "
 * name is renamed to the " / " name and its text replaced instead. The company handle is a static
 * field set by the constructor, so an instance must be built before any method runs.
 */
using Obberel.DI;
using Obberel.DI.SqlDialects;
using SAPbobsCOM;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using GaldeZa.DI.Cest;
using TaxOne.Tipos;

namespace GaldeZa.DI.Entidades
{
    /// <summary>
    /// Each AddQuery method is keyed by query name, so running it again leaves an already
    /// registered query alone.
    /// </summary>
    public class FomatedQueriesCreateProxy
    {
        /// <summary>
        /// Static, so every instance shares the company passed to the most recent constructor call;
        /// the static ObterPontosConformeDialeto reads it too.
        /// </summary>
        private static Company _company;
        /// <summary>
        /// Form id that AddQueryform handles differently: the field name goes into ColumnID and
        /// ItemID is fixed to "3". It is also the only form bound by AddQueryCodigoCest.
        /// </summary>
        private const string _ncmFormId = "82001";
        /// <summary>
        /// Only form bound by AddQueryCodigoCestItem.
        /// </summary>
        private const string _itemMasterDataFormId = "150";
        /// <summary>
        /// Only form bound by the two DesIF queries.
        /// </summary>
        private const string _accountMasterDataFormId = "804";
        /// <summary>
        /// Forms that receive the IBGE, NFSe, IBS/CBS, participation index, DCTF and consumption
        /// class lookups; AddQueryform writes one CSHS entry per id.
        /// </summary>
        private List<string> _documentFormIds =
            new List<string>()
             {
                "149",
                "139",
                "140",
                "180",
                "65300",
                "133",
                "179",
                "60091",
                "1470000200",
                "540000988",
                "142",
                "143",
                "182",
                "65301",
                "141",
                "181",
                "60092",
                "392"
             };

        /// <summary>
        /// Overwrites the static _company, so the latest construction applies to all instances.
        /// </summary>
        public FomatedQueriesCreateProxy(Company company)
        {
            _company = company;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a '...' SQL literal, e.g. d'agua becomes
        /// d''agua; null stays null and concatenates as an empty string.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Returns the key of the named query and creates the query first when the lookup yields 0.
        /// Its only caller has just found the name absent, so in practice it always adds.
        /// </summary>
        private int GetIdOrAddIfNotExists(string queryName, string queryCommand)
        {
            int existingQueryId = GetQuery(queryName).To<int>();
            if (existingQueryId != 0)
            {
                return existingQueryId;
            }
            else
            {
                int newQueryId = AddUserQuery(queryName, queryCommand);
                return newQueryId;
            }
        }

        /// <summary>
        /// Reads IntrnalKey from OUQR by exact QName; a result of 0 is treated throughout as "no
        /// such query". AddUserQuery relies on QName matching the QueryDescription it sets.
        /// </summary>
        private int GetQuery(string queryName)
        {
            var gen = SqlDialectFactory.Generator;
            var tableName = gen.MakeFullTableName(_company.CompanyDB, "OUQR");
            string sql = "Select " + gen.SetQuote("IntrnalKey") + " " +
                       "From  " + tableName +
                       "Where " + gen.SetQuote("QName") + " = '" + EscapeSqlLiteral(queryName) + "' ";
            var id = Connection.Instance.SqlExecuteScalar<int>(sql, null);
            return id;
        }

        /// <summary>
        /// Decides whether a query is created, skipped or renamed.
        /// </summary>
        public bool ExistQueryField(string queryName)
        {
            return GetQuery(queryName) != 0;
        }

        /// <summary>
        /// Creates the query in the TaxOne category through the DI API. It returns the key by
        /// reading OUQR again by name, not from the new object key. Throws with the API's last
        /// error text when Add returns non-zero.
        /// </summary>
        private int AddUserQuery(string queryName, string queryCommand)
        {
            var userQuery = _company.GetBusinessObject(BoObjectTypes.oUserQueries) as UserQueries;
            if (userQuery is null)
            {
                throw new ArgumentException("userQuery");
            }

            userQuery.QueryDescription = queryName;
            // Resolving the category here creates it on first use, so it exists before the query
            // is added.
            userQuery.QueryCategory = GetOrAddQueryCategory();
            userQuery.Query = queryCommand;

            var returnValue = userQuery.Add();
            if (returnValue != 0)
            {
                throw new Exception($"Erro ao adicionar UserQuery [{queryName}]. Erro: [{_company.GetLastErrorDescription()}]");
            }

            return GetQuery(queryName);
        }

        /// <summary>
        /// Returns the id of the "TaxOne" query category and adds the category when OQCN has none.
        /// After an add, the id comes from GetNewObjectKey, which gives the key of the object just
        /// added, converted from string to int.
        /// </summary>
        private int GetOrAddQueryCategory()
        {
            int categoryId = GetCategory("TaxOne");

            if (categoryId != 0)
            {
                return categoryId;
            }

            if (_company.GetBusinessObject(BoObjectTypes.oQueryCategories) is QueryCategories QueryCategories)
            {
                QueryCategories.Name = "TaxOne";
                int retCode = QueryCategories.Add();

                if (retCode != 0)
                {
                    throw new Exception("GetOrAddQueryCategory");
                }
            }

            return _company.GetNewObjectKey().To<int>();
        }

        /// <summary>
        /// Same scalar lookup as GetQuery, against OQCN by CatName.
        /// </summary>
        private int GetCategory(string catName)
        {
            var gen = SqlDialectFactory.Generator;
            var tableName = gen.MakeFullTableName(_company.CompanyDB, "OQCN");
            string sql = "Select " + gen.SetQuote("CategoryId") + " " +
                       "From  " + tableName +
                       "Where " + gen.SetQuote("CatName") + " = '" + EscapeSqlLiteral(catName) + "' ";
            var id = Connection.Instance.SqlExecuteScalar<int>(sql, null);
            return id;
        }

        /// <summary>
        /// Binds the query to the field on each listed form. It updates the existing CSHS entry or
        /// adds a new one. The existing entry is matched by FormID, ItemID equal to formItemId and
        /// ColID "-1". With no match the id is 0, GetByKey returns false and Add is used. An error
        /// throws on the first failing form, and forms processed earlier stay saved.
        /// </summary>
        public void AddQueryform(int queryid, Company company, string formItemId, List<string> formIds)
        {
            foreach (var formId in formIds)
            {
                var gen = SqlDialectFactory.Generator;
                var tableName = gen.MakeFullTableName(_company.CompanyDB, "CSHS");
                string sql = "Select " + gen.SetQuote("IndexID") + " " +
                           "From  " + tableName +
                           "Where " + gen.SetQuote("FormID") + " = '" + EscapeSqlLiteral(formId) + "' " +
                           "      And " + gen.SetQuote("ItemID") + " = '" + EscapeSqlLiteral(formItemId) + "' " +
                           "      And " + gen.SetQuote("ColID") + " = '-1' ";
                var id = Connection.Instance.SqlExecuteScalar<int>(sql, null);

                var FormattedSearches = (FormattedSearches)(_company.GetBusinessObject(BoObjectTypes.oFormattedSearches));
                var ret = FormattedSearches.GetByKey(id);

                FormattedSearches.FormID = formId.ToString(CultureInfo.InvariantCulture);
                // On the NCM form the field is a grid column, so formItemId becomes ColumnID under
                // item "3"; on every other form the field is the item itself.
                if (formId == _ncmFormId)
                { 
                    //Campo NCM do Item
                    FormattedSearches.ColumnID = formItemId;
                    FormattedSearches.ItemID = "3";
                }
                else
                {
                    FormattedSearches.ItemID = formItemId;
                }
                // bofsaQuery makes the field run the user query whose key is QueryID.
                FormattedSearches.Action = BoFormattedSearchActionEnum.bofsaQuery;
                FormattedSearches.QueryID = queryid;
                // Update and Add both return 0 on success, so one check covers both branches.
                var successfully = ret ? FormattedSearches.Update() : FormattedSearches.Add();
                if (successfully != 0)
                {
                    throw new Exception("Erro ao tentar adicionar a consulta formatada ao formulário.");
                }
            }
        }

        /// <summary>
        /// Creates the query and binds it to the forms only when no query with this name exists. An
        /// existing query, including its form bindings, is left as it is.
        /// </summary>
        private void AddIfNotExists(string queryName, string queryCommand, string fieldName, List<string> formIdList)
        {
            if (ExistQueryField(queryName))
            {
                return;
            }

            int queryId = GetIdOrAddIfNotExists(queryName, queryCommand);

            AddQueryform(queryId, _company, fieldName, formIdList);
        }

        /// <summary>
        /// IBGE code, state and name from OCNT, bound to U_TX_OrigemIbge on every form in
        /// _documentFormIds.
        /// </summary>
        public void AddQueryBuscaIbge()
        {
            var gen = SqlDialectFactory.Generator;
            var tableName = gen.MakeFullTableName(_company.CompanyDB, "OCNT");
            var query = "Select " + gen.SetQuote("IbgeCode") + ", " +
                        gen.SetQuote("State") + ", " +
                        gen.SetQuote("Name") + " From " + tableName;

            AddIfNotExistsOrUpdateQuery(
                queryName: "TaxOne - Busca Ibge",
                queryNameCurrent: "TaxOne / Busca Ibge",
                query: query,
                fieldName: "U_TX_OrigemIbge",
                formList: _documentFormIds);
        }

        /// <summary>
        /// Same OCNT query as AddQueryBuscaIbge, registered under its own name for
        /// U_TX_MunIncidNfse.
        /// </summary>
        public void AddQueryMunicipioIncidenciaNfse()
        {
            var gen = SqlDialectFactory.Generator;
            var tableName = gen.MakeFullTableName(_company.CompanyDB, "OCNT");
            var query = "Select " + gen.SetQuote("IbgeCode") + ", " +
                        gen.SetQuote("State") + ", " +
                        gen.SetQuote("Name") + " From " + tableName;

            AddIfNotExistsOrUpdateQuery(
                queryName: "TaxOne - Município de Incidência NFSe",
                queryNameCurrent: "TaxOne / Município Incidência NFSe",
                query: query,
                fieldName: "U_TX_MunIncidNfse",
                formList: _documentFormIds);
        }

        /// <summary>
        /// Same OCNT query again, registered for U_TX_MunIncidIbsCbsMunicipal.
        /// </summary>
        public void AddQueryMunicipioIncidenciaIbsCbsMunicipal()
        {
            var gen = SqlDialectFactory.Generator;
            var tableName = gen.MakeFullTableName(_company.CompanyDB, "OCNT");
            var query = "Select " + gen.SetQuote("IbgeCode") + ", " +
                        gen.SetQuote("State") + ", " +
                        gen.SetQuote("Name") + " From " + tableName;

            AddIfNotExistsOrUpdateQuery(
                queryName: "TaxOne - Mun. Incid. IBSCBS (Municipal)",
                queryNameCurrent: "TaxOne / Mun. Incid. IBSCBS (Municipal)",
                query: query,
                fieldName: "U_TX_MunIncidIbsCbsMunicipal",
                formList: _documentFormIds);
        }

        /// <summary>
        /// Reads from the TaxOne database rather than the company database; the schema name comes
        /// from DBTaxOne.DataBaseName.
        /// </summary>
        public void AddQueryIndiceParticipacao()
        {
            var gen = SqlDialectFactory.Generator;
            var tableName = gen.MakeFullTableName(new DBTaxOne().DataBaseName, "IndiceParticipacaoFiscal");
            var query = "Select " + gen.SetQuote("Codigo") + ", " +
                        gen.SetQuote("Descricao") + ", " +
                        gen.SetQuote("Estado") + " From " + tableName;

            AddIfNotExistsOrUpdateQuery(
                queryName: "TaxOne - Indice de Paticipacao",
                queryNameCurrent: "TaxOne / Indice de Paticipacao",
                query: query,
                fieldName: "U_TX_Participacao",
                formList: _documentFormIds);
        }

        /// <summary>
        /// Binds only to the NCM form, where AddQueryform stores the CEST field as a column.
        /// </summary>
        public void AddQueryCodigoCest()
        {
            var gen = SqlDialectFactory.Generator;
            var tableName = gen.MakeFullTableName(new DBTaxOne().DataBaseName, "CodigoCest");
            var query = "Select " + gen.SetQuote("Cest") + ", " +
                        gen.SetQuote("Ncm") + ", " +
                        gen.SetQuote("Descricao") + " From " + tableName;
            var formList = new List<string>() { _ncmFormId };
            AddIfNotExistsOrUpdateQuery(
                queryName: "TaxOne - Código Cest",
                queryNameCurrent: "TaxOne / Código Cest",
                query: query,
                fieldName: CodigoCestService.CodigoCestFieldName,
                formList: formList);
        }

        /// <summary>
        /// Same query as AddQueryCodigoCest under a separate name, bound as a plain item on the
        /// item master form. Each registration is checked by its own name, so the two are
        /// independent.
        /// </summary>
        public void AddQueryCodigoCestItem()
        {
            var gen = SqlDialectFactory.Generator;
            var tableName = gen.MakeFullTableName(new DBTaxOne().DataBaseName, "CodigoCest");
            var query = "Select " + gen.SetQuote("Cest") + ", " +
                        gen.SetQuote("Ncm") + ", " +
                        gen.SetQuote("Descricao") + " From " + tableName;
            var formList = new List<string>() { _itemMasterDataFormId };
            AddIfNotExistsOrUpdateQuery(
                queryName: "TaxOne - Código Cest Item",
                queryNameCurrent: "TaxOne / Código Cest Item",
                query: query,
                fieldName: CodigoCestService.CodigoCestFieldName,
                formList: formList);
        }

        /// <summary>
        /// Creates a query or moves it to its current name. Take queryName "TaxOne - X" and
        /// queryNameCurrent "TaxOne / X". If "/" exists, nothing happens. If neither name exists,
        /// the query is created as "/" and bound to formList. If only "-" exists, that query keeps
        /// its key and category, takes the "/" name and the new text, and its form bindings are not
        /// touched.
        /// </summary>
        private void AddIfNotExistsOrUpdateQuery(
            string queryName,
            string queryNameCurrent,
            string query,
            string fieldName,
            List<string> formList
            )
        {
            if (ExistQueryField(queryNameCurrent))
            {
                return;
            }

            if (!ExistQueryField(queryName))
            {
                AddIfNotExists(queryNameCurrent, query, fieldName, formList);
                return;
            }
            // GetByKey on user queries takes both the internal key and the category, so both are
            // read.
            var (existingQueryId, queryCategory) = GetQueryAndCategory(queryName);
            var userQuery = _company.GetBusinessObject(BoObjectTypes.oUserQueries) as UserQueries;
            if (userQuery is null)
            {
                throw new ArgumentException("userQuery");
            }

            // If GetByKey finds nothing, the method ends without creating or updating anything.
            if (userQuery.GetByKey(existingQueryId, queryCategory))
            {
                userQuery.QueryDescription = queryNameCurrent;
                userQuery.Query = query;

                var returnValue = userQuery.Update();
                if (returnValue != 0)
                {
                    throw new Exception($"Erro ao atualizar UserQuery [{queryName}]. Erro: [{_company.GetLastErrorDescription()}]");
                }
            }
        }

        /// <summary>
        /// Returns (0, 0) when the name is not found; otherwise returns IntrnalKey and QCategory
        /// from the first row.
        /// </summary>
        private (int existingQueryId, int queryCategory) GetQueryAndCategory(string queryName)
        {
            var gen = SqlDialectFactory.Generator;
            var tableName = gen.MakeFullTableName(_company.CompanyDB, "OUQR");
            string sql = "Select " + gen.SetQuote("IntrnalKey") + ", " + gen.SetQuote("QCategory") + " " +
                "From  " + tableName +
                "Where " + gen.SetQuote("QName") + " = '" + EscapeSqlLiteral(queryName) + "' ";
            var table = Connection.Instance.SqlServerQuery(sql, null);
            int existingQueryId = 0;
            int queryCategory = 0;
            if(table.Rows.Count > 0)
            {
                DataRow tableData = table.Rows[0];
                existingQueryId = tableData["IntrnalKey"].To<int>();
                queryCategory = tableData["QCategory"].To<int>();
            }

            return (existingQueryId, queryCategory);
        }

        /// <summary>
        /// Four-column DCTF lookup from the TaxOne database, bound to U_TX_DctfReceita on the
        /// document forms.
        /// </summary>
        public void AddQueryCodigoReceitaDctf()
        {
            var gen = SqlDialectFactory.Generator;
            var tableName = gen.MakeFullTableName(new DBTaxOne().DataBaseName, "TabelaCodigosDctf");
            var query = "Select " + gen.SetQuote("Codigo") + ", " +
                        gen.SetQuote("Periodicidade") + " ," +
                        gen.SetQuote("Periodo") + " ," +
                        gen.SetQuote("Denominacao") + " From " + tableName;

            AddIfNotExistsOrUpdateQuery(
                queryName: "TaxOne - Código da Receita",
                queryNameCurrent: "TaxOne / Código da Receita",
                query: query,
                fieldName: "U_TX_DctfReceita",
                formList: _documentFormIds);
        }

        /// <summary>
        /// Builds the table reference by hand with ObterPontosConformeDialeto and filters rows by
        /// the document model. The CASE maps ModeloDaNota to a number that is compared with
        /// $[OINV.MODEL], a placeholder filled when the search runs. For example, a row with
        /// ModeloDaNota "21" appears only when that value is 18, and any model outside the five
        /// listed maps to 0. AddIfNotExists has no rename step, so the text of an existing query is
        /// never replaced.
        /// </summary>
        public void AddQueryCodigoClasseDeConsumo()
        {
            var dot = ObterPontosConformeDialeto();
            var gen = SqlDialectFactory.Generator;
            var query = "Select " + gen.SetQuote("Codigo") + ", " +
                        gen.SetQuote("ModeloDaNota") + ", " +
                        gen.SetQuote("Consumidor") + ", " +
                        gen.SetQuote("Descricao") + " From " + gen.SetQuote(new DBTaxOne().DataBaseName) + dot + gen.SetQuote("TabelaClasseDeConsumo") + " " +
                        "where( case when " + gen.SetQuote("ModeloDaNota") + " = '6' then 6 " +
                        "when " + gen.SetQuote("ModeloDaNota") + " = '21' then 18 " +
                        "when " + gen.SetQuote("ModeloDaNota") + " = '22' then 19 " +
                        "when " + gen.SetQuote("ModeloDaNota") + " = '28' then 51 " +
                        "when " + gen.SetQuote("ModeloDaNota") + " = '29' then 52 else 0 end) = $[OINV.MODEL]";

            AddIfNotExists(
                queryName: "TaxOne - Classe de Consumo",
                queryCommand: query,
                fieldName: "U_TX_ClCons",
                formIdList: _documentFormIds);
        }

        /// <summary>
        /// Separator between database and table: ".." (database..table with the default schema), or
        /// "." on HANA. Reads the static _company, so a constructor must have run first.
        /// </summary>
        private static string ObterPontosConformeDialeto()
        {
            var dot = "..";
            if(_company.DbServerType == BoDataServerTypes.dst_HANADB)
            {
                dot = ".";
            }

            return dot;
        }

        /// <summary>
        /// Lookup bound only to _accountMasterDataFormId, field U_TX_CodigoDesIf.
        /// </summary>
        public void AddQueryCodigoTributacaoDesIF()
        {
            var gen = SqlDialectFactory.Generator;
            var tableName = gen.MakeFullTableName(new DBTaxOne().DataBaseName, "DesIfCodigosdeTributacao");
            var query = "Select " + gen.SetQuote("Codigo") + ", " +
                        gen.SetQuote("Descricao") + ", " +
                        gen.SetQuote("Subitem") + " From " + tableName;
            var formList = new List<string>() { _accountMasterDataFormId };
            AddIfNotExistsOrUpdateQuery(
                queryName: "TaxOne - Código Tributação DesIF",
                queryNameCurrent: "TaxOne / Código Tributação DesIF",
                query: query,
                fieldName: "U_TX_CodigoDesIf",
                formList
                );
        }

        /// <summary>
        /// Same pattern as AddQueryCodigoTributacaoDesIF, for U_TX_OutrosProdServDesIf.
        /// </summary>
        public void AddQueryOutrosProdutoseServicosDesIF()
        {
            var gen = SqlDialectFactory.Generator;
            var tableName = gen.MakeFullTableName(new DBTaxOne().DataBaseName, "DesIfOutrosProdutoseServicos");
            var query = "Select " + gen.SetQuote("Codigo") + ", " +
                        gen.SetQuote("Servico") + ", " +
                        gen.SetQuote("Descricao") + " From " + tableName;
            var formList = new List<string>() { _accountMasterDataFormId };
            AddIfNotExistsOrUpdateQuery(
                queryName: "TaxOne - Código Outros Produtos e Serviços DesIF",
                queryNameCurrent: "TaxOne / Código Outros Produtos e Serviços DesIF",
                query: query,
                fieldName: "U_TX_OutrosProdServDesIf",
                formList
                );
        }
    }
}
