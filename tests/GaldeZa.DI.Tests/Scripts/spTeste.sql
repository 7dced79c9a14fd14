CREATE PROCEDURE sp_Teste @Entidade INT AS
SELECT @Entidade
GO
GRANT EXECUTE ON sp_Teste TO public
go
