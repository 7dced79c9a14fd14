CREATE PROCEDURE sp_GetUnidades (@Computador NVARCHAR(100), @Usuario INT, @Entidade INT)
AS
BEGIN
    -- As unidades de medida dos itens e das linhas das notas da empresa do SAP Business One da entidade, na tabela Unidades.
    SET NOCOUNT ON;
    DECLARE @Empresa NVARCHAR(128) = (SELECT MAX("CompanyDb") FROM "Entidade" WHERE "ID" = @Entidade);
    DELETE FROM "Unidades" WHERE "Computador" = @Computador AND "Usuario" = @Usuario AND "Entidade" = @Entidade;
    DECLARE @Sql NVARCHAR(MAX);
    SET @Sql = N'INSERT INTO "Unidades" ("Computador", "Usuario", "Entidade", "Unidade", "Descricao")
        SELECT DISTINCT @Computador, @Usuario, @Entidade, U."Unidade", U."Unidade"
        FROM (SELECT "InvntryUom" "Unidade" FROM [' + @Empresa + N'].dbo."OITM" UNION SELECT "unitMsr" FROM (SELECT * FROM [' + @Empresa + N'].dbo."INV1" D UNION ALL SELECT * FROM [' + @Empresa + N'].dbo."RPC1" D UNION ALL SELECT * FROM [' + @Empresa + N'].dbo."PCH1" D UNION ALL SELECT * FROM [' + @Empresa + N'].dbo."RIN1" D) D) U
        WHERE U."Unidade" IS NOT NULL AND U."Unidade" <> ''''';
    EXEC sp_executesql @Sql,
        N'@Computador NVARCHAR(100), @Usuario INT, @Entidade INT',
        @Computador, @Usuario, @Entidade;
    SELECT * FROM "Unidades" WHERE "Computador" = @Computador AND "Usuario" = @Usuario AND "Entidade" = @Entidade;
END
