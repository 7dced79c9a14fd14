/*
 * Registers the fiscal consistency rules for one marketing document. Each AddValidation call
 * passes four strings: a message and a T-SQL query, then the same message and query written for a
 * dialect with double-quoted identifiers, IFNULL and LPAD. The strings are verbatim literals with
 * no $ prefix, so {companyDb}, {tableSuffix}, {objectEntry}, {entidadeId} and similar tokens stay
 * in the text as placeholders. Each query selects the rows of document {objectEntry} that break
 * the rule in its message. Tax-type numbers from the Imposto enumeration are joined into the text
 * when a rule is added, and two address rules go through AddValidationForDocumentAddress.
 */
using Obberel.DI;
using Obberel.DI.B1;
using System;
using System.Linq;

namespace GaldeZa.DI.TransNotificationValidation
{
    public partial class QueryValidation : TableAdapter
    {
        /// <summary>
        /// Makes only AddValidation and AddValidationForDocumentAddress calls and reads no fields
        /// of its own. The tables it queries are all built from one {tableSuffix}. O{tableSuffix}
        /// is the header, and {tableSuffix}1 holds item lines (ItemCode, LineNum, CSTs), joined on
        /// DocEntry. {tableSuffix}4 holds per-line tax rows, matched on DocEntry plus LineNum, and
        /// {tableSuffix}12 holds the address and tax-id columns (TaxId0, TaxId1, State,
        /// CountryS/CountryB). ModeloFiscalReferencia, Entidade and EntidadeCategoriaImposto are
        /// named without {companyDb}, so they are read from the connection's own database. Any new
        /// rule needs both query variants kept logically identical.
        /// </summary>
        private void AddDocumentsValidations()
        {

            // Returns one ItemCode per line of the document whose Dscription is null or empty.
            // IsNull(Dscription,'') = '' folds both cases into one test, so a NULL and a ''
            // description are each caught. ItemCode is not null skips lines with no item code.
            // TreeType != 'S' leaves out lines whose TreeType is 'S', so those lines need no
            // description. Example: a document with five lines, two of them blank, yields two
            // rows. No header join is made, so the rule applies whatever the document's Model is.
            // The second query applies the same three filters with IFNULL and quoted columns.
            AddValidation("A Descrição do Item é um valor obrigatório [{companyDb}]..[{tableSuffix}1].[Dscription]",
                @"Select ItemCode From [{companyDb}]..[{tableSuffix}1] Where ItemCode is not null And IsNull(Dscription,'') = '' And DocEntry = {objectEntry} And TreeType != 'S'",
                @"A Descrição do Item é um valor obrigatório {companyDb}.{tableSuffix}1.Dscription", @"SELECT ""ItemCode"" FROM {companyDb}.{tableSuffix}1 WHERE ""ItemCode"" IS NOT NULL AND IFNULL(""Dscription"",'') = '' AND ""DocEntry"" = {objectEntry} AND ""TreeType"" != 'S'");

            // Same line filters as the description rule, but it joins the header (alias orpc) only
            // to read Model. Lines are flagged only when the header Model is not 0. Example: a
            // line with an empty TaxCode is returned when Model is 5, but not when Model is 0. A
            // NULL Model also returns nothing, because NULL != 0 is unknown in SQL. The aliases
            // rpc1 and orpc are local names only, and the joined table is always O{tableSuffix},
            // whatever {tableSuffix} becomes. Null and empty TaxCode are treated alike through
            // IsNull/IFNULL.
            AddValidation("O Código de Imposto do Item é um valor obrigatório [{companyDb}]..[{tableSuffix}1].[TaxCode]",
                @"Select rpc1.ItemCode From [{companyDb}]..[{tableSuffix}1] rpc1
                    inner join [{companyDb}]..[O{tableSuffix}] orpc
                    on rpc1.DocEntry = orpc.DocEntry
                    Where rpc1.ItemCode is not null And IsNull(rpc1.TaxCode,'') = '' And orpc.Model != 0 
                    And rpc1.DocEntry = {objectEntry} And rpc1.TreeType != 'S'",
                @"O Código de Imposto do Item é um valor obrigatório {companyDb}.{tableSuffix}1.TaxCode", @"SELECT ""ItemCode"" FROM {companyDb}.{tableSuffix}1 rpc1
                    INNER JOIN {companyDb}.O{tableSuffix} orpc
                    ON rpc1.""DocEntry"" = orpc.""DocEntry""
                    WHERE rpc1.""ItemCode"" IS NOT NULL AND IFNULL(rpc1.""TaxCode"", '') = '' AND orpc.""Model"" != 0
                    AND rpc1.""DocEntry"" = {objectEntry} AND rpc1.""TreeType"" != 'S'");

            // Flags lines with a null or empty CFOPCode, using the same ItemCode and TreeType
            // filters as the description rule. Like that rule, it makes no header join, so no
            // Model value exempts a document. That differs from the TaxCode rule just above, which
            // skips Model 0. The result is one ItemCode per offending line, so a document whose
            // four lines all lack a CFOP returns four rows. If the filters are changed here, the
            // quoted query after the message must receive the same change, because each variant is
            // registered on its own.
            AddValidation("O CFOP do Item é um valor obrigatório [{companyDb}]..[{tableSuffix}1].[CFOPCode]",
                @"Select ItemCode From [{companyDb}]..[{tableSuffix}1] Where ItemCode is not null And IsNull(CFOPCode,'') = '' And DocEntry = {objectEntry} And TreeType != 'S'",
                @"O CFOP do Item é um valor obrigatório {companyDb}.{tableSuffix}1.CFOPCode", @"SELECT ""ItemCode"" FROM {companyDb}.{tableSuffix}1 WHERE ""ItemCode"" IS NOT NULL AND IFNULL(""CFOPCode"",'') = '' And ""DocEntry"" = {objectEntry} And ""TreeType"" != 'S'");

            // Each inner join also works as a filter. The OITM join drops lines whose item is
            // missing from the item master. The ModeloFiscalReferencia join drops documents whose
            // header Model has no Referencia row. The Entidade join on ID = {entidadeId} adds no
            // column, but it removes every row if that entity does not exist. Lines are then
            // exempt when the model's ModeloFiscal is in the listed codes, when ItemClass is 1, or
            // when U_TX_finNFe is '5' or '6'. Null ItemClass counts as 0 and null U_TX_finNFe as
            // '0', so unset values are still checked. Example: ItemClass NULL and finNFe NULL with
            // an empty CSTCode gives a row.
            AddValidation("O CST do ICMS do Item é um valor obrigatório [{companyDb}]..[{tableSuffix}1].[CSTCode]",
                @"Select T1.ItemCode 
                    From [{companyDb}]..[{tableSuffix}1] T1 
                        Inner Join [{companyDb}]..[O{tableSuffix}] T0 on T0.DocEntry = T1.DocEntry 
	                    Inner Join [{companyDb}]..[OITM] IT on T1.ItemCode = IT.ItemCode
                        Inner Join [ModeloFiscalReferencia] T2 on T2.Referencia = T0.Model 
                        Inner Join [Entidade] T3 On T3.ID={entidadeId} 
                    Where T1.ItemCode is not null 
                        And IsNull(T1.CSTCode,'')=''
                        And T1.DocEntry = {objectEntry} 
                        And T1.TreeType != 'S' 
                        And T2.ModeloFiscal Not In ('03','3A','3B','99')
	                    And IsNull(ItemClass,0)!=1
                        And IsNull(T0.U_TX_finNFe, '0') != '5'
                        And IsNull(T0.U_TX_finNFe, '0') != '6'",
                @"O CST do ICMS do Item é um valor obrigatório {companyDb}.{tableSuffix}1.CSTCode", @"SELECT T1.""ItemCode""
                    FROM {companyDb}.{tableSuffix}1 T1 
                        INNER JOIN {companyDb}.O{tableSuffix} T0 on T0.""DocEntry"" = T1.""DocEntry"" 
	                    INNER JOIN {companyDb}.OITM IT on T1.""ItemCode"" = IT.""ItemCode""
                        INNER JOIN ""ModeloFiscalReferencia"" T2 on T2.""Referencia"" = T0.""Model"" 
                        INNER JOIN ""Entidade"" T3 On T3.""ID""={entidadeId} 
                    WHERE T1.""ItemCode"" IS NOT NULL
                        AND IFNULL(T1.""CSTCode"",'')=''
                        AND T1.""DocEntry"" = {objectEntry} 
                        AND T1.""TreeType"" != 'S' 
                        AND T2.""ModeloFiscal"" NOT IN ('03','3A','3B','99')
	                    AND IFNULL(""ItemClass"",0)!=1
                        AND IFNULL(T0.""U_TX_finNFe"", '0') != '5' 
                        AND IFNULL(T0.""U_TX_finNFe"", '0') != '6'");

            // PIS version of the CST check. It keeps the U_TX_finNFe '5'/'6' exemption and the
            // ModeloFiscalReferencia join, so documents whose Model has no reference row are
            // skipped. It has no ModeloFiscal exclusion list, no OITM join and no ItemClass test.
            // So a document whose ModeloFiscal is '99' is exempt from the ICMS CST rule above but
            // still must carry CSTfPIS on every line. Example: two lines with an empty CSTfPIS on
            // such a document return two ItemCode rows. IsNull(T0.U_TX_finNFe,'0') makes an unset
            // purpose field count as checked.
            AddValidation("O CST do PIS do Item é um valor obrigatório [{companyDb}]..[{tableSuffix}1].[CSTfPIS]",
                @"Select T1.ItemCode 
                    From [{companyDb}]..[{tableSuffix}1] T1 
                            Inner Join [{companyDb}]..[O{tableSuffix}] T0 on T0.DocEntry = T1.DocEntry 
                            Inner Join [ModeloFiscalReferencia] T2 on T2.Referencia = T0.Model 
                    Where T1.ItemCode is not null And IsNull(T1.CSTfPIS,'') = '' 
                        And T1.DocEntry = {objectEntry} 
                        And T1.TreeType != 'S'
                        And IsNull(T0.U_TX_finNFe, '0') != '5'
                        And IsNull(T0.U_TX_finNFe, '0') != '6'",
                @"O CST do PIS do Item é um valor obrigatório {companyDb}.{tableSuffix}1.CSTfPIS", @"SELECT T1.""ItemCode"" 
                    FROM {companyDb}.{tableSuffix}1 T1 
                            INNER JOIN {companyDb}.O{tableSuffix} T0 on T0.""DocEntry"" = T1.""DocEntry"" 
                            INNER JOIN ""ModeloFiscalReferencia"" T2 on T2.""Referencia"" = T0.""Model"" 
                    WHERE T1.""ItemCode"" IS NOT NULL AND IFNULL(T1.""CSTfPIS"",'') = '' 
                        AND T1.""DocEntry"" = {objectEntry} 
                        AND T1.""TreeType"" != 'S'
                        AND IFNULL(T0.""U_TX_finNFe"", '0') != '5' 
                        AND IFNULL(T0.""U_TX_finNFe"", '0') != '6'");

            // COFINS twin of the PIS CST rule, with the same joins, the same U_TX_finNFe exemption
            // and no model exclusion list. Keeping the filters of the two rules identical means a
            // line lacking both CSTs gets one row from each rule rather than only one. A later
            // rule also flags lines where CSTfPIS and CSTfCOFINS differ, so a line with only one
            // of them filled is reported by several rules at once. Both variants return
            // T1.ItemCode per offending line, and null and empty values are treated alike.
            AddValidation("O CST do COFINS do Item é um valor obrigatório [{companyDb}]..[{tableSuffix}1].[CSTfCOFINS]",
                @"Select T1.ItemCode 
                    From [{companyDb}]..[{tableSuffix}1] T1 
                            Inner Join [{companyDb}]..[O{tableSuffix}] T0 on T0.DocEntry = T1.DocEntry 
                            Inner Join [ModeloFiscalReferencia] T2 on T2.Referencia = T0.Model 
                    Where T1.ItemCode is not null 
                        And IsNull(T1.CSTfCOFINS,'') = '' 
                        And T1.DocEntry = {objectEntry} 
                        And T1.TreeType != 'S'
                        And IsNull(T0.U_TX_finNFe, '0') != '5'
                        And IsNull(T0.U_TX_finNFe, '0') != '6'",
                @"O CST do COFINS do Item é um valor obrigatório {companyDb}.{tableSuffix}1.CSTfCOFINS", @"Select T1.""ItemCode"" 
                    From {companyDb}.{tableSuffix}1 T1 
                            Inner Join {companyDb}.O{tableSuffix} T0 on T0.""DocEntry"" = T1.""DocEntry"" 
                            Inner Join ""ModeloFiscalReferencia"" T2 on T2.""Referencia"" = T0.""Model"" 
                    Where T1.""ItemCode"" IS NOT NULL
                        And IFNULL(T1.""CSTfCOFINS"",'') = '' 
                        And T1.""DocEntry"" = {objectEntry} 
                        And T1.""TreeType"" != 'S'
                        And IFNULL(T0.""U_TX_finNFe"", '0') != '5' 
                        And IFNULL(T0.""U_TX_finNFe"", '0') != '6'");

            // IPI version of the CST check. It carries the same ModeloFiscal exclusion list and
            // the same Entidade existence join as the ICMS rule, but it has no OITM join and no
            // ItemClass test. So an item with ItemClass 1 is exempt from the ICMS CST rule yet
            // still needs CSTfIPI here. Example: on a document whose ModeloFiscal is not in the
            // list and whose U_TX_finNFe is NULL, every line with an ItemCode and an empty CSTfIPI
            // is returned. Lines with TreeType 'S' are skipped, as in the other CST rules.
            AddValidation("O CST do IPI do Item é um valor obrigatório [{companyDb}]..[{tableSuffix}1].[CSTfIPI]",
                @"Select T1.ItemCode 
                    From [{companyDb}]..[{tableSuffix}1] T1 
                          Inner Join [{companyDb}]..[O{tableSuffix}] T0 on T0.DocEntry = T1.DocEntry 
                          Inner Join [ModeloFiscalReferencia] T2 on T2.Referencia = T0.Model 
                          Inner Join [Entidade] T3 On T3.ID={entidadeId} 
                    Where T1.ItemCode is not null 
                          And IsNull(T1.CSTfIPI,'') = '' 
                          And T1.DocEntry = {objectEntry} 
                          And T1.TreeType != 'S' 
                          And T2.ModeloFiscal Not In ('03','3A','3B','99')
                          And IsNull(T0.U_TX_finNFe, '0') != '5'
                          And IsNull(T0.U_TX_finNFe, '0') != '6'",
                  @"O CST do IPI do Item é um valor obrigatório {companyDb}.{tableSuffix}1.CSTfIPI", @"SELECT T1.""ItemCode"" 
                    FROM {companyDb}.{tableSuffix}1 T1 
                          INNER JOIN {companyDb}.O{tableSuffix} T0 on T0.""DocEntry"" = T1.""DocEntry"" 
                          INNER JOIN ""ModeloFiscalReferencia"" T2 on T2.""Referencia"" = T0.""Model"" 
                          INNER JOIN ""Entidade"" T3 On T3.""ID""={entidadeId} 
                    WHERE T1.""ItemCode"" IS NOT NULL
                          AND IFNULL(T1.""CSTfIPI"",'') = '' 
                          AND T1.""DocEntry"" = {objectEntry} 
                          AND T1.""TreeType"" != 'S' 
                          AND T2.""ModeloFiscal"" NOT IN ('03','3A','3B','99')
                          AND IFNULL(T0.""U_TX_finNFe"", '0') != '5' 
                          AND IFNULL(T0.""U_TX_finNFe"", '0') != '6'");

            // Incoterms lives in {tableSuffix}12, which carries document-level data, so the rule
            // returns the document and not the lines. The join to {tableSuffix}1 only requires at
            // least one line with an ItemCode, but it multiplies rows by the number of lines.
            // Group By T0.DocEntry and Top 1 collapse that back to one row. Example: a document
            // with six item lines and an empty Incoterms gives six joined rows, then one grouped
            // row, so the rule reports once. Documents are checked only when the model's
            // ModeloFiscal is in the listed codes.
            AddValidation("O Incoterms do documento é um valor obrigatório [{companyDb}]..[{tableSuffix}12].[Incoterms]",
                @"Select Top 1 T0.DocEntry 
                    From [{companyDb}]..[{tableSuffix}12] T0 
                            Inner Join [{companyDb}]..[{tableSuffix}1] T1 ON T0.DocEntry = T1.DocEntry 
                            Inner Join [{companyDb}]..[O{tableSuffix}] T2 ON T2.DocEntry = T1.DocenTry 
                            Inner Join [ModeloFiscalReferencia] T3 ON T3.Referencia = T2.Model 
                            Inner Join [Entidade] T4 On T4.ID ={entidadeId} 
                    Where T1.ItemCode is not null 
                        And IsNull(T0.Incoterms,'') = '' 
                        And T0.DocEntry = {objectEntry} 
                        And T3.ModeloFiscal in ('55','57') 
                    Group By 
                        T0.DocEntry",
                  @"O Incoterms do documento é um valor obrigatório {companyDb}.{tableSuffix}12.Incoterms", @"SELECT TOP 1 T0.""DocEntry""
                    FROM {companyDb}.{tableSuffix}12 T0 
                            INNER JOIN {companyDb}.{tableSuffix}1 T1 ON T0.""DocEntry"" = T1.""DocEntry""
                            INNER JOIN {companyDb}.O{tableSuffix} T2 ON T2.""DocEntry"" = T1.""DocEntry"" 
                            INNER JOIN ""ModeloFiscalReferencia"" T3 ON T3.""Referencia"" = T2.""Model"" 
                            INNER JOIN ""Entidade"" T4 On T4.""ID""={entidadeId} 
                    WHERE T1.""ItemCode"" IS NOT NULL
                        And IFNULL(T0.""Incoterms"",'') = '' 
                        And T0.""DocEntry"" = {objectEntry} 
                        And T3.""ModeloFiscal"" IN ('55','57','67') 
                    GROUP BY 
                        T0.""DocEntry""");

            // Requires at least one of TaxId0 or TaxId4 in {tableSuffix}12. A row is returned only
            // when both are null or empty. Example: TaxId0 empty with TaxId4 filled returns
            // nothing, and both empty returns the DocEntry. The rule applies only when CountryS
            // and CountryB are both 'BR', so a foreign ship-to or bill-to address skips it. It
            // also applies only when ModeloFiscal is outside the listed codes. A NULL country
            // makes the equality unknown, so that document is not flagged either.
            AddValidation("O CNPJ ou CPF devem ser preenchidos e os dois campos estão em branco, preencha um deles [{companyDb}]..[{tableSuffix}12].[TaxId0] / [{companyDb}]..[{tableSuffix}12].[TaxId4]",
                @"Select T1.DocEntry 
                    From [{companyDb}]..[{tableSuffix}12] T1
                    Inner Join [{companyDb}]..[O{tableSuffix}] T0 on T0.DocEntry = T1.DocEntry 
                    Inner Join [ModeloFiscalReferencia] T2 on T2.Referencia = T0.Model
                    Where IsNull(T1.TaxId0,'') = '' And IsNull(T1.TaxId4,'') = '' 
                    And T1.DocEntry = {objectEntry} And T1.CountryS = 'BR' And T1.CountryB = 'BR' And T2.ModeloFiscal NOT IN ('65','2D','59') ",
                  @"O CNPJ ou CPF devem ser preenchidos e os dois campos estão em branco, preencha um deles {companyDb}.{tableSuffix}12.TaxId0 / {companyDb}.{tableSuffix}12.TaxId4", @"SELECT T1.""DocEntry"" 
                    FROM {companyDb}.{tableSuffix}12 T1
                    INNER JOIN {companyDb}.O{tableSuffix} T0 on T0.""DocEntry"" = T1.""DocEntry"" 
                    INNER JOIN ""ModeloFiscalReferencia"" T2 on T2.""Referencia"" = T0.""Model""
                    WHERE IFNULL(T1.""TaxId0"",'') = '' And IFNULL(T1.""TaxId4"",'') = '' 
                    AND T1.""DocEntry"" = {objectEntry} And T1.""CountryS"" = 'BR' And T1.""CountryB"" = 'BR' And T2.""ModeloFiscal"" NOT IN ('65','2D','59')");
            
            // Flags a null or empty TaxId1 on {tableSuffix}12 with no country filter, so documents
            // with foreign addresses are checked too. The header and ModeloFiscalReferencia joins
            // add no condition beyond existence. They still exclude documents whose Model has no
            // Referencia row, because an inner join with no match drops the row. Here
            // {objectEntry} sits inside quotes and is compared as text with DocEntry, so the
            // database converts the types before comparing. Example: a Brazilian or foreign
            // document with an empty TaxId1 and a mapped Model returns its DocEntry.
            AddValidation("A Inscrição Estadual do documento é um valor obrigatório [{companyDb}]..[{tableSuffix}12].[TaxId1]",
                @"Select T1.DocEntry 
                    From [{companyDb}]..[{tableSuffix}12] T1
                    Inner Join [{companyDb}]..[O{tableSuffix}] T0 on T0.DocEntry = T1.DocEntry 
                    Inner Join [ModeloFiscalReferencia] T2 on T2.Referencia = T0.Model
                    Where IsNull(T1.TaxId1,'') = '' And T1.DocEntry = '{objectEntry}'",
                  @"A Inscrição Estadual do documento é um valor obrigatório {companyDb}.{tableSuffix}12.TaxId1", @"SELECT T1.""DocEntry"" 
                    FROM {companyDb}.{tableSuffix}12 T1
                    INNER JOIN {companyDb}.O{tableSuffix} T0 ON T0.""DocEntry"" = T1.""DocEntry"" 
                    INNER JOIN ""ModeloFiscalReferencia"" T2 ON T2.""Referencia"" = T0.""Model""
                    WHERE IFNULL(T1.""TaxId1"",'') = '' AND T1.""DocEntry"" = '{objectEntry}'");

            // Requires State in {tableSuffix}12 when both CountryB and CountryS are 'BR'. Null and
            // empty State are treated alike. Example: both countries 'BR' and State '' returns the
            // DocEntry, while CountryS 'AR' returns nothing, because both equalities must hold.
            // Foreign addresses are covered instead by the later rule that reads StateB/StateS.
            // The inner joins only exclude documents whose Model has no reference row. The country
            // filters are placed after the state test, but SQL applies all conditions together, so
            // their order has no effect.
            AddValidation("O estado do documento é um valor obrigatório [{companyDb}]..[{tableSuffix}12].[State]",
                @"Select T1.DocEntry 
                    From [{companyDb}]..[{tableSuffix}12] T1
                    Inner Join [{companyDb}]..[O{tableSuffix}] T0 on T0.DocEntry = T1.DocEntry 
                    Inner Join [ModeloFiscalReferencia] T2 on T2.Referencia = T0.Model
                    Where Isnull(T1.State,'') = ''
                    And T1.CountryB = 'BR'
                    And T1.CountryS = 'BR'              
                    And T1.DocEntry = '{objectEntry}'",
                @"O estado do documento é um valor obrigatório {companyDb}.{tableSuffix}12.State", @"SELECT T1.""DocEntry""
                    FROM {companyDb}.{tableSuffix}12 T1
                    INNER JOIN {companyDb}.O{tableSuffix} T0 on T0.""DocEntry"" = T1.""DocEntry"" 
                    INNER JOIN ""ModeloFiscalReferencia"" T2 on T2.""Referencia"" = T0.""Model""
                    WHERE IFNULL(T1.""State"",'') = ''
                    AND T1.""CountryB"" = 'BR'
                    AND T1.""CountryS"" = 'BR'              
                    AND T1.""DocEntry"" = '{objectEntry}'");
            
            // County is compared with 0 rather than '', so it is treated as a numeric key.
            // IsNull(County,0) = 0 catches both NULL and 0. Example: County 0 or NULL on a
            // document with both countries 'BR' is flagged, and any nonzero County passes whether
            // or not it matches a real municipality. As with State, a single foreign country on
            // either address removes the document from this rule. The joins to the header and
            // ModeloFiscalReferencia act only as existence filters. DocEntry is compared with the
            // quoted {objectEntry} text.
            AddValidation("O município do documento é um valor obrigatório [{companyDb}]..[{tableSuffix}12].[County]",
                @"Select T1.DocEntry 
                    From [{companyDb}]..[{tableSuffix}12] T1
                    Inner Join [{companyDb}]..[O{tableSuffix}] T0 on T0.DocEntry = T1.DocEntry 
                    Inner Join [ModeloFiscalReferencia] T2 on T2.Referencia = T0.Model
                    Where IsNull(T1.County,0) = 0
                    And T1.CountryB = 'BR'
                    And T1.CountryS = 'BR'                 
                    And T1.DocEntry = '{objectEntry}'",
                  @"O município do documento é um valor obrigatório {companyDb}.{tableSuffix}12.County", @"Select T1.""DocEntry"" 
                    FROM {companyDb}.{tableSuffix}12 T1
                    INNER JOIN {companyDb}.O{tableSuffix} T0 on T0.""DocEntry"" = T1.""DocEntry"" 
                    INNER JOIN ""ModeloFiscalReferencia"" T2 on T2.""Referencia"" = T0.""Model""
                    WHERE IFNULL(T1.""County"",0) = 0
                    AND T1.""CountryB"" = 'BR'
                    AND T1.""CountryS"" = 'BR'
                    AND T1.""DocEntry"" = '{objectEntry}'");

            // Foreign-address counterpart of the State rule. It applies when both CountryB and
            // CountryS differ from 'BR', and it reads StateB and StateS instead of State. A row is
            // returned only when both state fields are empty. Example: StateS filled and StateB
            // empty passes, and both empty fails. A NULL country makes <> 'BR' unknown, so such a
            // document is checked neither here nor by the 'BR' rule above. The message text uses a
            // {tableSuffic} token, which differs from {tableSuffix} in the query strings.
            AddValidation(@"Quando o país for [EX] o campo estado é um valor obrigatório [{companyDb}]..[{tableSuffic}12].[State]",
                          @"Select T1.DocEntry 
                    From [{companyDb}]..[{tableSuffix}12] T1
                    Inner Join [{companyDb}]..[O{tableSuffix}] T0 on T0.DocEntry = T1.DocEntry 
                    Inner Join [ModeloFiscalReferencia] T2 on T2.Referencia = T0.Model
                    Where T1.CountryB <> 'BR' 
                    And T1.CountryS <> 'BR' 
                    And IsNull(T1.StateB,'') = '' 
                    And IsNull(T1.StateS,'') = '' 
                    And T1.DocEntry = '{objectEntry}'", @"Quando o país for [EX] o campo estado é um valor obrigatório {companyDb}.{tableSuffic}12.State", @"SELECT T1.""DocEntry"" 
                    FROM {companyDb}.{tableSuffix}12 T1
                    INNER JOIN {companyDb}.O{tableSuffix} T0 on T0.""DocEntry"" = T1.""DocEntry"" 
                    INNER JOIN ""ModeloFiscalReferencia"" T2 on T2.""Referencia"" = T0.""Model""
                    WHERE T1.""CountryB"" <> 'BR' 
                    AND T1.""CountryS"" <> 'BR' 
                    AND IFNULL(T1.""StateB"",'') = '' 
                    AND IFNULL(T1.""StateS"",'') = '' 
                    AND T1.""DocEntry"" = '{objectEntry}'");

            // Same shape as the foreign State rule, but it reads the numeric CountyB and CountyS,
            // with NULL counted as 0. A row is returned only when both counties are 0 or NULL and
            // neither country is 'BR'. Example: CountyB 0 with CountyS 3550 passes, because the
            // two tests are joined by And. A document with one Brazilian and one foreign address
            // satisfies neither this rule nor the 'BR' county rule, so its counties are not
            // checked by either. As in the rule above, the message text spells the token as
            // {tableSuffic}.
            AddValidation(@"Quando o país for [EX] o campo é um valor obrigatório  [{companyDb}]..[{tableSuffic}12].[County]",
                          @"Select T1.DocEntry 
                    From [{companyDb}]..[{tableSuffix}12] T1
                    Inner Join [{companyDb}]..[O{tableSuffix}] T0 on T0.DocEntry = T1.DocEntry 
                    Inner Join [ModeloFiscalReferencia] T2 on T2.Referencia = T0.Model
                    Where T1.CountryB <> 'BR' 
                    And T1.CountryS <> 'BR' 
                    And IsNull(T1.CountyB,0) = 0
                    And IsNull(T1.CountyS,0) = 0
                    And T1.DocEntry = '{objectEntry}'", @"Quando o país for [EX] o campo é um valor obrigatório  {companyDb}.{tableSuffic}12.County", @"SELECT T1.""DocEntry"" 
                    FROM {companyDb}.{tableSuffix}12 T1
                    INNER JOIN {companyDb}.O{tableSuffix} T0 on T0.""DocEntry"" = T1.""DocEntry"" 
                    INNER JOIN ""ModeloFiscalReferencia"" T2 on T2.""Referencia"" = T0.""Model""
                    WHERE T1.""CountryB"" <> 'BR' 
                    AND T1.""CountryS"" <> 'BR' 
                    AND IFNULL(T1.""CountyB"",0) = 0
                    AND IFNULL(T1.""CountyS"",0) = 0
                    AND T1.""DocEntry"" = '{objectEntry}'");

            // Walks from each tax row ({tableSuffix}4) to its line through LineNum and DocEntry,
            // then to its tax category: OSTT on staType, then ONFT on NfTaxId. The IN subquery
            // keeps only NfTaxId values that EntidadeCategoriaImposto maps to the PIS type for
            // this entity. (int)Imposto.PIS is concatenated into the verbatim strings when the
            // rule is added, so the SQL carries a plain number. A tax row is flagged when the
            // line's CSTfPIS is '01', '02' or '03', TaxRate is 0 and RelateType is not 11.
            // Example: CST '02' with rate 0 fails, and CST '04' with rate 0 passes.
            AddValidation(@"Não é permitido documento sem alíquota de PIS quando o CST do PIS for 01, 02 ou 03 [{companyDb}]..[{tableSuffix}1].[CSTfPIS]",
                        @"Select  [{companyDb}]..[{tableSuffix}4].DocEntry From 
                [{companyDb}]..[{tableSuffix}4]
                Inner Join[{companyDb}]..[{tableSuffix}1] 
                On [{companyDb}]..[{tableSuffix}4].LineNum = [{companyDb}]..[{tableSuffix}1].LineNum 
                And [{companyDb}]..[{tableSuffix}1].DocEntry = [{companyDb}]..[{tableSuffix}4].DocEntry		
                Inner Join [{companyDb}]..[OSTT] On [{companyDb}]..[{tableSuffix}4].staType = OSTT.AbsId 
                Inner Join [{companyDb}]..[ONFT] On OSTT.NfTaxId = ONFT.AbsId		
                Where [{companyDb}]..[{tableSuffix}4].DocEntry = [{companyDb}]..[{tableSuffix}1].DocEntry
                AND NfTaxId IN (SELECT CategoriaImpostoId FROM EntidadeCategoriaImposto where TipoImpostoId = " + (int)GaldeZa.Dominio.Enumeracao.Imposto.PIS + @" and EntidadeId = {entidadeId})
                And [{companyDb}]..[{tableSuffix}1].CSTfPIS In ('01', '02', '03')
                And [{companyDb}]..[{tableSuffix}4].TaxRate = 0
                And {tableSuffix}1.DocEntry = {objectEntry}
                And [{companyDb}]..[{tableSuffix}4].RelateType <> 11 ",
                @"Não é permitido documento sem alíquota de PIS quando o CST do PIS for 01, 02 ou 03 {companyDb}.{tableSuffix}1.CSTfPIS", @"Select  {companyDb}.{tableSuffix}4.""DocEntry"" From 
                {companyDb}.{tableSuffix}4
                Inner Join {companyDb}.{tableSuffix}1 
                On {companyDb}.{tableSuffix}4.""LineNum"" = {companyDb}.{tableSuffix}1.""LineNum"" 
                And {companyDb}.{tableSuffix}1.""DocEntry"" = {companyDb}.{tableSuffix}4.""DocEntry""		
                Inner Join {companyDb}.OSTT On {companyDb}.{tableSuffix}4.""staType"" = OSTT.""AbsId"" 
                Inner Join {companyDb}.ONFT On OSTT.""NfTaxId"" = ONFT.""AbsId""		
                Where {companyDb}.{tableSuffix}4.""DocEntry"" = {companyDb}.{tableSuffix}1.""DocEntry""
                AND ""NfTaxId"" IN (SELECT ""CategoriaImpostoId"" FROM ""EntidadeCategoriaImposto"" where ""TipoImpostoId"" =" + (int)GaldeZa.Dominio.Enumeracao.Imposto.PIS + @" and ""EntidadeId"" = {entidadeId})
                And {companyDb}.{tableSuffix}1.""CSTfPIS"" In ('01', '02', '03')
                And {companyDb}.{tableSuffix}4.""TaxRate"" = 0
                And {tableSuffix}1.""DocEntry"" = {objectEntry}
                And {companyDb}.{tableSuffix}4.""RelateType"" <> 11 ");

            // COFINS twin of the zero-rate PIS rule. It has the same join path, the same CST list
            // ('01', '02', '03'), TaxRate = 0, RelateType <> 11, and the category filter built
            // from (int)Imposto.COFINS. Every matching tax row returns its DocEntry, so two COFINS
            // rows at rate 0 on CST '01' lines give two rows. The line join needs both LineNum and
            // DocEntry, because LineNum repeats across documents. Without the DocEntry condition,
            // tax rows would pair with lines of other documents. The header is never joined, so
            // the document's model does not affect this rule.
            AddValidation(@"Não é permitido documento sem alíquota de COFINS quando o CST do COFINS for 01, 02 ou 03 [{companyDb}]..[{tableSuffix}1].[CSTfCOFINS]",
                @"Select  [{companyDb}]..[{tableSuffix}4].DocEntry From 
                [{companyDb}]..[{tableSuffix}4]
                Inner Join[{companyDb}]..[{tableSuffix}1] 
                On [{companyDb}]..[{tableSuffix}4].LineNum = [{companyDb}]..[{tableSuffix}1].LineNum 
                And [{companyDb}]..[{tableSuffix}1].DocEntry = [{companyDb}]..[{tableSuffix}4].DocEntry		
                Inner Join [{companyDb}]..[OSTT] On [{companyDb}]..[{tableSuffix}4].staType = OSTT.AbsId 
                Inner Join [{companyDb}]..[ONFT] On OSTT.NfTaxId = ONFT.AbsId		
                Where [{companyDb}]..[{tableSuffix}4].DocEntry = [{companyDb}]..[{tableSuffix}1].DocEntry
                AND NfTaxId IN (SELECT CategoriaImpostoId FROM EntidadeCategoriaImposto where TipoImpostoId = " + (int)GaldeZa.Dominio.Enumeracao.Imposto.COFINS + @" and EntidadeId = {entidadeId})
                And [{companyDb}]..[{tableSuffix}1].CSTfCOFINS In ('01', '02', '03')
                And [{companyDb}]..[{tableSuffix}4].TaxRate = 0
                And {tableSuffix}1.DocEntry = {objectEntry}
                And [{companyDb}]..[{tableSuffix}4].RelateType <> 11 ",
                @"Não é permitido documento sem alíquota de COFINS quando o CST do COFINS for 01, 02 ou 03 {companyDb}.{tableSuffix}1.CSTfCOFINS", @"Select  {companyDb}.{tableSuffix}4.""DocEntry"" From 
                {companyDb}.{tableSuffix}4
                Inner Join {companyDb}.{tableSuffix}1 
                On {companyDb}.{tableSuffix}4.""LineNum"" = {companyDb}.{tableSuffix}1.""LineNum"" 
                And {companyDb}.{tableSuffix}1.""DocEntry"" = {companyDb}.{tableSuffix}4.""DocEntry""		
                Inner Join {companyDb}.OSTT On {companyDb}.{tableSuffix}4.""staType"" = OSTT.""AbsId"" 
                Inner Join {companyDb}.ONFT On OSTT.""NfTaxId"" = ONFT.""AbsId""		
                Where {companyDb}.{tableSuffix}4.""DocEntry"" = {companyDb}.{tableSuffix}1.""DocEntry""
                AND ""NfTaxId"" IN(SELECT ""CategoriaImpostoId"" FROM ""EntidadeCategoriaImposto"" where ""TipoImpostoId"" =" + (int)GaldeZa.Dominio.Enumeracao.Imposto.COFINS + @" and ""EntidadeId"" = {entidadeId})
                And {companyDb}.{tableSuffix}1.""CSTfCOFINS"" In ('01', '02', '03')
                And {companyDb}.{tableSuffix}4.""TaxRate"" = 0
                And {tableSuffix}1.""DocEntry"" = {objectEntry}
                And {companyDb}.{tableSuffix}4.""RelateType"" <> 11 ");

            // Blocks any ICMS tax row on a document whose ModeloFiscal is '99', whatever its rate
            // or amount. The header (T4) is joined only to reach Model and then
            // ModeloFiscalReferencia. The category filter uses (int)Imposto.ICMS for this entity.
            // Example: a line on such a document whose tax code carries one ICMS category returns
            // that row's DocEntry, even with TaxRate 0. Documents of any other model return
            // nothing here. The ModeloFiscal exclusions in the CST rules above leave these
            // documents without an ICMS CST requirement.
            AddValidation(@"Não é permitido ICMS para esse modelo de nota [{companyDb}]..[{tableSuffix}1].[DocEntry]",
                @"Select 
                T0.DocEntry 
                From [{companyDb}]..[{tableSuffix}4] T0
                Inner Join [{companyDb}]..[{tableSuffix}1] T1 On T0.LineNum = T1.LineNum 
                And T0.DocEntry = T1.DocEntry
                Inner Join [{companyDb}]..[OSTT] T2 On T0.staType = T2.AbsId
                Inner Join [{companyDb}]..[ONFT] T3 On T2.NfTaxId = T3.AbsId		
                Inner Join [{companyDb}]..[O{tableSuffix}]  T4 On T0.DocEntry  = T4.DocEntry
                Inner Join ModeloFiscalReferencia T5 On T4.Model = T5.Referencia		
                Where T0.DocEntry = T1.DocEntry
                AND NfTaxId IN (SELECT CategoriaImpostoId FROM EntidadeCategoriaImposto where TipoImpostoId = " + (int)GaldeZa.Dominio.Enumeracao.Imposto.ICMS + @" and EntidadeId = {entidadeId})
                And T5.ModeloFiscal = '99'						
                And T1.DocEntry = {objectEntry}",
                @"Não é permitido ICMS para esse modelo de nota {companyDb}.{tableSuffix}1.DocEntry", @"Select 
                T0.""DocEntry"" 
                From {companyDb}.{tableSuffix}4 T0
                Inner Join {companyDb}.{tableSuffix}1 T1 On T0.""LineNum"" = T1.""LineNum"" 
                And T0.""DocEntry"" = T1.""DocEntry""
                Inner Join {companyDb}.OSTT T2 On T0.""staType"" = T2.""AbsId""
                Inner Join {companyDb}.ONFT T3 On T2.""NfTaxId"" = T3.""AbsId""		
                Inner Join {companyDb}.O{tableSuffix}  T4 On T0.""DocEntry""  = T4.""DocEntry""
                Inner Join ""ModeloFiscalReferencia"" T5 On T4.""Model"" = T5.""Referencia""		
                Where T0.""DocEntry"" = T1.""DocEntry""
                AND ""NfTaxId"" IN(SELECT ""CategoriaImpostoId"" FROM ""EntidadeCategoriaImposto"" where ""TipoImpostoId"" =" + (int)GaldeZa.Dominio.Enumeracao.Imposto.ICMS + @" and ""EntidadeId"" = {entidadeId})
                And T5.""ModeloFiscal"" = '99'						
                And T1.""DocEntry"" = {objectEntry}");

            // IPI counterpart of the ICMS rule above. It has the same joins and the same
            // ModeloFiscal '99' condition, and the category list comes from (int)Imposto.IPI. It
            // also ignores rate and amount, so the mere presence of an IPI category on any tax row
            // of such a document is enough to return a row. One row is returned per matching tax
            // row. The T0.DocEntry = T1.DocEntry test in Where repeats the join condition and does
            // not narrow the result.
            AddValidation(@"Não é permitido IPI para esse modelo de nota [{companyDb}]..[{tableSuffix}1].[DocEntry]",
                @"Select
                T0.DocEntry 
                From [{companyDb}]..[{tableSuffix}4] T0
                Inner Join [{companyDb}]..[{tableSuffix}1] T1 On T0.LineNum = T1.LineNum 
                And T0.DocEntry = T1.DocEntry
                Inner Join [{companyDb}]..[OSTT] T2 On T0.staType = T2.AbsId
                Inner Join [{companyDb}]..[ONFT] T3 On T2.NfTaxId = T3.AbsId		
                Inner Join [{companyDb}]..[O{tableSuffix}] T4 On T0.DocEntry  = T4.DocEntry
                Inner Join ModeloFiscalReferencia T5 On T4.Model = T5.Referencia		
                Where T0.DocEntry = T1.DocEntry
                AND NfTaxId IN (SELECT CategoriaImpostoId FROM EntidadeCategoriaImposto where TipoImpostoId = " + (int)GaldeZa.Dominio.Enumeracao.Imposto.IPI + @" and EntidadeId = {entidadeId})
                And T5.ModeloFiscal = '99'						
                And T1.DocEntry = {objectEntry}",
                @"Não é permitido IPI para esse modelo de nota {companyDb}.{tableSuffix}1.DocEntry", @"Select
                T0.""DocEntry"" 
                From {companyDb}.{tableSuffix}4 T0
                Inner Join {companyDb}.{tableSuffix}1 T1 On T0.""LineNum"" = T1.""LineNum"" 
                And T0.""DocEntry"" = T1.""DocEntry""
                Inner Join {companyDb}.OSTT T2 On T0.""staType"" = T2.""AbsId""
                Inner Join {companyDb}.ONFT T3 On T2.""NfTaxId"" = T3.""AbsId""		
                Inner Join {companyDb}.O{tableSuffix} T4 On T0.""DocEntry""  = T4.""DocEntry""
                Inner Join ""ModeloFiscalReferencia"" T5 On T4.""Model"" = T5.""Referencia""		
                Where T0.""DocEntry"" = T1.""DocEntry""  
                AND ""NfTaxId"" IN (SELECT ""CategoriaImpostoId"" FROM ""EntidadeCategoriaImposto"" where ""TipoImpostoId"" =" + (int)GaldeZa.Dominio.Enumeracao.Imposto.IPI + @" and ""EntidadeId"" = {entidadeId})
                And T5.""ModeloFiscal"" = '99'						
                And T1.""DocEntry"" = {objectEntry}");

            // Passes the label "Destinatário" with "S". The same letter ends the ship-to columns
            // used above (CountryS, StateS, CountyS).
            AddValidationForDocumentAddress("Destinatário", "S");
            // Passes the label "Cobrança" with "B". The same letter ends the bill-to columns used
            // above (CountryB, StateB, CountyB).
            AddValidationForDocumentAddress("Cobrança", "B");

            // Flags documents with additional expenses that are not spread over the lines. The
            // Exists subquery requires at least one {tableSuffix}3 row with LineTotal > 0 for the
            // same DocEntry. The outer query then returns every line whose DistribExp is 'N' or
            // NULL, since NULL is counted as 'N'. Example: an expense row of 10.00 and three
            // lines, two with 'N', yields two rows. If all expense rows total 0, or no such row
            // exists, nothing is returned, whatever DistribExp says.
            AddValidation("As depesas adicionais devem ser rateadas na(s) linha(s) do documento [{companyDb}]..[{tableSuffix}3].[DistrbMthd] - [{companyDb}]..[{tableSuffix}3].[Distribexp]",
                          @"Select DocEntry From [{companyDb}]..[{tableSuffix}1] T0 Where IsNull(DistribExp,'N') = 'N' And DocEntry = {objectEntry} and exists ( Select 1 From [{companyDb}]..[{tableSuffix}3] Where DocEntry = T0.DocEntry and LineTotal > 0 )",
                           @"As depesas adicionais devem ser rateadas na(s) linha(s) do documento {companyDb}.{tableSuffix}3].[DistrbMthd - {companyDb}.{tableSuffix}3.Distribexp", @"SELECT ""DocEntry"" FROM {companyDb}.{tableSuffix}1 T0 WHERE IFNULL(""DistribExp"",'N') = 'N' AND ""DocEntry"" = {objectEntry} AND EXISTS (SELECT 1 FROM {companyDb}.{tableSuffix}3 WHERE ""DocEntry"" = T0.""DocEntry"" AND ""LineTotal"" > 0)");

            // Returns the header when DocDate is strictly earlier than TaxDate. Equal dates pass,
            // and a DocDate one day after TaxDate passes. Example: TaxDate on day 10 and DocDate
            // on day 9 of the same month returns the DocEntry. If either date is NULL, the
            // comparison is unknown and no row comes back. No model or SeqCode filter is applied,
            // so every document type using this suffix is checked.
            AddValidation(@"A data do lançamento não pode ser inferior a data do documento [{companyDb}]..[O{tableSuffix}].[TaxDate] e [DocDate]",
                         @"Select DocEntry From [{companyDb}]..[O{tableSuffix}] Where DocDate < TaxDate  And DocEntry = {objectEntry}",
                            @"A data do lançamento não pode ser inferior a data do documento {companyDb}.O{tableSuffix}.TaxDate e DocDate", @"SELECT ""DocEntry"" FROM {companyDb}.O{tableSuffix} WHERE ""DocDate"" < ""TaxDate""  AND ""DocEntry"" = {objectEntry}");

            // Requires U_ChaveAcesso when SeqCode is -1 or -2 and the model's ModeloFiscal is one
            // of the six listed codes. Cancelled documents (CANCELED = 'C') are skipped. Null and
            // empty keys are treated alike. Example: SeqCode -2, a listed model and an empty key
            // return the DocEntry, while SeqCode 5 with the same data returns nothing. DocEntry
            // and U_ChaveAcesso are written without an alias, so they resolve to the header, the
            // only joined table that has them.
            AddValidation(@"Para nota fiscal de entrada é obrigatório informar a chave de acesso.",
                @"Select DocEntry From [{companyDb}]..[O{tableSuffix}] T0 
                    Inner Join ModeloFiscalReferencia t2 On t2.Referencia = T0.Model
                    Where IsNull(U_ChaveAcesso,'') = '' 
                        And SeqCode in(-1,-2) 
                        and t2.ModeloFiscal in ('55','57','59','65','66','67')
                        And DocEntry = {objectEntry} 
                        And T0.CANCELED <> 'C' ", "Para nota fiscal de entrada é obrigatório informar a chave de acesso.", @"SELECT ""DocEntry"" FROM {companyDb}.O{tableSuffix} T0 
                    INNER JOIN ""ModeloFiscalReferencia"" t2 On t2.""Referencia"" = T0.""Model""
                Where IFNULL(""U_ChaveAcesso"",'') = '' 
                  and ""SeqCode"" IN (-1,-2) 
                  and t2.""ModeloFiscal"" in ('55','57','59','65','66','67')
                  and ""DocEntry"" = {objectEntry} 
                  and T0.""CANCELED"" <> 'C'");

            // Checks the key's length for SeqCode -1/-2 and four of the models listed in the rule
            // above. A NULL key is caught by the explicit IS NULL, because LEN(NULL) <> 44 is
            // unknown. An empty key has length 0 and is flagged here as well, so for these models
            // an empty key is reported by both rules. T-SQL LEN ignores trailing spaces, so 44
            // characters followed by spaces pass the first query. Unlike the rule above, this one
            // has no CANCELED filter, so cancelled documents are also checked.
            AddValidation(@"Tamanho da chave de acesso não é válida. Deve ter exatamente 44 caracteres.",
                      @"Select DocEntry 
                From [{companyDb}]..[O{tableSuffix}] T0
                    Inner Join ModeloFiscalReferencia t2 On t2.Referencia = T0.Model
                    Where (len(T0.U_ChaveAcesso) <> 44 OR T0.U_ChaveAcesso IS NULL)
                        And T0.SeqCode in(-1,-2) 
                        And t2.ModeloFiscal in ('55','57','66','67')
                        And T0.DocEntry = {objectEntry} ",
                         @"Tamanho da chave de acesso não é válida. Deve ter exatamente 44 caracteres.", @"SELECT ""DocEntry"" 
                    FROM {companyDb}.O{tableSuffix} T0
                        INNER JOIN ""ModeloFiscalReferencia"" t2 On t2.""Referencia"" = T0.""Model""
                    Where (LENGTH(T0.""U_ChaveAcesso"") <> 44 OR T0.""U_ChaveAcesso"" IS NULL)
                    and T0.""SeqCode"" IN (-1,-2) 
                    and t2.""ModeloFiscal"" in ('55','57','66','67') 
                    and T0.""DocEntry"" = {objectEntry} ");

            // The first branch runs only when ADOC has no rows for this DocEntry with the listed
            // ObjTypes (COUNT = 0). The second runs only when there are such rows (COUNT != 0), so
            // for a document only one branch can return rows. Both branches need an
            // ApuracaoPeriodo of the entity with Status 2 whose DataInicial shares DocDate's month
            // and year and whose range covers DocDate. The second branch also reads the ADOC row
            // with the highest LogInstanc and flags only when the current Model differs from the
            // logged one. Example: same period, same Model as logged, gives no row.
            AddValidation("Não é possível inserir Documento Fiscal com período de apuração encerrado [{companyDb}], Entidade : [{entidadeId}].",
                @"SELECT 
				    T0.DocEntry
			        FROM [{companyDb}]..[O{tableSuffix}] T0 
	        	        INNER JOIN Entidade T5 ON T5.ID = {entidadeId}
	        	        INNER JOIN ApuracaoPeriodo T6 ON T5.ID = T6.Entidade
          	        WHERE T0.DocEntry = {objectEntry}
            	        AND T6.[Status] = 2
                        AND T0.ObjType IN (13, 14, 15, 16, 18, 19, 20, 21)
				        AND MONTH(T6.DataInicial) = MONTH(T0.DocDate)
            	        AND YEAR(T6.DataInicial) = YEAR(T0.DocDate)
            	        AND T0.DocDate Between T6.DataInicial AND T6.DataFinal
                        AND (SELECT COUNT(*) FROM ModeloFiscalReferencia mfr WHERE mfr.Referencia = T0.Model) > 0
                        AND (SELECT COUNT(*) FROM [{companyDb}]..ADOC WHERE DocEntry = {objectEntry} AND ObjType IN (13, 14, 15, 16, 18, 19, 20, 21)) = 0
        	        GROUP BY T0.DocEntry    	

                    UNION ALL

			        SELECT 
				        T0.DocEntry
                    FROM [{companyDb}]..[O{tableSuffix}] T0 
            	        INNER JOIN Entidade T5 ON T5.ID = {entidadeId}
            	        INNER JOIN ApuracaoPeriodo T6 ON T5.ID = T6.Entidade
            	        INNER JOIN 
            	        (
            		        SELECT
            			        B0.DocEntry,
            			        B0.Model,
            			        B0.ObjType
        			        FROM [{companyDb}]..ADOC B0 where B0.DocEntry = {objectEntry} 
        			        AND B0.ObjType IN (13, 14, 15, 16, 18, 19, 20, 21)
        			        AND B0.LogInstanc = (SELECT MAX(LogInstanc) FROM [{companyDb}]..ADOC WHERE DocEntry = {objectEntry})
            	        ) LOG on LOG.DocEntry = T0.DocEntry
	                    WHERE T0.DocEntry = {objectEntry}
	        	        AND T6.[Status] = 2
	                    AND T0.ObjType IN (13, 14, 15, 16, 18, 19, 20, 21)
            	        AND MONTH(T6.DataInicial) = MONTH(T0.DocDate)
            	        AND YEAR(T6.DataInicial) = YEAR(T0.DocDate)
	        	        AND T0.DocDate BETWEEN T6.DataInicial AND T6.DataFinal
	                    AND T0.Model != LOG.Model
	                    AND (SELECT COUNT(*) FROM ModeloFiscalReferencia mfr WHERE mfr.Referencia = LOG.Model OR mfr.Referencia = T0.Model) > 0
                        AND (SELECT COUNT(*) FROM [{companyDb}]..ADOC WHERE DocEntry = {objectEntry} AND ObjType IN (13, 14, 15, 16, 18, 19, 20, 21)) != 0",
                            @"Não é possível inserir Documento Fiscal com período de apuração encerrado {companyDb}, Entidade : {entidadeId}.",@"SELECT 
				   T0.""DocEntry""
				  FROM {companyDb}.O{tableSuffix} T0
				   INNER JOIN ""Entidade"" T1 ON T1.""ID"" = {entidadeId}
				   INNER JOIN ""ApuracaoPeriodo"" T2 ON T1.""ID"" = T2.""Entidade"" 
				  WHERE T0.""DocEntry"" = {objectEntry}
				   AND T2.""Status"" = 2
				   AND T0.""ObjType"" IN (13, 14, 15, 16, 18, 19, 20, 21)
				   AND EXTRACT_MONTH(T2.""DataInicial"") = EXTRACT_MONTH(T0.""DocDate"")
				   AND EXTRACT_YEAR(T2.""DataInicial"") = EXTRACT_YEAR(T0.""DocDate"")
				   AND T0.""DocDate"" BETWEEN T2.""DataInicial"" AND T2.""DataFinal""
                   AND (SELECT COUNT(*) FROM ""ModeloFiscalReferencia"" mfr WHERE mfr.""Referencia"" = T0.""Model"") > 0
                   AND (SELECT COUNT(*) FROM {companyDb}.""ADOC"" WHERE ""DocEntry"" = {objectEntry} AND ""ObjType"" IN (13, 14, 15, 16, 18, 19, 20, 21)) = 0
				  GROUP BY T0.""DocEntry""
                  
                  UNION ALL
                  
	              SELECT 
	                  T0.""DocEntry""
	              FROM {companyDb}.O{tableSuffix} T0 
	                  INNER JOIN ""Entidade"" T1 ON T1.""ID"" = {entidadeId}
	                  INNER JOIN ""ApuracaoPeriodo"" T2 ON T1.""ID"" = T2.""Entidade""
	                  INNER JOIN 
	                  (
	                      SELECT
	                          T3.""DocEntry"",
	                          T3.""Model"",
	                          T3.""ObjType""
	                      FROM {companyDb}.""ADOC"" T3 where T3.""DocEntry"" = {objectEntry}
	                      AND T3.""ObjType"" IN (13, 14, 15, 16, 18, 19, 20, 21)
	                      AND T3.""LogInstanc"" = (SELECT MAX(""LogInstanc"") FROM {companyDb}.""ADOC"" WHERE ""DocEntry"" = {objectEntry})
	                  ) LOG on LOG.""DocEntry"" = T0.""DocEntry""
	                  WHERE T0.""DocEntry"" = {objectEntry}
	                  AND T2.""Status"" = 2
	                  AND T0.""ObjType"" IN (13, 14, 15, 16, 18, 19, 20, 21)
	                  AND EXTRACT_MONTH(T2.""DataInicial"") = EXTRACT_MONTH(T0.""DocDate"")
	                  AND EXTRACT_YEAR(T2.""DataInicial"") = EXTRACT_YEAR(T0.""DocDate"")
	                  AND T0.""DocDate"" BETWEEN T2.""DataInicial"" AND T2.""DataFinal""
	                  AND T0.""Model"" != LOG.""Model""
	                  AND (SELECT COUNT(*) FROM ""ModeloFiscalReferencia"" mfr WHERE mfr.""Referencia"" = LOG.""Model"" OR mfr.""Referencia"" = T0.""Model"") > 0
                      AND (SELECT COUNT(*) FROM {companyDb}.""ADOC"" WHERE ""DocEntry"" = {objectEntry} AND ""ObjType"" IN (13, 14, 15, 16, 18, 19, 20, 21)) != 0
                      GROUP BY T0.""DocEntry""");

            // Requires Usage on every item line with a nonzero Price, leaving out lines with
            // TreeType 'S'. Example: a line with Price 0 and no usage passes, and Price 3.50 with
            // no usage fails. A negative Price also counts as nonzero. One DocEntry row is
            // returned per offending line. The first query treats Usage as text, so
            // IsNull(Usage,'') = '' catches NULL and an empty value. The second treats it as a
            // number, so IFNULL(Usage,0) = 0 catches NULL and 0.
            AddValidation(@"Não é possível inserir documento sem utilização. [{companyDb}].[{tableSuffix}1].[Usage]",
                @"Select DocEntry From [{companyDb}]..[{tableSuffix}1] Where ItemCode is not null And (ISNULL(Usage, '')='') And Price <> 0 And DocEntry = {objectEntry} And TreeType <> 'S' ",
                @"Não é possível inserir documento sem utilização. {companyDb}.{tableSuffix}1.Usage", @"SELECT ""DocEntry"" FROM {companyDb}.{tableSuffix}1 WHERE ""ItemCode"" IS NOT NULL AND IFNULL(""Usage"", 0)=0 AND ""Price"" <> 0 AND ""DocEntry"" = {objectEntry} AND ""TreeType"" <> 'S' ");

            // Checks the tax amount rather than the rate: TaxSum = 0 on PIS rows whose line CST is
            // '01'–'03'. Only lines with Price above 1.00 are included, so a line priced exactly
            // 1.00 passes even with a zero amount. The first query picks PIS categories through
            // the EntidadeCategoriaImposto subquery. The second instead compares the text
            // placeholder '{CatImpPIS}' with NfTaxId cast to nvarchar(10), so it matches a single
            // category value. Example: Price 2.00, CST '01', TaxSum 0 returns a row.
            AddValidation(@" Não é permitido documento sem imposto de PIS quando o CST for 01, 02 e 03  [{companyDb}]..[{tableSuffix}1].[CSTfPIS]",
                @"Select [{companyDb}]..[{tableSuffix}4].DocEntry From [{companyDb}]..[{tableSuffix}4]
	            Inner Join [{companyDb}]..[{tableSuffix}1]
		        On [{companyDb}]..[{tableSuffix}4].LineNum = [{companyDb}]..[{tableSuffix}1].LineNum And [{companyDb}]..[{tableSuffix}4].DocEntry = [{companyDb}]..[{tableSuffix}1].DocEntry
			    Inner Join [{companyDb}]..[OSTT] On [{companyDb}]..[{tableSuffix}4].staType = OSTT.AbsId
				Inner Join [{companyDb}]..[ONFT] On OSTT.NfTaxId = ONFT.AbsId
                Where [{companyDb}]..[{tableSuffix}4].DocEntry = [{companyDb}]..[{tableSuffix}1].DocEntry
	            AND NfTaxId IN (SELECT CategoriaImpostoId FROM EntidadeCategoriaImposto where TipoImpostoId = " + (int)GaldeZa.Dominio.Enumeracao.Imposto.PIS + @" and EntidadeId = {entidadeId})
		        And [{companyDb}]..[{tableSuffix}1].CSTfPIS In ('01', '02', '03')		
			    And [{companyDb}]..[{tableSuffix}4].TaxSum = 0
				And {tableSuffix}1.DocEntry = {objectEntry}
                And [{companyDb}]..[{tableSuffix}4].RelateType <> 11 
                And [{companyDb}]..[{tableSuffix}1].Price > 1.00",
                       @" Não é permitido documento sem imposto de PIS quando o CST for 01, 02 e 03  {companyDb}.{tableSuffix}1.CSTfPIS", @"Select {companyDb}.{tableSuffix}4.""DocEntry"" From {companyDb}.{tableSuffix}4
	            Inner Join {companyDb}.{tableSuffix}1
		        On {companyDb}.{tableSuffix}4.""LineNum"" = {companyDb}.{tableSuffix}1.""LineNum"" And {companyDb}.{tableSuffix}4.""DocEntry"" = {companyDb}.{tableSuffix}1.""DocEntry""
			    Inner Join {companyDb}.OSTT On {companyDb}.{tableSuffix}4.""staType"" = OSTT.""AbsId""
				Inner Join {companyDb}.ONFT On OSTT.""NfTaxId"" = ONFT.""AbsId""
                Where {companyDb}.{tableSuffix}4.""DocEntry"" = {companyDb}.{tableSuffix}1.""DocEntry""
	            And '{CatImpPIS}' = CAST(""NfTaxId"" as nvarchar(10))
                And {companyDb}.{tableSuffix}1.""CSTfPIS"" In ('01', '02', '03')		
			    And {companyDb}.{tableSuffix}4.""TaxSum"" = 0
				And {tableSuffix}1.""DocEntry"" = {objectEntry}
                And {companyDb}.{tableSuffix}4.""RelateType"" <> 11 
                And {companyDb}.{tableSuffix}1.""Price"" > 1.00");

            // COFINS twin of the zero-amount PIS rule. Its threshold is on the tax row's BaseSum
            // (above 0.05) instead of the line price. Example: BaseSum 0.05 with TaxSum 0 passes,
            // and BaseSum 0.06 with TaxSum 0 fails. The second query compares the '{CatImpCOFINS}'
            // placeholder with NfTaxId as text, while the first uses the category subquery for
            // (int)Imposto.COFINS. RelateType 11 rows are excluded, as in the other tax-row rules.
            AddValidation(@" Não é permitido documento sem imposto de COFINS quando o CST for 01, 02 e 03  [{companyDb}]..[{tableSuffix}1].[CSTfCOFINS]",
                @"Select [{companyDb}]..[{tableSuffix}4].DocEntry From [{companyDb}]..[{tableSuffix}4]
	            Inner Join [{companyDb}]..[{tableSuffix}1]
		        On [{companyDb}]..[{tableSuffix}4].LineNum = [{companyDb}]..[{tableSuffix}1].LineNum And [{companyDb}]..[{tableSuffix}4].DocEntry = [{companyDb}]..[{tableSuffix}1].DocEntry
			    Inner Join [{companyDb}]..[OSTT] On [{companyDb}]..[{tableSuffix}4].staType = OSTT.AbsId
				Inner Join [{companyDb}]..[ONFT] On OSTT.NfTaxId = ONFT.AbsId
                Where [{companyDb}]..[{tableSuffix}4].DocEntry = [{companyDb}]..[{tableSuffix}1].DocEntry
	            AND NfTaxId IN (SELECT CategoriaImpostoId FROM EntidadeCategoriaImposto where TipoImpostoId = " + (int)GaldeZa.Dominio.Enumeracao.Imposto.COFINS + @" and EntidadeId = {entidadeId})
		        And [{companyDb}]..[{tableSuffix}1].CSTfCOFINS In ('01', '02', '03')		
			    And [{companyDb}]..[{tableSuffix}4].TaxSum = 0
				And {tableSuffix}1.DocEntry = {objectEntry}
                And [{companyDb}]..[{tableSuffix}4].RelateType <> 11 
                And [{companyDb}]..[{tableSuffix}4].BaseSum > 0.05",
                @" Não é permitido documento sem imposto de COFINS quando o CST for 01, 02 e 03  {companyDb}.{tableSuffix}1.CSTfCOFINS", @"Select {companyDb}.{tableSuffix}4.""DocEntry"" From {companyDb}.{tableSuffix}4
	            Inner Join {companyDb}.{tableSuffix}1
		        On {companyDb}.{tableSuffix}4.""LineNum"" = {companyDb}.{tableSuffix}1.""LineNum"" And {companyDb}.{tableSuffix}4.""DocEntry"" = {companyDb}.{tableSuffix}1.""DocEntry""
			    Inner Join {companyDb}.OSTT On {companyDb}.{tableSuffix}4.""staType"" = OSTT.""AbsId""
				Inner Join {companyDb}.ONFT On OSTT.""NfTaxId"" = ONFT.""AbsId""
                Where {companyDb}.{tableSuffix}4.""DocEntry"" = {companyDb}.{tableSuffix}1.""DocEntry""
	            And '{CatImpCOFINS}' = CAST(""NfTaxId"" as nvarchar(10))
		        And {companyDb}.{tableSuffix}1.""CSTfCOFINS"" In ('01', '02', '03')		
			    And {companyDb}.{tableSuffix}4.""TaxSum"" = 0
				And {tableSuffix}1.""DocEntry"" = {objectEntry}
                And {companyDb}.{tableSuffix}4.""RelateType"" <> 11 
                And {companyDb}.{tableSuffix}4.""BaseSum"" > 0.05");

            // Requires a calculation base on PIS tax rows when the line CST is '01', '02', '03',
            // '04' or '06'. This list is wider than the one in the zero-rate rule, so a CST '04'
            // line passes the rate check but is caught here when BaseSum = 0. Example: CST '06'
            // with BaseSum 0 returns the DocEntry, and BaseSum 0.01 passes. Both queries use the
            // category subquery with (int)Imposto.PIS. Neither uses a placeholder, so both
            // variants select the same PIS categories.
            AddValidation(@" Não é permitido documento sem Base de Cálculo de PIS quando o CST for 01, 02, 03, 04 e 06  [{companyDb}]..[{tableSuffix}1].[CSTfPIS]",
                @"Select [{companyDb}]..[{tableSuffix}4].DocEntry From [{companyDb}]..[{tableSuffix}4]
	            Inner Join [{companyDb}]..[{tableSuffix}1]
		        On [{companyDb}]..[{tableSuffix}4].LineNum = [{companyDb}]..[{tableSuffix}1].LineNum And [{companyDb}]..[{tableSuffix}4].DocEntry = [{companyDb}]..[{tableSuffix}1].DocEntry
			    Inner Join [{companyDb}]..[OSTT] On [{companyDb}]..[{tableSuffix}4].staType = OSTT.AbsId
				Inner Join [{companyDb}]..[ONFT] On OSTT.NfTaxId = ONFT.AbsId
                Where [{companyDb}]..[{tableSuffix}4].DocEntry = [{companyDb}]..[{tableSuffix}1].DocEntry
                AND NfTaxId IN (SELECT CategoriaImpostoId FROM EntidadeCategoriaImposto where TipoImpostoId = " + (int)GaldeZa.Dominio.Enumeracao.Imposto.PIS + @" and EntidadeId = {entidadeId})
		        And [{companyDb}]..[{tableSuffix}1].CSTfPIS In ('01', '02', '03', '04', '06')		
			    And [{companyDb}]..[{tableSuffix}4].BaseSum = 0
				And {tableSuffix}1.DocEntry = {objectEntry}
                And [{companyDb}]..[{tableSuffix}4].RelateType <> 11 ",
              @" Não é permitido documento sem Base de Cálculo de PIS quando o CST for 01, 02, 03, 04 e 06  {companyDb}.{tableSuffix}1.CSTfPIS", @"Select {companyDb}.{tableSuffix}4.""DocEntry"" From {companyDb}.{tableSuffix}4
	            Inner Join {companyDb}.{tableSuffix}1
		        On {companyDb}.{tableSuffix}4.""LineNum"" = {companyDb}.{tableSuffix}1.""LineNum"" And {companyDb}.{tableSuffix}4.""DocEntry"" = {companyDb}.{tableSuffix}1.""DocEntry""
			    Inner Join {companyDb}.OSTT On {companyDb}.{tableSuffix}4.""staType"" = OSTT.""AbsId""
				Inner Join {companyDb}.ONFT On OSTT.""NfTaxId"" = ONFT.""AbsId""
                Where {companyDb}.{tableSuffix}4.""DocEntry"" = {companyDb}.{tableSuffix}1.""DocEntry""
                AND ""NfTaxId"" IN (SELECT ""CategoriaImpostoId"" FROM ""EntidadeCategoriaImposto"" where ""TipoImpostoId"" =" + (int)GaldeZa.Dominio.Enumeracao.Imposto.PIS + @" and ""EntidadeId"" = {entidadeId})
		        And {companyDb}.{tableSuffix}1.""CSTfPIS"" In ('01', '02', '03', '04', '06')		
			    And {companyDb}.{tableSuffix}4.""BaseSum"" = 0
				And {tableSuffix}1.""DocEntry"" = {objectEntry}
                And {companyDb}.{tableSuffix}4.""RelateType"" <> 11 ");

            // COFINS counterpart of the PIS base rule above, with the same five CSTs, the BaseSum
            // = 0 test and the RelateType 11 exclusion. A line whose CSTfCOFINS is in the list but
            // whose tax code has no COFINS category yields no tax row at all. So that line is not
            // caught here, but by the rule that compares PIS and COFINS row counts. Each offending
            // tax row returns one DocEntry. The {tableSuffix}1.DocEntry filter is the only
            // condition that ties the query to one document.
            AddValidation(@" Não é permitido documento sem Base de Cálculo de COFINS quando o CST for 01, 02, 03, 04 e 06  [{companyDb}]..[{tableSuffix}1].[CSTfCOFINS]",
                @"Select [{companyDb}]..[{tableSuffix}4].DocEntry From [{companyDb}]..[{tableSuffix}4]
	            Inner Join [{companyDb}]..[{tableSuffix}1]
		        On [{companyDb}]..[{tableSuffix}4].LineNum = [{companyDb}]..[{tableSuffix}1].LineNum And [{companyDb}]..[{tableSuffix}4].DocEntry = [{companyDb}]..[{tableSuffix}1].DocEntry
			    Inner Join [{companyDb}]..[OSTT] On [{companyDb}]..[{tableSuffix}4].staType = OSTT.AbsId
				Inner Join [{companyDb}]..[ONFT] On OSTT.NfTaxId = ONFT.AbsId
                Where [{companyDb}]..[{tableSuffix}4].DocEntry = [{companyDb}]..[{tableSuffix}1].DocEntry
	            AND NfTaxId IN (SELECT CategoriaImpostoId FROM EntidadeCategoriaImposto where TipoImpostoId = " + (int)GaldeZa.Dominio.Enumeracao.Imposto.COFINS + @" and EntidadeId = {entidadeId}) 
		        And [{companyDb}]..[{tableSuffix}1].CSTfCOFINS In ('01', '02', '03', '04', '06')		
			    And [{companyDb}]..[{tableSuffix}4].BaseSum = 0
				And {tableSuffix}1.DocEntry = {objectEntry}
                And [{companyDb}]..[{tableSuffix}4].RelateType <> 11 ",
               @" Não é permitido documento sem Base de Cálculo de COFINS quando o CST for 01, 02, 03, 04 e 06  {companyDb}.{tableSuffix}1.CSTfCOFINS", @"Select {companyDb}.{tableSuffix}4.""DocEntry"" From {companyDb}.{tableSuffix}4
	            Inner Join {companyDb}.{tableSuffix}1
		        On {companyDb}.{tableSuffix}4.""LineNum"" = {companyDb}.{tableSuffix}1.""LineNum"" And {companyDb}.{tableSuffix}4.""DocEntry"" = {companyDb}.{tableSuffix}1.""DocEntry""
			    Inner Join {companyDb}.OSTT On {companyDb}.{tableSuffix}4.""staType"" = OSTT.""AbsId""
				Inner Join {companyDb}.ONFT On OSTT.""NfTaxId"" = ONFT.""AbsId""
                Where {companyDb}.{tableSuffix}4.""DocEntry"" = {companyDb}.{tableSuffix}1.""DocEntry""
                AND ""NfTaxId"" IN(SELECT ""CategoriaImpostoId"" FROM ""EntidadeCategoriaImposto"" where ""TipoImpostoId"" =" + (int)GaldeZa.Dominio.Enumeracao.Imposto.COFINS + @" and ""EntidadeId"" = {entidadeId})
		        And {companyDb}.{tableSuffix}1.""CSTfCOFINS"" In ('01', '02', '03', '04', '06')		
			    And {companyDb}.{tableSuffix}4.""BaseSum"" = 0
				And {tableSuffix}1.""DocEntry"" = {objectEntry}
                And {companyDb}.{tableSuffix}4.""RelateType"" <> 11 ");

            // Entidade is listed with a comma, which makes a cross join, and t3.ID = {entidadeId}
            // narrows it to one entity row. That row is paired with each line and its
            // {tableSuffix}12 row. A line is returned when its CFOPCode starts with '2', '6' or
            // '7' and the entity's UF equals the document State. Example: UF 'SP', State 'SP' and
            // CFOP '6102' return a row, and CFOP '5102' passes. The extra selected columns (UF,
            // State, InicialCFOP) do not affect whether a row is returned.
            AddValidation(@"Quando o Estado do documento for igual da Entidade o CFOP não pode iniciar com 2, 6 e 7 [{companyDb}]..[{tableSuffix}1].[CFOP]",
                          @"SELECT
		            t3.UF,t2.state, t1.DocEntry, t1.CFOPCode, InicialCFOP = substring(t1.CFOPCode,1,1) 
	            FROM Entidade t3, [{companyDb}]..[{tableSuffix}1] t1
		            inner join [{companyDb}]..[{tableSuffix}12] t2 ON t1.DocEntry = t2.DocEntry
	            Where 
		            Substring(t1.CFOPCode,1,1) In ('2','6','7')
	            And t3.UF = t2.State 
	            And t1.DocEntry = {objectEntry}
	            And t3.ID = {entidadeId}",
                           @"Quando o Estado do documento for igual da Entidade o CFOP não pode iniciar com 2, 6 e 7 {companyDb}.{tableSuffix}1.CFOP", @"SELECT t3.""UF"",t2.""State"", t1.""DocEntry"", t1.""CFOPCode"", substring(t1.""CFOPCode"",1,1) as ""InicialCFOP"" 
	            FROM ""Entidade"" t3, {companyDb}.{tableSuffix}1 t1
		            inner join {companyDb}.{tableSuffix}12 t2 ON t1.""DocEntry"" = t2.""DocEntry""
	            Where Substring(t1.""CFOPCode"",1,1) In ('2','6','7')
	            And t3.""UF"" = t2.""State"" 
	            And t1.""DocEntry"" = {objectEntry}
	            And t3.""ID"" = {entidadeId}");

            // Mirror of the rule above. A line is returned when the entity's UF differs from the
            // document State and the CFOP starts with '1' or '5'. Example: UF 'SP', State 'RJ' and
            // CFOP '5102' fail. A CFOP starting with '3' is checked by neither rule. A NULL
            // document State makes both UF = State and UF <> State unknown, so CFOPs are not
            // checked by either rule. The entity row comes from the same comma cross join,
            // filtered by ID.
            AddValidation(@"Quando o Estado do documento for diferente da Entidade o CFOP não pode iniciar com 1, 5 [{companyDb}]..[{tableSuffix}1].[CFOP]",
                          @"SELECT
		            t3.UF,t2.state, t1.DocEntry, t1.CFOPCode, InicialCFOP = substring(t1.CFOPCode,1,1) 
	            FROM Entidade t3, [{companyDb}]..[{tableSuffix}1] t1
		            inner join [{companyDb}]..[{tableSuffix}12] t2 ON t1.DocEntry = t2.DocEntry
	            Where 
		            Substring(t1.CFOPCode,1,1) In ('1','5')
	            And t3.UF <> t2.State 
	            And t1.DocEntry = {objectEntry}
	            And t3.ID = {entidadeId}",
                          @"Quando o Estado do documento for diferente da Entidade o CFOP não pode iniciar com 1, 5 {companyDb}.{tableSuffix}1.CFOP", @"SELECT t3.""UF"",t2.""State"", t1.""DocEntry"", t1.""CFOPCode"", substring(t1.""CFOPCode"",1,1) as ""InicialCFOP""
	            FROM ""Entidade"" t3, {companyDb}.{tableSuffix}1 t1
		            inner join {companyDb}.{tableSuffix}12 t2 ON t1.""DocEntry"" = t2.""DocEntry""
	            Where Substring(t1.""CFOPCode"",1,1) In ('1','5')
	            And t3.""UF"" <> t2.""State"" 
	            And t1.""DocEntry"" = {objectEntry}
	            And t3.""ID"" = {entidadeId}");

            // Each derived table counts the document's tax rows joined to lines whose category
            // belongs to one tax type: PIS in Pis, COFINS in Cofins. An aggregate with no Group By
            // always yields exactly one row, even when nothing matches, so the comma join pairs
            // two single rows. Example: three PIS rows and two COFINS rows give 3 <> 2, which
            // returns Pis.Quantidades = 3, while zero of both gives no row. The second query
            // selects categories through the '{CatImpPIS}' and '{CatImpCOFINS}' placeholders
            // instead of the subqueries.
            AddValidation(@" Quando houver código de imposto com PIS é obrigatório ter COFINS",
                @"Select 
	                    Pis.Quantidades
                    From (
	                    Select 
		                    Quantidades =  Count(t1.LineNum)
	                From [{companyDb}]..[{tableSuffix}4] t4
		                    Inner Join [{companyDb}]..[{tableSuffix}1] t1 On t4.LineNum = t1.LineNum And t4.DocEntry = t1.DocEntry
		                    Inner Join [{companyDb}]..[OSTT] On t4.staType = OSTT.AbsId
		                    Inner Join [{companyDb}]..[ONFT] On OSTT.NfTaxId = ONFT.AbsId
	                Where 
                            t4.DocEntry = {objectEntry}
	                And 
                            ( NfTaxId IN (SELECT CategoriaImpostoId FROM EntidadeCategoriaImposto where TipoImpostoId = " + (int)GaldeZa.Dominio.Enumeracao.Imposto.PIS + @" and EntidadeId = {entidadeId}))
	                ) Pis,
	            (
	                Select 
		                Quantidades =  Count(t1.LineNum)
	                From 
                        [{companyDb}]..[{tableSuffix}4] t4
		                Inner Join [{companyDb}]..[{tableSuffix}1] t1 On t4.LineNum = t1.LineNum And t4.DocEntry = t1.DocEntry
		                Inner Join [{companyDb}]..[OSTT] On t4.staType = OSTT.AbsId
		                Inner Join [{companyDb}]..[ONFT] On OSTT.NfTaxId = ONFT.AbsId
	                Where 
                        t4.DocEntry = {objectEntry}
	                And 
                        ( NfTaxId IN (SELECT CategoriaImpostoId FROM EntidadeCategoriaImposto where TipoImpostoId = " + (int)GaldeZa.Dominio.Enumeracao.Imposto.COFINS + @" and EntidadeId = {entidadeId}))
	                ) Cofins
                    Where 
	                    Pis.Quantidades <> Cofins.Quantidades",
                 @" Quando houver código de imposto com PIS é obrigatório ter COFINS", @"Select Pis.""Quantidades""
                  From (Select Count(t1.""LineNum"") as ""Quantidades""
	                    From {companyDb}.{tableSuffix}4 t4
		                    Inner Join {companyDb}.{tableSuffix}1 t1 On t4.""LineNum"" = t1.""LineNum"" And t4.""DocEntry"" = t1.""DocEntry""
		                    Inner Join {companyDb}.OSTT On t4.""staType"" = OSTT.""AbsId""
		                    Inner Join {companyDb}.ONFT On OSTT.""NfTaxId"" = ONFT.""AbsId""
	                    Where t4.""DocEntry"" = {objectEntry}
	                    And '{CatImpPIS}' = CAST(""NfTaxId"" as nvarchar(10))) Pis,
                        (Select Count(t1.""LineNum"") as ""Quantidades""
	                     From {companyDb}.{tableSuffix}4 t4
		                    Inner Join {companyDb}.{tableSuffix}1 t1 On t4.""LineNum"" = t1.""LineNum"" And t4.""DocEntry"" = t1.""DocEntry""
		                    Inner Join {companyDb}.OSTT On t4.""staType"" = OSTT.""AbsId""
		                    Inner Join {companyDb}.ONFT On OSTT.""NfTaxId"" = ONFT.""AbsId""
	                     Where t4.""DocEntry"" = {objectEntry}
	                    And '{CatImpCOFINS}' = CAST(""NfTaxId"" as nvarchar(10))) Cofins
                    Where Pis.""Quantidades"" <> Cofins.""Quantidades""");

            // The inner query keeps tax rows whose category is PIS or COFINS. Its two CASE
            // expressions copy BaseSum into BaseSumPis or BaseSumCofins and put 0 in the other.
            // Grouping by DocEntry then sums each column, and Having keeps the document only if
            // the totals differ. Example: PIS bases 100 and 50 against one COFINS base of 150
            // pass. PIS 100 against COFINS 90 fails. A category mapped to both types adds its base
            // to both columns, so it cancels out. Both queries use the enum subqueries.
            AddValidation(@" Não é permitido inserir nota fiscal com base de cálculo do PIS/COFINS diferentes",
                @"Select DocEntry
                    From (
		            Select 
		        	t4.DocEntry ,
			        BaseSumPis = CASE when NfTaxId IN (SELECT CategoriaImpostoId FROM EntidadeCategoriaImposto where TipoImpostoId = " + (int)GaldeZa.Dominio.Enumeracao.Imposto.PIS + @" and EntidadeId = {entidadeId}) then t4.[BaseSum] Else 0 End ,
	        	 	BaseSumCofins = CASE when NfTaxId IN (SELECT CategoriaImpostoId FROM EntidadeCategoriaImposto where TipoImpostoId = " + (int)GaldeZa.Dominio.Enumeracao.Imposto.COFINS + @" and EntidadeId = {entidadeId}) then t4.[BaseSum] Else 0 End 
		            From [{companyDb}]..[{tableSuffix}4] t4
		        	Inner Join [{companyDb}]..[{tableSuffix}1] t1 On t4.LineNum = t1.LineNum And t4.DocEntry = t1.DocEntry
			    	Inner Join [{companyDb}]..[OSTT] On t4.staType = OSTT.AbsId
					Inner Join [{companyDb}]..[ONFT] On OSTT.NfTaxId = ONFT.AbsId
	        		Where t4.DocEntry = {objectEntry}
		        	And (NfTaxId IN (SELECT CategoriaImpostoId FROM EntidadeCategoriaImposto where TipoImpostoId = " + (int)GaldeZa.Dominio.Enumeracao.Imposto.PIS + @" and EntidadeId = {entidadeId}) or NfTaxId IN (SELECT CategoriaImpostoId FROM EntidadeCategoriaImposto where TipoImpostoId = " + (int)GaldeZa.Dominio.Enumeracao.Imposto.COFINS + @" and EntidadeId = {entidadeId}))
	                )a
                    Group By DocEntry
                    Having SUM(BaseSumPis) != SUM(BaseSumCofins)",
                 @" Não é permitido inserir nota fiscal com base de cálculo do PIS/COFINS diferentes", @"Select ""DocEntry""
                    From (Select t4.""DocEntry"",
		            (CASE when ""NfTaxId"" IN (SELECT ""CategoriaImpostoId"" FROM ""EntidadeCategoriaImposto"" where ""TipoImpostoId"" =" + (int)GaldeZa.Dominio.Enumeracao.Imposto.PIS + @" and ""EntidadeId"" = {entidadeId}) then t4.""BaseSum"" Else 0 End) as ""BaseSumPis"",
	         		(CASE when ""NfTaxId"" IN(SELECT ""CategoriaImpostoId"" FROM ""EntidadeCategoriaImposto"" where ""TipoImpostoId"" =" + (int)GaldeZa.Dominio.Enumeracao.Imposto.COFINS + @" and ""EntidadeId"" = {entidadeId}) then t4.""BaseSum"" Else 0 End) as ""BaseSumCofins""
		            From {companyDb}.{tableSuffix}4 t4
		        	Inner Join {companyDb}.{tableSuffix}1 t1 On t4.""LineNum"" = t1.""LineNum"" And t4.""DocEntry"" = t1.""DocEntry""
			    	Inner Join {companyDb}.OSTT On t4.""staType"" = OSTT.""AbsId""
					Inner Join {companyDb}.ONFT On OSTT.""NfTaxId"" = ONFT.""AbsId""
	        		Where t4.""DocEntry"" = {objectEntry}
		        	And (""NfTaxId"" IN (SELECT ""CategoriaImpostoId"" FROM ""EntidadeCategoriaImposto"" where ""TipoImpostoId"" =" + (int)GaldeZa.Dominio.Enumeracao.Imposto.PIS + @" and ""EntidadeId"" = {entidadeId}) or ""NfTaxId"" IN(SELECT ""CategoriaImpostoId"" FROM ""EntidadeCategoriaImposto"" where ""TipoImpostoId"" =" + (int)GaldeZa.Dominio.Enumeracao.Imposto.COFINS + @" and ""EntidadeId"" = {entidadeId}))) a
                            Group By ""DocEntry""
                    Having SUM(""BaseSumPis"") != SUM(""BaseSumCofins"")");

            // Compares the two CSTs on every line of the document, without joins or filters, and
            // returns one DocEntry per line where they differ. Example: CSTfPIS '01' with
            // CSTfCOFINS '06' returns a row, and '01'/'01' passes. If either value is NULL, != is
            // unknown and the line is not returned. Missing CSTs are covered by the required-field
            // rules at the top. Lines without an ItemCode, and lines with TreeType 'S', are
            // checked here too.
            AddValidation(@" Não é permitido inserir nota fiscal com CST do PIS/COFINS diferentes",
                @"Select
                            DocEntry
			        From 
                            [{companyDb}]..[{tableSuffix}1] t1
	                Where 
                            t1.DocEntry = {objectEntry}
		        	And 
                            t1.[CSTfPIS] != t1.[CSTfCOFINS]",
               @" Não é permitido inserir nota fiscal com CST do PIS/COFINS diferentes", @"Select ""DocEntry""
			        From {companyDb}.{tableSuffix}1 t1
	                Where t1.""DocEntry"" = {objectEntry}
		        	And t1.""CSTfPIS"" != t1.""CSTfCOFINS""");

            // For COFINS tax rows whose line CST is '07', requires U_Isento to be exactly 100.
            // Example: U_Isento 99.5 returns a row, and 100 passes. A NULL U_Isento makes <> 100
            // unknown, so it is not flagged. The parentheses in = ('07') are just a grouped
            // literal, so the test is a plain equality. RelateType 11 rows are excluded, and only
            // categories mapped to (int)Imposto.COFINS for this entity are considered.
            AddValidation(@" Não é permitido inserir nota fiscal sem base isenta de COFINS quando o CST for 07",
                @"Select [{companyDb}]..[{tableSuffix}4].DocEntry 
                    From [{companyDb}]..[{tableSuffix}4]  
                            Inner Join [{companyDb}]..[{tableSuffix}1]  On [{companyDb}]..[{tableSuffix}4].LineNum = [{companyDb}]..[{tableSuffix}1].LineNum And [{companyDb}]..[{tableSuffix}4].DocEntry = [{companyDb}]..[{tableSuffix}1].DocEntry
                            Inner Join [{companyDb}]..[OSTT] On [{companyDb}]..[{tableSuffix}4].staType = OSTT.AbsId
                            Inner Join [{companyDb}]..[ONFT] On OSTT.NfTaxId = ONFT.AbsId
                    Where [{companyDb}]..[{tableSuffix}4].DocEntry = [{companyDb}]..[{tableSuffix}1].DocEntry
                        AND NfTaxId IN (SELECT CategoriaImpostoId FROM EntidadeCategoriaImposto where TipoImpostoId = " + (int)GaldeZa.Dominio.Enumeracao.Imposto.COFINS + @" and EntidadeId = {entidadeId})
                        And [{companyDb}]..[{tableSuffix}1].CSTfCOFINS = ('07')
                        And [{companyDb}]..[{tableSuffix}4].U_Isento <> 100            
                        And {tableSuffix}1.DocEntry = {objectEntry} 
                        And [{companyDb}]..[{tableSuffix}4].RelateType <> 11 ",
                  @" Não é permitido inserir nota fiscal sem base isenta de COFINS quando o CST for 07", @"Select {companyDb}.{tableSuffix}4.""DocEntry"" 
                    From {companyDb}.{tableSuffix}4  
                            Inner Join {companyDb}.{tableSuffix}1  On {companyDb}.{tableSuffix}4.""LineNum"" = {companyDb}.{tableSuffix}1.""LineNum"" And {companyDb}.{tableSuffix}4.""DocEntry"" = {companyDb}.{tableSuffix}1.""DocEntry""
                            Inner Join {companyDb}.OSTT On {companyDb}.{tableSuffix}4.""staType"" = OSTT.""AbsId""
                            Inner Join {companyDb}.ONFT On OSTT.""NfTaxId"" = ONFT.""AbsId""
                    Where {companyDb}.{tableSuffix}4.""DocEntry"" = {companyDb}.{tableSuffix}1.""DocEntry""
                        AND ""NfTaxId"" IN(SELECT ""CategoriaImpostoId"" FROM ""EntidadeCategoriaImposto"" where ""TipoImpostoId"" =" + (int)GaldeZa.Dominio.Enumeracao.Imposto.COFINS + @" and ""EntidadeId"" = {entidadeId})
                        And {companyDb}.{tableSuffix}1.""CSTfCOFINS"" = ('07')
                        And {companyDb}.{tableSuffix}4.""U_Isento"" <> 100            
                        And {tableSuffix}1.""DocEntry"" = {objectEntry} 
                        And {companyDb}.{tableSuffix}4.""RelateType"" <> 11 ");

            // PIS counterpart of the rule above: PIS categories, CSTfPIS = '07', U_Isento <> 100,
            // RelateType not 11. Each PIS tax row of a CST '07' line whose U_Isento is not 100
            // returns one DocEntry, so two such lines give two rows. Example: U_Isento 0 fails. As
            // in the COFINS rule, a NULL U_Isento is not caught. The category list comes from the
            // subquery with (int)Imposto.PIS in both query variants.
            AddValidation(@" Não é permitido inserir nota fiscal sem base isenta de PIS quando o CST for 07",
                @"Select [{companyDb}]..[{tableSuffix}4].DocEntry 
                    From [{companyDb}]..[{tableSuffix}4]  
                            Inner Join [{companyDb}]..[{tableSuffix}1]  On [{companyDb}]..[{tableSuffix}4].LineNum = [{companyDb}]..[{tableSuffix}1].LineNum And [{companyDb}]..[{tableSuffix}4].DocEntry = [{companyDb}]..[{tableSuffix}1].DocEntry
                            Inner Join [{companyDb}]..[OSTT] On [{companyDb}]..[{tableSuffix}4].staType = OSTT.AbsId
                            Inner Join [{companyDb}]..[ONFT] On OSTT.NfTaxId = ONFT.AbsId
                    Where [{companyDb}]..[{tableSuffix}4].DocEntry = [{companyDb}]..[{tableSuffix}1].DocEntry
                        AND NfTaxId IN (SELECT CategoriaImpostoId FROM EntidadeCategoriaImposto where TipoImpostoId = " + (int)GaldeZa.Dominio.Enumeracao.Imposto.PIS + @" and EntidadeId = {entidadeId})
                        And [{companyDb}]..[{tableSuffix}1].CSTfPIS = ('07')
                        And [{companyDb}]..[{tableSuffix}4].U_Isento <> 100            
                        And {tableSuffix}1.DocEntry = {objectEntry}
                        And [{companyDb}]..[{tableSuffix}4].RelateType <> 11",
              @" Não é permitido inserir nota fiscal sem base isenta de PIS quando o CST for 07", @"Select {companyDb}.{tableSuffix}4.""DocEntry"" 
                    From {companyDb}.{tableSuffix}4  
                            Inner Join {companyDb}.{tableSuffix}1  On {companyDb}.{tableSuffix}4.""LineNum"" = {companyDb}.{tableSuffix}1.""LineNum"" And {companyDb}.{tableSuffix}4.""DocEntry"" = {companyDb}.{tableSuffix}1.""DocEntry""
                            Inner Join {companyDb}.OSTT On {companyDb}.{tableSuffix}4.""staType"" = OSTT.""AbsId""
                            Inner Join {companyDb}.ONFT On OSTT.""NfTaxId"" = ONFT.""AbsId""
                    Where {companyDb}.{tableSuffix}4.""DocEntry"" = {companyDb}.{tableSuffix}1.""DocEntry""
                        AND ""NfTaxId"" IN (SELECT ""CategoriaImpostoId"" FROM ""EntidadeCategoriaImposto"" where ""TipoImpostoId"" =" + (int)GaldeZa.Dominio.Enumeracao.Imposto.PIS + @" and ""EntidadeId"" = {entidadeId})
                        And {companyDb}.{tableSuffix}1.""CSTfPIS"" = ('07')
                        And {companyDb}.{tableSuffix}4.""U_Isento"" <> 100            
                        And {tableSuffix}1.""DocEntry"" = {objectEntry}
                        And {companyDb}.{tableSuffix}4.""RelateType"" <> 11");

            // Compares characters 7–20 of the key with the document's tax id. With TaxId0 filled,
            // it strips '.', '-' and '/' and keeps 14 characters. Otherwise it strips TaxId4 and
            // prefixes '000' to its first 11 characters. Example: TaxId4 '123.456.789-01' becomes
            // '00012345678901'. The rule applies only for OrigemParticipante 1, SeqCode -1/-2, a
            // non-empty key and Model other than '46'. Series from '890' to '899' are exempt. That
            // test compares strings, so '895' is exempt but '89' is not.
            AddValidation(@" Não é permitido inserir nota fiscal com CNPJ/CPF da Chave de Acesso diferente do CNPJ/CPF do Documento de Marketing.",
                 @"  Select T0.DocEntry
                        From [{companyDb}]..[O{tableSuffix}] T0
                            INNER JOIN Entidade T1 ON T1.ID={entidadeId}                      
                            INNER JOIN [{companyDb}]..[{tableSuffix}12] T12 ON T0.DocEntry=T12.DocEntry
                        Where T0.DocEntry={objectEntry}
						    and (Substring(IsNull(T0.U_ChaveAcesso,''), 7, 14) <> 
                            (Case
                                  When isnull(T12.TaxId0,'')<>'' Then
                                    Substring(Replace(Replace(Replace(T12.TaxId0,'.', ''),'-', ''),'/', ''), 1,14)
                                  else
                                    ('000' + Substring(Replace(Replace(Replace(T12.TaxId4,'.', ''),'-', ''),'/', ''), 1,11))
                            end))
                            and T0.SeqCode in (-1,-2)
                            and T1.OrigemParticipante=1
                            and (not (IsNull(T0.SeriesStr, '') >= '890' AND IsNull(T0.SeriesStr, '') <= '899'))
							and Isnull(T0.U_CHAVEACESSO,'')<>'' 
                            and T0.Model <> '46' ",
                  @" Não é permitido inserir nota fiscal com CNPJ/CPF da Chave de Acesso diferente do CNPJ/CPF do Documento de Marketing.", @"  Select T0.""DocEntry""
                        From {companyDb}.O{tableSuffix} T0
                            INNER JOIN ""Entidade"" T1 ON T1.""ID""={entidadeId}                      
                            INNER JOIN {companyDb}.{tableSuffix}12 T12 ON T0.""DocEntry""=T12.""DocEntry""
                        Where T0.""DocEntry""={objectEntry}
						    and (Substring(IFNULL(T0.""U_ChaveAcesso"",''), 7, 14) <> 
                            (Case
                                    When IFNULL(T12.""TaxId0"",'')<>'' Then
							            Substring(Replace(Replace(Replace(T12.""TaxId0"",'.', ''),'-', ''),'/', ''), 1,14)
                                    else
                                        ('000' || Substring(Replace(Replace(Replace(T12.""TaxId4"",'.', ''),'-', ''),'/', ''), 1,11))
                             end))
                            and T0.""SeqCode"" in (-1,-2)
                            and T1.""OrigemParticipante""=1
                            and (not (IfNull(T0.""SeriesStr"", '') >= '890' AND IfNull(T0.""SeriesStr"", '') <= '899'))
							and IFNULL(T0.""U_ChaveAcesso"",'')<>'' 
                            and T0.""Model"" <> '46' ");

            // Compares the same key characters 7–20 with the partner master data instead of the
            // document. CRD7 is joined only on its row with an empty Address, and its TaxId0 is
            // stripped of '.', '-' and '/'. Partners with U_TX_ProdRural = 'Y' are exempt. The
            // rule applies when OrigemParticipante is 0, the reverse of the rule above. If the
            // partner has no CRD7 row with an empty address, the inner join drops the document, so
            // it is not checked. Example: key '…12345678000199…' at positions 7–20 against TaxId0
            // '12.345.678/0001-90' fails.
            AddValidation(@" Não é permitido inserir nota fiscal com CNPJ da Chave de Acesso diferente do CNPJ do Dados Mestre.",
                 @" Select
							 T0.DocEntry
							 From [{companyDb}]..[O{tableSuffix}] T0
                             INNER JOIN [{companyDb}]..[OCRD] T3 ON T0.CardCode=T3.CardCode
							 INNER JOIN Entidade T1 ON T1.ID={entidadeId}							  
							 INNER JOIN [{companyDb}]..CRD7 T7 ON T0.CardCode=t7.CardCode AND IsNull(T7.Address,'')=''
							 Where (Substring(IsNull(T0.U_ChaveAcesso,''), 7, 14) 
                                    != Substring(Replace(Replace(Replace(T7.TaxId0,'.', ''),'-', ''),'/', ''), 1,14))
							   and T0.DocEntry={objectEntry}
                               and T0.SeqCode in (-1,-2)
							   and (not (IsNull(T0.SeriesStr, '') >= '890' AND IsNull(T0.SeriesStr, '') <= '899'))
                               and Isnull(T0.U_CHAVEACESSO,'')<>'' 
                               and Isnull(T3.U_TX_ProdRural, '') <> 'Y'
							   and T1.OrigemParticipante=0
                               and T0.Model <> '46' ",
                              @" Não é permitido inserir nota fiscal com CNPJ da Chave de Acesso diferente do CNPJ do Dados Mestre.", @"Select
							 T0.""DocEntry""
							 From {companyDb}.O{tableSuffix} T0
                             INNER JOIN {companyDb}.""OCRD"" T3 ON T0.""CardCode""=T3.""CardCode""
							 INNER JOIN ""Entidade"" T1 ON T1.""ID""={entidadeId}							  
							 INNER JOIN {companyDb}.""CRD7"" T7 ON T0.""CardCode""=t7.""CardCode"" AND IFNULL(T7.""Address"",'')=''
							 Where (Substring(IFNULL(T0.""U_ChaveAcesso"",''), 7, 14) 
                                    != Substring(Replace(Replace(Replace(T7.""TaxId0"",'.', ''),'-', ''),'/', ''), 1,14))
							   and T0.""DocEntry""={objectEntry}
                               and T0.""SeqCode"" in (-1,-2)
							   and (not (IfNull(T0.""SeriesStr"", '') >= '890' AND IfNull(T0.""SeriesStr"", '') <= '899'))
                               and IFNULL(T0.""U_ChaveAcesso"",'')<>'' 
                               and IFNULL(T3.""U_TX_ProdRural"", '') <> 'Y'
							   and T1.""OrigemParticipante""=0
                               and T0.""Model"" <> '46'");

            // Reads characters 21–22 of the key and tests them with not like against the model's
            // ModeloFiscal. With no wildcard in ModeloFiscal, LIKE behaves as equality. Example: a
            // key with '57' at those positions on a model whose ModeloFiscal is '55' returns a
            // row. A NULL key makes Substring NULL and the test unknown, so nothing is returned,
            // and a missing key is left to the earlier required-key rule. The rule applies only
            // for SeqCode -1/-2 and the three listed ModeloFiscal codes.
            AddValidation(@" Não é permitido inserir modelo do documento diferente da chave de acesso",
                 @" Select t1.DocEntry
                    From [{companyDb}]..[O{tableSuffix}] t1
                        inner Join [ModeloFiscalReferencia] t2 on t2.Referencia = t1.[Model]
                    Where
                        Substring(t1.U_ChaveAcesso, 21, 2) not like t2.ModeloFiscal 
                        and t1.DocEntry = {objectEntry} 
                        and t1.SeqCode in (-1,-2)
                        and t2.ModeloFiscal in ('55','57','67')", @" Não é permitido inserir modelo do documento diferente da chave de acesso",
                              @" Select t1.""DocEntry""
                    From {companyDb}.O{tableSuffix} t1
                        inner Join ""ModeloFiscalReferencia"" t2 on t2.""Referencia"" = t1.""Model""
                    Where
                        Substring(t1.""U_ChaveAcesso"", 21, 2) not like t2.""ModeloFiscal""
                        and t1.""DocEntry"" = {objectEntry} 
                        and t1.""SeqCode"" in (-1,-2)
                        and t2.""ModeloFiscal"" in ('55','57','67')");

            // Compares the first two characters of the key with the first two of OCNT.IbgeCode.
            // That OCNT row is found by the document's State and County from {tableSuffix}12. If
            // no OCNT row matches both, the inner join drops the document and the rule is skipped.
            // The Exists test limits the rule to document types whose ObjectID row has Trans = 0.
            // Example: IbgeCode starting '35' and a key starting '33' fail. An empty key is
            // excluded explicitly.
            AddValidation(@" Não é permitido inserir nota fiscal com a UF do Fornecedor diferente da Chave de Acesso informada.",
                 @" Select t1.DocEntry 
                    From [{companyDb}]..[O{tableSuffix}] t1 
					Inner Join [{companyDb}]..[{tableSuffix}12] t3 on t1.DocEntry = t3.DocEntry 
					Inner Join [{companyDb}]..[OCNT] t4 on t4.[State]=t3.[State] and t4.AbsId=T3.County 
                    Where t1.DocEntry = {objectEntry} 
					   And t1.SeqCode in (-1,-2) 
					   And IsNull(t1.U_ChaveAcesso,'')<>'' 
					   And substring(IsNull(t1.U_ChaveAcesso,''), 1, 2)<>substring(t4.IbgeCode, 1, 2) 
					   And Exists 
					  (Select 1 From ObjectID T5 Where T5.Trans=0 and T5.Code=T1.ObjType) ",
                   @" Não é permitido inserir nota fiscal com a UF do Fornecedor diferente da Chave de Acesso informada.", @" Select t1.""DocEntry"" 
                    From {companyDb}.O{tableSuffix} t1 
					Inner Join {companyDb}.{tableSuffix}12 t3 on t1.""DocEntry"" = t3.""DocEntry"" 
					Inner Join {companyDb}.""OCNT"" t4 on t4.""State""=t3.""State"" and t4.""AbsId""=T3.""County"" 
                    Where t1.""DocEntry"" = {objectEntry} 
					   And t1.""SeqCode"" in (-1,-2) 
					   And IFNULL(t1.""U_ChaveAcesso"",'')<>'' 
					   And substring(IFNULL(t1.""U_ChaveAcesso"",''), 1, 2)<>substring(t4.""IbgeCode"", 1, 2) 
					   And Exists 
					  (Select 1 From ""ObjectID"" T5 Where T5.""Trans""=0 and T5.""Code""=T1.""ObjType"") ");

            // In the first query, convert(varchar, TaxDate, 112) gives 'yyyymmdd', and
            // Substring(…,3,4) keeps 'yymm'. This is compared with key characters 3–6. The second
            // query does the same with TO_VARCHAR(…,'YYYYMMDD'). Example: a TaxDate in year 20YY,
            // month MM gives 'YYMM', and a key carrying a different month at positions 3–6 returns
            // the DocEntry. The rule applies only to SeqCode -1/-2 and the three listed models. A
            // NULL key gives an unknown comparison and no row.
            AddValidation(@" Não é permitido inserir nota fiscal com o ano e mês do documento diferente da chave de acesso.",
                @" Select T2.DocEntry 
                    From [{companyDb}]..[O{tableSuffix}] T2 
                            inner Join [ModeloFiscalReferencia] T1 on T1.Referencia = T2.Model 
                    Where 
                            Substring(T2.U_ChaveAcesso, 3,4) not like Substring(convert(varchar(20), T2.TaxDate, 112), 3, 4) 
                        And T2.DocEntry = {objectEntry} 
                        And T2.SeqCode in (-1,-2) 
                        And T1.ModeloFiscal in ('55','57','67')",
                  @" Não é permitido inserir nota fiscal com o ano e mês do documento diferente da chave de acesso.", @" Select T2.""DocEntry"" 
                    From {companyDb}.O{tableSuffix} T2 
                            inner Join ""ModeloFiscalReferencia"" T1 on T1.""Referencia"" = T2.""Model"" 
                    Where Substring(T2.""U_ChaveAcesso"", 3,4) not like Substring(TO_VARCHAR(T2.""TaxDate"", 'YYYYMMDD'), 3, 4) 
                        And T2.""DocEntry"" = {objectEntry} 
                        And T2.""SeqCode"" in (-1,-2) 
                        And T1.""ModeloFiscal"" in ('55','57','67')");

            // Compares key characters 23–25 with SeriesStr padded to three characters. Empty or
            // NULL gives '000', '1' gives '001' and '12' gives '012'. Longer values are used
            // unchanged, so '1234' never equals a 3-character slice and always returns a row. The
            // first query requires a non-empty key through != ''. The second requires a key longer
            // than 23 characters and pads with LPAD(IFNULL(SeriesStr,'0'),3,'0'). Example:
            // SeriesStr '1' with '001' at positions 23–25 passes.
            AddValidation(@" Não é permitido inserir documento de marketing com a série do documento diferente da chave de acesso.",
                         @" Select t1.DocEntry From [{companyDb}]..[O{tableSuffix}] t1
                inner Join [ModeloFiscalReferencia] t2 on t2.Referencia = t1.Model
                Where t1.DocEntry = {objectEntry}
                And T1.SeqCode in (-1,-2) 
                And( IsNumeric(t1.SeriesStr) > 0 
				OR IsNumeric(t1.SeriesStr) <> 1)                
                And t1.U_ChaveAcesso != ''
                And t2.ModeloFiscal in ('55','57','67')
                And SUBSTRING(t1.U_ChaveAcesso, 23, 3) != 
                    CASE 
                    WHEN COALESCE(t1.SeriesStr,'') = '' THEN '000'
			        WHEN LEN(t1.SeriesStr) = 1 THEN RIGHT('00' + t1.SeriesStr, 3)
                    WHEN LEN(t1.SeriesStr) = 2 THEN RIGHT('0' + t1.SeriesStr, 3)
                    ELSE t1.SeriesStr
                END", @" Não é permitido inserir documento de marketing com a série do documento diferente da chave de acesso.",
                              @" Select t1.""DocEntry"" From {companyDb}.O{tableSuffix} t1
                   inner Join ""ModeloFiscalReferencia"" t2 on t2.""Referencia"" = t1.""Model""
				   Where t1.""DocEntry"" = {objectEntry}
                   And Length(t1.""U_ChaveAcesso"") > 23
                   And t1.""SeqCode"" in (-1,-2) 
                   And t2.""ModeloFiscal"" in ('55', '57', '67')
                   And IFNULL(Substring(t1.""U_ChaveAcesso"", 23, 3), '') != LPAD(IFNULL(t1.""SeriesStr"", '0'),3,'0')
                ");

            // The first query converts key characters 26–34 to int and compares them with Serial,
            // so leading zeros drop out: '000001234' equals Serial 1234. A slice that is not
            // numeric makes Convert raise an error rather than return a row. The second query
            // instead pads Serial to nine characters, and pads the key to 44 characters with '0',
            // before cutting characters 26–34. The two are then compared as text. Both variants
            // apply only to SeqCode -1/-2 and ModeloFiscal '55', '57' or '67'.
            AddValidation(@" Não é permitido inserir documento de marketing com o serial do documento diferente da chave de acesso.",
                @" Select t1.DocEntry From [{companyDb}]..[O{tableSuffix}] t1
                    Inner Join ModeloFiscalReferencia t2 On t2.Referencia = T1.Model
                   Where Convert(int, IsNull(Substring(t1.U_ChaveAcesso, 26, 9), 0)) <> t1.serial 
                   And t2.ModeloFiscal in ('55','57','67')
				   And t1.DocEntry = {objectEntry} and t1.SeqCode in (-1,-2)",
                  @" Não é permitido inserir documento de marketing com o serial do documento diferente da chave de acesso.", @" Select t1.""DocEntry"" From {companyDb}.O{tableSuffix} t1
                    INNER JOIN ""ModeloFiscalReferencia"" t2 On t2.""Referencia"" = t1.""Model""
                   Where 

                   (LPAD(CAST(T1.""Serial"" AS nvarchar(20)),9,'0')) != (substring(LPAD(IFNULL(""U_ChaveAcesso"",''),44,'0'),26,9))
                   And t2.""ModeloFiscal"" in ('55','57','67')
				   And t1.""DocEntry"" = {objectEntry} and t1.""SeqCode"" in (-1,-2)");

            // SUBSTRING(CSTCode,3,2) reads the third and fourth characters of the ICMS CST, so
            // only those two characters decide the match with '40' or '41'. An ICMS tax row with
            // TaxSum above 0 on such a line fails unless ModeloFiscal is '99' or '03'. Top 1 stops
            // at the first match, so at most one row is returned. The first query reads with
            // NOLOCK hints, so it can see rows that are not yet committed. The second has no
            // hints. RelateType 11 rows are excluded.
            AddValidation(@"Não é permitido inserir documento de marketing com CST de ICMS 40, 41 com o campo imposto maior que 0%  [{companyDb}]..[{tableSuffix}].[CSTCode]",
                @"Select Top 1 T1.DocEntry 
                    From [{companyDb}]..[{tableSuffix}4] T4 
                        Inner Join [{companyDb}]..[{tableSuffix}1] T1 With (NOLOCK) On T4.DocEntry = T1.DocEntry and T4.LineNum = T1.LineNum
                        Inner Join [{companyDb}]..[OSTT] T2 With (NOLOCK) On T4.staType  = T2.AbsId 
                        Inner Join [{companyDb}]..[ONFT] T3 With (NOLOCK) On T2.NfTaxId  = T3.AbsId 
                        Inner Join [{companyDb}]..[O{tableSuffix}] T0 With (NOLOCK) On T0.DocEntry = T4.DocEntry 
                        Inner Join ModeloFiscalReferencia MR With (NOLOCK) On MR.Referencia = T0.Model
                        Inner Join Entidade E With (NOLOCK) On E.ID = {entidadeId}
                    Where T0.DocEntry = T1.DocEntry 
                        And SUBSTRING(IsNull(T1.CSTCode,''),3,2) in ('40', '41')
                        And T4.TaxSum > 0
                        And MR.ModeloFiscal not in ( '99','03')
                        And T1.DocEntry = {objectEntry}
                        And T4.RelateType <> 11 
                        AND NfTaxId IN (SELECT CategoriaImpostoId FROM EntidadeCategoriaImposto where TipoImpostoId = " + (int)GaldeZa.Dominio.Enumeracao.Imposto.ICMS + @" and EntidadeId = {entidadeId})", 
                @"Não é permitido inserir documento de marketing com CST de ICMS 40, 41 com o campo imposto maior que 0%  {companyDb}.{tableSuffix}.CSTCode", @"Select Top 1 T1.""DocEntry"" 
                    From {companyDb}.{tableSuffix}4 T4 
                        Inner Join {companyDb}.{tableSuffix}1 T1 On T4.""DocEntry"" = T1.""DocEntry"" and T4.""LineNum"" = T1.""LineNum""
                        Inner Join {companyDb}.OSTT T2 On T4.""staType""  = T2.""AbsId"" 
                        Inner Join {companyDb}.ONFT T3 On T2.""NfTaxId"" = T3.""AbsId""
                        Inner Join {companyDb}.O{tableSuffix} T0 On T0.""DocEntry"" = T4.""DocEntry"" 
                        Inner Join ""ModeloFiscalReferencia"" MR On MR.""Referencia"" = T0.""Model""
                        Inner Join ""Entidade"" E On E.""ID"" = {entidadeId}
                    Where T0.""DocEntry"" = T1.""DocEntry"" 
                        And SUBSTRING(IFNULL(T1.""CSTCode"",''),3,2) in ('40', '41')
                        And T4.""TaxSum"" > 0
                        And MR.""ModeloFiscal"" not in ( '99','03')
                        And T1.""DocEntry"" = {objectEntry}
                        And T4.""RelateType"" <> 11 
                        AND ""NfTaxId"" IN(SELECT ""CategoriaImpostoId"" FROM ""EntidadeCategoriaImposto"" where ""TipoImpostoId"" =" + (int)GaldeZa.Dominio.Enumeracao.Imposto.ICMS + @" and ""EntidadeId"" = {entidadeId})");

            // Flags ICMS rows with TaxSum = 0 when the CST characters 3–4 are '00'. It checks only
            // tax rows with RelateType exactly 1 and lines with LineTotal > 0, so a zero-value
            // line passes. The model filter reads the header Model column directly, not
            // ModeloFiscal. The join to EntidadeCategoriaImposto with the literal TipoImpostoId =
            // 1 further requires that row to exist, on top of the IN subquery built from
            // (int)Imposto.ICMS. Example: CST '0000', LineTotal 50, TaxSum 0 returns one row, and
            // Top 1 caps the result.
            AddValidation(@"Não é permitido inserir documentos de marketing com o campo imposto igual a 0% quando CST de ICMS for 0.00 [{companyDb}]..[{tableSuffix}1].[CSTCode]",
                @"Select Top 1 T1.DocEntry 
                    From [{companyDb}]..[{tableSuffix}4] T0 
                            Inner Join [{companyDb}]..[{tableSuffix}1] T1 On T0.DocEntry = T1.DocEntry and T0.LineNum = T1.LineNum 
                            Inner Join [{companyDb}]..[O{tableSuffix}] T4 On T0.DocEntry = T4.DocEntry 
                            Inner Join [{companyDb}]..[OSTT] T2 On T0.staType  = T2.AbsId 
                            Inner Join [{companyDb}]..[ONFT] T3 On T2.NfTaxId  = T3.AbsId 
                            Inner Join [ModeloFiscalReferencia] T6 On T6.Referencia = T4.Model 
                            Inner Join [EntidadeCategoriaImposto] t7 on t7.CategoriaImpostoId = t2.NfTaxId and T7.TipoImpostoId = 1 
                            Inner Join Entidade E With (NOLOCK) On E.ID = {entidadeId} 
                    Where SUBSTRING(IsNull(T1.CSTCode,''),3,2) in ('00') 
                        And T4.Model not in ('99','03','3A','3B') 
                        And (T0.TaxSum=0) 
                        And T1.DocEntry = {objectEntry}
                        And T0.RelateType = 1 
                        And T1.LineTotal > 0
                        AND NfTaxId IN (SELECT CategoriaImpostoId FROM EntidadeCategoriaImposto where TipoImpostoId = " + (int)GaldeZa.Dominio.Enumeracao.Imposto.ICMS + @" and EntidadeId = {entidadeId})",
                @"Não é permitido inserir documentos de marketing com o campo imposto igual a 0% quando CST de ICMS for 0.00 {companyDb}.{tableSuffix}1.CSTCode", @"Select Top 1 T1.""DocEntry"" 
                    From {companyDb}.{tableSuffix}4 T0 
                            Inner Join {companyDb}.{tableSuffix}1 T1 On T0.""DocEntry"" = T1.""DocEntry"" and T0.""LineNum"" = T1.""LineNum"" 
                            Inner Join {companyDb}.O{tableSuffix} T4 On T0.""DocEntry"" = T4.""DocEntry"" 
                            Inner Join {companyDb}.OSTT T2 On T0.""staType""  = T2.""AbsId"" 
                            Inner Join {companyDb}.ONFT T3 On T2.""NfTaxId""  = T3.""AbsId"" 
                            Inner Join ""ModeloFiscalReferencia"" T6 On T6.""Referencia"" = T4.""Model"" 
                            Inner Join ""EntidadeCategoriaImposto"" t7 on t7.""CategoriaImpostoId"" = t2.""NfTaxId"" and T7.""TipoImpostoId"" = 1 
                            Inner Join ""Entidade"" E On E.""ID"" = {entidadeId} 
                    Where SUBSTRING(IFNULL(T1.""CSTCode"",''),3,2) in ('00') 
                        And T4.""Model"" not in ('99','03','3A','3B') 
                        And (T0.""TaxSum""=0) 
                        And T1.""DocEntry"" = {objectEntry}
                        And T0.""RelateType"" = 1 
                        And T1.""LineTotal"" > 0
                        AND ""NfTaxId"" IN(SELECT ""CategoriaImpostoId"" FROM ""EntidadeCategoriaImposto"" where ""TipoImpostoId"" =" + (int)GaldeZa.Dominio.Enumeracao.Imposto.ICMS + @" and ""EntidadeId"" = {entidadeId})");

            // For ICMS rows whose CST characters 3–4 are '20' or '70', U_Base must lie strictly
            // between 0 and 100. Example: 100 fails, 0 fails, and 58.82 passes. A NULL U_Base
            // makes both comparisons unknown, so it is not flagged. Tax rows with RelateType 11
            // are skipped, and the header Model must not be one of the four listed values. The
            // Entidade join with NOLOCK only requires the entity to exist. Top 1 returns at most
            // one row.
            AddValidation(@"Não é permitido inserir documentos de marketing com a Base do Imposto igual a 0% ou 100%, quando o CST de ICMS for 20 ou 70 [{companyDb}]..[{tableSuffix}1].[CSTCode]",
                @"Select Top 1 T1.DocEntry
                    From [{companyDb}]..[{tableSuffix}4] T0 
                            Inner Join [{companyDb}]..[{tableSuffix}1] T1 On T0.DocEntry = T1.DocEntry and T0.LineNum = T1.LineNum 
                            Inner Join [{companyDb}]..[O{tableSuffix}] T4 On T0.DocEntry = T4.DocEntry
                            Inner Join [{companyDb}]..[OSTT] T2 On T0.staType  = T2.AbsId 
                            Inner Join [{companyDb}]..[ONFT] T3 On T2.NfTaxId  = T3.AbsId
                            Inner Join [ModeloFiscalReferencia] T6 On T6.Referencia = T4.Model
                            Inner Join [EntidadeCategoriaImposto] t7 on t7.CategoriaImpostoId = t2.NfTaxId and T7.TipoImpostoId = 1 
                            Inner Join Entidade E With (NOLOCK) On E.ID = {entidadeId}
                    Where SUBSTRING(IsNull(T1.CSTCode,''),3,2) in ('20','70')
                        And T4.Model not in ('99','03','3A','3B')
                        And (T0.U_Base<=0 or t0.U_Base>=100)
                        And T1.DocEntry = {objectEntry}
                        And T0.RelateType <> 11 
                        AND NfTaxId IN (SELECT CategoriaImpostoId FROM EntidadeCategoriaImposto where TipoImpostoId = " + (int)GaldeZa.Dominio.Enumeracao.Imposto.ICMS + @" and EntidadeId = {entidadeId})",
                 @"Não é permitido inserir documentos de marketing com a Base do Imposto igual a 0% ou 100%, quando o CST de ICMS for 20 ou 70 {companyDb}.{tableSuffix}1.CSTCode", @"Select Top 1 T1.""DocEntry""
                    From {companyDb}.{tableSuffix}4 T0 
                            Inner Join {companyDb}.{tableSuffix}1 T1 On T0.""DocEntry"" = T1.""DocEntry"" and T0.""LineNum"" = T1.""LineNum"" 
                            Inner Join {companyDb}.O{tableSuffix} T4 On T0.""DocEntry"" = T4.""DocEntry""
                            Inner Join {companyDb}.OSTT T2 On T0.""staType"" = T2.""AbsId"" 
                            Inner Join {companyDb}.ONFT T3 On T2.""NfTaxId"" = T3.""AbsId""
                            Inner Join ""ModeloFiscalReferencia"" T6 On T6.""Referencia"" = T4.""Model""
                            Inner Join ""EntidadeCategoriaImposto"" t7 on t7.""CategoriaImpostoId"" = t2.""NfTaxId"" and T7.""TipoImpostoId"" = 1 
                            Inner Join ""Entidade"" E On E.""ID"" = {entidadeId}
                    Where SUBSTRING(IFNULL(T1.""CSTCode"",''),3,2) in ('20','70')
                        And T4.""Model"" not in ('99','03','3A','3B')
                        And (T0.""U_Base"" <=0 or t0.""U_Base"">=100)
                        And T1.""DocEntry"" = {objectEntry}
                        And T0.""RelateType"" <> 11 
                        AND ""NfTaxId"" IN(SELECT ""CategoriaImpostoId"" FROM ""EntidadeCategoriaImposto"" where ""TipoImpostoId"" =" + (int)GaldeZa.Dominio.Enumeracao.Imposto.ICMS + @" and ""EntidadeId"" = {entidadeId})");

            // For ICMS rows whose CST characters 3–4 are '40' or '41', U_Isento must be exactly
            // 100. Example: 100 passes, 80 fails, and NULL is not flagged because <> is unknown.
            // This rule excludes only header Model '99', while the related rules above exclude
            // four values. Together with the TaxSum > 0 rule, it lets a CST 40/41 line pass only
            // with zero tax and full exemption.
            AddValidation(@"Não é permitido inserir documentos de marketing com o campo a base isenta diferente de 100%, quando de CST de ICMS for 40 ou 41 [{companyDb}]..[{tableSuffix}1].[CSTCode]",
                @"Select Top 1 T1.DocEntry
                    From [{companyDb}]..[{tableSuffix}4] T0 
                        Inner Join [{companyDb}]..[{tableSuffix}1] T1 On T0.DocEntry = T1.DocEntry and T0.LineNum = T1.LineNum
                        Inner Join [{companyDb}]..[OSTT] T2 On T0.staType  = T2.AbsId 
                        Inner Join [{companyDb}]..[ONFT] T3 On T2.NfTaxId  = T3.AbsId 
                        Inner Join [{companyDb}]..[O{tableSuffix}] T4 On T0.DocEntry = T4.DocEntry 
                        Inner Join [ModeloFiscalReferencia] T6 On T6.Referencia = T4.Model
                        Inner Join [EntidadeCategoriaImposto] t7 on t7.CategoriaImpostoId = t2.NfTaxId and T7.TipoImpostoId = 1 
                        Inner Join Entidade E With (NOLOCK) On E.ID = {entidadeId}
                 Where T0.DocEntry = T1.DocEntry 
                    And SUBSTRING(IsNull(T1.CSTCode,''),3,2) in ('40','41')
	                And T0.U_Isento <> 100
	                And T4.Model <> '99'
                    And T0.RelateType <> 11
                    And T1.DocEntry = {objectEntry}
                    AND NfTaxId IN (SELECT CategoriaImpostoId FROM EntidadeCategoriaImposto where TipoImpostoId = " + (int)GaldeZa.Dominio.Enumeracao.Imposto.ICMS + @" and EntidadeId = {entidadeId})",
                @"Não é permitido inserir documentos de marketing com o campo a base isenta diferente de 100%, quando de CST de ICMS for 40 ou 41 {companyDb}.{tableSuffix}1.CSTCode", @"Select Top 1 T1.""DocEntry""
                    From {companyDb}.{tableSuffix}4 T0 
                        Inner Join {companyDb}.{tableSuffix}1 T1 On T0.""DocEntry"" = T1.""DocEntry"" and T0.""LineNum"" = T1.""LineNum""
                        Inner Join {companyDb}.OSTT T2 On T0.""staType""  = T2.""AbsId"" 
                        Inner Join {companyDb}.ONFT T3 On T2.""NfTaxId""  = T3.""AbsId"" 
                        Inner Join {companyDb}.O{tableSuffix} T4 On T0.""DocEntry"" = T4.""DocEntry"" 
                        Inner Join ""ModeloFiscalReferencia"" T6 On T6.""Referencia"" = T4.""Model""
                        Inner Join ""EntidadeCategoriaImposto"" t7 on t7.""CategoriaImpostoId"" = t2.""NfTaxId"" and T7.""TipoImpostoId"" = 1 
                        Inner Join ""Entidade"" E On E.""ID"" = {entidadeId}
                 Where T0.""DocEntry"" = T1.""DocEntry"" 
                    And SUBSTRING(IFNULL(T1.""CSTCode"",''),3,2) in ('40','41')
	                And T0.""U_Isento"" <> 100
	                And T4.""Model"" <> '99'
                    And T0.""RelateType"" <> 11
                    And T1.""DocEntry"" = {objectEntry}
                    AND ""NfTaxId"" IN(SELECT ""CategoriaImpostoId"" FROM ""EntidadeCategoriaImposto"" where ""TipoImpostoId"" =" + (int)GaldeZa.Dominio.Enumeracao.Imposto.ICMS + @" and ""EntidadeId"" = {entidadeId})");

            // The derived table adds the ship-to zip (ZipCodeS with StateS) and the bill-to zip
            // (ZipCodeB with StateB), each after removing '/', '.' and '-'. The first query does
            // this through dbo.ReplaceCaracter and the second through nested Replace calls. Empty
            // zips are skipped, and CRD1 is joined on CardCode only, so each Brazilian address of
            // the partner adds a copy of the rows. The CASE returns 1 when uf matches a listed
            // state and the zip falls in one of its numeric ranges, and rows not getting 1 are
            // returned. Example: uf 'XX' reaches else 0 and is returned.
            AddValidation(@"Não é permitido inserir documentos de marketing com CEP inválido {companyDb}.{tableSuffix}12.ZipCodeS, {companyDb}.{tableSuffix}12.ZipCodeB",
                @"Select * From (
                    Select dbo.ReplaceCaracter(Isnull(T1.ZipCodeS,''),'/.-','') as zipcode, Isnull(T1.StateS,'') as uf
                        From [{companyDb}]..[{tableSuffix}12] T1 
						Inner Join [{companyDb}]..[O{tableSuffix}] T2 on T1.DocEntry = T2.DocEntry 
						Inner Join [{companyDb}]..CRD1 T3 on T2.CardCode = T3.CardCode 
						Where Isnull(T1.ZipCodeS,'') != '' And IsNull(T3.Country,'') = 'BR' And T1.DocEntry = {objectEntry}
                        union all
                        Select dbo.ReplaceCaracter(Isnull(T1.ZipCodeB,''),'/.-','') as zipcode, Isnull(T1.StateB,'') as uf 
						From [{companyDb}]..[{tableSuffix}12] T1
						Inner Join [{companyDb}]..[O{tableSuffix}] T2 on T2.DocEntry = T1.DocEntry 
						Inner Join [{companyDb}]..CRD1 T3 on T2.CardCode = T3.CardCode 
						Where Isnull(T1.ZipCodeB,'') != '' And IsNull(T3.Country,'') = 'BR' And T1.DocEntry = {objectEntry}
                    ) a
                    where 1 != (case  
	                		when uf = 'AC' And zipcode between 69900000  And 69999999 then 1 
	                		when uf = 'AL' And zipcode Between 57000000  And 57999999 then 1
	                		when uf = 'AM' And zipcode Between 69000000  And 69299999 then 1
	                		when uf = 'AM' And zipcode Between 69400000  And 69899999 then 1
                            when uf = 'AP' And zipcode Between 68900000  And 68999999 then 1
 	                		when uf = 'BA' And zipcode Between 40000000  And 48999999 then 1
	                		when uf = 'CE' And zipcode Between 60000000  And 63999999 then 1
	                		when uf = 'DF' And zipcode Between 70000000  And 72799999 then 1
	                		when uf = 'DF' And zipcode Between 73000000  And 73699999 then 1
	                		when uf = 'ES' And zipcode Between 29000000  And 29999999 then 1
	                		when uf = 'GO' And zipcode Between 72800000  And 72999999 then 1
	                		when uf = 'GO' And zipcode Between 73700000  And 76799999 then 1
	                		when uf = 'MA' And zipcode Between 65000000  And 65999999 then 1
	                		when uf = 'MG' And zipcode Between 30000000  And 39999999 then 1
	                		when uf = 'MS' And zipcode Between 79000000  And 79999999 then 1
	                		when uf = 'MT' And zipcode Between 78000000  And 78899999 then 1
	                		when uf = 'PA' And zipcode Between 66000000  And 68899999 then 1
	                		when uf = 'PB' And zipcode Between 58000000  And 58999999 then 1
	                		when uf = 'PE' And zipcode Between 50000000  And 56999999 then 1
	                		when uf = 'PI' And zipcode Between 64000000  And 64999999 then 1
	                		when uf = 'PR' And zipcode Between 80000000  And 87999999 then 1
	                		when uf = 'RJ' And zipcode Between 20000000  And 28999999 then 1
	                		when uf = 'RN' And zipcode Between 59000000  And 59999999 then 1
	                		when uf = 'RO' And zipcode Between 76800000  And 76999999 then 1
	                		when uf = 'RR' And zipcode Between 69300000  And 69399999 then 1
	                		when uf = 'RS' And zipcode Between 90000000  And 99999999 then 1
	                		when uf = 'SC' And zipcode Between 88000000  And 89999999 then 1
	                		when uf = 'SE' And zipcode Between 49000000  And 49999999 then 1
	                		when uf = 'SP' And zipcode Between 01000000  And 19999999 then 1
	                		when uf = 'TO' And zipcode Between 77000000  And 77999999 then 1
                            when uf = 'EX' And zipcode = 99999999 then 1 
                            else 0 
	                		end)",
                @"Não é permitido inserir documentos de marketing com CEP inválido {companyDb}.{tableSuffix}12.ZipCodeS, {companyDb}.{tableSuffix}12.ZipCodeB", @"Select * From (
                    Select Replace(Replace(Replace(IFNULL(T1.""ZipCodeS"",''), '/', ''), '.', ''),'-','') as ""zipcode"", IFNULL(T1.""StateS"",'') as ""uf""
                        From {companyDb}.{tableSuffix}12 T1 
						Inner Join {companyDb}.O{tableSuffix} T2 on T1.""DocEntry""= T2.""DocEntry"" 
						Inner Join {companyDb}.CRD1 T3 on T2.""CardCode"" = T3.""CardCode"" 
						Where IFNULL(T1.""ZipCodeS"",'') != '' And IFNULL(T3.""Country"",'') = 'BR' And T1.""DocEntry"" = {objectEntry}
                        union all
                        Select Replace(Replace(Replace(IFNULL(T1.""ZipCodeB"",''), '/', ''), '.', ''),'-','') as ""zipcode"", IFNULL(T1.""StateB"",'') as ""uf"" 
						From {companyDb}.{tableSuffix}12 T1
						Inner Join {companyDb}.O{tableSuffix} T2 on T2.""DocEntry"" = T1.""DocEntry"" 
						Inner Join {companyDb}.CRD1 T3 on T2.""CardCode"" = T3.""CardCode"" 
						Where IFNULL(T1.""ZipCodeB"",'') != '' And IFNULL(T3.""Country"",'') = 'BR' And T1.""DocEntry"" = {objectEntry}
                    ) a
                    where 1 != (case  
	                		when ""uf"" = 'AC' And ""zipcode"" between 69900000 And 69999999 then 1 
	                		when ""uf"" = 'AL' And ""zipcode"" Between 57000000 And 57999999 then 1
	                		when ""uf"" = 'AM' And ""zipcode"" Between 69000000 And 69299999 then 1
	                		when ""uf"" = 'AM' And ""zipcode"" Between 69400000 And 69899999 then 1
                            when ""uf"" = 'AP' And ""zipcode"" Between 68900000 And 68999999 then 1
 	                		when ""uf"" = 'BA' And ""zipcode"" Between 40000000 And 48999999 then 1
	                		when ""uf"" = 'CE' And ""zipcode"" Between 60000000 And 63999999 then 1
	                		when ""uf"" = 'DF' And ""zipcode"" Between 70000000 And 72799999 then 1
	                		when ""uf"" = 'DF' And ""zipcode"" Between 73000000 And 73699999 then 1
	                		when ""uf"" = 'ES' And ""zipcode"" Between 29000000 And 29999999 then 1
	                		when ""uf"" = 'GO' And ""zipcode"" Between 72800000 And 72999999 then 1
	                		when ""uf"" = 'GO' And ""zipcode"" Between 73700000 And 76799999 then 1
	                		when ""uf"" = 'MA' And ""zipcode"" Between 65000000 And 65999999 then 1
	                		when ""uf"" = 'MG' And ""zipcode"" Between 30000000 And 39999999 then 1
	                		when ""uf"" = 'MS' And ""zipcode"" Between 79000000 And 79999999 then 1
	                		when ""uf"" = 'MT' And ""zipcode"" Between 78000000 And 78899999 then 1
	                		when ""uf"" = 'PA' And ""zipcode"" Between 66000000 And 68899999 then 1
	                		when ""uf"" = 'PB' And ""zipcode"" Between 58000000 And 58999999 then 1
	                		when ""uf"" = 'PE' And ""zipcode"" Between 50000000 And 56999999 then 1
	                		when ""uf"" = 'PI' And ""zipcode"" Between 64000000 And 64999999 then 1
	                		when ""uf"" = 'PR' And ""zipcode"" Between 80000000 And 87999999 then 1
	                		when ""uf"" = 'RJ' And ""zipcode"" Between 20000000 And 28999999 then 1
	                		when ""uf"" = 'RN' And ""zipcode"" Between 59000000 And 59999999 then 1
	                		when ""uf"" = 'RO' And ""zipcode"" Between 76800000 And 76999999 then 1
	                		when ""uf"" = 'RR' And ""zipcode"" Between 69300000 And 69399999 then 1
	                		when ""uf"" = 'RS' And ""zipcode"" Between 90000000 And 99999999 then 1
	                		when ""uf"" = 'SC' And ""zipcode"" Between 88000000 And 89999999 then 1
	                		when ""uf"" = 'SE' And ""zipcode"" Between 49000000 And 49999999 then 1
	                		when ""uf"" = 'SP' And ""zipcode"" Between 01000000 And 19999999 then 1
	                		when ""uf"" = 'TO' And ""zipcode"" Between 77000000 And 77999999 then 1
                            when ""uf"" = 'EX' And ""zipcode"" = 99999999 then 1 
                            else 0 
	                		end)");

            // Strips '/', '.' and '-' from the trimmed TaxId1. The row is skipped if nothing is
            // left, and kept when dbo.ValidateIENumber(State, stripped value) returns 0. The joins
            // require the partner to have a CRD7 row whose Address matches one of its CRD1
            // addresses. Several matching pairs return the same DocEntry several times. Partners
            // with CardType 'L' are skipped, and the entity's OrigemParticipante must be 0 or 1.
            // Example: TaxId1 '///' strips to '' and passes without validation.
            AddValidation(@"A inscrição estadual do documento é inválida [{companyDb}]..[{tableSuffix}12].[TaxId1] ",
                          @"Select 
						P.DocEntry
				    	From [{companyDb}]..[O{tableSuffix}] P
                        Inner Join [{companyDb}]..[{tableSuffix}12] P12 on P12.DocEntry = P.DocEntry
						Inner Join [{companyDb}]..OCRD BP On BP.CardCode = P.CardCode 
						Inner Join [{companyDb}]..CRD7 BP7 On BP7.CardCode = BP.CardCode
                        Inner Join [{companyDb}]..CRD1 BP1 On BP1.CardCode = P.CardCode and BP1.Address = BP7.Address
				    	Inner Join Entidade T2 On T2.ID = {entidadeId} 
						Where P.DocEntry =  {objectEntry} 
				    	and dbo.ReplaceCaracter(RTRIM(LTRIM(ISNULL(P12.TaxId1,''))),'/.-','') != ''
				    	And dbo.ValidateIENumber(P12.State,(dbo.ReplaceCaracter(RTRIM(LTRIM(ISNULL(P12.TaxId1,''))),'/.-',''))) = 0
				    	And (T2.OrigemParticipante = 0 Or T2.OrigemParticipante = 1) 
				    	And  BP.CardType<>'L' ",
                          @"A inscrição estadual do documento é inválida {companyDb}.{tableSuffix}12.TaxId1 ", @"Select 
						P.""DocEntry""
				    	From {companyDb}.O{tableSuffix} P
                        Inner Join {companyDb}.{tableSuffix}12 P12 ON P12.""DocEntry"" = P.""DocEntry"" 
						Inner Join {companyDb}.OCRD BP On BP.""CardCode"" = P.""CardCode"" 
						Inner Join {companyDb}.CRD7 BP7 On BP7.""CardCode"" = BP.""CardCode""
                        Inner Join {companyDb}.CRD1 BP1 On BP1.""CardCode"" = P.""CardCode"" and BP1.""Address"" = BP7.""Address""
				    	Inner Join ""Entidade"" T2 On T2.""ID"" = {entidadeId} 
						Where P.""DocEntry"" = {objectEntry} 
				    	And Replace(Replace(Replace(RTRIM(LTRIM(IFNULL(P12.""TaxId1"",''))), '/', ''), '.', ''), '-', '') != ''
                    	And ""ValidateIENumber""(P12.""State"", Replace(Replace(Replace(RTRIM(LTRIM(IFNULL(P12.""TaxId1"", ''))), '/', ''), '.', ''), '-', '')) = 0
				    	And (T2.""OrigemParticipante"" = 0 Or T2.""OrigemParticipante"" = 1) 
				    	And BP.""CardType""<>'L' ");

            // For ICMS rows whose CST characters 3–4 are '00', U_Base must be exactly 100.
            // Example: 100 passes, 90 fails, and NULL is not flagged. Another rule above flags CST
            // '00' with TaxSum 0, so these two rules require both full base and nonzero tax for
            // CST '00'. That earlier rule checks only RelateType = 1 and LineTotal > 0 rows, while
            // this one checks every row except RelateType 11. Header Model values in the listed
            // four are exempt, and Top 1 limits the result to one row.
            AddValidation(@"Não é permitido inserir documentos com o campo U_Base diferente de 100% quando o CST de ICMS for 00 [{companyDb}]..[{tableSuffix}1].[CSTCode] ",
                @"Select Top 1 T1.DocEntry 
                    From [{companyDb}]..[{tableSuffix}4] T0 
                            Inner Join [{companyDb}]..[{tableSuffix}1] T1 On T0.DocEntry = T1.DocEntry and T0.LineNum = T1.LineNum 
                            Inner Join [{companyDb}]..[O{tableSuffix}] T4 On T0.DocEntry = T4.DocEntry 
                            Inner Join [{companyDb}]..[OSTT] T2 On T0.staType  = T2.AbsId 
                            Inner Join [{companyDb}]..[ONFT] T3 On T2.NfTaxId  = T3.AbsId 
                            Inner Join [ModeloFiscalReferencia] T6 On T6.Referencia = T4.Model 
                            Inner Join [EntidadeCategoriaImposto] t7 on t7.CategoriaImpostoId = t2.NfTaxId and T7.TipoImpostoId = 1 
                            Inner Join Entidade E With (NOLOCK) On E.ID = {entidadeId} 
                    Where SUBSTRING(IsNull(T1.CSTCode,''),3,2) in ('00') 
                        And T4.Model not in ('99','03','3A','3B') 
                        And (T0.U_Base <> 100)
                        And T1.DocEntry = {objectEntry}
                        And T0.RelateType <> 11 
                        AND NfTaxId IN (SELECT CategoriaImpostoId FROM EntidadeCategoriaImposto where TipoImpostoId = " + (int)GaldeZa.Dominio.Enumeracao.Imposto.ICMS + @" and EntidadeId = {entidadeId})",
                @"Não é permitido inserir documentos com o campo U_Base diferente de 100% quando o CST de ICMS for 00 {companyDb}.{tableSuffix}1.CSTCode ", @"Select Top 1 T1.""DocEntry"" 
                    From {companyDb}.{tableSuffix}4 T0 
                            Inner Join {companyDb}.{tableSuffix}1 T1 On T0.""DocEntry"" = T1.""DocEntry"" and T0.""LineNum"" = T1.""LineNum""
                            Inner Join {companyDb}.O{tableSuffix} T4 On T0.""DocEntry"" = T4.""DocEntry"" 
                            Inner Join {companyDb}.""OSTT"" T2 On T0.""staType""  = T2.""AbsId"" 
                            Inner Join {companyDb}.""ONFT"" T3 On T2.""NfTaxId""  = T3.""AbsId"" 
                            Inner Join ""ModeloFiscalReferencia"" T6 On T6.""Referencia"" = T4.""Model"" 
                            Inner Join ""EntidadeCategoriaImposto"" t7 on t7.""CategoriaImpostoId"" = t2.""NfTaxId"" and T7.""TipoImpostoId"" = 1 
                            Inner Join ""Entidade"" E On E.""ID"" = {entidadeId} 
                    Where SUBSTRING(IFNULL(T1.""CSTCode"",''),3,2) in ('00') 
                        And T4.""Model"" not in ('99','03','3A','3B') 
                        And (T0.""U_Base"" <> 100)
                        And T1.""DocEntry"" = {objectEntry}
                        And T0.""RelateType"" <> 11 
                        AND ""NfTaxId"" IN(SELECT ""CategoriaImpostoId"" FROM ""EntidadeCategoriaImposto"" where ""TipoImpostoId"" =" + (int)GaldeZa.Dominio.Enumeracao.Imposto.ICMS + @" and ""EntidadeId"" = {entidadeId})");


            // Tests the header discount (O{tableSuffix}.DiscPrcnt). The lines are joined only to
            // drive the result, so a negative header discount returns one DocEntry per line. NULL
            // is treated as 0 and passes. Example: DiscPrcnt -2 on a three-line document gives
            // three rows. Documents whose ModeloFiscal is '2D' are exempt, and so are documents
            // whose Model has no ModeloFiscalReferencia row, because the inner join removes them.
            // A document with no lines returns nothing even with a negative header discount.
            AddValidation(@"Não é permitido inserir documento com desconto negativo, ou seja, um acréscimo, exceto para o Modelo Fiscal 2D. [{companyDb}].[O{tableSuffix}].[DiscPrcnt]",
                @"Select T1.DocEntry From [{companyDb}]..[{tableSuffix}1] T1
                  Inner Join [{companyDb}]..[O{tableSuffix}] T2 On T2.DocEntry = T1.DocEntry
                  Inner Join ModeloFiscalReferencia T3 On T3.Referencia = T2.Model
                  Where IsNull(T2.DiscPrcnt,0) < 0 And T3.ModeloFiscal <> '2D' And T1.DocEntry = {objectEntry}", 
                  @"Não é permitido inserir documento com desconto negativo, ou seja, um acréscimo, exceto para o Modelo Fiscal 2D. {companyDb}.O{tableSuffix}.DiscPrcnt", @"Select T1.""DocEntry"" From {companyDb}.{tableSuffix}1 T1
                  Inner Join {companyDb}.O{tableSuffix} T2 On T2.""DocEntry"" = T1.""DocEntry""
                  Inner Join ""ModeloFiscalReferencia"" T3 On T3.""Referencia"" = T2.""Model""
                  Where IFNULL(T2.""DiscPrcnt"",0) < 0 And T3.""ModeloFiscal"" <> '2D' And T1.""DocEntry"" = {objectEntry}");

            // Same exemptions as the rule above, but it tests each line's DiscPrcnt, reaching
            // ModeloFiscal through the header Model. One DocEntry row is returned per line with a
            // negative discount. Example: lines with -5, 0 and 3 give one row. NULL counts as 0.
            // The two rules share the same message wording apart from the column named at the end,
            // so the header rule and the line rule can both report for one document.
            AddValidation(@"Não é permitido inserir documento com desconto negativo, ou seja, um acréscimo, exceto para o Modelo Fiscal 2D. [{companyDb}].[{tableSuffix}1].[DiscPrcnt]",
                @"Select T1.DocEntry From [{companyDb}]..[O{tableSuffix}] T1
                  Inner Join [{companyDb}]..[{tableSuffix}1] T2 On T2.DocEntry = T1.DocEntry
                  Inner Join ModeloFiscalReferencia T3 On T3.Referencia = T1.Model
                  Where IsNull(T2.DiscPrcnt,0) < 0 And T3.ModeloFiscal <> '2D' And T1.DocEntry = {objectEntry}",
                  @"Não é permitido inserir documento com desconto negativo, ou seja, um acréscimo, exceto para o Modelo Fiscal 2D. {companyDb}.{tableSuffix}1.DiscPrcnt", @"Select T1.""DocEntry"" From {companyDb}.O{tableSuffix} T1
                  Inner Join {companyDb}.{tableSuffix}1 T2 On T2.""DocEntry"" = T1.""DocEntry""
                  Inner Join ""ModeloFiscalReferencia"" T3 On T3.""Referencia"" = T1.""Model""
                  Where IFNULL(T2.""DiscPrcnt"",0) < 0 And T3.""ModeloFiscal"" <> '2D' And T1.""DocEntry"" = {objectEntry}");

            // The version used is the RelationCfopCst row whose DataVigencia is the latest on or
            // before DocDate. For each line whose CFOPCode has settings in that version, the rule
            // fails when no setting of that version and CFOP matches the line's CSTCode, CSTfPIS
            // and CSTfCOFINS. A NULL CstIPI in a setting matches any CSTfIPI. A CFOP with no
            // settings passes. Example: settings for CFOP '5102' allow ICMS '000' only, so a line
            // with '5102' and '020' fails. Top 1 returns one row.
            AddValidation(@"A Relação CFOP x CST definida na tela 'Relação CFOP X CST' não permite a inclusão deste documento.",
            @"Select
                       TOP 1 t1.DocEntry
                from [{companyDb}]..[O{tableSuffix}] T0
				     INNER JOIN
				     [{companyDb}]..[{tableSuffix}1] T1 ON T0.DocEntry=T1.DocEntry
					 INNER JOIN
					 [ModeloFiscalReferencia] T3 ON T3.Referencia =T0.Model
                Where T1.DocEntry={objectEntry}
                and exists
			   (Select 
                   1
                From RelationCfopCst T4,
				     RelationCfopCstSetting T2
                Where T2.RelationCfopCstId=T4.Id
				  and T4.DataVigencia=(Select
								   Max(T.DataVigencia)
								  from RelationCfopCst T
								  Where T.DataVigencia<=T0.DocDate)
				  and T2.CodigoCfop=t1.CFOPCode
                  and not exists
				  (Select 
				   1
				   from RelationCfopCstSetting T7
				   Where T7.RelationCfopCstId=T4.Id
				     and T7.CodigoCfop=T2.CodigoCfop
					 and T7.CstIcms=T1.CSTCode
                     and Isnull(T7.CstIPI,T1.CSTfIPI) =T1.CSTfIPI
					 and T7.CstPis =T1.CSTfPIS
					 and T7.CstCofins=T1.CSTfCOFINS
				    ))", @"A Relação CFOP x CST definida na tela 'Relação CFOP X CST' não permite a inclusão deste documento.",
                              @"Select TOP 1 t1.""DocEntry""
                from {companyDb}.O{tableSuffix} T0
				     INNER JOIN {companyDb}.{tableSuffix}1 T1 ON T0.""DocEntry"" = T1.""DocEntry""
					 INNER JOIN ""ModeloFiscalReferencia"" T3 ON T3.""Referencia"" = T0.""Model""
                Where T1.""DocEntry"" = {objectEntry}
                and exists
			   (Select 1 From ""RelationCfopCst"" T4, ""RelationCfopCstSetting"" T2
                Where T2.""RelationCfopCstId"" =T4.""Id""
				and T4.""DataVigencia""=(Select
								   Max(T.""DataVigencia"")
								   from ""RelationCfopCst"" T
								   Where T.""DataVigencia"" <= T0.""DocDate"")
				  and T2.""CodigoCfop""=t1.""CFOPCode""
                  and not exists
				  (Select 1 from ""RelationCfopCstSetting"" T7
				   Where T7.""RelationCfopCstId""=T4.""Id""
				     and T7.""CodigoCfop""=T2.""CodigoCfop""
					 and T7.""CstIcms""=T1.""CSTCode""
                     and IFNULL(T7.""CstIpi"",T1.""CSTfIPI"") =T1.""CSTfIPI""
					 and T7.""CstPis"" =T1.""CSTfPIS""
					 and T7.""CstCofins""=T1.""CSTfCOFINS""))");

            // Applies to documents with ObjType '18' or '20' and SeqCode -2, through lines with no
            // TrgetEntry (NULL treated as 0). It flags when another non-cancelled OPCH or OPDN has
            // a line without TrgetEntry and the same SeqCode, CardCode, Serial, SeriesStr and
            // Model. DocEntry != T0.DocEntry keeps the document from matching itself. Example: two
            // supplier documents with Serial 100 and SeriesStr '1' for one card collide. A NULL
            // SeriesStr makes = unknown, so no match is found. One row is returned per qualifying
            // line.
            AddValidation(@"Não é permitido inserir Nota Fiscal de Entrada (Externo) com Nº NF (Serial) e Série duplicados.",
                @"SELECT T0.DocEntry 
                FROM   [{companyDb}]..[O{tableSuffix}] T0 WITH (NOLOCK), 
                       [{companyDb}]..[{tableSuffix}1] T1 WITH (NOLOCK) 
                WHERE  T0.DocEntry = T1.DocEntry 
                           AND isnull(T1.TrgetEntry,0)=0
                           AND SeqCode = -2 
                           And T0.DocEntry = {objectEntry}
                           And T0.ObjType in ('18','20')
                           AND EXISTS (SELECT 1 
                                       FROM   [{companyDb}]..[OPCH] T2 WITH (NOLOCK), 
                                              [{companyDb}]..[PCH1] T3 WITH (NOLOCK) 
                                       WHERE  T2.DocEntry = T3.DocEntry 
                                              AND isnull(T3.TrgetEntry,0)=0
                                              AND T2.CANCELED = 'N'  
                                              AND T2.SeqCode = T0.SeqCode  
                                              AND T2.CardCode = T0.CardCode 
                                              AND T2.Serial = T0.Serial
                                              AND T2.SeriesStr = T0.SeriesStr
                                              AND T2.DocEntry != T0.DocEntry 
                                              AND T2.Model = T0.Model
                                        UNION ALL
                                        SELECT 1 
                                        FROM   [{companyDb}]..[OPDN] T4 WITH (NOLOCK), 
                                               [{companyDb}]..[PDN1] T5 WITH (NOLOCK) 
                                        WHERE  T4.DocEntry = T5.DocEntry 
                                            AND isnull(T5.TrgetEntry,0)=0
                                            AND T4.CANCELED = 'N'
                                            AND T4.SeqCode = T0.SeqCode 
                                            AND T4.CardCode = T0.CardCode 
                                            AND T4.Serial = T0.Serial
                                            AND T4.SeriesStr = T0.SeriesStr
                                            AND T4.DocEntry != T0.DocEntry 
                                            AND T4.Model = T0.Model)",
            @"Não é permitido inserir Nota Fiscal de Entrada (Externo) com Nº NF (Serial) e Série duplicados.", @"SELECT T0.""DocEntry"" 
                FROM   {companyDb}.O{tableSuffix} T0,
                       {companyDb}.{tableSuffix}1 T1
                WHERE  T0.""DocEntry"" = T1.""DocEntry"" 
                           AND IFNULL(T1.""TrgetEntry"",0)=0
                           AND ""SeqCode"" = -2 
                           And T0.""DocEntry"" = {objectEntry}
                           And T0.""ObjType"" in ('18','20')
                           AND EXISTS (SELECT 1 
                                       FROM   {companyDb}.OPCH T2,
                                              {companyDb}.PCH1 T3
                                       WHERE  T2.""DocEntry"" = T3.""DocEntry"" 
                                              AND IFNULL(T3.""TrgetEntry"",0)=0
                                              AND T2.""CANCELED"" = 'N'  
                                              AND T2.""SeqCode"" = T0.""SeqCode""  
                                              AND T2.""CardCode"" = T0.""CardCode"" 
                                              AND T2.""Serial"" = T0.""Serial""
                                              AND T2.""SeriesStr"" = T0.""SeriesStr""
                                              AND T2.""DocEntry"" != T0.""DocEntry"" 
                                              AND T2.""Model"" = T0.""Model""
                                        UNION ALL
                                        SELECT 1 
                                        FROM   {companyDb}.OPDN T4,
                                               {companyDb}.PDN1 T5
                                        WHERE  T4.""DocEntry"" = T5.""DocEntry"" 
                                            AND IFNULL(T5.""TrgetEntry"",0)=0
                                            AND T4.""CANCELED"" = 'N'
                                            AND T4.""SeqCode"" = T0.""SeqCode""  
                                            AND T4.""CardCode"" = T0.""CardCode""
                                            AND T4.""Serial"" = T0.""Serial""
                                            AND T4.""SeriesStr"" = T0.""SeriesStr""
                                            AND T4.""DocEntry"" != T0.""DocEntry"" 
                                            AND T4.""Model"" = T0.""Model"")");

            // Return counterpart of the rule above. It applies to ObjType '14' or '16' with
            // SeqCode -2, and searches ORIN/RIN1 and ORDN/RDN1 for another non-cancelled document
            // with the same SeqCode, CardCode, Serial, SeriesStr and Model, excluding itself. Only
            // lines with no TrgetEntry are considered on both sides, so documents whose every line
            // has a target are not compared. UNION ALL inside Exists only needs one hit from
            // either table pair. The first query reads with NOLOCK, so it can see uncommitted
            // rows.
            AddValidation(@"Não é permitido inserir Devolução de Nota Fiscal de Saída (Externo) com Nº NF (Serial) duplicado.",
                @"SELECT T0.DocEntry 
                FROM   [{companyDb}]..[O{tableSuffix}] T0 WITH (NOLOCK), 
                       [{companyDb}]..[{tableSuffix}1] T1 WITH (NOLOCK) 
                WHERE  T0.DocEntry = T1.DocEntry 
                           AND isnull(T1.TrgetEntry,0)=0 
                           AND SeqCode = -2 
                           And T0.DocEntry = {objectEntry}
                           And T0.ObjType in ('14','16')
                           AND EXISTS (SELECT 1 
                                       FROM   [{companyDb}]..[ORIN] T2 WITH (NOLOCK), 
                                              [{companyDb}]..[RIN1] T3 WITH (NOLOCK) 
                                       WHERE  T2.DocEntry = T3.DocEntry 
                                              AND isnull(T3.TrgetEntry,0)=0
                                              AND T2.CANCELED = 'N'  
                                              AND T2.SeqCode = T0.SeqCode 
                                              AND T2.CardCode = T0.CardCode 
                                              AND T2.Serial = T0.Serial 
                                              AND T2.SeriesStr = T0.SeriesStr
                                              AND T2.DocEntry != T0.DocEntry 
                                              AND T2.Model = T0.Model
                                        UNION ALL
                                        SELECT 1 
                                        FROM   [{companyDb}]..[ORDN] T4 WITH (NOLOCK), 
                                               [{companyDb}]..[RDN1] T5 WITH (NOLOCK) 
                                        WHERE  T4.DocEntry = T5.DocEntry 
                                            AND isnull(T5.TrgetEntry,0)=0
                                            AND T4.CANCELED = 'N'
                                            AND T4.SeqCode = T0.SeqCode 
                                            AND T4.CardCode = T0.CardCode 
                                            AND T4.Serial = T0.Serial 
                                            AND T4.SeriesStr = T0.SeriesStr
                                            AND T4.DocEntry != T0.DocEntry 
                                            AND T4.Model = T0.Model)", 
                @"Não é permitido inserir Devolução de Nota Fiscal de Saída (Externo) com Nº NF (Serial) duplicado.", @"SELECT T0.""DocEntry"" 
                FROM   {companyDb}.O{tableSuffix} T0, 
                       {companyDb}.{tableSuffix}1 T1
                WHERE  T0.""DocEntry"" = T1.""DocEntry"" 
                           AND IFNULL(T1.""TrgetEntry"" ,0)=0
                           AND ""SeqCode"" = -2 
                           And T0.""DocEntry"" = {objectEntry}
                           And T0.""ObjType"" in ('14','16')
                           AND EXISTS (SELECT 1 
                                       FROM   {companyDb}.""ORIN"" T2, 
                                              {companyDb}.""RIN1"" T3 
                                       WHERE  T2.""DocEntry"" = T3.""DocEntry"" 
                                              AND IFNULL(T3.""TrgetEntry"",0)=0
                                              AND T2.""CANCELED"" = 'N'  
                                              AND T2.""SeqCode"" = T0.""SeqCode"" 
                                              AND T2.""CardCode"" = T0.""CardCode"" 
                                              AND T2.""Serial"" = T0.""Serial"" 
                                              AND T2.""SeriesStr"" = T0.""SeriesStr""
                                              AND T2.""DocEntry"" != T0.""DocEntry"" 
                                              AND T2.""Model"" = T0.""Model""
                                        UNION ALL
                                        SELECT 1 
                                        FROM   {companyDb}.""ORDN"" T4, 
                                               {companyDb}.""RDN1"" T5
                                        WHERE  T4.""DocEntry"" = T5.""DocEntry"" 
                                            AND IFNULL(T5.""TrgetEntry"",0)=0
                                            AND T4.""CANCELED"" = 'N'
                                            AND T4.""SeqCode"" = T0.""SeqCode""
                                            AND T4.""CardCode"" = T0.""CardCode"" 
                                            AND T4.""Serial"" = T0.""Serial"" 
                                            AND T4.""SeriesStr"" = T0.""SeriesStr""
                                            AND T4.""DocEntry"" != T0.""DocEntry"" 
                                            AND T4.""Model"" = T0.""Model"")");

            // Flags ISS tax rows on lines whose item has ItemClass 2, on documents whose
            // ModeloFiscal is '55'. The chain runs from the tax row to the line, through OSTT and
            // ONFT for the category, to the header for Model, and to OITM for ItemClass. A line
            // whose item is missing from OITM is dropped by the join and not checked. Example: two
            // material lines with an ISS category give two rows. Categories come from the subquery
            // built from (int)Imposto.ISS for this entity.
            AddValidation(@"Não é permitido tributação ISS para Item que tenha a classificação de Imposto do tipo Material [{companyDb}].[OITM].[ItemClass]",
                @"SELECT T0.DocEntry 
                FROM   [{companyDb}]..[{tableSuffix}4] T0 
                       INNER JOIN [{companyDb}]..[{tableSuffix}1] T1 
                               ON T0.LineNum = T1.LineNum 
                              AND T0.DocEntry = T1.DocEntry 
                       INNER JOIN [{companyDb}]..[OSTT] T2 
                               ON T0.staType = T2.AbsId 
                       INNER JOIN [{companyDb}]..[ONFT] T3 
                               ON T2.NfTaxId = T3.AbsId 
                       INNER JOIN [{companyDb}]..[O{tableSuffix}] T4 
                               ON T0.DocEntry = T4.DocEntry 
                       INNER JOIN ModeloFiscalReferencia T5 
                               ON T4.Model = T5.Referencia
                       INNER JOIN [{companyDb}]..[OITM] T6
                               ON T1.ItemCode = T6.ItemCode
                WHERE  T0.DocEntry = T1.DocEntry 
                       AND NfTaxId IN (SELECT CategoriaImpostoId FROM EntidadeCategoriaImposto where TipoImpostoId = " + (int)GaldeZa.Dominio.Enumeracao.Imposto.ISS + @" and EntidadeId = {entidadeId})
                       AND T5.ModeloFiscal = '55'
                       AND T6.ItemClass = 2
               AND T1.DocEntry = {objectEntry}", 
                @"Não é permitido tributação ISS para Item que tenha a classificação de Imposto do tipo Material {companyDb}.OITM.ItemClass", @"SELECT T0.""DocEntry"" 
                FROM   {companyDb}.{tableSuffix}4 T0 
                       INNER JOIN {companyDb}.{tableSuffix}1 T1 
                               ON T0.""LineNum"" = T1.""LineNum""
                              AND T0.""DocEntry"" = T1.""DocEntry"" 
                       INNER JOIN {companyDb}.""OSTT"" T2 
                               ON T0.""staType"" = T2.""AbsId""
                       INNER JOIN {companyDb}.""ONFT"" T3 
                               ON T2.""NfTaxId"" = T3.""AbsId"" 
                       INNER JOIN {companyDb}.O{tableSuffix} T4 
                               ON T0.""DocEntry"" = T4.""DocEntry""
                       INNER JOIN ""ModeloFiscalReferencia"" T5 
                               ON T4.""Model"" = T5.""Referencia""
                       INNER JOIN {companyDb}.""OITM"" T6
                               ON T1.""ItemCode"" = T6.""ItemCode""
                WHERE  T0.""DocEntry"" = T1.""DocEntry""
                       AND ""NfTaxId"" IN (SELECT ""CategoriaImpostoId"" FROM ""EntidadeCategoriaImposto"" where ""TipoImpostoId"" =" + (int)GaldeZa.Dominio.Enumeracao.Imposto.ISS + @" and ""EntidadeId"" = {entidadeId})
                       AND T5.""ModeloFiscal"" = '55'
                       AND T6.""ItemClass"" = 2
               AND T1.""DocEntry"" = {objectEntry}");

            // For header Model '39', not cancelled, each installment row in {tableSuffix}6 with
            // InsTotal 0 or NULL is flagged. This holds when some line's usage has TaxOnly 'N',
            // some line's usage has FreeChrgBP 'N', and no {tableSuffix}9 row points to a DocNum
            // in ODPI or ODPO with the same ObjType. The two usage tests may be met by different
            // lines. Inside those IN subqueries the alias T0 names ODPI/ODPO, not the header.
            // Example: one zero installment on a plain document gives one row.
            AddValidation(@"Para nota fiscal eletrônica o valor da parcela não pode ser zero.", 
                @"Select 
	                T0.DocEntry 
                From [{companyDb}]..[O{tableSuffix}] T0
	                INNER JOIN
	                [{companyDb}]..[{tableSuffix}6] T6 ON T0.DocEntry = T6.DocEntry 
                Where T0.Model = '39'
	                And T0.DocEntry = {objectEntry} 
                    And T0.CANCELED <> 'C' 
                    And IsNull(T6.InsTotal,0) = 0 
                    And exists (Select 1 From [{companyDb}]..OUSG O
							        INNER JOIN [{companyDb}]..[{tableSuffix}1] I on I.Usage = O.ID And T0.DocEntry = I.DocEntry
				                Where O.TaxOnly = 'N') 
                    And exists (Select 1 From [{companyDb}]..OUSG O
							        INNER JOIN [{companyDb}]..[{tableSuffix}1] I on I.Usage = O.ID And T0.DocEntry = I.DocEntry
				                Where O.FreeChrgBP = 'N')
                    And not exists (select 1 from [{companyDb}]..[{tableSuffix}9] T9 
                    where (
                        T9.BaseDocNum in (select T0.DocNum from [{companyDb}]..[ODPI] T0 
                            where T0.DocNum = T9.BaseDocNum and T0.ObjType = T9.ObjType)
                        OR
                        T9.BaseDocNum in (select T0.DocNum from [{companyDb}]..[ODPO] T0 
                            where T0.DocNum = T9.BaseDocNum and T0.ObjType = T9.ObjType)
                    )
                    And T9.Docentry = {objectEntry})",
                @"Para nota fiscal eletrônica o valor da parcela não pode ser zero.", @"Select T0.""DocEntry""
                From {companyDb}.O{tableSuffix} T0
	                INNER JOIN {companyDb}.{tableSuffix}6 T6 ON T0.""DocEntry"" = T6.""DocEntry"" 
                Where T0.""Model"" = '39'
	                And T0.""DocEntry"" = {objectEntry} 
                    And T0.""CANCELED"" <> 'C' 
                    And IFNULL(T6.""InsTotal"",0) = 0 
                    And exists (Select 1 From {companyDb}.""OUSG"" O
							        INNER JOIN {companyDb}.{tableSuffix}1 I on I.""Usage"" = O.""ID"" And T0.""DocEntry"" = I.""DocEntry""
				                Where O.""TaxOnly"" = 'N') 
                    And exists (Select 1 From {companyDb}.""OUSG"" O
							        INNER JOIN {companyDb}.{tableSuffix}1 I on I.""Usage"" = O.""ID"" And T0.""DocEntry"" = I.""DocEntry""
				                Where O.""FreeChrgBP"" = 'N')
                    And not exists (select 1 from {companyDb}.{tableSuffix}9 T9 
                    where (
                        T9.""BaseDocNum"" in (select T0.""DocNum"" from {companyDb}.""ODPI"" T0 
                            where T0.""DocNum"" = T9.""BaseDocNum"" and T0.""ObjType"" = T9.""ObjType"")
                        OR
                        T9.""BaseDocNum"" in (select T0.""DocNum"" from {companyDb}.""ODPO"" T0 
                            where T0.""DocNum"" = T9.""BaseDocNum"" and T0.""ObjType"" = T9.""ObjType"")
                        )
                    And T9.""DocEntry"" = {objectEntry})");

            // The outer query lists tax rows of service lines, meaning ItemClass 1 or MatType 9,
            // on ModeloFiscal '55' documents. The NOT EXISTS subquery declares its own T0…T6
            // aliases, so it does not refer to the outer row. It asks whether any service line of
            // document {objectEntry} has an ISS category. Example: two service lines, one with
            // ISS, make the subquery true, so nothing is returned. If neither has ISS, the first
            // tax row is returned through Top 1.
            AddValidation(@"Notas com Itens de Serviço devem conter código de imposto com ISS.", 
                @"SELECT TOP 1
	                T0.DocEntry
                FROM [{companyDb}]..[{tableSuffix}4] T0
	                INNER JOIN [{companyDb}]..[{tableSuffix}1] T1 
		                ON T0.LineNum = T1.LineNum 
		                AND T0.DocEntry = T1.DocEntry 
	                INNER JOIN [{companyDb}]..[OSTT] T2 
		                ON T0.staType = T2.AbsId 
	                INNER JOIN [{companyDb}]..[ONFT] T3 
		                ON T2.NfTaxId = T3.AbsId 
	                INNER JOIN [{companyDb}]..[O{tableSuffix}] T4 
		                ON T0.DocEntry = T4.DocEntry 
	                INNER JOIN ModeloFiscalReferencia T5 
		                ON T4.Model = T5.Referencia
	                INNER JOIN [{companyDb}]..[OITM] T6
		                ON T1.ItemCode = T6.ItemCode
                WHERE NOT EXISTS 
                   (
			                SELECT
			                T0.DocEntry 
		                FROM   [{companyDb}]..[{tableSuffix}4] T0 
				                INNER JOIN [{companyDb}]..[{tableSuffix}1] T1 
						                ON T0.LineNum = T1.LineNum 
						                AND T0.DocEntry = T1.DocEntry 
				                INNER JOIN [{companyDb}]..[OSTT] T2 
						                ON T0.staType = T2.AbsId 
				                INNER JOIN [{companyDb}]..[ONFT] T3 
						                ON T2.NfTaxId = T3.AbsId 
				                INNER JOIN [{companyDb}]..[O{tableSuffix}] T4 
						                ON T0.DocEntry = T4.DocEntry 
				                INNER JOIN ModeloFiscalReferencia T5 
						                ON T4.Model = T5.Referencia
				                INNER JOIN [{companyDb}]..[OITM] T6
						                ON T1.ItemCode = T6.ItemCode
		                WHERE  T0.DocEntry = T1.DocEntry
                                AND NfTaxId IN (SELECT CategoriaImpostoId FROM EntidadeCategoriaImposto where TipoImpostoId = " + (int)GaldeZa.Dominio.Enumeracao.Imposto.ISS + @" and EntidadeId = {entidadeId})
				                AND T5.ModeloFiscal = '55'
				                AND (T6.ItemClass = 1 or T6.MatType = 9)
				                AND T1.DocEntry = {objectEntry}
                   )

                   AND T0.DocEntry = T1.DocEntry 
                   AND T5.ModeloFiscal = '55'
                   AND (T6.ItemClass = 1 or T6.MatType = 9)
                   AND T0.DocEntry = {objectEntry}",
                @"Notas com Itens de Serviço devem conter código de imposto com ISS.", @"SELECT TOP 1 T0.""DocEntry""
                FROM {companyDb}.{tableSuffix}4 T0
	                INNER JOIN {companyDb}.{tableSuffix}1 T1 
		                ON T0.""LineNum"" = T1.""LineNum"" 
		                AND T0.""DocEntry"" = T1.""DocEntry"" 
	                INNER JOIN {companyDb}.""OSTT"" T2 
		                ON T0.""staType"" = T2.""AbsId"" 
	                INNER JOIN {companyDb}.""ONFT"" T3 
		                ON T2.""NfTaxId"" = T3.""AbsId"" 
	                INNER JOIN {companyDb}.O{tableSuffix} T4 
		                ON T0.""DocEntry"" = T4.""DocEntry""
	                INNER JOIN ""ModeloFiscalReferencia"" T5 
		                ON T4.""Model"" = T5.""Referencia""
	                INNER JOIN {companyDb}.""OITM"" T6
		                ON T1.""ItemCode"" = T6.""ItemCode""
                WHERE NOT EXISTS 
                   (
			                SELECT
			                T0.""DocEntry""
		                FROM   {companyDb}.{tableSuffix}4 T0 
				                INNER JOIN {companyDb}.{tableSuffix}1 T1 
						                ON T0.""LineNum"" = T1.""LineNum"" 
						                AND T0.""DocEntry"" = T1.""DocEntry"" 
				                INNER JOIN {companyDb}.""OSTT"" T2 
						                ON T0.""staType"" = T2.""AbsId"" 
				                INNER JOIN {companyDb}.""ONFT"" T3 
						                ON T2.""NfTaxId"" = T3.""AbsId"" 
				                INNER JOIN {companyDb}.O{tableSuffix} T4 
						                ON T0.""DocEntry"" = T4.""DocEntry"" 
				                INNER JOIN ""ModeloFiscalReferencia"" T5 
						                ON T4.""Model"" = T5.""Referencia""
				                INNER JOIN {companyDb}.""OITM"" T6
						                ON T1.""ItemCode"" = T6.""ItemCode""
		                WHERE  T0.""DocEntry"" = T1.""DocEntry""
                                AND ""NfTaxId"" IN (SELECT ""CategoriaImpostoId"" FROM ""EntidadeCategoriaImposto"" where ""TipoImpostoId"" =" + (int)GaldeZa.Dominio.Enumeracao.Imposto.ISS + @" and ""EntidadeId"" = {entidadeId})
				                AND T5.""ModeloFiscal"" = '55'
				                AND (T6.""ItemClass"" = 1 or T6.""MatType"" = 9)
				                AND T1.""DocEntry"" = {objectEntry})
                   AND T0.""DocEntry"" = T1.""DocEntry"" 
                   AND T5.""ModeloFiscal"" = '55'
                   AND (T6.""ItemClass"" = 1 or T6.""MatType"" = 9)
                   AND T0.""DocEntry"" = {objectEntry}");

            // Applies when the partner's U_TX_IndIEDest is 9, the entity's UF differs from the
            // document State and ModeloFiscal is '55'. Any ICMS tax row whose TaxRate is not 0, 4,
            // 7 or 12 is then flagged. Example: rate 18 fails, and 12 passes. A NULL State makes
            // UF <> State unknown, so the document is skipped. The ModeloFiscal value is converted
            // to text before the '55' comparison. Top 1 returns one row at most.
            AddValidation(@"Para nota fiscal fora do estado não deve existir alíquotas de ICMS diferente das contidas na condição (0, 4, 7, 12).", 
                @"SELECT TOP 1 
                T0.DocEntry
                FROM  [{companyDb}]..[{tableSuffix}4] T0 
                INNER JOIN  [{companyDb}]..[{tableSuffix}1] T1 
                        ON T0.LineNum = T1.LineNum 
                        AND T0.DocEntry = T1.DocEntry 
                INNER JOIN [{companyDb}]..[OSTT] T2
                        ON T0.staType = T2.AbsId 	   
                INNER JOIN [{companyDb}]..[O{tableSuffix}] T4
                        ON T4.DocEntry = T1.DocEntry 
                INNER JOIN [{companyDb}]..[OCRD] T5
                        ON T5.CardCode = T4.CardCode
                INNER JOIN  [{companyDb}]..[{tableSuffix}12] T6
                        ON T0.DocEntry = T6.DocEntry 
                INNER JOIN  ModeloFiscalReferencia T7
                        ON T4.model = T7.Referencia
                INNER JOIN Entidade T9 
				        ON T9.ID = {entidadeId}
                    WHERE  T0.Docentry = {objectEntry}
                      AND T5.U_TX_IndIEDest = 9
                      AND T0.RelateType<>'11'
                      AND NfTaxId IN (SELECT CategoriaImpostoId FROM EntidadeCategoriaImposto where TipoImpostoId = " + (int)GaldeZa.Dominio.Enumeracao.Imposto.ICMS + @" and EntidadeId = {entidadeId})
                      AND t0.TaxRate not in (0 , 4 , 7 , 12)
                      AND T9.UF <> T6.State
     	   	          AND CONVERT(varchar, T7.ModeloFiscal) = '55'",
                @"Para nota fiscal fora do estado não deve existir alíquotas de ICMS diferente das contidas na condição (0, 4, 7, 12).", @"SELECT TOP 1 
                T0.""DocEntry""
                FROM  {companyDb}.{tableSuffix}4 T0 
                INNER JOIN  {companyDb}.{tableSuffix}1 T1 
                        ON T0.""LineNum"" = T1.""LineNum"" 
                        AND T0.""DocEntry"" = T1.""DocEntry"" 
                INNER JOIN {companyDb}.OSTT T2
                        ON T0.""staType"" = T2.""AbsId"" 	   
                INNER JOIN {companyDb}.O{tableSuffix} T4
                        ON T4.""DocEntry"" = T1.""DocEntry"" 
                INNER JOIN {companyDb}.""OCRD"" T5
                        ON T5.""CardCode"" = T4.""CardCode""
                INNER JOIN  {companyDb}.{tableSuffix}12 T6
                        ON T0.""DocEntry"" = T6.""DocEntry"" 
                INNER JOIN  ""ModeloFiscalReferencia"" T7
                        ON T4.""Model"" = T7.""Referencia""
                INNER JOIN ""Entidade"" T9 
				        ON T9.""ID"" = {entidadeId}
                    WHERE  T0.""DocEntry"" = {objectEntry}
                      AND T5.""U_TX_IndIEDest"" = 9
                      AND T0.""RelateType""<>'11'
                      AND ""NfTaxId"" IN(SELECT ""CategoriaImpostoId"" FROM ""EntidadeCategoriaImposto"" where ""TipoImpostoId"" =" + (int)GaldeZa.Dominio.Enumeracao.Imposto.ICMS + @" and ""EntidadeId"" = {entidadeId})
                      AND t0.""TaxRate"" not in (0 , 4 , 7 , 12)
                      AND T9.""UF"" <> T6.""State""
     	   	          AND CAST(T7.""ModeloFiscal"" as varchar) = '55'");

            // The first branch, for OrigemParticipante 0 or 2, uses the partner's CRD7 row with an
            // empty Address. The second, for 1, uses {tableSuffix}12. Both cut the key by length:
            // 44 characters gives 7–20, 50 gives 10–23, and any other length gives ''. An empty
            // TaxId4 selects stripped TaxId0, otherwise '000' plus 11 characters of TaxId4.
            // Example: a 47-character key gives '' and is flagged. A NULL TaxId0 with an empty
            // TaxId4 is unknown and not flagged.
            AddValidation(@" Não é permitido inserir nota fiscal com CNPJ/CPF da Chave de Acesso diferente do CNPJ do Emitente.",

                @"select * from 
                                (
					                select

						                T0.DocEntry

					                From [{companyDb}]..[O{tableSuffix}] T0
					                INNER JOIN Entidade T1 ON T1.ID = {entidadeId}						  
					                INNER JOIN [{companyDb}]..CRD7 T7 ON T0.CardCode=t7.CardCode AND IsNull(T7.Address,'')=''
                                    WHERE
                                    (
	                                    case 
		                                    when  len(isnull(T0.U_ChaveAcesso, '')) = 44  then Substring(IsNull(T0.U_ChaveAcesso, ''), 7, 14)
		                                    when  len(isnull(T0.U_ChaveAcesso, '')) = 50 then Substring(IsNull(T0.U_ChaveAcesso, ''), 10, 14)
		                                    else ''
	                                    end

                                    ) !=

                                    (
	                                    case 

		                                    when len(isnull(T7.TaxId4, '')) <= 0 then ( Substring(Replace(Replace(Replace(T7.TaxId0, '.', ''), '-', ''), '/', ''), 1, 14))
		                                    when len(isnull(T7.TaxId4, '')) > 0 then ('000' + Substring(Replace(Replace(Replace(T7.TaxId4, '.', ''), '-', ''), '/', ''), 1, 11))
	                                    end	
                                    )
						                and T0.DocEntry = {objectEntry}
						                and T0.SeqCode in (-2)
						                and (not (T0.SeriesStr >= '890' AND T0.SeriesStr <= '899'))
						                and Isnull(T0.U_CHAVEACESSO,'')<>'' 
						                and T1.OrigemParticipante in (0, 2)
                        
                                    union all

                                    select
						
							                T0.DocEntry
							
						                From [{companyDb}]..[O{tableSuffix}]  T0
						                INNER JOIN Entidade T1 ON T1.ID = {entidadeId}							  
						                INNER JOIN[{companyDb}]..[{tableSuffix}12] T2 ON T2.DocEntry = T0.DocEntry 
                                    WHERE
                                    (
	                                    case 
		                                    when  len(isnull(T0.U_ChaveAcesso, '')) = 44  then Substring(IsNull(T0.U_ChaveAcesso, ''), 7, 14)
		                                    when  len(isnull(T0.U_ChaveAcesso, '')) = 50 then Substring(IsNull(T0.U_ChaveAcesso, ''), 10, 14)
		                                    else ''
	                                    end

                                    ) !=

                                    (
	                                    case 

                                            when len(isnull(T2.TaxId4, '')) <= 0 then ( Substring(Replace(Replace(Replace(T2.TaxId0, '.', ''), '-', ''), '/', ''), 1, 14))
                                            when len(isnull(T2.TaxId4, '')) > 0 then ('000' + Substring(Replace(Replace(Replace(T2.TaxId4, '.', ''), '-', ''), '/', ''), 1, 11))

	                                    end	
                                    )
						                and T0.DocEntry = {objectEntry}
						                and (not (T0.SeriesStr >= '890' AND T0.SeriesStr <= '899'))
						                and T0.SeqCode in (-2)
						                and Isnull(T0.U_CHAVEACESSO,'')<>'' 
						                and T1.OrigemParticipante=1 ) a ", 

                @" Não é permitido inserir nota fiscal com CNPJ/CPF da Chave de Acesso diferente do CNPJ do Emitente.", @"select * from 
                                (
					                SELECT

						                T0.""DocEntry""

					                From ""{companyDb}"".""O{tableSuffix}"" T0			
					                INNER JOIN ""Entidade"" T1 ON T1.""ID"" = {entidadeId}				  
					                INNER JOIN ""{companyDb}"".CRD7 T7 ON T0.""CardCode"" = t7.""CardCode"" AND ifnull(T7.""Address"",'')=''
                                    WHERE
                                    (
	                                    case 
		                                    when  length(ifnull(T0.""U_ChaveAcesso"", '')) = 44  then Substring(ifnull(T0.""U_ChaveAcesso"", ''), 7, 14)
		                                    when  length(ifnull(T0.""U_ChaveAcesso"", '')) = 50 then Substring(ifnull(T0.""U_ChaveAcesso"", ''), 10, 14)
		                                    else ''
	                                    end

                                    ) !=

                                    (
	                                    case 

		                                    when length(ifnull(T7.""TaxId4"", '')) <= 0 then ( Substring(Replace(Replace(Replace(T7.""TaxId0"", '.', ''), '-', ''), '/', ''), 1, 14))
		                                    when length(ifnull(T7.""TaxId4"", '')) > 0 then ('000' || Substring(Replace(Replace(Replace(T7.""TaxId4"", '.', ''), '-', ''), '/', ''), 1, 11))
	                                    end	
                                    )
						                and T0.""DocEntry"" = {objectEntry}
						                and T0.""SeqCode"" in (-2)
						                and (not (T0.""SeriesStr"" >= '890' AND T0.""SeriesStr"" <= '899'))
						                and ifnull(T0.""U_ChaveAcesso"",'')<>'' 
						                and T1.""OrigemParticipante"" in (0, 2)
                        
                                    union all

                                    SELECT
                    
						                T0.""DocEntry""
					
					                From ""{companyDb}"".""O{tableSuffix}"" T0
					                INNER JOIN ""Entidade"" T1 ON T1.""ID"" = {entidadeId}					  
					                INNER JOIN ""{companyDb}"".""{tableSuffix}12"" T2 ON T2.""DocEntry"" = T0.""DocEntry"" 
                                    WHERE
                                    (
	                                    case 
		                                    when  length(ifnull(T0.""U_ChaveAcesso"", '')) = 44  then Substring(ifnull(T0.""U_ChaveAcesso"", ''), 7, 14)
		                                    when  length(ifnull(T0.""U_ChaveAcesso"", '')) = 50 then Substring(ifnull(T0.""U_ChaveAcesso"", ''), 10, 14)
		                                    else ''
	                                    end

                                    ) !=

                                    (
	                                    case 

                                            when length(ifnull(T2.""TaxId4"", '')) <= 0 then ( Substring(Replace(Replace(Replace(T2.""TaxId0"", '.', ''), '-', ''), '/', ''), 1, 14))
                                            when length(ifnull(T2.""TaxId4"", '')) > 0 then ('000' || Substring(Replace(Replace(Replace(T2.""TaxId4"", '.', ''), '-', ''), '/', ''), 1, 11))

	                                    end	
                                    )
						                and T0.""DocEntry"" = {objectEntry}
						                and (not (T0.""SeriesStr"" >= '890' AND T0.""SeriesStr"" <= '899'))
                                        and T0.""SeqCode"" in (-2)
                                        and ifnull(T0.""U_ChaveAcesso"",'')<>'' 
						                and T1.""OrigemParticipante"" = 1 ) a ");

            // Model '46' counterpart of the earlier document tax-id rule. It runs only when
            // U_ChaveAcesso is exactly 50 characters, and reads key characters 10–23 instead of
            // 7–20. The tax id is built the same way: stripped TaxId0, or '000' plus 11 characters
            // of stripped TaxId4. The rule applies when OrigemParticipante is 1, SeqCode is -1 or
            // -2 and SeriesStr is outside '890'–'899'. Example: a 44-character key on Model '46'
            // is skipped here, and that model is also excluded from the 44-character rule.
            AddValidation(@" Não é permitido inserir nota fiscal com CNPJ/CPF da Chave de Acesso diferente do CNPJ/CPF do Documento de Marketing.",
                @"  Select T0.DocEntry
                                        From [{companyDb}]..[O{tableSuffix}] T0
                                            INNER JOIN Entidade T1 ON T1.ID={entidadeId}                      
                                            INNER JOIN [{companyDb}]..[{tableSuffix}12] T12 ON T0.DocEntry=T12.DocEntry
                                        Where T0.DocEntry={objectEntry}
						                    and (Substring(IsNull(T0.U_ChaveAcesso,''), 10, 14) <> 
                                            (Case
                                                  When isnull(T12.TaxId0,'')<>'' Then
                                                    Substring(Replace(Replace(Replace(T12.TaxId0,'.', ''),'-', ''),'/', ''), 1,14)
                                                  else
                                                    ('000' + Substring(Replace(Replace(Replace(T12.TaxId4,'.', ''),'-', ''),'/', ''), 1,11))
                                            end))
                                            and T0.SeqCode in (-1,-2)
                                            and T1.OrigemParticipante=1
                                            and (not (IsNull(T0.SeriesStr, '') >= '890' AND IsNull(T0.SeriesStr, '') <= '899'))
							                and Isnull(T0.U_CHAVEACESSO,'')<>'' 
                                            and T0.Model = '46' 
                                            and LEN(T0.U_ChaveAcesso) = 50 ",
            @" Não é permitido inserir nota fiscal com CNPJ/CPF da Chave de Acesso diferente do CNPJ/CPF do Documento de Marketing.", @"  Select T0.""DocEntry""
                                        From {companyDb}.O{tableSuffix} T0
                                            INNER JOIN ""Entidade"" T1 ON T1.""ID""={entidadeId}                      
                                            INNER JOIN {companyDb}.{tableSuffix}12 T12 ON T0.""DocEntry""=T12.""DocEntry""
                                        Where T0.""DocEntry""={objectEntry}
						                    and (Substring(IFNULL(T0.""U_ChaveAcesso"",''), 10, 14) <> 
                                            (Case
                                                    When IFNULL(T12.""TaxId0"",'')<>'' Then
							                            Substring(Replace(Replace(Replace(T12.""TaxId0"",'.', ''),'-', ''),'/', ''), 1,14)
                                                    else
                                                        ('000' || Substring(Replace(Replace(Replace(T12.""TaxId4"",'.', ''),'-', ''),'/', ''), 1,11))
                                             end))
                                            and T0.""SeqCode"" in (-1,-2)
                                            and T1.""OrigemParticipante""=1
                                            and (not (IfNull(T0.""SeriesStr"", '') >= '890' AND IfNull(T0.""SeriesStr"", '') <= '899'))
							                and IFNULL(T0.""U_ChaveAcesso"",'')<>'' 
                                            and T0.""Model"" = '46' 
                                            and LENGTH(T0.""U_ChaveAcesso"") = 50 ");

            // Model '46' counterpart of the earlier master-data rule. It requires a 50-character
            // key, compares key characters 10–23 with the stripped TaxId0 from the partner's CRD7
            // row with an empty Address, and exempts partners with U_TX_ProdRural 'Y'. It applies
            // when OrigemParticipante is 0 and SeqCode is -1 or -2. Example: key characters 10–23
            // '12345678000199' against TaxId0 '12.345.678/0001-99' match after stripping, so no
            // row is returned. A partner without such a CRD7 row is dropped by the join and not
            // checked.
            AddValidation(@" Não é permitido inserir nota fiscal com CNPJ da Chave de Acesso diferente do CNPJ do Dados Mestre.",
                @" Select
                             T0.DocEntry
                             From [{companyDb}]..[O{tableSuffix}] T0
                                                  INNER JOIN [{companyDb}]..[OCRD] T3 ON T0.CardCode=T3.CardCode
                             INNER JOIN Entidade T1 ON T1.ID={entidadeId}							  
                             INNER JOIN [{companyDb}]..CRD7 T7 ON T0.CardCode=t7.CardCode AND IsNull(T7.Address,'')=''
                             Where (Substring(IsNull(T0.U_ChaveAcesso,''), 10, 14) 
                                                         != Substring(Replace(Replace(Replace(T7.TaxId0,'.', ''),'-', ''),'/', ''), 1,14))
                               and T0.DocEntry={objectEntry}
                                                    and T0.SeqCode in (-1,-2)
                               and (not (IsNull(T0.SeriesStr, '') >= '890' AND IsNull(T0.SeriesStr, '') <= '899'))
                                                    and Isnull(T0.U_CHAVEACESSO,'')<>'' 
                                                    and (Isnull(T3.U_TX_ProdRural, '') <> 'Y')
                               and T1.OrigemParticipante=0
                                                    and T0.Model = '46' 
                                                    and LEN(T0.U_ChaveAcesso) = 50 ",
                              @" Não é permitido inserir nota fiscal com CNPJ da Chave de Acesso diferente do CNPJ do Dados Mestre.", @"Select
                             T0.""DocEntry""
                             From {companyDb}.O{tableSuffix} T0
                                                  INNER JOIN {companyDb}.""OCRD"" T3 ON T0.""CardCode""=T3.""CardCode""
                             INNER JOIN ""Entidade"" T1 ON T1.""ID""={entidadeId}							  
                             INNER JOIN {companyDb}.""CRD7"" T7 ON T0.""CardCode""=t7.""CardCode"" AND IFNULL(T7.""Address"",'')=''
                             Where (Substring(IFNULL(T0.""U_ChaveAcesso"",''), 10, 14) 
                                                         != Substring(Replace(Replace(Replace(T7.""TaxId0"",'.', ''),'-', ''),'/', ''), 1,14))
                               and T0.""DocEntry""={objectEntry}
                                                    and T0.""SeqCode"" in (-1,-2)
                               and (not (IfNull(T0.""SeriesStr"", '') >= '890' AND IfNull(T0.""SeriesStr"", '') <= '899'))
                                                    and IFNULL(T0.""U_ChaveAcesso"",'')<>'' 
                                                    and IFNULL(T3.""U_TX_ProdRural"", '') <> 'Y'
                               and T1.""OrigemParticipante""=0
                                                    and T0.""Model"" = '46'
                                                    and LENGTH(T0.""U_ChaveAcesso"") = 50 ");
        }
    }
}
