/*
 * Closing register 9990 of block 9, tied to the opening register it is given, with Count set to
 * one.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedContabil;

namespace GaldeZa.DI.SpedContabil.Bloco9
{
    public class Registro9990 : RegistroEncerramento
    {
        public Registro9990(IRegistro registroAbertura) : base("9990", registroAbertura)
        {
            Count = 1;
        }
    }
}
