CREATE PROCEDURE "Sp_GetInventario" (IN Computador NVARCHAR(100), IN Usuario INTEGER, IN Entidade INTEGER, IN Data TIMESTAMP)
LANGUAGE SQLSCRIPT AS
BEGIN
    -- O saldo de cada item por depósito da filial da entidade (OWHS.BPLid; todos, sem filial) na data (entradas menos saídas do diário de estoque OINM até a data), em poder do informante,
    -- na tabela Inventario, com a descrição, o NCM e a unidade dos itens (tabela Itens de sp_GetItens) e o tipo do item pelo tipo de material (OITM.MatType).
    DECLARE Empresa NVARCHAR(128);
    SELECT MAX("CompanyDb") INTO Empresa FROM "Entidade" WHERE "ID" = :Entidade;
    DELETE FROM "Inventario" WHERE "Computador" = :Computador AND "Usuario" = :Usuario;
    EXEC 'INSERT INTO "Inventario" ("Computador", "Usuario", "Entidade", "Deposito", "DescDeposito", "CodPropriedade", "Propriedade", "Item", "Descricao", "TipoItem", "Ncm", "Unidade", "Qtd", "VlTotal")
        SELECT ''' || REPLACE(:Computador, '''', '''''') || ''', ' || :Usuario || ', ' || :Entidade || ', S."Warehouse", MAX(W."WhsName"), ''1'', ''Em poder do informante'',
            S."ItemCode", MAX(M."ItemName"), MAX(CASE WHEN M."MatType" BETWEEN 1 AND 6 THEN CAST(M."MatType" AS VARCHAR(1)) ELSE ''0'' END),
            MAX(I."Ncm"), MAX(COALESCE(I."Unidade", M."InvntryUom", '''')), SUM(COALESCE(S."InQty", 0) - COALESCE(S."OutQty", 0)), 0
        FROM "' || :Empresa || '"."OINM" S
        INNER JOIN "' || :Empresa || '"."OITM" M ON M."ItemCode" = S."ItemCode"
        LEFT JOIN "' || :Empresa || '"."OWHS" W ON W."WhsCode" = S."Warehouse"
        LEFT JOIN "Itens" I ON I."ItemCode" = S."ItemCode" AND I."Computador" = ''' || REPLACE(:Computador, '''', '''''') || ''' AND I."Usuario" = ' || :Usuario || '
        WHERE S."DocDate" <= ''' || :Data || ''' AND EXISTS (SELECT 1 FROM "Entidade" E WHERE E."ID" = ' || :Entidade || ' AND (COALESCE(E."BusinessPlaceId", 0) = 0 OR W."BPLid" = E."BusinessPlaceId"))
        GROUP BY S."ItemCode", S."Warehouse"';
    SELECT * FROM "Inventario" WHERE "Computador" = :Computador AND "Usuario" = :Usuario;
END
