/*
 * Registers data-completeness rules through the inherited AddValidation. Each rule is a pair of
 * message-and-query templates plus an object code: one pair uses bracket-quoted T-SQL with IsNull,
 * the other uses double-quoted identifiers with IFNULL. Every query returns a row only when the
 * checked data breaks the rule. AddValidationForDocumentAddress adds eight rules for the address
 * columns of a document line table chosen by a column suffix. AddItemValidations adds seven rules
 * for item master data under object code 4. Doubled braces keep {companyDb}, {tableSuffix} and
 * {objectEntry} as literal tokens in the stored text, while single braces such as {suffix} are
 * filled in at registration.
 */
using Obberel.DI;

namespace GaldeZa.DI.TransNotificationValidation
{
    public partial class QueryValidation : TableAdapter
    {
        #region Validation

        /// <summary>
        /// The suffix is appended to every column name (AddrType{suffix}, Street{suffix}, and so
        /// on), so calling this with two suffixes registers two parallel rule sets against
        /// different column groups of the same table. locationDescription appears only in the
        /// messages. Each query joins line table T1 to its header O{tableSuffix} on DocEntry and to
        /// ModeloFiscalReferencia on the header Model. Because these are inner joins, a document
        /// whose Model has no row in ModeloFiscalReferencia is never flagged.
        /// </summary>
        private void AddValidationForDocumentAddress(string locationDescription, string suffix, int docObjectCode)
        {
            #region Endereços

            // IsNull(x,'') = '' treats NULL and empty text the same. In T-SQL the = comparison
            // also ignores trailing spaces, so a value made only of spaces is flagged in that form
            // too. The objectEntry token sits inside quotes, so the DocEntry comparison is made
            // against a text literal.
            AddValidation($"Tipo de Logradouro [{locationDescription}] do endereço do documento é um valor obrigatório [{{companyDb}}]..[{{tableSuffix}}12].[AddrType{suffix}]"
                , $@"Select T1.DocEntry From [{{companyDb}}]..[{{tableSuffix}}12] T1 
                    Inner Join [{{companyDb}}]..[O{{tableSuffix}}] T0 on T0.DocEntry = T1.DocEntry 
                    Inner Join [ModeloFiscalReferencia] T2 on T2.Referencia = T0.Model
                    Where IsNull(T1.AddrType{suffix},'') = '' 
                    And T1.DocEntry = '{{objectEntry}}'"
                , $@"Tipo de Logradouro {locationDescription} do endereço do documento é um valor obrigatório {{companyDb}}.{{tableSuffix}}12.AddrType{suffix}"
                , $@"Select T1.""DocEntry"" From {{companyDb}}.{{tableSuffix}}12 T1 
                    Inner Join {{companyDb}}.O{{tableSuffix}} T0 on T0.""DocEntry"" = T1.""DocEntry"" 
                    Inner Join ""ModeloFiscalReferencia"" T2 on T2.""Referencia"" = T0.""Model""
                    Where IFNULL(T1.""AddrType{suffix}"",'') = '' 
                    And T1.""DocEntry"" = '{{objectEntry}}'"
                , docObjectCode
            );

            // The same emptiness check is applied to Street{suffix}; with suffix S, for example,
            // the column is StreetS. Neither message text here contains locationDescription, so
            // this rule reads the same for every suffix.
            AddValidation($"Rua do endereço do documento é um valor obrigatório [{{companyDb}}]..[{{tableSuffix}}12].[Street{suffix}]"
                , $@"Select T1.DocEntry From [{{companyDb}}]..[{{tableSuffix}}12] T1 
                    Inner Join [{{companyDb}}]..[O{{tableSuffix}}] T0 on T0.DocEntry = T1.DocEntry 
                    Inner Join [ModeloFiscalReferencia] T2 on T2.Referencia = T0.Model
                    Where IsNull(T1.Street{suffix},'') = '' 
                    And T1.DocEntry = '{{objectEntry}}'"
                , $@"Rua do endereço do documento é um valor obrigatório {{companyDb}}.{{tableSuffix}}12.Street{suffix}"
                , $@"Select T1.""DocEntry"" From {{companyDb}}.{{tableSuffix}}12 T1 
                    Inner Join {{companyDb}}.O{{tableSuffix}} T0 on T0.""DocEntry"" = T1.""DocEntry"" 
                    Inner Join ""ModeloFiscalReferencia"" T2 on T2.""Referencia"" = T0.""Model""
                    Where IFNULL(T1.""Street{suffix}"",'') = '' 
                    And T1.""DocEntry"" = '{{objectEntry}}'"
                , docObjectCode
            );

            // Only emptiness of StreetNo{suffix} is tested, so any non-blank text passes, whatever
            // its content.
            AddValidation($"Rua Número do endereço [{locationDescription}] do documento é um valor obrigatório [{{companyDb}}]..[{{tableSuffix}}12].[StreetNo{suffix}]"
                , $@"Select T1.DocEntry From [{{companyDb}}]..[{{tableSuffix}}12] T1 
                    Inner Join [{{companyDb}}]..[O{{tableSuffix}}] T0 on T0.DocEntry = T1.DocEntry 
                    Inner Join [ModeloFiscalReferencia] T2 on T2.Referencia = T0.Model
                    Where IsNull(T1.StreetNo{suffix},'') = '' 
                    And T1.DocEntry = '{{objectEntry}}'"
                , $@"Rua Número do endereço {locationDescription} do documento é um valor obrigatório {{companyDb}}.{{tableSuffix}}12.StreetNo{suffix}"
                , $@"Select T1.""DocEntry"" From {{companyDb}}.{{tableSuffix}}12 T1 
                    Inner Join {{companyDb}}.O{{tableSuffix}} T0 on T0.""DocEntry"" = T1.""DocEntry"" 
                    Inner Join ""ModeloFiscalReferencia"" T2 on T2.""Referencia"" = T0.""Model""
                    Where IFNULL(T1.""StreetNo{suffix}"",'') = '' 
                    And T1.""DocEntry"" = '{{objectEntry}}'"
                , docObjectCode
            );

            // Presence of ZipCode{suffix} is checked, not its format: '01310-100' and 'x' both
            // pass, while NULL or '' return the DocEntry.
            AddValidation($"CEP do endereço [{locationDescription}] do documento é um valor obrigatório [{{companyDb}}]..[{{tableSuffix}}12].[ZipCode{suffix}]"
                , $@"Select T1.DocEntry From [{{companyDb}}]..[{{tableSuffix}}12] T1 
                    Inner Join [{{companyDb}}]..[O{{tableSuffix}}] T0 on T0.DocEntry = T1.DocEntry 
                    Inner Join [ModeloFiscalReferencia] T2 on T2.Referencia = T0.Model
                    Where IsNull(T1.ZipCode{suffix},'') = '' 
                    And T1.DocEntry = '{{objectEntry}}'"
                , $@"CEP do endereço {locationDescription} do documento é um valor obrigatório {{companyDb}}.{{tableSuffix}}12.ZipCode{suffix}"
                , $@"Select T1.""DocEntry"" From {{companyDb}}.{{tableSuffix}}12 T1 
                    Inner Join {{companyDb}}.O{{tableSuffix}} T0 on T0.""DocEntry"" = T1.""DocEntry"" 
                    Inner Join ""ModeloFiscalReferencia"" T2 on T2.""Referencia"" = T0.""Model""
                    Where IFNULL(T1.""ZipCode{suffix}"",'') = '' 
                    And T1.""DocEntry"" = '{{objectEntry}}'"
                , docObjectCode
            );

            // Block{suffix} follows the same rule; the join to ModeloFiscalReferencia still limits
            // which documents can be flagged.
            AddValidation($"Bairro do endereço [{locationDescription}] do documento é um valor obrigatório [{{companyDb}}]..[{{tableSuffix}}12].[Block{suffix}]"
                , $@"Select T1.DocEntry From [{{companyDb}}]..[{{tableSuffix}}12] T1 
                    Inner Join [{{companyDb}}]..[O{{tableSuffix}}] T0 on T0.DocEntry = T1.DocEntry 
                    Inner Join [ModeloFiscalReferencia] T2 on T2.Referencia = T0.Model
                    Where IsNull(T1.Block{suffix},'') = '' 
                    And T1.DocEntry = '{{objectEntry}}'"
                , $@"Bairro do endereço {locationDescription} do documento é um valor obrigatório {{companyDb}}.{{tableSuffix}}12.Block{suffix}"
                , $@"Select T1.""DocEntry"" From {{companyDb}}.{{tableSuffix}}12 T1 
                    Inner Join {{companyDb}}.O{{tableSuffix}} T0 on T0.""DocEntry"" = T1.""DocEntry"" 
                    Inner Join ""ModeloFiscalReferencia"" T2 on T2.""Referencia"" = T0.""Model""
                    Where IFNULL(T1.""Block{suffix}"",'') = '' 
                    And T1.""DocEntry"" = '{{objectEntry}}'"
                , docObjectCode
            );

            // State{suffix} is checked only for being blank; no lookup confirms that the value is
            // a known state.
            AddValidation($"Estado do endereço [{locationDescription}] do documento é um valor obrigatório [{{companyDb}}]..[{{tableSuffix}}12].[State{suffix}]"
                , $@"Select T1.DocEntry From [{{companyDb}}]..[{{tableSuffix}}12] T1 
                    Inner Join [{{companyDb}}]..[O{{tableSuffix}}] T0 on T0.DocEntry = T1.DocEntry 
                    Inner Join [ModeloFiscalReferencia] T2 on T2.Referencia = T0.Model
                    Where IsNull(T1.State{suffix},'') = '' 
                    And T1.DocEntry = '{{objectEntry}}'"
                , $@"Estado do endereço {locationDescription} do documento é um valor obrigatório {{companyDb}}.{{tableSuffix}}12.State{suffix}"
                , $@"Select T1.""DocEntry"" From {{companyDb}}.{{tableSuffix}}12 T1 
                    Inner Join {{companyDb}}.O{{tableSuffix}} T0 on T0.""DocEntry"" = T1.""DocEntry"" 
                    Inner Join ""ModeloFiscalReferencia"" T2 on T2.""Referencia"" = T0.""Model""
                    Where IFNULL(T1.""State{suffix}"",'') = '' 
                    And T1.""DocEntry"" = '{{objectEntry}}'"
                , docObjectCode
            );

            // County{suffix} is tested as text through IsNull/IFNULL with '', so if this column
            // holds a numeric code, only NULL can match and a zero value is not treated as
            // missing.
            AddValidation($"Município do endereço [{locationDescription}] do documento é um valor obrigatório [{{companyDb}}]..[{{tableSuffix}}12].[County{suffix}]"
                , $@"Select T1.DocEntry From [{{companyDb}}]..[{{tableSuffix}}12] T1 
                    Inner Join [{{companyDb}}]..[O{{tableSuffix}}] T0 on T0.DocEntry = T1.DocEntry 
                    Inner Join [ModeloFiscalReferencia] T2 on T2.Referencia = T0.Model
                    Where IsNull(T1.County{suffix},'') = '' 
                    And T1.DocEntry = '{{objectEntry}}'"
                , $@"Município do endereço {locationDescription} do documento é um valor obrigatório {{companyDb}}.{{tableSuffix}}12.County{suffix}"
                , $@"Select T1.""DocEntry"" From {{companyDb}}.{{tableSuffix}}12 T1 
                    Inner Join {{companyDb}}.O{{tableSuffix}} T0 on T0.""DocEntry"" = T1.""DocEntry"" 
                    Inner Join ""ModeloFiscalReferencia"" T2 on T2.""Referencia"" = T0.""Model""
                    Where IFNULL(T1.""County{suffix}"",'') = '' 
                    And T1.""DocEntry"" = '{{objectEntry}}'"
                , docObjectCode
            );

            // Country{suffix} closes the set. All eight rules share docObjectCode, so they are
            // registered under whatever object code the caller passes for this address table.
            AddValidation($"País do endereço [{locationDescription}] do documento é um valor obrigatório [{{companyDb}}]..[{{tableSuffix}}12].[Country{suffix}]"
                , $@"Select T1.DocEntry From [{{companyDb}}]..[{{tableSuffix}}12] T1 
                    Inner Join [{{companyDb}}]..[O{{tableSuffix}}] T0 on T0.DocEntry = T1.DocEntry 
                    Inner Join [ModeloFiscalReferencia] T2 on T2.Referencia = T0.Model
                    Where IsNull(T1.Country{suffix},'') = '' 
                    And T1.DocEntry = '{{objectEntry}}'"
                , $@"País do endereço {locationDescription} do documento é um valor obrigatório {{companyDb}}.{{tableSuffix}}12.Country{suffix}"
                , $@"Select T1.""DocEntry"" From {{companyDb}}.{{tableSuffix}}12 T1 
                    Inner Join {{companyDb}}.O{{tableSuffix}} T0 on T0.""DocEntry"" = T1.""DocEntry"" 
                    Inner Join ""ModeloFiscalReferencia"" T2 on T2.""Referencia"" = T0.""Model""
                    Where IFNULL(T1.""Country{suffix}"",'') = '' 
                    And T1.""DocEntry"" = '{{objectEntry}}'"
                , docObjectCode
            );

            #endregion
        }

