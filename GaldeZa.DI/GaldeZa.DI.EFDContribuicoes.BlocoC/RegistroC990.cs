/*
 * Closing record of block C, built over the record passed as registroCount.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    public class RegistroC990 : RegistroEncerramento
    {
        public RegistroC990(IRegistro registroCount) : base("C990", registroCount)
        {
        }
    }
}
