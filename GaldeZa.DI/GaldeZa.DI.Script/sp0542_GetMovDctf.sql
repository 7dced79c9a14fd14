CREATE PROCEDURE GetMovDCTF (@Computador NVARCHAR(200), @Usuario INT, @Entidade INT, @TipoDt INT, @DataIni DATETIME, @DataFin DATETIME, @OrigemProcesso INT)
AS
BEGIN
    -- Os débitos de tributos retidos na fonte (PCH5, pelo tipo da retenção OWHT/OWTT) nas notas de entrada da filial da entidade no período,
    -- na empresa do SAP Business One dela, na tabela DctfMovimento: uma linha por nota e código de receita, no grupo do IRRF (02) ou no das
    -- contribuições retidas (11: PIS, COFINS, CSLL), com vencimento no dia 20 do mês seguinte. TipoDt 1: pela data do documento; senão
    -- pela data de lançamento.
    SET NOCOUNT ON;
    DECLARE @Empresa NVARCHAR(128) = (SELECT MAX("CompanyDb") FROM "Entidade" WHERE "ID" = @Entidade);
    DELETE FROM "DctfMovimento" WHERE "Computador" = @Computador AND "Usuario" = @Usuario AND "Entidade" = @Entidade;
    DECLARE @Sql NVARCHAR(MAX);
    SET @Sql = N'INSERT INTO "DctfMovimento" ("Computador", "Usuario", "Entidade", "ObjType", "DocEntry", "Serial", "CardCode", "CardName", "Cnpj", "Cpf",
            "CodigoReceita", "PeriodoApuracao", "ValorDebitoApuracao", "DtVencimento", "PrjCode", "TipoRegistro", "OrigemProcesso", "OrigemIbge")
        SELECT @Computador, @Usuario, E."ID", 18, H."DocEntry", H."Serial", H."CardCode", H."CardName",
            MAX(X."TaxId0"), MAX(X."TaxId4"), W."OffClCode", D."Data", SUM(R."WTAmnt"),
            DATEADD(DAY, 19, DATEADD(MONTH, 1, DATEADD(DAY, 1 - DAY(D."Data"), D."Data"))), H."Project",
            CASE WHEN T."Name" = ''IR'' THEN ''02'' ELSE ''11'' END, @OrigemProcesso, H."U_TX_OrigemIbge"
        FROM [' + @Empresa + N'].dbo."OPCH" H
        INNER JOIN (SELECT "DocEntry", CASE WHEN @TipoDt = 1 THEN "TaxDate" ELSE "DocDate" END "Data" FROM [' + @Empresa + N'].dbo."OPCH") D ON D."DocEntry" = H."DocEntry"
        INNER JOIN "Entidade" E ON E."ID" = @Entidade AND COALESCE(H."BPLId", 0) = COALESCE(E."BusinessPlaceId", 0)
        INNER JOIN [' + @Empresa + N'].dbo."PCH5" R ON R."AbsEntry" = H."DocEntry"
        INNER JOIN [' + @Empresa + N'].dbo."OWHT" W ON W."WTCode" = R."WTCode"
        INNER JOIN [' + @Empresa + N'].dbo."OWTT" T ON T."WTTypeId" = W."WTTypeId"
        LEFT JOIN [' + @Empresa + N'].dbo."PCH12" X ON X."DocEntry" = H."DocEntry"
        WHERE H."CANCELED" NOT IN (''Y'', ''C'') AND D."Data" BETWEEN @DataIni AND @DataFin AND T."Name" IN (''IR'', ''PIS'', ''COFINS'', ''CSLL'')
        GROUP BY E."ID", H."DocEntry", H."Serial", H."CardCode", H."CardName", H."Project", H."U_TX_OrigemIbge", D."Data", W."OffClCode", T."Name"';
    EXEC sp_executesql @Sql,
        N'@Computador NVARCHAR(200), @Usuario INT, @Entidade INT, @TipoDt INT, @DataIni DATETIME, @DataFin DATETIME, @OrigemProcesso INT',
        @Computador, @Usuario, @Entidade, @TipoDt, @DataIni, @DataFin, @OrigemProcesso;
    SELECT * FROM "DctfMovimento" WHERE "Computador" = @Computador AND "Usuario" = @Usuario AND "Entidade" = @Entidade;
END
