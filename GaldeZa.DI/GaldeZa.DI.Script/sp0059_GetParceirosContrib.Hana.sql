CREATE PROCEDURE "Sp_GetParceirosContrib" (IN Computador NVARCHAR(100), IN Usuario INTEGER, IN Entidade INTEGER, IN DataInicial TIMESTAMP, IN DataFinal TIMESTAMP)
LANGUAGE SQLSCRIPT AS
BEGIN
    -- Os parceiros de negócio da empresa do SAP Business One da entidade, na tabela Parceiros, como a Sp_GetParceiros os grava, sem filtro.
    CALL "Sp_GetParceiros" (:Computador, :Usuario, :Entidade, 0, 0);
END
