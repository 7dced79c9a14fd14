using System;
using System.Collections.Generic;

namespace GaldeZa.Dominio.FonteDeDadosFiscais.DECRED
{
    /// <summary>
    /// Linha de lançamento contábil (OJDT/JDT1) que a DECRED considera: o parceiro da linha (tipo, CPF ou CNPJ),
    /// a conta, o valor pago a crédito, o mês do pagamento e o estorno do lançamento.
    /// </summary>
    public class LancamentosDecred
    {
        public int TransId { get; set; }
        /// <summary>Lançamento que este estorna (0 quando não é um estorno).</summary>
        public int StornoToTr { get; set; }
        /// <summary>"Y" quando o lançamento é estornado automaticamente.</summary>
        public string AutoStorno { get; set; }
        public string Account { get; set; }
        public string ShortName { get; set; }
        /// <summary>Tipo do parceiro da linha: "C" cliente, "S" fornecedor; nulo numa linha de conta contábil.</summary>
        public string CardType { get; set; }
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
        public DateTime MesPagamento { get; set; }
        public string IdentificacaoFatura { get; set; }
    }

    /// <summary>Lançamento contábil com o parceiro, como a DECRED o lê por transação.</summary>
    public class LancamentoContabilDECRED
    {
        public int TransId { get; set; }
        public int StornoToTr { get; set; }
        public string AutoStorno { get; set; }
        public string CardType { get; set; }
        public string CNPJ { get; set; }
        public string CPF { get; set; }
    }

    public class ParametrosDECRED
    {
        public int EntidadeId { get; set; }
        public int BPLId { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
    }

    public interface ITodosOsLancamentosContabeisDecred
    {
        /// <summary>Os lançamentos do período e da filial com TransId acima do último já lido.</summary>
        List<LancamentosDecred> ObterTodosLancamentosContaveisPor(ParametrosDECRED parametros, int ultimoTransId);
    }
}
