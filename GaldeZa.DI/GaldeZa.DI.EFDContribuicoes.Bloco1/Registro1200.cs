/*
 * Describes the register with code "1200" as ten typed field objects, each built with a literal
 * field name and constructor options and held as a readonly member. The constructor passes the
 * code to the Registro base and then calls AddiFields, so every field is registered before the
 * object is used.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco1
{
    public class Registro1200 : Registro
    {
        private readonly NumericoPeriodo _periodoApuracaoExtemporanea = new NumericoPeriodo("PER_APUR_ANT", true);
        private readonly Alpha _naturezaContribARecolher = new Alpha("NAT_CONT_REC", 2, false, true);
        private readonly Numerico _valorContribApurada = new Numerico("VL_CONT_APUR", 19, true);
        private readonly Numerico _valorCreditoPisADescontar = new Numerico("VL_CRED_PIS_DESC", 19, true);
        private readonly Numerico _valorContribDevida = new Numerico("VL_CONT_DEV", 19, true);
        private readonly Numerico _valorOutrasDeducoes = new Numerico("VL_OUT_DED", 19, true);
        private readonly Numerico _valorContribAPagar = new Numerico("VL_CONT_EXT", 19, true);
        /// <summary>
        /// VL_MUL and VL_JUR are the only value fields here built without the third true argument,
        /// and DT_RECOL is a NumericoData created with only its name.
        /// </summary>
        private readonly Numerico _valorMulta = new Numerico("VL_MUL", 19);
        private readonly Numerico _valorJuros = new Numerico("VL_JUR", 19);
        private readonly NumericoData _dataRecolhimento = new NumericoData("DT_RECOL");

        public Registro1200() : base("1200")
        {
            AddiFields();
        }
        /// <summary>
        /// One AddField call per field, in declaration order; a new field needs both a member above
        /// and a call here, or the base never receives it.
        /// </summary>
        private void AddiFields()
        {
            AddField(_periodoApuracaoExtemporanea);
            AddField(_naturezaContribARecolher);
            AddField(_valorContribApurada);
            AddField(_valorCreditoPisADescontar);
            AddField(_valorContribDevida);
            AddField(_valorOutrasDeducoes);
            AddField(_valorContribAPagar);
            AddField(_valorMulta);
            AddField(_valorJuros);
            AddField(_dataRecolhimento);


        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

        }
    }
}
