/*
 * Lookup domain for DiapOrigemDestinoEnum, used for origin or destination values. When a load
 * begins, it supplies seventeen fixed entries: sixteen named places and a NENHUM entry. Each
 * description is an uppercase name without accents.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DIAP.Settings
{
    /// <summary>
    /// The class name differs from the file name. Code that refers to this table uses
    /// DiapOrigemDestino.
    /// </summary>
    public class DiapOrigemDestino : TableAdapterDomain<DiapOrigemDestinoEnum>
    {
        public DiapOrigemDestino() : base(Definition.TableName)
        {
            // Subscribing in the constructor means every instance, including each seed entry
            // created below, attaches this handler to its own event.
            OnBeforeLoadValues += DiapOrigem_OnBeforeLoadValues;
        }

        private void DiapOrigem_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Every load replaces InicialValues with a new list of seventeen items. Adding or
            // removing an enum member needs a matching entry here, or that value will have no
            // seeded description.
            InicialValues = new List<TableAdapter>
            {
                new DiapOrigemDestino{ ID = DiapOrigemDestinoEnum.Amapa, Description = "AMAPA"},
                new DiapOrigemDestino{ ID = DiapOrigemDestinoEnum.Calcoene, Description = "CALCOENE"},
                new DiapOrigemDestino{ ID = DiapOrigemDestinoEnum.Macapa, Description = "MACAPA"},
                new DiapOrigemDestino{ ID = DiapOrigemDestinoEnum.Mazagao, Description = "MAZAGAO"},
                new DiapOrigemDestino{ ID = DiapOrigemDestinoEnum.Oiapoque, Description = "OIAPOQUE"},
                new DiapOrigemDestino{ ID = DiapOrigemDestinoEnum.VitoriaDoJari, Description = "VITORIA DO JARI"},
                new DiapOrigemDestino{ ID = DiapOrigemDestinoEnum.FerreiraGomes, Description = "FERREIRA GOMES"},
                new DiapOrigemDestino{ ID = DiapOrigemDestinoEnum.LaranjalDoJari, Description = "LARANJAL DO JARI"},
                new DiapOrigemDestino{ ID = DiapOrigemDestinoEnum.Santana, Description = "SANTANA"},
                new DiapOrigemDestino{ ID = DiapOrigemDestinoEnum.Tartarugalzinho, Description = "TARTARUGALZINHO"},
                new DiapOrigemDestino{ ID = DiapOrigemDestinoEnum.Amapari, Description = "AMAPARI"},
                new DiapOrigemDestino{ ID = DiapOrigemDestinoEnum.SerraDoNavio, Description = "SERRA DO NAVIO"},
                new DiapOrigemDestino{ ID = DiapOrigemDestinoEnum.CutiasDoAraguary, Description = "CUTIAS DO ARAGUARY"},
                new DiapOrigemDestino{ ID = DiapOrigemDestinoEnum.ItaubalDoPiririm, Description = "ITAUBAL DO PIRIRIM"},
                new DiapOrigemDestino{ ID = DiapOrigemDestinoEnum.PortoGrande, Description = "PORTO GRANDE"},
                new DiapOrigemDestino{ ID = DiapOrigemDestinoEnum.Pracuuba, Description = "PRACUUBA"},
                new DiapOrigemDestino{ ID = DiapOrigemDestinoEnum.Nenhum, Description = "NENHUM"}
            };
        }
        /// <summary>
        /// Definition only holds the table name, so the base constructor can receive it before any
        /// instance members exist.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Evaluates to "DiapOrigemDestinoEnum".
            /// </summary>
            public static readonly string TableName = nameof(DiapOrigemDestinoEnum);
        }
    }
}
