/*
 * Defines the closing record "8990" by passing its code and an IRegistro to RegistroEncerramento.
 */
using GaldeZa.DI.Sef.Campos;
using GaldeZa.DI.Sef.Validacao;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SefII.Bloco8
{
    public class Registro8990 :  RegistroEncerramento
    {
        public Registro8990(IRegistro registro) : base("8990", registro)
        {
        }
    }
}
