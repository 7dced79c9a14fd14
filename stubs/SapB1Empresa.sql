-- Substituto do banco da empresa do SAP Business One: cria, vazias, no schema corrente (o da empresa, o CompanyDb do
-- App.config), as tabelas do SAP que as procedures do produto, o B1Helper e os stores leem, só com as colunas que eles leem.
-- Não é o SAP Business One: os documentos, parceiros, itens e lançamentos entram com INSERT (psql), como o README mostra.
-- Ex.: psql -c 'CREATE SCHEMA "SBODEMOBR"' e PGOPTIONS='-c search_path="SBODEMOBR"' psql -f stubs/SapB1Empresa.sql

-- Empresa, usuários, filiais
CREATE TABLE "CINF" ("CompnyName" VARCHAR(100), "TaxIdNum" VARCHAR(32), "State" VARCHAR(3), "Country" VARCHAR(3), "Version" INTEGER);
CREATE TABLE "OADM" ("Code" INTEGER, "CompnyName" VARCHAR(100), "MltpBrnchs" VARCHAR(1));
-- OUSR: os usuários, que cada procedure lê ao nascer (B1Helper.GetUser).
CREATE TABLE "OUSR" ("USERID" INTEGER, "USER_CODE" VARCHAR(25) PRIMARY KEY, "U_NAME" VARCHAR(155), "SUPERUSER" CHAR(1), "INTERNAL_K" INTEGER);
CREATE TABLE "OBPL" ("BPLId" INTEGER, "BPLName" VARCHAR(100), "TaxIdNum" VARCHAR(32), "DflWhs" VARCHAR(8), "AliasName" VARCHAR(100), "Disabled" VARCHAR(1),
    "RevOffice" VARCHAR(32), "TaxIdNum2" VARCHAR(32), "AddtnlId" VARCHAR(32), "Country" VARCHAR(3), "State" VARCHAR(3), "County" VARCHAR(100),
    "Block" VARCHAR(100), "ZipCode" VARCHAR(20), "Street" VARCHAR(100), "StreetNo" VARCHAR(100), "Building" VARCHAR(100), "DflTaxCode" VARCHAR(8));

-- Municípios e países
CREATE TABLE "OCNT" ("AbsId" INTEGER, "Code" VARCHAR(20), "Name" VARCHAR(100), "State" VARCHAR(3), "Country" VARCHAR(3), "IbgeCode" VARCHAR(20));
CREATE TABLE "OCRY" ("Code" VARCHAR(3), "Name" VARCHAR(100), "CntCodNum" VARCHAR(10));

-- Parceiros de negócio
CREATE TABLE "OCTG" ("GroupNum" SMALLINT, "PymntGroup" VARCHAR(100));
CREATE TABLE "OCRD" ("CardCode" VARCHAR(15), "CardName" VARCHAR(100), "CardType" VARCHAR(1), "AliasName" VARCHAR(100),
    "Phone1" VARCHAR(20), "Phone2" VARCHAR(20), "Fax" VARCHAR(20), "E_Mail" VARCHAR(100), "ShipToDef" VARCHAR(50), "BillToDef" VARCHAR(50),
    "State1" VARCHAR(3), "GroupNum" SMALLINT, "PymCode" VARCHAR(15), "UpdateDate" TIMESTAMP, "CreateDate" TIMESTAMP, "AddID" VARCHAR(64), "Address" VARCHAR(100),
    "U_TX_SitResp" VARCHAR(1), "U_TX_SN" VARCHAR(1), "DebPayAcct" VARCHAR(15), "U_TX_DCReEmpColigada" VARCHAR(1));
CREATE TABLE "CRD1" ("CardCode" VARCHAR(15), "Address" VARCHAR(50), "AdresType" VARCHAR(1), "AddrType" VARCHAR(100),
    "Street" VARCHAR(100), "StreetNo" VARCHAR(100), "Building" VARCHAR(100), "Block" VARCHAR(100), "ZipCode" VARCHAR(20),
    "City" VARCHAR(100), "County" VARCHAR(100), "State" VARCHAR(3), "Country" VARCHAR(3));
