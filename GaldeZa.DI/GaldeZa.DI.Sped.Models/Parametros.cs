namespace GaldeZa.DI.Sped.Models
{
    using System;
    using Entidades;

    /// <summary>
    /// Parâmetro para a leitura de uma entidade
    /// </summary>
    internal class Parametros
    {
        /// <summary>
        /// Entidade
        /// </summary>
        public Entidade Entidade { get; set; }
        
        /// <summary>
        /// Data inicial do período.
        /// </summary>
        public DateTime DataInicial { get; set; }
        /// <summary>
        /// Data final do período.
        /// </summary>
        public DateTime DataFinal { get; set; }
        /// <summary>
        /// Indica se devera considerar somente stoque
        /// </summary>
        public bool SomenteStoque { get; set; }
    }
}
