/*
 * Holds the PIS/COFINS breakdown of an apuração: the gross revenue split by regime and, per
 * entity, the revenue, the regime percentages and the non-cumulative credits. Each row is tied to
 * its apuração by PisCofinsID, and the two repository contracts read, add and remove those rows by
 * that same id.
 */
using System.Collections.Generic;

namespace GaldeZa.Dominio.EFDContribuicoes.Detalhamento
{
    /// <summary>Receita bruta de uma apuração de PIS/COFINS separada por regime (base do rateio proporcional dos créditos).</summary>
    public class ReceitaBrutaDetalhamento
    {
        /// <summary>
        /// Key of the apuração that owns the row; ObterReceitasPor and RemoverReceitasPor select by
        /// it.
        /// </summary>
        public int PisCofinsID { get; set; }
        public decimal TotalReceitaNaoAcumulativaTributada { get; set; }
        public decimal TotalReceitaNaoAcumulativaNaoTributada { get; set; }
        public decimal TotalReceitaNaoAcumulativaExportacao { get; set; }
        public decimal TotalReceitaCumulativa { get; set; }
        public decimal Total { get; set; }
    }

    /// <summary>Receita bruta e créditos de uma entidade numa apuração, com os percentuais de cada regime.</summary>
    public class CreditoPorEntidadeDetalhamento
    {
        /// <summary>
        /// Key of the apuração; ObterCreditosPor and RemoverCreditosPor select by it.
        /// </summary>
        public int PisCofinsID { get; set; }
        /// <summary>
        /// Identifies which entity the revenue and credits belong to within the apuração.
        /// </summary>
        public int Entidade { get; set; }
        public decimal TotalReceitaNaoAcumulativaTributada { get; set; }
        public decimal TotalReceitaNaoAcumulativaNaoTributada { get; set; }
        public decimal TotalReceitaNaoAcumulativaExportacao { get; set; }
        public decimal TotalReceitaCumulativa { get; set; }
        public decimal Total { get; set; }
        public decimal PercNaoCumulativa { get; set; }
        public decimal PercCumulativa { get; set; }
        /// <summary>
        /// Credits are split by tax: PIS here and COFINS in the next field.
        /// </summary>
        public decimal CredNaoCumulativoPis { get; set; }
        public decimal CredNaoCumulativoCofins { get; set; }
    }

    public interface IReceitaBrutaRepository
    {
        List<ReceitaBrutaDetalhamento> ObterReceitasPor(int pisCofinsId);

        void IncluirReceitas(ReceitaBrutaDetalhamento[] receitas);

        void RemoverReceitasPor(int pisCofinsId);
    }

    public interface ICreditoPorEntidadeRepository
    {
        List<CreditoPorEntidadeDetalhamento> ObterCreditosPor(int pisCofinsId);

        void IncluirCreditos(CreditoPorEntidadeDetalhamento[] creditos);

        void RemoverCreditosPor(int pisCofinsId);
    }
}
