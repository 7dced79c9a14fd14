CREATE PROCEDURE "Sp_GetParceiros" (IN Computador NVARCHAR(100), IN Usuario INTEGER, IN Entidade INTEGER, IN FiltrarPeloCardCode INTEGER, IN FiltrarPeloCnpj INTEGER)
LANGUAGE SQLSCRIPT AS
BEGIN
    -- Os parceiros de negócio da empresa do SAP Business One da entidade, com a identificação fiscal (CRD7) e o endereço de cobrança
    -- (CRD1), na tabela Parceiros; só os CardCode ou CNPJ da TabelaFiltroCardCode/TabelaFiltroCnpj do usuário e computador, quando pedido.
    DECLARE Empresa NVARCHAR(128);
    SELECT MAX("CompanyDb") INTO Empresa FROM "Entidade" WHERE "ID" = :Entidade;
    DELETE FROM "Parceiros" WHERE "Computador" = :Computador AND "Usuario" = :Usuario;
    EXEC 'INSERT INTO "Parceiros" ("Computador", "Usuario", "CardType", "CardCode", "CardName", "CNPJ", "CPF", "IE", "Pais", "UF", "Municipio",
            "Bairro", "CEP", "Endereco", "Numero", "Compl", "CodIBGE", "Phone", "Fax", "Participante", "NomePais")
        SELECT ''' || REPLACE(:Computador, '''', '''''') || ''', ' || :Usuario || ', C."CardType", C."CardCode", C."CardName", F."TaxId0", F."TaxId4", F."TaxId1", P."CntCodNum", A."State", M."Name",
            A."Block", A."ZipCode", A."Street", A."StreetNo", IFNULL(A."Building", ''''), M."IbgeCode", C."Phone1", C."Fax", C."CardCode", P."Name"
        FROM "' || :Empresa || '"."OCRD" C
        LEFT JOIN "' || :Empresa || '"."CRD7" F ON F."CardCode" = C."CardCode" AND COALESCE(F."Address", '''') = ''''
        LEFT JOIN "' || :Empresa || '"."CRD1" A ON A."CardCode" = C."CardCode" AND A."AdresType" = ''B'' AND A."Address" = C."BillToDef"
        LEFT JOIN "' || :Empresa || '"."OCNT" M ON CAST(M."AbsId" AS VARCHAR(20)) = A."County"
        LEFT JOIN "' || :Empresa || '"."OCRY" P ON P."Code" = A."Country"
        WHERE (' || IFNULL(:FiltrarPeloCardCode, 0) || ' = 0 OR C."CardCode" IN (SELECT "CardCode" FROM "TabelaFiltroCardCode" WHERE "Usuario" = ' || :Usuario || ' AND "Computador" = ''' || REPLACE(:Computador, '''', '''''') || '''))
          AND (' || IFNULL(:FiltrarPeloCnpj, 0) || ' = 0 OR F."TaxId0" IN (SELECT "CNPJ" FROM "TabelaFiltroCnpj" WHERE "Usuario" = ' || :Usuario || ' AND "Computador" = ''' || REPLACE(:Computador, '''', '''''') || '''))';
    SELECT * FROM "Parceiros" WHERE "Computador" = :Computador AND "Usuario" = :Usuario;
END
