/*
 * Reads real-estate contract data from SQL tables through the Obberel.DI query builder and maps
 * the rows into F200 and ReceveidMonth models. ObterF200APartirDoRealtyOne builds one joined query
 * rooted at Contract, runs it, maps each row, then attaches CNPJ/CPF values with a second query by
 * card code. The two receipt methods share a base query from ObterConsultaDoRecebimento
 * (instalments joined to their movements), add their own date filters, and either group the rows
 * by contract and month or return them one per movement. The source database and table names
 * depend on the existeBasePropriaDoRealty flag. The _entidade field is set only by
 * ObterF200APartirDoRealtyOne, so the receipt methods need that call first whenever the flag is
 * false.
 */
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.BusinessPartners;
using Obberel.DI.B1.Counties;
using Obberel.DI.B1.Countries;
using Obberel.DI.B1.Projects;
using Obberel.DI.B1.States;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.PisCofins.Settings.IntegracaoRealtyOne.Modelos;

namespace GaldeZa.DI.PisCofins.Settings.IntegracaoRealtyOne.Repositorio
{
    /// <summary>
    /// Repository for IPisCofinsF200Repositorio; it holds per-call state in _entidade, so one
    /// instance should not serve overlapping calls for different entities.
    /// </summary>
    public class PisCofinsF200Repositorio : IPisCofinsF200Repositorio
    {
        /// <summary>
        /// Set at the start of ObterF200APartirDoRealtyOne and read later by
        /// ObterCpfCnpjDosParceiros, ObterValAnteriorRecebido and ObterConsultaDoRecebimento; until
        /// it is set, reading CompanyDb throws NullReferenceException.
        /// </summary>
        private Entidade _entidade;

        /// <summary>
        /// Column aliases given to the county and country columns in the select list; PreencherF200
        /// reads those columns back by these same names, so an alias and its lookup must change
        /// together.
        /// </summary>
        private const string COUNTY_NAME = "CountyName";
        private const string COUNTY_CODE = "CountyCode";
        private const string COUNTRY = "Country";
        /// <summary>
        /// Prepended to the Realty table names when their tables live inside the company database
        /// instead of a database of their own; ExisteDadosRealtyOneNoAmbiente also passes it to the
        /// existence check.
        /// </summary>
        private const string PREFIX = "IV_R1_";

