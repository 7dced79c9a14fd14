/*
 * Closing record F990 of block F, handled entirely by RegistroEncerramento.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes.BlocoF
{
    public class RegistroF990 : RegistroEncerramento
    {
        public RegistroF990(IRegistro bloco) : base("F990", bloco)
        {
        }
    }
}
