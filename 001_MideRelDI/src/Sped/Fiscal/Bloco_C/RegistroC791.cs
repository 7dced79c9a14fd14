using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC791 : Registro, IRegistroMovimentoFilho
    {
        private readonly Alpha _uf = new Alpha("UF", 2, isFixed: true);
        private readonly Numerico _valorBaseIcmsSt = new Numerico("VL_BC_ICMS_ST", 18, false);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST ", 18, false);

        public RegistroC791()
            : base("C791")
        {
        }
    }
}
