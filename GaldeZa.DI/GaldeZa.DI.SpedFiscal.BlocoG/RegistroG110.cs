/*
 * Writes one G110 record that totals CIAP ICMS credit for the fiscal store's period. Append sets
 * the period dates and then picks a source: the imported G movements of type "SI" if there are
 * any, otherwise the CIAP closure details. Each path fills the seven value fields, writes the
 * record line and then passes that same source list to RegistroFilhos, which is assigned from
 * outside this class. In both paths, the VL_TRIB_EXP to VL_TOTAL ratio scales the summed
 * instalments into ICMS_APROP.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Ciap;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedFiscal.BlocoGImport;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoG
{
    public class RegistroG110 : Registro, IRegistroPaiCiap
    {
        private readonly NumericoData DT_INI = new NumericoData("DT_INI", true);

        private readonly NumericoData DT_FIN = new NumericoData("DT_FIN", true);

        private readonly Numerico SALDO_IN_ICMS = new Numerico("SALDO_IN_ICMS", 18, false, false, 2);

        private readonly Numerico SOM_PARC = new Numerico("SOM_PARC", 18, false, false, 2);

        private readonly Numerico VL_TRIB_EXP = new Numerico("VL_TRIB_EXP", 18, false, false, 2);

        private readonly Numerico VL_TOTAL = new Numerico("VL_TOTAL", 18, false, false, 2);

        private readonly Numerico IND_PER_SAI = new Numerico("IND_PER_SAI", 18, false, false, 8);

        private readonly Numerico ICMS_APROP = new Numerico("ICMS_APROP", 18, false, false, 2);

        private readonly Numerico SOM_ICMS_OC = new Numerico("SOM_ICMS_OC", 18, false, false, 2);

        private readonly IFiscalStore _fiscalStore;

        public RegistroG110(IFiscalStore fiscalStore) : base("G110")
        {
            _fiscalStore = fiscalStore;

            AddFields();
        }

        private void AddFields()
        {
            AddField<NumericoData>(DT_INI);
            AddField<NumericoData>(DT_FIN);
            AddField<Numerico>(SALDO_IN_ICMS);
            AddField<Numerico>(SOM_PARC);
            AddField<Numerico>(VL_TRIB_EXP);
            AddField<Numerico>(VL_TOTAL);
            AddField<Numerico>(IND_PER_SAI);
            AddField<Numerico>(ICMS_APROP);
            AddField<Numerico>(SOM_ICMS_OC);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Only "SI" movements count here, and having any of them is what selects the imported
            // path.
            var importado = _fiscalStore.BlocoGMovimentos.Where(c => c.TipoMovimento == "SI").ToList();
            var ciapEncerramentosDetalhe = _fiscalStore.CiapEncerramentosDetalhe;

            // The dates are set before the branch so that both paths write the same period.
            DT_INI.Value = _fiscalStore.DataInicio;
            DT_FIN.Value = _fiscalStore.DataFinal;

            // Imported movements take precedence: closure details are used only when no "SI"
            // movement exists.
            if (!importado.IsEmpty())
            {
                BlocoGMovimentoImportacao(stringBuilder, importado);
            }
            else
            {
                BlocoGMovimento(stringBuilder, ciapEncerramentosDetalhe);
            }
        }

        private void BlocoGMovimento(IStringBuilder stringBuilder, List<CiapEncerramentoDetalhe> ciapEncerramentosDetalhe)
        {
            // With no closure details, the method returns before AppendLine, so neither G110 nor
            // its children are written.
            if (ciapEncerramentosDetalhe.IsEmpty()) return;

            // Each asset is yielded once for every closure detail that references it, so an asset
            // linked by two detail rows adds to the opening balance twice.
            var ciapAnterior = from ciapEncerramento in _fiscalStore.CiapEncerramentos
                               join ciapEncerramentoDetalhe in _fiscalStore.CiapEncerramentosDetalhe on ciapEncerramento.Id equals ciapEncerramentoDetalhe.CiapEncerramentoId
                               join ciapdetalhe in _fiscalStore.CiapBens on ciapEncerramentoDetalhe.CiapBemId equals ciapdetalhe.ID
                               select ciapdetalhe;

            decimal ciapInicioPeriodo = 0;

            foreach (var ciapdetalhe in ciapAnterior)
            {
                decimal ciapMov = 0;

                //Verifica se exite algum movimento de imobilizado Antes do período a ser declarado
                var exiteciapMov = _fiscalStore.CiapBensMov.Where(c => (c.TipoMovId == "IM" || c.TipoMovId == "SI") &&
                                                            c.CiapBemId == ciapdetalhe.ID &&
                                                            c.DataMov < _fiscalStore.DataInicio &&
                                                           (c.ValorICMSRecuperar + c.ValorICMSFrete + c.ValorDifAliqICMS + c.ValorICMSSt) > 0);

                //Verifica se exite algum lançamento de imobilizado dentro do periodo que deseja visualizar
                var ciapMovPeriodo = _fiscalStore.CiapBensMov.Where(c => c.TipoMovId == "IM" &&
                                                          c.CiapBemId == ciapdetalhe.ID &&
                                                          c.DataMov >= _fiscalStore.DataInicio &&
                                                          c.DataMov <= _fiscalStore.DataFinal &&
                                                         (c.ValorICMSRecuperar + c.ValorICMSFrete + c.ValorDifAliqICMS + c.ValorICMSSt) > 0);

                // This sums the four ICMS components of only the movements dated before the period
                // start, matching the filter used for exiteciapMov.
                decimal valorCiapMov = exiteciapMov.Sum(c => c.ValorICMSRecuperar) +
                                       exiteciapMov.Sum(c => c.ValorICMSFrete) +
                                       exiteciapMov.Sum(c => c.ValorDifAliqICMS) +
                                       exiteciapMov.Sum(c => c.ValorICMSSt);

                decimal valorCiap = ciapdetalhe.ValorICMS;

                // The asset's own ValorICMS is used only when it has no qualifying movement either
                // before or during the period. For example, an asset with ValorICMS 1000 and no
                // movements adds 1000. With earlier movements of 300 and 50 it adds 350. With only
                // an in-period "IM" movement it adds 0.
                ciapMov = !exiteciapMov.Any() && !ciapMovPeriodo.Any() ? valorCiap : valorCiapMov;

                ciapInicioPeriodo += ciapMov;
            }

            SALDO_IN_ICMS.Value = ciapInicioPeriodo;
            SOM_PARC.Value = ciapEncerramentosDetalhe.Sum(c => c.ValorPrevistoApropriacao);
            VL_TRIB_EXP.Value = _fiscalStore.CiapEncerramentos.Sum(c => c.TotalTributadoExportacao);
            VL_TOTAL.Value = _fiscalStore.CiapEncerramentos.Sum(c => c.TotalSaidasPeriodo);
            // The ratio is taken only when VL_TRIB_EXP is positive, otherwise it is 0. For
            // example, 200 / 800 gives 0.25.
            IND_PER_SAI.Value = (decimal)VL_TRIB_EXP.Value > 0 ? (decimal)VL_TRIB_EXP.Value / (decimal)VL_TOTAL.Value : 0;
            // The same instalment sum as SOM_PARC is scaled by the ratio. For example, 1000 × 0.25
            // gives 250.
            ICMS_APROP.Value = ciapEncerramentosDetalhe.Sum(c => c.ValorPrevistoApropriacao) * (decimal)IND_PER_SAI.Value;
            // The appropriated instalments are flattened across the G126 lists of every closure
            // detail.
            SOM_ICMS_OC.Value = ciapEncerramentosDetalhe.SelectMany(c => c.CiapEncerramentoG126List).Sum(c => c.ValorParcelaApropriada);

            // The G110 line is appended before the children so that it precedes the lines they
            // write.
            AppendLine(stringBuilder);

            RegistroFilhos.Append(stringBuilder, ciapEncerramentosDetalhe);
        }

        private void BlocoGMovimentoImportacao(IStringBuilder stringBuilder, List<BlocoGMovimento> movimento)
        {
            // In the imported path, the opening balance is the sum of the four ICMS components
            // over every "SI" movement.
            SALDO_IN_ICMS.Value = movimento.Sum(c => c.ValorIcmsOperacaoPropria) +
                                  movimento.Sum(c => c.ValorIcmsStOperacaoPropria) +
                                  movimento.Sum(c => c.ValorIcmsFrete) +
                                  movimento.Sum(c => c.ValorIcmsDifAliq);

            SOM_PARC.Value = movimento.Sum(c => c.ValorParcela);

            // The output totals come from the store's BlocoGPeriodo, not from the closures.
            VL_TRIB_EXP.Value = _fiscalStore.BlocoGPeriodo.ValorSomatorioSaidas;
            VL_TOTAL.Value = _fiscalStore.BlocoGPeriodo.ValorTotalSaidas;

            try
            {
                // A zero VL_TOTAL yields a ratio of 0 rather than dividing. For example, 300 /
                // 1200 gives 0.25.
                IND_PER_SAI.Value = (decimal)VL_TOTAL.Value == 0 ? 0 : (decimal)VL_TRIB_EXP.Value / (decimal)VL_TOTAL.Value;
            }
            catch (DivideByZeroException)
            {
                IND_PER_SAI.Value = 0m;
            }

            ICMS_APROP.Value = movimento.Sum(c => c.ValorParcela) * (decimal)IND_PER_SAI.Value;

            // The imported path has no G126 data, so this total is fixed at zero.
            SOM_ICMS_OC.Value = 0.00m;

            AppendLine(stringBuilder);

            RegistroFilhos.Append(stringBuilder, movimento);
        }

        public List<IRegistroFilhoCiap> RegistroFilhos { get; set; }
    }
}
