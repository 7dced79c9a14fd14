/*
 * Writes one "1500" record line for each item in the store's ControleCreditosCofins1500
 * collection. The constructor registers seventeen field objects with the base record through
 * AddField in a fixed sequence. Append then reuses those same field instances for every item: it
 * overwrites each Value from the item and calls AppendLine on the given builder. An empty
 * collection appends nothing.
 */
using System.Globalization;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco1
{
    public class Registro1500 : Registro
    {
        /// <summary>
        /// Source of the rows. It is set once in the constructor and read again on every Append
        /// call.
        /// </summary>
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Width 6 matches the month-plus-year string that Append builds for this field.
        /// </summary>
        private readonly Alpha _periodoApuracaoCredito = new Alpha("PER_APU_CRED", 6, false, true);
        private readonly NumericoCodigoIdentificacao _indicadorOrigemCredito = new NumericoCodigoIdentificacao("ORIG_CRED", 2, true);
        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ_SUC", 14, false);
        private readonly Alpha _tipoCredito = new Alpha("COD_CRED", 3);
        private readonly Numerico _creditoApurado = new Numerico("VL_CRED_APU", 19, true);
        private readonly Numerico _creditoExtApurado = new Numerico("VL_CRED_EXT_APU", 19);
        private readonly Numerico _totalCreditoApurado = new Numerico("VL_TOT_CRED_APU", 19, true);
        private readonly Numerico _creditoUtilizadoDesconto = new Numerico("VL_CRED_DESC_PA_ANT", 19, true);
        private readonly Numerico _creditoUtilizadoRessarcimento = new Numerico("VL_CRED_PER_PA_ANT", 19);
        private readonly Numerico _creditoUtilizadoCompensacaoInterm = new Numerico("VL_CRED_DCOMP_PA_ANT", 19);
        private readonly Numerico _saldoCreditoDisponivel = new Numerico("SD_CRED_DISP_EFD", 19, true);
        private readonly Numerico _creditoDescontado = new Numerico("VL_CRED_DESC_EFD", 19);
        private readonly Numerico _creditoObjetoPedido = new Numerico("VL_CRED_PER_EFD", 19);
        private readonly Numerico _creditoUtilizadoCompensacao = new Numerico("VL_CRED_DCOMP_EFD", 19);
        private readonly Numerico _creditoTransferido = new Numerico("VL_CRED_TRANS", 19);
        private readonly Numerico _creditoUtilizadoOutrasFormas = new Numerico("VL_CRED_OUT", 19);
        private readonly Numerico _saldoCreditoAUtilizar = new Numerico("SLD_CRED_FIM", 19);

        public Registro1500(IContribStore storeContrib) : base("1500")
        {
            _storeContrib = storeContrib;
            // The field objects are instance initializers, so they already exist when this runs.
            // Registration must happen before any Append.
            AddiFields();
        }

        /// <summary>
        /// Each field is added exactly once. Adding, removing or reordering these calls changes the
        /// set and sequence of fields the base record holds.
        /// </summary>
        private void AddiFields()
        {
           AddField(_periodoApuracaoCredito);
           AddField(_indicadorOrigemCredito);
           AddField(_cnpj);
           AddField(_tipoCredito);
           AddField(_creditoApurado);
           AddField(_creditoExtApurado);
           AddField(_totalCreditoApurado);
           AddField(_creditoUtilizadoDesconto);
           AddField(_creditoUtilizadoRessarcimento);
           AddField(_creditoUtilizadoCompensacaoInterm);
           AddField(_saldoCreditoDisponivel);
           AddField(_creditoDescontado);
           AddField(_creditoObjetoPedido);
           AddField(_creditoUtilizadoCompensacao);
           AddField(_creditoTransferido);
           AddField(_creditoUtilizadoOutrasFormas);
           AddField(_saldoCreditoAUtilizar);
        }

        /// <summary>
        /// The field objects are shared across loop passes. Every one of them is reassigned on each
        /// pass so that no value from an earlier item leaks into the next line.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var registro1500 in _storeContrib.ControleCreditosCofins1500)
            {
                // Builds two-digit month followed by the year using invariant digits, e.g. March
                // 2023 gives "03" + "2023" = "032023".
                _periodoApuracaoCredito.Value = registro1500.PeriodoApuracaoCredito.Month.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0') + registro1500.PeriodoApuracaoCredito.Year.ToString(CultureInfo.InvariantCulture);
                _indicadorOrigemCredito.Value = registro1500.IndicadorOrigemCredito;
                // A null, empty or whitespace-only CNPJ is written as an empty string rather than
                // skipped. Skipping it would leave the previous item's CNPJ in the shared field.
                if (!string.IsNullOrWhiteSpace(registro1500.CnpjCedenteCredito))
                {
                    _cnpj.Value = registro1500.CnpjCedenteCredito;
                }
                else
                {
                    _cnpj.Value = string.Empty;
                }
                // Zero is treated as no credit type and becomes an empty string. Any other value
                // uses its default ToString, e.g. 101 gives "101".
                _tipoCredito.Value = registro1500.TipoCredito == 0 ? string.Empty : registro1500.TipoCredito.ToString();
                _creditoApurado.Value = registro1500.ValorCreditoApurado;
                _creditoExtApurado.Value = registro1500.ValorCreditoExtemporaneoApurado;
                _totalCreditoApurado.Value = registro1500.ValorTotalCreditoApurado;
                _creditoUtilizadoDesconto.Value = registro1500.ValorCreditoDescontoAnterior;
                _creditoUtilizadoRessarcimento.Value = registro1500.ValorCreditoRessarcimentoAnterior;
                _creditoUtilizadoCompensacaoInterm.Value = registro1500.ValorCreditoCompensacaoIntermediariaAnterior;
                _saldoCreditoDisponivel.Value = registro1500.SaldoCreditoDisponivelEscrituracao;
                _creditoDescontado.Value = registro1500.ValorCreditoDescontoEscrituracao;
                _creditoObjetoPedido.Value = registro1500.ValorCreditoRessarcimentoEscrituracao;
                _creditoUtilizadoCompensacao.Value = registro1500.ValorCreditoCompensacaoIntermediariaEscrituracao;
                _creditoTransferido.Value = registro1500.ValorCreditoTransferido;
                _creditoUtilizadoOutrasFormas.Value = registro1500.ValorCreditoOutras;
                _saldoCreditoAUtilizar.Value = registro1500.SaldoCreditoFim;
                // Called only after all seventeen values are set, once per item.
                AppendLine(stringBuilder);
            }
        }
    }
}
