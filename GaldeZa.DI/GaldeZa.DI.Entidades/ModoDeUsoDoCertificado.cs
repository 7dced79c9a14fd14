using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.Entidades
{
    /// <summary>
    /// Tabela dos Modos de uso de Certificados utilizado pelo sistema
    /// </summary>
    public class ModoDeUsoDoCertificado : TableAdapterDomain<ModoDeUsoDoCertificadoEnum>
    {
        /// <summary>
        /// Inicialização da classe
        /// </summary>
        public ModoDeUsoDoCertificado() : base(Definition.TableName)
        {
            // The handler replaces InicialValues each time the values are about to be loaded.
            OnBeforeLoadValues += new TableAdapterEventHandler(this.ModoDeUsoDoCertificado_OnBeforeLoadValues);
        }

        /// <summary>
        /// Define os valores iniciais que serão adicionados ao carregar a tabela
        /// </summary>
        /// <param name="sender">Quem esta chamando o método</param>
        /// <param name="e">Qual a ação sendo executada</param>
        private void ModoDeUsoDoCertificado_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // There is one seeded row per certificate usage mode, plus None for "Não Definido". A
            // new ModoDeUsoDoCertificadoEnum member appears in the table only once it is listed
            // here.
            InicialValues = new List<TableAdapter>()
            {
                new ModoDeUsoDoCertificado() { ID = ModoDeUsoDoCertificadoEnum.None, Description = "Não Definido" },
                new ModoDeUsoDoCertificado() { ID = ModoDeUsoDoCertificadoEnum.UsuarioCorrente, Description = "Certificado do Usuário Corrente" },
                new ModoDeUsoDoCertificado() { ID = ModoDeUsoDoCertificadoEnum.MaquinaCorrente, Description = "Certificado da Maquina" },
                new ModoDeUsoDoCertificado() { ID = ModoDeUsoDoCertificadoEnum.DeUmArquivo, Description = "Arquivo" },
                new ModoDeUsoDoCertificado() { ID = ModoDeUsoDoCertificadoEnum.ArmazenadoNoBanco, Description = "Banco de Dados" },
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
            public static readonly string TableName = "ModoDeUsoDoCertificado";
        }
    }
}
