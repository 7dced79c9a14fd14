/*
 * Closing record 9990, built over the given record by RegistroEncerramento.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.FCI.Bloco9
{
    public class Registro9990 : RegistroEncerramento
    {
        public Registro9990(IRegistro bloco) : base("9990", bloco)
        {
        }
    }
}