CREATE TABLE "CRD7" ("CardCode" VARCHAR(15), "Address" VARCHAR(50), "AddrType" VARCHAR(1), "TaxId0" VARCHAR(32),
    "TaxId1" VARCHAR(32), "TaxId3" VARCHAR(32), "TaxId4" VARCHAR(32), "TaxId8" VARCHAR(32), "CNAEId" INTEGER, "TaxId5" VARCHAR(32));
CREATE TABLE "OCNA" ("AbsId" INTEGER, "CNAECode" VARCHAR(20), "Descrip" VARCHAR(254));
CREATE TABLE "OCPR" ("CntctCode" INTEGER, "CardCode" VARCHAR(15), "Name" VARCHAR(50), "E_MailL" VARCHAR(100), "Active" VARCHAR(1));

-- Itens
CREATE TABLE "OITM" ("ItemCode" VARCHAR(50), "ItemName" VARCHAR(200), "CodeBars" VARCHAR(254), "InvntryUom" VARCHAR(100), "SalUnitMsr" VARCHAR(100),
    "DfltWH" VARCHAR(8), "InvntItem" VARCHAR(1), "ProductSrc" INTEGER, "NCMCode" INTEGER, "MatType" INTEGER, "SWeight1" DECIMAL(19,6),
    "ItmsGrpCod" INTEGER, "UpdateDate" TIMESTAMP, "CreateDate" TIMESTAMP, "U_B1SYS_FedServC" VARCHAR(20), "ISvcCode" INTEGER, "CardCode" VARCHAR(15), "NumInSale" DECIMAL(19,6), "AvgPrice" DECIMAL(19,6),
    "ItemClass" VARCHAR(1), "U_B1SYS_ItmClssC" VARCHAR(20), "U_B1SYS_SPEDICMSRate" DECIMAL(19,6), "U_TX_CodEANTrib" VARCHAR(14), "U_TX_CodigoCest" VARCHAR(10),
    "U_TX_ValorIcmsMensal" DECIMAL(19,6), "U_TX_ValorIpiMensal" DECIMAL(19,6), "U_TX_CodAtivEcon" VARCHAR(20));
-- As 64 propriedades do item (QryGroup1..QryGroup64, "Y" ou "N"), que o cadastro dos produtos lê.
DO $$ BEGIN FOR i IN 1..64 LOOP EXECUTE format('ALTER TABLE "OITM" ADD COLUMN "QryGroup%s" VARCHAR(1) DEFAULT ''N''', i); END LOOP; END $$;
CREATE TABLE "OSCD" ("AbsEntry" INTEGER, "ServiceCD" VARCHAR(20), "Descrip" VARCHAR(254));
CREATE TABLE "ITM1" ("ItemCode" VARCHAR(50), "PriceList" INTEGER, "Price" DECIMAL(19,6));
-- ITM3: a natureza da receita do item (os três primeiros caracteres de IncNature são o código), que o relatório das saídas da DIRBI lê.
CREATE TABLE "ITM3" ("ItemCode" VARCHAR(50), "IncNature" VARCHAR(20), "Descr" VARCHAR(254));
CREATE TABLE "ONCM" ("AbsEntry" INTEGER, "NcmCode" VARCHAR(20), "Descrip" VARCHAR(254));
CREATE TABLE "OBFI" ("Code" VARCHAR(20), "Descr" VARCHAR(254));
CREATE TABLE "OUSG" ("ID" INTEGER, "Usage" VARCHAR(100));
CREATE TABLE "OITT" ("Code" VARCHAR(50), "TreeType" VARCHAR(1), "Qauntity" DECIMAL(19,6));
CREATE TABLE "ITT1" ("Father" VARCHAR(50), "ChildNum" INTEGER, "Code" VARCHAR(50), "Quantity" DECIMAL(19,6), "Warehouse" VARCHAR(8));
CREATE TABLE "OWHS" ("WhsCode" VARCHAR(8), "WhsName" VARCHAR(100), "BPLid" INTEGER);
-- Estoque de cada item por depósito (OITW), que a exportação indireta confere quando as chaves não cobrem a quantidade exportada.
CREATE TABLE "OITW" ("ItemCode" VARCHAR(50), "WhsCode" VARCHAR(8), "OnHand" DECIMAL(19,6));
CREATE TABLE "OINM" ("TransNum" INTEGER, "TransType" INTEGER, "CreatedBy" INTEGER, "BASE_REF" VARCHAR(11), "DocLineNum" INTEGER,
    "DocDate" TIMESTAMP, "ItemCode" VARCHAR(50), "Warehouse" VARCHAR(8), "InQty" DECIMAL(19,6), "OutQty" DECIMAL(19,6));
