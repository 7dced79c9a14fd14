/*
 * Declares the C114 register with COD_MOD, ECF_FAB, ECF_CX, NUM_DOC and DT_DOC fields but
 * registers none of them with the base. The constructor takes no fiscal store, and Append only
 * keeps the movement list in _movimentos without writing any line.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Comparidores;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC114 : Registro, IRegistroMovimentoFilho
    {
        private List<Movimento> _movimentos;
        private readonly Alpha _codModeloDocFiscal = new Alpha("COD_MOD", 2, isMandatory: true);
        private readonly Alpha _numFabricao = new Alpha("ECF_FAB", 21, isMandatory: true);
        private readonly Numerico _numCaixa = new Numerico("ECF_CX", 3, isMandatory: true, scale: 0);
        private readonly Numerico _numDocFiscal = new Numerico("NUM_DOC", 9, isMandatory: true, scale: 0);
        private readonly NumericoData _dataEmissao = new NumericoData("DT_DOC", true);

        public RegistroC114() : base("C114")
        {
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
        }
    }
}
