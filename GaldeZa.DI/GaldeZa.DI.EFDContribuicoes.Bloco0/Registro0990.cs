/*
 * Declares the 0990 closing record for the given block; its only member is the constructor.
 */
using static GaldeZa.DI.EFDContribuicoes.Bloco1.Registro1010;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco0
{
    public class Registro0990 : RegistroEncerramento
    {
        public Registro0990(IRegistro bloco) : base("0990",bloco)
        {

        }
    }
}
