/*
 * Writes one "C" line for each cancelled outgoing movement it is given. The parameterless Append
 * writes nothing, so lines come only from the list overload, which RegistroHeader calls once per
 * establishment with the filtered movements. The line counter lives in the shared store rather
 * than in this record: it is bumped before each line here and set back to 1 by the header
 * afterwards.
 */
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.DES.DesCuritibaPr.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.DES.DesCuritibaPr.Registros
{
    public class RegistroCancelados : RegistroDesPr, IRegistroMovimentoDesPr
    {
        private readonly IDesPrStore _desPrRepository;

        private readonly NumericoDataDes _dataCancelamento = new NumericoDataDes("DataCancelamento", true, 8);
        private readonly NumericoDes _numeroNotaFiscalInicial = new NumericoDes("NumeroNotaFiscalInicial", 8);
        private readonly NumericoDes _numeroNotaFiscalFinal = new NumericoDes("NumeroNotaFiscalFinal", 8);
        private readonly AlphaDes _serie = new AlphaDes("Serie", 3);
        private readonly AlphaDes _brancos = new AlphaDes("Brancos", 361);
        private readonly NumericoDes _numeroSequencial = new NumericoDes("NumeroSequencial", 6);
        private readonly AlphaDes _caracterFixo = new AlphaDes("CaracterFixo ", 1);

        public RegistroCancelados(IDesPrStore desPrRepository) : base("C")
        {
            _desPrRepository = desPrRepository;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_dataCancelamento);
            AddField(_numeroNotaFiscalInicial);
            AddField(_numeroNotaFiscalFinal);
            AddField(_serie);
            AddField(_brancos);
            AddField(_numeroSequencial);
            AddField(_caracterFixo);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
        }

        /// <summary>
        /// Keeps only movements that pass SomenteSaidas and are flagged IsCancelado, then fills the
        /// fields and writes one line for each. An empty list, or a list with no cancelled exits,
        /// writes nothing and leaves NumeroDaLinha unchanged.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var movimentosCancelados = movimentos.SomenteSaidas().Where(c => c.IsCancelado);

            foreach (var notaCancelada in movimentosCancelados)
            {
                // The increment comes before the assignment, so after a reset to 1 the first
                // cancelled line is numbered 2, the next 3, and so on.
                _desPrRepository.NumeroDaLinha++;
                _dataCancelamento.Value = notaCancelada.DataEntradaSaida;
                // Initial and final number both take the same SerialNfse, so each line covers a
                // one-note range.
                _numeroNotaFiscalInicial.Value = notaCancelada.SerialNfse;
                _numeroNotaFiscalFinal.Value = notaCancelada.SerialNfse;
                _serie.Value = notaCancelada.SeriesStr;
                _numeroSequencial.Value = _desPrRepository.NumeroDaLinha;
                _caracterFixo.Value = ".";

                this.AppendLine(stringBuilder);
            }
        }
    }
}
