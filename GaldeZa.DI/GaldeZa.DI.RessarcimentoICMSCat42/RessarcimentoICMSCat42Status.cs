/*
 * Seeds the status domain table keyed by RessarcimentoICMSCat42StatusEnum with three fixed rows:
 * Aberto, Fechado and Cancelado. The rows are built in a handler subscribed to OnBeforeLoadValues.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.RessarcimentoICMSCat42
{
    public class RessarcimentoICMSCat42Status : TableAdapterDomain<RessarcimentoICMSCat42StatusEnum> 
    {
        public struct Definition
        {
            public static readonly string TableName = "RessarcimentoICMSCat42Status";
        }

        public RessarcimentoICMSCat42Status() : base(Definition.TableName)
        {
             OnBeforeLoadValues += RessarcimentoStStatus_OnBeforeLoadValues;
        }

        /// <summary>
        /// The handler name differs from the class name, but it is the one subscribed in the
        /// constructor above.
        /// </summary>
        private void RessarcimentoStStatus_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new RessarcimentoICMSCat42Status() {ID = RessarcimentoICMSCat42StatusEnum.Aberto, Description = "Aberto"},
                new RessarcimentoICMSCat42Status() {ID = RessarcimentoICMSCat42StatusEnum.Fechado , Description="Fechado"},
                new RessarcimentoICMSCat42Status() {ID = RessarcimentoICMSCat42StatusEnum.Cancelado, Description = "Cancelado"}
            };
        }
    }
}
