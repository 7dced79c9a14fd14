/*
 * A domain table keyed by TipoDemonstracaoEnum. On each value load, InicialValues is set to two
 * entries, DLPA and DMPL, each with a descriptive label.
 * DemonstracaoDeResultadosPeriodo.TipoDemonstracao casts its stored id into this enum.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.SpedContabil.DemonstracaoDeResultado
{
    public class TipoDemonstracao : TableAdapterDomain<TipoDemonstracaoEnum>
    {
        public TipoDemonstracao() : base("TipoDemonstracao")
        {
            OnBeforeLoadValues += TipoDemonstracao_OnBeforeLoadValues;
        }

        private void TipoDemonstracao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new TipoDemonstracao{ID = TipoDemonstracaoEnum.DLPA, Description = "DLPA - Demonstração de Lucros ou Prejuízos Acumulados"},
                new TipoDemonstracao{ID = TipoDemonstracaoEnum.DMPL, Description = "DMPL - Demonstração de Mutações do Patrimônio Líquido"}
            };
        }
    }
}
