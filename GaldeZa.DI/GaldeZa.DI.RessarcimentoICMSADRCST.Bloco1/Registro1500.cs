/*
 * Builds record 1500 for one item by filtering the store's entradas, saídas and devoluções de
 * saídas by item code and summing the quantities. It then derives a unit ICMS-ST value from the
 * item's ICMS rate, an MVA, and the item's ValorCampoD04 total, and multiplies the two. The
 * product is appended to the store's TotalCampoL04. The line and its children, which receive the
 * same Item, are written only when a qualifying saída exists.
 */
using System.Linq;
using GaldeZa.DI.RessarcimentoICMS_ADRC_ST;
using GaldeZa.DI.RessarcimentoICMS_ADRC_ST.Registros_ADRC_ST;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.RessarcimentoICMSADRCST.Bloco1
{
    public class Registro1500 : Registro
    {
        private readonly IRessarcimentoADRCSTStore _ressarcimentoADRCSTfiscalStore;
        private readonly Numerico _qtd_Tot_Saida = new Numerico("QTD_TOT_SAIDA", 1, true, true, 3);
        private readonly Numerico _vl_ICMSST_Unit_Entr = new Numerico("VL_ICMSST_UNIT_ENTR", 1, true, false, 4);
        private readonly Numerico _apur_ICMSST_Recuperar_Ressarcir = new Numerico("APUR_ICMSST_RECUPERAR_RESSARCIR", 1, true, false, 2);
        private readonly Numerico _mva_ICSMST = new Numerico("MVA_ICMSST", 1, true, false, 2);

        public Registro1500(IRessarcimentoADRCSTStore ressarcimentoADRCSTfiscalStore) : base("1500")
        {
            _ressarcimentoADRCSTfiscalStore = ressarcimentoADRCSTfiscalStore;
            NotIncludeLineDelimiter = true;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_qtd_Tot_Saida);
            AddField(_vl_ICMSST_Unit_Entr);
            AddField(_apur_ICMSST_Recuperar_Ressarcir);
            AddField(_mva_ICSMST);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The first key from the parent must be an Item: an empty array makes First throw, and
            // any other type gives null and fails at item.Codigo.
            var item = chaveRegistroSuperior.First() as Item;
            var lista_entrada = _ressarcimentoADRCSTfiscalStore.RessarcimentoIcmsADRCST.RessarcimentoEntradas.Where(c => c.Item == item.Codigo).ToList();
            // Only saídas with a non-blank CNPJ, a SimplesNacional other than
            // NaoOptanteSimplesNacional and a CFOP starting with CFOPInterno count; they are
            // ordered by DataMov.
            var lista_saida = _ressarcimentoADRCSTfiscalStore.RessarcimentoIcmsADRCST.RessarcimentoSaidas
                .Where(c => c.Item == item.Codigo && !string.IsNullOrWhiteSpace(c.CNPJ) &&
                             c.SimplesNacional != IcmsADRCSTConts.NaoOptanteSimplesNacional && c.CFOP.StartsWith(IcmsADRCSTConts.CFOPInterno))
                .ToList().OrderBy(c => c.DataMov).ToList();
            var lista_devolucaoSaidas = _ressarcimentoADRCSTfiscalStore.RessarcimentoIcmsADRCST.RessarcimentoDevolucoesSaidas.Where(c => c.Item == item.Codigo
                         && !string.IsNullOrWhiteSpace(c.CNPJ) && c.SimplesNacional != IcmsADRCSTConts.NaoOptanteSimplesNacional && c.CFOP.StartsWith(IcmsADRCSTConts.CFOPInterno))
                         .ToList().OrderBy(c => c.Item).ToList();
            // The total is the saídas sum plus the devoluções sum, so quantities of 10 and 2 give
            // 12.
            this._qtd_Tot_Saida.Value = (object)(lista_saida.Sum(c => c.Quantidade) + lista_devolucaoSaidas.Sum(c => c.Quantidade));
            decimal MVASt = 0.0m;
            // The first entrada with a positive MVASt supplies the MVA; with none, 1.0 is used, so
            // (1 + MVA) below becomes 2.0.
            MVASt = lista_entrada.Where(c => c.MVASt > 0.0m).FirstOrDefault()?.MVASt ?? 1.0m;
            decimal aliquota_cofimps = ObterPercentualCofeciente(item.AliquotaIcms);
            var valor_icms_st = 0m;
            // The ICMS-ST total comes from the first ValorCampoD04 entry for this item, which must
            // already be in the store; if there is none, it stays 0 and every derived value is 0.
            if (_ressarcimentoADRCSTfiscalStore.ValorCampoD04.Any(c => c.CodigoItem == item.Codigo))
                valor_icms_st = _ressarcimentoADRCSTfiscalStore.ValorCampoD04.Where(c => c.CodigoItem == item.Codigo).First().TotalCampo;
            var valor_mc_st = (decimal)valor_icms_st / (1.0m + (decimal)MVASt);
            var valor_mcns_st = (1.0m + (decimal)MVASt) * aliquota_cofimps;
            var valor_aliq185 = (decimal)item.AliquotaIcms / 100.0m;
            // (1 + MVA) is divided out and then multiplied back in, so the result equals
            // valor_icms_st × coefficient × rate / 100. For example, 100 with MVA 0.4 and rate 18
            // gives 100 / 1.4 = 71.43, then × 0.98 × 0.18 = 12.60.
            this._vl_ICMSST_Unit_Entr.Value = (object)((decimal)valor_mc_st * (decimal)valor_mcns_st * (decimal)valor_aliq185);
            this._apur_ICMSST_Recuperar_Ressarcir.Value = (object)((decimal)this._qtd_Tot_Saida.Value * (decimal)this._vl_ICMSST_Unit_Entr.Value);
            // The total is recorded before the early return below, so it is added even when no
            // line is written, and each call adds a new entry, including repeated calls for one
            // item.
            _ressarcimentoADRCSTfiscalStore.TotalCampoL04.Add(new TotalCampoPorItem()
            {
                CodigoItem = item.Codigo,
                TotalCampo = (decimal)this._apur_ICMSST_Recuperar_Ressarcir.Value
            });
            this._mva_ICSMST.Value = (object)MVASt;
            // With no qualifying saídas, neither the line nor its children are written, even when
            // devoluções exist.
            if (!lista_saida.Any<RessarcimentoADRCSTSaida>())
                return;
            this.AppendLine(stringBuilder);
            this.AppendFilhos(stringBuilder, (object)item);
        }

        /// <summary>
        /// Maps the ICMS rate to a coefficient: 18 or above gives 0.7, exactly 12 gives 0.5, and
        /// any other rate, such as 17 or 7, gives 1.0.
        /// </summary>
        private decimal ObterPercentualCofeciente(decimal aliquotaIcms)
        {
            if (aliquotaIcms > 18.0m)
                return 0.7m;
            else if (aliquotaIcms == 12.0m)
                return 0.5m;
            else if (aliquotaIcms == 18.0m)
                return 0.7m;
            else
                return 1.0m;
        }
    }
}
