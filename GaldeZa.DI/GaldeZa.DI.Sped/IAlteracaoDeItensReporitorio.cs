/*
 * Declares reading flattened item-change records for one company database between a start date and
 * an end date.
 */
using System;
using System.Collections.Generic;
using LinqToDB;
using GaldeZa.DI.Database.Bd;
using GaldeZa.DI.Exceptions;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.Sped
{
    public interface IAlteracaoDeItensReporitorio
    {
        List<AlteracaoDeItemFlat> ObterItens(string companyDb, DateTime dataInicio, DateTime dataFim);
    }
}
