/*
 * Looks up a municipality row by IBGE code through DBGaldeZa and returns that row's stored code.
 */
using System.Collections.Generic;
using System.Linq;
 using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DIF.DIF_TO
{
    public class DifToHelper
    {
        public static string GetMuncipioCode(string ibgeCode)
        {
            // A null code gives "0", while a code with no matching row gives "" at the return
            // below.
            if (ibgeCode == null) return "0";
            var muncipio =
                DBGaldeZa.GetAll<DifToMunicipio>(new KeyValuePair<string, object>(DifToMunicipio.FieldsName.IbgeCode, ibgeCode)).FirstOrDefault();
            // The value returned is the matched row's own IbgeCode field.
            return muncipio != null ? muncipio.IbgeCode : "";
        }
    }
}
