/*
 * Builds M605 lines from the store's M600 records. Depending on the store's incidence indicator,
 * it writes either one combined debit line per record or separate non-cumulative and cumulative
 * lines, tagged "08" or "12" in NUM_CAMPO. After each line, the instance itself is handed to the
 * store's PisCofinsServico, which can read the values just written through NumeroCampoRegistroPai,
 * CodigoReceita, ValorDebito and PisCofinsM600Id. Because one instance is reused, those properties
 * hold only the most recent line's values. Output comes only through the IEnumerable overload.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Infra.Sped;
using TaxOne.Infra.Sped.Corp;
using TaxOne.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class RegistroM605 : Registro, IRegistroFilho
    {
        /// <summary>
        /// These are the NUM_CAMPO values: "08" tags non-cumulative debits and "12" tags cumulative
        /// ones.
        /// </summary>
        private const string _campoContribuicaoNaoCumulativa = "08";
        private const string _campoContribuicaoCumulativa = "12";
        private readonly IContribStore _storeContrib;

        /// <summary>
        /// Removes symbols from the text field and converts the result to int. A null field value
        /// yields 0.
        /// </summary>
        public int NumeroCampoRegistroPai => _numeroCampoRegistroPai.Value != null ? _numeroCampoRegistroPai.Value.ToString().NoSimbols().To<int>() : 0;
        public string CodigoReceita => _codigoReceita.Value != null ? _codigoReceita.Value.ToString() : string.Empty;
        public decimal ValorDebito => _valorDebito.Value.To<decimal>();

        /// <summary>
        ///     Id do Servico que rege esse registro.
        ///     Utilizado na criacao deste registro em tabela.
        /// </summary>
        public int PisCofinsM600Id { get; set; }

        private readonly Alpha _numeroCampoRegistroPai = new Alpha("NUM_CAMPO", 2, false, false);
        private readonly Alpha _codigoReceita = new Alpha("COD_REC", 6, false, false);
        private readonly Numerico _valorDebito = new Numerico("VL_DEBITO", 19, true, false);

        public RegistroM605(IContribStore storeContrib) : base("M605")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_numeroCampoRegistroPai);
            AddField(_codigoReceita);
            AddField(_valorDebito);
        }

        /// <summary>
        /// Writes nothing; M605 lines come only from the overload below.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        /// <summary>
        /// registros is not read. With the mixed indicator, non-cumulative lines for all records
        /// are written first, followed by all cumulative lines. Any other indicator takes the
        /// single-regime path.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            if(_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.NaoCumulativoECumulativo)
            {
                GerarRegistroM605RegimeNaoCumulativo(stringBuilder);
                GerarRegistroM605RegimeCumulativo(stringBuilder);
                return;
            }
            GerarRegistroM605UnicoRegime(stringBuilder);
        }

        /// <summary>
        /// Only NaoCumulativo maps to "08"; every other indicator maps to "12". Only the
        /// single-regime path calls this.
        /// </summary>
        private string GetNumeroCampo()
        {
            if (_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.NaoCumulativo)
                return _campoContribuicaoNaoCumulativa;
            else
                return _campoContribuicaoCumulativa;
        }

        private void GerarRegistroM605UnicoRegime(IStringBuilder stringBuilder)
        {
            List<PisCofinsM600> M600Records = _storeContrib.M600Records;
            // The revenue code is read once, before the loop, and shared by every line this method
            // writes.
            string codigoreceita = _storeContrib.CodigoReceitaM605.NoSimbols();

            foreach (var m600Record in M600Records)
            {
                // A blank code, including one left empty after symbol removal, ends the whole
                // method on the first record, so no record gets a line.
                if (string.IsNullOrWhiteSpace(codigoreceita))
                    return;
                // Adds both amounts into one debit. For example, 100.00 non-cumulative plus 0.00
                // cumulative gives a VL_DEBITO of 100.00.
                var totalContribuicao = m600Record.ValorContribNaoCumulativaRecolherPagar + m600Record.ValorContribCumulativaRecolherPagar;

                // `return` stops the loop, not just this record. With totals of 50, 0 and 30, only
                // the first record gets an M605 line.
                if (totalContribuicao == decimal.Zero)
                    return;

                // Set before AppendLine and the service call so that the service sees the id of
                // the M600 record behind this line.
                PisCofinsM600Id = m600Record.Id;
                _numeroCampoRegistroPai.Value = GetNumeroCampo();
                _codigoReceita.Value = codigoreceita;
                _valorDebito.Value = totalContribuicao;
                AppendLine(stringBuilder);
                // The service receives this same object on every pass. The next pass overwrites
                // its fields, so whatever the service needs must be taken from the properties
                // during this call.
                _storeContrib.PisCofinsServico.AdicionarRegistroM605(this);
            }
        }

        private void GerarRegistroM605RegimeNaoCumulativo(IStringBuilder stringBuilder)
        {
            List<PisCofinsM600> M600Records = _storeContrib.M600Records;
            string codigoreceita = _storeContrib.CodigoReceitaM605.NoSimbols();

            foreach (var m600Record in M600Records)
            {
                if (string.IsNullOrWhiteSpace(codigoreceita))
                    return;
                // Only the non-cumulative amount is used, and it is always tagged "08", whatever
                // GetNumeroCampo would return.
                var totalContribuicao = m600Record.ValorContribNaoCumulativaRecolherPagar;

                if (totalContribuicao == decimal.Zero)
                    return;

                PisCofinsM600Id = m600Record.Id;
                _numeroCampoRegistroPai.Value = _campoContribuicaoNaoCumulativa;
                _codigoReceita.Value = codigoreceita;
                _valorDebito.Value = totalContribuicao;
                AppendLine(stringBuilder);
                _storeContrib.PisCofinsServico.AdicionarRegistroM605(this);
            }
        }

        private void GerarRegistroM605RegimeCumulativo(IStringBuilder stringBuilder)
        {
            List<PisCofinsM600> M600Records = _storeContrib.M600Records;
            // The cumulative path uses its own code, CodigoReceitaM605Cumulativa. If that code is
            // blank, no cumulative lines are written, but non-cumulative lines already emitted
            // stay in the output.
            string codigoreceita = _storeContrib.CodigoReceitaM605Cumulativa.NoSimbols();

            foreach (var m600Record in M600Records)
            {
                if (string.IsNullOrWhiteSpace(codigoreceita))
                    return;
                var totalContribuicao = m600Record.ValorContribCumulativaRecolherPagar;

                // As in the other paths, the first zero amount ends the method, so later records
                // get no cumulative line.
                if (totalContribuicao == decimal.Zero)
                    return;

                PisCofinsM600Id = m600Record.Id;
                _numeroCampoRegistroPai.Value = _campoContribuicaoCumulativa;
                _codigoReceita.Value = codigoreceita;
                _valorDebito.Value = totalContribuicao;
                AppendLine(stringBuilder);
                _storeContrib.PisCofinsServico.AdicionarRegistroM605(this);
            }
        }
    }
}
