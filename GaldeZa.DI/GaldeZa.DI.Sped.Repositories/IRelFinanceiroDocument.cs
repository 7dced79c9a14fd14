/*
 * Declares reading financial report documents by consolidating matrix, establishment, date range
 * and template id, with a view-only flag. The computador parameter is optional.
 */
using System;
using System.Collections.Generic;
using LinqToDB;
using GaldeZa.DI.Database.Bd;

namespace GaldeZa.DI.Sped.Repositories
{
    public interface IRelFinanceiroDocument
    {
        List<RelFinanceiroDocument> GetAll(int matrizConsolidadora, int estabelecimento, DateTime dataInicial, DateTime dataFinal, int templatId, bool somenteVisao, string computador="");
    }
}
