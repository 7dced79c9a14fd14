CREATE PROCEDURE "Sp_GetModeloFinanceiroFormato" (IN Computador NVARCHAR(100), IN Usuario INTEGER, IN Entidade INTEGER, IN TemplateId INTEGER)
LANGUAGE SQLSCRIPT AS
BEGIN
    -- As contas de cada categoria do modelo de relatório financeiro (OFRC/FRC1) da empresa do SAP Business One da entidade, na tabela ModeloFinanceiroConta.
    DECLARE Empresa NVARCHAR(128);
    SELECT MAX("CompanyDb") INTO Empresa FROM "Entidade" WHERE "ID" = :Entidade;
    DELETE FROM "ModeloFinanceiroConta" WHERE "Computador" = :Computador AND "Usuario" = :Usuario;
    EXEC 'INSERT INTO "ModeloFinanceiroConta" ("Computador", "Usuario", "CatId", "TemplateId", "AcctCode", "VisOrder", "CatCode")
        SELECT ''' || REPLACE(:Computador, '''', '''''') || ''', ' || :Usuario || ', C."CatId", C."TemplateId", A."AcctCode", C."VisOrder", CAST(C."CatId" AS VARCHAR(20))
        FROM "' || :Empresa || '"."OFRC" C INNER JOIN "' || :Empresa || '"."FRC1" A ON A."TemplateId" = C."TemplateId" AND A."CatId" = C."CatId"
        WHERE C."TemplateId" = ' || :TemplateId || '';
    SELECT * FROM "ModeloFinanceiroConta" WHERE "Computador" = :Computador AND "Usuario" = :Usuario;
END
