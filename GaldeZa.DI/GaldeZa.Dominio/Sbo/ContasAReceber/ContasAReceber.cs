/*
 * Mirrors the payable types for receipts, without DocDate. TodasAsContasAReceber fills them by
 * converting the results of the shared payment query.
 */
using System;
using System.Collections.Generic;

namespace GaldeZa.Dominio.Sbo.ContasAReceber
{
    /// <summary>Recebimento do SAP Business One (ORCT) com as parcelas de documentos que ele recebeu (RCT2).</summary>
    public class CabecalhoContasAReceber
    {
        public int DocEntry { get; set; }
        public int DocNum { get; set; }
        public DateTime TaxDate { get; set; }
        public decimal DocTotal { get; set; }
        public string Comments { get; set; }
        /// <summary>
        /// Starts empty; a receipt with no installment rows keeps it empty.
        /// </summary>
        public List<LinhaContasAReceber> LinhasContasAReceber { get; set; } = new List<LinhaContasAReceber>();
    }

    /// <summary>
    /// As filled by TodasAsContasAReceber, DocNum is the receipt's DocNum and DocEntry is the
    /// received document's DocEntry.
    /// </summary>
    public class LinhaContasAReceber
    {
        public int DocNum { get; set; }
        public int DocEntry { get; set; }
        public int InvType { get; set; }
        public int InstId { get; set; }
        public decimal SumApplied { get; set; }
    }

    public interface ITodasAsContasAReceber
    {
        List<CabecalhoContasAReceber> ObterTodasContasAReceberPorPeriodo(DateTime dataInicial, DateTime dataFinal, int bplId);
    }
}
