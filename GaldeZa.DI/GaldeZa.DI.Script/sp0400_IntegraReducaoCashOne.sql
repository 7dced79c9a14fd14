CREATE PROCEDURE Sp_IntegraReducaoCashOne
AS
BEGIN
    -- As reduções Z do banco de integração do CashOne (SBO_CashOne) gravadas no movimento de cada ECF do produto (MovEcf): o equipamento da
    -- entidade de mesmo CNPJ com o número de série da redução, a que ainda não tem esse contador de redução (CRZ).
    SET NOCOUNT ON;
    INSERT INTO "MovEcf" ("ECF", "DataEmissao", "ContadorReducaoZ", "COOInicial", "COOFinal", "GrandeTotalInicial", "GrandeTotalFinal", "VendaBruta", "Desconto", "Cancelamentos")
    SELECT E."ID", R."DataMovimento", R."CRZ", R."COOInicial", R."COOFinal", R."GTInicial", R."GTFinal", R."VendaBruta", R."Desconto", R."Cancelamentos"
    FROM [SBO_CashOne].dbo."ReducaoZ" R
    INNER JOIN "Entidade" T ON T."CNPJ" = R."CNPJ"
    INNER JOIN "ECF" E ON E."Entidade" = T."ID" AND E."NSerie" = R."NumeroSerie"
    WHERE NOT EXISTS (SELECT 1 FROM "MovEcf" M WHERE M."ECF" = E."ID" AND M."ContadorReducaoZ" = R."CRZ");
END
