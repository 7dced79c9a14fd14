/*
 * Defines the two rounding modes, rounded and truncated, as a lookup table keyed by
 * DesIfTipodoArredondamentoEnum. The constructor subscribes a handler that replaces InicialValues
 * with both entries whenever OnBeforeLoadValues fires.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DES_IF
{
    public class DesIfTipodoArredondamento : TableAdapterDomain<DesIfTipodoArredondamentoEnum>
    {
        #region Constructors

        public DesIfTipodoArredondamento() : base(Definition.TableName)
        {
            OnBeforeLoadValues += DesIfdTipodoArredondamento_OnBeforeLoadValues;
        }

        private void DesIfdTipodoArredondamento_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // A new list is assigned on each firing, so InicialValues holds exactly two entries no
            // matter how often the event is raised.
            InicialValues = new List<TableAdapter>
                {
                    new DesIfTipodoArredondamento {ID = DesIfTipodoArredondamentoEnum.Arredondado, Description = "Arredondado" },
                    new DesIfTipodoArredondamento {ID = DesIfTipodoArredondamentoEnum.Truncado, Description = "Truncado"},
                };
        }
        #endregion Constructors

        #region Structs

        public struct Definition
        {
            public static readonly string TableName = "DesIfTipodoArredondamentoEnum";
        }

        #endregion Structs
    }
}