        /// <summary>
        /// Builds one SELECT rooted at Contract, joins it to undertaking, block, unit, business
        /// partner, country, state, county and project, keeps only undertakings of the given
        /// entity, and returns one F200 per result row.
        /// </summary>
        public List<F200> ObterF200APartirDoRealtyOne(Entidade entidade, bool existeBasePropriaDoRealty)
        {
            _entidade = entidade;

            // When the Realty data has its own database the literal database name is used;
            // otherwise everything is read from the entity's company database.
            var companyDb = existeBasePropriaDoRealty ? "SBO_ConstOne" : _entidade.CompanyDb;

            var contrato = new Contract();
            // The Contract query is the root; every other TableQuery below is attached to it as a
            // join, and their columns are added to this root's Fields so they appear in the single
            // result table.
            var queryContrato = new TableQuery(contrato, true, "Cnt");

            var undertaking = new Undertaking();
            var queryUndertaking = new TableQuery(undertaking, false, "Und");

            undertaking.Collumns.ForEach(c =>
            {
                queryContrato.Fields.Add(c);
            });

            var undertakingBlock = new UndertakingBlock();
            var queryUndertakingBlock = new TableQuery(undertakingBlock, false, "Block");

            undertakingBlock.Collumns.ForEach(c =>
            {
                queryContrato.Fields.Add(c);
            });

            var undertakingUnit = new UndertakingUnit();
            var queryUndertakingUnit = new TableQuery(undertakingUnit, false, "Unit");

            undertakingUnit.Collumns.ForEach(c =>
            {
                queryContrato.Fields.Add(c);
            });

            // The SAP-side entities are created with the company database, but their queries get
            // their DbName overwritten by the shared assignment further down.
            var bp = new BusinessPartner(_entidade.CompanyDb);
            var queryBP = new TableQuery(bp, false, "BP");

            queryContrato.Fields.Add(bp.Collumns[BusinessPartner.FieldsName.CardCode]);
            queryContrato.Fields.Add(bp.Collumns[BusinessPartner.FieldsName.CardName]);

            var country = new Country(_entidade.CompanyDb);
            var queryCountry = new TableQuery(country, false, COUNTRY);

            // The country name is aliased so PreencherF200 can read it by the COUNTRY constant.
            var countryName = country.Collumns[Country.FieldsName.Name];
            countryName.Alias = COUNTRY;

            queryContrato.Fields.Add(countryName);

            var state = new State(_entidade.CompanyDb);
            var queryState = new TableQuery(state, false, "State");

            var city = new County(_entidade.CompanyDb);
            var queryCity = new TableQuery(city, false, "City");

            var cityCode = city.Collumns[County.FieldsName.Code];
            var cityName = city.Collumns[County.FieldsName.Name];

            cityCode.Alias = COUNTY_CODE;
            cityName.Alias = COUNTY_NAME;

            queryContrato.Fields.Add(cityCode);
            queryContrato.Fields.Add(cityName);

            var project = new ProjectCode(_entidade.CompanyDb);
            var queryProject = new TableQuery(project, false, "Project");

            var projectPrjCode = project.Collumns[ProjectCode.FieldsName.PrjCode];
            var projecPrjName = project.Collumns[ProjectCode.FieldsName.PrjName];

            queryContrato.Fields.Add(projectPrjCode);
            queryContrato.Fields.Add(projecPrjName);

            // Each QueryParam pairs a column with Value1Column, giving the equality condition of a
            // join; the WhereCollection built from it becomes that join's ON clause.
            var joinUndertaking = new QueryParam(contrato.Collumns[Contract.FieldsName.Undertaking])
            {
                Value1Column = new QueryParam(undertaking.Collumns[Undertaking.FieldsName.ID])
            };

            var joinUndertakingBlock = new QueryParam(undertakingBlock.Collumns[UndertakingBlock.FieldsName.ID])
            {
                Value1Column = new QueryParam(contrato.Collumns[Contract.FieldsName.UndertakingBlock])
            };

            // The unit is matched on the undertaking ID rather than on a contract column, so an
            // undertaking with several units yields one result row per unit for each of its
            // contracts.
            var joinUndertakingUnit = new QueryParam(undertakingUnit.Collumns[UndertakingUnit.FieldsName.Undertaking])
            {
                Value1Column = new QueryParam(undertaking.Collumns[Undertaking.FieldsName.ID])
            };

            var joinBp = new QueryParam(bp.Collumns[BusinessPartner.FieldsName.CardCode])
            {
                Value1Column = new QueryParam(contrato.Collumns[Contract.FieldsName.BusinessPartner])
            };

            var joinCountry = new QueryParam(country.Collumns[Country.FieldsName.Code])
            {
                Value1Column = new QueryParam(undertaking.Collumns[Undertaking.FieldsName.Country])
            };

            var joinState = new QueryParam(state.Collumns[State.FieldsName.Code])
            {
                Value1Column = new QueryParam(undertaking.Collumns[Undertaking.FieldsName.State])
            };

            var joinCity = new QueryParam(city.Collumns[County.FieldsName.AbsId])
            {
                Value1Column = new QueryParam(undertaking.Collumns[Undertaking.FieldsName.County])
            };

            var joinProject = new QueryParam(project.Collumns[ProjectCode.FieldsName.PrjCode])
            {
                Value1Column = new QueryParam(undertaking.Collumns[Undertaking.FieldsName.Project])
            };

            // Joins are added in dependency order: undertaking first, since the block, unit,
            // country, state, county and project conditions refer to undertaking or contract
            // columns.
            queryContrato.Joins.Add(new Join(queryUndertaking, new WhereCollection(joinUndertaking)));
            queryContrato.Joins.Add(new Join(queryUndertakingBlock, new WhereCollection(joinUndertakingBlock)));
            queryContrato.Joins.Add(new Join(queryUndertakingUnit, new WhereCollection(joinUndertakingUnit)));
            queryContrato.Joins.Add(new Join(queryBP, new WhereCollection(joinBp)));
            queryContrato.Joins.Add(new Join(queryCountry, new WhereCollection(joinCountry)));
            queryContrato.Joins.Add(new Join(queryState, new WhereCollection(joinState)));
            queryContrato.Joins.Add(new Join(queryCity, new WhereCollection(joinCity)));
            queryContrato.Joins.Add(new Join(queryProject, new WhereCollection(joinProject)));


            // Restricts the result to undertakings whose TaxCompanyId equals the entity ID.
            queryContrato.Where.Add(new QueryParam(undertaking.Collumns[Undertaking.FieldsName.TaxCompanyId], eCondition.Equal, _entidade.ID));

            // One chained assignment gives every query in the statement the same database name,
            // including the SAP tables.
            queryState.DbName 
            = queryProject.DbName 
            = queryCity.DbName 
            = queryProject.DbName 
            = queryCountry.DbName 
            = queryBP.DbName 
            = queryUndertakingUnit.DbName 
            = queryUndertakingBlock.DbName 
            = queryUndertaking.DbName 
            = queryContrato.DbName = companyDb;

            // Only the four Realty tables get the prefix, and only when there is no separate
            // Realty database; a table named T becomes IV_R1_T.
            queryContrato.TableName = existeBasePropriaDoRealty ? queryContrato.TableName : $"{PREFIX}{queryContrato.TableName}";
            queryUndertaking.TableName = existeBasePropriaDoRealty ? queryUndertaking.TableName : $"{PREFIX}{queryUndertaking.TableName}";
            queryUndertakingBlock.TableName = existeBasePropriaDoRealty ? queryUndertakingBlock.TableName : $"{PREFIX}{queryUndertakingBlock.TableName}";
            queryUndertakingUnit.TableName = existeBasePropriaDoRealty ? queryUndertakingUnit.TableName : $"{PREFIX}{queryUndertakingUnit.TableName}";

            var resultado = contrato.GetData(queryContrato);

            return PreencherF200(resultado);
        }

