/*
 * Writes the E310 line for one UF, filling its DIFAL and FCP columns from the fiscal store's
 * period summaries, then hands that UF on to the child registers. The constructor reads the layout
 * version from the store and registers either a 21-field layout or an older 13-field layout, so
 * the column set is fixed for the object's life. Append reuses the same field objects on every
 * call. It zeroes them first, then copies in the matching DIFAL and FCP summary values, so a
 * missing summary yields zeros rather than stale values.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoE
{
    public class RegistroE310 : Registro
    {
        /// <summary>
        /// Supplies the layout version once at construction and the DIFAL and FCP summaries read on
        /// every Append.
        /// </summary>
        private readonly IFiscalStore _fiscalStore;

        public IList<IRegistroMovimentoRegistroEFilho> RegistroFilhos { get; set; }

        #region campos layout versao 10
        /// <summary>
        /// Field objects are created once and reused; Append overwrites their Value for each UF,
        /// and only those registered through AddField appear in the written line.
        /// </summary>
        private readonly Alpha _indMovDifal = new Alpha("IND_MOV_DIFAL", 1);
        private readonly Numerico _vlSldCredAntDifal = new Numerico("VL_SLD_CRED_ANT_DIFAL", 18, false, false, 2);
        private readonly Numerico _vlTotDebitosDifal = new Numerico("VL_TOT_DEBITOS_DIFAL", 18, false, false, 2);
        private readonly Numerico _vlOutDebDifal = new Numerico("VL_OUT_DEB_DIFAL", 18, false, false, 2);
        private readonly Numerico _vlTotCreditosDifal = new Numerico("VL_TOT_CREDITOS_DIFAL", 18, false, false, 2);
        private readonly Numerico _vlOutCredDifal = new Numerico("VL_OUT_CRED_DIFAL", 18, false, false, 2);
        private readonly Numerico _vlSldDevAntDifal = new Numerico("VL_SLD_DEV_ANT_DIFAL", 18, false, false, 2);
        private readonly Numerico _vlDeduçõesDifal = new Numerico("VL_DEDUÇÕES_DIFAL", 18, false, false, 2);
        private readonly Numerico _vlRecol = new Numerico("VL_RECOL", 18, false, false, 2);
        private readonly Numerico _vlSldCredTransportar = new Numerico("VL_SLD_CRED_TRANSPORTAR", 18, false, false, 2);
        private readonly Numerico _debEspDifal = new Numerico("DEB_ESP_DIFAL", 18, false, false, 2);
        #endregion

        #region campos layout versao 11
        private readonly Numerico _vlSldCredAntFcp = new Numerico("VL_SLD_CRED_ANT_FCP", 18, false, false, 2);
        private readonly Numerico _vlTotDebitosFcp = new Numerico("VL_TOT_DEBITOS_FCP", 18, false, false, 2);
        private readonly Numerico _vlOutDebFcp = new Numerico("VL_OUT_DEB_FCP", 18, false, false, 2);
        private readonly Numerico _vlTotCreditosFcp = new Numerico("VL_TOT_CREDITOS_FCP", 18, false, false, 2);
        private readonly Numerico _vlOutCredFcp = new Numerico("VL_OUT_CRED_FCP", 18, false, false, 2);
        private readonly Numerico _vlSldDevAntFcp = new Numerico("VL_SLD_DEV_ANT_FCP", 18, false, false, 2);
        private readonly Numerico _vlDeduçõesFcp = new Numerico("VL_DEDUÇÕES_FCP", 18, false, false, 2);
        private readonly Numerico _vlRecolFcp = new Numerico("VL_RECOL", 18, false, false, 2);
        private readonly Numerico _vlSldCredTransportarFcp = new Numerico("VL_SLD_CRED_TRANSPORTAR_FCP", 18, false, false, 2);
        private readonly Numerico _debEspFcp = new Numerico("DEB_ESP_FCP", 18, false, false, 2);
        #endregion


        /// <summary>
        /// The store must already report its layout version here, because the field set is chosen
        /// once in the constructor and never re-evaluated.
        /// </summary>
        public RegistroE310(IFiscalStore fiscalStore)
            : base("E310")
        {
            _fiscalStore = fiscalStore;

            AddFields();
        }

        private void AddFields()
        {
            // Compares the underlying enum values, so Sped_11 and any later version get the longer
            // layout, while everything below it falls back to layout 10.
            if ((int)_fiscalStore.VersaoLayoutEnum >= (int)VersaoLayout.Sped_11)
            {
                AddFieldLayout11();
            }
            else
            {
                AddFieldLayout10();
            }
        }

        //11 ou maior
        private void AddFieldLayout11()
        {
            // AddField order is the column order of the written line; moving a call shifts every
            // column after it.
            AddField(_indMovDifal);
            AddField(_vlSldCredAntDifal);
            AddField(_vlTotDebitosDifal);
            AddField(_vlOutDebDifal);
            AddField(_vlTotCreditosDifal);
            AddField(_vlOutCredDifal);
            AddField(_vlSldDevAntDifal);
            AddField(_vlDeduçõesDifal);
            AddField(_vlRecol);
            AddField(_vlSldCredTransportar);
            AddField(_debEspDifal);
            AddField(_vlSldCredAntFcp);
            AddField(_vlTotDebitosFcp);
            AddField(_vlOutDebFcp);
            AddField(_vlTotCreditosFcp);
            AddField(_vlOutCredFcp);
            AddField(_vlSldDevAntFcp);
            AddField(_vlDeduçõesFcp);
            AddField(_vlRecolFcp);
            AddField(_vlSldCredTransportarFcp);
            AddField(_debEspFcp);
        }

        // 10 ou menos
        private void AddFieldLayout10()
        {
            AddField(_indMovDifal);
            AddField(_vlSldCredAntDifal);
            AddField(_vlTotDebitosDifal);
            AddField(_vlOutDebDifal);
            // This layout places the FCP debit and credit totals between the DIFAL fields, and
            // registers no other FCP field, so the other FCP values set in Append are not written.
            AddField(_vlTotDebitosFcp);
            AddField(_vlTotCreditosDifal);
            AddField(_vlTotCreditosFcp);
            AddField(_vlOutCredDifal);
            AddField(_vlSldDevAntDifal);
            AddField(_vlDeduçõesDifal);
            AddField(_vlRecol);
            AddField(_vlSldCredTransportar);
            AddField(_debEspDifal);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The parent must pass at least one key, because First throws on an empty array; the
            // first key is read as the UF code.
            string chaveUf = chaveRegistroSuperior.First().ToString();

            // A null summary list is treated as empty, so a store that has only DIFAL data or only
            // FCP data still works.
            var ufsDifal = _fiscalStore.ResumoApuracaoDifal?.Select(c => c.UF) ?? Enumerable.Empty<string>();
            var ufsFcp = _fiscalStore.ResumoApuracaoFcp?.Select(c => c.UF) ?? Enumerable.Empty<string>();

            // Union removes duplicates, so a UF present in both summaries is handled once.
            var ufs = ufsDifal.Union(ufsFcp);

            // The loop runs at most once, because only the UF equal to the parent key passes the
            // filter; if neither summary has that UF, no E310 line and no child lines are written.
            foreach (string uf in ufs.Where(uf => uf == chaveUf))
            {
                // Reset every field before filling, since the field objects persist across calls;
                // without this, a UF missing from one summary would repeat the previous UF's
                // values.
                _indMovDifal.Value = (short)0;
                _vlSldCredAntDifal.Value = 0m;
                _vlTotDebitosDifal.Value = 0m;
                _vlOutDebDifal.Value = 0m;
                _vlTotCreditosDifal.Value = 0m;
                _vlOutCredDifal.Value = 0m;
                _vlSldDevAntDifal.Value = 0m;
                _vlDeduçõesDifal.Value = 0m;
                _vlRecol.Value = 0m;
                _vlSldCredTransportar.Value = 0m;
                _debEspDifal.Value = 0m;
                _vlSldCredAntFcp.Value = 0m;
                _vlTotDebitosFcp.Value = 0m;
                _vlOutDebFcp.Value = 0m;
                _vlTotCreditosFcp.Value = 0m;
                _vlOutCredFcp.Value = 0m;
                _vlSldDevAntFcp.Value = 0m;
                _vlDeduçõesFcp.Value = 0m;
                _vlRecolFcp.Value = 0m;
                _vlSldCredTransportarFcp.Value = 0m;
                _debEspFcp.Value = 0m;
                // Only the first DIFAL summary for this UF is used.
                ApuracaoPeriodoResumo resumoDifal = _fiscalStore.ResumoApuracaoDifal?.FirstOrDefault(c => c.UF == uf);
                if (resumoDifal != null)
                {
                    // Adds balance, movement, adjustment and reversal values to set the movement
                    // indicator. For example, a prior credit of 0 and debits of 150.00 sum to
                    // 150.00, giving 1; all zeros, or any total of zero or below, give 0.
                    var somaResumo = resumoDifal.ValorSaldoCredorAnterior
                                     + resumoDifal.ValorDebitoMovFiscal
                                     + resumoDifal.ValorAjusteDebito
                                     + resumoDifal.ValorEstornoCredito
                                     + resumoDifal.ValorCreditoMovFiscal
                                     + resumoDifal.ValorAjusteCredito
                                     + resumoDifal.ValorEstornoDebito
                        ;

                    _indMovDifal.Value = (short)(somaResumo > 0 ? 1 : 0);
                    _vlSldCredAntDifal.Value = resumoDifal.ValorSaldoCredorAnterior;
                    _vlTotDebitosDifal.Value = resumoDifal.ValorDebitoMovFiscal;
                    // Other debits combine debit adjustments with credit reversals, and other
                    // credits combine credit adjustments with debit reversals; for example, 10.00
                    // plus 5.00 writes 15.00.
                    _vlOutDebDifal.Value = resumoDifal.ValorAjusteDebito + resumoDifal.ValorEstornoCredito;
                    _vlTotCreditosDifal.Value = resumoDifal.ValorCreditoMovFiscal;
                    _vlOutCredDifal.Value = resumoDifal.ValorAjusteCredito + resumoDifal.ValorEstornoDebito;
                    _vlSldDevAntDifal.Value = resumoDifal.ValorSaldoApuracao;
                    _vlDeduçõesDifal.Value = resumoDifal.ValorDeducoesApuracao;
                    _vlRecol.Value = resumoDifal.ValorImpostoRecolher;
                    _vlSldCredTransportar.Value = resumoDifal.ValorSaldoCredorTransp;
                    _debEspDifal.Value = resumoDifal.ValorDebitoEspecial;
                }

                // FCP values are filled independently of DIFAL; with no FCP summary for this UF
                // they stay zero, and the indicator never looks at FCP.
                ApuracaoPeriodoResumo resumoFcp = _fiscalStore.ResumoApuracaoFcp?.FirstOrDefault(c => c.UF == uf);
                if (resumoFcp != null)
                {
                    _vlSldCredAntFcp.Value = resumoFcp.ValorSaldoCredorAnterior;
                    _vlTotDebitosFcp.Value = resumoFcp.ValorDebitoMovFiscal;
                    _vlOutDebFcp.Value = resumoFcp.ValorAjusteDebito + resumoFcp.ValorEstornoCredito;
                    _vlTotCreditosFcp.Value = resumoFcp.ValorCreditoMovFiscal;
                    _vlOutCredFcp.Value = resumoFcp.ValorAjusteCredito + resumoFcp.ValorEstornoDebito;
                    _vlSldDevAntFcp.Value = resumoFcp.ValorSaldoApuracao;
                    _vlDeduçõesFcp.Value = resumoFcp.ValorDeducoesApuracao;
                    _vlRecolFcp.Value = resumoFcp.ValorImpostoRecolher;
                    _vlSldCredTransportarFcp.Value = resumoFcp.ValorSaldoCredorTransp;
                    _debEspFcp.Value = resumoFcp.ValorDebitoEspecial;
                }

                // The line is written before its children so E310 comes ahead of its detail lines;
                // the children receive this UF as their key.
                this.AppendLine(stringBuilder);
                base.AppendFilhos(stringBuilder, uf);
            }
        }
    }
}
