CREATE PROCEDURE "Sp_GetDimensao" (IN Computador NVARCHAR(100), IN Usuario INTEGER, IN Entidade INTEGER)
LANGUAGE SQLSCRIPT AS
BEGIN
    -- As regras de distribuição (centros de custo, OOCR) da empresa do SAP Business One da entidade, na tabela Dimensao.
    DECLARE Empresa NVARCHAR(128);
    SELECT MAX("CompanyDb") INTO Empresa FROM "Entidade" WHERE "ID" = :Entidade;
    DELETE FROM "Dimensao" WHERE "Computador" = :Computador AND "Usuario" = :Usuario;
    EXEC 'INSERT INTO "Dimensao" ("Computador", "Usuario", "OcrCode", "OcrName", "OcrTotal", "Direct")
        SELECT ''' || REPLACE(:Computador, '''', '''''') || ''', ' || :Usuario || ', R."OcrCode", R."OcrName", R."OcrTotal", R."Direct" FROM "' || :Empresa || '"."OOCR" R';
    SELECT * FROM "Dimensao" WHERE "Computador" = :Computador AND "Usuario" = :Usuario;
END
