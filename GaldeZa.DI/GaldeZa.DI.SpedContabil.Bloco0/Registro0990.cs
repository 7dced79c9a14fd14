/*
 * Record 0990, a closing record built around the opening record it is given.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SpedContabil.Bloco0
{
    public class Registro0990 : RegistroEncerramento
    {
        public Registro0990(IRegistro registroAbertura) : base("0990", registroAbertura)
        {
        }
    }
}
