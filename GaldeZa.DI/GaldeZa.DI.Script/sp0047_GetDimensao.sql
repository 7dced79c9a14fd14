CREATE PROCEDURE Sp_GetDimensao (@Computador NVARCHAR(100), @Usuario INT, @Entidade INT)
AS
BEGIN
    -- As regras de distribuição (centros de custo, OOCR) da empresa do SAP Business One da entidade, na tabela Dimensao.
    SET NOCOUNT ON;
    DECLARE @Empresa NVARCHAR(128) = (SELECT MAX("CompanyDb") FROM "Entidade" WHERE "ID" = @Entidade);
    DELETE FROM "Dimensao" WHERE "Computador" = @Computador AND "Usuario" = @Usuario;
    DECLARE @Sql NVARCHAR(MAX);
    SET @Sql = N'INSERT INTO "Dimensao" ("Computador", "Usuario", "OcrCode", "OcrName", "OcrTotal", "Direct")
        SELECT @Computador, @Usuario, R."OcrCode", R."OcrName", R."OcrTotal", R."Direct" FROM [' + @Empresa + N'].dbo."OOCR" R';
    EXEC sp_executesql @Sql,
        N'@Computador NVARCHAR(100), @Usuario INT, @Entidade INT',
        @Computador, @Usuario, @Entidade;
    SELECT * FROM "Dimensao" WHERE "Computador" = @Computador AND "Usuario" = @Usuario;
END