CREATE TABLE "OIVL" (LIKE "OINM");
-- Ordens de produção (OWOR), com os campos de usuário que a importação do Bloco K lê: o tipo da ordem (U_TX_TipoOP) e se ela entra no Bloco K (U_TX_BlocoK).
CREATE TABLE "OWOR" ("DocEntry" INTEGER, "DocNum" INTEGER, "ObjType" INTEGER, "Type" VARCHAR(1), "Status" VARCHAR(1), "ItemCode" VARCHAR(50),
    "PostDate" TIMESTAMP, "DueDate" TIMESTAMP, "CloseDate" TIMESTAMP, "CmpltQty" DECIMAL(19,6), "Warehouse" VARCHAR(8), "U_TX_TipoOP" VARCHAR(1), "U_TX_BlocoK" INTEGER);
CREATE TABLE "OIBT" ("ItemCode" VARCHAR(50), "BatchNum" VARCHAR(36), "WhsCode" VARCHAR(8), "PrdDate" TIMESTAMP, "ExpDate" TIMESTAMP, "Quantity" DECIMAL(19,6));
CREATE TABLE "IBT1" ("ItemCode" VARCHAR(50), "BatchNum" VARCHAR(36), "WhsCode" VARCHAR(8), "BaseType" INTEGER, "BaseEntry" INTEGER,
    "BaseLinNum" INTEGER, "Quantity" DECIMAL(19,6));

-- Impostos: tipos (OSTT), categorias da nota fiscal (ONFT: ICMS, IPI, PIS, COFINS, ICMS-ST, ISS...), códigos, modelos de nota (ONFM)
CREATE TABLE "ONFT" ("AbsId" INTEGER, "Code" VARCHAR(20), "Descr" VARCHAR(100));
CREATE TABLE "OSTT" ("AbsId" INTEGER, "Name" VARCHAR(100), "NfTaxId" INTEGER);
CREATE TABLE "OSTA" ("Code" VARCHAR(8), "Type" INTEGER, "Rate" DECIMAL(19,6), "U_Base" DECIMAL(19,6), "U_Outros" DECIMAL(19,6), "U_Isento" DECIMAL(19,6));
CREATE TABLE "STC1" ("STCCode" VARCHAR(8), "STACode" VARCHAR(8), "STAType" INTEGER, "CstSuffix" VARCHAR(3));
CREATE TABLE "OTCD" ("AbsId" INTEGER, "TransType" INTEGER, "Usage" INTEGER, "CardCode" VARCHAR(15), "ItemCode" VARCHAR(50),
    "Address" VARCHAR(50), "WhsCode" VARCHAR(8), "BPLId" INTEGER, "TaxCode" VARCHAR(8));
CREATE TABLE "OCST" ("Code" VARCHAR(8), "Descr" VARCHAR(254));
CREATE TABLE "ONFM" ("AbsEntry" INTEGER, "NfmCode" VARCHAR(10), "NfmName" VARCHAR(100));

