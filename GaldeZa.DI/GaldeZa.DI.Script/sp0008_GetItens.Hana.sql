CREATE PROCEDURE "sp_GetItens" (IN Computador NVARCHAR(100), IN Usuario INTEGER, IN Entidade INTEGER)
LANGUAGE SQLSCRIPT AS
BEGIN
    -- Os itens da empresa do SAP Business One da entidade (OITM), com o NCM, na tabela Itens: os de estoque como mercadoria (00), os outros como serviço (09);
    -- a classe do item (1 serviço, 2 material) e o gênero (os dois primeiros dígitos do NCM; 00, serviço, sem NCM).
    DECLARE Empresa NVARCHAR(128);
    SELECT MAX("CompanyDb") INTO Empresa FROM "Entidade" WHERE "ID" = :Entidade;
    DELETE FROM "Itens" WHERE "Computador" = :Computador AND "Usuario" = :Usuario;
    EXEC 'INSERT INTO "Itens" ("Computador", "Usuario", "Item", "ItemCode", "Descricao", "Ncm", "Unidade", "TipoItem", "Fonte", "QtdUnidade", "TreeType", "ItemClass", "CodGenero", "CodigoServicoFornecimento", "CodListServ", "AliqICMS", "Cest")
        SELECT ''' || REPLACE(:Computador, '''', '''''') || ''', ' || :Usuario || ', M."ItemCode", M."ItemCode", M."ItemName", N."NcmCode", COALESCE(M."InvntryUom", M."SalUnitMsr", ''''),
            CASE WHEN M."InvntItem" = ''N'' THEN ''09'' ELSE ''00'' END, CAST(COALESCE(M."ProductSrc", 0) AS VARCHAR(2)), 1, ''N'',
            CAST(COALESCE(M."ItemClass", ''2'') AS INTEGER), COALESCE(SUBSTRING(N."NcmCode", 1, 2), ''00''), S."ServiceCD", S."ServiceCD", COALESCE(M."U_B1SYS_SPEDICMSRate", 0), M."U_TX_CodigoCest"
        FROM "' || :Empresa || '"."OITM" M LEFT JOIN "' || :Empresa || '"."ONCM" N ON N."AbsEntry" = M."NCMCode" LEFT JOIN "' || :Empresa || '"."OSCD" S ON S."AbsEntry" = M."ISvcCode"';
    SELECT * FROM "Itens" WHERE "Computador" = :Computador AND "Usuario" = :Usuario;
END
