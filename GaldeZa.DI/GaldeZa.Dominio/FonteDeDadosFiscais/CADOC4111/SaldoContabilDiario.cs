using System;
using System.Collections.Generic;

namespace GaldeZa.Dominio.FonteDeDadosFiscais.CADOC4111
{
    /// <summary>
    /// Saldo de uma conta contábil num dia, com a conta COSIF vinculada, como o CADOC 4111 o lê do SAP Business One.
    /// TipoConta: "D" devedora, "C" credora; Levels é o nível da conta no plano (1 a 4 são contas de totalização).
    /// </summary>
    public class SaldoContabilDiario
    {
        public DateTime DataLanc { get; set; }
        public string CodigoContaContabil { get; set; }
        public string DescricaoContaContabil { get; set; }
        public string CodigoContaCosif { get; set; }
        public string TipoConta { get; set; }
        public int Levels { get; set; }
        public decimal ValorTotal { get; set; }
    }

    /// <summary>Conta do plano (OACT) com a conta COSIF do campo de usuário U_TX_ContaCOSIF.</summary>
    public class ContaContabilCosif
    {
        public string AcctCode { get; set; }
        public string AcctName { get; set; }
        public string U_TX_ContaCOSIF { get; set; }
    }

    public class ParametrosPlanoDeContasCosif
    {
        public int EntidadeId { get; set; }
        public string DBTaxOne { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public int PlanoContasCosifPeriodoId { get; set; }
    }

    public interface ITodosPlanoDeContasCadoc4111
    {
        IEnumerable<SaldoContabilDiario> ObterTodosOsPlanosDeContasCadoc4111(ParametrosPlanoDeContasCosif parametros);

        /// <summary>As contas do plano COSIF do período que não têm movimento, para entrarem com saldo zero.</summary>
        IEnumerable<ContaContabilCosif> ObterSaldosSemMovimentacao(int planoContasCosifPeriodoId, string dbTaxOne);
    }
}
