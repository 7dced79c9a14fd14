/*
 * Builds the list of business partner changes for a date range. It runs one of two equivalent SQL
 * texts against the company database, one written for HANA and one for SQL Server, and maps each
 * result row to an AlteracaoParticipante. GetAll must run first because it stores the end date in
 * _dataFinal, which GetParceiros reads for every row. Each row pairs the partner's current name,
 * default ship-to address and tax ids with values taken from its history rows. Rows come back
 * newest update first.
 */
namespace GaldeZa.DI.SpedFiscal
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    public class AlteracaoParticipanteService
    {
        /// <summary>
        /// Holds the end of the range from the last GetAll call; every mapped row derives its
        /// DataFinal from it.
        /// </summary>
        private DateTime _dataFinal;

        /// <summary>
        /// Retorna todos os parceiros de negócio alterados no período enviado
        /// </summary>
        /// <param name="begin">Data inicial do período</param>
        /// <param name="end">Data final do período</param>
        /// <returns>Lista de alterações dos parceiros de negócio</returns>
        public List<AlteracaoParticipante> GetAll(string pCompanyDb, DateTime begin, DateTime end)
        {
            _dataFinal = end;

            // Connection.Instance.IsHana picks the dialect; both texts return the same column
            // aliases, so GetParceiros reads either result the same way.
            var query = Obberel.DI.Connection.Instance.IsHana ? QueryHana(pCompanyDb, begin, end) : QuerySqlServer(pCompanyDb, begin, end);

            var participantesData = Obberel.DI.Connection.Instance.SqlServerQuery(query);

            return GetAlteracaoParticipantes(participantesData);
        }

        /// <summary>
        /// Retorna a lista de alterações nos parceiros de negócio
        /// </summary>
        /// <param name="participantesData">DataTable participantes de negócio</param>
        /// <returns></returns>
        private List<AlteracaoParticipante> GetAlteracaoParticipantes(DataTable participantesData)
        {
            // Produces one AlteracaoParticipante per row, keeping the query's newest-first order;
            // an empty table gives an empty list.
            return participantesData.Rows.Cast<DataRow>()
                    .Select(dataRow => GetParceiros(dataRow))
                    .ToList();
        }

        /// <summary>
        /// Query Zerada para Hana
        /// </summary>
        /// <returns></returns>
        private string QueryHana(string companyDb, DateTime dataInicial, DateTime dataFinal)
        {
            // Only the date part is kept, so begin and end at any time of day select the same
            // days. Between then compares against midnight of each date and is inclusive at both
            // ends.
            var dataInicialStr = dataInicial.ToString("yyyy-MM-dd");
            var dataFinalStr = dataFinal.ToString("yyyy-MM-dd");


            // Both the partner (OCRD) and at least one of its ACRD rows must have UpdateDate
            // inside the range. The inner joins on ACRD and ACR1 drop partners without such rows.
            // Because ACR1 joins on PR1.Code, a partner with no type 'S' address matching
            // ShipToDef also drops out. NomeAntigo is the CardName of the ACRD row with the
            // highest LogInstanc. The other Antigo columns take Max over all joined history rows,
            // which is the greatest string among them and not necessarily the latest. Grouping
            // includes UpdateDate, so DataAtualizacao equals that partner's UpdateDate.
            return @"                       
                        Select
                            P.""CardCode"" as ""CodeAtual"",
                            IfNull(P.""CardName"",'') as ""NomeAtual"",
                            (Select Max(IfNull(T0.""CardName"",'')) From """ + companyDb + @""".ACRD T0 Where T0.""LogInstanc"" = 
					                        (Select MAX(T1.""LogInstanc"") From """ + companyDb + @""".ACRD T1 Where T1.""CardCode"" = T0.""CardCode""
                                                And A0.""CardCode"" = T1.""CardCode"" And P.""CardCode"" = T1.""CardCode"")) as NomeAntigo,
                            IfNull(PR1.""Pais"",'') as ""PaisAtual"",
                            IfNull(PR1.""Pais"",'') as ""PaisAntigo"",
                            IfNull(PR7.""CNPJ"",'') as ""CnpjAtual"",
                            Max(IfNull(A7.""TaxId0"",'')) as ""CnpjAntigo"",
                            IfNull(PR7.""CPF"",'') as ""CpfAtual"",
                            Max(IfNull(A7.""TaxId4"",'')) as ""CpfAntigo"",
                            IfNull(PR1.""Municipio"",'') as ""MunicipioAtual"",
                            Max(cn1.""IbgeCode"") as ""MunicipioAntigo"",
                            IfNull(PR7.""SUFRAMA"",'') as  ""SuframaAtual"",
                            Max(IfNull(A7.""TaxId8"",'')) as ""SuframaAntigo"",
                            IfNull(PR1.""Endereco"",'') as ""EnderecoAtual"",
                            Max(IfNull(A1.""AddrType"",'') ||' '|| IfNull(A1.""Street"",'')) as ""EnderecoAntigo"",
                            IfNull(PR1.""Numero"",'') as ""NumeroAtual"", 
                            Max(IfNull(A1.""StreetNo"",'')) as ""NumeroAntigo"",
                            IfNull(PR1.""Bairro"",'') as ""BairroAtual"",
                            Max(IfNull(A1.""Block"",'')) as ""BairroAntigo"",
                            MAX(P.""UpdateDate"") as ""DataAtualizacao""
                        FROM """ + companyDb + @""".OCRD P 
                            Inner Join """ + companyDb + @""".ACRD A0 on P.""CardCode"" = A0.""CardCode""
                            Left Join
                                (Select P1.""Address"" as ""PkAddres"",
                                    	P1.""CardCode"" as ""Code"",
                                    	IfNull(cnt.""IbgeCode"",'') as ""Municipio"",
                                    	Upper(IfNull(P1.""AddrType"",'') ||' '|| IfNull(P1.""Street"",'')) as ""Endereco"",
                                    	IfNull(P1.""StreetNo"",'') as ""Numero"",
                                    	Upper(IfNull(P1.""Block"",'')) as ""Bairro"",
                                    	IfNull((Select Max(""BacenCode"") From ""BacenCountry"" Where ""Id"" = IfNull(P1.""Country"",'BR')),'9999999') as ""Pais""
                                From """ + companyDb + @""".CRD1 P1
                                    	Left Join """ + companyDb + @""".OCNT cnt On CAST(cnt.""AbsId"" AS NVARCHAR(100)) = P1.""County""
                                Where P1.""AdresType""='S'
                            ) PR1 on P.""CardCode""= PR1.""Code"" and P.""ShipToDef""=PR1.""PkAddres"" Inner Join """ + companyDb + @""".ACR1 A1 on PR1.""Code"" = A1.""CardCode""
                            Left Join """ + companyDb + @""".OCNT cn1 On CAST(cn1.""AbsId"" AS NVARCHAR(100)) = A1.""County""
                            Left Join
                                (Select P7.""CardCode"" as ""Code"",
                                    	IfNull(P7.""TaxId0"",'') as ""CNPJ"",
                                    	IfNull(P7.""TaxId4"",'') as ""CPF"",
                                    	IfNull(P7.""TaxId8"",'') as ""SUFRAMA""
                                From """ + companyDb + @""".CRD7 P7
                                Where IfNull(""Address"",'')=''
                            ) PR7 on P.""CardCode"" = PR7.""Code"" Left Join """ + companyDb + @""".ACR7 A7 on PR7.""Code"" = A7.""CardCode""
                        Where P.""UpdateDate"" Between TO_DATE('" + dataInicialStr + @"', 'YYYY-MM-DD') AND TO_DATE('" + dataFinalStr + @"', 'YYYY-MM-DD')
                            and A0.""UpdateDate"" Between TO_DATE('" + dataInicialStr + @"', 'YYYY-MM-DD') AND TO_DATE('" + dataFinalStr + @"', 'YYYY-MM-DD')
                            Group By 
                            P.""CardCode"", P.""CardName"", PR1.""Pais"", PR7.""CNPJ"", PR7.""CPF"", PR1.""Municipio"", PR7.""SUFRAMA"", 
	                        PR1.""Endereco"", PR1.""Numero"", PR1.""Bairro"", P.""UpdateDate"", A0.""CardCode""
                        Order By 
	                        P.""UpdateDate"" desc";
        }

        /// <summary>
        /// Retorna a query zerada para SqlServer
        /// </summary>
        /// <param name="begin">Data inicial</param>
        /// <param name="end">Data final</param>
        /// <returns>Query do SqlServer</returns>
        private string QuerySqlServer(string companyDb,DateTime begin, DateTime end)
        {
            // Set dateformat ymd makes the yyyy-MM-dd literals parse as year, month, day. As in
            // the HANA text, PR1 is the partner's type 'S' address whose Address equals ShipToDef.
            // It takes Municipio from the OCNT row whose AbsId matches County, and Pais from
            // BacenCountry by Country, where Country defaults to 'BR' and the result defaults to
            // '9999999'. PR7 is the CRD7 row with an empty Address. Here BacenCountry is read from
            // the database named by DBTaxOne. A null County, or one holding the text NULL, becomes
            // 0 before it is compared as text with AbsId.
            return $@"
                                    Set dateformat ymd

                                    Select
                                    	P.CardCode as CodeAtual,
                                    	IsNUll(P.CardName,'') as NomeAtual,
                                    	NomeAntigo = (Select Max(IsNull(T0.CardName,'')) From [{companyDb}]..[ACRD] T0 Where T0.LogInstanc = 
					                                    (Select MAX(T1.LogInstanc) From [{companyDb}]..[ACRD] T1 Where T1.CardCode = T0.CardCode 
                                                            And A0.CardCode = T1.CardCode And P.CardCode = T1.CardCode)),
                                    	IsNull(PR1.Pais,'')   as PaisAtual,
                                    	IsNull(PR1.Pais,'')   as PaisAntigo,
                                    	IsNull(PR7.CNPJ,'') as CnpjAtual,
                                    	Max(IsNull(A7.TaxId0,'')) as CnpjAntigo,
                                    	IsNull(PR7.CPF,'') as CpfAtual,
                                    	Max(IsNull(A7.TaxId4,'')) as CpfAntigo,
                                    	IsNull(PR1.Municipio,'') as MunicipioAtual,
                                    	Max(cn1.IbgeCode) as MunicipioAntigo,
                                    	IsNull(PR7.SUFRAMA,'') SuframaAtual,
                                    	Max(IsNull(A7.TaxId8,'')) as SuframaAntigo,
                                    	IsNull(PR1.Endereco,'')as EnderecoAtual,
                                    	Max(IsNull(A1.AddrType,'')+' '+IsNull(A1.Street,'')) as EnderecoAntigo,
                                    	IsNull(PR1.Numero,'') as NumeroAtual, 
                                    	Max(IsNull(A1.StreetNo,'')) as NumeroAntigo,
                                    	IsNull(PR1.Bairro,'') as BairroAtual,
                                    	Max(IsNull(A1.Block,'')) as BairroAntigo,
                                    	MAX(P.UpdateDate) as DataAtualizacao
                                    FROM [{companyDb}]..OCRD P 
                                    	Inner Join [{companyDb}]..[ACRD] A0 on P.CardCode = A0.CardCode
                                    	Left Join
                                    		(Select PkAddres =P1.Address,
                                    				Code     =P1.CardCode ,
                                    				Municipio=isnull(cnt.IbgeCode,''),
                                    				Endereco   =UPPER(IsNull(P1.AddrType,'')+' '+IsNull(P1.Street,'')),
                                    				Numero     = IsNull(P1.StreetNo,'') ,
                                    				Bairro=UPPER(IsNull(P1.Block,'')),
                                    				Pais = IsNull((Select Max(BacenCode) From [{new DBTaxOne().DataBaseName}]..BacenCountry Where Id = IsNull(P1.Country,'BR')),'9999999')
                                    		From [{companyDb}]..CRD1 P1 With (NOLOCK)
                                    			 Left Join [{companyDb}]..OCNT cnt On CONVERT(varchar(10), cnt.AbsId) =replace(isnull(P1.County,0),'NULL',0)
                                    		Where P1.AdresType='S'
                                    	) PR1 on P.CardCode=PR1.Code and P.ShipToDef=PR1.PkAddres Inner Join [{companyDb}]..[ACR1] A1 on PR1.Code = A1.CardCode
                                    	Left Join [{companyDb}]..OCNT cn1 On CONVERT(varchar(10), cn1.AbsId) =replace(isnull(A1.County,0),'NULL',0)
                                    	Left Join
                                    		(Select Code=P7.CardCode,
                                    				CNPJ=IsNull(P7.TaxId0,''),
                                    				CPF=IsNull(P7.TaxId4,'') ,
                                    				SUFRAMA=ISNULL(P7.TaxId8,'')
                                    		From [{companyDb}]..CRD7 P7 With (NOLOCK)
                                    		Where IsNull(Address,'')=''
                                    	) PR7 on P.CardCode=PR7.Code Left Join [{companyDb}]..[ACR7] A7 on PR7.Code = A7.CardCode
                                    Where P.UpdateDate Between '{begin.Date.ToString("yyyy-MM-dd")}' and '{end.Date.ToString("yyyy-MM-dd")}'
                                      and A0.UpdateDate Between '{begin.Date.ToString("yyyy-MM-dd")}' and '{end.Date.ToString("yyyy-MM-dd")}'
                                    	Group By 
                                        P.CardCode, P.CardName, PR1.Pais, PR7.CNPJ, PR7.CPF, PR1.Municipio, PR7.SUFRAMA, 
	                                    PR1.Endereco, PR1.Numero, PR1.Bairro, P.UpdateDate, A0.CardCode
                                    Order By 
	                                    P.UpdateDate desc ";
        }


        /// <summary>
        /// Chama a factory
        /// </summary>
        /// <param name="dataRow"></param>
        /// <returns></returns>
        private AlteracaoParticipante GetParceiros(DataRow dataRow)
        {
            // Column names must match the aliases of both query texts. Field<string> returns null
            // for DBNull, which matters only for MunicipioAntigo, because its Max is not wrapped
            // in IsNull and stays null when no OCNT row matched.
            var alteracao = DBTaxOne.CreateObject<AlteracaoParticipante>();
            alteracao.CardCode = dataRow.Field<string>("CodeAtual");
            alteracao.CardNameAtual = dataRow.Field<string>("NomeAtual");
            alteracao.CardNameAntigo = dataRow.Field<string>("NomeAntigo");
            // The Pais text, either a BacenCode or '9999999', is parsed as an int, so non-numeric
            // text throws FormatException here.
            alteracao.PaisAtual = Convert.ToInt32(dataRow.Field<string>("PaisAtual"));
            alteracao.PaisAntigo = Convert.ToInt32(dataRow.Field<string>("PaisAntigo"));
            // Current and old CNPJ, CPF and SUFRAMA values are never null, because both texts turn
            // missing values into empty strings.
            alteracao.CnpjAtual = dataRow.Field<string>("CnpjAtual");
            alteracao.CnpjAntigo = dataRow.Field<string>("CnpjAntigo");
            alteracao.CpfAtual = dataRow.Field<string>("CpfAtual");
            alteracao.CpfAntigo = dataRow.Field<string>("CpfAntigo");
            alteracao.MunicipioAtual = dataRow.Field<string>("MunicipioAtual");
            alteracao.MunicipioAntigo = dataRow.Field<string>("MunicipioAntigo");
            alteracao.SuframaAtual = dataRow.Field<string>("SuframaAtual");
            alteracao.SuframaAntigo = dataRow.Field<string>("SuframaAntigo");
            alteracao.EnderecoAtual = dataRow.Field<string>("EnderecoAtual");
            alteracao.EnderecoAntigo = dataRow.Field<string>("EnderecoAntigo");
            alteracao.NumeroAtual = dataRow.Field<string>("NumeroAtual");
            alteracao.NumeroAntigo = dataRow.Field<string>("NumeroAntigo");
            alteracao.BairroAtual = dataRow.Field<string>("BairroAtual");
            alteracao.BairroAntigo = dataRow.Field<string>("BairroAntigo");
            // DataInicial is the partner's last update date from the query, not the begin
            // argument.
            alteracao.DataInicial = dataRow.Field<DateTime>("DataAtualizacao");
            // DataFinal is the same for every row: the range end with its time dropped, moved back
            // one day, so an end at any hour of a day gives midnight of the previous day.
            alteracao.DataFinal = _dataFinal.Date.AddDays(-1);
            return alteracao;
        }
    }
}
