CREATE PROCEDURE "GetRetPisCofins" (IN Computador NVARCHAR(100), IN Usuario INTEGER, IN Entidade INTEGER, IN DataIni TIMESTAMP, IN DataFin TIMESTAMP)
LANGUAGE SQLSCRIPT AS
BEGIN
    -- As retenções na fonte de PIS, COFINS, CSLL e IR (INV5, pelo tipo da retenção OWHT/OWTT) nas notas de saída da filial da entidade no
    -- período, na empresa do SAP Business One dela, na tabela RetencoesPisCofins: uma linha por nota, com a natureza da retenção (U_TX_NatRet)
    -- e o código da receita (OffClCode) do código de retenção (OWHT).
    DECLARE Empresa NVARCHAR(128);
    SELECT MAX("CompanyDb") INTO Empresa FROM "Entidade" WHERE "ID" = :Entidade;
    DELETE FROM "RetencoesPisCofins" WHERE "Computador" = :Computador AND "Usuario" = :Usuario AND "Entidade" = :Entidade;
    EXEC 'INSERT INTO "RetencoesPisCofins" ("Computador", "Usuario", "Entidade", "RazaoSocial", "ObjType", "DocEntry", "Serial", "Cardcode", "CardName",
            "IndicadorNatureza", "DtRetencao", "BaseRet", "TotalRet", "CodigoReceita", "CNPJ", "VLRetPis", "VLRetCofins", "VLRetCsll", "VLRetIr", "IndDec")
        SELECT ''' || REPLACE(:Computador, '''', '''''') || ''', ' || :Usuario || ', E."ID", E."RazaoSocial", 13, H."DocEntry", CAST(H."Serial" AS VARCHAR(30)), H."CardCode", H."CardName", MAX(W."U_TX_NatRet"), H."DocDate",
            MAX(R."TaxbleAmnt"), SUM(R."WTAmnt"), MAX(W."OffClCode"), MAX(X."TaxId0"),
            SUM(CASE WHEN T."Name" = ''PIS'' THEN R."WTAmnt" ELSE 0 END), SUM(CASE WHEN T."Name" = ''COFINS'' THEN R."WTAmnt" ELSE 0 END),
            SUM(CASE WHEN T."Name" = ''CSLL'' THEN R."WTAmnt" ELSE 0 END), SUM(CASE WHEN T."Name" = ''IR'' THEN R."WTAmnt" ELSE 0 END), ''0''
        FROM "' || :Empresa || '"."OINV" H
        INNER JOIN "Entidade" E ON E."ID" = ' || :Entidade || ' AND COALESCE(H."BPLId", 0) = COALESCE(E."BusinessPlaceId", 0)
        INNER JOIN "' || :Empresa || '"."INV5" R ON R."AbsEntry" = H."DocEntry"
        INNER JOIN "' || :Empresa || '"."OWHT" W ON W."WTCode" = R."WTCode"
        INNER JOIN "' || :Empresa || '"."OWTT" T ON T."WTTypeId" = W."WTTypeId"
        LEFT JOIN "' || :Empresa || '"."INV12" X ON X."DocEntry" = H."DocEntry"
        WHERE H."CANCELED" NOT IN (''Y'', ''C'') AND H."DocDate" BETWEEN ''' || :DataIni || ''' AND ''' || :DataFin || ''' AND T."Name" IN (''PIS'', ''COFINS'', ''CSLL'', ''IR'')
        GROUP BY E."ID", E."RazaoSocial", H."DocEntry", H."Serial", H."CardCode", H."CardName", H."DocDate"';
    SELECT * FROM "RetencoesPisCofins" WHERE "Computador" = :Computador AND "Usuario" = :Usuario AND "Entidade" = :Entidade;
END
