/*
 * Declares record type 62 with the same three numeric fields as types 54 to 61, each of length 12
 * and scale 2 and marked mandatory and fixed, registered once in the constructor.
 */
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.DmaBA
{
    public class Tipo62_Entradas_Do_Exterior : RegistroDmaBaWithDefaults
    {
        readonly NumericoZeroEsquerda _valorIcmsBaseCalculo = new NumericoZeroEsquerda("VL_ICMS_BC", 12, isMandatory: true, isFixed: true, scale: 2, semSeparadorDecimal: true);
        readonly NumericoZeroEsquerda _valorIcmsIsentasNaoTribt = new NumericoZeroEsquerda("VL_ICMS_ISENTAS_NAO_TRIBT", 12, isMandatory: true, isFixed: true, scale: 2, semSeparadorDecimal: true);
        readonly NumericoZeroEsquerda _valorOutras = new NumericoZeroEsquerda("VL_OUTRAS", 12, isMandatory: true, isFixed: true, scale: 2, semSeparadorDecimal: true);

        /// <summary>
        /// Passes "62" to the base constructor and registers the fields, so they exist as soon as
        /// the object is built.
        /// </summary>
        public Tipo62_Entradas_Do_Exterior() : base("62") => AddFields();


        void AddFields()
        {
            AddField(_valorIcmsBaseCalculo);
            AddField(_valorIcmsIsentasNaoTribt);
            AddField(_valorOutras);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
