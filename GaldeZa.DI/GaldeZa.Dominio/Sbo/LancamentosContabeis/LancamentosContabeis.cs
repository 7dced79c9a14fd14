using System;
using System.Collections.Generic;

namespace GaldeZa.Dominio.Sbo.LancamentosContabeis
{
    /// <summary>Filtro da busca de linhas de lançamentos contábeis (JDT1) do SAP Business One.</summary>
    public class ParametrosBuscaLCM
    {
        public string CompanyDb { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public string[] ContasContabeis { get; set; }
        public int[] BPLIds { get; set; }
    }

    /// <summary>Linha de lançamento contábil (JDT1): conta, filial e valores a débito e a crédito.</summary>
    public class LinhaLancamentoContabilSap
    {
        public int TransId { get; set; }
        public int Line_ID { get; set; }
        public string Account { get; set; }
        public int BPLId { get; set; }
        public DateTime RefDate { get; set; }
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
    }

    public interface ILancamentosContabeisReceitaBruta
    {
        IEnumerable<LinhaLancamentoContabilSap> ObterSomatorioLinhasLCMPorRateio(ParametrosBuscaLCM parametros);
    }
}
