CREATE PROCEDURE Sp_GetModeloFinanceiroFormato (@Computador NVARCHAR(100), @Usuario INT, @Entidade INT, @TemplateId INT)
AS
BEGIN
    -- As contas de cada categoria do modelo de relatório financeiro (OFRC/FRC1) da empresa do SAP Business One da entidade, na tabela ModeloFinanceiroConta.
    SET NOCOUNT ON;
    DECLARE @Empresa NVARCHAR(128) = (SELECT MAX("CompanyDb") FROM "Entidade" WHERE "ID" = @Entidade);
    DELETE FROM "ModeloFinanceiroConta" WHERE "Computador" = @Computador AND "Usuario" = @Usuario;
    DECLARE @Sql NVARCHAR(MAX);
    SET @Sql = N'INSERT INTO "ModeloFinanceiroConta" ("Computador", "Usuario", "CatId", "TemplateId", "AcctCode", "VisOrder", "CatCode")
        SELECT @Computador, @Usuario, C."CatId", C."TemplateId", A."AcctCode", C."VisOrder", CAST(C."CatId" AS VARCHAR(20))
        FROM [' + @Empresa + N'].dbo."OFRC" C INNER JOIN [' + @Empresa + N'].dbo."FRC1" A ON A."TemplateId" = C."TemplateId" AND A."CatId" = C."CatId"
        WHERE C."TemplateId" = @TemplateId';
    EXEC sp_executesql @Sql,
        N'@Computador NVARCHAR(100), @Usuario INT, @Entidade INT, @TemplateId INT',
        @Computador, @Usuario, @Entidade, @TemplateId;
    SELECT * FROM "ModeloFinanceiroConta" WHERE "Computador" = @Computador AND "Usuario" = @Usuario;
END
