/*
 * Declares the J990 record. It passes its code and the given record to RegistroEncerramento, which
 * supplies all its behavior.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SpedContabil.BlocoJ
{
    public class RegistroJ990 : RegistroEncerramento
    {
        public RegistroJ990(IRegistro registro) : base("J990", registro)
        {
        }
    }
}
