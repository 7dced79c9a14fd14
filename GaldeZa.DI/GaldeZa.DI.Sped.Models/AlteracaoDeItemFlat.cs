namespace GaldeZa.DI.Sped.Models
{
    using System;


    /// <summary>
    /// Modelo para a consulta do flat
    /// </summary>
    public class AlteracaoDeItemFlat
    {
        /// <summary>
        /// Identificador único da tabela de apoio 
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Identificador do período de alteração do item
        /// </summary>
        public int AlteracaoItemPeriodoId { get; set; }
        /// <summary>
        /// O código que identifica o item
        /// </summary>
        public string ItemCode { get; set; }
        /// <summary>
        /// Descrição atual do item
        /// </summary>
        public string DescricaoAtual { get; set; }
        /// <summary>
        /// Descrição anterior do item
        /// </summary>
        public string DescricaoAnterior { get; set; }
        /// <summary>
        /// Data inicial do período
        /// </summary>
        public DateTime DataInicial { get; set; }
        /// <summary>
        /// Data final do período
        /// </summary>
        public DateTime DataFinal { get; set; }

        /// <summary>
        /// Code the item had before the change, the counterpart of ItemCode as DescricaoAnterior is
        /// of DescricaoAtual. Like the other strings here it has no initializer, so it stays null
        /// until set.
        /// </summary>
        public string CodigoAnterior { get; set; }

    }
}
