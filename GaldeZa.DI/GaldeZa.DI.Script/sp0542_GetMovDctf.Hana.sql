CREATE PROCEDURE "GetMovDCTF" (IN Computador NVARCHAR(200), IN Usuario INTEGER, IN Entidade INTEGER, IN TipoDt INTEGER, IN DataIni TIMESTAMP, IN DataFin TIMESTAMP, IN OrigemProcesso INTEGER)
LANGUAGE SQLSCRIPT AS
BEGIN
    -- Os débitos de tributos retidos na fonte (PCH5, pelo tipo da retenção OWHT/OWTT) nas notas de entrada da filial da entidade no período,
    -- na empresa do SAP Business One dela, na tabela DctfMovimento: uma linha por nota e código de receita, no grupo do IRRF (02) ou no das
    -- contribuições retidas (11: PIS, COFINS, CSLL), com vencimento no dia 20 do mês seguinte. TipoDt 1: pela data do documento; senão
    -- pela data de lançamento.
    DECLARE Empresa NVARCHAR(128);
    SELECT MAX("CompanyDb") INTO Empresa FROM "Entidade" WHERE "ID" = :Entidade;
    DELETE FROM "DctfMovimento" WHERE "Computador" = :Computador AND "Usuario" = :Usuario AND "Entidade" = :Entidade;
    EXEC 'INSERT INTO "DctfMovimento" ("Computador", "Usuario", "Entidade", "ObjType", "DocEntry", "Serial", "CardCode", "CardName", "Cnpj", "Cpf",
            "CodigoReceita", "PeriodoApuracao", "ValorDebitoApuracao", "DtVencimento", "PrjCode", "TipoRegistro", "OrigemProcesso", "OrigemIbge")
        SELECT ''' || REPLACE(:Computador, '''', '''''') || ''', ' || :Usuario || ', E."ID", 18, H."DocEntry", H."Serial", H."CardCode", H."CardName",
            MAX(X."TaxId0"), MAX(X."TaxId4"), W."OffClCode", D."Data", SUM(R."WTAmnt"),
            ADD_DAYS(ADD_MONTHS(ADD_DAYS(D."Data", 1 - DAYOFMONTH(D."Data")), 1), 19), H."Project",
            CASE WHEN T."Name" = ''IR'' THEN ''02'' ELSE ''11'' END, ' || :OrigemProcesso || ', H."U_TX_OrigemIbge"
        FROM "' || :Empresa || '"."OPCH" H
        INNER JOIN (SELECT "DocEntry", CASE WHEN ' || :TipoDt || ' = 1 THEN "TaxDate" ELSE "DocDate" END "Data" FROM "' || :Empresa || '"."OPCH") D ON D."DocEntry" = H."DocEntry"
        INNER JOIN "Entidade" E ON E."ID" = ' || :Entidade || ' AND COALESCE(H."BPLId", 0) = COALESCE(E."BusinessPlaceId", 0)
        INNER JOIN "' || :Empresa || '"."PCH5" R ON R."AbsEntry" = H."DocEntry"
        INNER JOIN "' || :Empresa || '"."OWHT" W ON W."WTCode" = R."WTCode"
        INNER JOIN "' || :Empresa || '"."OWTT" T ON T."WTTypeId" = W."WTTypeId"
        LEFT JOIN "' || :Empresa || '"."PCH12" X ON X."DocEntry" = H."DocEntry"
        WHERE H."CANCELED" NOT IN (''Y'', ''C'') AND D."Data" BETWEEN ''' || :DataIni || ''' AND ''' || :DataFin || ''' AND T."Name" IN (''IR'', ''PIS'', ''COFINS'', ''CSLL'')
        GROUP BY E."ID", H."DocEntry", H."Serial", H."CardCode", H."CardName", H."Project", H."U_TX_OrigemIbge", D."Data", W."OffClCode", T."Name"';
    SELECT * FROM "DctfMovimento" WHERE "Computador" = :Computador AND "Usuario" = :Usuario AND "Entidade" = :Entidade;
END
