/*
 * Defines the C179 record with five numeric fields for the ST base, the repassed ICMS-ST, the
 * complementary ICMS-ST, the retention base and the retained ICMS. The constructor makes no
 * AddField call, and both Append overloads have empty bodies, so no C179 lines are written.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC179 : Registro, IRegistroMovimentoFilho
    {
        public RegistroC179()
            : base("C179")
        {
        }

        private readonly Numerico _valorBaseSt = new Numerico("BC_ST_ORIG_DEST", 18, false, false, 2);
        private readonly Numerico _valorIcmsSt = new Numerico("ICMS_ST_REP", 18, false, false, 2);
        private readonly Numerico _valorIcmsStComplementar = new Numerico("ICMS_ST_COMPL", 18, false, false, 2);
        private readonly Numerico _valorBaseStRetencao = new Numerico("BC_RET", 18, false, false, 2);
        private readonly Numerico _valorIcmsRetencao = new Numerico("ICMS_RET", 18, false, false, 2);

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos)
        {
        }
    }
}
