CREATE PROCEDURE sp_GetHistoricoPadrao (@Computador NVARCHAR(100), @Usuario INT, @Entidade INT)
AS
BEGIN
    -- Os códigos de transação dos lançamentos (OTRC) da empresa do SAP Business One da entidade, como históricos padrão.
    SET NOCOUNT ON;
    DECLARE @Empresa NVARCHAR(128) = (SELECT MAX("CompanyDb") FROM "Entidade" WHERE "ID" = @Entidade);
    DELETE FROM "HistoricoPadrao" WHERE "Computador" = @Computador AND "Usuario" = @Usuario AND "Entidade" = @Entidade;
    DECLARE @Sql NVARCHAR(MAX);
    SET @Sql = N'INSERT INTO "HistoricoPadrao" ("Computador", "Usuario", "Entidade", "CodigoHistorico", "DescricaoHistorico")
        SELECT @Computador, @Usuario, @Entidade, T."TrnsCode", T."TrnsCodDsc" FROM [' + @Empresa + N'].dbo."OTRC" T';
    EXEC sp_executesql @Sql,
        N'@Computador NVARCHAR(100), @Usuario INT, @Entidade INT',
        @Computador, @Usuario, @Entidade;
    SELECT * FROM "HistoricoPadrao" WHERE "Computador" = @Computador AND "Usuario" = @Usuario AND "Entidade" = @Entidade;
END
