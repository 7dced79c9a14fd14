/*
 * Declares register E313 on the RegistroNaoImplementando base, supplying only its code.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SpedFiscal.BlocoE
{
    class RegistroE313 : RegistroNaoImplementando
    {
        public RegistroE313() : base("E313")
        {
        }
    }
}
