/*
 * Declares establishment lookups by matrix id or by key. It also declares accountant and
 * responsible-person lookups, most of which accept one or many establishment codes through params.
 */
using System.Collections.Generic;
using LinqToDB;
using GaldeZa.DI.Database.Bd;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.Sped
{
    public interface IEstabelecimentoRepository
    {
        IEnumerable<Estabelecimento> GetByMatriz(int pIdMatriz);
        Estabelecimento GetByKey(int pId);
        IEnumerable<Contabilista> GetContadoresByEstabelecimento(params int[] codigo);
        IEnumerable<Responsavel> GetResponsaveisByEstabeleciomento(params int[] codigo);
        
        /// <summary>
        /// Returns Contabilista items, the same type as GetContadoresByEstabelecimento, not
        /// Responsavel.
        /// </summary>
        IEnumerable<Contabilista> ObteTodosOsResponsaveisDoEstabelecimento(params int[] codigo);
        
        /// <summary>
        /// Takes a single code, unlike the params lookups above it.
        /// </summary>
        IEnumerable<Responsavel> GetResponsaveisReceitaByEstabeleciomento(int codigo);

        /// <summary>
        /// Takes no parameters and returns the establishments used as contribution matrices.
        /// </summary>
        IEnumerable<Estabelecimento> GetAllEscrituracaoMatrizContribuicoes();
    }
}
