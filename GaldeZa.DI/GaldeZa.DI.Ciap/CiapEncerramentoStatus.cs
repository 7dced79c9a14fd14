/*
 * Domain table CiapEncerramentoStatus keyed by CiapEncerramentoStatusEnum. Just before values
 * load, its handler builds the fixed rows Aberto, Fechado and Cancelado, each with a matching
 * description.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.Ciap
{
    public class CiapEncerramentoStatus : TableAdapterDomain<CiapEncerramentoStatusEnum>
    {
        public CiapEncerramentoStatus() : base(Definition.TableName)
        {
            OnBeforeLoadValues += CiapEncerramentoStatus_OnBeforeLoadValues;
        }

        /// <summary>
        /// Builds a new list each time the event fires. Adding a member to the enum needs a
        /// matching row here.
        /// </summary>
        void CiapEncerramentoStatus_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new CiapEncerramentoStatus { ID = CiapEncerramentoStatusEnum.Aberto, Description = "Aberto" },
                new CiapEncerramentoStatus { ID = CiapEncerramentoStatusEnum.Fechado, Description = "Fechado" },
                new CiapEncerramentoStatus { ID = CiapEncerramentoStatusEnum.Cancelado, Description = "Cancelado" }
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "CiapEncerramentoStatus";
        }
    }
}
