/*
 * Declares block F's F990 closing record, built around another given record.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.BlocoF
{
    public class RegistroF990 : RegistroEncerramento
    {
        public RegistroF990(IRegistro registro) : base("F990", registro)
        {
        }
    }
}
