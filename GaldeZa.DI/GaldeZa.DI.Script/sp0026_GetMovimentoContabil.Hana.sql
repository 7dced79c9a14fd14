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
    -- O plano de contas (OACT) nas mesmas contas, com o saldo anterior ao período, na tabela PlanoContas; só as contas analíticas com
    -- movimento no período (e as sintéticas), quando pedido.
    DELETE FROM "PlanoContas" WHERE "Computador" = :Computador AND "Usuario" = :Usuario;
    EXEC 'INSERT INTO "PlanoContas" ("Computador", "Usuario", "DataCadastro", "Entidade", "MatrizConsolidadora", "Account", "AccountName", "FatherNum",
            "GrpLine", "GroupMask", "PosTable", "Levels", "ActType", "SldAnterior", "NatAccount", "NaturezaReceita", "CodigoContaFormatCode", "CodigoContaAcctCode")
        SELECT ''' || REPLACE(:Computador, '''', '''''') || ''', ' || :Usuario || ', A."CreateDate", ' || :Entidade || ', ' || :MatrizConsolidadora || ', A."AcctCode", A."AcctName", A."FatherNum",
            A."GrpLine", A."GroupMask", A."Postable", A."Levels", A."ActType",
            COALESCE((SELECT SUM(S."Debit" - S."Credit") FROM "' || :Empresa || '"."JDT1" S WHERE S."Account" = A."AcctCode" AND S."RefDate" < ''' || :DataIni || '''), 0),
            A."U_TX_NatAccount", A."U_TX_NAT_REC", A."FormatCode", A."AcctCode"
        FROM "' || :Empresa || '"."OACT" A
        WHERE (COALESCE(''' || REPLACE(:AccountIni, '''', '''''') || ''', '''') = '''' OR A."AcctCode" >= ''' || REPLACE(:AccountIni, '''', '''''') || ''') AND (COALESCE(''' || REPLACE(:AccountFin, '''', '''''') || ''', '''') = '''' OR A."AcctCode" <= ''' || REPLACE(:AccountFin, '''', '''''') || ''')
          AND (' || IFNULL(:SomenteContasComMovimento, 0) || ' = 0 OR A."Postable" <> ''Y'' OR EXISTS (SELECT 1 FROM "MovContabil" M WHERE M."Account" = A."AcctCode"
            AND M."Computador" = ''' || REPLACE(:Computador, '''', '''''') || ''' AND M."Usuario" = ' || :Usuario || '))';
    SELECT * FROM "MovContabil" WHERE "Computador" = :Computador AND "Usuario" = :Usuario;
END
