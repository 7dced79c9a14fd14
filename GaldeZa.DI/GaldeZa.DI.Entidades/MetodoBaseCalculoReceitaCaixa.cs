/*
 * Defines the two ways of computing the cash receipt base. A domain table seeds its rows from the
 * enum values, each with a display description.
 */
using System.Collections.Generic;
using Obberel.DI;


namespace GaldeZa.DI.Entidades
{
    public enum MetodoBaseCalculoReceitaCaixaEnum
    {
        BaseCalculoDocumento = 0,
        BaseTotalRecebido = 1
    }
    public class MetodoBaseCalculoReceitaCaixa : TableAdapterDomain<MetodoBaseCalculoReceitaCaixaEnum>
    {
        /// <summary>
        /// Subscribes before values are loaded, so InicialValues is set just before the base class
        /// reads the domain rows.
        /// </summary>
        public MetodoBaseCalculoReceitaCaixa() : base(Definition.TableName){ OnBeforeLoadValues += MetodoBaseCalculoReceitaCaixa_OnBeforeLoadValues; }
        /// <summary>
        /// Builds one entry per enum member, with ids 0 and 1. A new enum member needs a matching
        /// entry here to appear in the table.
        /// </summary>
        void MetodoBaseCalculoReceitaCaixa_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>() {
                new MetodoBaseCalculoReceitaCaixa(){ID = MetodoBaseCalculoReceitaCaixaEnum.BaseCalculoDocumento, Description = "Base de Cálculo do Documento"},
                new MetodoBaseCalculoReceitaCaixa(){ID = MetodoBaseCalculoReceitaCaixaEnum.BaseTotalRecebido, Description = "Base pelo Valor Total Recebido"}
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "MetodoBaseCalculoReceitaCaixa";
        }
        
    }
}
