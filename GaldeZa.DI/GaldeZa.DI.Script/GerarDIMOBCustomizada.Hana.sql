CREATE PROCEDURE "GerarDIMOBCustomizada" (IN Entidade INTEGER, IN DataInicial TIMESTAMP, IN DataFinal TIMESTAMP, IN IdDimobCadastroDaEmpresa INTEGER)
LANGUAGE SQLSCRIPT AS
BEGIN
    -- A Dimob customizada: criada só quando não existe (a que estiver no banco, customizada, vale); esta devolve as vendas já gravadas
    -- na tabela DimobCustomizado para a entidade e o período.
    SELECT * FROM "DimobCustomizado" WHERE "EntidadeId" = :Entidade AND "DataContrato" BETWEEN :DataInicial AND :DataFinal;
END
