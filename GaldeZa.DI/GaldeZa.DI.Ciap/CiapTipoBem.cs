/*
 * Domain table CiapTipoBem keyed by CiapTipoBemEnum. Before values load, InicialValues is filled
 * with two rows: Bem and Componente.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.Ciap
{
    public class CiapTipoBem : TableAdapterDomain<CiapTipoBemEnum>
    {
        public CiapTipoBem() : base(Definition.TableName)
        {
            OnBeforeLoadValues += CiapTipoBem_OnBeforeLoadValues;
        }

        /// <summary>
        /// Rebuilt each time the event fires. Any new enum member needs its own row here.
        /// </summary>
        void CiapTipoBem_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new CiapTipoBem { ID = CiapTipoBemEnum.Bem, Description = "Bem" },
                new CiapTipoBem { ID = CiapTipoBemEnum.Componente, Description = "Componente" },
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "CiapTipoBem";
        }
    }
}
