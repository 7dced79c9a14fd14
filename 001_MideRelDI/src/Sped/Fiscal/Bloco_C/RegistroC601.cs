using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC601 : Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _numDocFiscalCancel = new Numerico("NUM_DOC_CANC", 9, false, false, 0);

        public RegistroC601()
            : base("C601")
        {
        }
    }
}
