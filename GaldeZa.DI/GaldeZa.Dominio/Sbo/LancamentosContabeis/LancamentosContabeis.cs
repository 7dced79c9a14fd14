using System;
using System.Collections.Generic;

namespace GaldeZa.Dominio.Sbo.LancamentosContabeis
{
    /// <summary>Filtro da busca de linhas de lançamentos contábeis (JDT1) do SAP Business One.</summary>
    public class ParametrosBuscaLCM
    {
        public ParametrosBuscaLCM()
        {
        }

        /// <summary>A busca numa filial, com o tipo de transação (TransType) e, quando informada, uma só conta.</summary>
        public ParametrosBuscaLCM(string companyDb, DateTime dataInicial, DateTime dataFinal, int bplId, string tipoTransacao, int entidadeId, string contaContabil = null)
        {
            CompanyDb = companyDb;
            DataInicial = dataInicial;
            DataFinal = dataFinal;
            BPLIds = new[] { bplId };
            TipoTransacao = tipoTransacao;
            EntidadeId = entidadeId;
            ContasContabeis = contaContabil == null ? new string[0] : new[] { contaContabil };
        }

        public string CompanyDb { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public string[] ContasContabeis { get; set; }
        public int[] BPLIds { get; set; }
        public string TipoTransacao { get; set; }
        public int EntidadeId { get; set; }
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
        public string LineMemo { get; set; }
        public string ProfitCode { get; set; }
        /// <summary>Parte do encargo de depreciação que é ICMS ou IPI recuperável, que o F120 pode excluir da base.</summary>
        public decimal ValorExclusaoBaseICMSDepreciacao { get; set; }
        public decimal ValorExclusaoBaseIPIDepreciacao { get; set; }
    }

    /// <summary>
    /// Linha de lançamento contábil (JDT1) com o cabeçalho (OJDT) e os campos de usuário da linha (natureza da receita,
    /// tipo de lançamento da ECD, data extemporânea).
    /// </summary>
    public class LinhaLancamentoContabilComCamposUsuario
    {
        public int TransId { get; set; }
        public int Line_ID { get; set; }
        public string TransType { get; set; }
        public string TransCode { get; set; }
        public string Indicator { get; set; }
        public DateTime RefDate { get; set; }
        public DateTime TaxDate { get; set; }
        public DateTime DueDate { get; set; }
        public string Account { get; set; }
        public string ShortName { get; set; }
        public string ContraAct { get; set; }
        public string LineMemo { get; set; }
        public string DebCred { get; set; }
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
        public decimal BalDueDeb { get; set; }
        public decimal BalDueCred { get; set; }
        public decimal BalFcDeb { get; set; }
        public decimal BalFcCred { get; set; }
        public int ExtrMatch { get; set; }
        public int BPLId { get; set; }
        public string Project { get; set; }
        public string ProfitCode { get; set; }
        public string NaturezaReceita { get; set; }
        public string TipoLancamentoECD { get; set; }
        public DateTime RefDateExtemporaneo { get; set; }
        /// <summary>CST do PIS e da COFINS da linha (campos de usuário TX_CSTPIS e TX_CSTCOFINS), que o F550 lê.</summary>
        public string CstPis { get; set; }
        public string CstCofins { get; set; }
    }

    public interface ILancamentosContabeisReceitaBruta
    {
        IEnumerable<LinhaLancamentoContabilSap> ObterSomatorioLinhasLCMPorRateio(ParametrosBuscaLCM parametros);
    }
}
