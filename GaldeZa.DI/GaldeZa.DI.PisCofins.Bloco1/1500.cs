/*
 * Builds the output lines for register 1500 from the credit-control entries held in an
 * IContribStore. The constructor attaches the given establishment records as child registers and
 * then registers the seventeen fields in a fixed order. Append walks the store's entries one at a
 * time. For each entry it copies the values into the shared field objects with SetRegistro1500 and
 * writes a line with AppendLine before moving on, so the fields only ever hold the entry currently
 * being written.
 */
using System.Collections.Generic;
using System.Globalization;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.Bloco1 {
    /*
        REG 1500 : NIVEL 2 CONTROLE DE CRÉDITO E DE PAGAMENTO DA COFINS
        OCORRÊNCIA 1:N
    */
    public class Registro1500 : Registro {
        /// <summary>
        /// Source of the entries written by Append; it is read only when Append runs, not at
        /// construction.
        /// </summary>
        private readonly IContribStore _storeContrib;
        private readonly List<IRegistroEstabelecimento> _registroEstabelecimentos;
        /// <summary>
        /// These field objects are created once and reused for every entry, so SetRegistro1500 must
        /// overwrite each of them on every pass.
        /// </summary>
        readonly Alpha _periodoApuracaoCredito = new Alpha("PER_APU_CRED", 6, false, true);
        readonly NumericoCodigoIdentificacao _indicadorOrigemCredito = new NumericoCodigoIdentificacao("ORIG_CRED", 2, true);
        readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ_SUC", 14, false);
        readonly Numerico _tipoCredito = new Numerico("COD_CRED", 3, true, false, 0);
        readonly Numerico _creditoApurado = new Numerico("VL_CRED_APU", 19, true, false, 2);
        readonly Numerico _creditoExtApurado = new Numerico("VL_CRED_EXT_APU", 19, false, false, 2);
        readonly Numerico _totalCreditoApurado = new Numerico("VL_TOT_CRED_APU", 19, true, false, 2);
        readonly Numerico _creditoUtilizadoDesconto = new Numerico("VL_CRED_DESC_PA_ANT", 19, true, false, 2);
        readonly Numerico _creditoUtilizadoRessarcimento = new Numerico("VL_CRED_PER_PA_ANT", 19, false, false, 2);
        readonly Numerico _creditoUtilizadoCompensacaoInterm = new Numerico("VL_CRED_DCOMP_PA_ANT", 19, false, false, 2);
        readonly Numerico _saldoCreditoDisponivel = new Numerico("SD_CRED_DISP_EFD", 19, true, false, 2);
        readonly Numerico _creditoDescontado = new Numerico("VL_CRED_DESC_EFD", 19, false, false, 2);
        readonly Numerico _creditoObjetoPedido = new Numerico("VL_CRED_PER_EFD", 19, false, false, 2);
        readonly Numerico _creditoUtilizadoCompensacao = new Numerico("VL_CRED_DCOMP_EFD", 19, false, false, 2);
        readonly Numerico _creditoTransferido = new Numerico("VL_CRED_TRANS", 19, false, false, 2);
        readonly Numerico _creditoUtilizadoOutrasFormas = new Numerico("VL_CRED_OUT", 19, false, false, 2);
        readonly Numerico _saldoCreditoAUtilizar = new Numerico("SLD_CRED_FIM", 19, false, false, 2);

        public Registro1500(IContribStore storeContrib, List<IRegistroEstabelecimento> registroEstabelecimentos) : base("1500") {
            _storeContrib = storeContrib;
            _registroEstabelecimentos = registroEstabelecimentos;

           // Each establishment record is added to the inherited Registros collection before the
           // fields are registered; a null list throws here, so callers must pass at least an
           // empty list.
           _registroEstabelecimentos.ForEach(c => Registros.Add(c));
            AddiFields();
        }

        /// <summary>
        /// The order of the AddField calls below is the order in which the fields are registered
        /// with the base class.
        /// </summary>
        private void AddiFields() {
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
		/// The upper-level key argument is not used, so the output depends only on the store. An
		/// empty collection writes no lines.
		/// </summary>
		public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) {
            foreach (PisCofins1500 registro in  _storeContrib.ControleCreditosCofins1500) {
                SetRegistro1500(registro);
                AppendLine(stringBuilder);
            }
        }

        private void SetRegistro1500(PisCofins1500 registro) {
            // The month is zero-padded to two digits and followed by the year, both with invariant
            // digits. Month 3 gives "03" and then the four-digit year, six characters in all,
            // which matches the field length of 6.
            _periodoApuracaoCredito.Value = registro.PeriodoApuracaoCredito.Month.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0') + registro.PeriodoApuracaoCredito.Year.ToString(CultureInfo.InvariantCulture);
            _indicadorOrigemCredito.Value = registro.IndicadorOrigemCredito;
            // The else branch clears the value so that a CNPJ from the previous entry is not
            // carried into this line, since the field object is shared.
            if(string.IsNullOrWhiteSpace(registro.CnpjCedenteCredito) == false) {
                _cnpj.Value = registro.CnpjCedenteCredito;
            } else {
                _cnpj.Value = string.Empty;
            }
            _tipoCredito.Value = registro.TipoCredito;
            // Values are copied as given and no total or balance is computed here, so
            // VL_TOT_CRED_APU and SLD_CRED_FIM come straight from the entry.
            _creditoApurado.Value = registro.ValorCreditoApurado;
            _creditoExtApurado.Value = registro.ValorCreditoExtemporaneoApurado;
            _totalCreditoApurado.Value = registro.ValorTotalCreditoApurado;
            _creditoUtilizadoDesconto.Value = registro.ValorCreditoDescontoAnterior;
            _creditoUtilizadoRessarcimento.Value = registro.ValorCreditoRessarcimentoAnterior;
            _creditoUtilizadoCompensacaoInterm.Value = registro.ValorCreditoCompensacaoIntermediariaAnterior;
            _saldoCreditoDisponivel.Value = registro.SaldoCreditoDisponivelEscrituracao;
            _creditoDescontado.Value = registro.ValorCreditoDescontoEscrituracao;
            _creditoObjetoPedido.Value = registro.ValorCreditoRessarcimentoEscrituracao;
            _creditoUtilizadoCompensacao.Value = registro.ValorCreditoCompensacaoIntermediariaEscrituracao;
            _creditoTransferido.Value = registro.ValorCreditoTransferido;
            _creditoUtilizadoOutrasFormas.Value = registro.ValorCreditoOutras;
            _saldoCreditoAUtilizar.Value = registro.SaldoCreditoFim;
        }

    }
}
