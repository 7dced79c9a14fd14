CREATE PROCEDURE sp_GetItens (@Computador NVARCHAR(100), @Usuario INT, @Entidade INT)
AS
BEGIN
    -- Os itens da empresa do SAP Business One da entidade (OITM), com o NCM, na tabela Itens: os de estoque como mercadoria (00), os outros como serviço (09);
    -- a classe do item (1 serviço, 2 material) e o gênero (os dois primeiros dígitos do NCM; 00, serviço, sem NCM).
    SET NOCOUNT ON;
    DECLARE @Empresa NVARCHAR(128) = (SELECT MAX("CompanyDb") FROM "Entidade" WHERE "ID" = @Entidade);
    DELETE FROM "Itens" WHERE "Computador" = @Computador AND "Usuario" = @Usuario;
    DECLARE @Sql NVARCHAR(MAX);
    SET @Sql = N'INSERT INTO "Itens" ("Computador", "Usuario", "Item", "ItemCode", "Descricao", "Ncm", "Unidade", "TipoItem", "Fonte", "QtdUnidade", "TreeType", "ItemClass", "CodGenero", "CodigoServicoFornecimento", "CodListServ", "AliqICMS", "Cest")
        SELECT @Computador, @Usuario, M."ItemCode", M."ItemCode", M."ItemName", N."NcmCode", COALESCE(M."InvntryUom", M."SalUnitMsr", ''''),
            CASE WHEN M."InvntItem" = ''N'' THEN ''09'' ELSE ''00'' END, CAST(COALESCE(M."ProductSrc", 0) AS VARCHAR(2)), 1, ''N'',
            CAST(COALESCE(M."ItemClass", ''2'') AS INTEGER), COALESCE(SUBSTRING(N."NcmCode", 1, 2), ''00''), S."ServiceCD", S."ServiceCD", COALESCE(M."U_B1SYS_SPEDICMSRate", 0), M."U_TX_CodigoCest"
        FROM [' + @Empresa + N'].dbo."OITM" M LEFT JOIN [' + @Empresa + N'].dbo."ONCM" N ON N."AbsEntry" = M."NCMCode" LEFT JOIN [' + @Empresa + N'].dbo."OSCD" S ON S."AbsEntry" = M."ISvcCode"';
    EXEC sp_executesql @Sql,
        N'@Computador NVARCHAR(100), @Usuario INT, @Entidade INT',
        @Computador, @Usuario, @Entidade;
    SELECT * FROM "Itens" WHERE "Computador" = @Computador AND "Usuario" = @Usuario;
END