        /// <summary>
        /// Maps each row by column name; Field&lt;T&gt; with a non-nullable type such as int,
        /// decimal or DateTime throws InvalidCastException on DBNull, so a null in any of those
        /// columns aborts the whole mapping.
        /// </summary>
        private List<F200> PreencherF200(DataTable resultado)
        {
            var listaF200 = new List<F200>();

            foreach (DataRow linha in resultado.Rows)
            {
                var f200 = new F200()
                {
                    ID = linha.Field<int>(Contract.FieldsName.ID),
                    SignatureDate = linha.Field<DateTime>(Contract.FieldsName.SignatureDate),
                    DocTotal = linha.Field<decimal>(Contract.FieldsName.DocTotal),
                    Undertaking = linha.Field<int>(Contract.FieldsName.Undertaking),
                    UndertakingBlock = linha.Field<string>(Contract.FieldsName.UndertakingBlock),
                    BusinessPartner = linha.Field<string>(Contract.FieldsName.BusinessPartner),

                    UndertakingID = linha.Field<int>(Undertaking.FieldsName.ID),
                    UndertakingName = linha.Field<string>(Undertaking.FieldsName.Name),
                    UndertakingTaxCompanyId = linha.Field<int>(Undertaking.FieldsName.TaxCompanyId),
                    UndertakingAddress = linha.Field<string>(Undertaking.FieldsName.Address),
                    UndertakingState = linha.Field<string>(Undertaking.FieldsName.State),
                    UndertakingZipCode = linha.Field<string>(Undertaking.FieldsName.ZipCode),
                    UndertakingCountry = linha.Field<string>(Undertaking.FieldsName.Country),
                    UndertakingProject = linha.Field<string>(Undertaking.FieldsName.Project),

                    BlockOperationTypeIndicator = linha.Field<string>(UndertakingBlock.FieldsName.OperationTypeIndicator),
                    BlockOperationTypeIndicatorBuildingsUnitSold = linha.Field<string>(UndertakingBlock.FieldsName.OperationTypeIndicatorBuildingsUnitSold),
                    BlockSearchCriteriaValueReceived = linha.Field<int>(UndertakingBlock.FieldsName.SearchCriteriaValueReceived),
                    BlockCSTPIS = linha.Field<string>(UndertakingBlock.FieldsName.CSTPIS),
                    BlockAliquotPIS = linha.Field<decimal>(UndertakingBlock.FieldsName.AliquotPIS),
                    BlockCSTCOFINS = linha.Field<string>(UndertakingBlock.FieldsName.CSTCOFINS),
                    BlockAliquotCOFINS = linha.Field<decimal>(UndertakingBlock.FieldsName.AliquotCOFINS),
                    BlockUndertakingId = linha.Field<int>(UndertakingBlock.FieldsName.Undertaking),
                    BlockId = linha.Field<int>(UndertakingBlock.FieldsName.ID),

                    UndertakingUnitName = linha.Field<string>(UndertakingUnit.FieldsName.Name),
                    UndertakingUnitUndertakingId = linha.Field<int>(UndertakingUnit.FieldsName.Undertaking),
                    
                    BpCardCode = linha.Field<string>(BusinessPartner.FieldsName.CardCode),
                    BpCardName = linha.Field<string>(BusinessPartner.FieldsName.CardName),
                    CountryName = linha.Field<string>(COUNTRY),
                    CityCode = linha.Field<string>(COUNTY_CODE),
                    CityName = linha.Field<string>(COUNTY_NAME),

                    ProjectPrjCode = linha.Field<string>(ProjectCode.FieldsName.PrjCode),
                    ProjecPrjName = linha.Field<string>(ProjectCode.FieldsName.PrjName),

                    BlockIndicatorNatureUndertaking = linha.Field<int>(UndertakingBlock.FieldsName.IndicatorNatureUndertaking),
                };

                listaF200.Add(f200);
            }
            // Runs after all rows are built so one query can fetch fiscal IDs for every card code
            // at once.
            ObterCpfCnpjDosParceiros(listaF200);
            return listaF200;
        }

