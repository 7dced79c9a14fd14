/*
 * Closing register I990, built on the register it is given through RegistroEncerramento.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedContabil;

namespace GaldeZa.DI.SpedContabil.BlocoI
{
    public class RegistroI990 : RegistroEncerramento
    {
        public RegistroI990(IRegistro registro) : base("I990", registro)
        {
        }
    }
}
