/*
 * Passes code 1990 and the given record to RegistroEncerramento, adding nothing.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes.Bloco1
{
    public class Registro1990 : RegistroEncerramento
    {
        public Registro1990(IRegistro bloco) : base("1990", bloco)
        {
        }
    }
}
