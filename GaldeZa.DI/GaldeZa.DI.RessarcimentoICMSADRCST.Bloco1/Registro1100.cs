/*
 * Builds record 1100, a per-item summary of inbound quantity, unit value, ICMS-ST base and
 * supported ICMS, and writes it before its child records. Append takes the parent Item as the
 * first key and filters the store's entry and entry-return lists by item code. It subtracts the
 * returns from the quantities, ST base and supported value, then fills the five fields in their
 * registered order. It also adds the item's average ST base and average supported ICMS to the
 * store's ValorCampoD04 and ValorCampoD06 lists, so code running later can read them. Items
 * without entries still get those totals but no line.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.RessarcimentoICMS_ADRC_ST;
using GaldeZa.DI.RessarcimentoICMS_ADRC_ST.Registros_ADRC_ST;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Tables;
using GaldeZa.Infra.Helpers;

namespace GaldeZa.DI.RessarcimentoICMSADRCST.Bloco1
{
    public class Registro1100 : Registro
    {
        #region Declarations

        private readonly IRessarcimentoADRCSTStore _ressarcimentoADRCSTfiscalStore;
        
        private readonly Numerico _qtd_Tot_Entrada = new Numerico("QTD_TOT_ENTRADA", 1, true, false, 3);
        
        private readonly Numerico _menor_Vl_Unit_Item = new Numerico("MENOR_VL_UNIT_ITEM", 1, true, false, 2);
        
        private readonly Numerico _vl_Bc_ICMSST_Unit_Med = new Numerico("VL_BC_ICMSST_UNIT_MED", 1, true, false, 2);

        private readonly Numerico _vl_Tot_ICMS_Suport_Entr = new Numerico("VL_TOT_ICMS_SUPORT_ENTR", 1, true, false, 2);
        
        private readonly Numerico _vl_Unit_Med_ICMS_Suport_Entr = new Numerico("VL_UNIT_MED_ICMS_SUPORT_ENTR", 1,
            true, false, 2);

        private const int valorZero = 0;

        #endregion

        #region Constructor

        public Registro1100(IRessarcimentoADRCSTStore
                ressarcimentoADRCSTfiscalStore) :
            base("1100")
        {
            _ressarcimentoADRCSTfiscalStore = ressarcimentoADRCSTfiscalStore;
            NotIncludeLineDelimiter = true;

            AddFields();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Registration order is the order the base record holds these five fields in.
        /// </summary>
        private void AddFields()
        {
            AddField(_qtd_Tot_Entrada);
            AddField(_menor_Vl_Unit_Item);
            AddField(_vl_Bc_ICMSST_Unit_Med);
            AddField(_vl_Tot_ICMS_Suport_Entr);
            AddField(_vl_Unit_Med_ICMS_Suport_Entr);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The first key must be an Item: the as cast yields null for anything else, and the
            // first use of item.Codigo would then throw.
            var item = chaveRegistroSuperior.First() as Item;
            var valoresSaida = _ressarcimentoADRCSTfiscalStore.RessarcimentoIcmsADRCST
                .RessarcimentoSaidas.Where(c => c.Item == item.Codigo)
                .ToList();
            var totalQuantidadeValorUnitarioEntrada = _ressarcimentoADRCSTfiscalStore.RessarcimentoIcmsADRCST
                .RessarcimentoEntradas.Where(c => c.Item == item.Codigo)
                .ToList();

            var valoresDevolucaoSaida = _ressarcimentoADRCSTfiscalStore.RessarcimentoIcmsADRCST
                .RessarcimentoDevolucoesSaidas.Where(c => c.Item == item.Codigo)
                .ToList();
            var valoresDevolucaoEntrada = _ressarcimentoADRCSTfiscalStore.RessarcimentoIcmsADRCST
                .RessarcimentoDevolucoesEntradas.Where(c => c.Item == item.Codigo)
                .ToList();

            var estabelecimento = _ressarcimentoADRCSTfiscalStore.Estabelecimento;

            // Entry and return quantities are both scaled by ItensPorUnidade so they are compared
            // in single units; for example, 10 packs of 12 count as 120 units.
            var tempBaseIcmsSt = totalQuantidadeValorUnitarioEntrada.Sum(c => c.BaseIcmsSt);
            var tempBaseIcmsStDevolucao = valoresDevolucaoEntrada.Sum(c => c.BaseIcmsSt);
            var totalQuantidadeEntrada = totalQuantidadeValorUnitarioEntrada.Sum(c => c.Quantidade * c.ItensPorUnidade);
            var totalQuantidadeEntradaDevolucao = valoresDevolucaoEntrada.Sum(c => c.Quantidade * c.ItensPorUnidade);
            var valorSuportado =
                totalQuantidadeValorUnitarioEntrada.Sum(c =>
                    c.ValorSuportado);
            var valorSuportadoDevol = valoresDevolucaoEntrada.Sum(c =>
                c.ValorSuportado);

            // Net units entered: 120 entered minus 24 returned gives 96. The result goes negative
            // when returns exceed entries.
            var qtdTotEntrada = totalQuantidadeEntrada - totalQuantidadeEntradaDevolucao;
            // A zero net quantity divides by 1, so the average ST base becomes the raw net base
            // instead of failing. With a net base of 960 - 96 = 864 over 96 units, the average is
            // 9.
            var divisorBcIcmsSt = qtdTotEntrada == 0 ? 1 : qtdTotEntrada;
            var baseDeCalcIcmsSt = (tempBaseIcmsSt - tempBaseIcmsStDevolucao) / divisorBcIcmsSt;
            // Supported ICMS is netted the same way but floored at zero; for example, 500 - 50
            // gives 450.
            var vlTotIcmsSuporEntr = valorSuportado - valorSuportadoDevol > 0
                ? valorSuportado - valorSuportadoDevol
                : 0;

            // The average is taken only for a positive net quantity: 450 over 96 units gives
            // 4.6875. Otherwise it is 0.
            var menosValorUnit = qtdTotEntrada > 0 ? vlTotIcmsSuporEntr / qtdTotEntrada : 0;
            // Formatting with "f" and parsing back rounds the average to the format's default
            // decimal places, giving 4.69 in the example. The current culture is used for both
            // steps.
            var vlUnitMedIcmsSuporEntr = decimal.Parse(menosValorUnit.ToString("f"));


            // A negative net quantity is written as 0.
            _qtd_Tot_Entrada.Value = qtdTotEntrada < 0 ? 0 : qtdTotEntrada;
            _menor_Vl_Unit_Item.Value = ObterMenorValorDasEntradas(totalQuantidadeValorUnitarioEntrada);
            _vl_Bc_ICMSST_Unit_Med.Value = baseDeCalcIcmsSt; //D04 - vl_bc_icmsst_unit_med
            _vl_Tot_ICMS_Suport_Entr.Value = vlTotIcmsSuporEntr;
            _vl_Unit_Med_ICMS_Suport_Entr.Value = vlUnitMedIcmsSuporEntr; //d06 vl_unit_med_icms_suport_entr

            // D04 and D06 are recorded before the empty-entry check, so every item that reaches
            // this point adds one entry to each list, including items that produce no line.
            _ressarcimentoADRCSTfiscalStore.ValorCampoD04.Add(new TotalCampoPorItem
            {
                CodigoItem = item.Codigo,
                TotalCampo = baseDeCalcIcmsSt
            });
            _ressarcimentoADRCSTfiscalStore.ValorCampoD06.Add(new TotalCampoPorItem
            {
                CodigoItem = item.Codigo,
                TotalCampo = vlUnitMedIcmsSuporEntr
            });

            // Without entries, neither the 1100 line nor any child record is written for this
            // item.
            if (!totalQuantidadeValorUnitarioEntrada.Any())
                return;

            AppendLine(stringBuilder);
            // Child records receive the same Item as their first key.
            AppendFilhos(stringBuilder, item);
        }

        /// <summary>
        /// Min throws on an empty sequence, so empty input returns 0. Otherwise the result is the
        /// lowest ValorUnitario among the item's entries, with returns not considered.
        /// </summary>
        private decimal ObterMenorValorDasEntradas(List<RessarcimentoADRCSTEntrada> totaisEntradasProduto)
        {
            if (!totaisEntradasProduto.Any())
                return 0;

            return totaisEntradasProduto.Min(c => c.ValorUnitario);
        }

       

        #endregion
    }
}
