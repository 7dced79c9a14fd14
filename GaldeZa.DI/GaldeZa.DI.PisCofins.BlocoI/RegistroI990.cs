/*
 * Closing record I990, built by RegistroEncerramento from the code and the given record.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.PisCofins.BlocoI
{
    public class RegistroI990 : RegistroEncerramento
    {
        public RegistroI990(IRegistro registro) : base("I990", registro)
        {
        }
    }
}
