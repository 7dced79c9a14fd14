/*
 * Writes one DAPI line with the credit balance carried into the next period. Append rebuilds the
 * credit total of Campo91 and the debit total of Campo96 from the apuracao summary. It subtracts
 * debits from credits and writes the result, floored at zero, after the usual registration and
 * date fields. Campo97 writes the opposite side of the same comparison.
 */
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.DAPI.Settings;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.DAPI
{
    public class Campo92 : RegistroDapi, IRegistroMovimentoGia
    {
        private readonly IDapiStore _dapiStore;

        private readonly AlphaDapiZerosAEsquerda _inscricaoEstadual =
            new AlphaDapiZerosAEsquerda("InscricaoEstadual", 13);

        private readonly NumericoDataGiaSp _anoMesDia = new NumericoDataGiaSp("AnoMesDiaReferencia");

        private readonly NumericoDia _diaInical = new NumericoDia("DiaInicialReferencia");

        private readonly NumericoCodigoIdentificacaoGiaSp _registro = new NumericoCodigoIdentificacaoGiaSp("registro");

        private readonly NumericoGiaSp _saldoCredorDeducaoIncentivoCulturaPeriodoSeguinte =
            new NumericoGiaSp("SaldoCredorDeducaoIncentivoCulturaPeriodoSeguinte", 15, true, true, 2);


        public Campo92(IDapiStore dapiStore) : base("10")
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
            AddField(_saldoCredorDeducaoIncentivoCulturaPeriodoSeguinte);
        }


        public override void Append(IStringBuilder stringBuilder)
        {
            var entidade = _dapiStore.Entidade;
            var resumo = _dapiStore.ResumoApuracaoIcms;
            var movimentosEntradas = _dapiStore.ObterMovimentosEntrada().ToList();
            var movimentosSaidas = _dapiStore.ObterMovimentosSaidas().ToList();
            _inscricaoEstadual.Value = entidade.IE.NoSimbols();
            _anoMesDia.Value = _dapiStore.DataFinal;
            _diaInical.Value = _dapiStore.DataInicio;
            // Each Campo class sets its own fixed code literal here.
            _registro.Value = "09200";

            // Uses the same five credit components as Campo91.
            var valorCredito = resumo.ValorCreditoMovFiscal
                               + resumo.ValorSaldoCredorAnterior
                               + resumo.ValorEstornoDebito
                               + resumo.ValorAjusteCredito
                               + resumo.ValorAjusteCreditoDocFiscal;
            
            // Uses the same four debit components as Campo96.
            var valorDebito = resumo.ValorDebitoMovFiscal
                              + resumo.ValorEstornoCredito
                              + resumo.ValorAjusteDebito
                              + resumo.ValorAjusteDebitoDocFiscal;

            var valorSaldo = (valorCredito - valorDebito);
            // A negative or zero balance is written as 0, so this field and SaldoDevedorApurado in
            // Campo97 are never both non-zero. Example: credits 850 and debits 700 give 150.
            // Debits of 900 give 0 here and 50 in Campo97. Equal totals give 0 in both.
            _saldoCredorDeducaoIncentivoCulturaPeriodoSeguinte.Value = valorSaldo > 0 ? valorSaldo : 0 ;

            AppendLine(stringBuilder);
        }
    }
}
