/*
 * Sets up the lookup table of GIA declaration types, keyed by TipoGiaSpEnum. Its constructor hooks
 * OnBeforeLoadValues so that four seed rows, None, Normal, Substitutiva and Coligida, are supplied
 * before values load.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.GIA
{
    public class TipoGiaSp : TableAdapterDomain<TipoGiaSpEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "TipoGiaSp";
        }

        public TipoGiaSp() : base(Definition.TableName) { OnBeforeLoadValues += TipoGiaSp_OnBeforeLoadValues; }

        /// <summary>
        /// Each seed row is a new TipoGiaSp, whose own constructor subscribes this handler on that
        /// instance.
        /// </summary>
        private void TipoGiaSp_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>() {
                new TipoGiaSp(){ ID = TipoGiaSpEnum.None, Description = "Não Definido" }
                , new TipoGiaSp(){ ID = TipoGiaSpEnum.Normal, Description = "Normal" }
                , new TipoGiaSp(){ ID = TipoGiaSpEnum.Substitutiva, Description = "Substitutiva" }
                , new TipoGiaSp(){ ID = TipoGiaSpEnum.Coligida, Description = "Coligida" }
            };
        }
    }
}
