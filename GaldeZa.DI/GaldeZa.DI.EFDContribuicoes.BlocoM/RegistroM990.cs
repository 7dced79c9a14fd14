/*
 * Closing record of the M block, built from the block record it closes.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class RegistroM990 : RegistroEncerramento
    {
        public RegistroM990(IRegistro bloco) : base("M990", bloco)
        {
        }
    }
}
