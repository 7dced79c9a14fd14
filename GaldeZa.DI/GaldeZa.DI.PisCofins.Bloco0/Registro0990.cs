/*
 * Closing record 0990, built by RegistroEncerramento around the given block.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.PisCofins.Bloco0
{
    public class Registro0990 : RegistroEncerramento
    {
        public Registro0990(IRegistro bloco) : base("0990", bloco)
        {
        }
    }
}
