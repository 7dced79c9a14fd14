/*
 * Emits one record 1960 per item of the store's SpedFiscal1960List. Each item's
 * IndicadorSubApuracao goes to IND_AP and its eleven amounts go to G1_01 through G1_11, followed
 * by AppendLine. This class only copies the values and computes none of them, so any arithmetic
 * between the amounts has to be done before they reach the store. An empty list writes nothing.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1960 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        /// <summary>
        /// IND_AP is an Alpha field of length 2 and receives IndicadorSubApuracao. All G1 fields
        /// share the same Numerico arguments.
        /// </summary>
        private readonly Alpha IND_AP = new Alpha("IND_AP ", 2);
        private readonly Numerico G1_01 = new Numerico("G1_01", 18, true, false, 2);
        private readonly Numerico G1_02 = new Numerico("G1_02", 18, true, false, 2);
        private readonly Numerico G1_03 = new Numerico("G1_03", 18, true, false, 2);
        private readonly Numerico G1_04 = new Numerico("G1_04", 18, true, false, 2);
        private readonly Numerico G1_05 = new Numerico("G1_05", 18, true, false, 2);
        private readonly Numerico G1_06 = new Numerico("G1_06", 18, true, false, 2);
        private readonly Numerico G1_07 = new Numerico("G1_07", 18, true, false, 2);
        private readonly Numerico G1_08 = new Numerico("G1_08", 18, true, false, 2);
        private readonly Numerico G1_09 = new Numerico("G1_09", 18, true, false, 2);
        private readonly Numerico G1_10 = new Numerico("G1_10", 18, true, false, 2);
        private readonly Numerico G1_11 = new Numerico("G1_11", 18, true, false, 2);

        public Registro1960(IFiscalStore fiscalStore) : base("1960")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }
        /// <summary>
        /// Twelve fields are registered: IND_AP first, then G1_01 to G1_11 in numeric order,
        /// matching the assignment order in Append.
        /// </summary>
        private void AddFields()
        {
            AddField(IND_AP);
            AddField(G1_01);
            AddField(G1_02);
            AddField(G1_03);
            AddField(G1_04);
            AddField(G1_05);
            AddField(G1_06);
            AddField(G1_07);
            AddField(G1_08);
            AddField(G1_09);
            AddField(G1_10);
            AddField(G1_11);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Every field is assigned on each pass before AppendLine, so each line reflects only
            // its own item.
            foreach(var item in _fiscalStore.SpedFiscal1960List)
            {
                IND_AP.Value = item.IndicadorSubApuracao;
                G1_01.Value = item.PercentualCreditoPresumido;
                G1_02.Value = item.SaidasNaoIncentivadasPI;
                G1_03.Value = item.SaidasIncentivadasPI;
                G1_04.Value = item.SaidasIncentivadasPIParaForaNordeste;
                G1_05.Value = item.SaldoDevedorICMSAntesDeducoesIncentivo;
                G1_06.Value = item.SaldoDevedorICMSRelativoFaixaIncentivadaPI;
                G1_07.Value = item.CreditoPresumidoSaidasIncentivadasPIForaNordeste;
                G1_08.Value = item.SaldoDevedorFaixaIncentivadaPIAposCreditoPresumidoSaidasForaNordeste;
                G1_09.Value = item.CreditoPresumido;
                G1_10.Value = item.DeducaoIncentivoIndustria;
                G1_11.Value = item.SaldoDevedorICMSAposDeducoes;
                AppendLine(stringBuilder);
            }
        }
    }
}
