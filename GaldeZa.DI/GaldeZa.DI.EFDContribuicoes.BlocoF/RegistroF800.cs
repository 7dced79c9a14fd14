/*
 * Writes F800 lines for one establishment from credit-transfer events returned by
 * IContribStore.MovimentoRegistroF800, one line per returned item. The establishment overload must
 * run first, because it records the establishment whose code the override uses for the query.
 * Eight fields, from event nature and date to the PIS and COFINS credit amounts and the split
 * percentage, are overwritten per item and emitted by AppendLine.
 */
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoF
{
    public class RegistroF800 : Registro, IRegistroEstabelecimento
    {
        /// <summary>
        /// Null until the establishment overload assigns it.
        /// </summary>
        private Estabelecimento _estabelecimento;
        private readonly IContribStore _storeContrib;
        private readonly NumericoCodigoIdentificacao _indicadorNaturezaEvento = new NumericoCodigoIdentificacao("IND_NAT_EVEN", 2, true);
        private readonly NumericoData _dataEvento = new NumericoData("DT_EVEN", true);
        private readonly NumericoCodigoIdentificacao _cnpjSucedida = new NumericoCodigoIdentificacao("CNPJ_SUCED", 14, true);
        /// <summary>
        /// Held in a NumericoPeriodo rather than a NumericoData, so the credit period is handled as
        /// a period value, distinct from the event date above.
        /// </summary>
        private readonly NumericoPeriodo _periodoApuracaoCredito = new NumericoPeriodo("PA_CONT_CRED", true);
        private readonly NumericoCodigoIdentificacao _codigoCreditoTransferido = new NumericoCodigoIdentificacao("COD_CRED", 3, true);
        private readonly Numerico _valorCreditoTransfPis = new Numerico("VL_CRED_PIS", 19, true, false, 2);
        private readonly Numerico _valorCreditoTransfCofins = new Numerico("VL_CRED_COFINS", 19, true, false, 2);
        /// <summary>
        /// This is the only percentage field here, with width 6 and last argument 2. It is also the
        /// one Numerico in this record whose first flag is false.
        /// </summary>
        private readonly Numerico _percentualCreditoCisao = new Numerico("PER_CRED_CIS", 6, false, false, 2);

        public RegistroF800(IContribStore storeContrib) : base("F800")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_indicadorNaturezaEvento);
            AddField(_dataEvento);
            AddField(_cnpjSucedida);
            AddField(_periodoApuracaoCredito);
            AddField(_codigoCreditoTransferido);
            AddField(_valorCreditoTransfPis);
            AddField(_valorCreditoTransfCofins);
            AddField(_percentualCreditoCisao);
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimentoAgrupado = _storeContrib.MovimentoRegistroF800(_estabelecimento.Codigo);

            foreach (var movimentoBloco in movimentoAgrupado)
            {
                _indicadorNaturezaEvento.Value = movimentoBloco.IndicadorNaturezaEventoId;
                _dataEvento.Value = movimentoBloco.DataEvento;
                _cnpjSucedida.Value = movimentoBloco.Cnpj;
                // The period field receives DataPeriodoApuracao directly; its formatting is left
                // to NumericoPeriodo.
                _periodoApuracaoCredito.Value = movimentoBloco.DataPeriodoApuracao;
                _codigoCreditoTransferido.Value = movimentoBloco.CodigoCredito;
                _valorCreditoTransfPis.Value = movimentoBloco.ValorCreditoPisPasep;
                _valorCreditoTransfCofins.Value = movimentoBloco.ValorCreditoCofins;
                _percentualCreditoCisao.Value = movimentoBloco.PercentualCredito;

                AppendLine(stringBuilder);
            }
        }
    }
}
