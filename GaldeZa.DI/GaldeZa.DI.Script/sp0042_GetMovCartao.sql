CREATE PROCEDURE Sp_GetMovimentoCartao (@Computador NVARCHAR(100), @Usuario INT, @Entidade INT, @DataIni DATETIME, @DataFin DATETIME)
AS
BEGIN
    -- Os recebimentos em cartão (ORCT/RCT3) da filial da entidade no período, na empresa do SAP Business One dela, na tabela MovCartao.
    SET NOCOUNT ON;
    DECLARE @Empresa NVARCHAR(128) = (SELECT MAX("CompanyDb") FROM "Entidade" WHERE "ID" = @Entidade);
    DELETE FROM "MovCartao" WHERE "Computador" = @Computador AND "Usuario" = @Usuario AND "Entidade" = @Entidade;
    DECLARE @Sql NVARCHAR(MAX);
    SET @Sql = N'INSERT INTO "MovCartao" ("Computador", "Usuario", "Entidade", "AbsId", "CreditCard", "CardName", "CrTypeCode", "PayDate", "CreditSum",
            "RctAbs", "RcptLineId", "CreditAcct", "CardCode", "CreateDate")
        SELECT @Computador, @Usuario, E."ID", P."DocEntry", K."CreditCard", O."CardName", K."CrTypeCode", P."DocDate", K."CreditSum", P."DocEntry", K."LineID",
            K."CreditAcct", P."CardCode", P."DocDate"
        FROM [' + @Empresa + N'].dbo."ORCT" P
        INNER JOIN "Entidade" E ON E."ID" = @Entidade AND COALESCE(P."BPLId", 0) = COALESCE(E."BusinessPlaceId", 0)
        INNER JOIN [' + @Empresa + N'].dbo."RCT3" K ON K."DocNum" = P."DocEntry"
        LEFT JOIN [' + @Empresa + N'].dbo."OCRC" O ON O."CreditCard" = K."CreditCard"
        WHERE P."Canceled" <> ''Y'' AND P."DocDate" BETWEEN @DataIni AND @DataFin';
    EXEC sp_executesql @Sql,
        N'@Computador NVARCHAR(100), @Usuario INT, @Entidade INT, @DataIni DATETIME, @DataFin DATETIME',
        @Computador, @Usuario, @Entidade, @DataIni, @DataFin;
    SELECT * FROM "MovCartao" WHERE "Computador" = @Computador AND "Usuario" = @Usuario AND "Entidade" = @Entidade;
END