-- Documentos de marketing: cabeçalho (OINV), linhas (INV1), impostos das linhas (INV4), parcelas (INV6) e extensão fiscal (INV12);
-- as outras notas (saída, entrada e devoluções) têm as mesmas colunas.
CREATE TABLE "OINV" ("DocEntry" INTEGER, "DocNum" INTEGER, "ObjType" VARCHAR(20), "DocStatus" VARCHAR(1), "CANCELED" VARCHAR(1),
    "DocDate" TIMESTAMP, "TaxDate" TIMESTAMP, "DocDueDate" TIMESTAMP, "CardCode" VARCHAR(15), "CardName" VARCHAR(100), "DocCur" VARCHAR(3),
    "DocTotal" DECIMAL(19,6), "DiscSum" DECIMAL(19,6), "TotalExpns" DECIMAL(19,6), "Serial" INTEGER, "SeriesStr" VARCHAR(3), "SubStr" VARCHAR(3),
    "Model" INTEGER, "SeqCode" INTEGER, "TransId" INTEGER, "BPLId" INTEGER, "GroupNum" SMALLINT, "PeyMethod" VARCHAR(15),
    "NumAtCard" VARCHAR(100), "Comments" VARCHAR(254), "U_ChaveAcesso" VARCHAR(44), "Project" VARCHAR(20), "JrnlMemo" VARCHAR(50), "PayToCode" VARCHAR(50),
    "SlpCode" INTEGER, "VersionNum" VARCHAR(11), "U_TX_OrigemIbge" VARCHAR(20), "Installmnt" SMALLINT,
    "U_TX_TermTelef" VARCHAR(20), "U_TX_TermTelPrinc" VARCHAR(20), "U_ChaveAutenticacao" VARCHAR(100), "U_TX_TipoUtilizacao" VARCHAR(2), "U_TX_TipoCliente" VARCHAR(2),
    "U_TX_NDfe" VARCHAR(20), "U_TX_DtComp" TIMESTAMP, "U_TX_TotFatCom" DECIMAL(19,6), "U_TX_PDV_NF_21_22_Gerado" VARCHAR(1), "DocRate" DECIMAL(19,6), "U_TX_TpPrazoExp" INTEGER,
    "NfeValue" DECIMAL(19,6), "OwnerCode" INTEGER, "ShipToCode" VARCHAR(50), "U_TX_CodNatRend" VARCHAR(10),
    "U_TX_CodRespICMSST" VARCHAR(2), "U_TX_DocTypeRef" VARCHAR(20), "U_TX_DocEntryRef" INTEGER, "U_TX_Situacao_DES_Vitoria" INTEGER, "U_TX_CodInfAdic" VARCHAR(40));
-- O HANA lê em maiúsculas o nome sem aspas, e a consulta das notas modelo 21/22 compara Canceled assim; as tabelas feitas com LIKE "OINV" a têm sem valor.
ALTER TABLE "OINV" ADD COLUMN canceled VARCHAR(1) GENERATED ALWAYS AS ("CANCELED") STORED;
CREATE TABLE "INV1" ("DocEntry" INTEGER, "LineNum" INTEGER, "ObjType" VARCHAR(20), "ItemCode" VARCHAR(50), "Dscription" VARCHAR(200),
    "Quantity" DECIMAL(19,6), "InvQty" DECIMAL(19,6), "NumPerMsr" DECIMAL(19,6), "unitMsr" VARCHAR(100), "UomCode" VARCHAR(20),
    "Price" DECIMAL(19,6), "DiscPrcnt" DECIMAL(19,6), "LineTotal" DECIMAL(19,6), "StockSum" DECIMAL(19,6), "Currency" VARCHAR(3),
    "WhsCode" VARCHAR(8), "AcctCode" VARCHAR(15), "CFOPCode" VARCHAR(6), "CSTCode" VARCHAR(6), "CSTfIPI" VARCHAR(2), "CSTfPIS" VARCHAR(2),
    "CSTfCOFINS" VARCHAR(2), "Usage" INTEGER, "TaxCode" VARCHAR(8), "InvntSttus" VARCHAR(1), "OpenCreQty" DECIMAL(19,6), "DocDate" TIMESTAMP,
    "BaseType" INTEGER, "BaseEntry" INTEGER, "BaseLine" INTEGER, "OcrCode" VARCHAR(8), "Project" VARCHAR(20),
    "PriceBefDi" DECIMAL(19,6), "OcrCode2" VARCHAR(8), "OcrCode3" VARCHAR(8), "OcrCode4" VARCHAR(8), "OcrCode5" VARCHAR(8), "TaxOnly" VARCHAR(1),
    "CodeBars" VARCHAR(254), "SubCatNum" VARCHAR(50), "VisOrder" INTEGER, "TargetType" INTEGER, "U_TX_QtdeFCI" DECIMAL(19,6), "U_TX_VlrAduaneiroFCI" DECIMAL(19,6),
    "U_TX_vBCSTRet" DECIMAL(19,6), "U_TX_pST" DECIMAL(19,6), "U_TX_vICMSSTRet" DECIMAL(19,6), "U_TX_vICMSSubst" DECIMAL(19,6));
