/*
 * Supplies the fixed value set for the LcdprSituacaoEspecial table, keyed by
 * LcdprSituacaoEspecialEnum. The constructor names the table and subscribes to OnBeforeLoadValues.
 * The handler then fills InicialValues with four entries, one per listed enum member, each with
 * its Portuguese description.
 */
using Obberel.DI;
using System.Collections.Generic;
using GaldeZa.Tipos.Eventos;

namespace GaldeZa.DI.Lcdpr.Settings
{
    public class LcdprSituacaoEspecial : TableAdapterDomain<LcdprSituacaoEspecialEnum>
    {
        public LcdprSituacaoEspecial() : base(Definition.TableName)
        {
            OnBeforeLoadValues += LcdprSituacaoEspecial_OnBeforeLoadValues;
        }

        /// <summary>
        /// Each seed entry is a new LcdprSituacaoEspecial whose ID and Description are set by the
        /// object initializer after its own constructor has run.
        /// </summary>
        private void LcdprSituacaoEspecial_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new LcdprSituacaoEspecial {ID = LcdprSituacaoEspecialEnum.Normal, Description = "Normal"},                  
                new LcdprSituacaoEspecial {ID = LcdprSituacaoEspecialEnum.Falecimento, Description = "Falecimento"},
                new LcdprSituacaoEspecial {ID = LcdprSituacaoEspecialEnum.Espolio, Description = "Espólio"},
                new LcdprSituacaoEspecial {ID = LcdprSituacaoEspecialEnum.Saida, Description = "Saída definitiva do País"}
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "LcdprSituacaoEspecial";
        }
    }
}
