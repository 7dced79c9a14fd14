CREATE PROCEDURE GetRetencaoDirf (@Computador NVARCHAR(200), @Usuario INT, @Entidade INT, @DataIni DATETIME, @DataFin DATETIME, @TipoData INT)
AS
BEGIN
    -- O IR retido na fonte (PCH5, pelo tipo da retenção OWHT/OWTT) nas notas de entrada da filial da entidade no período, na empresa do
    -- SAP Business One dela, na tabela RetencoesDirf: uma linha por nota e código de receita. TipoData 1: pela data do documento; senão
    -- pela data de lançamento.
    SET NOCOUNT ON;
    DECLARE @Empresa NVARCHAR(128) = (SELECT MAX("CompanyDb") FROM "Entidade" WHERE "ID" = @Entidade);
    DELETE FROM "RetencoesDirf" WHERE "Computador" = @Computador AND "Usuario" = @Usuario AND "Entidade" = @Entidade;
    DECLARE @Sql NVARCHAR(MAX);
    SET @Sql = N'INSERT INTO "RetencoesDirf" ("Computador", "Usuario", "Entidade", "ObjType", "DocEntry", "Serial", "Cardcode", "CardName", "IndicadorNatureza",
            "DtRetencao", "BaseIr", "TotalIr", "CodigoReceita", "CNPJ", "CPF", "IndDec", "PrjCode")
        SELECT @Computador, @Usuario, E."ID", 18, H."DocEntry", H."Serial", H."CardCode", H."CardName", ''0'',
            CASE WHEN @TipoData = 1 THEN H."TaxDate" ELSE H."DocDate" END, SUM(R."TaxbleAmnt"), SUM(R."WTAmnt"), W."OffClCode",
            MAX(X."TaxId0"), MAX(X."TaxId4"), ''0'', H."Project"
        FROM [' + @Empresa + N'].dbo."OPCH" H
        INNER JOIN "Entidade" E ON E."ID" = @Entidade AND COALESCE(H."BPLId", 0) = COALESCE(E."BusinessPlaceId", 0)
        INNER JOIN [' + @Empresa + N'].dbo."PCH5" R ON R."AbsEntry" = H."DocEntry"
        INNER JOIN [' + @Empresa + N'].dbo."OWHT" W ON W."WTCode" = R."WTCode"
        INNER JOIN [' + @Empresa + N'].dbo."OWTT" T ON T."WTTypeId" = W."WTTypeId"
        LEFT JOIN [' + @Empresa + N'].dbo."PCH12" X ON X."DocEntry" = H."DocEntry"
        WHERE H."CANCELED" NOT IN (''Y'', ''C'') AND T."Name" = ''IR''
            AND (CASE WHEN @TipoData = 1 THEN H."TaxDate" ELSE H."DocDate" END) BETWEEN @DataIni AND @DataFin
        GROUP BY E."ID", H."DocEntry", H."Serial", H."CardCode", H."CardName", H."TaxDate", H."DocDate", H."Project", W."OffClCode"';
    EXEC sp_executesql @Sql,
        N'@Computador NVARCHAR(200), @Usuario INT, @Entidade INT, @DataIni DATETIME, @DataFin DATETIME, @TipoData INT',
        @Computador, @Usuario, @Entidade, @DataIni, @DataFin, @TipoData;
    SELECT * FROM "RetencoesDirf" WHERE "Computador" = @Computador AND "Usuario" = @Usuario AND "Entidade" = @Entidade;
END