CREATE TABLE "INV4" ("DocEntry" INTEGER, "LineNum" INTEGER, "ObjType" VARCHAR(20), "StaCode" VARCHAR(8), "StaType" INTEGER,
    "BaseSum" DECIMAL(19,6), "TaxRate" DECIMAL(19,6), "TaxSum" DECIMAL(19,6), "U_Reducao1" DECIMAL(19,6), "U_Lucro" DECIMAL(19,6), "RelateType" INTEGER);
CREATE TABLE "INV6" ("DocEntry" INTEGER, "InstlmntID" INTEGER, "ObjType" VARCHAR(20), "DueDate" TIMESTAMP, "InsTotal" DECIMAL(19,6));
CREATE TABLE "INV12" ("DocEntry" INTEGER, "ObjType" VARCHAR(20), "TaxId0" VARCHAR(32), "TaxId1" VARCHAR(32), "TaxId4" VARCHAR(32),
    "StateS" VARCHAR(3), "StateB" VARCHAR(3), "CountyB" INTEGER, "MainUsage" INTEGER, "Incoterms" VARCHAR(6),
    "AddrTypeS" VARCHAR(100), "StreetS" VARCHAR(100), "StreetNoS" VARCHAR(100), "BuildingS" VARCHAR(100), "BlockS" VARCHAR(100),
    "CountyS" VARCHAR(100), "ZipCodeS" VARCHAR(20), "State" VARCHAR(3), "Carrier" VARCHAR(15), "Vehicle" VARCHAR(20), "QoP" VARCHAR(20),
    "NetWeight" DECIMAL(19,6), "GrsWeight" DECIMAL(19,6),
    "NfRef" VARCHAR(100), "VidState" VARCHAR(3), "PackDesc" VARCHAR(50), "CountryS" VARCHAR(3), "CountryB" VARCHAR(3), "CityB" VARCHAR(100),
    "AddrTypeB" VARCHAR(100), "StreetB" VARCHAR(100), "StreetNoB" VARCHAR(100), "BuildingB" VARCHAR(100), "BlockB" VARCHAR(100), "TaxId5" VARCHAR(32),
    "TaxId3" VARCHAR(32), "TaxId8" VARCHAR(32), "ZipCodeB" VARCHAR(20));
