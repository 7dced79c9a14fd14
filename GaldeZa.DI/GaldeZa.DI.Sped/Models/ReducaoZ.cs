/*
 * Data holder for one Z reduction: COO counters, the reduction counter, the grand total before and
 * after, and the day's sale amounts, all as plain auto-properties with no checks, so an unset
 * field reads as 0 or DateTime.MinValue.
 */
using System;

namespace GaldeZa.DI.Sped
{
    /// <summary>Redução Z de um equipamento ECF: registros C405, D355, G030 e afins.</summary>
    public class ReducaoZ
    {
        public int Codigo { get; set; }
        public int EquipamentoId { get; set; }
        public DateTime DataEmissao { get; set; }
        public int CooInicial { get; set; }
        public int CooFinal { get; set; }
        public int CooReinicio { get; set; }
        public int ContadorReducao { get; set; }
        public decimal GranTotalInicial { get; set; }
        public decimal GranTotalFinal { get; set; }
        public decimal VendaBruta { get; set; }
        public decimal ValorDesconto { get; set; }
        public decimal ValorCancelamento { get; set; }
        public decimal ValorAcrescimo { get; set; }
        public decimal ValorIsentos { get; set; }
        public decimal ValorIcmsSt { get; set; }
        public decimal ValorLiquido { get; set; }
        public int EcfOrigemImportacao { get; set; }
    }
}
