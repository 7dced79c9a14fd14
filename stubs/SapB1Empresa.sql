-- As tabelas da empresa do SAP Business One (o banco da empresa, CompanyDb), vazias, no schema corrente do
-- PostgreSQL em que o substituto Sap.Data.Hana abre o HANA. Ex.: psql -c 'CREATE SCHEMA "SBODEMOBR"' e
-- PGOPTIONS='-c search_path="SBODEMOBR"' psql -f stubs/SapB1Empresa.sql
-- OUSR: os usuários, que cada procedure lê ao nascer (B1Helper.GetUser).
CREATE TABLE "OUSR" ("USERID" INTEGER, "USER_CODE" VARCHAR(25) PRIMARY KEY, "U_NAME" VARCHAR(155), "SUPERUSER" CHAR(1), "INTERNAL_K" INTEGER);
-- OJDT/JDT1: os lançamentos contábeis e as suas linhas, que o substituto SAPbobsCOM grava (JournalEntries).
CREATE TABLE "OJDT" ("TransId" INTEGER PRIMARY KEY, "Number" INTEGER, "RefDate" TIMESTAMP, "DueDate" TIMESTAMP, "TaxDate" TIMESTAMP, "Memo" VARCHAR(50), "StornoToTr" INTEGER);
CREATE TABLE "JDT1" ("TransId" INTEGER, "Line_ID" INTEGER, "Account" VARCHAR(15), "ShortName" VARCHAR(15), "Debit" DECIMAL(19,6), "Credit" DECIMAL(19,6),
  "DueDate" TIMESTAMP, "RefDate" TIMESTAMP, "TaxDate" TIMESTAMP, "LineMemo" VARCHAR(50), "BPLId" INTEGER, "Project" VARCHAR(20), "ProfitCode" VARCHAR(8),
  "OcrCode2" VARCHAR(8), "OcrCode3" VARCHAR(8), "OcrCode4" VARCHAR(8), "OcrCode5" VARCHAR(8), PRIMARY KEY ("TransId", "Line_ID"));
