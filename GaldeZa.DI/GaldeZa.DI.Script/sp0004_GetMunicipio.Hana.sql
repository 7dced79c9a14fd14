CREATE PROCEDURE "sp_GetMunicipio" (IN Computador NVARCHAR(100), IN Usuario INTEGER, IN Entidade INTEGER)
LANGUAGE SQLSCRIPT AS
BEGIN
    -- Os municípios da empresa do SAP Business One da entidade (OCNT), com o nome do país, na tabela Municipio.
    DECLARE Empresa NVARCHAR(128);
    SELECT MAX("CompanyDb") INTO Empresa FROM "Entidade" WHERE "ID" = :Entidade;
    DELETE FROM "Municipio" WHERE "Computador" = :Computador AND "Usuario" = :Usuario;
    EXEC 'INSERT INTO "Municipio" ("Computador", "Usuario", "ID", "State", "Municipio", "CodigoIBGE", "NomePais")
        SELECT ''' || REPLACE(:Computador, '''', '''''') || ''', ' || :Usuario || ', C."AbsId", C."State", C."Name", C."IbgeCode", UPPER(P."Name")
        FROM "' || :Empresa || '"."OCNT" C LEFT JOIN "' || :Empresa || '"."OCRY" P ON P."Code" = C."Country"';
    SELECT * FROM "Municipio" WHERE "Computador" = :Computador AND "Usuario" = :Usuario;
END
