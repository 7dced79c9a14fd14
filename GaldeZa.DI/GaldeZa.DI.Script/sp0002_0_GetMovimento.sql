CREATE PROCEDURE sp_GetMovimento (@Computador NVARCHAR(200), @Usuario INT, @Entidade INT, @Op NVARCHAR(1), @DataIni DATETIME, @DataFin DATETIME)
AS
BEGIN
    -- Os movimentos fiscais (uma linha por linha de nota) da entidade, da operação (0 entrada: notas de entrada e devoluções de venda;
    -- 1 saída: notas de saída e devoluções de compra) e do período, lidos da empresa do SAP Business One da entidade, na MovFiscal.
    -- O ICMS-ST da linha vai também como destacado e retido, o IPI como destacado; o FCP e o ICMS diferido vêm das categorias FCP e ICMS-Dif (ONFT);
    -- o DIFAL e o FCP da UF de destino e a partilha da UF do remetente, das categorias ICMS-UFDest, FCP-UFDest e ICMS-UFRemet; a UF de entrega (INV12.StateS),
    -- com o DIFAL e o FCP de entrega quando ela não é a do destinatário; o código de informação adicional da nota (U_TX_CodInfAdic), vazio se ela não o tem;
    -- o parceiro dá os telefones, o e-mail e a inscrição municipal (CRD7).
    SET NOCOUNT ON;
    DECLARE @Empresa NVARCHAR(128) = (SELECT MAX("CompanyDb") FROM "Entidade" WHERE "ID" = @Entidade);
    DELETE FROM "MovFiscal" WHERE "Computador" = @Computador AND "Usuario" = @Usuario AND "Entidade" = @Entidade AND "IndOper" = @Op;
    DECLARE @Sql NVARCHAR(MAX);
    SET @Sql = N'INSERT INTO "MovFiscal" ("Computador", "Usuario", "Entidade", "IndOper", "IndEmit", "ObjType", "DocEntry", "DocNum", "DocCur",
            "TransID", "SeqCode", "Model", "SeriesStr", "SubStr", "Serial", "DocDate", "DocLanc", "DataEntradaSaida", "DocDueDate", "Situacao",
            "Cancelado", "Comments", "CardCode", "CardName", "Participante", "Cnpj", "InscrEstadual", "CPF", "Estado", "LineNum", "InvntSttus",
            "Item", "ItemCode", "Descridao", "Utilizacao", "CstICMS", "CFOP", "UnitMsr", "NameUntMsr", "NumPerMsr", "Qtd", "InvQty",
            "ValorUnitario", "ValorDesconto", "ValorMercadoria", "BaseICMS", "AliqICMS", "ValorICMS", "BaseICMSDestacado", "AliqICMSDestacado",
            "ValorICMSDestacado", "CstIPI", "BaseIPI", "AliqIPI", "ValorIPI", "BaseICMSSt", "AliqICMSSt", "ValorICMSSt", "CstPis", "BasePIS",
            "AliqPIS", "ValorPIS", "CstCOFINS", "BaseCOFINS", "AliqCOFINS", "ValorCOFINS", "BaseIss", "AliqIss", "ValorIss", "ValorContabil",
            "AccountCode", "TaxCode", "Ncm", "Deposito", "Inutilizado", "ComplImposto", "OutrasEscrituracoes", "Denegado",
            "Endereco", "Numero", "Complemento", "Bairro", "Cep", "CodIBGE", "Municipio", "Pais", "SerialNfse", "SerialPrefeitura", "Fone1", "Fone2", "Email",
            "InscrMunicipal", "ItemServico", "ValorIPIDestacado", "BaseICMSStDestacado", "AliqICMSStDestacado", "ValorICMSSTDestacado", "BaseICMSStRetido",
            "AliqICMSStRetido", "ValorICMSSTRetido", "BaseFCPICMS", "AliqFCPICMS", "ValorFCPICMS", "ValorICMSDiferido", "ExibilidadeISSNFe",
            "BaseICMSSTEmissao", "pSTEmissao", "ICMSSTRetEmissao", "ICMSSubSTEmissao", "ChaveNfe",
            "ValorIcmsICUFD", "ValorIcmsPobrezaFCUFD", "ValorIcmsPartilhaICUFR", "UFEntrega", "ValorICMSDifalDEntrega", "ValorICMSFCPDEntrega", "CodigoInfAdicional")
        SELECT @Computador, @Usuario, E."ID", H."Op", H."IndEmit", CAST(H."ObjType" AS INTEGER), H."DocEntry", H."DocNum", H."DocCur",
            H."TransId", H."SeqCode", F."NfmCode", H."SeriesStr", H."SubStr", H."Serial", H."DocDate", H."TaxDate", H."DocDate", H."DocDueDate",
            CASE WHEN H."CANCELED" = ''Y'' THEN ''02'' ELSE ''00'' END, CASE WHEN H."CANCELED" = ''Y'' THEN 1 ELSE 0 END, H."Comments",
            H."CardCode", H."CardName", H."CardCode", COALESCE(X."TaxId0", ''''), X."TaxId1", COALESCE(X."TaxId4", ''''), X."StateB", L."LineNum", COALESCE(L."InvntSttus", ''O''),
            L."ItemCode", L."ItemCode", L."Dscription", L."Usage", L."CSTCode", L."CFOPCode", COALESCE(L."unitMsr", ''''), COALESCE(L."unitMsr", ''''),
            COALESCE(L."NumPerMsr", 1), L."Quantity", COALESCE(L."InvQty", L."Quantity"), L."Price",
            L."Quantity" * L."Price" - L."LineTotal", L."LineTotal",
            COALESCE(T."BaseICMS", 0), COALESCE(T."AliqICMS", 0), COALESCE(T."ValorICMS", 0),
            COALESCE(T."BaseICMS", 0), COALESCE(T."AliqICMS", 0), COALESCE(T."ValorICMS", 0),
            L."CSTfIPI", COALESCE(T."BaseIPI", 0), COALESCE(T."AliqIPI", 0), COALESCE(T."ValorIPI", 0),
            COALESCE(T."BaseICMSSt", 0), COALESCE(T."AliqICMSSt", 0), COALESCE(T."ValorICMSSt", 0),
            L."CSTfPIS", COALESCE(T."BasePIS", 0), COALESCE(T."AliqPIS", 0), COALESCE(T."ValorPIS", 0),
            L."CSTfCOFINS", COALESCE(T."BaseCOFINS", 0), COALESCE(T."AliqCOFINS", 0), COALESCE(T."ValorCOFINS", 0),
            COALESCE(T."BaseIss", 0), COALESCE(T."AliqIss", 0), COALESCE(T."ValorIss", 0),
            L."LineTotal" + COALESCE(T."ValorIPI", 0) + COALESCE(T."ValorICMSSt", 0),
            L."AcctCode", L."TaxCode", N."NcmCode", L."WhsCode", 0, 0, 0, 0,
            A."Street", A."StreetNo", ISNULL(A."Building", ''''), A."Block", A."ZipCode", U."IbgeCode", U."Name", P."CntCodNum",
            CAST(H."Serial" AS VARCHAR(20)), COALESCE(H."U_TX_NDfe", CAST(H."Serial" AS VARCHAR(20))), B."Phone1", B."Phone2", B."E_Mail", R."TaxId3",
            CASE WHEN M."ItemClass" = ''1'' THEN 1 ELSE 0 END, COALESCE(T."ValorIPI", 0),
            COALESCE(T."BaseICMSSt", 0), COALESCE(T."AliqICMSSt", 0), COALESCE(T."ValorICMSSt", 0), COALESCE(T."BaseICMSSt", 0), COALESCE(T."AliqICMSSt", 0), COALESCE(T."ValorICMSSt", 0),
            COALESCE(T."BaseFCP", 0), COALESCE(T."AliqFCP", 0), COALESCE(T."ValorFCP", 0), COALESCE(T."ValorICMSDif", 0), '''',
            COALESCE(L."U_TX_vBCSTRet", 0), COALESCE(L."U_TX_pST", 0), COALESCE(L."U_TX_vICMSSTRet", 0), COALESCE(L."U_TX_vICMSSubst", 0), H."U_ChaveAcesso",
            COALESCE(T."ValorICMSUFDest", 0), COALESCE(T."ValorFCPUFDest", 0), COALESCE(T."ValorICMSUFRemet", 0), COALESCE(X."StateS", X."StateB"),
            CASE WHEN X."StateS" <> X."StateB" THEN COALESCE(T."ValorICMSUFDest", 0) ELSE 0 END, CASE WHEN X."StateS" <> X."StateB" THEN COALESCE(T."ValorFCPUFDest", 0) ELSE 0 END, COALESCE(H."U_TX_CodInfAdic", '''')
        FROM (SELECT ''1'' "Op", ''0'' "IndEmit", D.* FROM [' + @Empresa + N'].dbo."OINV" D UNION ALL SELECT ''1'' "Op", ''0'' "IndEmit", D.* FROM [' + @Empresa + N'].dbo."ORPC" D UNION ALL SELECT ''0'' "Op", ''1'' "IndEmit", D.* FROM [' + @Empresa + N'].dbo."OPCH" D UNION ALL SELECT ''0'' "Op", ''0'' "IndEmit", D.* FROM [' + @Empresa + N'].dbo."ORIN" D) H
        INNER JOIN "Entidade" E ON E."ID" = @Entidade AND COALESCE(H."BPLId", 0) = COALESCE(E."BusinessPlaceId", 0)
        INNER JOIN (SELECT * FROM [' + @Empresa + N'].dbo."INV1" D UNION ALL SELECT * FROM [' + @Empresa + N'].dbo."RPC1" D UNION ALL SELECT * FROM [' + @Empresa + N'].dbo."PCH1" D UNION ALL SELECT * FROM [' + @Empresa + N'].dbo."RIN1" D) L ON L."DocEntry" = H."DocEntry" AND L."ObjType" = H."ObjType"
        LEFT JOIN (SELECT * FROM [' + @Empresa + N'].dbo."INV12" D UNION ALL SELECT * FROM [' + @Empresa + N'].dbo."RPC12" D UNION ALL SELECT * FROM [' + @Empresa + N'].dbo."PCH12" D UNION ALL SELECT * FROM [' + @Empresa + N'].dbo."RIN12" D) X ON X."DocEntry" = H."DocEntry" AND X."ObjType" = H."ObjType"
        LEFT JOIN (SELECT I."DocEntry", I."ObjType", I."LineNum",
                SUM(CASE WHEN C."Code" = ''ICMS'' THEN I."BaseSum" END) "BaseICMS", MAX(CASE WHEN C."Code" = ''ICMS'' THEN I."TaxRate" END) "AliqICMS", SUM(CASE WHEN C."Code" = ''ICMS'' THEN I."TaxSum" END) "ValorICMS",
                SUM(CASE WHEN C."Code" = ''IPI'' THEN I."BaseSum" END) "BaseIPI", MAX(CASE WHEN C."Code" = ''IPI'' THEN I."TaxRate" END) "AliqIPI", SUM(CASE WHEN C."Code" = ''IPI'' THEN I."TaxSum" END) "ValorIPI",
                SUM(CASE WHEN C."Code" = ''ICMS-ST'' THEN I."BaseSum" END) "BaseICMSSt", MAX(CASE WHEN C."Code" = ''ICMS-ST'' THEN I."TaxRate" END) "AliqICMSSt", SUM(CASE WHEN C."Code" = ''ICMS-ST'' THEN I."TaxSum" END) "ValorICMSSt",
                SUM(CASE WHEN C."Code" = ''PIS'' THEN I."BaseSum" END) "BasePIS", MAX(CASE WHEN C."Code" = ''PIS'' THEN I."TaxRate" END) "AliqPIS", SUM(CASE WHEN C."Code" = ''PIS'' THEN I."TaxSum" END) "ValorPIS",
                SUM(CASE WHEN C."Code" = ''COFINS'' THEN I."BaseSum" END) "BaseCOFINS", MAX(CASE WHEN C."Code" = ''COFINS'' THEN I."TaxRate" END) "AliqCOFINS", SUM(CASE WHEN C."Code" = ''COFINS'' THEN I."TaxSum" END) "ValorCOFINS",
                SUM(CASE WHEN C."Code" = ''ISS'' THEN I."BaseSum" END) "BaseIss", MAX(CASE WHEN C."Code" = ''ISS'' THEN I."TaxRate" END) "AliqIss", SUM(CASE WHEN C."Code" = ''ISS'' THEN I."TaxSum" END) "ValorIss",
                SUM(CASE WHEN C."Code" = ''FCP'' THEN I."BaseSum" END) "BaseFCP", MAX(CASE WHEN C."Code" = ''FCP'' THEN I."TaxRate" END) "AliqFCP", SUM(CASE WHEN C."Code" = ''FCP'' THEN I."TaxSum" END) "ValorFCP",
                SUM(CASE WHEN C."Code" = ''ICMS-Dif'' THEN I."TaxSum" END) "ValorICMSDif", SUM(CASE WHEN C."Code" = ''ICMS-UFDest'' THEN I."TaxSum" END) "ValorICMSUFDest",
                SUM(CASE WHEN C."Code" = ''FCP-UFDest'' THEN I."TaxSum" END) "ValorFCPUFDest", SUM(CASE WHEN C."Code" = ''ICMS-UFRemet'' THEN I."TaxSum" END) "ValorICMSUFRemet"
              FROM (SELECT * FROM [' + @Empresa + N'].dbo."INV4" D UNION ALL SELECT * FROM [' + @Empresa + N'].dbo."RPC4" D UNION ALL SELECT * FROM [' + @Empresa + N'].dbo."PCH4" D UNION ALL SELECT * FROM [' + @Empresa + N'].dbo."RIN4" D) I
              INNER JOIN [' + @Empresa + N'].dbo."OSTT" S ON S."AbsId" = I."StaType"
              INNER JOIN [' + @Empresa + N'].dbo."ONFT" C ON C."AbsId" = S."NfTaxId"
              GROUP BY I."DocEntry", I."ObjType", I."LineNum") T ON T."DocEntry" = L."DocEntry" AND T."ObjType" = L."ObjType" AND T."LineNum" = L."LineNum"
        LEFT JOIN [' + @Empresa + N'].dbo."ONFM" F ON F."AbsEntry" = H."Model"
        LEFT JOIN [' + @Empresa + N'].dbo."OITM" M ON M."ItemCode" = L."ItemCode"
        LEFT JOIN [' + @Empresa + N'].dbo."ONCM" N ON N."AbsEntry" = M."NCMCode"
        LEFT JOIN [' + @Empresa + N'].dbo."OCRD" B ON B."CardCode" = H."CardCode"
        LEFT JOIN (SELECT D."CardCode", MAX(D."TaxId3") "TaxId3" FROM [' + @Empresa + N'].dbo."CRD7" D GROUP BY D."CardCode") R ON R."CardCode" = H."CardCode"
        LEFT JOIN [' + @Empresa + N'].dbo."CRD1" A ON A."CardCode" = H."CardCode" AND A."AdresType" = ''B'' AND A."Address" = B."BillToDef"
        LEFT JOIN [' + @Empresa + N'].dbo."OCNT" U ON CAST(U."AbsId" AS VARCHAR(20)) = A."County"
        LEFT JOIN [' + @Empresa + N'].dbo."OCRY" P ON P."Code" = A."Country"
        WHERE H."CANCELED" <> ''C'' AND H."Op" = @Op AND H."DocDate" BETWEEN @DataIni AND @DataFin';
    EXEC sp_executesql @Sql,
        N'@Computador NVARCHAR(200), @Usuario INT, @Entidade INT, @Op NVARCHAR(1), @DataIni DATETIME, @DataFin DATETIME',
        @Computador, @Usuario, @Entidade, @Op, @DataIni, @DataFin;
    SELECT * FROM "MovFiscal" WHERE "Computador" = @Computador AND "Usuario" = @Usuario AND "Entidade" = @Entidade AND "IndOper" = @Op ORDER BY "ObjType", "DocEntry", "LineNum";
END
