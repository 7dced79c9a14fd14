/*
 * Supplies the two-entry value set for the LcdprStatus table, Inativo and Ativo, keyed by
 * LcdprStatusEnum. The entries are built into InicialValues whenever OnBeforeLoadValues fires.
 */
using Obberel.DI;
using System.Collections.Generic;
using GaldeZa.Tipos.Eventos;

namespace GaldeZa.DI.Lcdpr.Settings
{
    public class LcdprStatus : TableAdapterDomain<LcdprStatusEnum>
    {
        public LcdprStatus() : base(Definition.TableName)
        {
            OnBeforeLoadValues += LcdprStatus_OnBeforeLoadValues;
        }

        private void LcdprStatus_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new LcdprStatus {ID = LcdprStatusEnum.Inativo, Description = "Inativo"},                  
                new LcdprStatus {ID = LcdprStatusEnum.Ativo, Description = "Ativo"}          
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "LcdprStatus";
        }
    }
}
