/*
 * Defines the F205 record layout as seventeen numeric fields held by the base Sped.Registro: five
 * cost amounts, then a PIS group and a COFINS group, each made of a situation code, a rate and
 * four credit amounts. The constructor passes the code "F205" to the base and then registers every
 * field in a fixed sequence. The class also implements Sped.IRegistroMovimentoFilho, so it can be
 * passed where a child record is expected, such as the RegistroF510 constructor.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.PisCofins.BlocoF
{
    public class RegistroF205 : Sped.Registro, Sped.IRegistroMovimentoFilho
    {
        /// <summary>
        /// Every field in this class is mandatory. Monetary amounts use length 19 and scale 2,
        /// rates use length 8 and scale 4, and situation codes use length 2 and scale 0.
        /// </summary>
        private readonly Sped.Campos.Numerico _vlrTotalCustoIncAcumMesAnterior = new Sped.Campos.Numerico(name: "VL_CUS_INC_ACUM_ANT", length: 19, isMandatory: true, scale: 2);
        private readonly Sped.Campos.Numerico _vlrTotalCustoIncNoMes = new Sped.Campos.Numerico(name: "VL_CUS_INC_PER_ESC", length: 19, isMandatory: true, scale: 2);
        private readonly Sped.Campos.Numerico _vlrTotalCustoIncAcumAte = new Sped.Campos.Numerico(name: "VL_CUS_INC_ACUM", length: 19, isMandatory: true, scale: 2);
        private readonly Sped.Campos.Numerico _parcelaCustoIncAcumulado = new Sped.Campos.Numerico(name: "VL_EXC_BC_CUS_INC_ACUM", length: 19, isMandatory: true, scale: 2);
        private readonly Sped.Campos.Numerico _vlrBcCustoIncorrio = new Sped.Campos.Numerico(name: "VL_BC_CUS_INC", length: 19, isMandatory: true, scale: 2);

        /// <summary>
        /// The PIS fields here and the COFINS fields below match one for one in name pattern,
        /// length, scale and position within their group.
        /// </summary>
        private readonly Sped.Campos.Numerico _codigoSitTribPis = new Sped.Campos.Numerico(name: "CST_PIS", length: 2, isMandatory: true, scale: 0);
        private readonly Sped.Campos.Numerico _aliquotaPis = new Sped.Campos.Numerico(name: "ALIQ_PIS", length: 8, isMandatory: true, scale: 4);
        private readonly Sped.Campos.Numerico _vlrCreditoAcumPisIncorrido = new Sped.Campos.Numerico(name: "VL_CRED_PIS_ACUM", length: 19, isMandatory: true, scale: 2);
        private readonly Sped.Campos.Numerico _vlrCreditoPisDescAteAnterior = new Sped.Campos.Numerico(name: "VL_CRED_PIS_DESC_ANT", length: 19, isMandatory: true, scale: 2);
        private readonly Sped.Campos.Numerico _parcelaPisDescontarNoPeriodo = new Sped.Campos.Numerico(name: "VL_CRED_PIS_DESC", length: 19, isMandatory: true, scale: 2);
        private readonly Sped.Campos.Numerico _parcelaPisDescontarFuturo = new Sped.Campos.Numerico(name: "VL_CRED_PIS_DESC_FUT", length: 19, isMandatory: true, scale: 2);

        private readonly Sped.Campos.Numerico _codigoSitTribCofins = new Sped.Campos.Numerico(name: "CST_COFINS", length: 2, isMandatory: true, scale: 0);
        private readonly Sped.Campos.Numerico _aliquotaCofins = new Sped.Campos.Numerico(name: "ALIQ_COFINS", length: 8, isMandatory: true, scale: 4);
        private readonly Sped.Campos.Numerico _vlrCreditoAcumCofinsIncorrido = new Sped.Campos.Numerico(name: "VL_CRED_COFINS_ACUM", length: 19, isMandatory: true, scale: 2);
        private readonly Sped.Campos.Numerico _vlrCreditoCofinsDescAteAnterior = new Sped.Campos.Numerico(name: "VL_CRED_COFINS_DESC_ANT", length: 19, isMandatory: true, scale: 2);
        private readonly Sped.Campos.Numerico _parcelaCofinsDescontarNoPeriodo = new Sped.Campos.Numerico(name: "VL_CRED_COFINS_DESC", length: 19, isMandatory: true, scale: 2);
        private readonly Sped.Campos.Numerico _parcelaCofinsDescontarFuturo = new Sped.Campos.Numerico(name: "VL_CRED_COFINS_DESC_FUT", length: 19, isMandatory: true, scale: 2);

        public RegistroF205()
            : base(registro: "F205")
        {
            // Registration happens once per instance, inside the constructor, so each F205 carries
            // its full field list from the moment it exists.
            AddiFields();
        }

        /// <summary>
        /// The order of these AddField calls is the order in which the base receives the fields.
        /// Moving a call changes that field's position relative to the others, so keep it in step
        /// with the layout of the record.
        /// </summary>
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
