/*
 * Closing record 5990, built over the given record by RegistroEncerramento.
 */
using GaldeZa.DI.Sped;

// ReSharper disable once CheckNamespace
namespace GaldeZa.DI.FCI.Bloco5
{
    public class Registro5990 : RegistroEncerramento
    {
        public Registro5990(IRegistro registro) : base("5990", registro)
        {
        }
    }
}
