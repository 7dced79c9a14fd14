/*
 * Builds one record "16" line from the ICMS data held in ParametroDmaBa. Append sums the ICMS ST
 * anticipation of credit movements, the ICMS ST to collect from the ST summary, the ICMS of
 * movements in two CFOP groups and the ICMS of movements with the listed CSTs. It rounds each
 * total to two places and calls AppendLine once. The six fields are created with the instance and
 * registered once by the constructor, and each Append call overwrites them, so a reused instance
 * keeps the last values until the next call.
 */
using System.Linq;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.DmaBA
{
    public class Tipo16_Dados_Icms_St_Imp_Dif_ImpRec : RegistroDmaBaWithDefaults
    {
        #region Campos

        private readonly NumericoZeroEsquerda _valorIcmsStAntecipacao = new NumericoZeroEsquerda("VL_ICMS_ST_ANTEC", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorIcmsStRetencao = new NumericoZeroEsquerda("VL_ICMS_ST_RETENCAO", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorIcmsImportacaoIndComerc = new NumericoZeroEsquerda("VL_ICMS_IMP_IND_COMERC", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorIcmsImportacaoImob = new NumericoZeroEsquerda("VL_ICMS_IMP_IMOB", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorDiferimento = new NumericoZeroEsquerda("VL_DIFERIMENTO", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorImpostoRecolhido = new NumericoZeroEsquerda("VL_IMP_RECOLHIDO", 12, true, true, 2);

        #endregion Campos

        public Tipo16_Dados_Icms_St_Imp_Dif_ImpRec(): base("16")
        {
            AddFields();
        }

        /// <summary>
        /// Registers the six fields in declaration order. It runs once, from the constructor, after
        /// base("16") has run.
        /// </summary>
        private void AddFields()
        {
            AddField(_valorIcmsStAntecipacao);
            AddField(_valorIcmsStRetencao);
            AddField(_valorIcmsImportacaoIndComerc);
            AddField(_valorIcmsImportacaoImob);
            AddField(_valorDiferimento);
            AddField(_valorImpostoRecolhido);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Only the anticipation total is limited to credit movements. The import and deferral
            // totals below read all of ParametroDmaBa.Movimentos.
            var movimentosCredito = ParametroDmaBa.Movimentos.SomenteCredito();
            var totalImpostoRecolher = ParametroDmaBa.ResumoApuracaoIcmsSt.Sum(c => c.ValorImpostoRecolher);

            var cstsDiferimento = new[] { "0.51", "1.51", "2.51" };
            var cfopsImportacaoIndComerc = new[] { "3101", "3102" };
            var cfopsImportacaoImob = new[] { "3551", "3556" };

            // decimal.Round with no mode uses banker's rounding, so 10.125 gives 10.12 and 10.135
            // gives 10.14. Sum over an empty sequence is 0, so a period with no movements writes 0
            // in these fields.
            _valorIcmsStAntecipacao.Value = decimal.Round(movimentosCredito.Sum(c => c.ValorICMSStAntecipado), 2);
            _valorIcmsStRetencao.Value = decimal.Round(totalImpostoRecolher, 2);
            _valorIcmsImportacaoIndComerc.Value = decimal.Round(ParametroDmaBa.Movimentos.SomenteComCfops(cfopsImportacaoIndComerc).Sum(c => c.ValorIcms), 2);
            _valorIcmsImportacaoImob.Value = decimal.Round(ParametroDmaBa.Movimentos.SomenteComCfops(cfopsImportacaoImob).Sum(c => c.ValorIcms), 2);
            _valorDiferimento.Value = decimal.Round(ParametroDmaBa.Movimentos.SomenteComCst(cstsDiferimento).Sum(c => c.ValorIcms), 2);
            // Written as zero on every call; no movement or summary value is read for it.
            _valorImpostoRecolhido.Value = 0;
            AppendLine(stringBuilder);
        }
    }
}
