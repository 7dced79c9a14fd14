CREATE PROCEDURE "Sp_IntegraChavesAgl" (IN Entidade INTEGER)
LANGUAGE SQLSCRIPT AS
BEGIN
    -- As chaves das NF-e autorizadas (cStat 100 ou 150) que o AGL/Tax4All emitiu com o CNPJ da entidade, gravadas no banco das notas (Process do
    -- DBInvOne ou, na nuvem, da empresa: Entidade.GetDbInvName) como as da importação do Skill: o lote (entidade, tipo e documento) e a situação 4.
    DECLARE Banco NVARCHAR(128);
    DECLARE Cnpj NVARCHAR(32);
    SELECT MAX(CASE WHEN "IsCloud" = 1 THEN "CompanyDb" ELSE 'DBInvOne' END), MAX("CNPJ") INTO Banco, Cnpj FROM "Entidade" WHERE "ID" = :Entidade;
    EXEC 'INSERT INTO "' || :Banco || '"."Process" ("BatchId", "CompanyId", "DocType", "DocEntry", "CreateDate", "KeyNfe", "StatusId")
        SELECT TO_NVARCHAR(' || :Entidade || ') || TO_NVARCHAR(A."ObjType") || TO_NVARCHAR(A."DocEntry"), ' || :Entidade || ', A."ObjType", A."DocEntry", A."DataEmissao", A."ChaveAcesso", 4
        FROM "SBO_Tax4All"."NFe" A
        WHERE A."CNPJ" = ''' || REPLACE(:Cnpj, '''', '''''') || ''' AND A."cStat" IN (100, 150) AND LENGTH(A."ChaveAcesso") = 44
        AND NOT EXISTS (SELECT 1 FROM "' || :Banco || '"."Process" P WHERE P."CompanyId" = ' || :Entidade || ' AND P."DocType" = A."ObjType" AND P."DocEntry" = A."DocEntry")';
END
