CREATE PROCEDURE GerarDIMOBCustomizada (@Entidade INT, @DataInicial DATETIME, @DataFinal DATETIME, @IdDimobCadastroDaEmpresa INT)
AS
BEGIN
    -- A Dimob customizada: criada só quando não existe (a que estiver no banco, customizada, vale); esta devolve as vendas já gravadas
    -- na tabela DimobCustomizado para a entidade e o período.
    SET NOCOUNT ON;
    SELECT * FROM "DimobCustomizado" WHERE "EntidadeId" = @Entidade AND "DataContrato" BETWEEN @DataInicial AND @DataFinal;
END