-- Despesas adicionais do documento (INV3) e das linhas (INV13).
CREATE TABLE "INV3" ("DocEntry" INTEGER, "ObjType" VARCHAR(20), "ExpnsCode" INTEGER, "TaxCode" VARCHAR(8), "LineTotal" DECIMAL(19,6), "DistrbMthd" VARCHAR(1));
CREATE TABLE "INV13" ("DocEntry" INTEGER, "LineNum" INTEGER, "ObjType" VARCHAR(20), "ExpnsCode" INTEGER, "LineTotal" DECIMAL(19,6));
CREATE TABLE "INV21" ("DocEntry" INTEGER, "ObjectType" VARCHAR(20), "LineNum" INTEGER, "RefDocEntr" INTEGER, "RefObjType" VARCHAR(20), "RefDocNum" INTEGER);
CREATE TABLE "ODLN" (LIKE "OINV");   CREATE TABLE "DLN1" (LIKE "INV1");
CREATE TABLE "DLN4" (LIKE "INV4");   CREATE TABLE "DLN12" (LIKE "INV12");
CREATE TABLE "DLN3" (LIKE "INV3");   CREATE TABLE "DLN13" (LIKE "INV13");
CREATE TABLE "ORIN" (LIKE "OINV");   CREATE TABLE "RIN1" (LIKE "INV1");
CREATE TABLE "RIN4" (LIKE "INV4");   CREATE TABLE "RIN12" (LIKE "INV12");
CREATE TABLE "RIN3" (LIKE "INV3");   CREATE TABLE "RIN13" (LIKE "INV13");
CREATE TABLE "ORDN" (LIKE "OINV");   CREATE TABLE "RDN1" (LIKE "INV1");
CREATE TABLE "RDN4" (LIKE "INV4");   CREATE TABLE "RDN12" (LIKE "INV12");
CREATE TABLE "RDN3" (LIKE "INV3");   CREATE TABLE "RDN13" (LIKE "INV13");
CREATE TABLE "OPCH" (LIKE "OINV");   CREATE TABLE "PCH1" (LIKE "INV1");
CREATE TABLE "PCH4" (LIKE "INV4");   CREATE TABLE "PCH12" (LIKE "INV12");
CREATE TABLE "PCH3" (LIKE "INV3");   CREATE TABLE "PCH13" (LIKE "INV13");
CREATE TABLE "OPDN" (LIKE "OINV");   CREATE TABLE "PDN1" (LIKE "INV1");
CREATE TABLE "PDN4" (LIKE "INV4");   CREATE TABLE "PDN12" (LIKE "INV12");
CREATE TABLE "PDN3" (LIKE "INV3");   CREATE TABLE "PDN13" (LIKE "INV13");
CREATE TABLE "ORPC" (LIKE "OINV");   CREATE TABLE "RPC1" (LIKE "INV1");
CREATE TABLE "RPC4" (LIKE "INV4");   CREATE TABLE "RPC12" (LIKE "INV12");
CREATE TABLE "RPC3" (LIKE "INV3");   CREATE TABLE "RPC13" (LIKE "INV13");
CREATE TABLE "ORPD" (LIKE "OINV");   CREATE TABLE "RPD1" (LIKE "INV1");
CREATE TABLE "RPD4" (LIKE "INV4");   CREATE TABLE "RPD12" (LIKE "INV12");
CREATE TABLE "RPD3" (LIKE "INV3");   CREATE TABLE "RPD13" (LIKE "INV13");
CREATE TABLE "PCH6" (LIKE "INV6");
-- Pedidos de venda (ORDR) e de compra (OPOR), que o SISCOSERV lê com as notas que os faturam.
CREATE TABLE "ORDR" (LIKE "OINV");   CREATE TABLE "RDR1" (LIKE "INV1");   CREATE TABLE "RDR12" (LIKE "INV12");
CREATE TABLE "OPOR" (LIKE "OINV");   CREATE TABLE "POR1" (LIKE "INV1");   CREATE TABLE "POR12" (LIKE "INV12");
-- Esboços (ODRF/DRF1): o documento ainda não lançado, com o tipo do documento em ObjType.
CREATE TABLE "ODRF" (LIKE "OINV");   CREATE TABLE "DRF1" (LIKE "INV1");
-- Estoque: saídas (OIGE/IGE1) e entradas de mercadoria (OIGN/IGN1), as da produção com a ordem (OWOR) em BaseEntry.
CREATE TABLE "OIGE" (LIKE "OINV");   CREATE TABLE "IGE1" (LIKE "INV1");
CREATE TABLE "OIGN" (LIKE "OINV");   CREATE TABLE "IGN1" (LIKE "INV1");
-- Documentos referenciados da entrada de mercadoria (IGN21): a ordem de produção (RefObjType 202) de uma desmontagem.
CREATE TABLE "IGN21" ("DocEntry" INTEGER, "LineNum" INTEGER, "RefDocEntr" INTEGER, "RefDocNum" INTEGER, "RefObjType" VARCHAR(20), "IssueDate" TIMESTAMP);
CREATE TABLE "OPYM" ("PayMethCod" VARCHAR(15), "Descript" VARCHAR(100), "BankTransf" VARCHAR(1));

