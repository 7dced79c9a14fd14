/*
 * Writes the E210 ICMS-ST settlement lines for one UF. The first parent key is turned into a
 * string and compared with each ResumoApuracaoIcmsSt entry's UF, and each match yields one line.
 * Most fields are copied or summed from the entry. The movement indicator and VL_SLD_DEV_ANT_ST
 * are then derived from values already stored in the field objects, so they must come after the
 * other assignments. After each line, the entry and a small UF/value object are handed to
 * AppendFilhos.
 */
namespace GaldeZa.DI.SpedFiscal.BlocoE
{
    using System.Linq;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Campos;

    public class RegistroE210 : Registro
    {
        private readonly IFiscalStore _fiscalStore;

        private readonly Alpha IND_MOV_ST = new Alpha("IND_MOV_ST", 1);
        private readonly Numerico VL_SLD_CRED_ANT_ST = new Numerico("VL_SLD_CRED_ANT_ST", 18, false, false, 2);
        private readonly Numerico VL_DEVOL_ST = new Numerico("VL_DEVOL_ST", 18, false, false, 2);
        private readonly Numerico VL_RESSARC_ST = new Numerico("VL_RESSARC_ST", 18, false, false, 2);
        private readonly Numerico VL_OUT_CRED_ST = new Numerico("VL_OUT_CRED_ST", 18, false, false, 2);
        private readonly Numerico VL_AJ_CREDITOS_ST = new Numerico("VL_AJ_CREDITOS_ST", 18, false, false, 2);
        private readonly Numerico VL_RETENÇAO_ST = new Numerico("VL_RETENÇAO_ST", 18, false, false, 2);
        private readonly Numerico VL_OUT_DEB_ST = new Numerico("VL_OUT_DEB_ST", 18, false, false, 2);
        private readonly Numerico VL_AJ_DEBITOS_ST = new Numerico("VL_AJ_DEBITOS_ST", 18, false, false, 2);
        private readonly Numerico VL_SLD_DEV_ANT_ST = new Numerico("VL_SLD_DEV_ANT_ST", 18, false, false, 2);
        private readonly Numerico VL_DEDUÇÕES_ST = new Numerico("VL_DEDUÇÕES_ST", 18, false, false, 2);
        private readonly Numerico VL_ICMS_RECOL_ST = new Numerico("VL_ICMS_RECOL_ST", 18, false, false, 2);
        private readonly Numerico VL_SLD_CRED_ST_TRANSPORTAR = new Numerico("VL_SLD_CRED_ST_TRANSPORTAR", 18, false, false, 2);
        private readonly Numerico DEB_ESP_ST = new Numerico("DEB_ESP_ST", 18, false, false, 2);

        /// <summary>
        /// Holds the UF and VL_ICMS_RECOL_ST value of the last line written. It starts as an empty
        /// anonymous object and is replaced for every matching entry.
        /// </summary>
        public object ResumoST = new { };

        public RegistroE210(IFiscalStore fiscalStore)
            : base("E210")
        {
            this._fiscalStore = fiscalStore;
            this.AddFields();
        }

