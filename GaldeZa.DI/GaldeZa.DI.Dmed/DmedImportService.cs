/*
 * Collects DmedMovimento rows for a period from MovimentoDmedRepository into one list, first for
 * one entity and then, when asked, for each branch linked to it as head office.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.ConfiguracoesGerais.Entidades;
using GaldeZa.DI.Dmed.Repositorio;
using TaxOne.Ecf.UI;

namespace GaldeZa.DI.Dmed
{
    public class DmedImportService
    {
        private readonly MovimentoDmedRepository _movimentoRepository = new MovimentoDmedRepository();

        /// <summary>
        /// The head-office rows come first, followed by each branch's rows in the order
        /// ObterPorMatriz returns the branches. Rows are appended as they are, with no merging or
        /// duplicate removal. The branch list is fetched even when considerarFiliais is false, and
        /// all three filter flags are forwarded unchanged to every repository call.
        /// </summary>
        public List<DmedMovimento> Import(int entidadeId, DateTime dataInicio, DateTime dataFim, bool filtrarPorModelo55e99ComChaveAutenticacao, bool considerarFiliais, bool filtrarNotasDeSaidaPorDataDePagamento)
        {
            List<Entidade> filiais = this.Resolve<ITodasAsEntidades>().ObterPorMatriz(entidadeId);
            List<DmedMovimento> movimentos = new List<DmedMovimento>();


            movimentos = _movimentoRepository.GetAll(entidadeId, dataInicio, dataFim, filtrarPorModelo55e99ComChaveAutenticacao, filtrarNotasDeSaidaPorDataDePagamento);
            if (considerarFiliais)
            {
                foreach (var entidade in filiais)
                {
                    List<DmedMovimento> movimentosFilial = _movimentoRepository.GetAll(entidade.ID, dataInicio, dataFim, filtrarPorModelo55e99ComChaveAutenticacao, filtrarNotasDeSaidaPorDataDePagamento);
                    if (movimentosFilial.Any())
                    {
                        movimentos.AddRange(movimentosFilial);
                    }
                }
            }

            return movimentos;
        }
    }
}