-- Contabilidade: plano de contas, lançamentos, regras de distribuição, códigos de transação, classes de ativo, modelos de relatório financeiro
CREATE TABLE "OACT" ("AcctCode" VARCHAR(15), "AcctName" VARCHAR(100), "FormatCode" VARCHAR(210), "FatherNum" VARCHAR(15),
    "Levels" INTEGER, "Postable" VARCHAR(1), "GroupMask" INTEGER, "ActType" VARCHAR(1), "CurrTotal" DECIMAL(19,6), "CreateDate" TIMESTAMP,
    "GrpLine" INTEGER, "U_TX_NAT_REC" VARCHAR(3), "U_TX_NatAccount" VARCHAR(2), "U_TX_RegCaixa" VARCHAR(1),
    "U_TX_CodigoDesIf" VARCHAR(20), "U_TX_ContaCOSIF" VARCHAR(20), "U_TX_Des_Mista" VARCHAR(2), "U_TX_OutrosProdServDesIf" VARCHAR(20), "U_TX_Des_ContaSuperior" VARCHAR(20), "U_TX_OcultarConta" VARCHAR(10));
-- OJDT/JDT1: os lançamentos contábeis e as suas linhas, que as procedures leem e o substituto SAPbobsCOM grava (JournalEntries).
CREATE TABLE "OJDT" ("TransId" INTEGER PRIMARY KEY, "Number" INTEGER, "TransType" VARCHAR(20), "BaseRef" VARCHAR(11), "RefDate" TIMESTAMP, "DueDate" TIMESTAMP,
    "TaxDate" TIMESTAMP, "Memo" VARCHAR(50), "TransCode" VARCHAR(4), "Indicator" VARCHAR(2), "BPLId" INTEGER, "StornoToTr" INTEGER, "CreatedBy" INTEGER, "Project" VARCHAR(20), "AutoStorno" VARCHAR(1));
CREATE TABLE "JDT1" ("TransId" INTEGER, "Line_ID" INTEGER, "Account" VARCHAR(15), "ShortName" VARCHAR(15), "ContraAct" VARCHAR(15),
    "LineMemo" VARCHAR(50), "RefDate" TIMESTAMP, "DueDate" TIMESTAMP, "TaxDate" TIMESTAMP, "Debit" DECIMAL(19,6), "Credit" DECIMAL(19,6), "BalDueDeb" DECIMAL(19,6),
    "BalDueCred" DECIMAL(19,6), "TransType" VARCHAR(20), "LineType" INTEGER, "Closed" VARCHAR(1), "SourceLine" INTEGER, "BPLId" INTEGER,
    "ProfitCode" VARCHAR(8), "OcrCode2" VARCHAR(8), "OcrCode3" VARCHAR(8), "OcrCode4" VARCHAR(8), "OcrCode5" VARCHAR(8), "Project" VARCHAR(20), "Ref1" VARCHAR(100),
    PRIMARY KEY ("TransId", "Line_ID"));
CREATE TABLE "OOCR" ("OcrCode" VARCHAR(8), "OcrName" VARCHAR(30), "OcrTotal" DECIMAL(19,6), "Direct" VARCHAR(1), "DimCode" INTEGER);
CREATE TABLE "OTRC" ("TrnsCode" VARCHAR(4), "TrnsCodDsc" VARCHAR(30));
CREATE TABLE "OACS" ("Code" VARCHAR(20), "Descr" VARCHAR(100), "BPLId" INTEGER);
CREATE TABLE "OFRT" ("TemplateId" INTEGER, "Name" VARCHAR(100));
CREATE TABLE "OFRC" ("TemplateId" INTEGER, "CatId" INTEGER, "Name" VARCHAR(100), "FatherNum" INTEGER, "Levels" INTEGER, "VisOrder" INTEGER,
    "GroupMask" INTEGER, "NatAccount" VARCHAR(2), "Reversal" VARCHAR(1), "Notes" VARCHAR(254));
CREATE TABLE "FRC1" ("TemplateId" INTEGER, "CatId" INTEGER, "AcctCode" VARCHAR(15));

-- Recebimentos e pagamentos: cabeçalho (ORCT, OVPM), notas pagas (RCT2, VPM2), cartões (RCT3, OCRC); retenções na fonte das notas (INV5, OWHT, OWTT)
CREATE TABLE "ORCT" ("DocEntry" INTEGER, "DocNum" INTEGER, "DocDate" TIMESTAMP, "TaxDate" TIMESTAMP, "CardCode" VARCHAR(15),
    "CardName" VARCHAR(100), "DocTotal" DECIMAL(19,6), "CashAcct" VARCHAR(15), "BPLId" INTEGER, "Canceled" VARCHAR(1), "Comments" VARCHAR(254));
