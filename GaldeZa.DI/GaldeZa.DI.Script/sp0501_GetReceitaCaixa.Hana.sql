CREATE PROCEDURE "GetReceitaCaixa" (IN Computador NVARCHAR(100), IN Usuario INTEGER, IN Entidade INTEGER, IN TipoDt INTEGER, IN DataIni TIMESTAMP, IN DataFin TIMESTAMP)
LANGUAGE SQLSCRIPT AS
BEGIN
    -- A receita recebida no período (regime de caixa): cada linha das notas de saída pagas pelos recebimentos (ORCT/RCT2) da filial da
    -- entidade, na parte que o recebimento paga, com o PIS e a COFINS da linha (INV4), na tabela MovReceitaCaixa. TipoDt 1: pela data
    -- do documento do recebimento; senão pela data de lançamento.
    DECLARE Empresa NVARCHAR(128);
    SELECT MAX("CompanyDb") INTO Empresa FROM "Entidade" WHERE "ID" = :Entidade;
    DELETE FROM "MovReceitaCaixa" WHERE "Computador" = :Computador AND "Usuario" = :Usuario AND "Entidade" = :Entidade;
    EXEC 'INSERT INTO "MovReceitaCaixa" ("Computador", "Usuario", "Entidade", "DocEntry", "DocRef", "AcctCode", "CreateDate", "CardCode", "CardName",
            "CNPJ", "Cpf", "DocDate", "DocTotal", "InvType", "TypeDoc", "DocEntryInv", "DocDateInv", "Serial", "InstlmntID", "SumApplied",
            "SumAppliedLine", "PercentSupplied", "LineNum", "ItemCode", "Dscription", "CFOPCode", "CstPis", "CstCofins", "BasePisCalc", "BasePis",
            "AliqPis", "ValorPis", "BaseCofinsCalc", "BaseCofins", "AliqCofins", "ValorCofins", "ModelId")
        SELECT ''' || REPLACE(:Computador, '''', '''''') || ''', ' || :Usuario || ', E."ID", P."DocEntry", CAST(P."DocNum" AS VARCHAR(20)), P."CashAcct", P."DocDate", P."CardCode", P."CardName", X."TaxId0", X."TaxId4",
            P."DocDate", P."DocTotal", ''13'', ''NF'', H."DocEntry", H."DocDate", H."Serial", A."InstId", A."SumApplied",
            L."LineTotal" * A."SumApplied" / H."DocTotal", A."SumApplied" / H."DocTotal" * 100, L."LineNum", L."ItemCode", L."Dscription",
            L."CFOPCode", L."CSTfPIS", L."CSTfCOFINS", L."LineTotal" * A."SumApplied" / H."DocTotal", COALESCE(T."BasePIS", 0) * A."SumApplied" / H."DocTotal",
            COALESCE(T."AliqPIS", 0), COALESCE(T."ValorPIS", 0) * A."SumApplied" / H."DocTotal", L."LineTotal" * A."SumApplied" / H."DocTotal",
            COALESCE(T."BaseCOFINS", 0) * A."SumApplied" / H."DocTotal", COALESCE(T."AliqCOFINS", 0), COALESCE(T."ValorCOFINS", 0) * A."SumApplied" / H."DocTotal",
            F."NfmCode"
        FROM "' || :Empresa || '"."ORCT" P
        INNER JOIN "Entidade" E ON E."ID" = ' || :Entidade || ' AND COALESCE(P."BPLId", 0) = COALESCE(E."BusinessPlaceId", 0)
        INNER JOIN "' || :Empresa || '"."RCT2" A ON A."DocNum" = P."DocEntry" AND A."InvType" = ''13''
        INNER JOIN "' || :Empresa || '"."OINV" H ON H."DocEntry" = A."DocEntry"
        INNER JOIN "' || :Empresa || '"."INV1" L ON L."DocEntry" = H."DocEntry"
        LEFT JOIN "' || :Empresa || '"."INV12" X ON X."DocEntry" = H."DocEntry"
        LEFT JOIN "' || :Empresa || '"."ONFM" F ON F."AbsEntry" = H."Model"
        LEFT JOIN (SELECT I."DocEntry", I."ObjType", I."LineNum",
                SUM(CASE WHEN C."Code" = ''ICMS'' THEN I."BaseSum" END) "BaseICMS", MAX(CASE WHEN C."Code" = ''ICMS'' THEN I."TaxRate" END) "AliqICMS", SUM(CASE WHEN C."Code" = ''ICMS'' THEN I."TaxSum" END) "ValorICMS",
                SUM(CASE WHEN C."Code" = ''IPI'' THEN I."BaseSum" END) "BaseIPI", MAX(CASE WHEN C."Code" = ''IPI'' THEN I."TaxRate" END) "AliqIPI", SUM(CASE WHEN C."Code" = ''IPI'' THEN I."TaxSum" END) "ValorIPI",
                SUM(CASE WHEN C."Code" = ''ICMS-ST'' THEN I."BaseSum" END) "BaseICMSSt", MAX(CASE WHEN C."Code" = ''ICMS-ST'' THEN I."TaxRate" END) "AliqICMSSt", SUM(CASE WHEN C."Code" = ''ICMS-ST'' THEN I."TaxSum" END) "ValorICMSSt",
                SUM(CASE WHEN C."Code" = ''PIS'' THEN I."BaseSum" END) "BasePIS", MAX(CASE WHEN C."Code" = ''PIS'' THEN I."TaxRate" END) "AliqPIS", SUM(CASE WHEN C."Code" = ''PIS'' THEN I."TaxSum" END) "ValorPIS",
                SUM(CASE WHEN C."Code" = ''COFINS'' THEN I."BaseSum" END) "BaseCOFINS", MAX(CASE WHEN C."Code" = ''COFINS'' THEN I."TaxRate" END) "AliqCOFINS", SUM(CASE WHEN C."Code" = ''COFINS'' THEN I."TaxSum" END) "ValorCOFINS",
                SUM(CASE WHEN C."Code" = ''ISS'' THEN I."BaseSum" END) "BaseIss", MAX(CASE WHEN C."Code" = ''ISS'' THEN I."TaxRate" END) "AliqIss", SUM(CASE WHEN C."Code" = ''ISS'' THEN I."TaxSum" END) "ValorIss"
              FROM (SELECT * FROM "' || :Empresa || '"."INV4" D UNION ALL SELECT * FROM "' || :Empresa || '"."RPC4" D UNION ALL SELECT * FROM "' || :Empresa || '"."PCH4" D UNION ALL SELECT * FROM "' || :Empresa || '"."RIN4" D) I
              INNER JOIN "' || :Empresa || '"."OSTT" S ON S."AbsId" = I."StaType"
              INNER JOIN "' || :Empresa || '"."ONFT" C ON C."AbsId" = S."NfTaxId"
              GROUP BY I."DocEntry", I."ObjType", I."LineNum") T ON T."DocEntry" = L."DocEntry" AND T."ObjType" = L."ObjType" AND T."LineNum" = L."LineNum"
        WHERE P."Canceled" <> ''Y'' AND H."DocTotal" <> 0 AND (CASE WHEN ' || :TipoDt || ' = 1 THEN P."TaxDate" ELSE P."DocDate" END) BETWEEN ''' || :DataIni || ''' AND ''' || :DataFin || '''';
    SELECT * FROM "MovReceitaCaixa" WHERE "Computador" = :Computador AND "Usuario" = :Usuario AND "Entidade" = :Entidade;
END
