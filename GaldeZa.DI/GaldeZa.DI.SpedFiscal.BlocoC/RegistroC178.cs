/*
 * Defines the C178 record with a five-character CL_ENQ field and two numeric fields, VL_UNID and
 * QUANT_PAD. The constructor registers none of them, and both Append overloads return without
 * writing, so no C178 lines are produced.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC178 : Registro, IRegistroMovimentoFilho
    {
        public RegistroC178()
            : base("C178")
        {
        }

        private readonly Alpha _classeIpi = new Alpha("CL_ENQ", 5);
        private readonly Numerico _valorUnidade = new Numerico("VL_UNID", 18, false, false, 2);
        private readonly Numerico _total = new Numerico("QUANT_PAD", 18, false, false, 3);

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos)
        {
        }
    }
}
