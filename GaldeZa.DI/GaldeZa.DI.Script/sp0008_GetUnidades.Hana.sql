CREATE PROCEDURE "sp_GetUnidades" (IN Computador NVARCHAR(100), IN Usuario INTEGER, IN Entidade INTEGER)
LANGUAGE SQLSCRIPT AS
BEGIN
    -- As unidades de medida dos itens e das linhas das notas da empresa do SAP Business One da entidade, na tabela Unidades.
    DECLARE Empresa NVARCHAR(128);
    SELECT MAX("CompanyDb") INTO Empresa FROM "Entidade" WHERE "ID" = :Entidade;
    DELETE FROM "Unidades" WHERE "Computador" = :Computador AND "Usuario" = :Usuario AND "Entidade" = :Entidade;
    EXEC 'INSERT INTO "Unidades" ("Computador", "Usuario", "Entidade", "Unidade", "Descricao")
        SELECT DISTINCT ''' || REPLACE(:Computador, '''', '''''') || ''', ' || :Usuario || ', ' || :Entidade || ', U."Unidade", U."Unidade"
        FROM (SELECT "InvntryUom" "Unidade" FROM "' || :Empresa || '"."OITM" UNION SELECT "unitMsr" FROM (SELECT * FROM "' || :Empresa || '"."INV1" D UNION ALL SELECT * FROM "' || :Empresa || '"."RPC1" D UNION ALL SELECT * FROM "' || :Empresa || '"."PCH1" D UNION ALL SELECT * FROM "' || :Empresa || '"."RIN1" D) D) U
        WHERE U."Unidade" IS NOT NULL AND U."Unidade" <> ''''';
    SELECT * FROM "Unidades" WHERE "Computador" = :Computador AND "Usuario" = :Usuario AND "Entidade" = :Entidade;
END
