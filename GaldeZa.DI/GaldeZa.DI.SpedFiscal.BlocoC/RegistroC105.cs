/*
 * Declares the C105 register with OPER and UF field objects, passing its name to the Registro
 * base.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC105 : Registro
    {
        readonly Numerico _tipoOperacao = new Numerico("OPER", 1, true);
        readonly Alpha _uf = new Alpha("UF", 2, false, false, null);

        public RegistroC105(IFiscalStore contribStore) : base("C105")
        {

        }
    }
}
