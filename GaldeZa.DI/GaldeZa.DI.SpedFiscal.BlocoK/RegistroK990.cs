/*
 * Closes block K as record K990, built on the record counter passed to the constructor.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SpedFiscal.BlocoK
{
    public class RegistroK990 : RegistroEncerramento
    {
        public RegistroK990(IRegistro registroCount) : base("K990", registroCount)
        {
        }
    }
}
