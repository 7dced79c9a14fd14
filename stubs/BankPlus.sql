-- Substituto do banco do BankPlus (o add-on de boletos do SAP Business One, de outro fabricante), IntegrationBank: só as tabelas e as
-- colunas que ServicoDoStatusDeBoletos lê e grava: as empresas (IV_IB_CompanyLocal), os boletos (IV_IB_BillOfExchange) e o histórico
-- dos boletos (IV_IB_BillOfExchangeHist). Os boletos entram com INSERT.
CREATE SCHEMA IF NOT EXISTS "IntegrationBank";
CREATE TABLE "IntegrationBank"."IV_IB_CompanyLocal" ("Id" INTEGER, "CompanyDb" VARCHAR(100));
CREATE TABLE "IntegrationBank"."IV_IB_BillOfExchange" ("ID" BIGINT, "CompanyID" INTEGER, "DocEntry" INTEGER, "DocType" INTEGER, "Status" INTEGER);
CREATE TABLE "IntegrationBank"."IV_IB_BillOfExchangeHist" ("BillOfExchange" BIGINT, "Status" INTEGER, "Situation" INTEGER, "AutoComments" VARCHAR(500),
    "Comments" VARCHAR(500), "UserName" VARCHAR(100), "DateCreate" TIMESTAMP, "DocType" INTEGER, "DocEntry" INTEGER);
