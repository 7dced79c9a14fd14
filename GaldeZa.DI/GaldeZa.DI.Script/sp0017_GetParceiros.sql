CREATE PROCEDURE Sp_GetParceiros (@Computador NVARCHAR(100), @Usuario INT, @Entidade INT, @FiltrarPeloCardCode INT, @FiltrarPeloCnpj INT)
AS
BEGIN
    -- Os parceiros de negócio da empresa do SAP Business One da entidade, com a identificação fiscal (CRD7) e o endereço de cobrança
    -- (CRD1), na tabela Parceiros; só os CardCode ou CNPJ da TabelaFiltroCardCode/TabelaFiltroCnpj do usuário e computador, quando pedido.
    SET NOCOUNT ON;
    DECLARE @Empresa NVARCHAR(128) = (SELECT MAX("CompanyDb") FROM "Entidade" WHERE "ID" = @Entidade);
    DELETE FROM "Parceiros" WHERE "Computador" = @Computador AND "Usuario" = @Usuario;
    DECLARE @Sql NVARCHAR(MAX);
    SET @Sql = N'INSERT INTO "Parceiros" ("Computador", "Usuario", "CardType", "CardCode", "CardName", "CNPJ", "CPF", "IE", "Pais", "UF", "Municipio",
            "Bairro", "CEP", "Endereco", "Numero", "Compl", "CodIBGE", "Phone", "Fax", "Participante", "NomePais")
        SELECT @Computador, @Usuario, C."CardType", C."CardCode", C."CardName", F."TaxId0", F."TaxId4", F."TaxId1", P."CntCodNum", A."State", M."Name",
            A."Block", A."ZipCode", A."Street", A."StreetNo", ISNULL(A."Building", ''''), M."IbgeCode", C."Phone1", C."Fax", C."CardCode", P."Name"
        FROM [' + @Empresa + N'].dbo."OCRD" C
        LEFT JOIN [' + @Empresa + N'].dbo."CRD7" F ON F."CardCode" = C."CardCode" AND COALESCE(F."Address", '''') = ''''
        LEFT JOIN [' + @Empresa + N'].dbo."CRD1" A ON A."CardCode" = C."CardCode" AND A."AdresType" = ''B'' AND A."Address" = C."BillToDef"
        LEFT JOIN [' + @Empresa + N'].dbo."OCNT" M ON CAST(M."AbsId" AS VARCHAR(20)) = A."County"
        LEFT JOIN [' + @Empresa + N'].dbo."OCRY" P ON P."Code" = A."Country"
        WHERE (ISNULL(@FiltrarPeloCardCode, 0) = 0 OR C."CardCode" IN (SELECT "CardCode" FROM "TabelaFiltroCardCode" WHERE "Usuario" = @Usuario AND "Computador" = @Computador))
          AND (ISNULL(@FiltrarPeloCnpj, 0) = 0 OR F."TaxId0" IN (SELECT "CNPJ" FROM "TabelaFiltroCnpj" WHERE "Usuario" = @Usuario AND "Computador" = @Computador))';
    EXEC sp_executesql @Sql,
        N'@Computador NVARCHAR(100), @Usuario INT, @Entidade INT, @FiltrarPeloCardCode INT, @FiltrarPeloCnpj INT',
        @Computador, @Usuario, @Entidade, @FiltrarPeloCardCode, @FiltrarPeloCnpj;
    SELECT * FROM "Parceiros" WHERE "Computador" = @Computador AND "Usuario" = @Usuario;
END
