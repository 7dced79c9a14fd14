/*
 * Lookup table of ADRC-ST refund statuses, keyed by RessarcimentoICMSADRCSTStatusEnum and stored
 * under the name in Definition.TableName. The constructor hooks OnBeforeLoadValues, and the
 * handler supplies three initial rows: Aberto, Fechado and Cancelado.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.RessarcimentoICMSADRCST
{
    public class RessarcimentoICMSADRCSTStatus : TableAdapterDomain<RessarcimentoICMSADRCSTStatusEnum>
    {
        public RessarcimentoICMSADRCSTStatus()
            : base(Definition.TableName)
        {
            OnBeforeLoadValues += RessarcimentoStStatus_OnBeforeLoadValues;
        }

        /// <summary>
        /// InicialValues is rebuilt each time the event fires, so adding a status means adding both
        /// an enum member and a row here.
        /// </summary>
        void RessarcimentoStStatus_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new RessarcimentoICMSADRCSTStatus { ID = RessarcimentoICMSADRCSTStatusEnum.Aberto, Description = "Aberto" },
                new RessarcimentoICMSADRCSTStatus { ID = RessarcimentoICMSADRCSTStatusEnum.Fechado, Description = "Fechado" },
                new RessarcimentoICMSADRCSTStatus { ID = RessarcimentoICMSADRCSTStatusEnum.Cancelado, Description = "Cancelado" },
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "RessarcimentoICMSADRCSTStatus";
        }
    }
}