        private void AddFields()
        {
            this.AddField<Alpha>(this.IND_MOV_ST);
            this.AddField<Numerico>(this.VL_SLD_CRED_ANT_ST);
            this.AddField<Numerico>(this.VL_DEVOL_ST);
            this.AddField<Numerico>(this.VL_RESSARC_ST);
            this.AddField<Numerico>(this.VL_OUT_CRED_ST);
            this.AddField<Numerico>(this.VL_AJ_CREDITOS_ST);
            this.AddField<Numerico>(this.VL_RETENÇAO_ST);
            this.AddField<Numerico>(this.VL_OUT_DEB_ST);
            this.AddField<Numerico>(this.VL_AJ_DEBITOS_ST);
            this.AddField<Numerico>(this.VL_SLD_DEV_ANT_ST);
            this.AddField<Numerico>(this.VL_DEDUÇÕES_ST);
            this.AddField<Numerico>(this.VL_ICMS_RECOL_ST);
            this.AddField<Numerico>(this.VL_SLD_CRED_ST_TRANSPORTAR);
            this.AddField<Numerico>(this.DEB_ESP_ST);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // At least one key is required, because First() throws InvalidOperationException on an
            // empty key array. The key's ToString() must also equal the UF text exactly.
            foreach (var resumo in _fiscalStore.ResumoApuracaoIcmsSt.Where(c => c.UF == chaveRegistroSuperior.First().ToString()))
            {
                this.VL_SLD_CRED_ANT_ST.Value = resumo.ValorSaldoCredorAnterior;
                this.VL_DEVOL_ST.Value = resumo.ValorDevolucoes;
                this.VL_RESSARC_ST.Value = resumo.ValorRessarcimento;
                // Other credits add three entry values, for example estorno 10 + mov fiscal 5 +
                // ajuste 2 = 17. Other debits, a few lines below, add two.
                this.VL_OUT_CRED_ST.Value = resumo.ValorEstornoDebito + resumo.ValorCreditoMovFiscal + resumo.ValorAjusteCredito;
                this.VL_AJ_CREDITOS_ST.Value = resumo.ValorAjusteCreditoDocFiscal;
                this.VL_RETENÇAO_ST.Value = resumo.ValorDebitoMovFiscal;
                this.VL_OUT_DEB_ST.Value = resumo.ValorAjusteDebito + resumo.ValorEstornoCredito;
                this.VL_AJ_DEBITOS_ST.Value = resumo.ValorAjusteDebitoDocFiscal;
                this.VL_DEDUÇÕES_ST.Value = resumo.ValorDeducoesApuracao;
                this.VL_ICMS_RECOL_ST.Value = resumo.ValorImpostoRecolher;
                this.VL_SLD_CRED_ST_TRANSPORTAR.Value = resumo.ValorSaldoCredorTransp;
                this.DEB_ESP_ST.Value = resumo.ValorDebitoEspecial;
                // Both derived fields are set last because PossueRetencoes and SaldoApuradoSt read
                // the field objects. Set earlier, they would see the previous entry's values.
                this.IND_MOV_ST.Value = this.PossueRetencoes() ? (short)1 : (short)0;
                this.VL_SLD_DEV_ANT_ST.Value = this.SaldoApuradoSt();

                this.ResumoST = new { UF = chaveRegistroSuperior.First().ToString(), Valor = VL_ICMS_RECOL_ST.Value };

                this.AppendLine(stringBuilder);

                var chaveRegistroSuperiorResumo = new[] { resumo, this.ResumoST };

                AppendFilhos(stringBuilder, chaveRegistroSuperiorResumo);
            }
        }

        /// <summary>
        /// Subtracts the credits (previous credit balance, returns, refunds, other credits,
        /// adjustment credits) from the debits (retenção, other debits, adjustment debits), with a
        /// floor of zero. Example: 100 + 20 + 0 - 30 - 10 - 0 - 5 - 0 = 75. If the credits totalled
        /// 150 instead, the result -30 becomes 0.
        /// </summary>
        private decimal SaldoApuradoSt()
        {
            var saldoApurado =
                (decimal)this.VL_RETENÇAO_ST.Value +
                (decimal)this.VL_OUT_DEB_ST.Value +
                (decimal)this.VL_AJ_DEBITOS_ST.Value -
                (decimal)this.VL_SLD_CRED_ANT_ST.Value -
                (decimal)this.VL_DEVOL_ST.Value -
                (decimal)this.VL_RESSARC_ST.Value -
                (decimal)this.VL_OUT_CRED_ST.Value -
                (decimal)this.VL_AJ_CREDITOS_ST.Value;

            return saldoApurado > 0 ? saldoApurado : 0;
        }

        /// <summary>
        /// True when returns, refunds, other credits, retenção and other debits sum to more than
        /// zero. The adjustment fields and the previous credit balance are not counted, so an entry
        /// with only adjustments gets indicator 0.
        /// </summary>
        private bool PossueRetencoes()
        {
            return ((decimal)VL_DEVOL_ST.Value +
                (decimal)VL_RESSARC_ST.Value +
                (decimal)VL_OUT_CRED_ST.Value +
                (decimal)VL_RETENÇAO_ST.Value +
                (decimal)VL_OUT_DEB_ST.Value) > 0;
        }
    }
}
