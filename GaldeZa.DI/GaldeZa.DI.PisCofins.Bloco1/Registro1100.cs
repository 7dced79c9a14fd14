/*
 * Writes one 1100 line, the PIS credit control, for each item of ControleCreditosPis1100. Each
 * item is copied into the field objects, and the line is appended. The establishment-level records
 * passed to the constructor are added to Registros. The overload that takes an Estabelecimento
 * ignores it and writes the same lines as the general Append.
 */
using System.Collections.Generic;
using System.Globalization;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.Bloco1
{
    public class Registro1100 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly List<IRegistroEstabelecimento> _registroEstabelecimentos;
        /// <summary>
        /// Holds the credit period as month and year text: two month digits followed by the year.
        /// </summary>
        private readonly Alpha _periodoApuracaoCredito = new Alpha("PER_APU_CRED", 6, false, true);
        private readonly NumericoCodigoIdentificacao _indicadorOrigemCredito = new NumericoCodigoIdentificacao("ORIG_CRED", 2, true);
        /// <summary>
        /// The successor CNPJ is optional; it is written empty when the source has none.
        /// </summary>
        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ_SUC", 14, false);
        private readonly Numerico _tipoCredito = new Numerico("COD_CRED", 3, true, false, 0);
        private readonly Numerico _creditoApurado = new Numerico("VL_CRED_APU", 19, true, false, 2);
        private readonly Numerico _creditoExtApurado = new Numerico("VL_CRED_EXT_APU", 19, false, false, 2);
        private readonly Numerico _totalCreditoApurado = new Numerico("VL_TOT_CRED_APU", 19, true, false, 2);
        private readonly Numerico _creditoUtilizadoDesconto = new Numerico("VL_CRED_DESC_PA_ANT", 19, true, false, 2);
        private readonly Numerico _creditoUtilizadoRessarcimento = new Numerico("VL_CRED_PER_PA_ANT", 19, false, false, 2);
        private readonly Numerico _creditoUtilizadoCompensacaoInterm = new Numerico("VL_CRED_DCOMP_PA_ANT", 19, false, false, 2);
        private readonly Numerico _saldoCreditoDisponivel = new Numerico("SD_CRED_DISP_EFD", 19, true, false, 2);
        private readonly Numerico _creditoDescontado = new Numerico("VL_CRED_DESC_EFD", 19, false, false, 2);
        private readonly Numerico _creditoObjetoPedido = new Numerico("VL_CRED_PER_EFD", 19, false, false, 2);
        private readonly Numerico _creditoUtilizadoCompensacao = new Numerico("VL_CRED_DCOMP_EFD", 19, false, false, 2);
        private readonly Numerico _creditoTransferido = new Numerico("VL_CRED_TRANS", 19, false, false, 2);
        private readonly Numerico _creditoUtilizadoOutrasFormas = new Numerico("VL_CRED_OUT", 19, false, false, 2);
        private readonly Numerico _saldoCreditoAUtilizar = new Numerico("SLD_CRED_FIM", 19, false, false, 2);

        public Registro1100(IContribStore storeContrib, List<IRegistroEstabelecimento> registroEstabelecimentos) : base("1100")
        {
            _storeContrib = storeContrib;
            _registroEstabelecimentos = registroEstabelecimentos;

            // Each establishment record passed in is added to Registros as a child of this record.
            registroEstabelecimentos.ForEach(c => Registros.Add(c));

            AddiFields();
        }

        /// <summary>
        /// Fields are written in the order they are added here, so this order sets the column
        /// layout of the line.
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

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // With no control items, no 1100 line is written.
            foreach (var item in _storeContrib.ControleCreditosPis1100)
            {
                // SetRegistro1100 assigns every field for each item, so no value carries over from
                // the previous line.
                SetRegistro1100(item);

                AppendLine(stringBuilder);
            }
        }

        private void SetRegistro1100(PisCofins1100 registro)
        {
            // The month is padded to two digits. For example, month 3 becomes "03", followed by
            // the year's digits.
            _periodoApuracaoCredito.Value = registro.PeriodoApuracaoCredito.Month.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0') +
                                             registro.PeriodoApuracaoCredito.Year.ToString(CultureInfo.InvariantCulture);

            _indicadorOrigemCredito.Value = registro.IndicadorOrigemCredito;

            // A null, empty or whitespace-only CNPJ is written as an empty string, which also
            // clears any CNPJ left from the previous item.
            if (!string.IsNullOrWhiteSpace(registro.CnpjCedenteCredito))
                _cnpj.Value = registro.CnpjCedenteCredito;
            else
                _cnpj.Value = string.Empty;

            // The credit amounts are copied unchanged; none of them is computed here.
            _tipoCredito.Value = registro.TipoCredito;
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

        /// <summary>
        /// The establishment is not used. This calls the general Append with no parent key, so
        /// every control item is written.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            Append(stringBuilder);
        }
    }
}
