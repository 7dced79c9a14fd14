namespace GaldeZa.DI.PisCofins.Settings
{
    using System.Linq;
    using GaldeZa.DI.PisCofins;

    public static class PisCofinsExtensoes 
    {
        #region M210

        /// <summary>
        /// Soma o valor de PIS a ajustar a débito encontrados baseados no CST atual
        /// e SUBTRAI o valor de PIS a ajustar a crédito encotrados
        /// </summary>
        /// <param name="registroM215Agrupado">Grupo de registros M215 que será analisado</param>
        /// <param name="cST">CST baseado soma e subtração</param>
        public static decimal ObterValorAjustePISPeloCST(this IGrouping<object, PisCofinsM215> registroM215Agrupado, string cST)
        {
            // Type 1 is added and type 0 subtracted. Other type values, and other CSTs, are
            // ignored, and an empty group yields 0. With CST "01", records of 100 and 50 at type 1
            // and 30 at type 0 give 120. The group is enumerated twice and its key is unused.
            return registroM215Agrupado.Where(c => c.IndTipoAjusteId == 1 && c.CST == cST).Sum(c => c.ValorAjuste) - registroM215Agrupado.Where(c => c.IndTipoAjusteId == 0 && c.CST == cST).Sum(c => c.ValorAjuste);
        }

        #endregion

        #region M610

        /// <summary>
        /// Soma o valor de COFINS a ajustar a débito encontrados baseados no CST atual
        /// e SUBTRAI o valor de COFINS a ajustar a crédito encotrados
        /// </summary>
        /// <param name="registroM615Agrupado">Grupo de registros M615 que será analisado</param>
        /// <param name="cST">CST baseado soma e subtração</param>
        public static decimal ObterValorAjusteCOFINSPeloCST(this IGrouping<object, PisCofinsM615> registroM615Agrupado, string cST)
        {
            // Follows the same rule as the PIS version over M615 records. The result is negative
            // when credit adjustments exceed debits, and the grouping key is not read.
            return registroM615Agrupado.Where(c => c.IndTipoAjusteId == 1 && c.CST == cST).Sum(c => c.ValorAjuste) - registroM615Agrupado.Where(c => c.IndTipoAjusteId == 0 && c.CST == cST).Sum(c => c.ValorAjuste);
        }

        #endregion
    }
}
