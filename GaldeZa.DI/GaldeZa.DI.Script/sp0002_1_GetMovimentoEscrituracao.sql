CREATE PROCEDURE sp_GetMovimentoEscrituracao (@Computador NVARCHAR(200), @Usuario INT, @Entidade INT, @Op NVARCHAR(1), @DataIni DATETIME, @DataFin DATETIME, @Escrituracao INT)
AS
BEGIN
    -- Os movimentos fiscais da entidade, da operação e do período, na MovFiscal, como a sp_GetMovimento os grava: a escrituração
    -- (1: contribuições) lê os mesmos documentos.
    SET NOCOUNT ON;
    EXEC sp_GetMovimento @Computador, @Usuario, @Entidade, @Op, @DataIni, @DataFin;
END
