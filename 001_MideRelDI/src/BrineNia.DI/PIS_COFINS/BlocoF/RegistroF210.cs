using System.Collections.Generic;

namespace GaldeZa.DI.PisCofins.BlocoF
{
    public class RegistroF210: Sped.Registro, Sped.IRegistroMovimentoFilho
    {
        private readonly Sped.Campos.Numerico _vlrTotalCustoOrcado = new Sped.Campos.Numerico(campoSped: "VL_CUS_ORC", tamanho: 19, obrigatorio: true, casasDecimais: 2);
        private readonly Sped.Campos.Numerico _vlrPagamentos = new Sped.Campos.Numerico(campoSped: "VL_EXC", tamanho: 19, obrigatorio: true, casasDecimais: 2);
        private readonly Sped.Campos.Numerico _vlrBcCustoOrcadoAjustado = new Sped.Campos.Numerico(campoSped: "VL_CUS_ORC_AJU", tamanho: 19, obrigatorio: true, casasDecimais: 2);
        private readonly Sped.Campos.Numerico _vlrBcCustoOrcadoAoMes = new Sped.Campos.Numerico(campoSped: "VL_BC_CRED", tamanho: 19, obrigatorio: true, casasDecimais: 2);
        
        private readonly Sped.Campos.Numerico _codigoSitTribPis = new Sped.Campos.Numerico(campoSped: "CST_PIS", tamanho: 2, obrigatorio: true, casasDecimais: 0);
        private readonly Sped.Campos.Numerico _aliquotaPis = new Sped.Campos.Numerico(campoSped: "ALIQ_PIS", tamanho: 8, obrigatorio: false, casasDecimais: 4);
        private readonly Sped.Campos.Numerico _vlrCreditoCustoPisUtilizado = new Sped.Campos.Numerico(campoSped: "VL_CRED_PIS_UTIL", tamanho: 19, casasDecimais: 2);

        private readonly Sped.Campos.Numerico _codigoSitTribCofins = new Sped.Campos.Numerico(campoSped: "CST_COFINS", tamanho: 2, obrigatorio: true, casasDecimais: 0);
        private readonly Sped.Campos.Numerico _aliquotaCofins = new Sped.Campos.Numerico(campoSped: "ALIQ_COFINS", tamanho: 8, obrigatorio: false, casasDecimais: 4);
        private readonly Sped.Campos.Numerico _vlrCreditoCustoCofinsUtilizado = new Sped.Campos.Numerico(campoSped: "VL_CRED_COFINS_UTIL", tamanho: 19, casasDecimais: 2);

        public RegistroF210()
            :base("F210")
        {
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_vlrTotalCustoOrcado);
            AddField(_vlrPagamentos);
            AddField(_vlrBcCustoOrcadoAjustado);
            AddField(_vlrBcCustoOrcadoAoMes);
            AddField(_codigoSitTribPis);
            AddField(_aliquotaPis);
            AddField(_vlrCreditoCustoPisUtilizado);
            AddField(_codigoSitTribCofins);
            AddField(_aliquotaCofins);
            AddField(_vlrCreditoCustoCofinsUtilizado);
        }

        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(Sped.IStringBuilder stringBuilder, List<Sped.Movimento> movimentos)
        {
            
        }
    }
}