CREATE TABLE "RCT2" ("DocNum" INTEGER, "InvoiceId" INTEGER, "DocEntry" INTEGER, "InvType" VARCHAR(20), "InstId" INTEGER, "SumApplied" DECIMAL(19,6));
CREATE TABLE "OVPM" (LIKE "ORCT");   CREATE TABLE "VPM2" (LIKE "RCT2");
CREATE TABLE "RCT3" ("DocNum" INTEGER, "LineID" INTEGER, "CreditCard" INTEGER, "CrTypeCode" INTEGER, "CreditSum" DECIMAL(19,6), "CreditAcct" VARCHAR(15));
CREATE TABLE "OCRC" ("CreditCard" INTEGER, "CardName" VARCHAR(100));
CREATE TABLE "INV5" ("AbsEntry" INTEGER, "LineNum" INTEGER, "WTCode" VARCHAR(4), "TaxbleAmnt" DECIMAL(19,6), "WTAmnt" DECIMAL(19,6));
CREATE TABLE "PCH5" (LIKE "INV5");   CREATE TABLE "DRF5" (LIKE "INV5");
CREATE TABLE "OWHT" ("WTCode" VARCHAR(4), "WTName" VARCHAR(50), "OffClCode" VARCHAR(20), "WTTypeId" INTEGER, "U_TX_NatRet" VARCHAR(2));
CREATE TABLE "OWTT" ("WTTypeId" INTEGER, "Name" VARCHAR(50));

-- Definições das tabelas (OUTB), campos (CUFD, valores válidos em UFD1) e objetos (OUDO) de usuário, que o substituto SAPbobsCOM grava.
CREATE TABLE "OUTB" ("TableName" VARCHAR(19), "Descr" VARCHAR(30), "ObjectType" INTEGER);
CREATE TABLE "CUFD" ("TableID" VARCHAR(20), "FieldID" INTEGER, "AliasID" VARCHAR(50), "Descr" VARCHAR(80), "TypeID" VARCHAR(1), "EditSize" INTEGER,
    "NotNull" VARCHAR(1), "RTable" VARCHAR(20));
CREATE TABLE "UFD1" ("TableID" VARCHAR(20), "FieldID" INTEGER, "IndexID" INTEGER, "FldValue" VARCHAR(254), "Descr" VARCHAR(254));
CREATE TABLE "OUDO" ("Code" VARCHAR(20), "Name" VARCHAR(100), "TableName" VARCHAR(20), "TYPE" INTEGER, "CanCancel" VARCHAR(1), "CanClose" VARCHAR(1),
    "CanDelete" VARCHAR(1), "CanFind" VARCHAR(1), "MngSeries" VARCHAR(1));

-- Tabela de usuário da Dimob (@DIMOBNF): as vendas de imóveis por nota (U_ChaveNF: o DocEntry da nota de saída)
CREATE TABLE "@DIMOBNF" ("Code" VARCHAR(50), "Name" VARCHAR(100), "U_ChaveNF" VARCHAR(14), "U_TipoRegistro" VARCHAR(3), "U_CNPJDeclarante" VARCHAR(14),
    "U_Ano" VARCHAR(4), "U_SeqVenda" INTEGER, "U_CNPJComprador" VARCHAR(14), "U_NomeComprador" VARCHAR(60), "U_CNPJVendedor" VARCHAR(14),
    "U_NomeVendedor" VARCHAR(60), "U_NumeroContrato" VARCHAR(6), "U_DataContrato" TIMESTAMP, "U_ValorVenda" DECIMAL(19,6), "U_ValorComissao" DECIMAL(19,6),
    "U_TipoImovel" VARCHAR(1), "U_EndImovel" VARCHAR(60), "U_CEPImovel" VARCHAR(60), "U_MunicipioImovel" VARCHAR(8), "U_EstadoImovel" VARCHAR(2));
