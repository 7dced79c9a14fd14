CREATE PROCEDURE sp_GetMunicipio (@Computador NVARCHAR(100), @Usuario INT, @Entidade INT)
AS
BEGIN
    -- Os municípios da empresa do SAP Business One da entidade (OCNT), com o nome do país, na tabela Municipio.
    SET NOCOUNT ON;
    DECLARE @Empresa NVARCHAR(128) = (SELECT MAX("CompanyDb") FROM "Entidade" WHERE "ID" = @Entidade);
    DELETE FROM "Municipio" WHERE "Computador" = @Computador AND "Usuario" = @Usuario;
    DECLARE @Sql NVARCHAR(MAX);
    SET @Sql = N'INSERT INTO "Municipio" ("Computador", "Usuario", "ID", "State", "Municipio", "CodigoIBGE", "NomePais")
        SELECT @Computador, @Usuario, C."AbsId", C."State", C."Name", C."IbgeCode", UPPER(P."Name")
        FROM [' + @Empresa + N'].dbo."OCNT" C LEFT JOIN [' + @Empresa + N'].dbo."OCRY" P ON P."Code" = C."Country"';
    EXEC sp_executesql @Sql,
        N'@Computador NVARCHAR(100), @Usuario INT, @Entidade INT',
        @Computador, @Usuario, @Entidade;
    SELECT * FROM "Municipio" WHERE "Computador" = @Computador AND "Usuario" = @Usuario;
END
