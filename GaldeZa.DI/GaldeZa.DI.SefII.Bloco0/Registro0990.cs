/*
 * Passes code "0990" and the given record to RegistroEncerramento; adds nothing else.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SefII.Bloco0
{
    public class Registro0990 : RegistroEncerramento
    {
        public Registro0990(IRegistro registro) : base("0990", registro)
        {
        }
    }
}
