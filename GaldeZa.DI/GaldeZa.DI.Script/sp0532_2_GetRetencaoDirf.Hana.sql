CREATE PROCEDURE "GetRetencaoDirf" (IN Computador NVARCHAR(200), IN Usuario INTEGER, IN Entidade INTEGER, IN DataIni TIMESTAMP, IN DataFin TIMESTAMP, IN TipoData INTEGER)
LANGUAGE SQLSCRIPT AS
BEGIN
    -- O IR retido na fonte (PCH5, pelo tipo da retenção OWHT/OWTT) nas notas de entrada da filial da entidade no período, na empresa do
    -- SAP Business One dela, na tabela RetencoesDirf: uma linha por nota e código de receita. TipoData 1: pela data do documento; senão
    -- pela data de lançamento.
    DECLARE Empresa NVARCHAR(128);
    SELECT MAX("CompanyDb") INTO Empresa FROM "Entidade" WHERE "ID" = :Entidade;
    DELETE FROM "RetencoesDirf" WHERE "Computador" = :Computador AND "Usuario" = :Usuario AND "Entidade" = :Entidade;
    EXEC 'INSERT INTO "RetencoesDirf" ("Computador", "Usuario", "Entidade", "ObjType", "DocEntry", "Serial", "Cardcode", "CardName", "IndicadorNatureza",
            "DtRetencao", "BaseIr", "TotalIr", "CodigoReceita", "CNPJ", "CPF", "IndDec", "PrjCode")
        SELECT ''' || REPLACE(:Computador, '''', '''''') || ''', ' || :Usuario || ', E."ID", 18, H."DocEntry", H."Serial", H."CardCode", H."CardName", ''0'',
            CASE WHEN ' || :TipoData || ' = 1 THEN H."TaxDate" ELSE H."DocDate" END, SUM(R."TaxbleAmnt"), SUM(R."WTAmnt"), W."OffClCode",
            MAX(X."TaxId0"), MAX(X."TaxId4"), ''0'', H."Project"
        FROM "' || :Empresa || '"."OPCH" H
        INNER JOIN "Entidade" E ON E."ID" = ' || :Entidade || ' AND COALESCE(H."BPLId", 0) = COALESCE(E."BusinessPlaceId", 0)
        INNER JOIN "' || :Empresa || '"."PCH5" R ON R."AbsEntry" = H."DocEntry"
        INNER JOIN "' || :Empresa || '"."OWHT" W ON W."WTCode" = R."WTCode"
        INNER JOIN "' || :Empresa || '"."OWTT" T ON T."WTTypeId" = W."WTTypeId"
        LEFT JOIN "' || :Empresa || '"."PCH12" X ON X."DocEntry" = H."DocEntry"
        WHERE H."CANCELED" NOT IN (''Y'', ''C'') AND T."Name" = ''IR''
            AND (CASE WHEN ' || :TipoData || ' = 1 THEN H."TaxDate" ELSE H."DocDate" END) BETWEEN ''' || :DataIni || ''' AND ''' || :DataFin || '''
        GROUP BY E."ID", H."DocEntry", H."Serial", H."CardCode", H."CardName", H."TaxDate", H."DocDate", H."Project", W."OffClCode"';
    SELECT * FROM "RetencoesDirf" WHERE "Computador" = :Computador AND "Usuario" = :Usuario AND "Entidade" = :Entidade;
END
