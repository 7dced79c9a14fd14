using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC790 : Registro, IRegistroEstabelecimento
    {
        private readonly NumericoCodigoIdentificacao _cstIcms = new NumericoCodigoIdentificacao("CST_ICMS", 3, false);
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, false);
        private readonly Numerico _aliqIcms = new Numerico("ALIQ_ICMS", 6, false);
        private readonly Numerico _valorOperacao = new Numerico("VL_OPR", 18, false);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18, false);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18, false);
        private readonly Numerico _valorBaseIcmsSt = new Numerico("VL_BC_ICMS_ST", 18, false);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 18, false);
        private readonly Numerico _valorReducaoBaseIcms = new Numerico("VL_RED_BC", 18, false);
        private readonly Alpha _codObs = new Alpha("COD_OBS", 6);

        public RegistroC790()
            : base("C790")
        {
        }
    }
}
