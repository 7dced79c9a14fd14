/*
 * Writes one M605 line for each M600 record in the contribution store, reusing three field objects
 * across lines. Each line carries the parent field number chosen by incidence, the store's M605
 * revenue code, and the combined amount to pay.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public class RegistroM605 : Sped.Registro, Sped.IRegistroFilho
    {
        #region Properiedades    

        private readonly Alpha _numeroCampoRegistroPai = new Alpha("NUM_CAMPO", 2);

        private readonly Alpha _codigoReceita = new Alpha("COD_REC", 6);
        private readonly IContribStore _storeContrib;
        private readonly Numerico _valorDebito = new Numerico("VL_DEBITO", 19);
        #endregion

        #region Construtores
        public RegistroM605(IContribStore storeContrib) : base("M605")
        {
            _storeContrib = storeContrib;
            AddFields();
        }      
        #endregion

        #region  Metodos

        void AddFields()
        {
            AddField(_numeroCampoRegistroPai);
            AddField(_codigoReceita);
            AddField(_valorDebito);
        }

        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(Sped.IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // The source is the store's M600Records; the registros argument is not read when
            // building the lines.
            var m600List = _storeContrib.M600Records;
            var cel = _storeContrib.CodigoReceitaM605.NoSimbols();



            foreach (var m600 in m600List)
            {
                // If the code is null, empty or whitespace, the method leaves on the first
                // iteration, so no M605 line is emitted. An empty M600 list emits none either.
                if (string.IsNullOrWhiteSpace(cel))
                    return;


                _numeroCampoRegistroPai.Value = GetNumeroCampo();

                _codigoReceita.Value = cel;
                // Both amounts are added, so a record with 0.00 non-cumulative and 45.10
                // cumulative writes 45.10.
                _valorDebito.Value = m600.ValorContribNaoCumulativaRecolherPagar + m600.ValorContribCumulativaRecolherPagar;

                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// NaoCumulativo incidence maps to "08"; every other indicator value, Cumulativo included,
        /// maps to "12".
        /// </summary>
        string GetNumeroCampo()
        {
            if (_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.NaoCumulativo)
                return "08";

            return "12";
        }

        #endregion
    }
}
