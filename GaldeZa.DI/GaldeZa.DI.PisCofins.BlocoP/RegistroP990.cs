/*
 * Closing record of block P, built with its opening record P001.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.PisCofins.BlocoP
{
    public class RegistroP990 : RegistroEncerramento
    {
        public RegistroP990(IRegistro bloco) : base("P990", bloco)
        {
        }
    }
}
