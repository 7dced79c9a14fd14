/*
 * Supplies the fixed value set for the LcdprTipoExploracaoImovel table, keyed by
 * LcdprTipoExploracaoImovelEnum. The constructor subscribes to OnBeforeLoadValues, and the handler
 * builds six entries, one per listed enum member, each with a Portuguese description. These run
 * from individual exploration of an owned property through Outros.
 */
using Obberel.DI;
using System.Collections.Generic;
using GaldeZa.Tipos.Eventos;

namespace GaldeZa.DI.Lcdpr.Settings
{
    public class LcdprTipoExploracaoImovel : TableAdapterDomain<LcdprTipoExploracaoImovelEnum>
    {
        public LcdprTipoExploracaoImovel() : base(Definition.TableName)
        {
            OnBeforeLoadValues += LcdprTipoExploracaoImovel_OnBeforeLoadValues;
        }

        /// <summary>
        /// Each entry is a new instance of this same class, so each seed object also subscribes its
        /// own handler in its constructor.
        /// </summary>
        private void LcdprTipoExploracaoImovel_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new LcdprTipoExploracaoImovel {ID = LcdprTipoExploracaoImovelEnum.Exploracao, Description = "Exploração individual (Imóvel próprio)"},                  
                new LcdprTipoExploracaoImovel {ID = LcdprTipoExploracaoImovelEnum.Condominio, Description = "Condomínio"},
                new LcdprTipoExploracaoImovel {ID = LcdprTipoExploracaoImovelEnum.Arrendado, Description = "Imóvel arrendado"},
                new LcdprTipoExploracaoImovel {ID = LcdprTipoExploracaoImovelEnum.Parceria, Description = "Parceria"},
                new LcdprTipoExploracaoImovel {ID = LcdprTipoExploracaoImovelEnum.Comodato, Description = "Comodato"},
                new LcdprTipoExploracaoImovel {ID = LcdprTipoExploracaoImovelEnum.Outros, Description = "Outros"}
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "LcdprTipoExploracaoImovel";
        }
    }
}
