/*
 * Defines the domain table RessarcimentoStStatus, keyed by RessarcimentoStStatusEnum, and seeds
 * three statuses with their descriptions when the base raises OnBeforeLoadValues.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.RessarcimentoSt
{
    public class RessarcimentoStStatus : TableAdapterDomain<RessarcimentoStStatusEnum>
    {
        public struct Definition
        {
            /// <summary>
            /// It is public and static, so the table name can be read without an instance; the
            /// constructor passes it to the base.
            /// </summary>
            public readonly static string TableName = "RessarcimentoStStatus";
        }

        public RessarcimentoStStatus()
              : base(Definition.TableName)
        {
            base.OnBeforeLoadValues += RessarcimentoStStatus_OnBeforeLoadValues;
        }

        private void RessarcimentoStStatus_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // A new list is assigned on each call, replacing any earlier InicialValues.
            base.InicialValues = new List<TableAdapter>
            {
                new RessarcimentoStStatus {ID = RessarcimentoStStatusEnum.Aberto, Description = "Aberto"},
                new RessarcimentoStStatus {ID = RessarcimentoStStatusEnum.Fechado, Description = "Fechado"},
                new RessarcimentoStStatus {ID = RessarcimentoStStatusEnum.Cancelado, Description = "Cancelado"}
            };
        }
    }
}
