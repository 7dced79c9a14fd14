/*
 * Totals the non-cancelled movements it receives into one 8040 line per CFOP. Each line gets
 * IND_CFOP 1, the CFOP itself, the summed accounting, ISS and ICMS-ST values, and the accounting
 * value split between entries and exits. Unlike 8030, it works on the list passed in by the parent
 * instead of reading the store.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.Bloco8
{
    public class Registro8040 : Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _indTotalizacaoCfop = new Numerico("IND_CFOP", length: 2);
        private readonly Numerico _valorContabil = new Numerico("VL_CONT", length: 2);
        private readonly Numerico _valorIss = new Numerico("VL_OP_ISS", length: 2);
        private readonly Numerico _cfop = new Numerico("CFOP", length: 4, true);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", length: 2);
        private readonly Numerico _valorContabilEntrada = new Numerico("VL_TE_CFOP", length: 2);
        private readonly Numerico _valorContabilSaida = new Numerico("VL_TS_CFOP", length: 2);

        public Registro8040() : base("8040")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField<Numerico>(_indTotalizacaoCfop);
            AddField<Numerico>(_valorContabil);
            AddField<Numerico>(_valorIss);
            AddField<Numerico>(_cfop);
            AddField<Numerico>(_valorIcmsSt);
            AddField<Numerico>(_valorContabilEntrada);
            AddField<Numerico>(_valorContabilSaida);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // GroupBy keeps groups in the order each CFOP first appears, so the lines follow that
            // order.
            var groupByCfopMovimentos = movimentos.SomenteNaoCancelados().GroupBy(c => c.Cfop);

            foreach (var movimento in groupByCfopMovimentos)
            {
                var primeiroMovimento = movimento.First();

                _indTotalizacaoCfop.Value = 1;//ICMS (1)
                _valorContabil.Value = movimento.Sum(c => c.ValorContabil);
                _valorIss.Value = movimento.Sum(c => c.ValorIss);
                _cfop.Value = primeiroMovimento.Cfop;
                _valorIcmsSt.Value = movimento.Sum(c => c.ValorIcmsSt);
                // Example: if a CFOP group holds an entry of 100.00 and exits of 200.00 and 50.00,
                // the line gets VL_CONT 350.00, VL_TE_CFOP 100.00 and VL_TS_CFOP 250.00.
                _valorContabilEntrada.Value = movimento.SomenteEntradas().Sum(c => c.ValorContabil);
                _valorContabilSaida.Value = movimento.SomenteSaidas().Sum(c => c.ValorContabil);

                AppendLine(stringBuilder);
            }
        }
    }
}
