/*
 * Declares register E312 on the RegistroNaoImplementando base, supplying only its code.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SpedFiscal.BlocoE
{
    class RegistroE312 : RegistroNaoImplementando
    {
        public RegistroE312() : base("E312")
        {
        }
    }
}
