using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC600 : Registro, IRegistroEstabelecimento
    {
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, isFixed: true);
        private readonly NumericoCodigoIdentificacao _codigoMunicipio = new NumericoCodigoIdentificacao("COD_MUN", 7, false);
        private readonly Alpha _serie = new Alpha("SER", 4, false);
        private readonly Numerico _subSerie = new Numerico("SUB", 3, true, false, 0);
        private readonly Numerico _codigoClasseConsumo = new Numerico("COD_CONS", 2, false, false, 0);
        private readonly Numerico _quantidadeDocumentos = new Numerico("QTD_CONS", 18, true, false, 0);
        private readonly Numerico _quantidadeDocumentosCancelados = new Numerico("QTD_CANC", 18, true, false, 0);
        private readonly NumericoData _dataDocumentos = new NumericoData("DT_DOC", true);
        private readonly Numerico _valorDocumentos = new Numerico("VL_DOC", 18, true, false, 2);
        private readonly Numerico _valorDescontos = new Numerico("VL_DESC", 18);
        private readonly Numerico _consumoTotal = new Numerico("CONS", 18, false, false, 0);
        private readonly Numerico _valorFornecimento = new Numerico("VL_FORN", 18);
        private readonly Numerico _valorServicoNaoTribIcms = new Numerico("VL_SERV_NT", 18);
        private readonly Numerico _valorTerceiricazao = new Numerico("VL_TERC", 18);
        private readonly Numerico _valorDespesasAcessorias = new Numerico("VL_DA", 18);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18);
        private readonly Numerico _valorBaseIcmsSt = new Numerico("VL_BC_ICMS_ST", 18);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 18);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 18, true);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 18, true);


        public RegistroC600()
            : base("C600")
        {
        }
    }
}
