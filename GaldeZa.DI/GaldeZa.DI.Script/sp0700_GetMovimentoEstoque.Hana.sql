CREATE PROCEDURE "Sp_GetMovimentoEstoque" (IN Computador NVARCHAR(100), IN Usuario INTEGER, IN Entidade INTEGER, IN DataInicio TIMESTAMP, IN DataFim TIMESTAMP)
LANGUAGE SQLSCRIPT AS
BEGIN
    -- As movimentações do diário de estoque (OINM) entre as datas, item a item e depósito a depósito da filial da entidade (OWHS.BPLid; todos, sem filial), em poder do informante, na tabela MovimentoDeEstoque,
    -- com a descrição, o NCM e a unidade dos itens (tabela Itens de sp_GetItens) e o tipo do item pelo tipo de material (OITM.MatType).
    DECLARE Empresa NVARCHAR(128);
    SELECT MAX("CompanyDb") INTO Empresa FROM "Entidade" WHERE "ID" = :Entidade;
    DELETE FROM "MovimentoDeEstoque" WHERE "Computador" = :Computador AND "Usuario" = :Usuario;
    EXEC 'INSERT INTO "MovimentoDeEstoque" ("Computador", "Usuario", "Entidade", "DocBase", "TransType", "Deposito", "DescDeposito", "CodPropriedade", "Propriedade",
            "Item", "Descricao", "TipoItem", "Ncm", "Unidade", "QtdEntrada", "QtdSaida", "VlTotal")
        SELECT ''' || REPLACE(:Computador, '''', '''''') || ''', ' || :Usuario || ', ' || :Entidade || ', S."CreatedBy", S."TransType", S."Warehouse", W."WhsName", ''1'', ''Em poder do informante'',
            S."ItemCode", M."ItemName", CASE WHEN M."MatType" BETWEEN 1 AND 6 THEN CAST(M."MatType" AS VARCHAR(1)) ELSE ''0'' END,
            I."Ncm", COALESCE(I."Unidade", M."InvntryUom", ''''), COALESCE(S."InQty", 0), COALESCE(S."OutQty", 0), 0
        FROM "' || :Empresa || '"."OINM" S
        INNER JOIN "' || :Empresa || '"."OITM" M ON M."ItemCode" = S."ItemCode"
        LEFT JOIN "' || :Empresa || '"."OWHS" W ON W."WhsCode" = S."Warehouse"
        LEFT JOIN "Itens" I ON I."ItemCode" = S."ItemCode" AND I."Computador" = ''' || REPLACE(:Computador, '''', '''''') || ''' AND I."Usuario" = ' || :Usuario || '
        WHERE S."DocDate" BETWEEN ''' || :DataInicio || ''' AND ''' || :DataFim || ''' AND EXISTS (SELECT 1 FROM "Entidade" E WHERE E."ID" = ' || :Entidade || ' AND (COALESCE(E."BusinessPlaceId", 0) = 0 OR W."BPLid" = E."BusinessPlaceId"))';
    SELECT * FROM "MovimentoDeEstoque" WHERE "Computador" = :Computador AND "Usuario" = :Usuario;
END
