/*
 * Defines the F210 record as ten numeric fields: four mandatory cost amounts, then a PIS group and
 * a COFINS group, each with a two-digit situation code, a four-decimal rate and a credit amount.
 * The constructor hands "F210" to the base Sped.Registro and registers the fields. The class
 * implements Sped.IRegistroMovimentoFilho so it can be supplied as a child record.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.PisCofins.BlocoF
{
    public class RegistroF210: Sped.Registro, Sped.IRegistroMovimentoFilho
    {
        private readonly Sped.Campos.Numerico _vlrTotalCustoOrcado = new Sped.Campos.Numerico(name: "VL_CUS_ORC", length: 19, isMandatory: true, scale: 2);
        private readonly Sped.Campos.Numerico _vlrPagamentos = new Sped.Campos.Numerico(name: "VL_EXC", length: 19, isMandatory: true, scale: 2);
        private readonly Sped.Campos.Numerico _vlrBcCustoOrcadoAjustado = new Sped.Campos.Numerico(name: "VL_CUS_ORC_AJU", length: 19, isMandatory: true, scale: 2);
        private readonly Sped.Campos.Numerico _vlrBcCustoOrcadoAoMes = new Sped.Campos.Numerico(name: "VL_BC_CRED", length: 19, isMandatory: true, scale: 2);
        
        private readonly Sped.Campos.Numerico _codigoSitTribPis = new Sped.Campos.Numerico(name: "CST_PIS", length: 2, isMandatory: true, scale: 0);
        /// <summary>
        /// The rate is declared non-mandatory, unlike the situation code before it. The credit
        /// field on the next line passes no isMandatory argument, so it takes whatever default
        /// Numerico defines.
        /// </summary>
        private readonly Sped.Campos.Numerico _aliquotaPis = new Sped.Campos.Numerico(name: "ALIQ_PIS", length: 8, isMandatory: false, scale: 4);
        private readonly Sped.Campos.Numerico _vlrCreditoCustoPisUtilizado = new Sped.Campos.Numerico(name: "VL_CRED_PIS_UTIL", length: 19, scale: 2);

        private readonly Sped.Campos.Numerico _codigoSitTribCofins = new Sped.Campos.Numerico(name: "CST_COFINS", length: 2, isMandatory: true, scale: 0);
        private readonly Sped.Campos.Numerico _aliquotaCofins = new Sped.Campos.Numerico(name: "ALIQ_COFINS", length: 8, isMandatory: false, scale: 4);
        private readonly Sped.Campos.Numerico _vlrCreditoCustoCofinsUtilizado = new Sped.Campos.Numerico(name: "VL_CRED_COFINS_UTIL", length: 19, scale: 2);

        public RegistroF210()
            :base("F210")
        {
            AddiFields();
        }

        /// <summary>
        /// The base receives the fields in the order of these calls. The PIS trio comes before the
        /// COFINS trio, and both follow the four cost amounts.
        /// </summary>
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
