/*
 * Supplies the three fixed values of the MetodoBaseCalculoCiap domain table. The constructor
 * subscribes to OnBeforeLoadValues, and the handler sets InicialValues to pairs of enum ID and
 * description.
 */
using System.Collections.Generic;
using Obberel.DI;
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.Entidades
{
    /// <summary>
    /// Metodo de cálculo dos créditos de ICMS do Ativo fixo - CIAP
    /// </summary>
    public class MetodoBaseCalculoCiap : TableAdapterDomain<MetodoBaseCalculoCiapEnum>
    {
        /// <summary>
        /// Each instance subscribes its own handler, including the ones built inside the handler.
        /// </summary>
        public MetodoBaseCalculoCiap() : base(Definition.TableName)
        {
            base.OnBeforeLoadValues += new TableAdapterEventHandler(MetodoBaseCalculoCiap_OnBeforeLoadValues);
        }

        #region Definição da Tabela

        /// <summary>
        /// Hides the base Definition so that TableName here names this table.
        /// </summary>
        public new struct Definition
        {
            public static readonly string TableName = "MetodoBaseCalculoCiap";
        }

        #endregion

        /// <summary>
        /// Builds a fresh list on each event, replacing any earlier InicialValues.
        /// </summary>
        private void MetodoBaseCalculoCiap_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            base.InicialValues = new System.Collections.Generic.List<Obberel.DI.TableAdapter>
            {
                new MetodoBaseCalculoCiap{ ID = MetodoBaseCalculoCiapEnum.ValorContabil, Description = "Valor Contábil" },
                new MetodoBaseCalculoCiap{ ID = MetodoBaseCalculoCiapEnum.BaseICMS, Description = "Base ICMS" },
                new MetodoBaseCalculoCiap{ ID = MetodoBaseCalculoCiapEnum.BaseICMS_ICMSOutras, Description = "Base ICMS + ICMS Outras" }
            };
        }
    }
}
