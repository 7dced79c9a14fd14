/*
 * Closing record 1990 of block 1, built with the given record counter.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1990 : RegistroEncerramento
    {
        public Registro1990(IRegistro registroCount) : base("1990", registroCount) { }
    }
}
