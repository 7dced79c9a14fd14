/*
 * Reads, inserts and deletes the gross revenue detail rows of one PIS/COFINS calculation, all
 * keyed by PisCofinsID, through the RepositorioDoDbTaxOne helpers.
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
    /// <summary>O detalhamento (ReceitaBrutaDetalhamento) de cada apuração de PIS/COFINS, na tabela de mesmo nome do banco do produto.</summary>
    public class ReceitaBrutaRepository : RepositorioDoDbTaxOne<ReceitaBrutaDetalhamento>, IReceitaBrutaRepository
    {
        public ReceitaBrutaRepository(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaDoSapConectada)
            : base(controleDeTransacao, empresaDoSapConectada)
        {
        }

        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            // Only the table name is set, so columns follow linq2db's default mapping of the
            // class's properties, and no key or identity is declared.
            fluentMappingBuilder.Entity<ReceitaBrutaDetalhamento>().HasTableName("ReceitaBrutaDetalhamento");
        }

        public List<ReceitaBrutaDetalhamento> ObterReceitasPor(int pisCofinsId)
        {
            return ObterPor(r => r.PisCofinsID == pisCofinsId);
        }

        public void IncluirReceitas(ReceitaBrutaDetalhamento[] receitas)
        {
            // An empty array is skipped so that no empty batch is sent; a null array throws on
            // Length.
            if (receitas.Length > 0)
                IncluirEmLote(receitas);
        }

        public void RemoverReceitasPor(int pisCofinsId)
        {
            // Deletes every revenue row of that calculation in one statement.
            Executar(db => db.GetTable<ReceitaBrutaDetalhamento>().Where(r => r.PisCofinsID == pisCofinsId).Delete());
        }
    }
}
