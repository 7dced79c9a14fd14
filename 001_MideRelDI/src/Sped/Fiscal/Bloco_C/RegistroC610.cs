using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC610 : Registro, IRegistroEstabelecimento
    {
        private readonly Numerico _docClassificacao = new Numerico("COD_CLASS", 4, false, false, 0);
        private readonly Alpha _codItem = new Alpha("COD_ITEM", 60, isFixed: true);
        private readonly Numerico _qtdeAcumuladaItem = new Numerico("QTD", 18, scale: 3);
        private readonly Alpha _unidade = new Alpha("UNID", 6, isFixed: true);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 18);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 18);
        private readonly NumericoCodigoIdentificacao _cstIcms = new NumericoCodigoIdentificacao("CST_ICMS", 3, false);
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, false);
        private readonly Numerico _aliqIcms = new Numerico("ALIQ_ICMS", 6, false);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18, false);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18, false);
        private readonly Numerico _valorBaseIcmsSt = new Numerico("VL_BC_ICMS_ST", 18, false);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 18, false);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 18, false);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 18, false);
        private readonly Alpha _codConta = new Alpha("COD_CTA", 30, false);

        public RegistroC610()
            : base("C610")
        {
        }
    }
}
