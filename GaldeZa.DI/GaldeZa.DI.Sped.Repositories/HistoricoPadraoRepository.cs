/*
 * Repository over the temporary HistoricoPadrao table of the TaxOne database, reached through
 * LinqToDB. It can run the stored procedure that fills the table for one computer, user and
 * entity. It can then read the distinct history codes and descriptions for that key, or count the
 * rows for a computer and user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LinqToDB;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Script;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.Sbo.Empresas;
using TaxOne.Infra.BancoDeDados;

namespace GaldeZa.DI.Sped.Repositories
{
    public class HistoricoPadraoRepository 
        : RepositorioDoDbTaxOne<GaldeZa.DI.TabelasTemporarias.HistoricoPadrao>, IHistoricoPadraoRepository
    {
        private MovimentoContabilRepositorio _movimentoContabilRepository;
        public HistoricoPadraoRepository(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaDoSapConectada, MovimentoContabilRepositorio movimentoContabilRepository) : base(controleDeTransacao, empresaDoSapConectada)
        {
            _movimentoContabilRepository = movimentoContabilRepository;
        }
        /// <summary>
        /// The table mapping comes entirely from the injected MovimentoContabilRepositorio, which
        /// configures this same FluentMappingBuilder, so the LINQ queries below rely on its
        /// mappings.
        /// </summary>
        protected override void DefinirExtrutura(LinqToDB.Mapping.FluentMappingBuilder fluentMappingBuilder)
        {
            _movimentoContabilRepository.DefinirExetururaInterna(fluentMappingBuilder);
        }
        /// <summary>
        /// Only runs the procedure. Its rows are read later by ObterHistoricoComMovimento or
        /// counted by QuantidadeDeHistoricos with the same computador and usuario.
        /// </summary>
        public void AtualizarHistorico(string computador, int usuario, int entidadeId)
        {
            var spGetHistoricoPadrao = DBTaxOne.CreateObject<sp0050_GetHistoricoPadrao>();
            spGetHistoricoPadrao.Computador = computador;
            spGetHistoricoPadrao.Usuario = usuario;
            spGetHistoricoPadrao.Entidade = entidadeId;
            spGetHistoricoPadrao.Execute();
        }
        public List<HistoricoPadrao> ObterHistoricoComMovimento(string computador, int usuario, int entidadeId)
        {
            // DefaultIfEmpty makes the join an outer join, so a history row is kept even when no
            // MovimentoContabil matches. Each match repeats the row, and grouping by code and
            // description collapses the repeats. For example, one history that matches three
            // movements gives three joined rows and one result. The returned objects carry only
            // CodigoHistorico and DescricaoHistorico.
            return Executar(db => 
                (from padrao in db.GetTable<HistoricoPadrao>() 
                    from contabil in db.GetTable<MovimentoContabil>()
                    .Where(contabil => padrao.Computador == contabil.Computador && padrao.Usuario == contabil.Usuario)
                    .DefaultIfEmpty()
                    select padrao )
                 .Where(x => x.Computador == computador && x.Usuario == usuario && x.Entidade == entidadeId)
                 .GroupBy(x => new { x.CodigoHistorico, x.DescricaoHistorico})
                 .Select(x => new HistoricoPadrao { CodigoHistorico = x.Key.CodigoHistorico, DescricaoHistorico = x.Key.DescricaoHistorico })
                 .ToList());
        }

        public long QuantidadeDeHistoricos(string computador, int usuario, int entidadeId)
        {
            // Counts the rows of the repository's table whose Usuario and Computador match.
            return ExecutarComTabela(db => db.Count(x => x.Usuario == usuario && x.Computador == computador));
        }
    }
}
