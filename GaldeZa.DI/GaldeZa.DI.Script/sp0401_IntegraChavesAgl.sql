CREATE PROCEDURE Sp_IntegraChavesAgl (@Entidade INT)
AS
BEGIN
    -- As chaves das NF-e autorizadas (cStat 100 ou 150) que o AGL/Tax4All emitiu com o CNPJ da entidade, gravadas no banco das notas (Process do
    -- DBInvOne ou, na nuvem, da empresa: Entidade.GetDbInvName) como as da importação do Skill: o lote (entidade, tipo e documento) e a situação 4.
    SET NOCOUNT ON;
    DECLARE @Banco NVARCHAR(128), @Cnpj NVARCHAR(32);
    SELECT @Banco = MAX(CASE WHEN "IsCloud" = 1 THEN "CompanyDb" ELSE 'DBInvOne' END), @Cnpj = MAX("CNPJ") FROM "Entidade" WHERE "ID" = @Entidade;
    DECLARE @Sql NVARCHAR(MAX);
    SET @Sql = N'INSERT INTO [' + @Banco + N'].dbo."Process" ("BatchId", "CompanyId", "DocType", "DocEntry", "CreateDate", "KeyNfe", "StatusId")
        SELECT CAST(@Entidade AS NVARCHAR(10)) + CAST(A."ObjType" AS NVARCHAR(20)) + CAST(A."DocEntry" AS NVARCHAR(10)), @Entidade, A."ObjType", A."DocEntry", A."DataEmissao", A."ChaveAcesso", 4
        FROM [SBO_Tax4All].dbo."NFe" A
        WHERE A."CNPJ" = @Cnpj AND A."cStat" IN (100, 150) AND LEN(A."ChaveAcesso") = 44
        AND NOT EXISTS (SELECT 1 FROM [' + @Banco + N'].dbo."Process" P WHERE P."CompanyId" = @Entidade AND P."DocType" = A."ObjType" AND P."DocEntry" = A."DocEntry")';
    EXEC sp_executesql @Sql, N'@Entidade INT, @Cnpj NVARCHAR(32)', @Entidade, @Cnpj;
END
