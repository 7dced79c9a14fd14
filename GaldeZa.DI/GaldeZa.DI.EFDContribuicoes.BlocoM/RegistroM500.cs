/*
 * Writes one M500 line for each record in the store's M500Records by copying the record's credit
 * values into the fourteen field objects. Right after each line, every child register in Registros
 * is called with that record as its key, so child lines appear directly under their parent line.
 */
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class RegistroM500 : Registro
    {
        /// <summary>
        /// Only M500Records is read from the store.
        /// </summary>
        private readonly IContribStore _storeContrib;

        #region Campos

        /// <summary>
        /// The field objects are created once and reused; Append overwrites every one of them for
        /// each record before writing the line, so no value carries over between records.
        /// </summary>
        private readonly Alpha _tipoCredito      = new Alpha("COD_CRED", 3, false, true, null);
        private readonly Numerico _indOrigemCredito     = new Numerico("IND_CRED_ORI", 1, true, false, 0);
        private readonly Numerico _baseCreditoCofins    = new Numerico("VL_BC_COFINS", 19, false, false, 2);
        private readonly Numerico _percentualAliquotaCofins  = new Numerico("ALIQ_COFINS", 19, false, false, 4);
        private readonly Numerico _quantidadeBaseCofins = new Numerico("QUANT_BC_COFINS", 19, false, false, 3);
        private readonly Numerico _valorAliquotaCofins      = new Numerico("ALIQ_COFINS_QUANT", 19, false, false, 4);
        private readonly Numerico _valorCredito         = new Numerico("VL_CRED", 19, true, false, 2);
        private readonly Numerico _valorAjusteAcrescimo  = new Numerico("VL_AJUS_ACRES", 19, true, false, 2);
        private readonly Numerico _valorAjusteReducao   = new Numerico("VL_AJUS_REDUC", 19, true, false, 2);
        private readonly Numerico _valorCreditoDiferido  = new Numerico("VL_CRED_DIF", 19, true, false, 2);
        private readonly Numerico _valorCreditoDisponivel    = new Numerico("VL_CRED_DISP", 19, true, false, 2);
        private readonly Numerico _indicadorUsoCredito    = new Numerico("IND_DESC_CRED", 1, true, false, 0);
        private readonly Numerico _valorCreditoDescontado   = new Numerico("VL_CRED_DESC", 19, false, false, 2);
        private readonly Numerico _saldoCreditos         = new Numerico("SLD_CRED", 19, true, false, 2);

        #endregion

        /// <summary>
        /// Field initializers run before this body, so every field handed to AddFields is already
        /// constructed.
        /// </summary>
        public RegistroM500(IContribStore storeContrib) : base("M500")
        {
            _storeContrib = storeContrib;

            AddFields();
        }

        private void AddFields()
        {
            AddField(_tipoCredito);
            AddField(_indOrigemCredito);
            AddField(_baseCreditoCofins);
            AddField(_percentualAliquotaCofins);
            AddField(_quantidadeBaseCofins);
            AddField(_valorAliquotaCofins);
            AddField(_valorCredito);
            AddField(_valorAjusteAcrescimo);
            AddField(_valorAjusteReducao);
            AddField(_valorCreditoDiferido);
            AddField(_valorCreditoDisponivel);
            AddField(_indicadorUsoCredito);
            AddField(_valorCreditoDescontado);
            AddField(_saldoCreditos);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (PisCofinsM500 registroM500 in _storeContrib.M500Records)
            {
                // A TipoCredito of "0" is written as string.Empty instead of the code itself.
                _tipoCredito.Value = registroM500.TipoCredito.Equals("0") ? string.Empty : registroM500.TipoCredito;
                _indOrigemCredito.Value = registroM500.IndicadorCreditoOriundo;
                _baseCreditoCofins.Value = registroM500.ValorBaseCalculo;
                _percentualAliquotaCofins.Value = registroM500.PercentualAliquota;
                _quantidadeBaseCofins.Value = registroM500.QuantidadeBaseCalculo;
                // The quantity rate is set only when positive and is explicitly nulled otherwise,
                // so a zero or negative rate does not keep the previous record's value in the
                // reused field. For example, rates of 0.5 and then 0 give 0.5 on the first line
                // and no value on the second.
                if (registroM500.ValorAliquota > 0m) _valorAliquotaCofins.Value = registroM500.ValorAliquota;
                else _valorAliquotaCofins.Value = null;
                _valorCredito.Value = registroM500.ValorCreditoApurado;
                _valorAjusteAcrescimo.Value = registroM500.ValorAjusteAcrescimo;
                _valorAjusteReducao.Value = registroM500.ValorAjusteReducao;
                _valorCreditoDiferido.Value = registroM500.ValorCreditoDiferido;
                _valorCreditoDisponivel.Value = registroM500.ValorCreditoDisponivel;
                _indicadorUsoCredito.Value = registroM500.IndicadorCreditoDisponivel;
                _valorCreditoDescontado.Value = registroM500.ValorCreditoDescontado;
                _saldoCreditos.Value = registroM500.SaldoCreditos;

                // The parent line is written before the loop over Registros so that child lines
                // follow it. Each child receives the current PisCofinsM500 as its only key
                // element.
                AppendLine(stringBuilder);
                foreach (IRegistro registro in Registros)
                {
                    registro.Append(stringBuilder, registroM500);
                }
            }
        }
    }
}
