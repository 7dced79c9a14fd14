/*
 * Closing record coded I990, handing one given record to its base.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes.BlocoI
{
    public class RegistroI990 : RegistroEncerramento
    {
        public RegistroI990(IRegistro registro) : base("I990", registro)
        {
        }
    }
}
