/*
 * Writes one C791 line per Estado, summing the ICMS-ST base and value of rows that are not
 * cancelled and have a nonzero ValorIcmsSt.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC791 : Registro, IRegistroMovimentoFilho
    {
        private readonly Alpha _uf = new Alpha("UF", 2, isFixed: true);
        private readonly Numerico _valorBaseIcmsSt = new Numerico("VL_BC_ICMS_ST", 18, false);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST ", 18, false);

        public RegistroC791()
            : base("C791")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_uf);
            AddField(_valorBaseIcmsSt);
            AddField(_valorIcmsSt);
        }

        /// <summary>O ICMS-ST por UF do registro analítico (C790): uma linha por UF de destino com ICMS-ST.</summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Rows with zero ST are filtered out before grouping, so a state with only such rows
            // gets no line. For example, SP rows with ST 10 and 5 plus an RJ row with 0 give one
            // SP line of 15.
            foreach (var uf in movimentos.Where(c => !c.Cancelado && c.ValorIcmsSt != 0).GroupBy(c => c.Estado))
            {
                _uf.Value = uf.Key;
                _valorBaseIcmsSt.Value = uf.Sum(c => c.BaseIcmsSt);
                _valorIcmsSt.Value = uf.Sum(c => c.ValorIcmsSt);

                AppendLine(stringBuilder);
            }
        }
    }
}
