/*
 * Writes one Q200 line for each lcdprRegistroQ200 entry with a non-empty MesAno, in ascending
 * MesAno order, counting each line in the store's shared total. Entries, exits, the absolute final
 * balance and NaturezaSaldo are copied from each entry into the fields before each line is
 * written.
 */
using System;
using System.Linq;
using GaldeZa.DI.Lcdpr.Layout.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.Lcdpr.Layout.BlocoQ
{
    public class RegistroQ200 : RegistroLcdpr
    {
        private readonly ILcdprStore _LcdprStore;
        private readonly NumericoZeroEsquerdaLcpr _MesAno = new NumericoZeroEsquerdaLcpr("MesAno", 6, false, true);
        private readonly NumericoLcdpr _ValorEntrada = new NumericoLcdpr("ValorEntrada", 19, true, true, 2);
        private readonly NumericoLcdpr _ValorSaida = new NumericoLcdpr("ValorSaida", 19, true, true, 2);
        private readonly NumericoLcdpr _SaldoFinal = new NumericoLcdpr("SaldoFinal", 19, true, true, 2);
        private readonly Alpha _NaturezaSaldo = new Alpha("NaturezaSaldo", 1, false, false);
        public RegistroQ200(ILcdprStore LcdprStore)
        : base("Q200")
        {
            _LcdprStore = LcdprStore;
            NotIncludeLineDelimiter = true;
            AddFields();
        }


        private void AddFields()
        {
            AddField(_MesAno);
            AddField(_ValorEntrada);
            AddField(_ValorSaida);
            AddField(_SaldoFinal);
            AddField(_NaturezaSaldo);

        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // MesAno is ordered as a string, not as a date, so the output order follows character
            // comparison of the stored text.
            foreach (var Q200 in _LcdprStore.LcdprRegistro0000.lcdprRegistroQ200.OrderBy(o => o.MesAno))
            {
                // Only an exact empty string is skipped. A null MesAno still passes and is
                // written.
                if (Q200.MesAno != string.Empty)
                {
                    _LcdprStore.QuantidadeRegistros++;

                    _MesAno.Value = Q200.MesAno;
                    _ValorEntrada.Value = Q200.ValorEntradas;
                    _ValorSaida.Value = Q200.ValorSaidas;
                    // Math.Abs drops the sign, so balances of -150.00 and 150.00 produce the same
                    // field value. NaturezaSaldo is copied separately and is the only other
                    // balance-related column.
                    _SaldoFinal.Value = Math.Abs(Q200.SaldoFinal);
                    _NaturezaSaldo.Value = Q200.NaturezaSaldo;
                    
                    AppendLine(stringBuilder);
                }
            }
        }


    }
}
