/*
 * Writes one DAPI line with the total of ICMS debits for the period. The constructor keeps the
 * store and registers five fields. Append reads the summary from IDapiStore, adds its debit
 * components into the last field and calls AppendLine on the given builder.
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
    public class Campo96 : RegistroDapi, IRegistroMovimentoGia
    {
        private readonly IDapiStore _dapiStore;

        private readonly AlphaDapiZerosAEsquerda _inscricaoEstadual =
            new AlphaDapiZerosAEsquerda("InscricaoEstadual", 13);

        private readonly NumericoDataGiaSp _anoMesDia = new NumericoDataGiaSp("AnoMesDiaReferencia");

        private readonly NumericoDia _diaInical = new NumericoDia("DiaInicialReferencia");

        private readonly NumericoCodigoIdentificacaoGiaSp _registro = new NumericoCodigoIdentificacaoGiaSp("registro");

        private readonly NumericoGiaSp _totalIcmsDebitos = new NumericoGiaSp("totalIcmsDebitos", 15, true, true, 2);


        /// <summary>
        /// The base constructor receives "10" for this record, as it does for every Campo class
        /// here.
        /// </summary>
        public Campo96(IDapiStore dapiStore) : base("10")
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
            AddField(_totalIcmsDebitos);
        }


        public override void Append(IStringBuilder stringBuilder)
        {
            var entidade = _dapiStore.Entidade;
            var resumo = _dapiStore.ResumoApuracaoIcms;

            _inscricaoEstadual.Value = entidade.IE.NoSimbols();
            _anoMesDia.Value = _dapiStore.DataFinal;
            _diaInical.Value = _dapiStore.DataInicio;
            _registro.Value = "09600";
            // Total debits are movement debits, credit reversals, debit adjustments and
            // adjustments debited through documents. Example: 600 + 20 + 50 + 30 = 700. Campo92
            // and Campo97 repeat this sum to compare it with the credit total.
            _totalIcmsDebitos.Value = resumo.ValorDebitoMovFiscal + resumo.ValorEstornoCredito +
                                      resumo.ValorAjusteDebito + resumo.ValorAjusteDebitoDocFiscal;

            AppendLine(stringBuilder);
        }
    }
}
