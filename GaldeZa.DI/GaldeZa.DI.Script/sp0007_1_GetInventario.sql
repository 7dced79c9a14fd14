CREATE PROCEDURE Sp_GetInventario (@Computador NVARCHAR(100), @Usuario INT, @Entidade INT, @Data DATETIME)
AS
BEGIN
    -- O saldo de cada item por depósito da filial da entidade (OWHS.BPLid; todos, sem filial) na data (entradas menos saídas do diário de estoque OINM até a data), em poder do informante,
    -- na tabela Inventario, com a descrição, o NCM e a unidade dos itens (tabela Itens de sp_GetItens) e o tipo do item pelo tipo de material (OITM.MatType).
    SET NOCOUNT ON;
    DECLARE @Empresa NVARCHAR(128) = (SELECT MAX("CompanyDb") FROM "Entidade" WHERE "ID" = @Entidade);
    DELETE FROM "Inventario" WHERE "Computador" = @Computador AND "Usuario" = @Usuario;
    DECLARE @Sql NVARCHAR(MAX);
    SET @Sql = N'INSERT INTO "Inventario" ("Computador", "Usuario", "Entidade", "Deposito", "DescDeposito", "CodPropriedade", "Propriedade", "Item", "Descricao", "TipoItem", "Ncm", "Unidade", "Qtd", "VlTotal")
        SELECT @Computador, @Usuario, @Entidade, S."Warehouse", MAX(W."WhsName"), ''1'', ''Em poder do informante'',
            S."ItemCode", MAX(M."ItemName"), MAX(CASE WHEN M."MatType" BETWEEN 1 AND 6 THEN CAST(M."MatType" AS VARCHAR(1)) ELSE ''0'' END),
            MAX(I."Ncm"), MAX(COALESCE(I."Unidade", M."InvntryUom", '''')), SUM(COALESCE(S."InQty", 0) - COALESCE(S."OutQty", 0)), 0
        FROM [' + @Empresa + N'].dbo."OINM" S
        INNER JOIN [' + @Empresa + N'].dbo."OITM" M ON M."ItemCode" = S."ItemCode"
        LEFT JOIN [' + @Empresa + N'].dbo."OWHS" W ON W."WhsCode" = S."Warehouse"
        LEFT JOIN "Itens" I ON I."ItemCode" = S."ItemCode" AND I."Computador" = @Computador AND I."Usuario" = @Usuario
        WHERE S."DocDate" <= @Data AND EXISTS (SELECT 1 FROM "Entidade" E WHERE E."ID" = @Entidade AND (COALESCE(E."BusinessPlaceId", 0) = 0 OR W."BPLid" = E."BusinessPlaceId"))
        GROUP BY S."ItemCode", S."Warehouse"';
    EXEC sp_executesql @Sql,
        N'@Computador NVARCHAR(100), @Usuario INT, @Entidade INT, @Data DATETIME',
        @Computador, @Usuario, @Entidade, @Data;
    SELECT * FROM "Inventario" WHERE "Computador" = @Computador AND "Usuario" = @Usuario;
END
