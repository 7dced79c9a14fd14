/*
 * Supplies the fixed status values for the asset credit lines. Before the base adapter loads its
 * values, the handler replaces InicialValues with three rows, Aberto, Apropriada and Baixada, each
 * keyed by the matching CiapBemMovCreditosStatusEnum member.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.Ciap
{
    public class CiapBemMovCreditosStatus : TableAdapterDomain<CiapBemMovCreditosStatusEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "CiapBemMovCreditosStatus";
        }

        public CiapBemMovCreditosStatus() : base(Definition.TableName)
        {
            OnBeforeLoadValues += CiapBemMovCreditosStatus_OnBeforeLoadValues;
        }

        private void CiapBemMovCreditosStatus_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {

            // The seed list is rebuilt each time the event fires.
            InicialValues = new List<TableAdapter>() {
           new CiapBemMovCreditosStatus (){ ID = CiapBemMovCreditosStatusEnum.Aberto, Description="Aberto" },
           new CiapBemMovCreditosStatus (){ ID = CiapBemMovCreditosStatusEnum.Apropriada, Description="Apropriada" },
           new CiapBemMovCreditosStatus (){ ID = CiapBemMovCreditosStatusEnum.Baixada, Description="Baixada" }
            };
        }
    }
}
