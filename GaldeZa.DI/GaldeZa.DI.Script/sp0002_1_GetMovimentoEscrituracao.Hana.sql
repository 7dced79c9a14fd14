CREATE PROCEDURE "sp_GetMovimentoEscrituracao" (IN Computador NVARCHAR(200), IN Usuario INTEGER, IN Entidade INTEGER, IN Op NVARCHAR(1), IN DataIni TIMESTAMP, IN DataFin TIMESTAMP, IN Escrituracao INTEGER)
LANGUAGE SQLSCRIPT AS
BEGIN
    -- Os movimentos fiscais da entidade, da operação e do período, na MovFiscal, como a sp_GetMovimento os grava: a escrituração
    -- (1: contribuições) lê os mesmos documentos.
    CALL "sp_GetMovimento" (:Computador, :Usuario, :Entidade, :Op, :DataIni, :DataFin);
END
