/*
 * Declares the H990 closing record and hands the record it receives to the shared closing base.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SpedFiscal.BlocoH
{
    public class RegistroH990 : RegistroEncerramento
    {
        public RegistroH990(IRegistro registroCount) : base("H990", registroCount)
        {
        }
    }
}
