/*
 * Supplies the fixed value set for the LcdprTipoLancamento table, keyed by
 * LcdprTipoLancamentoEnum. When OnBeforeLoadValues fires, the handler fills InicialValues with
 * three entries: rural activity revenue, costing and investment expenses, and revenue from
 * products delivered against advances.
 */
using Obberel.DI;
using System.Collections.Generic;
using GaldeZa.Tipos.Eventos;

namespace GaldeZa.DI.Lcdpr.Settings
{
    public class LcdprTipoLancamento : TableAdapterDomain<LcdprTipoLancamentoEnum>
    {
        public LcdprTipoLancamento() : base(Definition.TableName)
        {
            OnBeforeLoadValues += LcdprTipoLancamento_OnBeforeLoadValues;
        }

        private void LcdprTipoLancamento_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new LcdprTipoLancamento {ID = LcdprTipoLancamentoEnum.ReceitaAtividadeRural , Description = "Receita da Atividade Rural"},                  
                new LcdprTipoLancamento {ID = LcdprTipoLancamentoEnum.Despesascusteio , Description = "Despesas de custeio e investimentos"},
                new LcdprTipoLancamento {ID = LcdprTipoLancamentoEnum.ReceitaPprodutos , Description = "Receita de produtos entregues no ano referente a adiantamento de recursos financeiros"}
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "LcdprTipoLancamento";
        }
    }
}
