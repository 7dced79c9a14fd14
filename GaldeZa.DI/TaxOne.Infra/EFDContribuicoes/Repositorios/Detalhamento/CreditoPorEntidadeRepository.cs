/*
 * Reads, inserts and deletes the credit detail rows of one PIS/COFINS calculation, all keyed by
 * PisCofinsID, through the RepositorioDoDbTaxOne helpers.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.EFDContribuicoes.Detalhamento;
using GaldeZa.Dominio.Sbo.Empresas;
using LinqToDB;
using LinqToDB.Mapping;
using TaxOne.Infra.BancoDeDados;

namespace TaxOne.Infra.EFDContribuicoes.Repositorios.Detalhamento
{
    /// <summary>O detalhamento (CreditoPorEntidadeDetalhamento) de cada apuração de PIS/COFINS, na tabela de mesmo nome do banco do produto.</summary>
    public class CreditoPorEntidadeRepository : RepositorioDoDbTaxOne<CreditoPorEntidadeDetalhamento>, ICreditoPorEntidadeRepository
    {
        public CreditoPorEntidadeRepository(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaDoSapConectada)
            : base(controleDeTransacao, empresaDoSapConectada)
        {
        }

        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            // Only the table name is set, so columns follow linq2db's default mapping of the
            // class's properties, and no key or identity is declared.
            fluentMappingBuilder.Entity<CreditoPorEntidadeDetalhamento>().HasTableName("CreditoPorEntidadeDetalhamento");
        }

        public List<CreditoPorEntidadeDetalhamento> ObterCreditosPor(int pisCofinsId)
        {
            return ObterPor(r => r.PisCofinsID == pisCofinsId);
        }

        public void IncluirCreditos(CreditoPorEntidadeDetalhamento[] creditos)
        {
            // An empty array is skipped so that no empty batch is sent; a null array throws on
            // Length.
            if (creditos.Length > 0)
                IncluirEmLote(creditos);
        }

        public void RemoverCreditosPor(int pisCofinsId)
        {
            // Deletes every row of that calculation in one statement, whatever number of rows it
            // has.
            Executar(db => db.GetTable<CreditoPorEntidadeDetalhamento>().Where(r => r.PisCofinsID == pisCofinsId).Delete());
        }
    }
}
