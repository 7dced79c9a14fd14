/*
 * Returns the counterpart CFOP for a document, using the CFOP pair stored on the tax code that is
 * loaded from the company database.
 */
using System;
using Obberel.DI.B1.Helpers;
using TaxOne.Tipos;
using Obberel.DI.B1.SalesTaxCode;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Extentions
{
    public static class CfopReverseExtensions
    {
        public static string ConvertOperation(this string cfop, string companyDb, string taxCode)
        {
            // The value must be exactly four characters, but it is not checked for digits.
            if (string.IsNullOrWhiteSpace(cfop) || cfop.Length != 4)
            {
                throw new Exception("O CFOP informado no documento é inválido : [{0}]".Fmt(cfop));
            }

            var taxCodeItem = B1Helper.GetByKey<TaxCode>(companyDb, taxCode, "Código de Imposto");

            // If the CFOP matches neither side of the pair, CfopIn is still returned.
            if (taxCodeItem.CfopIn == cfop)
                return taxCodeItem.CfopOut;

            return taxCodeItem.CfopIn;
        }
    }
}
