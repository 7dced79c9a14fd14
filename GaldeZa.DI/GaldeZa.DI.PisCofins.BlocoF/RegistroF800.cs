/*
 * Writes one F800 line per F800Records row of the current establishment, describing a credit
 * transferred by an event. Each line holds the event nature and date, the succeeded company's
 * CNPJ, the credit's period, the credit code, the PIS and COFINS credit values and a percentage.
 * The establishment overload sets _estabelecimento and then calls Append, and the filter depends
 * on that value.
 */
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoF
{
    public class RegistroF800 : Registro, IRegistroEstabelecimento
    {
        private Sped.Models.Estabelecimento _estabelecimento;
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// The unqualified field types come from the GaldeZa.DI.Sped.Campos import and are the same
        /// types that the Campos alias names elsewhere.
        /// </summary>
        private readonly NumericoCodigoIdentificacao _indicadorNaturezaEvento = new NumericoCodigoIdentificacao("IND_NAT_EVEN", 2, true);
        private readonly NumericoData _dataEvento = new NumericoData("DT_EVEN", true);
        private readonly NumericoCodigoIdentificacao _cnpjSucedida = new NumericoCodigoIdentificacao("CNPJ_SUCED", 14, true);
        private readonly NumericoPeriodo _periodoApuracaoCredito = new NumericoPeriodo("PA_CONT_CRED", true);
        private readonly NumericoCodigoIdentificacao _codigoCreditoTransferido = new NumericoCodigoIdentificacao("COD_CRED", 3, true);
        private readonly Campos.Numerico _valorCreditoTransfPis = new Campos.Numerico("VL_CRED_PIS", 19, true, false, 2);
        private readonly Campos.Numerico _valorCreditoTransfCofins = new Campos.Numerico("VL_CRED_COFINS", 19, true, false, 2);
        /// <summary>
        /// Only the percentage field passes false as the third argument. The date and the period
        /// use their own types, NumericoData and NumericoPeriodo.
        /// </summary>
        private readonly Campos.Numerico _percentualCreditoCisao = new Campos.Numerico("PER_CRED_CIS", 6, false, false, 2);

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

        public void Append(IStringBuilder stringBuilder, Sped.Models.Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Each matching row becomes exactly one line, in store order, with all eight fields
            // reassigned first. Rows of other establishments are skipped, no rows means no output,
            // and a null _estabelecimento fails in the filter.
            foreach (var registro in _storeContrib.F800Records.Where(c => c.EntidadeId == _estabelecimento.Codigo))
            {
                _indicadorNaturezaEvento.Value = registro.IndicadorNaturezaEventoId;
                _dataEvento.Value = registro.DataEvento;
                _cnpjSucedida.Value = registro.Cnpj;
                _periodoApuracaoCredito.Value = registro.DataPeriodoApuracao;
                _codigoCreditoTransferido.Value = registro.CodigoCredito;
                _valorCreditoTransfPis.Value = registro.ValorCreditoPisPasep;
                _valorCreditoTransfCofins.Value = registro.ValorCreditoCofins;
                _percentualCreditoCisao.Value = registro.PercentualCredito;
                AppendLine(stringBuilder);
            }
        }
    }
}
