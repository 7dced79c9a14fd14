/*
 * Holds one row describing a production order of an entity: the entity's identifiers, the order's
 * number and dates, the item, the quantities produced, leaving and entering, and the order type.
 * It has only properties and no behavior.
 */
namespace GaldeZa.DI.Sped.Models
{
    using System;
    using Blo;
    using TasksOne;

    public class Desmonstagem
    {
        public int EntidadeId { get; set; }
        public string InscricaoEstadual { get; set; }
        public string Cnpj { get; set; }
        public int NumeroOP { get; set; }
        public DateTime DataInicioOP { get; set; }
        public DateTime DataFimOP { get; set; }
        public string ItemCode { get; set; }    
        public string ItemName { get; set; }
        public int BaseRef { get; set; }
        public int TransType { get; set; }
        public decimal QtdProduzida { get; set; }
        public TipoOrdemProducaoEnum TipoOp { get; set; }
        /// <summary>
        /// Starts as null, so an unset value stays distinct from every BlocoKEnum member.
        /// </summary>
        public BlocoKEnum? BlocoK { get; set; } = null;
        public string Tipo { get; set; } 
        public decimal QtdSaida { get; set; }
        public decimal QtdEntrada { get; set; }
    }
}
