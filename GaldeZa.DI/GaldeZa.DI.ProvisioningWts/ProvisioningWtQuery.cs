/*
 * Finds journal lines tied to OPCH documents that are not cancelled and that have no active
 * ProvisioningWtDocument yet for a given tax type. It also returns consolidated withheld-tax
 * documents from a repository. GetData loads the entity and builds one SQL text in HANA or SQL
 * Server syntax, with the company and application database names escaped into it. It passes the
 * project and optional dates as parameters and maps each row to ResultadoDoProvisionamento.
 * GetColumns describes grid columns for such rows, and ProvisionamenoConsolidado delegates to an
 * IImpostoRetidoRepository created on first use.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Repositories;
using TaxOne.Tipos;
using static GaldeZa.DI.ProvisioningWts.ProvisioningWtQuery;

namespace GaldeZa.DI.ProvisioningWts
{
    public class ProvisioningWtQuery
    {
        /// <summary>
        /// Only ProvisionamenoConsolidado uses this. It creates an ImpostoRetidoRepository the
        /// first time it runs, and later calls on the same instance reuse it.
        /// </summary>
        private IImpostoRetidoRepository _impostoRetido;

        /// <summary>
        /// Returns candidate lines for entityId and tax type wtTypeId. Only the project code and
        /// dates travel as parameters. entityId and wtTypeId are ints formatted into the text, and
        /// the two database names are escaped identifiers. All filtering happens in SQL; the mapper
        /// copies columns without further checks.
        /// </summary>
        public List<ResultadoDoProvisionamento> GetData(int entityId, int wtTypeId, DateTime? dateStart, DateTime? dateEnd)
        {
            // The entity supplies the project code for the project filter and the company database
            // whose journal tables are read.
            var entity = DBTaxOne.GetByKey<Entidade>(entityId, "Entidade");
            // This flag chooses every dialect-specific part below: quoted or bracketed
            // identifiers, :name or @name parameters, and IfNull or IsNull.
            var isHana = Connection.Instance.IsHana;

            // Stays empty when no date is given, so the interpolation into the query adds nothing.
            var sqlWhereDate = string.Empty;
            var parametersWhereDate = new List<TableAdapterField>();

            // prjCode is added even without dates, because both query texts reference it. A null
            // PrjCode becomes an empty string, so lines whose own project is empty or null also
            // pass the line-level project test.
            parametersWhereDate.Add(new TableAdapterField
            {
                Name = "prjCode",
                DbType = System.Data.DbType.String,
                Value = entity.PrjCode ?? string.Empty
            });

            // The date clause and both date parameters are added together when at least one bound
            // is given, so the text never names a parameter that was not supplied. BETWEEN
            // includes both ends.
            if (dateStart.HasValue || dateEnd.HasValue)
            {
                sqlWhereDate = isHana ?
                    " And T1.\"RefDate\" between :refDate1 and :refDate2 " :
                    " And T1.RefDate between @refDate1 and @refDate2 ";

                // A missing start falls back to default(DateTime), which is DateTime.MinValue.
                // Passing only dateEnd therefore means everything up to that end.
                var _param = new TableAdapterField
                {
                    Name = "refDate1",
                    DbType = System.Data.DbType.Date,
                    Value = dateStart.GetValueOrDefault()
                };
                parametersWhereDate.Add(_param);
                // A missing end becomes DateTime.MaxValue.Date, so passing only dateStart keeps
                // every RefDate from that start onward.
                _param = new TableAdapterField
                {
                    Name = "refDate2",
                    DbType = System.Data.DbType.Date,
                    Value = dateEnd ?? DateTime.MaxValue.Date
                };
                parametersWhereDate.Add(_param);
            }

            // Database names cannot be parameters, so they are escaped and formatted in.
            // Placeholder {0} is the company data and {5} holds the application tables such as
            // ProvisioningWt and Entidade.
            var companyDb = EscapeIdentifier(entity.CompanyDb, isHana);
            var dataBaseName = EscapeIdentifier(new DBTaxOne().DataBaseName, isHana);

            // Both branches apply the same filters. They read JDT1 lines of OJDT entries whose
            // BaseRef matches an OPCH DocNum with CANCELED not 'Y' or 'C', and the header project
            // must be empty or the line project must equal prjCode. Lines are excluded if a
            // non-cancelled ProvisioningWtDocument of tax type {2} has this TransId, or is reached
            // through an OJDT of TransType '18' whose BaseRef is its DocEntry. The account must be
            // listed in ProvisioningWtAcctCode for tax type {2} and entity {1}, and BPLId must
            // equal the entity's BusinessPlaceId, with nulls compared as 0.
            var sql = string.Format(isHana ? "Select " +
                                                               "TO_BOOLEAN(0) as \"Sel\", " +
                                                               "T0.\"TransId\", " +
                                                               "(Select Max(\"ShortName\") " +
                                                               "From \"{0}\".\"JDT1\" J " +
                                                               "Where J.\"TransId\" = T0.\"TransId\" " +
                                                               "and J.\"Account\" <> J.\"ShortName\" " +
                                                               ") As \"CardCode\", " +
                                                               "T0.\"Account\", " +
                                                               "T0.\"LineMemo\", " +
                                                               "T1.\"RefDate\", " +
                                                               "T0.\"Credit\", " +
                                                               "T0.\"Debit\", " +
                                                               "T0.\"ProfitCode\" as \"OcrCode\", T0.\"OcrCode2\", T0.\"OcrCode3\", T0.\"OcrCode4\", T0.\"OcrCode5\", T0.\"Line_ID\" as \"TransLineId\", " +
                                                               "(\"Credit\"-\"Debit\") as \"Saldo\" " +
                                                              "From " +
                                                              " \"{0}\".\"JDT1\" as T0 " +
                                                              "Inner Join \"{0}\".\"OJDT\" as T1 On T0.\"TransId\" = T1.\"TransId\" " +
                                                              "Inner Join \"{0}\".\"OPCH\" as T2 On T1.\"BaseRef\" = T2.\"DocNum\" " +
                                                               " and T2.\"CANCELED\" not in ('Y','C') " +
                                                              "Where " +
                                                              " (IfNull(T1.\"Project\",'') = '' Or IfNull(T0.\"Project\",'') = :prjCode) " +
                                                              $"{sqlWhereDate}" +
                                                              "And Not Exists " +
                                                              "(" +
                                                                  "Select 1 From \"{5}\".\"ProvisioningWtDocument\" as T6 " +
                                                                  "Where T6.\"TransId\" = T0.\"TransId\" " +
                                                                  "and IfNull(T6.\"Canceled\",'N')='N' " +
                                                                  "And T6.\"TaxTypeId\" = " +
                                                                  "(" +
                                                                      "Select \"TaxTypeId\" From \"{5}\".\"ProvisioningWt\" T8 " +
                                                                      "Where T8.\"TaxTypeId\" = {2} And T6.\"EntityId\" = T8.\"EntityId\" " +
                                                                  ")" +
                                                              ")" +
                                                              "" +
                                                              "And Not Exists " +
                                                              "(" +
                                                                  "Select 1 " +
                                                                  "From \"{0}\".\"OJDT\" J " +
                                                                  "Inner join \"{5}\".\"ProvisioningWtDocument\" P ON J.\"TransType\"='18' and J.\"BaseRef\" =P.\"DocEntry\" " +
                                                              "Where P.\"TaxTypeId\" = " +
                                                                  "(" +
                                                                      "Select \"TaxTypeId\" From \"{5}\".\"ProvisioningWt\" T8 " +
                                                                      "Where T8.\"TaxTypeId\" = {2} And P.\"EntityId\" = T8.\"EntityId\" " +
                                                                  ") " +
                                                              "and J.\"TransId\" " + " " + " =T0.\"TransId\" " +
                                                              "and IfNull(P.\"Canceled\",'N')='N' " +
                                                              ") " +
                                                              "" +
                                                              "And T0.\"Account\" in " +
                                                              "(" +
                                                                  "Select T7.\"AcctCode\" From \"{5}\".\"ProvisioningWtAcctCode\" T7 " +
                                                                  "Where T7.\"ProvisioningWtId\" In " +
                                                                  "(" +
                                                                      "Select \"Id\" From \"{5}\".\"ProvisioningWt\" T8 " +
                                                                      "Where T8.\"TaxTypeId\" = {2} " +
                                                                      "And T8.\"EntityId\" = {1} " +
                                                                  ")" +
                                                              ")" +
                                                              "" +
                                                              "And IfNull(T0.\"BPLId\",0) In " +
                                                              "(" +
                                                                  "Select IfNull(E.\"BusinessPlaceId\",0) " +
                                                                  "From \"{5}\".\"Entidade\" E " +
                                                                  "where IfNull(E.\"BusinessPlaceId\",0) = IfNull(T0.\"BPLId\",0) and E.\"ID\" = {1} " +
                                                              ")" :
                                                               "Select " +
                                                               "Sel = convert(bit,0), " +
                                                               "T0.TransId, " +
                                                               "CardCode =(Select Max(ShortName) " +
                                                               "From [{0}]..JDT1 J " +
                                                               "Where J.TransId=T0.TransId " +
                                                               "and J.Account<>J.ShortName " +
                                                               ")," +
                                                               "T0.Account, " +
                                                               "T0.LineMemo, " +
                                                               "T1.RefDate, " +
                                                               "T0.Credit, " +
                                                               "T0.Debit, " +
                                                               "OcrCode = T0.ProfitCode, T0.OcrCode2, T0.OcrCode3, T0.OcrCode4, T0.OcrCode5, TransLineId = T0.Line_ID, " +
                                                               "Saldo=(Credit-Debit) " +
                                                              "From " +
                                                              " [{0}]..[JDT1] T0 " +
                                                              "Inner Join [{0}]..[OJDT] T1 On T0.TransId = T1.TransId " +
                                                              "Inner Join [{0}]..[OPCH]T2 on T1.BaseRef = T2.DocNum " +
                                                               " and T2.CANCELED not in ('Y','C') " +
                                                              "Where " +
                                                              " (IsNull(T1.Project,'') = '' Or ISNULL(T0.Project,'') = @prjCode) " +
                                                              $"{sqlWhereDate}" +
                                                              "And Not Exists " +
                                                              "(" +
                                                                   "Select 1 From [{5}]..ProvisioningWtDocument T6 " +
                                                                   "Where T6.TransId = T0.TransId and isnull(T6.Canceled,'N')='N' " +
                                                                   "" +
                                                                  "And T6.TaxTypeId = " +
                                                                  "" +
                                                                      "(Select TaxTypeId From [{5}]..ProvisioningWt T8 " +
                                                                      "Where T8.TaxTypeId = {2} And T6.EntityId = T8.EntityId) " +
                                                                  ")" +
                                                                  "" +
                                                              "" +
                                                              "And Not Exists " +
                                                              "" +
                                                                  "(Select 1 " +
                                                                  "from [{0}]..OJDT J " +
                                                                   "Inner join " +
                                                                   "[{5}]..ProvisioningWtDocument P ON J.TransType='18' and J.BaseRef =P.DocEntry " +
                                                                      "Where P.TaxTypeId in " +
                                                                      "" +
                                                                          "(Select TaxTypeId From [{5}]..ProvisioningWt T8 " +
                                                                          "Where T8.TaxTypeId = {2} And P.EntityId = T8.EntityId) " +
                                                                  "" +
                                                              "and J.TransId " + " " + " =T0.TransId " +
                                                              "and isnull(P.Canceled,'N')='N' " +
                                                              ") " +
                                                              "" +
                                                              "And T0.Account in " +
                                                              "(" +
                                                                  "Select T7.AcctCode From [{5}]..ProvisioningWtAcctCode T7 " +
                                                                  "Where T7.ProvisioningWtId In " +
                                                                  "(" +
                                                                      "Select Id From [{5}]..ProvisioningWt T8 " +
                                                                      "Where T8.TaxTypeId = {2} " +
                                                                      "And T8.EntityId = {1} " +
                                                                  ")" +
                                                              ")" +
                                                              "" +
                                                              "And IsNull(T0.BPLId,0) in " +
                                                              "(" +
                                                                  "Select IsNull(E.BusinessPlaceId,0) " +
                                                                  "From [{5}]..Entidade E " +
                                                                  "where IsNull(E.BusinessPlaceId,0) = IsNull(T0.BPLId,0) " +
                                                                  "and E.ID = {1}" +
                                                              ")", companyDb, entityId, wtTypeId, entity.PrjCode, sqlWhereDate, dataBaseName);

            // Sel is forced to false whatever the query returns, and the OcrCode alias of
            // T0.ProfitCode lands in ProfitCode. Saldo arrives already computed as Credit minus
            // Debit; for example, Credit 100 and Debit 30 give 70. CardCode is the largest
            // ShortName among the transaction's lines whose ShortName differs from Account, so it
            // is null when no such line exists.
            return Connection.Instance.Query(sql, x => new ResultadoDoProvisionamento
            {
                Sel = false,
                TransId = x.Field<int>("TransId"),
                TransLineId = x.Field<int>("TransLineId"),
                CardCode = x.Field<string>("CardCode"),
                Account = x.Field<string>("Account"),
                LineMemo = x.Field<string>("LineMemo"),
                RefDate = x.Field<DateTime>("RefDate"),
                Credit = x.Field<decimal>("Credit"),
                Debit = x.Field<decimal>("Debit"),
                ProfitCode = x.Field<string>("OcrCode"),
                OcrCode2 = x.Field<string>("OcrCode2"),
                OcrCode3 = x.Field<string>("OcrCode3"),
                OcrCode4 = x.Field<string>("OcrCode4"),
                OcrCode5 = x.Field<string>("OcrCode5"),
                Saldo = x.Field<decimal>("Saldo")
            },
            parametersWhereDate).ToList();
        }

        /// <summary>
        /// Doubles the closing delimiter so a name stays inside its quotes. For HANA, my"db becomes
        /// my""db inside double quotes; for SQL Server, my]db becomes my]]db inside brackets. A
        /// null name yields null, which string.Format renders as an empty string.
        /// </summary>
        private static string EscapeIdentifier(string name, bool isHana)
        {
            return isHana ? name?.Replace("\"", "\"\"") : name?.Replace("]", "]]");
        }

        /// <summary>
        /// Fetches withheld-tax documents from the repository, passing through the entity, tax type
        /// ids, consolidation flag, date range and TipoData unchanged.
        /// </summary>
        public List<ImpostoRetidoDocument> ProvisionamenoConsolidado(int entity, string[] wtTypeId, bool consolidado, DateTime dateStart, DateTime dateEnd, string TipoData)
        {
            if (_impostoRetido == null)
            {
                _impostoRetido = new ImpostoRetidoRepository();
            }
            var listaImpostoRetido = new List<ImpostoRetidoDocument>();
            var listaRetornaFuncao = _impostoRetido.GetAll(entity, wtTypeId, consolidado, dateStart, dateEnd, TipoData).ToList();

            // The list was created just above, so when IsEmpty holds for it the repository rows
            // are copied in. The new list is returned, not the repository's own.
            if (listaImpostoRetido.IsEmpty())
            {
                listaImpostoRetido.AddRange(listaRetornaFuncao);
            }

            return listaImpostoRetido;
        }

        /// <summary>
        /// Describes the grid columns for provisioning rows, in display order. Names follow
        /// ResultadoDoProvisionamento properties, using ProfitCode rather than the SQL alias
        /// OcrCode. Project, TaxDate, DueDate, MthDate, BPLId and BPLName have neither a property
        /// there nor a column in GetData's query.
        /// </summary>
        public TableAdapterFieldCollection GetColumns()
        {
            var columns = new TableAdapterFieldCollection();

            // Sel is a Boolean column, matching the selection flag that GetData sets to false on
            // each row.
            columns.Add(new TableAdapterField("Sel", "Sel", System.Data.DbType.Boolean));
            columns.Add(new TableAdapterField("TransId", "N° da transação", System.Data.DbType.Int32));
            columns.Add(new TableAdapterField("CardCode", "PN.Origem", 60));
            columns.Add(new TableAdapterField("Account", "Conta Contábil", 20));
            columns.Add(new TableAdapterField("RefDate", "Data de Lançamento", System.Data.DbType.DateTime));
            columns.Add(new TableAdapterField("LineMemo", "Detalhes", 200));

            columns.Add(new TableAdapterField("Credit", "Crédito", System.Data.DbType.Decimal));
            columns.Add(new TableAdapterField("Debit", "Débito", System.Data.DbType.Decimal));
            columns.Add(new TableAdapterField("Saldo", "Saldo", System.Data.DbType.Decimal));


            columns.Add(new TableAdapterField("ProfitCode", "Dimensão 1", 60));
            columns.Add(new TableAdapterField("OcrCode2", "Dimensão 2", 60));
            columns.Add(new TableAdapterField("OcrCode3", "Dimensão 3", 60));
            columns.Add(new TableAdapterField("OcrCode4", "Dimensão 4", 60));
            columns.Add(new TableAdapterField("OcrCode5", "Dimensão 5", 60));

            columns.Add(new TableAdapterField("Canceled", "Cancelado", System.Data.DbType.String));

            columns.Add(new TableAdapterField("Project", "Projeto", 60));

            columns.Add(new TableAdapterField("TaxDate", "Data Documento", System.Data.DbType.DateTime));
            columns.Add(new TableAdapterField("DueDate", "Data Vencimento", System.Data.DbType.DateTime));
            columns.Add(new TableAdapterField("MthDate", "Data Pagamento", System.Data.DbType.DateTime));

            columns.Add(new TableAdapterField("BPLId", "Id.Filial", System.Data.DbType.Int32));
            columns.Add(new TableAdapterField("BPLName", "Entidade", 300));
            columns.Add(new TableAdapterField("TransLineId", "Id.Linha", System.Data.DbType.Int32));

            return columns;
        }

        /// <summary>
        /// Represents one journal line returned by GetData. Sel holds a user selection, and GetData
        /// never fills Canceled.
        /// </summary>
        public class ResultadoDoProvisionamento
        {
            public bool Sel { get; set; }

            public int TransId { get; set; }

            /// <summary>
            /// This is Line_ID within the transaction; together with TransId it identifies a single
            /// journal line.
            /// </summary>
            public int TransLineId { get; set; }

            public string CardCode { get; set; }

            public string Account { get; set; }

            public DateTime RefDate { get; set; }

            public string LineMemo { get; set; }

            public decimal Credit { get; set; }

            public decimal Debit { get; set; }

            /// <summary>
            /// Holds Credit minus Debit, computed in SQL rather than here.
            /// </summary>
            public decimal Saldo { get; set; }

            /// <summary>
            /// Filled from the query's OcrCode alias, which is T0.ProfitCode.
            /// </summary>
            public string ProfitCode { get; set; }

            public string OcrCode2 { get; set; }

            public string OcrCode3 { get; set; }

            public string OcrCode4 { get; set; }

            public string OcrCode5 { get; set; }

            public string Canceled { get; set; }
        }
    }
}
