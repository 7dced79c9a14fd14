/*
 * Defines the GIA RS declaration types as an enum, plus a domain table over TipoGiaRS with one
 * initial row per enum member. The rows are supplied by the OnBeforeLoadValues handler, which the
 * constructor subscribes.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.GIA.GiaRS
{
    public enum TipoGiaRsEnum
    {
        /// <summary>
        /// Explicit values keep each member's number fixed even if the members are reordered.
        /// </summary>
        Normal = 0,
        Retificadora = 1
    }

    public class TipoGiaRs : TableAdapterDomain<TipoGiaRsEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "TipoGiaRS";
        }
        public TipoGiaRs() : base(Definition.TableName)
        {
            OnBeforeLoadValues += TIPOGIARS_OnOnBeforeLoadValues;
        }

        private void TIPOGIARS_OnOnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>()
            {
                new TipoGiaRs() { ID = TipoGiaRsEnum.Normal , Description = "Normal" },
                new TipoGiaRs() { ID = TipoGiaRsEnum.Retificadora, Description = "Retificadora"  }

            };
        }
    }
}
