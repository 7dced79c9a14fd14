using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings
{
    public partial class PisCofinsReceitaBlocoI
    {
        /// <summary>A tabela nasce sem linhas: as receitas do bloco I vêm da planilha importada (TabelasBlocoIService).</summary>
        private void PisCofinsReceitaBlocoI_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // A fresh empty list on every call, so nothing from an earlier load carries over.
            InicialValues = new List<TableAdapter>();
        }
    }
}
