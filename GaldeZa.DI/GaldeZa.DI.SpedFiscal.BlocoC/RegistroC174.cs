/*
 * Defines the C174 record with three alphanumeric fields. The constructor makes no AddField call,
 * and both Append overloads return without writing, so this record adds no lines to the output.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC174 : Registro, IRegistroMovimentoFilho
    {
        public RegistroC174()
            : base("C174")
        {
        }

        private readonly Alpha _indTipoArma = new Alpha("IND_ARM", 1);
        private readonly Alpha _numSerieFab = new Alpha("NUM_ARM", 255);
        private readonly Alpha _descArma = new Alpha("DESCR_COMPL", 255);

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos)
        {
        }
    }
}
