/*
 * Builds the 1200 summary line for one item. It selects the store's consumer-final sales and the
 * returns of that item that carry a CPF or CNPJ, then nets their quantities and ICMS values. It
 * compares the net ICMS with the net quantity times the item's D06 value and splits the difference
 * into an amount to recover or an amount to complement. Both amounts are added to the store's F07
 * and F08 totals. The line is written only when some sale or return matched, but child records are
 * appended either way.
 */
using System;
using System.Linq;
using GaldeZa.DI.RessarcimentoICMS_ADRC_ST;
using GaldeZa.DI.RessarcimentoICMS_ADRC_ST.Registros_ADRC_ST;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.RessarcimentoICMSADRCST.Bloco1
{
    public class Registro1200 : Registro
    {
        /// <summary>
        /// Supplies the sales, returns, per-item D06 values and the F07/F08 total lists that this
        /// record reads and feeds.
        /// </summary>
        private readonly IRessarcimentoADRCSTStore _ressarcimentoADRCSTfiscalStore;
        private readonly RessarcimentoIcmsADRCST _ressarcimentoICMSADRCST;
        private readonly Numerico _qtd_Tot_Saida = new Numerico("QTD_TOT_SAIDA", 1, true, true, 3);
        private readonly Numerico _vl_Tot_ICMS_Efetivo = new Numerico("VL_TOT_SAIDA", 1, true, false, 2);
        private readonly Numerico _vl_Confronto_ICMS_Entrada = new Numerico("VL_CONFRONTO_ICMS_ENTRADA", 1, true, false, 2);
        private readonly Numerico _result_Recuperar_Ressarcir = new Numerico("RESULT_RECUPERAR_RESSARCIR", 1, true, false, 2);
        private readonly Numerico _result_Complementar = new Numerico("RESULT_COMPLEMENTAR", 1, true, false, 2);
        private readonly Numerico _apur_ICMSST_Recuperar_Ressarcir = new Numerico("APUR_ICMSST_RECUPERAR_RESSARCIR", 1, true, false, 2);
        private readonly Numerico _apur_ICMSST_Complementar = new Numerico("APUR_ICMSST_COMPLEMENTAR", 1, true, false, 2);
        private readonly Numerico _apur_Fecop_Ressarcir = new Numerico("APUR_FECOP_RESSARCIR", 1, true, false, 2);
        private readonly Numerico _apur_Fecop_Complementar = new Numerico("APUR_FECOP_COMPLEMENTAR", 1, true, false, 2);

        public Registro1200(IRessarcimentoADRCSTStore ressarcimentoADRCSTfiscalStore,
            RessarcimentoIcmsADRCST ressarcimentoICMSADRCST)
            : base("1200")
        {
            _ressarcimentoADRCSTfiscalStore = ressarcimentoADRCSTfiscalStore;
            _ressarcimentoICMSADRCST = ressarcimentoICMSADRCST;
            NotIncludeLineDelimiter = true;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_qtd_Tot_Saida);
            AddField(_vl_Tot_ICMS_Efetivo);
            AddField(_vl_Confronto_ICMS_Entrada);
            AddField(_result_Recuperar_Ressarcir);
            AddField(_result_Complementar);
            AddField(_apur_ICMSST_Recuperar_Ressarcir);
            AddField(_apur_ICMSST_Complementar);
            AddField(_apur_Fecop_Ressarcir);
            AddField(_apur_Fecop_Complementar);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // When the ROTSt flag is set nothing is written, no F07/F08 totals are added and no
            // children are appended.
            if (_ressarcimentoICMSADRCST.ROTSt)
                return;

            // The parent passes the item as the first key element.
            var item = chaveRegistroSuperior.First() as Item;

            _ = _ressarcimentoADRCSTfiscalStore.Estabelecimento;

            // A sale counts only when it has the item code, a non-empty CPF or CNPJ, and a CFOP
            // starting with the consumer-final prefix.
            var vendasConsumidorFinal = _ressarcimentoADRCSTfiscalStore.RessarcimentoIcmsADRCST.RessarcimentoSaidas
                .Where(c => c.Item == item.Codigo && (c.CPF != string.Empty || c.CNPJ != string.Empty) && c.CFOP.StartsWith(IcmsADRCSTConts.CFOPConsumidorFinal))
                .OrderBy(c => c.Item).ToList();

            // Returns use the same item and CPF/CNPJ filter, but their CFOP is not checked.
            var devolucaoVendas = _ressarcimentoADRCSTfiscalStore.RessarcimentoIcmsADRCST.RessarcimentoDevolucoesSaidas
                .Where(c => c.Item == item.Codigo && (c.CPF != string.Empty || c.CNPJ != string.Empty))
                .OrderBy(c => c.Item).ToList();

            // The result is net of returns; for example, sales of 10 and 5 with a return of 3 give
            // 12. It goes negative when returns exceed sales.
            _qtd_Tot_Saida.Value = vendasConsumidorFinal.Sum(c => c.Quantidade) - devolucaoVendas.Sum(c => c.Quantidade);

            _vl_Tot_ICMS_Efetivo.Value =
                vendasConsumidorFinal.Sum(c => c.ValorIcms) - devolucaoVendas.Sum(c => c.ValorIcms);

            var valorCampoD06 = _ressarcimentoADRCSTfiscalStore.ObterValorCampo(
                _ressarcimentoADRCSTfiscalStore.ValorCampoD06, item.Codigo);

            // With 12 units and a D06 value of 2.50, the comparison value is 30.00.
            _vl_Confronto_ICMS_Entrada.Value = (decimal)_qtd_Tot_Saida.Value * valorCampoD06;

            // With an effective ICMS of 25.00 the result is 5.00, which goes to recover. With
            // 34.00 it is -4.00, which goes to complement as 4.00.
            var resultado = (decimal)_vl_Confronto_ICMS_Entrada.Value - (decimal)_vl_Tot_ICMS_Efetivo.Value;

            // At most one of the two fields is non-zero, and both are zero when the values are
            // equal.
            _result_Recuperar_Ressarcir.Value = resultado > 0 ? resultado : 0;
            _result_Complementar.Value = resultado < 0 ? Math.Abs(resultado) : 0;
           
            // Multiplying and dividing by the same rate passes the value through unchanged for any
            // non-zero rate. A zero rate gives x*0/1, so the result is 0.
            _apur_ICMSST_Recuperar_Ressarcir.Value = (decimal)_result_Recuperar_Ressarcir.Value * item.AliquotaIcms / (item.AliquotaIcms != 0 ? item.AliquotaIcms : 1);
            _apur_ICMSST_Complementar.Value = (decimal)_result_Complementar.Value * item.AliquotaIcms / (item.AliquotaIcms != 0 ? item.AliquotaIcms : 1);

            // One entry per call is added to each total, even when the values are zero.
            _ressarcimentoADRCSTfiscalStore.AdicionarValorCampoItem(_ressarcimentoADRCSTfiscalStore.TotalCampoF07,
                new TotalCampoPorItem(){CodigoItem = item.Codigo, TotalCampo = (decimal)_apur_ICMSST_Recuperar_Ressarcir.Value});

            _ressarcimentoADRCSTfiscalStore.AdicionarValorCampoItem(_ressarcimentoADRCSTfiscalStore.TotalCampoF08,
                new TotalCampoPorItem() { CodigoItem = item.Codigo, TotalCampo = (decimal)_apur_ICMSST_Complementar.Value });

            // FECOP fields are always written as zero.
            _apur_Fecop_Ressarcir.Value = 0m;

            _apur_Fecop_Complementar.Value = 0m;

            // With no matching sale or return, every computed value is zero and the line is
            // skipped.
            if (vendasConsumidorFinal.Any() || devolucaoVendas.Any())
                AppendLine(stringBuilder);

            // Children receive the same item as their key.
            AppendFilhos(stringBuilder, item);

        }
    }
}
