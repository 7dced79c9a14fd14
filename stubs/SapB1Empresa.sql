-- As tabelas da empresa do SAP Business One (o banco da empresa, CompanyDb), vazias, no schema corrente do
-- PostgreSQL em que o substituto Sap.Data.Hana abre o HANA. Ex.: psql -c 'CREATE SCHEMA "SBODEMOBR"' e
-- PGOPTIONS='-c search_path="SBODEMOBR"' psql -f stubs/SapB1Empresa.sql
-- OUSR: os usuários, que cada procedure lê ao nascer (B1Helper.GetUser).
CREATE TABLE "OUSR" ("USERID" INTEGER, "USER_CODE" VARCHAR(25) PRIMARY KEY, "U_NAME" VARCHAR(155), "SUPERUSER" CHAR(1), "INTERNAL_K" INTEGER);
