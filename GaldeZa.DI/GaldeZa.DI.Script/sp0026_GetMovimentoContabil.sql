CREATE PROCEDURE Sp_GetMovimentoContabil (@Computador NVARCHAR(100), @Usuario INT, @MatrizConsolidadora INT, @Entidade INT, @DataIni DATETIME, @DataFin DATETIME, @AccountIni NVARCHAR(30), @AccountFin NVARCHAR(30), @filtrarPelaDataDocumento INT, @SomenteContasComMovimento INT)
AS
BEGIN
    -- As linhas dos lançamentos contábeis (OJDT/JDT1) da empresa do SAP Business One da entidade (ou da matriz) no período, pela data
    -- do lançamento (ou do documento) e nas contas entre AccountIni e AccountFin (vazias: todas), na tabela MovContabil.
    SET NOCOUNT ON;
    DECLARE @Empresa NVARCHAR(128) = (SELECT MAX("CompanyDb") FROM "Entidade" WHERE "ID" = CASE WHEN @Entidade > 0 THEN @Entidade ELSE @MatrizConsolidadora END);
    DELETE FROM "MovContabil" WHERE "Computador" = @Computador AND "Usuario" = @Usuario;
    DECLARE @Sql NVARCHAR(MAX);
    SET @Sql = N'INSERT INTO "MovContabil" ("Computador", "Usuario", "Entidade", "MatrizConsolidadora", "TransCode", "TransType", "TransID", "LineID",
            "Account", "Debit", "Credit", "ShortName", "LineMemo", "TaxDate", "RefDate", "DueDate", "ContraAct", "DebCred", "ProfitCode", "Project",
            "BalDueDeb", "BalDueCred", "Indicator")
        SELECT @Computador, @Usuario, @Entidade, @MatrizConsolidadora, J."TransCode", L."TransType", L."TransId", L."Line_ID", L."Account", L."Debit", L."Credit", L."ShortName", L."LineMemo",
            J."TaxDate", L."RefDate", L."DueDate", L."ContraAct", CASE WHEN L."Debit" <> 0 THEN ''D'' ELSE ''C'' END, L."ProfitCode", L."Project",
            L."BalDueDeb", L."BalDueCred", J."Indicator"
        FROM [' + @Empresa + N'].dbo."OJDT" J INNER JOIN [' + @Empresa + N'].dbo."JDT1" L ON L."TransId" = J."TransId"
        WHERE (CASE WHEN @filtrarPelaDataDocumento = 1 THEN J."TaxDate" ELSE J."RefDate" END) BETWEEN @DataIni AND @DataFin
          AND (COALESCE(@AccountIni, '''') = '''' OR L."Account" >= @AccountIni) AND (COALESCE(@AccountFin, '''') = '''' OR L."Account" <= @AccountFin)';
    EXEC sp_executesql @Sql,
        N'@Computador NVARCHAR(100), @Usuario INT, @MatrizConsolidadora INT, @Entidade INT, @DataIni DATETIME, @DataFin DATETIME, @AccountIni NVARCHAR(30), @AccountFin NVARCHAR(30), @filtrarPelaDataDocumento INT, @SomenteContasComMovimento INT',
        @Computador, @Usuario, @MatrizConsolidadora, @Entidade, @DataIni, @DataFin, @AccountIni, @AccountFin, @filtrarPelaDataDocumento, @SomenteContasComMovimento;
    SELECT * FROM "MovContabil" WHERE "Computador" = @Computador AND "Usuario" = @Usuario;
END
