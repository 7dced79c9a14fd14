using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD411 : Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _qtdeCancelados = new Numerico("NUM_DOC_CANC", 1, true, false, 0);

        public RegistroD411() : base("D411") {}
    }
}
