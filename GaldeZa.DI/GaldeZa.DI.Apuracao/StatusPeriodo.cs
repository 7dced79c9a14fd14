/*
 * A domain table of StatusPeriodoEnum values whose starting rows are supplied through the
 * OnBeforeLoadValues event.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.Apuracao
{
    /// <summary>Situação do período de apuração (aberto, fechado): tabela de domínio que o banco do produto cria com as temporárias.</summary>
    public class StatusPeriodo : TableAdapterDomain<StatusPeriodoEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "StatusPeriodo";
        }

        public StatusPeriodo() : base(Definition.TableName)
        {
            // Subscribed in the constructor, so every instance carries the handler, including the
            // three built inside it.
            OnBeforeLoadValues += StatusPeriodo_OnBeforeLoadValues;
        }

        private void StatusPeriodo_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Each event replaces InicialValues with a new list. An enum member not listed here
            // gets no starting row from this class.
            InicialValues = new List<TableAdapter>
            {
                new StatusPeriodo { ID = StatusPeriodoEnum.Nenhum, Description = "Nenhum" },
                new StatusPeriodo { ID = StatusPeriodoEnum.Aberto, Description = "Aberto" },
                new StatusPeriodo { ID = StatusPeriodoEnum.Fechado, Description = "Fechado" }
            };
        }
    }
}
