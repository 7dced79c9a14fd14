/*
 * Writes one 1980 line per entry in the store's SpedFiscal1980List, carrying a two-character
 * sub-assessment indicator and twelve numeric amounts. Append reuses the same field objects for
 * every line, overwriting their values before each one. The whole record is skipped when the
 * entity both applies the PRODEPE presumed credit and calculates GIAF within the ICMS assessment.
 * When the list is empty, no line is written.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedFiscal.SpedFiscalGIAF;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    internal class Registro1980 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Sped.Campos.Alpha IND_AP = new Sped.Campos.Alpha("IND_AP ",2,false,false);
        /// <summary>
        /// G4_01 to G4_12 map one to one, in order, onto the SpedFiscal1980 properties assigned in
        /// Append.
        /// </summary>
        private readonly Sped.Campos.Numerico G4_01 = new Sped.Campos.Numerico("G4_01", 18, true, false, 2);
        private readonly Sped.Campos.Numerico G4_02 = new Sped.Campos.Numerico("G4_02", 18, true, false, 2);
        private readonly Sped.Campos.Numerico G4_03 = new Sped.Campos.Numerico("G4_03", 18, true, false, 2);
        private readonly Sped.Campos.Numerico G4_04 = new Sped.Campos.Numerico("G4_04", 18, true, false, 2);
        private readonly Sped.Campos.Numerico G4_05 = new Sped.Campos.Numerico("G4_05", 18, true, false, 2);
        private readonly Sped.Campos.Numerico G4_06 = new Sped.Campos.Numerico("G4_06", 18, true, false, 2);
        private readonly Sped.Campos.Numerico G4_07 = new Sped.Campos.Numerico("G4_07", 18, true, false, 2);
        private readonly Sped.Campos.Numerico G4_08 = new Sped.Campos.Numerico("G4_08", 18, true, false, 2);
        private readonly Sped.Campos.Numerico G4_09 = new Sped.Campos.Numerico("G4_09", 18, true, false, 2);
        private readonly Sped.Campos.Numerico G4_10 = new Sped.Campos.Numerico("G4_10", 18, true, false, 2);
        private readonly Sped.Campos.Numerico G4_11 = new Sped.Campos.Numerico("G4_11", 18, true, false, 2);
        private readonly Sped.Campos.Numerico G4_12 = new Sped.Campos.Numerico("G4_12", 18, true, false, 2);

        public Registro1980(IFiscalStore fiscalStore) : base("1980")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }
        /// <summary>
        /// Fields are added in the order their values appear on each line: IND_AP first, then G4_01
        /// through G4_12.
        /// </summary>
        private void AddFields()
        {
            AddField(IND_AP);
            AddField(G4_01);
            AddField(G4_02);
            AddField(G4_03);
            AddField(G4_04);
            AddField(G4_05);
            AddField(G4_06);
            AddField(G4_07);
            AddField(G4_08);
            AddField(G4_09);
            AddField(G4_10);
            AddField(G4_11);
            AddField(G4_12);
        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Both conditions must hold to suppress the record; either one on its own still lets
            // every list entry be written.
            if (_fiscalStore.Entidade.AplicarCreditoPresumidoPRODEPE && _fiscalStore.Entidade.ApurarGIAFApuracaoICMS)
            {
                return;
            }

            // All thirteen values are assigned for each entry before its line is written, so no
            // value from an earlier entry carries over.
            foreach (var spedFiscal1980 in _fiscalStore.SpedFiscal1980List)
            {                
                
                IND_AP.Value = spedFiscal1980.IndicadorSubApuracao;
                G4_01.Value = spedFiscal1980.EntradasPercentualIncentivo;
                G4_02.Value = spedFiscal1980.EntradasNaoIncentivadasPI;
                G4_03.Value = spedFiscal1980.EntradasIncentivadasPI;
                G4_04.Value = spedFiscal1980.SaidasPercentualIncentivo;
                G4_05.Value = spedFiscal1980.SaidasNaoIncentivadasPI;
                G4_06.Value = spedFiscal1980.SaidasIncentivadasPI;
                G4_07.Value = spedFiscal1980.SaldoDevedorICMSAntesDasDeducoesIncentivoPIItensNaoIncentivados;
                G4_08.Value = spedFiscal1980.CreditoPresumidoEntradasIncentivadasPI;
                G4_09.Value = spedFiscal1980.CreditoPresumidoSaidasIncentivadasPI;
                G4_10.Value = spedFiscal1980.DeducaoIncentivoCentralDistribuicaoEntradasSaidas;
                G4_11.Value = spedFiscal1980.SaldoDevedorICMSDeducoesIncentivo;
                G4_12.Value = spedFiscal1980.IndiceRecolhimentoCentralDistribuicao;

                AppendLine(stringBuilder);
            }
        }
    }
}
