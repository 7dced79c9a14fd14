using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC510 : Registro, IRegistroEstabelecimento
    {
        private readonly Numerico _numItem = new Numerico("NUM_ITEM", 3, true);

        private readonly Alpha _codItem = new Alpha("COD_ITEM", 60);

        private readonly Numerico _codClassificacao = new Numerico("COD_CLASS", 4, true);

        private readonly Numerico _qtde = new Numerico("QTD", 1, true);

        private readonly Alpha _unidade = new Alpha("UNID", 6);

        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 18, false, false, 2);

        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 18, false, false, 2);

        private readonly NumericoCodigoIdentificacao _cstIcms = new NumericoCodigoIdentificacao("CST_ICMS", 3);

        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4);

        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18, false, false, 2);

        private readonly Numerico _aliqIcms = new Numerico("ALIQ_ICMS", 6, false, false, 2);

        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18, false, false, 2);

        private readonly Numerico _valorBaseIcmsSt = new Numerico("VL_BC_ICMS_ST", 18, false, false, 2);

        private readonly Numerico _aliqSt = new Numerico("ALIQ_ST", 6, true, false, 2);

        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 18, false, false, 2);

        private readonly Alpha _indReceita = new Alpha("IND_REC", 1);

        private readonly Alpha _codParticipante = new Alpha("COD_PART", 60);

        private readonly Numerico _valorPis = new Numerico("VL_PIS", 18, false, false, 2);

        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 18, false, false, 2);

        private readonly Alpha _codConta = new Alpha("COD_CTA", 30);

        public RegistroC510() : base("C510")
        {
        }
    }
}
