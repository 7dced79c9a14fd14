CREATE PROCEDURE "Sp_GetMovimentoCartao" (IN Computador NVARCHAR(100), IN Usuario INTEGER, IN Entidade INTEGER, IN DataIni TIMESTAMP, IN DataFin TIMESTAMP)
LANGUAGE SQLSCRIPT AS
BEGIN
    -- Os recebimentos em cartão (ORCT/RCT3) da filial da entidade no período, na empresa do SAP Business One dela, na tabela MovCartao.
    DECLARE Empresa NVARCHAR(128);
    SELECT MAX("CompanyDb") INTO Empresa FROM "Entidade" WHERE "ID" = :Entidade;
    DELETE FROM "MovCartao" WHERE "Computador" = :Computador AND "Usuario" = :Usuario AND "Entidade" = :Entidade;
    EXEC 'INSERT INTO "MovCartao" ("Computador", "Usuario", "Entidade", "AbsId", "CreditCard", "CardName", "CrTypeCode", "PayDate", "CreditSum",
            "RctAbs", "RcptLineId", "CreditAcct", "CardCode", "CreateDate")
        SELECT ''' || REPLACE(:Computador, '''', '''''') || ''', ' || :Usuario || ', E."ID", P."DocEntry", K."CreditCard", O."CardName", K."CrTypeCode", P."DocDate", K."CreditSum", P."DocEntry", K."LineID",
            K."CreditAcct", P."CardCode", P."DocDate"
        FROM "' || :Empresa || '"."ORCT" P
        INNER JOIN "Entidade" E ON E."ID" = ' || :Entidade || ' AND COALESCE(P."BPLId", 0) = COALESCE(E."BusinessPlaceId", 0)
        INNER JOIN "' || :Empresa || '"."RCT3" K ON K."DocNum" = P."DocEntry"
        LEFT JOIN "' || :Empresa || '"."OCRC" O ON O."CreditCard" = K."CreditCard"
        WHERE P."Canceled" <> ''Y'' AND P."DocDate" BETWEEN ''' || :DataIni || ''' AND ''' || :DataFin || '''';
    SELECT * FROM "MovCartao" WHERE "Computador" = :Computador AND "Usuario" = :Usuario AND "Entidade" = :Entidade;
END
