CREATE PROCEDURE Sp_Dimp (@DimpId INT)
AS
BEGIN
    -- Carga da DIMP da escrituração: criada só quando não existe (a que estiver no banco, customizada, vale); esta não acrescenta registros
    -- aos que a escrituração já tem e devolve a escrituração.
    SET NOCOUNT ON;
    SELECT * FROM "DIMPEscrituracao" WHERE "Id" = @DimpId;
END
