/*
 * Builds block A with just two records, its opening record A001 and its closing record A990, both
 * fed from the shared contribution store.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.PisCofins.BlocoA
{
    public class BlocoA : Bloco 
    {
        internal static readonly string[] modelos =
        {
            "99", //  Outros (Guias, Convenção, Conhecimento de transporte interestadual e intermunicipal, etc)
            "03"
        };

        public BlocoA(IContribStore storeContrib)
        {
            RegistroA001 registroA001 = new RegistroA001(storeContrib);
            // A990 is constructed from the A001 instance, so A001 has to be created first.
            RegistroA990 registroA990 = new RegistroA990(registroA001);

            Registros = new List<IRegistro>
            {
                registroA001,
                registroA990
            };
        }
    }
}
