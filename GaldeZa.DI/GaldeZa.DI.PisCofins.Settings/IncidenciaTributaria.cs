/*
 * Supplies the four seed rows of the tax incidence regime lookup. The constructor binds the
 * instance to the IncidenciaTributaria table name and subscribes a handler to OnBeforeLoadValues.
 * That handler replaces InicialValues with rows that pair each IncidenciaTributariaEnum value with
 * a description written inline rather than as a constant.
 */
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class IncidenciaTributaria : TableAdapterDomain<IncidenciaTributariaEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "IncidenciaTributaria";
        }

        public IncidenciaTributaria() : base(Definition.TableName)
        {
            OnBeforeLoadValues += IncidenciaTributariaPisCofins_OnBeforeLoadValues;
        }

        private void IncidenciaTributariaPisCofins_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues = new System.Collections.Generic.List<TableAdapter>()
            {
                new IncidenciaTributaria()
                {
                    // None is seeded too, labelled Não Definido, so an unset regime still has a
                    // row. The combined regime is a separate fourth value, not derived from the
                    // two before it.
                    ID = IncidenciaTributariaEnum.None,
                    Description = "Não Definido"
                },
                new IncidenciaTributaria()
                {
                    ID = IncidenciaTributariaEnum.NaoCumulativo,
                    Description = "Regime não-cumulativo"
                },
                new IncidenciaTributaria()
                {
                    ID = IncidenciaTributariaEnum.Cumulativo,
                    Description = "Regime cumulativo"
                },
                new IncidenciaTributaria()
                {
                    ID = IncidenciaTributariaEnum.NaoCumulativoECumulativo,
                    Description = "Não-cumulativo e Cumulativo."
                }

            };
        }
    }
}
