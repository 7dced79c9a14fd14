/*
 * Lists the situations of fiscal documents read from the product database.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI;
using GaldeZa.DI.Situacoes;

namespace GaldeZa.Dominio.ConfiguracoesGerais.SituacaoDeMovimentosFiscais
{
    /// <summary>As situações dos documentos fiscais gravadas no banco do produto (SituacaoMovFiscal).</summary>
    public class TodasAsSituacoesDeMovimentosFiscais : ITodasAsSituacoesDeMovimentosFiscais
    {
        public List<SituacaoDeMovimentoFiscal> ObterTodas()
        {
            // Every SituacaoMovFiscal row becomes a new domain object with only ID and Descricao
            // copied, so callers never receive the table objects.
            return DBTaxOne.GetAll<SituacaoMovFiscal>().Select(s => new SituacaoDeMovimentoFiscal { ID = s.ID, Descricao = s.Descricao }).ToList();
        }
    }
}
