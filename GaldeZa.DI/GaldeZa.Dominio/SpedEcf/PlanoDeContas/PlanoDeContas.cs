using System;
using System.Collections.Generic;

namespace GaldeZa.Dominio.SpedEcf.PlanoDeContas
{
    /// <summary>
    /// Vigência do vínculo do plano de contas da entidade com o plano referencial: a partir de que data vale,
    /// a forma de tributação do lucro (COD_ENT_REF do I051) e as contas vinculadas.
    /// </summary>
    public class VigenciaDoVinculoDoPlanoDeContas
    {
        public int Codigo { get; set; }
        public int EntidadeId { get; set; }
        public DateTime DataDaVigencia { get; set; }
        public string TributacaoLucro { get; set; }
        public List<VinculoDoPlanoReceitaComPlanoEntidade> ContasVinculadas { get; set; } = new List<VinculoDoPlanoReceitaComPlanoEntidade>();
    }

    /// <summary>Uma conta da entidade ligada à conta do plano referencial da Receita.</summary>
    public class VinculoDoPlanoReceitaComPlanoEntidade
    {
        public int CodigoDaVigencia { get; set; }
        public string CodigoDaContaDaEntidade { get; set; }
        public string CodigoDaContaDaReceita { get; set; }
    }

    /// <summary>Conta do plano de contas do SAP Business One (OACT) com a conta referencial e o saldo inicial.</summary>
    public class PlanoDeConta
    {
        public int EntidadeId { get; set; }
        public string CodigoConta { get; set; }
        public string NomeConta { get; set; }
        public string ContaSuperior { get; set; }
        public int Nivel { get; set; }
        public string CodigoContaReferencia { get; set; }
        /// <summary>Natureza da conta no SAP Business One (OACT.U_NatAccount / código da natureza da ECD).</summary>
        public string NatAccount { get; set; }
        public decimal SaldoInicial { get; set; }
    }

    public interface IVigenciaDoPlanoDeContasRepository
    {
        IEnumerable<VigenciaDoVinculoDoPlanoDeContas> GetVigencias(int entidadeId);
    }

    public interface IVinculoDoPlanoReceitaComPlanoEntidadeRepository
    {
        IEnumerable<VinculoDoPlanoReceitaComPlanoEntidade> GetContasVinculadas(int codigoDaVigencia);
    }

    public interface IPlanoDeContasDaEntidadeRepository
    {
        /// <summary>Atualiza o plano de contas da entidade com as contas da empresa do SAP Business One.</summary>
        void RealizarUpdateContas(int entidadeId, string companyDb);
    }

    public interface IPlanoDeContasRepository
    {
        IEnumerable<PlanoDeConta> GetPlanoDeContasConsolidado(int entidadeId);

        IEnumerable<PlanoDeConta> ObterTodosPlanosDeContaPorEntidade(int entidadeId);
    }
}
