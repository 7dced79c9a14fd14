/*
 * Declares cost-center access. AtualizarMovimentacaoDentroCeCusto and ObterCentroCustos share
 * computer, user and entity keys. GetAll reads by establishment alone.
 */
using System.Collections.Generic;
using LinqToDB;
using GaldeZa.DI.Collections;
using GaldeZa.DI.Database;
using GaldeZa.DI.Database.Bd;
using GaldeZa.DI.Sped.Models;
using TaxOne.Infra;
using TaxOne.Utility;

namespace GaldeZa.DI.Sped
{
    public interface ICentroCustoRepository
    {
        void AtualizarMovimentacaoDentroCeCusto(string computador, int usuario, int entidadeId);

        List<Models.CentroCusto> ObterCentroCustos(string computador, int usuario, int entidadeId);

        List<Models.CentroCusto> GetAll(int estabelecimento);
    }
}
