/*
 * Supplies the fixed lookup list of inventory reasons for the "MotivoInventario" domain table,
 * keyed by MotivoInventarioEnum. The constructor subscribes a handler to OnBeforeLoadValues, and
 * that handler fills InicialValues with the six enum entries and their Portuguese descriptions.
 */
using Obberel.DI;

namespace GaldeZa.DI.SpedFiscal
{
    public class MotivoInventario : TableAdapterDomain<MotivoInventarioEnum>
    {
        public MotivoInventario() : base(Definition.TableName)
        {
            OnBeforeLoadValues += MotivoInventario_OnBeforeLoadValues;
        }

        /// <summary>
        /// Each time the event fires, the handler builds a new six-entry list that replaces
        /// InicialValues. Every entry is itself a MotivoInventario, so its constructor subscribes
        /// the handler on that entry too.
        /// </summary>
        private void MotivoInventario_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues = new System.Collections.Generic.List<TableAdapter>()
            {
                new MotivoInventario(){ID = MotivoInventarioEnum.FinalPeriodo,Description = "No final no período"},
                new MotivoInventario(){ID = MotivoInventarioEnum.MudancaTributacao,Description = "Na mudança de forma de tributação da mercadoria (ICMS)"},
                new MotivoInventario(){ID = MotivoInventarioEnum.BaixaCadastral,Description = "Na solicitação da baixa cadastral, paralisação temporária e outras situações"},
                new MotivoInventario(){ID = MotivoInventarioEnum.RegimePagamento,Description = "Na alteração de regime de pagamento – condição do contribuinte"},
                new MotivoInventario(){ID = MotivoInventarioEnum.DeterminaFisco,Description = "Por determinação dos fiscos"},
                new MotivoInventario(){ID = MotivoInventarioEnum.controleMercadoriaST,Description = "Para controle das mercadorias sujeitas ao regime de St"}
            };
        }

        /// <summary>
        /// This holds the table name that the constructor passes to the base domain.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "MotivoInventario";
        }
    }
}
