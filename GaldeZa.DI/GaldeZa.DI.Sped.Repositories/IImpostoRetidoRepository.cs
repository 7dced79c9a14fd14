/*
 * Declares reading withheld-tax documents for an establishment and date range. The reads are
 * filtered by an array of withholding type ids, a consolidated flag and a date-type string.
 */
using System;
using System.Collections.Generic;
using LinqToDB;
using GaldeZa.DI.Database.Bd;

namespace GaldeZa.DI.Sped.Repositories
{
    public interface IImpostoRetidoRepository
    {
        List<ImpostoRetidoDocument> GetAll(int estabelecimento, string[] wtTypeId, bool consolidado, DateTime dataInicial, DateTime dataFinal, string tipoData);
    }
}