        /// <summary>
        /// Loads BusinessPartnerFiscalID rows for the distinct card codes in the list and copies
        /// one CNPJ and one CPF value onto each matching F200.
        /// </summary>
        private void ObterCpfCnpjDosParceiros(List<F200> listaF200)
        {
            var queryBp = new BusinessPartnerFiscalID(_entidade.CompanyDb);
            var queryBpTable = new TableQuery(queryBp, false);

            var cardCodes = new List<string>();

            // Collects each card code once, in first-seen order; a null card code is also added
            // once.
            foreach (var item in listaF200)
            {
                if (!cardCodes.Contains(item.BpCardCode))
                {
                    cardCodes.Add(item.BpCardCode);
                }
            }

            queryBpTable.Where.Add(new QueryParam(queryBp.Collumns[BusinessPartnerFiscalID.FieldsName.CardCode], eCondition.In, cardCodes));

            // A partner may have several fiscal-ID rows, so they are grouped by card code and the
            // greatest TaxId0 and TaxId4 values are kept as CNPJ and CPF.
            var listaBpFiscalID = queryBp.FillCollection<BusinessPartnerFiscalID>(queryBpTable).GroupBy(c => c.CardCode).Select(g => new { CardCode = g.Key, Cnpj = g.Max(c => c.TaxId0), cpf = g.Max(c => c.TaxId4) }).ToList();

            foreach (var f200 in listaF200)
            {
                // An F200 whose card code has no fiscal-ID row keeps its Cnpj and Cpf unchanged.
                var bpFiscalID = listaBpFiscalID.FirstOrDefault(c => c.CardCode == f200.BpCardCode);

                if (bpFiscalID != null)
                {
                    f200.Cnpj = bpFiscalID.Cnpj;
                    f200.Cpf = bpFiscalID.cpf;
                }
            }
        }

