using System;
using System.Collections.Generic;

namespace GaldeZa.Dominio.Sbo.ContasAPagar
{
    /// <summary>
    /// Pagamento efetuado do SAP Business One (OVPM) com as parcelas de documentos que ele pagou (VPM2).
    /// </summary>
    public class CabecalhoContasAPagar
    {
        public int DocEntry { get; set; }
        public int DocNum { get; set; }
        public DateTime DocDate { get; set; }
        public DateTime TaxDate { get; set; }
        public decimal DocTotal { get; set; }
        public string Comments { get; set; }
        public List<LinhaContasAPagar> LinhasContasAPagar { get; set; } = new List<LinhaContasAPagar>();
    }

    /// <summary>Parcela paga: o documento (DocEntry, InvType) e a prestação (InstId).</summary>
    public class LinhaContasAPagar
    {
        public int DocNum { get; set; }
        public int DocEntry { get; set; }
        public int InvType { get; set; }
        public int InstId { get; set; }
        public decimal SumApplied { get; set; }
    }

    public interface ITodasAsContasAPagar
    {
        List<CabecalhoContasAPagar> ObterTodasContasAPagarPorPeriodo(DateTime dataInicial, DateTime dataFinal, int bplId);
    }
}
