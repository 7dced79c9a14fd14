using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.Entidades
{
    /// <summary>
    /// Tabela de Modelos de Certificados utilizado pelo sistema
    /// </summary>
    public class ModeloCertificado : TableAdapterDomain<ModeloCertificadoEnum>
    {
        /// <summary>
        /// Inicialização da classe
        /// </summary>
        public ModeloCertificado() : base(Definition.TableName)
        {
            // The handler replaces InicialValues each time the values are about to be loaded.
            OnBeforeLoadValues += new TableAdapterEventHandler(this.ModeloCertificado_OnBeforeLoadValues);
        }

        /// <summary>
        /// Define os valores iniciais que serão adicionados ao carregar a tabela
        /// </summary>
        /// <param name="sender">Quem esta chamando o método</param>
        /// <param name="e">Qual a ação sendo executada</param>
        private void ModeloCertificado_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // These are the rows seeded into the table: an undefined entry and A1. Each enum
            // member listed needs a row here for its description to exist in the table.
            InicialValues = new List<TableAdapter>()
            {
                new ModeloCertificado() { ID = ModeloCertificadoEnum.None, Description = "Não Definido" },
                new ModeloCertificado() { ID = ModeloCertificadoEnum.A1, Description = "A1" },
            };
        }

        /// <summary>
        /// Definição da tabela
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Nome da tabela
            /// </summary>
            public static readonly string TableName = "ModeloCertificado";
        }
    }
}
