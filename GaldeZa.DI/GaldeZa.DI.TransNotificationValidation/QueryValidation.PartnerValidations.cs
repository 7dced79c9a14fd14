/*
 * Registers the partner master-data rules of QueryValidation by calling AddValidation once per
 * rule with four strings and the value 2. The four strings are a message and query in T-SQL form,
 * then the same message and query in a second dialect that uses double-quoted identifiers, IFNULL
 * and Length. Each query looks only at the partner whose CardCode equals {objectEntry}, in the
 * database or schema that {companyDb} names, and returns rows only when that partner breaks its
 * rule. A CardType of 'L' or null fails the <> 'L' test, so those partners are skipped everywhere.
 * The two forms of a rule are separate literals and must be edited together.
 */
using Obberel.DI;

namespace GaldeZa.DI.TransNotificationValidation
{
    public partial class QueryValidation : TableAdapter
    {
        /// <summary>
        /// The rules take three shapes. Rules on OCRD columns read the partner row directly. Rules
        /// on CRD1 addresses or CRD7 tax rows test each child row and reach OCRD through an Exists
        /// or a join, so a partner with no child rows passes them. The two AdresType rules start
        /// from OCRD with Not Exists, so they fire exactly when the child row is absent. Rules that
        /// join "Entidade" or CodigoIbgeEstado name those tables without {companyDb}, so they
        /// resolve in the connection's own database or schema.
        /// </summary>
        private void AddPartnerValidations()
        {
            // CardName counts as missing when it is null or the empty string, because IsNull and
            // IFNULL turn null into '' before the compare. T-SQL ignores trailing spaces in =
            // comparisons, so in that form a name of only spaces also equals ''.
            AddValidation("Nome do Parceiro é um valor obrigatório [{companyDb}]..[OCRD].[CardName]",
                            "Select CardCode From [{companyDb}]..[OCRD] Where CardType<>'L' And IsNull(CardName,'') = '' And CardCode = '{objectEntry}'",
                            "Nome do Parceiro é um valor obrigatório {companyDb}.OCRD.CardName",
                            "Select \"CardCode\" From {companyDb}.OCRD Where \"CardType\" <>'L' And IFNULL(\"CardName\", '') = '' And \"CardCode\" = '{objectEntry}'", 2);
            // Applies the same null-or-empty test to Phone1, read from the partner row in OCRD
            // rather than from an address.
            AddValidation("Telefone 1 do parceiro é um valor obrigatório [{companyDb}]..[OCRD].[Phone1]",
                            "Select CardCode From [{companyDb}]..[OCRD] Where CardType<>'L' And IsNull(Phone1,'') = '' And CardCode = '{objectEntry}'",
                            "Telefone 1 do parceiro é um valor obrigatório {companyDb}.OCRD.Phone1",
                            "Select \"CardCode\" From {companyDb}.OCRD Where \"CardType\" <>'L' And IFNULL(\"Phone1\", '') = '' And \"CardCode\" = '{objectEntry}'", 2);
            // Phone2 is required under the same test as Phone1, so a partner with only one number
            // on file fails here.
            AddValidation("Telefone 2 do parceiro é um valor obrigatório [{companyDb}]..[OCRD].[Phone2]",
                            "Select CardCode From [{companyDb}]..[OCRD] Where CardType<>'L' And  IsNull(Phone2,'') = '' And CardCode = '{objectEntry}'",
                            "Telefone 2 do parceiro é um valor obrigatório {companyDb}.OCRD.Phone2",
                            "Select \"CardCode\" From {companyDb}.OCRD Where \"CardType\" <>'L' And IFNULL(\"Phone2\", '') = '' And \"CardCode\" = '{objectEntry}'", 2);
            // This is the first of the per-address rules. Each CRD1 row of the partner is tested,
            // and the correlated Exists on OCRD applies the CardType filter from the partner row.
            // A partner with three addresses, one of them missing AddrType, returns one row. A
            // partner with no CRD1 rows returns none.
            AddValidation("Tipo de Logradouro do endereço do parceiro é um valor obrigatório [{companyDb}]..[CRD1].[AddrType]",
                            @"Select CardCode From [{companyDb}]..[CRD1] P1 Where IsNull(P1.AddrType,'') = '' And P1.CardCode = '{objectEntry}'
                                                                  And Exists (Select 1 from [{companyDb}]..[OCRD] P Where P.CardType<>'L' And P.CardCode=P1.CardCode)",
                            "Tipo de Logradouro do endereço do parceiro é um valor obrigatório {companyDb}.CRD1.AddrType",
                            @"Select ""CardCode"" From {companyDb}.CRD1 P1 Where IFNULL(P1.""AddrType"", '') = '' And P1.""CardCode"" = '{objectEntry}'
                                        And Exists(Select 1 from {companyDb}.OCRD P Where P.""CardType""<>'L' And P.""CardCode""=P1.""CardCode"")", 2);
            // Street follows the same per-address pattern. Each address without a street yields
            // its own CardCode row, so the number of rows equals the number of failing addresses.
            AddValidation("Rua do endereço do parceiro é um valor obrigatório [{companyDb}]..[CRD1].[Street]",
                            @"Select CardCode From [{companyDb}]..[CRD1] P1 Where IsNull(P1.Street,'') = '' And P1.CardCode = '{objectEntry}'
                                                               And Exists (Select 1 from [{companyDb}]..[OCRD] P Where P.CardType<>'L' And P.CardCode=P1.CardCode)",
                            "Rua do endereço do parceiro é um valor obrigatório {companyDb}.CRD1.Street",
                            @"Select ""CardCode"" From {companyDb}.CRD1 P1 Where IFNULL(P1.""Street"",'') = '' And P1.""CardCode"" = '{objectEntry}'
                                                And Exists(Select 1 from {companyDb}.OCRD P Where P.""CardType"" <> 'L' And P.""CardCode""=P1.""CardCode"")", 2);
            // StreetNo is tested as text: null and '' fail, while any non-empty value such as '0'
            // passes.
            AddValidation("Rua Número do endereço do parceiro é um valor obrigatório [{companyDb}]..[CRD1].[StreetNo]",
                            @"Select CardCode From [{companyDb}]..[CRD1] P1 Where IsNull(P1.StreetNo,'') = '' And P1.CardCode = '{objectEntry}'
                                                                 And Exists (Select 1 from [{companyDb}]..[OCRD] P Where P.CardType<>'L' And P.CardCode=P1.CardCode)",
                            "Rua Número do endereço do parceiro é um valor obrigatório {companyDb}.CRD1.StreetNo",
                            @"Select ""CardCode"" From {companyDb}.CRD1 P1 Where IFNULL(P1.""StreetNo"",'') = '' And P1.""CardCode"" = '{objectEntry}'
                                                 And Exists (Select 1 from {companyDb}.OCRD P Where P.""CardType""<>'L' And P.""CardCode""=P1.""CardCode"")", 2);
            // ZipCode only has to be present here. Its format and range against State are checked
            // by the CEP rule further down, which first removes '/', '.' and '-'.
            AddValidation("CEP do endereço do parceiro é um valor obrigatório [{companyDb}]..[CRD1].[ZipCode]",
                            @"Select CardCode From [{companyDb}]..[CRD1] P1 Where IsNull(P1.ZipCode,'') = '' And P1.CardCode = '{objectEntry}'
                                                               And Exists (Select 1 from [{companyDb}]..[OCRD] P Where P.CardType<>'L' And P.CardCode=P1.CardCode)",
                            "CEP do endereço do parceiro é um valor obrigatório {companyDb}.CRD1.ZipCode",
                            @"Select ""CardCode"" From {companyDb}.CRD1 P1 Where IFNULL(P1.""ZipCode"",'') = '' And P1.""CardCode"" = '{objectEntry}'
                                                    And Exists(Select 1 from {companyDb}.OCRD P Where P.""CardType"" <> 'L' And P.""CardCode""=P1.""CardCode"")", 2);
            // Block is required on each address, using the same null-or-empty test.
            AddValidation("Bairro do endereço do parceiro é um valor obrigatório [{companyDb}]..[CRD1].[Block]",
                            @"Select CardCode From [{companyDb}]..[CRD1] P1 Where IsNull(P1.Block,'') = '' And P1.CardCode = '{objectEntry}'
                                                               And Exists (Select 1 from [{companyDb}]..[OCRD] P Where P.CardType<>'L' And P.CardCode=P1.CardCode)",
                            "Bairro do endereço do parceiro é um valor obrigatório {companyDb}.CRD1.Block",
                            @"Select ""CardCode"" From {companyDb}.CRD1 P1 Where IFNULL(P1.""Block"",'') = '' And P1.""CardCode"" = '{objectEntry}'
                                                        And Exists(Select 1 from {companyDb}.OCRD P Where P.""CardType"" <>'L' And P.""CardCode""=P1.""CardCode"")", 2);
            // A blank State fails here and also fails the length rule below, since the length of
            // '' is 0 and 0 <> 2. One blank State therefore produces a row under both rules.
            AddValidation("Estado do endereço do parceiro é um valor obrigatório [{companyDb}]..[CRD1].[State]",
                            @"Select CardCode From [{companyDb}]..[CRD1] P1 Where IsNull(P1.State,'') = '' And P1.CardCode = '{objectEntry}'
                                                              And Exists (Select 1 from [{companyDb}]..[OCRD] P Where P.CardType<>'L' And P.CardCode=P1.CardCode)",
                            "Estado do endereço do parceiro é um valor obrigatório {companyDb}.CRD1.State",
                            @"Select ""CardCode"" From {companyDb}.CRD1 P1 Where IFNULL(P1.""State"",'') = '' And P1.""CardCode"" = '{objectEntry}'
                And Exists(Select 1 from {companyDb}.OCRD P Where P.""CardType""<>'L' And P.""CardCode""=P1.""CardCode"")", 2);
            // Flags any State whose length is not exactly 2, not only longer ones: 'S' (1) and ''
            // (0) match as well as 'SPX' (3). T-SQL Len does not count trailing spaces, so 'SP '
            // gives 2 in that form.
            AddValidation("Estado do endereço do parceiro não poder ter mais de 2 digitos [{companyDb}]..[CRD1].[State]",
                            @"Select CardCode From [{companyDb}]..[CRD1] P1 Where Len(IsNull(P1.State,'')) <> 2 And P1.CardCode = '{objectEntry}'
                                                               And Exists (Select 1 from [{companyDb}]..[OCRD] P Where P.CardType<>'L' And P.CardCode=P1.CardCode)",
                            "Estado do endereço do parceiro não poder ter mais de 2 digitos {companyDb}.CRD1.State",
                            @"Select ""CardCode"" From {companyDb}.CRD1 P1 Where Length(IFNULL(P1.""State"",'')) <> 2 And P1.""CardCode"" = '{objectEntry}'
                                                  And Exists(Select 1 from {companyDb}.OCRD P Where P.""CardType""<>'L' And P.""CardCode""=P1.""CardCode"")", 2);
            // Flags an address whose Country is not 'BR' and whose State is not 'EX'. Country 'US'
            // with State 'NY' returns a row, and Country 'BR' never does. A blank Country counts
            // as not 'BR', so a blank-country address whose State is not 'EX' also returns a row.
            AddValidation("Estado do endereço do parceiro não pode ser diferente de 'EX' quando país diferente de 'BR' [{companyDb}]..[CRD1].[State]",
                            @"Select CardCode From [{companyDb}]..[CRD1] P1 Where IsNull(P1.State,'') <> 'EX' And P1.CardCode = '{objectEntry}' And IsNull(P1.Country,'') <> 'BR' 
                                                              And Exists (Select 1 from [{companyDb}]..[OCRD] P Where P.CardType<>'L' And P.CardCode=P1.CardCode)",
                            "Estado do endereço do parceiro não pode ser diferente de 'EX' quando país diferente de 'BR' {companyDb}.CRD1.State",
                            @"Select ""CardCode"" From {companyDb}.CRD1 P1 Where IFNULL(P1.""State"",'') <> 'EX' And P1.""CardCode"" = '{objectEntry}' And IFNULL(P1.""Country"",'') <> 'BR' 
                                                              And Exists(Select 1 from {companyDb}.OCRD P Where P.""CardType"" <> 'L' And P.""CardCode"" = P1.""CardCode"")", 2);
            // The T-SQL form treats County as a number and counts null or 0 as missing. The second
            // form compares County with an empty string. Both keep the per-address Exists on OCRD.
            AddValidation("Município do endereço do parceiro é um valor obrigatório [{companyDb}]..[CRD1].[County]",
                            @"Select CardCode From [{companyDb}]..[CRD1] P1 Where IsNull(P1.County,0) = 0 And P1.CardCode = '{objectEntry}'
                                                               And Exists (Select 1 from [{companyDb}]..[OCRD] P Where P.CardType<>'L' And P.CardCode=P1.CardCode)",
                            "Município do endereço do parceiro é um valor obrigatório {companyDb}.CRD1.County",
                            @"Select ""CardCode"" From {companyDb}.CRD1 P1 Where IFNULL(P1.""County"",'') = '' And P1.""CardCode"" = '{objectEntry}'
                                                    And Exists(Select 1 from {companyDb}.OCRD P Where P.""CardType""<>'L' And P.""CardCode""=P1.""CardCode"")", 2);
            // Joins each address to OCNT on County = AbsId and flags IbgeCode values whose length
            // is not 7; a null IbgeCode counts as length 0. Example: IbgeCode '123456' has length
            // 6 and returns a row. Addresses whose County matches no OCNT row drop out of the
            // inner join and are not checked here.
            AddValidation("O Código Ibge do Municipio do parceiro não pode ser diferente de 7 digitos. [{companyDb}]..[OCNT].[IbgeCode]",
                            @"Select CardCode From [{companyDb}]..[CRD1] T0 Inner Join [{companyDb}]..[OCNT] T1 On IsNull(T0.County,'') = T1.AbsId Where Len(IsNull(IbgeCode,'')) <> 7 And T0.CardCode = '{objectEntry}'
                                                             And Exists (Select 1 from [{companyDb}]..[OCRD] P Where P.CardType<>'L' And P.CardCode=T0.CardCode)",
                            "O Código Ibge do Municipio do parceiro não pode ser diferente de 7 digitos. {companyDb}.OCNT.IbgeCode",
                            @"Select ""CardCode"" From {companyDb}.CRD1 T0 Inner Join {companyDb}.OCNT T1 On IFNULL(T0.""County"",'') = T1.""AbsId"" Where Length(IFNULL(""IbgeCode"",'')) <> 7 And T0.""CardCode"" = '{objectEntry}'
                                                             And Exists(Select 1 from {companyDb}.OCRD P Where P.""CardType"" <> 'L' And P.""CardCode"" = T0.""CardCode"")", 2);
            // Country is required on each address. The CEP rule below reads the same column and
            // only checks addresses whose Country is exactly 'BR'.
            AddValidation("País do endereço do parceiro é um valor obrigatório [{companyDb}]..[CRD1].[Country]",
                            @"Select CardCode From [{companyDb}]..[CRD1] P1 Where IsNull(P1.Country,'') = '' And P1.CardCode = '{objectEntry}'
                                                              And Exists (Select 1 from [{companyDb}]..[OCRD] P Where P.CardType<>'L' And P.CardCode=P1.CardCode)",
                            "País do endereço do parceiro é um valor obrigatório {companyDb}.CRD1.Country",
                            @"Select ""CardCode"" From {companyDb}.CRD1 P1 Where IFNULL(P1.""Country"",'') = '' And P1.""CardCode"" = '{objectEntry}'
                                              And Exists(Select 1 from {companyDb}.OCRD P Where P.""CardType""<>'L' And P.""CardCode""=P1.""CardCode"")", 2);
            // Reads the CRD7 row whose Address is null or empty and whose AddrType is 'S'. Rows
            // with a non-empty Address are handled by the per-address IE rule below, which joins
            // them to CRD1. This rule fails only when both TaxId0 and TaxId4 are blank, and only
            // for partners whose OCRD Country is 'BR'; filling either one passes. A partner
            // without such a CRD7 row returns nothing.
            AddValidation("O CNPJ ou CPF devem ser preenchidos, os dois campos estão em branco na aba contabilidade preencha um deles. [{companyDb}]..[CRD7].[TaxId0] / [{companyDb}]..[CRD7].[TaxId4]",
                            @"Select CardCode From [{companyDb}]..[CRD7] P7 Where IsNull(P7.TaxId0,'') = '' and IsNull(P7.TaxId4,'') = '' And P7.CardCode = '{objectEntry}' And IsNull(P7.Address ,'') = '' And P7.AddrType = 'S'
                                                              And Exists (Select 1 from [{companyDb}]..[OCRD] P Where P.CardType<>'L' And P.CardCode=P7.CardCode And P.Country = 'BR')",
                            "O CNPJ ou CPF devem ser preenchidos, os dois campos estão em branco na aba contabilidade preencha um deles. {companyDb}.CRD7.TaxId0 / {companyDb}.CRD7.TaxId4",
                            @"Select ""CardCode"" From {companyDb}.CRD7 P7 Where IFNULL(P7.""TaxId0"",'') = '' and IFNULL(P7.""TaxId4"",'') = '' And P7.""CardCode"" = '{objectEntry}'
                And IFNULL(P7.""Address"",'') = '' And P7.""AddrType"" = 'S'
                And Exists(Select 1 from {companyDb}.OCRD P Where P.""CardType"" <>'L' And P.""CardCode""=P7.""CardCode"" And P.""Country"" = 'BR')", 2);
            // TaxId1 on the same CRD7 row is required with no Country filter, unlike the
            // TaxId0/TaxId4 rule, so partners of every country need it. Its content is checked
            // separately by the rule that calls ValidateIENumber.
            AddValidation("A Inscrição Estadual do parceiro na aba contabilidade é obrigatório. [{companyDb}]..[CRD7].[TaxId1]",
                            @"Select CardCode From [{companyDb}]..[CRD7] P7 Where IsNull(P7.TaxId1,'') = '' And P7.CardCode = '{objectEntry}' And IsNull(P7.Address ,'') = '' And P7.AddrType = 'S'
                                                              And Exists (Select 1 from [{companyDb}]..[OCRD] P Where P.CardType<>'L' And P.CardCode=P7.CardCode)",
                            "A Inscrição Estadual do parceiro na aba contabilidade é obrigatório. {companyDb}.CRD7.TaxId1",
                            @"Select ""CardCode"" From {companyDb}.CRD7 P7 Where IFNULL(P7.""TaxId1"",'') = '' And P7.""CardCode"" = '{objectEntry}' And IFNULL(P7.""Address"",'') = '' And P7.""AddrType"" = 'S'
                                                            And Exists (Select 1 from {companyDb}.OCRD P Where P.""CardType""<>'L' And P.""CardCode""=P7.""CardCode"")", 2);
            // Null CNAEID is turned into 0 before comparing with 0, so null and 0 both fail. In
            // the second form the column is the quoted "CNAEId"; quoted identifiers keep their
            // case, so that spelling must match the column as stored.
            AddValidation("O Código CNAE do parceiro na aba contabilidade é obrigatório. [{companyDb}]..[CRD7].[CNAEID]",
                            @"Select CardCode From [{companyDb}]..[CRD7] P7 Where IsNull(P7.CNAEID,0) = 0 And P7.CardCode = '{objectEntry}' And IsNull(P7.Address ,'') = '' And P7.AddrType = 'S'
                                                              And Exists (Select 1 from [{companyDb}]..[OCRD] P Where P.CardType<>'L' And P.CardCode=P7.CardCode)",
                            "O Código CNAE do parceiro na aba contabilidade é obrigatório. {companyDb}.CRD7.CNAEID",
                            @"Select ""CardCode"" From {companyDb}.CRD7 P7 Where IFNULL(P7.""CNAEId"",0) = 0 And P7.""CardCode"" = '{objectEntry}' And IFNULL(P7.""Address"",'') = '' And P7.""AddrType"" = 'S'
                                                              And Exists(Select 1 from {companyDb}.OCRD P Where P.""CardType"" <> 'L' And P.""CardCode"" = P7.""CardCode"")", 2);
            // Uses the inverted shape: starts from the OCRD row and fires when no CRD1 row has
            // AdresType 'B', so a partner with no addresses at all fails. AdresType is a different
            // column from the AddrType tested above.
            AddValidation("O endereço de cobrança do parceiro é um valor obrigatório [{companyDb}]..[CRD1].[Address]",
                            @"Select P.CardCode from [{companyDb}]..[OCRD] P Where P.CardType<>'L' And P.CardCode='{objectEntry}' and not exists (select 1 from [{companyDb}]..[CRD1] P1 where P1.CardCode = P.CardCode and P1.AdresType = 'B')",
                            "O endereço de cobrança do parceiro é um valor obrigatório {companyDb}.CRD1.Address",
                            @"Select P.""CardCode"" from {companyDb}.OCRD P Where P.""CardType""<>'L' And P.""CardCode""='{objectEntry}' and not exists (select 1 from {companyDb}.CRD1 P1 where P1.""CardCode"" = P.""CardCode"" and P1.""AdresType"" = 'B')", 2);
            // Uses the same Not Exists shape with AdresType 'S'. A partner that has only 'B'
            // addresses fails here but passes the previous rule.
            AddValidation("O endereço de destinatário do parceiro é um valor obrigatório [{companyDb}]..[CRD1].[Address]",
                            @"Select P.CardCode from [{companyDb}]..[OCRD] P Where P.CardType<>'L' And P.CardCode='{objectEntry}' and not exists (select 1 from [{companyDb}]..[CRD1] P1 where P1.CardCode = P.CardCode and P1.AdresType = 'S')",
                            "O endereço de destinatário do parceiro é um valor obrigatório {companyDb}.CRD1.Address",
                            @"Select P.""CardCode"" from {companyDb}.OCRD P Where P.""CardType""<>'L' And P.""CardCode""='{objectEntry}' and not exists(select 1 from {companyDb}.CRD1 P1 where P1.""CardCode"" = P.""CardCode"" and P1.""AdresType"" = 'S')", 2);
            // Applies only when the "Entidade" row whose CompanyDb equals {companyDb} has
            // PartnerTelephoneId 1; with any other value the inner join leaves nothing. When it
            // applies, a Phone1 longer than 3 characters fails: '011' passes and '0113' fails. A
            // null Phone1 gives a null length, the comparison is not true, and nothing is
            // returned. Several matching "Entidade" rows repeat the CardCode.
            AddValidation("Não é permitido inserir DDD superior a 3 dígitos. [{companyDb}]..[OCRD].Phone1", @"Select t1.CardCode From [{companyDb}]..[OCRD] t1
                  Inner Join ""Entidade"" t2 on t2.CompanyDb = '{companyDb}'
                  where t2.PartnerTelephoneId = 1 and len(t1.Phone1) > 3 And t1.CardCode = '{objectEntry}'
                  And t1.CardType<>'L'",
                            "Não é permitido inserir DDD superior a 3 dígitos. {companyDb}.OCRD.Phone1", @"Select t1.""CardCode"" From {companyDb}.OCRD t1
                  Inner Join ""Entidade"" t2 on t2.""CompanyDb"" = '{companyDb}'
                  where t2.""PartnerTelephoneId"" = 1 and Length(t1.""Phone1"") > 3 And t1.""CardCode"" = '{objectEntry}'
                  And t1.""CardType"" <> 'L'", 2);
            // Mirrors the previous rule: with PartnerTelephoneId 2, the 3-character limit moves to
            // Phone2. For a single "Entidade" row, at most one of these two rules can apply.
            AddValidation("Não é permitido inserir DDD superior a 3 dígitos. [{companyDb}]..[OCRD].Phone2", @"Select t1.CardCode From [{companyDb}]..[OCRD] t1
                  Inner Join ""Entidade"" t2 on t2.CompanyDb = '{companyDb}'
                  where t2.PartnerTelephoneId = 2 and len(t1.Phone2) > 3 And t1.CardCode = '{objectEntry}'
                  And t1.CardType<>'L'",
                            "Não é permitido inserir DDD superior a 3 dígitos. {companyDb}.OCRD.Phone2", @"Select t1.""CardCode"" From {companyDb}.OCRD t1
                  Inner Join ""Entidade"" t2 on t2.""CompanyDb"" = '{companyDb}'
                  where t2.""PartnerTelephoneId"" = 2 and Length(t1.""Phone2"") > 3 And t1.""CardCode"" = '{objectEntry}'
                  And t1.""CardType"" <> 'L'", 2);
            // Measures the partner's Phone1 from OCRD but takes State from each CRD1 address, and
            // applies only with PartnerTelephoneId 1. It fires when the partner has an 'SP'
            // address and Phone1 is longer than 9 characters, and each such address repeats the
            // CardCode. Example: '1234567890' (10 characters) with one 'SP' address returns one
            // row; 9 characters passes.
            AddValidation("Não é permitido inserir Telefone com a quantidade superior a 9 dígitos para o estado de SP [{companyDb}]..[CRD1].[Phone1]", @"Select T1.CardCode 
                    From [{companyDb}]..CRD1 T1 
                        Inner Join ""Entidade"" T2 On T2.CompanyDb = '{companyDb}' 
                        Inner Join [{companyDb}]..OCRD T3 On T1.CardCode = T3.CardCode 
                    Where T2.PartnerTelephoneId = 1
                    And LEN(ISNULL(T3.Phone1,''))>9 
                    And T1.State = 'SP'
                    And T3.CardType<>'L'
                    And T1.CardCode = '{objectEntry}'",
                            "Não é permitido inserir Telefone com a quantidade superior a 9 dígitos para o estado de SP {companyDb}.CRD1.Phone1", @"Select T1.""CardCode""
                    From {companyDb}.CRD1 T1
                        Inner Join ""Entidade"" T2 On T2.""CompanyDb"" = '{companyDb}'
                        Inner Join {companyDb}.OCRD T3 On T1.""CardCode"" = T3.""CardCode""
                    Where T2.""PartnerTelephoneId"" = 1
                    And Length(IFNULL(T3.""Phone1"",''))> 9
                    And T1.""State"" = 'SP'
                    And T3.""CardType"" <> 'L'
                    And T1.""CardCode"" = '{objectEntry}'", 2);
            // Applies the same 9-character SP limit to Phone2 under PartnerTelephoneId 2. A null
            // Phone2 becomes '' through ISNULL or IFNULL, has length 0 and passes.
            AddValidation("Não é permitido inserir Telefone com a quantidade superior a 9 dígitos para o estado de SP [{companyDb}]..[CRD1].[Phone2]", @"Select T1.CardCode 
                    From [{companyDb}]..CRD1 T1 
                        Inner Join ""Entidade"" T2 On T2.CompanyDb = '{companyDb}' 
                        Inner Join [{companyDb}]..OCRD T3 On T1.CardCode = T3.CardCode 
                    Where T2.PartnerTelephoneId = 2
                    And LEN(ISNULL(T3.Phone2,''))>9 
                    And T1.State = 'SP' 
                    And T3.CardType<>'L'
                    And T1.CardCode = '{objectEntry}'",
                            "Não é permitido inserir Telefone com a quantidade superior a 9 dígitos para o estado de SP {companyDb}.CRD1.Phone2", @"Select T1.""CardCode""
                    From {companyDb}.CRD1 T1
                        Inner Join ""Entidade"" T2 On T2.""CompanyDb"" = '{companyDb}'
                        Inner Join {companyDb}.OCRD T3 On T1.""CardCode"" = T3.""CardCode""
                    Where T2.""PartnerTelephoneId"" = 2
                    And Length(IFNULL(T3.""Phone2"",''))> 9
                    And T1.""State"" = 'SP'
                    And T3.""CardType"" <> 'L'
                    And T1.""CardCode"" = '{objectEntry}'", 2);
            // Sets an 8-character limit for addresses whose State is not 'SP'. A null State makes
            // State <> 'SP' not true, so that address is skipped by both this rule and the SP
            // rule, while an empty-string State counts as not 'SP'. A partner with an 'SP' address
            // and one elsewhere is held to both limits, so a 9-character Phone1 passes the SP rule
            // and fails this one.
            AddValidation("Não é permitido inserir Telefone com a quantidade superior a 8 dígitos [{companyDb}]..[CRD1].[Phone1]", @"Select T1.CardCode 
                    From [{companyDb}]..CRD1 T1 
                        Inner Join ""Entidade"" T2 On T2.CompanyDb = '{companyDb}' 
                        Inner Join [{companyDb}]..OCRD T3 On T1.CardCode = T3.CardCode 
                    Where T2.PartnerTelephoneId = 1
                    And LEN(ISNULL(T3.Phone1,''))>8 
                    And T1.State <> 'SP' 
                    And T3.CardType<>'L'
                    And T1.CardCode = '{objectEntry}'",
                            "Não é permitido inserir Telefone com a quantidade superior a 8 dígitos {companyDb}.CRD1.Phone1", @"Select T1.""CardCode"" 
                    From {companyDb}.CRD1 T1
                        Inner Join ""Entidade"" T2 On T2.""CompanyDb"" = '{companyDb}'
                        Inner Join {companyDb}.OCRD T3 On T1.""CardCode"" = T3.""CardCode""
                    Where T2.""PartnerTelephoneId"" = 1
                    And Length(IFNULL(T3.""Phone1"",''))> 8
                    And T1.""State"" <> 'SP'
                    And T3.""CardType"" <> 'L'
                    And T1.""CardCode"" = '{objectEntry}'", 2);
            // The Phone2 counterpart of the 8-character rule, under PartnerTelephoneId 2. The
            // conditions are listed in a different order but select the same rows.
            AddValidation("Não é permitido inserir Telefone com a quantidade superior a 8 dígitos [{companyDb}]..[CRD1].[Phone2]", @"Select T1.CardCode 
                    From [{companyDb}]..CRD1 T1 
                        Inner Join ""Entidade"" T2 On T2.CompanyDb = '{companyDb}' 
                        Inner Join [{companyDb}]..OCRD T3 On T1.CardCode = T3.CardCode 
                    Where T2.PartnerTelephoneId = 2
                    And LEN(ISNULL(T3.Phone2,''))>8 
                    And T3.CardType<>'L'
                    And T1.State <> 'SP' 
                    And T1.CardCode = '{objectEntry}'",
                            "Não é permitido inserir Telefone com a quantidade superior a 8 dígitos {companyDb}.CRD1.Phone2", @"Select T1.""CardCode""
                    From {companyDb}.CRD1 T1
                        Inner Join ""Entidade"" T2 On T2.""CompanyDb"" = '{companyDb}'
                        Inner Join {companyDb}.OCRD T3 On T1.""CardCode"" = T3.""CardCode""
                    Where T2.""PartnerTelephoneId"" = 2
                    And Length(IFNULL(T3.""Phone2"",''))> 8
                    And T3.""CardType"" <> 'L'
                    And T1.""State"" <> 'SP'
                    And T1.""CardCode"" = '{objectEntry}'", 2);
            // Checks CEP against State for addresses whose Country is exactly 'BR', after removing
            // '/', '.' and '-'. The second form removes them with nested Replace calls; the T-SQL
            // form passes those characters to dbo.ReplaceCaracter. The CASE gives 1 for a valid
            // pair and 0 otherwise, blank CEP included, and the outer Where keeps rows that are
            // not 1. Example: 'MG' with '30.130-010' becomes '30130010', falls in
            // 30000000..39999999 and is dropped; the same CEP under 'RJ' is returned. The T-SQL
            // form compares numbers, so the SP bound 01000000 is 1000000; the second form compares
            // text bounds.
            AddValidation("Não é permitido inserir Parceiros com CEP inválidos quando o País for Brasil [{companyDb}]..[CRD1].[ZipCode]", @"Select * From (
                    Select dbo.ReplaceCaracter(Isnull(T1.ZipCode,''),'/.-','') as zipcode, 
		                Isnull(T1.State,'') as uf
	                From [{companyDb}]..[CRD1] T1
                        Inner Join [{companyDb}]..OCRD T3 On T1.CardCode = T3.CardCode 
	                    Where T1.CardCode = '{objectEntry}'
                        And T3.CardType <> 'L'
                        And IsNull(T1.Country,'') = 'BR'
                        ) a
                    where 1 != (case
                                when zipcode = '' then 0
	                			when uf = 'AC' And zipcode between 69900000 And 69999999 then 1 
	                			when uf = 'AL' And zipcode Between 57000000 And 57999999 then 1
	                			when uf = 'AM' And zipcode Between 69000000 And 69299999 then 1
	                			when uf = 'AM' And zipcode Between 69400000 And 69899999 then 1
                                when uf = 'AP' And zipcode Between 68900000 And 68999999 then 1
	                			when uf = 'BA' And zipcode Between 40000000 And 48999999 then 1
	                			when uf = 'CE' And zipcode Between 60000000 And 63999999 then 1
	                			when uf = 'DF' And zipcode Between 70000000 And 72799999 then 1
	                			when uf = 'DF' And zipcode Between 73000000 And 73699999 then 1
	                			when uf = 'ES' And zipcode Between 29000000 And 29999999 then 1
	                			when uf = 'GO' And zipcode Between 72800000 And 72999999 then 1
	                			when uf = 'GO' And zipcode Between 73700000 And 76799999 then 1
	                			when uf = 'MA' And zipcode Between 65000000 And 65999999 then 1
	                			when uf = 'MG' And zipcode Between 30000000 And 39999999 then 1
	                			when uf = 'MS' And zipcode Between 79000000 And 79999999 then 1
	                			when uf = 'MT' And zipcode Between 78000000 And 78899999 then 1
	                			when uf = 'PA' And zipcode Between 66000000 And 68899999 then 1
	                			when uf = 'PB' And zipcode Between 58000000 And 58999999 then 1
	                			when uf = 'PE' And zipcode Between 50000000 And 56999999 then 1
	                			when uf = 'PI' And zipcode Between 64000000 And 64999999 then 1
	                			when uf = 'PR' And zipcode Between 80000000 And 87999999 then 1
	                			when uf = 'RJ' And zipcode Between 20000000 And 28999999 then 1
	                			when uf = 'RN' And zipcode Between 59000000 And 59999999 then 1
	                			when uf = 'RO' And zipcode Between 76800000 And 76999999 then 1
	                			when uf = 'RR' And zipcode Between 69300000 And 69399999 then 1
	                			when uf = 'RS' And zipcode Between 90000000 And 99999999 then 1
	                			when uf = 'SC' And zipcode Between 88000000 And 89999999 then 1
	                			when uf = 'SE' And zipcode Between 49000000 And 49999999 then 1
	                			when uf = 'SP' And zipcode Between 01000000 And 19999999 then 1
	                			when uf = 'TO' And zipcode Between 77000000 And 77999999 then 1
                                when uf = 'EX' And zipcode = 99999999 then 1
                                else 0 
	                		end)",
                            "Não é permitido inserir Parceiros com CEP inválidos quando o País for Brasil {companyDb}.CRD1.ZipCode",
                            @"Select * From (
                     Select Replace(Replace(Replace(IFNULL(T1.""ZipCode"", ''), '/', ''), '.', ''),'-','') as zipcode,
                        IFNULL(T1.""State"", '') as uf
                    From {companyDb}.CRD1 T1
                        Inner Join {companyDb}.OCRD T3 On T1.""CardCode"" = T3.""CardCode""
                        Where T1.""CardCode"" = '{objectEntry}'
                        And T3.""CardType"" <> 'L'
                        And IFNULL(T1.""Country"",'') = 'BR'
                        ) a
                    where 1 != (case
                                when zipcode = '' then 0
	                			when uf = 'AC' And zipcode between '69900000' And '69999999' then 1
                                when uf = 'AL' And zipcode Between '57000000' And '57999999' then 1
                                when uf = 'AM' And zipcode Between '69000000' And '69299999' then 1
                                when uf = 'AM' And zipcode Between '69400000' And '69899999' then 1
                                when uf = 'AP' And zipcode Between '68900000' And '68999999' then 1
                                when uf = 'BA' And zipcode Between '40000000' And '48999999' then 1
                                when uf = 'CE' And zipcode Between '60000000' And '63999999' then 1
                                when uf = 'DF' And zipcode Between '70000000' And '72799999' then 1
                                when uf = 'DF' And zipcode Between '73000000' And '73699999' then 1
                                when uf = 'ES' And zipcode Between '29000000' And '29999999' then 1
                                when uf = 'GO' And zipcode Between '72800000' And '72999999' then 1
                                when uf = 'GO' And zipcode Between '73700000' And '76799999' then 1
                                when uf = 'MA' And zipcode Between '65000000' And '65999999' then 1
                                when uf = 'MG' And zipcode Between '30000000' And '39999999' then 1
                                when uf = 'MS' And zipcode Between '79000000' And '79999999' then 1
                                when uf = 'MT' And zipcode Between '78000000' And '78899999' then 1
                                when uf = 'PA' And zipcode Between '66000000' And '68899999' then 1
                                when uf = 'PB' And zipcode Between '58000000' And '58999999' then 1
                                when uf = 'PE' And zipcode Between '50000000' And '56999999' then 1
                                when uf = 'PI' And zipcode Between '64000000' And '64999999' then 1
                                when uf = 'PR' And zipcode Between '80000000' And '87999999' then 1
                                when uf = 'RJ' And zipcode Between '20000000' And '28999999' then 1
                                when uf = 'RN' And zipcode Between '59000000' And '59999999' then 1
                                when uf = 'RO' And zipcode Between '76800000' And '76999999' then 1
                                when uf = 'RR' And zipcode Between '69300000' And '69399999' then 1
                                when uf = 'RS' And zipcode Between '90000000' And '99999999' then 1
                                when uf = 'SC' And zipcode Between '88000000' And '89999999' then 1
                                when uf = 'SE' And zipcode Between '49000000' And '49999999' then 1
                                when uf = 'SP' And zipcode Between '01000000' And '19999999' then 1
                                when uf = 'TO' And zipcode Between '77000000' And '77999999' then 1
                                when uf = 'EX' And zipcode = '99999999' then 1
                                else 0
                            end)", 2);
            // Runs only when the "Entidade" row with ID {entidadeId} has OrigemParticipante 0 or
            // 1. It takes the CRD7 row whose Address is exactly '' (a null Address does not match)
            // with AddrType 'S'. It trims outer spaces from TaxId1, removes '/', '.' and '-', and
            // skips the row if nothing is left, leaving a blank value to the required-field rule.
            // The result goes with OCRD.State2 to ValidateIENumber, and a return of 0 yields the
            // row.
            AddValidation("A inscrição estadual do parceiro é invalida." + "[{companyDb}]..[CRD7].[TaxId1]", @"Select P7.CardCode 
                    From [{companyDb}]..[CRD7] P7 
                    	Inner Join [{companyDb}]..OCRD P1 On P7.CardCode = P1.CardCode
                    	Inner Join ""Entidade"" T2 On T2.ID = {entidadeId} 
                    Where P7.CardCode = '{objectEntry}' 
                    	And P7.Address  = ''
                    	And P7.AddrType = 'S'
                        And P1.CardType<>'L'
                    	And dbo.ReplaceCaracter(RTRIM(LTRIM(IsNull(P7.TaxId1,''))),'/.-','') != '' 
                    	And dbo.ValidateIENumber(P1.State2,(dbo.ReplaceCaracter(RTRIM(LTRIM(ISNULL(P7.TaxId1,''))),'/.-',''))) = 0 
                    	And (T2.OrigemParticipante = 0 Or T2.OrigemParticipante = 1) 
                    	And Exists (Select 1 from [{companyDb}]..[OCRD] P Where  P.CardCode=P7.CardCode) ",
                            "A inscrição estadual do parceiro é invalida." + "{companyDb}.CRD7.TaxId1 ", @"Select P7.""CardCode"" 
                    From {companyDb}.CRD7 P7 
                    	Inner Join {companyDb}.OCRD P1 On P7.""CardCode"" = P1.""CardCode""
                    	Inner Join ""Entidade"" T2 On T2.""ID"" = {entidadeId} 
                    Where P7.""CardCode""='{objectEntry}' 
                    	And P7.""Address""=''
                    	And P7.""AddrType""='S'
                        And P1.""CardType""<>'L'
                    	And Replace(Replace(Replace(RTRIM(LTRIM(IFNULL(P7.""TaxId1"",''))), '/', ''), '.', ''),'-','') != '' 
                    	And ""ValidateIENumber""(P1.""State2"",Replace(Replace(Replace(RTRIM(LTRIM(IFNULL(P7.""TaxId1"",''))), '/', ''), '.', ''),'-','')) = 0 
                    	And (T2.""OrigemParticipante"" = 0 Or T2.""OrigemParticipante"" = 1) 
                    	And Exists (Select 1 from {companyDb}.OCRD P Where  P.""CardCode""=P7.""CardCode"")", 2);
            // Applies the same validation to CRD7 rows with a non-empty Address. Each is joined to
            // the CRD1 row with the same CardCode and Address and checked against that address's
            // State, not OCRD.State2. The join ignores AdresType, so if a 'B' and an 'S' address
            // share a name, the CRD7 row is checked against both States and can return two rows. A
            // CRD7 row whose Address matches no CRD1 row is not checked.
            AddValidation("A inscrição estadual do parceiro da aba Endereços é invalida." + "[{companyDb}]..[CRD7].[TaxId1] ", @"Select BP7.CardCode 
                    From [{companyDb}]..[CRD7] BP7 
                    	Inner Join [{companyDb}]..OCRD BP On BP7.CardCode = BP.CardCode
                        Inner Join [{companyDb}]..CRD1 BP1 On BP1.CardCode = BP.CardCode and BP1.Address = BP7.Address
                    	Inner Join ""Entidade"" T2 On T2.ID = {entidadeId} 
                    Where BP7.CardCode = '{objectEntry}' 
                    	And ISNULL(BP7.Address, '')<>''
                        And BP.CardType<>'L'
                    	And BP7.AddrType = 'S'
                    	And dbo.ReplaceCaracter(RTRIM(LTRIM(IsNull(BP7.TaxId1,''))),'/.-','') != '' 
                    	And dbo.ValidateIENumber(BP1.State, (dbo.ReplaceCaracter(RTRIM(LTRIM(ISNULL(BP7.TaxId1,''))),'/.-',''))) = 0 
                    	And (T2.OrigemParticipante = 0 Or T2.OrigemParticipante = 1) ",
                            "A inscrição estadual do parceiro da aba Endereços é invalida." + "{companyDb}.CRD7.TaxId1 ", @"Select BP7.""CardCode"" 
                    From {companyDb}.CRD7 BP7 
                    	Inner Join {companyDb}.OCRD BP On BP7.""CardCode"" = BP.""CardCode""
                        Inner Join {companyDb}.CRD1 BP1 On BP1.""CardCode"" = BP.""CardCode"" and BP1.""Address"" = BP7.""Address""
                    	Inner Join ""Entidade"" T2 On T2.""ID"" = {entidadeId} 
                    Where BP7.""CardCode"" = '{objectEntry}' 
                    	And IFNULL(BP7.""Address"", '')<>''
                        And BP.""CardType""<>'L'
                    	And BP7.""AddrType"" = 'S'
                    	And Replace(Replace(Replace(RTRIM(LTRIM(IFNULL(BP7.""TaxId1"",''))), '/', ''), '.', ''), '-', '') != '' 
                    	And ""ValidateIENumber""(BP1.""State"", Replace(Replace(Replace(RTRIM(LTRIM(IFNULL(BP7.""TaxId1"", ''))), '/', ''), '.', ''), '-', '')) = 0
                        And (T2.""OrigemParticipante"" = 0 Or T2.""OrigemParticipante"" = 1) ", 2);
            // For each address, joins County to OCNT and State to CodigoIbgeEstado.UF, casts the
            // first two characters of IbgeCode to an integer, and fires when it differs from
            // Codigo. Example: '3106200' gives 31; if the CodigoIbgeEstado row for that State
            // holds 31 nothing returns, otherwise the CardCode returns once, since the addresses
            // sit inside Exists. A null IbgeCode becomes '00', i.e. 0. Addresses with no matching
            // OCNT or CodigoIbgeEstado row are skipped.
            AddValidation("O Município deve conter o mesmo sufixo do Codigo do IBGE do Estado." + " [{companyDb}]..[OCNT].[IbgeCode]", @"SELECT T0.CardCode 
	            FROM   [{companyDb}]..OCRD T0 
	            WHERE  T0.CardType<>'L' 
	                   AND T0.CardCode = '{objectEntry}' 
	                   AND EXISTS (SELECT 1 
	                               FROM   [{companyDb}]..CRD1 T1 
	                                      INNER JOIN [{companyDb}]..OCNT T2 
	                                              ON T1.County = T2.AbsId 
	                                      INNER JOIN CodigoIbgeEstado T3 
	                                              ON T3.UF = T1.State
	                               WHERE  T1.CardCode = T0.CardCode 
	                                      AND CAST(Substring(ISNULL(T2.IbgeCode, '00'), 1, 2) AS INT) != T3.Codigo) ",
                            "O Município deve conter o mesmo sufixo do Codigo do IBGE do Estado." + " {companyDb}.OCNT.IbgeCode", @"SELECT T0.""CardCode""
	            FROM  {companyDb}.""OCRD"" T0 
	            WHERE  T0.""CardType""<>'L' 
	                   AND T0.""CardCode"" = '{objectEntry}' 
	                   AND EXISTS (SELECT 1 
	                               FROM  {companyDb}.""CRD1"" T1 
	                                      INNER JOIN {companyDb}.""OCNT"" T2 
	                                              ON T1.""County"" = T2.""AbsId"" 
	                                      INNER JOIN ""CodigoIbgeEstado"" T3 
	                                              ON T3.""UF"" = T1.""State""
	                               WHERE  T1.""CardCode"" = T0.""CardCode"" 
	                                      AND CAST(Substring(IFNULL(T2.""IbgeCode"", '00'), 1, 2) AS INT) != T3.""Codigo"")", 2);
        }
    }
}
