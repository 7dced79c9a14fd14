/*
 * Totals the movements that pass SomenteComCfops with CfopsDma.cfopsEntradasOutrasUf57 and then
 * SomenteEntradasInterestaduais. It writes those totals as one record line of type 57. The
 * constructor registers three numeric fields once, and Append sets their Value from sums over
 * ParametroDmaBa.Movimentos before calling AppendLine.
 */
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using System.Linq;

namespace GaldeZa.DI.DmaBA
{
    public class Tipo57_Entradas_De_Outras_UF : RegistroDmaBaWithDefaults
    {
        /// <summary>
        /// All three fields are declared with length 12 and scale 2 and marked mandatory and fixed.
        /// Their values live on the instance, so each Append overwrites the previous totals.
        /// </summary>
        readonly NumericoZeroEsquerda _valorIcmsBaseCalculo = new NumericoZeroEsquerda("VL_ICMS_BC", 12, isMandatory: true, isFixed: true, scale: 2, semSeparadorDecimal: true);
        readonly NumericoZeroEsquerda _valorIcmsIsentasNaoTribt = new NumericoZeroEsquerda("VL_ICMS_ISENTAS_NAO_TRIBT", 12, isMandatory: true, isFixed: true, scale: 2, semSeparadorDecimal: true);
        readonly NumericoZeroEsquerda _valorOutras = new NumericoZeroEsquerda("VL_OUTRAS", 12, isMandatory: true, isFixed: true, scale: 2, semSeparadorDecimal: true);

        public Tipo57_Entradas_De_Outras_UF() : base("57") => AddFields();


        void AddFields()
        {
            AddField(_valorIcmsBaseCalculo);
            AddField(_valorIcmsIsentasNaoTribt);
            AddField(_valorOutras);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

            var cfopsPermitidas = ParametroDmaBa.Movimentos.SomenteComCfops(CfopsDma.cfopsEntradasOutrasUf57);
            var movimentosPermitidos = cfopsPermitidas.SomenteEntradasInterestaduais().ToList();

            // With no matching movement, no type 57 line is written at all, and the sums below
            // never run over an empty list.
            if(movimentosPermitidos.Count == 0) return;
            
            _valorIcmsBaseCalculo.Value = movimentosPermitidos.Sum(c => c.BaseIcms);
            _valorIcmsIsentasNaoTribt.Value = movimentosPermitidos.Sum(c => c.ValorIcsmIsentas);
            _valorOutras.Value = movimentosPermitidos.Sum(c => c.ValorIcmsOutras);

            // This must come after the three assignments, so the line holds this call's totals.
            AppendLine(stringBuilder);

        }
    }
}
