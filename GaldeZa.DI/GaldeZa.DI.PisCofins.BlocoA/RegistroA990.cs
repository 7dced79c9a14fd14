/*
 * Closes the block passed in with the A990 record through RegistroEncerramento.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.PisCofins.BlocoA
{
    public class RegistroA990 : RegistroEncerramento
    {
        public RegistroA990(IRegistro bloco) : base("A990", bloco)
        {
        }
    }
}
