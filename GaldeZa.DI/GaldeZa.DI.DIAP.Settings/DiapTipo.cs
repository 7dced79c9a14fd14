/*
 * Provides the domain table of DIAP declaration types keyed by DiapTipoEnum, with the enum's type
 * name used as the table name.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DIAP.Settings
{
    public class DiapTipo : TableAdapterDomain<DiapTipoEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = typeof(DiapTipoEnum).Name;
        }

        public DiapTipo() : base(Definition.TableName)
        {
            OnBeforeLoadValues += DiapTipo_OnBeforeLoadValues;
        }

        /// <summary>
        /// Rebuilds the initial value list on every before-load event. The list has three entries,
        /// each pairing an enum value with its upper-case description.
        /// </summary>
        private void DiapTipo_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
                                {
                                    new DiapTipo { ID = DiapTipoEnum.Original, Description = "ORIGINAL" },
                                    new DiapTipo { ID = DiapTipoEnum.Retificadora, Description = "RETIFICADORA" },
                                    new DiapTipo { ID = DiapTipoEnum.Transcrita, Description = "TRANSCRITA" },
                                };
        }
    }
}
