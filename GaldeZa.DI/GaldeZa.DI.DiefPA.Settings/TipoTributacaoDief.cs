/*
 * Supplies the lookup table named by Definition.TableName for taxation regimes keyed by
 * TipoTributacaoDiefEnum. The constructor gives the base that name and subscribes to
 * OnBeforeLoadValues. The handler sets InicialValues to three fixed rows: presumed profit, Simples
 * and actual profit.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.DiefPA.Settings
{
    public class TipoTributacaoDief : TableAdapterDomain<TipoTributacaoDiefEnum>
    {
        public TipoTributacaoDief()
            : base(Definition.TableName)
        {
            base.OnBeforeLoadValues += TipoTributacaoDief_OnBeforeLoadValues;
        }

        private void TipoTributacaoDief_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // The rows are listed in the order shown, which does not follow their enum names
            // alphabetically. Assigning the new list discards any earlier InicialValues.
            base.InicialValues = new List<TableAdapter>()
                {
                    new TipoTributacaoDief()
                    {
                        ID = TipoTributacaoDiefEnum.LucroPresumido,
                        Description = "Lucro Presumido"
                    },
                    new TipoTributacaoDief()
                    {
                        ID = TipoTributacaoDiefEnum.Simples,
                        Description = "Simples"
                    },
                    new TipoTributacaoDief()
                    {
                        ID = TipoTributacaoDiefEnum.LucroReal,
                        Description = " Lucro Real"
                    },
                };
        }

        public struct Definition
        {
            public static readonly string TableName = "TipoTributacaoDief";
        }
    }
}
