/*
 * Declares the C111 register with NUM_PROC and IND_PROC fields and keeps the fiscal store. No
 * field is registered with the base, and Append only stores the given movement list without
 * writing a line.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC111 : Registro, IRegistroMovimentoFilho
    {
        private readonly IFiscalStore _contribStore;
        private Alpha _identificacaoProcesso = new Alpha("NUM_PROC", 15, false, true);
        private Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 255, false, true);
        private List<Movimento> _movimentos;

        public RegistroC111(IFiscalStore contribStore) : base("C111")
        {
            _contribStore = contribStore;
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
        }
    }
}
