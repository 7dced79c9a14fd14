/*
 * Record F990 passes its code and the given block record to RegistroEncerramento, which supplies
 * all of its behaviour.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.PisCofins.BlocoF
{
    public class RegistroF990 : RegistroEncerramento
    {
        public RegistroF990(IRegistro bloco) : base("F990", bloco)
        {
        }
    }
}