        /// <summary>
        /// Returns the receipts whose movement date lies between dataInicio and dataFinal, summed
        /// per contract and month.
        /// </summary>
        public List<ReceveidMonth> ObterRecebidos(DateTime dataInicio, DateTime dataFinal, bool existeBasePropriaDoRealty)
        {
            var consulta = ObterConsultaDoRecebimento(existeBasePropriaDoRealty);

            // The date filter is added to the shared base query; its database name stays as
            // ObterConsultaDoRecebimento set it.
            consulta.TableQuery.Where.Add(new QueryParam(consulta.MovimentPlotLow.Collumns[MovimentPlotLow.FieldsName.DateLow], eCondition.Between, dataInicio, dataFinal));

            var resultado = consulta.Plots.GetData(consulta.TableQuery);

            var listaReceveidMonth = ObterReciboAgrupado(resultado);

            return listaReceveidMonth;
        }

        /// <summary>
        /// Returns every receipt of one contract dated before reciboMesDateMov, one entry per
        /// movement row with no grouping.
        /// </summary>
        public List<ReceveidMonth> ObterValAnteriorRecebido(int searchCriteriaValueReceived, int f200Id, DateTime reciboMesDateMov, bool existeBasePropriaDoRealty)
        {
            var consulta = ObterConsultaDoRecebimento(existeBasePropriaDoRealty);

            var companyDb = existeBasePropriaDoRealty ? "SBO_ConstOne" : _entidade.CompanyDb;

            consulta.TableQuery.Where.Add(new QueryParam(consulta.MovimentPlotLow.Collumns[MovimentPlotLow.FieldsName.DateLow], eCondition.SmallerThan, reciboMesDateMov));
            // f200Id is compared with the instalment's Contract column, so it must be a contract
            // ID such as F200.ID.
            consulta.TableQuery.Where.Add(new QueryParam(consulta.Plots.Collumns[Modelos.Plots.FieldsName.Contract], eCondition.Equal, f200Id));

            consulta.TableQuery.DbName = companyDb;

            var resultado = consulta.Plots.GetData(consulta.TableQuery);

            var preencherRecibo = PreencerRecibo(resultado);

            return preencherRecibo;
        }

        /// <summary>
        /// Groups the mapped rows by contract and MonthYear; for example, two movements of contract
        /// 10 in the same month paying 100 and 50 give one entry with ValuePaidMonth 150 and the
        /// earlier of the two dates as DateMov.
        /// </summary>
        private List<ReceveidMonth> ObterReciboAgrupado(DataTable resultado)
        {
            var listaReceveidMonth = PreencerRecibo(resultado);

            return listaReceveidMonth.GroupBy(c => new { contract = c.Contract, monthYear = c.MonthYear }).Select(g => new ReceveidMonth()
            {
                Contract = g.Key.contract,
                DateMov = g.Min(c => c.DateMov),
                MonthYear = g.Key.monthYear,
                ValuePaidOriginalMonth = g.Sum(c => c.ValuePaidOriginalMonth),
                ValuePaidCorrectedMonth = g.Sum(c => c.ValuePaidCorrectedMonth),
                ValuePaidMonth = g.Sum(c => c.ValuePaidMonth),
            }).ToList();
        }

