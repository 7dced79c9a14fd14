/*
 * Supplies the fixed value set for the LcdprTipoTerceiro table, keyed by LcdprTipoTerceiroEnum.
 * When OnBeforeLoadValues fires, the handler fills InicialValues with five entries, each pairing a
 * listed enum member with the description given beside it, from Condômino through Outro.
 */
using Obberel.DI;
using System.Collections.Generic;
using GaldeZa.Tipos.Eventos;

namespace GaldeZa.DI.Lcdpr.Settings
{
    public class LcdprTipoTerceiro : TableAdapterDomain<LcdprTipoTerceiroEnum>
    {
        public LcdprTipoTerceiro() : base(Definition.TableName)
        {
            OnBeforeLoadValues += LcdprTipoTerceiro_OnBeforeLoadValues;
        }

        /// <summary>
        /// The pairing of enum member and description is exactly as written in each initializer, so
        /// the text shown for a code comes only from this list.
        /// </summary>
        private void LcdprTipoTerceiro_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new LcdprTipoTerceiro {ID = LcdprTipoTerceiroEnum.Exploracao, Description = "Condômino"},                  
                new LcdprTipoTerceiro {ID = LcdprTipoTerceiroEnum.Condominio, Description = "Arrendador"},
                new LcdprTipoTerceiro {ID = LcdprTipoTerceiroEnum.Arrendado, Description = "Parceiro"},
                new LcdprTipoTerceiro {ID = LcdprTipoTerceiroEnum.Parceria, Description = "Comodante"},
                new LcdprTipoTerceiro {ID = LcdprTipoTerceiroEnum.Comodato, Description = "Outro"}
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "LcdprTipoTerceiro";
        }
    }
}
