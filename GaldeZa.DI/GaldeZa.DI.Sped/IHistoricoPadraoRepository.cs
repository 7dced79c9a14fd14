/*
 * Declares standard-history access keyed by computer, user and entity: a void update, a list of
 * histories with movement, and a count returned as long.
 */
using System.Collections.Generic;
using LinqToDB;
using GaldeZa.DI.Database.Bd;
using GaldeZa.DI.Exceptions;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.Sped
{
    public interface IHistoricoPadraoRepository
    {
        void AtualizarHistorico(string computador, int usuario, int entidadeId);
        List<HistoricoPadrao> ObterHistoricoComMovimento(string computador, int usuario, int entidadeId);
        long QuantidadeDeHistoricos(string computador, int usuario, int entidadeId);
    }
}
