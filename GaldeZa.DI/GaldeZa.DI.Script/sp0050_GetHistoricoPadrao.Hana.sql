CREATE PROCEDURE "sp_GetHistoricoPadrao" (IN Computador NVARCHAR(100), IN Usuario INTEGER, IN Entidade INTEGER)
LANGUAGE SQLSCRIPT AS
BEGIN
    -- Os códigos de transação dos lançamentos (OTRC) da empresa do SAP Business One da entidade, como históricos padrão.
    DECLARE Empresa NVARCHAR(128);
    SELECT MAX("CompanyDb") INTO Empresa FROM "Entidade" WHERE "ID" = :Entidade;
    DELETE FROM "HistoricoPadrao" WHERE "Computador" = :Computador AND "Usuario" = :Usuario AND "Entidade" = :Entidade;
    EXEC 'INSERT INTO "HistoricoPadrao" ("Computador", "Usuario", "Entidade", "CodigoHistorico", "DescricaoHistorico")
        SELECT ''' || REPLACE(:Computador, '''', '''''') || ''', ' || :Usuario || ', ' || :Entidade || ', T."TrnsCode", T."TrnsCodDsc" FROM "' || :Empresa || '"."OTRC" T';
    SELECT * FROM "HistoricoPadrao" WHERE "Computador" = :Computador AND "Usuario" = :Usuario AND "Entidade" = :Entidade;
END
