/*
 * Closing register of block 9, bound to the register passed in, with Count preset to 1.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco9
{
    public sealed class Registro9990 : RegistroEncerramento
    {
        public Registro9990(IRegistro registro) : base("9990", registro)
        {
            NewLineCharacter = "\r\n";
            Count = 1;

        }
    }
}