        /// <summary>
        /// Every rule here hard-codes object code 4 rather than taking it from a caller, and each
        /// filters OITM by ItemCode = '{objectEntry}', so the token must carry an item code here.
        /// The rules differ mainly in the extra conditions that decide when a field is required.
        /// </summary>
        private void AddItemValidations()
        {
            // ItemName is required for every item, with no condition on item class or type.
            AddValidation($"Descrição do Item é um valor obrigatório [{{companyDb}}]..[OITM].[ItemName]"
                , $"Select ItemCode From [{{companyDb}}]..[OITM] Where IsNull(ItemName,'') = '' And ItemCode = '{{objectEntry}}'"
                , $"Descrição do Item é um valor obrigatório {{companyDb}}.OITM.ItemName"
                , $"SELECT \"ItemCode\" FROM {{companyDb}}.OITM WHERE IFNULL(\"ItemName\",'') = '' AND \"ItemCode\" = '{{objectEntry}}'"
                , 4
            );

            // BuyUnitMsr is required unconditionally; its length is limited separately by the rule
            // further down, which applies only to the Manual unit group.
            AddValidation($"Unidade de Medida de Compra do Item é um valor obrigatório [{{companyDb}}]..[OITM].[BuyUnitMsr]"
                , $"Select ItemCode From [{{companyDb}}]..[OITM] Where IsNull(BuyUnitMsr,'') = '' And ItemCode = '{{objectEntry}}'"
                , $"Unidade de Medida de Compra do Item é um valor obrigatório {{companyDb}}.OITM.BuyUnitMsr"
                , $"SELECT \"ItemCode\" FROM {{companyDb}}.OITM WHERE IFNULL(\"BuyUnitMsr\",'') = '' AND \"ItemCode\" = '{{objectEntry}}'"
                , 4
            );

            // SalUnitMsr is required unconditionally, like the purchase unit.
            AddValidation($"Unidade de Medida de Venda do Item é um valor obrigatório [{{companyDb}}]..[OITM].[SalUnitMsr]"
                , $"Select ItemCode From [{{companyDb}}]..[OITM] Where IsNull(SalUnitMsr,'') = '' And ItemCode = '{{objectEntry}}'"
                , $"Unidade de Medida de Venda do Item é um valor obrigatório {{companyDb}}.OITM.SalUnitMsr "
                , $"SELECT \"ItemCode\" FROM {{companyDb}}.OITM WHERE IFNULL(\"SalUnitMsr\",'') = '' AND \"ItemCode\" = '{{objectEntry}}'"
                , 4
            );

            // InvntryUom is required only when InvntItem = 'Y'. An item marked 'N' never returns a
            // row, even when its inventory unit is blank.
            AddValidation($"Unidade de Medida de Estoque do Item é um valor obrigatório [{{companyDb}}]..[OITM].[InvntryUom]"
                , $"Select ItemCode From [{{companyDb}}]..[OITM] Where IsNull(InvntryUom,'') = '' And ItemCode = '{{objectEntry}}' And InvntItem = 'Y'"
                , $"Unidade de Medida de Estoque do Item é um valor obrigatório {{companyDb}}.OITM.InvntryUom"
                , $"SELECT \"ItemCode\" FROM {{companyDb}}.OITM WHERE IFNULL(\"InvntryUom\",'') = '' AND \"ItemCode\" = '{{objectEntry}}' AND \"InvntItem\" = 'Y'"
                , 4
            );

            // NCMCode is compared as a number: IsNull maps NULL to -1, so both NULL and a stored
            // -1 are flagged. The check applies only to ItemClass = 2 with MatType outside 7, 8,
            // 9, 10 and 99. Example: ItemClass 2, MatType 1 and NCMCode NULL returns the ItemCode,
            // while the same item with MatType 8 returns nothing.
            AddValidation($"Quando item for do tipo material o código do NCM é obrigatório [{{companyDb}}]..[OITM].[NCMCode]"
                , $"Select ItemCode From [{{companyDb}}]..[OITM] Where IsNull(NCMCode, -1) = -1 And ItemCode = '{{objectEntry}}' And ItemClass = 2 And MatType not in (7,8,9,10,99)"
                , $"Quando item for do tipo material o código do NCM é obrigatório {{companyDb}}.OITM.NCMCode"
                , $"SELECT \"ItemCode\" FROM {{companyDb}}.OITM WHERE IFNULL(\"NCMCode\", -1) = -1 AND \"ItemCode\" = '{{objectEntry}}' AND \"ItemClass\" = 2 AND \"MatType\" NOT IN (7, 8, 9, 10, 99)"
                , 4
            );

            // This rule returns the offending BuyUnitMsr value instead of the ItemCode. It applies
            // only to items whose unit group, joined through UgpEntry, has UgpCode 'Manual'. Items
            // without a matching OUGP row drop out of the inner join. Example: 'CAIXA12' has 7
            // characters and is flagged, while 'CAIXA1' has 6 and passes. T-SQL LEN does not count
            // trailing spaces.
            AddValidation($"Unidade de Medida de Compra do Item não deve ser maior que 6 caracteres [{{companyDb}}]..[OITM].[BuyUnitMsr]"
                , $"Select BuyUnitMsr From [{{companyDb}}]..[OITM] INNER JOIN {{companyDb}}..OUGP ON OITM.UgpEntry = OUGP.UgpEntry Where len(BuyUnitMsr) > 6 And ItemCode = '{{objectEntry}}' And OUGP.UgpCode = 'Manual'"
                , $"Unidade de Medida de Compra do Item não deve ser maior que 6 caracteres {{companyDb}}.OITM.BuyUnitMsr"
                , $"SELECT \"BuyUnitMsr\" FROM {{companyDb}}.OITM INNER JOIN {{companyDb}}.OUGP ON OITM.\"UgpEntry\" = OUGP.\"UgpEntry\" WHERE LENGTH(\"BuyUnitMsr\") > 6 AND \"ItemCode\" = '{{objectEntry}}' AND OUGP.\"UgpCode\" = 'Manual'"
                , 4
            );

            // The item's NCMCode is resolved to its ONCM row through AbsEntry, then the code text
            // is trimmed with '/', '.' and '-' removed before the comparison. The second form does
            // this with three nested Replace calls; the first passes the same characters to
            // dbo.ReplaceCaracter. Example: '9999.99.99' becomes '99999999' and is flagged. Items
            // with no NCMCode fall out of the inner join, leaving them to the required-NCM rule
            // above under the same class and type filter.
            AddValidation($"Quando item for do tipo material o código do NCM não deve ser igual a 99999999 [{{companyDb}}]..[OITM].[NCMCode]"
                , $@"Select 
		            T1.NcmCode 
	              From [{{companyDb}}]..[OITM] T0 
	              Inner Join [{{companyDb}}]..[ONCM] T1 On T0.NCMCode = T1.AbsEntry 
	              Where T0.ItemCode = '{{objectEntry}}'
	              And dbo.ReplaceCaracter(RTRIM(LTRIM(IsNull(T1.NcmCode,''))),'/.-','') = '99999999' 
	              And T0.ItemClass = 2 And T0.MatType not in (7,8,9,10,99)"
                , $"Quando item for do tipo material o código do NCM não deve ser igual a 99999999 [{{companyDb}}]..[OITM].[NCMCode]"
                , $@"Select 
		            T1.""NcmCode"" 
	              From {{companyDb}}.OITM T0 
	              Inner Join {{companyDb}}.ONCM T1 On T0.""NCMCode"" = T1.""AbsEntry""
	              Where T0.""ItemCode"" = '{{objectEntry}}'
	              And Replace(Replace(Replace(RTRIM(LTRIM(IFNULL(T1.""NcmCode"",''))), '/', ''), '.', ''), '-', '') = '99999999' 
	              And T0.""ItemClass"" = 2 And T0.""MatType"" not in (7,8,9,10,99)"
                , 4
            );
        }

        #endregion
    }
}
