CREATE PROCEDURE "Sp_GetMovimentoContabil" (IN Computador NVARCHAR(100), IN Usuario INTEGER, IN MatrizConsolidadora INTEGER, IN Entidade INTEGER, IN DataIni TIMESTAMP, IN DataFin TIMESTAMP, IN AccountIni NVARCHAR(30), IN AccountFin NVARCHAR(30), IN filtrarPelaDataDocumento INTEGER, IN SomenteContasComMovimento INTEGER)
LANGUAGE SQLSCRIPT AS
BEGIN
    -- As linhas dos lançamentos contábeis (OJDT/JDT1) da empresa do SAP Business One da entidade (ou da matriz) no período, pela data
    -- do lançamento (ou do documento) e nas contas entre AccountIni e AccountFin (vazias: todas), na tabela MovContabil.
    DECLARE Empresa NVARCHAR(128);
    SELECT MAX("CompanyDb") INTO Empresa FROM "Entidade" WHERE "ID" = CASE WHEN :Entidade > 0 THEN :Entidade ELSE :MatrizConsolidadora END;
    DELETE FROM "MovContabil" WHERE "Computador" = :Computador AND "Usuario" = :Usuario;
    EXEC 'INSERT INTO "MovContabil" ("Computador", "Usuario", "Entidade", "MatrizConsolidadora", "TransCode", "TransType", "TransID", "LineID",
            "Account", "Debit", "Credit", "ShortName", "LineMemo", "TaxDate", "RefDate", "DueDate", "ContraAct", "DebCred", "ProfitCode", "Project",
            "BalDueDeb", "BalDueCred", "Indicator")
        SELECT ''' || REPLACE(:Computador, '''', '''''') || ''', ' || :Usuario || ', ' || :Entidade || ', ' || :MatrizConsolidadora || ', J."TransCode", L."TransType", L."TransId", L."Line_ID", L."Account", L."Debit", L."Credit", L."ShortName", L."LineMemo",
            J."TaxDate", L."RefDate", L."DueDate", L."ContraAct", CASE WHEN L."Debit" <> 0 THEN ''D'' ELSE ''C'' END, L."ProfitCode", L."Project",
            L."BalDueDeb", L."BalDueCred", J."Indicator"
        FROM "' || :Empresa || '"."OJDT" J INNER JOIN "' || :Empresa || '"."JDT1" L ON L."TransId" = J."TransId"
        WHERE (CASE WHEN ' || :filtrarPelaDataDocumento || ' = 1 THEN J."TaxDate" ELSE J."RefDate" END) BETWEEN ''' || :DataIni || ''' AND ''' || :DataFin || '''
          AND (COALESCE(''' || REPLACE(:AccountIni, '''', '''''') || ''', '''') = '''' OR L."Account" >= ''' || REPLACE(:AccountIni, '''', '''''') || ''') AND (COALESCE(''' || REPLACE(:AccountFin, '''', '''''') || ''', '''') = '''' OR L."Account" <= ''' || REPLACE(:AccountFin, '''', '''''') || ''')';
    SELECT * FROM "MovContabil" WHERE "Computador" = :Computador AND "Usuario" = :Usuario;
END
