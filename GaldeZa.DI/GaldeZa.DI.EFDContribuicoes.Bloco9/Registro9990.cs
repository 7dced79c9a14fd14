/*
 * Closing register "9990" built on the given register, with Count preset to 1.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes.Bloco9
{
    public sealed class Registro9990 : RegistroEncerramento
    {
        public Registro9990(IRegistro bloco) : base("9990", bloco)
        {
            Count = 1;
        }
    }
}
