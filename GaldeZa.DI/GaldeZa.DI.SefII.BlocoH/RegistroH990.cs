/*
 * Declares block H's H990 closing record, built around another given record.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.BlocoH
{
    public class RegistroH990 : RegistroEncerramento
    {
        public RegistroH990(IRegistro registro) : base("H990", registro)
        {
        }
    }
}
