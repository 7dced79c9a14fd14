/*
 * Supplies a lookup table, named by Definition.TableName, whose rows pair each
 * FormaEscrituracaoDiefEnum value with a display text. The constructor passes that name to the
 * base and subscribes to OnBeforeLoadValues. The handler then fills InicialValues with two fixed
 * rows: cash (Caixa) and accounting bookkeeping.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.DiefPA.Settings
{
    public class FormaEscrituracaoDief : TableAdapterDomain<FormaEscrituracaoDiefEnum>
    {
        public FormaEscrituracaoDief()
            : base(Definition.TableName)
        {
            base.OnBeforeLoadValues += FormaEscrituracaoDief_OnBeforeLoadValues;
        }

        private void FormaEscrituracaoDief_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Assigning a new list replaces whatever InicialValues held, so each time the event
            // fires the set is exactly these two rows.
            base.InicialValues = new List<TableAdapter>()
                {
                    new FormaEscrituracaoDief()
                    {
                        ID = FormaEscrituracaoDiefEnum.Caixa,
                        Description = "Caixa"
                    },
                    new FormaEscrituracaoDief()
                    {
                        ID = FormaEscrituracaoDiefEnum.EscrituracaoContabil,
                        Description = "Escrituração Contábil"
                    }
                };
        }

        public struct Definition
        {
            public static readonly string TableName = "FormaEscrituracaoDief";
        }
    }
}
