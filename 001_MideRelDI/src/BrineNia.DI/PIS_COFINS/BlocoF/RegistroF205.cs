using System.Collections.Generic;

namespace GaldeZa.DI.PisCofins.BlocoF
{
    public class RegistroF205 : Sped.Registro, Sped.IRegistroMovimentoFilho
    {
        private readonly Sped.Campos.Numerico _vlrTotalCustoIncAcumMesAnterior = new Sped.Campos.Numerico(campoSped: "VL_CUS_INC_ACUM_ANT", tamanho: 19, obrigatorio: true, casasDecimais: 2);
        private readonly Sped.Campos.Numerico _vlrTotalCustoIncNoMes = new Sped.Campos.Numerico(campoSped: "VL_CUS_INC_PER_ESC", tamanho: 19, obrigatorio: true, casasDecimais: 2);
        private readonly Sped.Campos.Numerico _vlrTotalCustoIncAcumAte = new Sped.Campos.Numerico(campoSped: "VL_CUS_INC_ACUM", tamanho: 19, obrigatorio: true, casasDecimais: 2);
        private readonly Sped.Campos.Numerico _parcelaCustoIncAcumulado = new Sped.Campos.Numerico(campoSped: "VL_EXC_BC_CUS_INC_ACUM", tamanho: 19, obrigatorio: true, casasDecimais: 2);
        private readonly Sped.Campos.Numerico _vlrBcCustoIncorrio = new Sped.Campos.Numerico(campoSped: "VL_BC_CUS_INC", tamanho: 19, obrigatorio: true, casasDecimais: 2);

        private readonly Sped.Campos.Numerico _codigoSitTribPis = new Sped.Campos.Numerico(campoSped: "CST_PIS", tamanho: 2, obrigatorio: true, casasDecimais: 0);
        private readonly Sped.Campos.Numerico _aliquotaPis = new Sped.Campos.Numerico(campoSped: "ALIQ_PIS", tamanho: 8, obrigatorio: true, casasDecimais: 4);
        private readonly Sped.Campos.Numerico _vlrCreditoAcumPisIncorrido = new Sped.Campos.Numerico(campoSped: "VL_CRED_PIS_ACUM", tamanho: 19, obrigatorio: true, casasDecimais: 2);
        private readonly Sped.Campos.Numerico _vlrCreditoPisDescAteAnterior = new Sped.Campos.Numerico(campoSped: "VL_CRED_PIS_DESC_ANT", tamanho: 19, obrigatorio: true, casasDecimais: 2);
        private readonly Sped.Campos.Numerico _parcelaPisDescontarNoPeriodo = new Sped.Campos.Numerico(campoSped: "VL_CRED_PIS_DESC", tamanho: 19, obrigatorio: true, casasDecimais: 2);
        private readonly Sped.Campos.Numerico _parcelaPisDescontarFuturo = new Sped.Campos.Numerico(campoSped: "VL_CRED_PIS_DESC_FUT", tamanho: 19, obrigatorio: true, casasDecimais: 2);

        private readonly Sped.Campos.Numerico _codigoSitTribCofins = new Sped.Campos.Numerico(campoSped: "CST_COFINS", tamanho: 2, obrigatorio: true, casasDecimais: 0);
        private readonly Sped.Campos.Numerico _aliquotaCofins = new Sped.Campos.Numerico(campoSped: "ALIQ_COFINS", tamanho: 8, obrigatorio: true, casasDecimais: 4);
        private readonly Sped.Campos.Numerico _vlrCreditoAcumCofinsIncorrido = new Sped.Campos.Numerico(campoSped: "VL_CRED_COFINS_ACUM", tamanho: 19, obrigatorio: true, casasDecimais: 2);
        private readonly Sped.Campos.Numerico _vlrCreditoCofinsDescAteAnterior = new Sped.Campos.Numerico(campoSped: "VL_CRED_COFINS_DESC_ANT", tamanho: 19, obrigatorio: true, casasDecimais: 2);
        private readonly Sped.Campos.Numerico _parcelaCofinsDescontarNoPeriodo = new Sped.Campos.Numerico(campoSped: "VL_CRED_COFINS_DESC", tamanho: 19, obrigatorio: true, casasDecimais: 2);
        private readonly Sped.Campos.Numerico _parcelaCofinsDescontarFuturo = new Sped.Campos.Numerico(campoSped: "VL_CRED_COFINS_DESC_FUT", tamanho: 19, obrigatorio: true, casasDecimais: 2);

        public RegistroF205()
            : base(registro: "F205")
        {
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_vlrTotalCustoIncAcumMesAnterior);
            AddField(_vlrTotalCustoIncNoMes);
            AddField(_vlrTotalCustoIncAcumAte);
            AddField(_parcelaCustoIncAcumulado);
            AddField(_vlrBcCustoIncorrio);
            AddField(_codigoSitTribPis);
            AddField(_aliquotaPis);
            AddField(_vlrCreditoAcumPisIncorrido);
            AddField(_vlrCreditoPisDescAteAnterior);
            AddField(_parcelaPisDescontarNoPeriodo);
            AddField(_parcelaPisDescontarFuturo);
            AddField(_codigoSitTribCofins);
            AddField(_aliquotaCofins);
            AddField(_vlrCreditoAcumCofinsIncorrido);
            AddField(_vlrCreditoCofinsDescAteAnterior);
            AddField(_parcelaCofinsDescontarNoPeriodo);
            AddField(_parcelaCofinsDescontarFuturo);
        }

        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(Sped.IStringBuilder stringBuilder, List<Sped.Movimento> movimentos)
        {

        }
    }
}
