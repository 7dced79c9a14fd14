/*
 * Checks that an export declaration has a document type, destination country and destination
 * state, and throws a plain Exception for the first one missing; nothing is checked unless the
 * entity's ValidarDadosDeExportacao flag is set.
 */
using System;
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.DeclaracaoExportacoes
{
    public class DeclaracaoExportacaoServico
    {
        public void ValidarCampos(DeclaracaoExportacao declaracaoExportacao, Entidade entidade)
        {
            if (!entidade.ValidarDadosDeExportacao) return;

            // Zero counts as no type chosen.
            if (declaracaoExportacao.TipoConhecimentoId == 0)
                throw new Exception("Declaração de Exportação - O tipo de conhecimento é obrigatório.");

            if (string.IsNullOrEmpty(declaracaoExportacao.PaisDestino))
                throw new Exception("Declaração de Exportação - O país de destino é obrigatório.");

            if (string.IsNullOrEmpty(declaracaoExportacao.UFDestino))
                throw new Exception("Declaração de Exportação - A UF de destino é obrigatória.");
        }
    }
}
