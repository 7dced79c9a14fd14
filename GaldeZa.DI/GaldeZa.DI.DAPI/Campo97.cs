/*
 * Writes one DAPI line with the ICMS balance owed for the period. Append rebuilds the credit total
 * of Campo91 and the debit total of Campo96 from the apuracao summary. It writes how far debits
 * exceed credits, or zero. Campo92 writes the opposite case, the credit balance carried forward.
 */
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.DAPI.Settings;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.DAPI
{
    public class Campo97 : RegistroDapi, IRegistroMovimentoGia
    {
        private readonly IDapiStore _dapiStore;

        private readonly AlphaDapiZerosAEsquerda _inscricaoEstadual =
            new AlphaDapiZerosAEsquerda("InscricaoEstadual", 13);

        private readonly NumericoDataGiaSp _anoMesDia = new NumericoDataGiaSp("AnoMesDiaReferencia");

        private readonly NumericoDia _diaInical = new NumericoDia("DiaInicialReferencia");

        private readonly NumericoCodigoIdentificacaoGiaSp _registro = new NumericoCodigoIdentificacaoGiaSp("registro");

        private readonly NumericoGiaSp _saldoDevedorApurado =
            new NumericoGiaSp("SaldoDevedorApurado", 15, true, true, 2);

        public Campo97(IDapiStore dapiStore) : base("10")
        {
            _dapiStore = dapiStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_anoMesDia);
            AddField(_diaInical);
            AddField(_registro);
            AddField(_saldoDevedorApurado);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            var entidade = _dapiStore.Entidade;
            var resumo = _dapiStore.ResumoApuracaoIcms;
            _inscricaoEstadual.Value = entidade.IE.NoSimbols();
            _anoMesDia.Value = _dapiStore.DataFinal;
            _diaInical.Value = _dapiStore.DataInicio;
            _registro.Value = "09700";

            // Uses the same credit components as Campo91 and Campo92.
            var valorCredito = resumo.ValorCreditoMovFiscal
                               + resumo.ValorSaldoCredorAnterior
                               + resumo.ValorEstornoDebito
                               + resumo.ValorAjusteCredito
                               + resumo.ValorAjusteCreditoDocFiscal;
            
            // Uses the same debit components as Campo96 and Campo92.
            var valorDebito = resumo.ValorDebitoMovFiscal
                              + resumo.ValorEstornoCredito
                              + resumo.ValorAjusteDebito
                              + resumo.ValorAjusteDebitoDocFiscal;

            // Equal totals take the first branch and give 0, the same as the else branch. Example:
            // credits 850 and debits 900 give 50. Credits 900 and debits 850 give 0 here and 50 in
            // Campo92.
            _saldoDevedorApurado.Value = valorCredito <= valorDebito ? valorDebito - valorCredito : 0;

            // Runs after every field is set, so no value left from an earlier call on this
            // instance reaches the line.
            AppendLine(stringBuilder);
        }
    }
}
