/*
 * Translates an IBGE municipality code into its DIEF code by looking up DiefPaMunicipio rows. A
 * null input gives "0", and a code with no match gives an empty string.
 */
using System.Linq;
using System.Collections.Generic;

namespace GaldeZa.DI.DiefPA
{
    public class DiefPaHelper
    {
       public static string GetMuncipioCode(string ibgeCode)
       {
           if(ibgeCode == null)
           {
               return "0";
           }

           // When several rows share the IBGE code, only the first returned is used.
           var municipio = DBTaxOne.GetAll<DiefPaMunicipio>(new KeyValuePair<string, object>(DiefPaMunicipio.FieldsName.IbgeCode, ibgeCode)).FirstOrDefault();
            if(municipio != null)
            {
                return municipio.CodigoDief;
            }

            return "";
       }
    }
}
