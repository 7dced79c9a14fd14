/*
 * Looks up a DmaMunicipio by IBGE code and returns its CodigoDma. It returns 0 when the code is 0
 * or when no row matches.
 */
using System.Linq;

namespace GaldeZa.DI.DmaBA
{
    public class DmaHelper
    {
        public static int GetMuncipioCode(int ibgeCode)
        {
            if(ibgeCode == 0)
                return 0;

            var municipio = DBTaxOne.GetAll<DmaMunicipio>(new System.Collections.Generic.KeyValuePair<string, object>(DmaMunicipio.FieldsName.IbgeCode, ibgeCode)).FirstOrDefault();
            if (municipio != null)
                return municipio.CodigoDma;
            return 0;
        }
    }
}
