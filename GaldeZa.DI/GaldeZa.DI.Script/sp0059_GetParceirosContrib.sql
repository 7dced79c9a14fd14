CREATE PROCEDURE Sp_GetParceirosContrib (@Computador NVARCHAR(100), @Usuario INT, @Entidade INT, @DataInicial DATETIME, @DataFinal DATETIME)
AS
BEGIN
    -- Os parceiros de negócio da empresa do SAP Business One da entidade, na tabela Parceiros, como a Sp_GetParceiros os grava, sem filtro.
    SET NOCOUNT ON;
    EXEC Sp_GetParceiros @Computador, @Usuario, @Entidade, 0, 0;
END
