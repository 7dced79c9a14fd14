/*
 * Writes M205 lines giving the revenue code and the amount to pay drawn from each M200 record.
 * After each line, the object passes itself to the store's PisCofinsServico with PisCofinsM200Id
 * and the three field objects set. Under mixed incidence, a non-cumulative pass (field 08,
 * CodigoReceitaM205) runs first, followed by a cumulative pass (field 12,
 * CodigoReceitaM205Cumulativa). Under any other incidence, a single pass writes the sum of both
 * amounts with field 08 or 12 chosen by incidence. Output comes only from the IEnumerable
 * overload, whose argument is ignored; the params overload does nothing.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class RegistroM205 : Registro, IRegistroFilho, IRegistro
    {
        /// <summary>
        /// These are the two values NUM_CAMPO can take, naming the field of the M200 line that the
        /// debit comes from.
        /// </summary>
        const string _campoContribuicaoNaoCumulativa = "08";
        const string _campoContribuicaoCumulativa = "12";
        readonly Alpha _numeroCampoRegistroPai = new Alpha("NUM_CAMPO", 2, false, false);
        readonly Alpha _codigoReceita = new Alpha("COD_REC", 6, false, false);
        readonly Numerico _valorDebito = new Numerico("VL_DEBITO", 19);
        readonly IContribStore _storeContrib;

        public int NumeroCampoRegistroPai
        {
            // A null field gives 0. Otherwise the stored text goes through NoSimbols and To<int>.
            get => _numeroCampoRegistroPai.Value != null ? _numeroCampoRegistroPai.Value.ToString().NoSimbols().To<int>() : 0;
        }
        public string CodigoReceita
        {
            get => _codigoReceita.Value != null ? _codigoReceita.Value.ToString() : string.Empty;
        }
        public decimal ValorDebito
        {
            get => _valorDebito.Value.To<decimal>();
        }

        /// <summary>
        /// Set before each AppendLine so that the service call receives the Id of the M200 record
        /// the line was built from.
        /// </summary>
        public int PisCofinsM200Id { get; set; }

        public RegistroM205(IContribStore storeContrib) : base("M205")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        void AddFields()
        {
            AddField(_numeroCampoRegistroPai);
            AddField(_codigoReceita);
            AddField(_valorDebito);
        }

        /// <summary>
        /// Used only by the single-regime path. NaoCumulativo gives "08", and every other incidence
        /// gives "12".
        /// </summary>
        string GetNumeroCampo()
            => _storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.NaoCumulativo
                ? _campoContribuicaoNaoCumulativa : _campoContribuicaoCumulativa;

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) { }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // Under mixed incidence, all non-cumulative lines are written before any cumulative
            // line.
            if (_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.NaoCumulativoECumulativo)
            {
                GerarRegistroM205RegimeNaoCumulativo(stringBuilder);
                GerarRegistroM205RegimeCumulativo(stringBuilder);

                return;
            }

            GerarRegistroM205UnicoRegime(stringBuilder);
        }

        void GerarRegistroM205UnicoRegime(IStringBuilder stringBuilder)
        {
            var m200Records = _storeContrib.M200Records;
            var codigoReceita = _storeContrib.CodigoReceitaM205.NoSimbols();

            foreach (var m200 in m200Records)
            {
                // A blank code ends the method before any line is written, however many records
                // there are.
                if (string.IsNullOrWhiteSpace(codigoReceita))
                    return;
                
                // Both amounts are added, so under a single regime the other amount simply
                // contributes. Example: 30 to pay non-cumulative and 0 cumulative give a debit of
                // 30.
                var valorPagar = m200.ValorContribNaoCumulativaRecolherPagar + m200.ValorContribCumulativaRecolherPagar;

                // This is a return, not a skip: the first record with nothing to pay stops all
                // later records too. Example: amounts 100, 0, 50 write only the line for 100.
                if (valorPagar == 0)
                    return;

                PisCofinsM200Id = m200.Id;
                _numeroCampoRegistroPai.Value = GetNumeroCampo();
                _codigoReceita.Value = codigoReceita;
                _valorDebito.Value = valorPagar;
                AppendLine(stringBuilder);
                // The same instance is passed on every iteration, and its properties read the live
                // field objects, which the next record overwrites.
                _storeContrib.PisCofinsServico.AdicionarRegistroM205(this);
            }
        }

        void GerarRegistroM205RegimeNaoCumulativo(IStringBuilder stringBuilder)
        {
            var m200Records = _storeContrib.M200Records;
            var codigoReceita = _storeContrib.CodigoReceitaM205.NoSimbols();

            foreach (var m200 in m200Records)
            {
                if (string.IsNullOrWhiteSpace(codigoReceita))
                    return;

                // Only the non-cumulative amount counts here, even if the record also has a
                // cumulative amount.
                var valorPagar = m200.ValorContribNaoCumulativaRecolherPagar;

                if (valorPagar == 0)
                    return;

                PisCofinsM200Id = m200.Id;
                _numeroCampoRegistroPai.Value = _campoContribuicaoNaoCumulativa;
                _codigoReceita.Value = codigoReceita;
                _valorDebito.Value = valorPagar;
                AppendLine(stringBuilder);
                _storeContrib.PisCofinsServico.AdicionarRegistroM205(this);
            }
        }

        void GerarRegistroM205RegimeCumulativo(IStringBuilder stringBuilder)
        {
            var m200Records = _storeContrib.M200Records;
            // The cumulative pass uses its own revenue code, so a blank value stops only this
            // pass. Non-cumulative lines already written are kept.
            var codigoReceita = _storeContrib.CodigoReceitaM205Cumulativa.NoSimbols();

            foreach (var m200 in m200Records)
            {
                if (string.IsNullOrWhiteSpace(codigoReceita))
                    return;

                var valorPagar = m200.ValorContribCumulativaRecolherPagar;

                // As in the other passes, a zero amount ends this pass for the current record and
                // all later ones.
                if (valorPagar == 0)
                    return;

                PisCofinsM200Id = m200.Id;
                _numeroCampoRegistroPai.Value = _campoContribuicaoCumulativa;
                _codigoReceita.Value = codigoReceita;
                _valorDebito.Value = valorPagar;
                AppendLine(stringBuilder);
                _storeContrib.PisCofinsServico.AdicionarRegistroM205(this);
            }
        }
    }
}
