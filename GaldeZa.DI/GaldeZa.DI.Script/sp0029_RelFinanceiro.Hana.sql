CREATE PROCEDURE "Sp_RelFinanceiro" (IN Computador NVARCHAR(100), IN Usuario INTEGER, IN MatrizConsolidadora INTEGER, IN Entidade INTEGER, IN DataIni TIMESTAMP, IN DataFin TIMESTAMP, IN TemplateId INTEGER, IN SomenteVisao INTEGER)
LANGUAGE SQLSCRIPT AS
BEGIN
    -- O relatório financeiro do modelo (OFRC/FRC1) da empresa do SAP Business One da entidade (ou da matriz): por categoria, o saldo no fim
    -- do período (Amount), o saldo antes dele (Amount00), os débitos (Amount01) e os créditos (Amount02) do período, das contas da categoria.
    DECLARE Empresa NVARCHAR(128);
    SELECT MAX("CompanyDb") INTO Empresa FROM "Entidade" WHERE "ID" = CASE WHEN :Entidade > 0 THEN :Entidade ELSE :MatrizConsolidadora END;
    EXEC 'SELECT C."CatId", CAST(C."CatId" AS VARCHAR(20)) "CatCode", C."Name",
            COALESCE(SUM(CASE WHEN L."RefDate" <= ''' || :DataFin || ''' THEN L."Debit" - L."Credit" END), 0) "Amount",
            COALESCE(SUM(CASE WHEN L."RefDate" < ''' || :DataIni || ''' THEN L."Debit" - L."Credit" END), 0) "Amount00",
            COALESCE(SUM(CASE WHEN L."RefDate" BETWEEN ''' || :DataIni || ''' AND ''' || :DataFin || ''' THEN L."Debit" END), 0) "Amount01",
            COALESCE(SUM(CASE WHEN L."RefDate" BETWEEN ''' || :DataIni || ''' AND ''' || :DataFin || ''' THEN L."Credit" END), 0) "Amount02",
            COALESCE(C."GroupMask", 0) "GroupMask", COALESCE(C."NatAccount", '''') "NatAccount", COALESCE(C."Levels", 1) "Levels", C."TemplateId",
            COALESCE(C."Reversal", ''N'') "Reversal", COALESCE(C."Notes", '''') "Notes", COALESCE(C."FatherNum", 0) "FatherNum",
            COALESCE(C."VisOrder", 0) "VisOrder", COALESCE(MAX(A."AcctCode"), '''') "Account"
        FROM "' || :Empresa || '"."OFRC" C
        LEFT JOIN "' || :Empresa || '"."FRC1" A ON A."TemplateId" = C."TemplateId" AND A."CatId" = C."CatId"
        LEFT JOIN "' || :Empresa || '"."JDT1" L ON L."Account" = A."AcctCode"
        WHERE C."TemplateId" = ' || :TemplateId || '
        GROUP BY C."CatId", C."Name", C."GroupMask", C."NatAccount", C."Levels", C."TemplateId", C."Reversal", C."Notes", C."FatherNum", C."VisOrder"
        ORDER BY C."VisOrder"';
END
