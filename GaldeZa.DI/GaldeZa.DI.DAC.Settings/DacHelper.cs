/*
 * Turns an IBGE municipality code into the DAC municipality code by reading the first DacMunicipio
 * row with that IbgeCode; an input of 0 or no matching row returns 0.
 */
using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.DAC.Settings
{
    public class DacHelper
    {
        public static int GetMuncipioCode(int ibgeCode)
        {
            if (ibgeCode == 0)
            {
                return 0;
            }

            var retorno = DBGaldeZa.GetAll<DacMunicipio>(new KeyValuePair<string, object>(DacMunicipio.FieldsName.IbgeCode, ibgeCode)).FirstOrDefault();

            if (retorno != null)
            {
                return retorno.CodigoDac;
            }

            return 0;

        }
    }

}
