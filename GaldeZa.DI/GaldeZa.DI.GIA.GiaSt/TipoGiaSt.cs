/*
 * Domain table for TipoGiaStEnum. Just before its values load, the event handler supplies the
 * three known types, Normal, Sem Movimento and Retificadora, as initial rows with their
 * descriptions.
 */
namespace GaldeZa.DI.GIA.GiaSt
{
    using System.Collections.Generic;
    using Obberel.DI;

    public class TipoGiaSt : TableAdapterDomain<TipoGiaStEnum>
    {
        #region Structs

        public struct Definition
        {
            public static readonly string TableName = "TipoGiaStEnum";
        }
        #endregion
        public TipoGiaSt() : base(Definition.TableName) =>
            OnBeforeLoadValues += TipoGiaStOnOnBeforeLoadValues;

        /// <summary>
        /// Builds a new list on every load. Each entry is itself a TipoGiaSt, whose constructor
        /// also attaches this handler.
        /// </summary>
        private void TipoGiaStOnOnBeforeLoadValues(object sender, TableAdapterEventArgs e) =>
            InicialValues = new List<TableAdapter>()
            {
                new TipoGiaSt { ID = TipoGiaStEnum.Normal, Description = "Normal" },
                new TipoGiaSt { ID = TipoGiaStEnum.SemMovimento, Description = "Sem Movimento" },
                new TipoGiaSt { ID = TipoGiaStEnum.Retificacao, Description = "Retificadora" }
            };
    }
}
