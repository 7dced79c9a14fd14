-- Substituto dos bancos de fora dos programas que as importações dos sistemas externos (GaldeZa.DI.DataImport) leem e gravam, no
-- PostgreSQL das configurações do HANA: o banco das notas do InvoiceOne (DBInvOne, Entidade.GetDbInvName: Process, Importer,
-- ImporterAddition, DisablingProcess e DisablingProcessHist, que também o SPED Fiscal, a DCR-e, a DCI, a DIAP e o ressarcimento ADRC-ST
-- leem), as tabelas do Skill na empresa do SAP Business One (@SKL25NFE, @SKL25IMPOT e o campo U_Justfi dos documentos, sem schema:
-- rode com o search_path da empresa, como stubs/SapB1Empresa.sql) e as notas do AGL/Tax4All (SBO_Tax4All), as reduções Z do CashOne
-- (SBO_CashOne) e as notas do MasterMaq (SBO_MasterMaq), que as procedures Sp_IntegraChavesAgl, Sp_IntegraReducaoCashOne e
-- Sp_IntegraChaveMasterMaq leem (os bancos do AGL e do MasterMaq com o nome no padrão do SBO_CashOne). Só as colunas que o código e
-- essas procedures leem; a ImportedFromId do Process a importação do Skill cria (RecordImported). O DocType do Process e o DocEntry do
-- Importer são texto: o Skill grava neles o ObjType do SAP e um pedaço da chave, que o HANA converte e o PostgreSQL não.
-- Vazias: os registros entram com INSERT.
CREATE SCHEMA IF NOT EXISTS "DBInvOne";
CREATE TABLE IF NOT EXISTS "DBInvOne"."Process" ("BatchId" VARCHAR(100), "CompanyId" INTEGER, "DocType" VARCHAR(20), "DocEntry" INTEGER, "CreateDate" TIMESTAMP,
    "KeyNfe" VARCHAR(44), "StatusId" INTEGER, "InfComplementar" VARCHAR(4000));
CREATE TABLE IF NOT EXISTS "DBInvOne"."Importer" ("Id" SERIAL, "CompanyId" INTEGER, "ObjType" INTEGER, "DocEntry" VARCHAR(10), "LineNum" INTEGER, "DocNum" VARCHAR(20),
    "DateRecord" TIMESTAMP, "Place" VARCHAR(100), "PlaceState" VARCHAR(2), "DateClearance" TIMESTAMP, "ExporterCode" VARCHAR(60), "IofValue" NUMERIC(19, 2));
CREATE TABLE IF NOT EXISTS "DBInvOne"."DisablingProcess" ("Id" SERIAL, "CompanyId" INTEGER, "ModelId" INTEGER, "Year" INTEGER, "SerieStr" VARCHAR(10),
    "SerialFrom" INTEGER, "SerialTo" INTEGER, "Reason" VARCHAR(254), "UserName" VARCHAR(100), "StatusId" INTEGER, "ProtocolNumber" VARCHAR(50));
CREATE TABLE IF NOT EXISTS "DBInvOne"."ImporterAddition" ("ImporterId" INTEGER, "NumberSeq" VARCHAR(20));
CREATE TABLE IF NOT EXISTS "DBInvOne"."DisablingProcessHist" ("DisablingId" INTEGER, "StatusId" INTEGER, "DateAdd" TIMESTAMP);

-- Skill: as notas que ele transmitiu (tipo DN, EM, DT, NS, DE, NE, RM ou DM e o DocEntry do documento) e as DIs das linhas.
CREATE TABLE IF NOT EXISTS "@SKL25NFE" ("Code" VARCHAR(50), "U_DocEntry" INTEGER, "U_tipoDocumento" VARCHAR(2), "U_CreateDate" TIMESTAMP, "U_ChaveAcesso" VARCHAR(44),
    "U_inStatus" INTEGER, "U_cdErro" INTEGER, "U_idLote" VARCHAR(50));
CREATE TABLE IF NOT EXISTS "@SKL25IMPOT" ("U_TipoDoc" VARCHAR(2), "U_Chave" VARCHAR(20), "U_LineNum" INTEGER, "U_nDI" VARCHAR(20), "U_dDi" TIMESTAMP,
    "U_xLocDemsemb" VARCHAR(100), "U_UFDesemb" VARCHAR(2), "U_dDesemb" TIMESTAMP, "U_cExportador" VARCHAR(60));
ALTER TABLE "OINV" ADD COLUMN IF NOT EXISTS "U_Justfi" VARCHAR(254); ALTER TABLE "ORIN" ADD COLUMN IF NOT EXISTS "U_Justfi" VARCHAR(254);
ALTER TABLE "ODLN" ADD COLUMN IF NOT EXISTS "U_Justfi" VARCHAR(254); ALTER TABLE "ORDN" ADD COLUMN IF NOT EXISTS "U_Justfi" VARCHAR(254);
ALTER TABLE "OPCH" ADD COLUMN IF NOT EXISTS "U_Justfi" VARCHAR(254); ALTER TABLE "ORPC" ADD COLUMN IF NOT EXISTS "U_Justfi" VARCHAR(254);
ALTER TABLE "OPDN" ADD COLUMN IF NOT EXISTS "U_Justfi" VARCHAR(254); ALTER TABLE "ORPD" ADD COLUMN IF NOT EXISTS "U_Justfi" VARCHAR(254);

-- AGL/Tax4All e MasterMaq: as NF-e emitidas (CNPJ do emitente, o documento do SAP, a chave e a situação da SEFAZ, cStat).
CREATE SCHEMA IF NOT EXISTS "SBO_Tax4All";
CREATE TABLE IF NOT EXISTS "SBO_Tax4All"."NFe" ("CNPJ" VARCHAR(14), "ObjType" VARCHAR(20), "DocEntry" INTEGER, "DataEmissao" TIMESTAMP, "ChaveAcesso" VARCHAR(44), "cStat" INTEGER);
CREATE SCHEMA IF NOT EXISTS "SBO_MasterMaq";
CREATE TABLE IF NOT EXISTS "SBO_MasterMaq"."NFe" (LIKE "SBO_Tax4All"."NFe");

-- CashOne: as reduções Z de cada equipamento (número de série do ECF) do CNPJ.
CREATE SCHEMA IF NOT EXISTS "SBO_CashOne";
CREATE TABLE IF NOT EXISTS "SBO_CashOne"."ReducaoZ" ("CNPJ" VARCHAR(14), "NumeroSerie" VARCHAR(20), "DataMovimento" TIMESTAMP, "CRZ" INTEGER, "COOInicial" INTEGER,
    "COOFinal" INTEGER, "GTInicial" NUMERIC(19, 2), "GTFinal" NUMERIC(19, 2), "VendaBruta" NUMERIC(19, 2), "Desconto" NUMERIC(19, 2), "Cancelamentos" NUMERIC(19, 2));