        /// <summary>
        /// Turns each row into a ReceveidMonth holding the contract, the movement date, its month
        /// key and the original, corrected and total paid amounts.
        /// </summary>
        private List<ReceveidMonth> PreencerRecibo(DataTable resultado)
        {
            var listaReceveidMonth = new List<ReceveidMonth>();

            foreach (DataRow linha in resultado.Rows)
            {
                var receveidMonth = new ReceveidMonth()
                {
                    Contract = linha.Field<int>(Plots.FieldsName.Contract),
                    DateMov = linha.Field<DateTime>(MovimentPlotLow.FieldsName.DateLow),
                };
                // The key is the month number followed by the four-digit year, with no padding or
                // separator, so month 3 gives "3" and month 12 gives "12" before the year digits.
                receveidMonth.MonthYear = $"{receveidMonth.DateMov.Month}{receveidMonth.DateMov.Year}";
                receveidMonth.ValuePaidOriginalMonth = linha.Field<decimal>(MovimentPlotLow.FieldsName.Original);
                receveidMonth.ValuePaidCorrectedMonth = linha.Field<decimal>(MovimentPlotLow.FieldsName.Corrected);
                receveidMonth.ValuePaidMonth = linha.Field<decimal>(MovimentPlotLow.FieldsName.TotalPaid);

                listaReceveidMonth.Add(receveidMonth);
            }

            return listaReceveidMonth;
        }

        /// <summary>
        /// Builds the base receipt query: instalments joined to their movements, filtered on fixed
        /// movement type and status values and on a total paid above 1, pointed at the chosen
        /// database.
        /// </summary>
        private ConsultaDoRecebimento ObterConsultaDoRecebimento(bool existeBasePropriaDoRealty)
        {
            var companyDb = existeBasePropriaDoRealty ? "SBO_ConstOne" : _entidade.CompanyDb;

            var plots = new Plots();
            // The instalment query is the root, and all movement columns are added to its Fields
            // so PreencerRecibo can read the date and amounts.
            var queryPlots = new TableQuery(plots, true, "Inst");

            var movimentLot = new MovimentPlotLow();
            var queryMovimentLot = new TableQuery(movimentLot, false, "Mov");

            movimentLot.Collumns.ForEach(c =>
            {
                queryPlots.Fields.Add(c);
            });

            var joinMovimentLot = new QueryParam(plots.Collumns[Modelos.Plots.FieldsName.ID])
            {
                Value1Column = new QueryParam(movimentLot.Collumns[MovimentPlotLow.FieldsName.Plot])
            };

            queryPlots.Joins.Add(new Join(queryMovimentLot, new WhereCollection(joinMovimentLot)));

            queryPlots.Where.Add(new QueryParam(movimentLot.Collumns[MovimentPlotLow.FieldsName.TypeMoviment], eCondition.Equal, 1));
            queryPlots.Where.Add(new QueryParam(movimentLot.Collumns[MovimentPlotLow.FieldsName.Status], eCondition.Equal, 1));
            queryPlots.Where.Add(new QueryParam(movimentLot.Collumns[MovimentPlotLow.FieldsName.TotalPaid], eCondition.MajorThan, 1));

            queryPlots.DbName
            = queryMovimentLot.DbName = companyDb;

            // Same prefix rule as for the contract tables: the prefix is added only when the
            // Realty data shares the company database.
            queryPlots.TableName = existeBasePropriaDoRealty ? queryPlots.TableName : $"{PREFIX}{queryPlots.TableName}";
            queryMovimentLot.TableName = existeBasePropriaDoRealty ? queryMovimentLot.TableName : $"{PREFIX}{queryMovimentLot.TableName}";

            // Returns the entity, its query and the movement entity together so callers can add
            // Where conditions on both tables and run GetData on Plots.
            return new ConsultaDoRecebimento(plots, queryPlots, movimentLot);
        }

        /// <summary>
        /// Returns true if the separate Realty database exists, or otherwise if DBHelper finds data
        /// under PREFIX in the given database; false when neither check succeeds.
        /// </summary>
        public bool ExisteDadosRealtyOneNoAmbiente(string dataBase)
        {
            if (DBHelper.ExistDatabase("SBO_ConstOne"))
            {
                return true;
            }
            else if (DBHelper.ExisteDadosNaBaseDoSap(PREFIX, dataBase))
            {
                return true;
            }

            return false;
        }
    }
}
