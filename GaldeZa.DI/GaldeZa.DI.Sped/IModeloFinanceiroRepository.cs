/*
 * Declares reading the accounts of a financial model for an establishment and a template id.
 */
using System.Collections.Generic;
using LinqToDB;
using GaldeZa.DI.Database.Bd;

namespace GaldeZa.DI.Sped
{
    public interface IModeloFinanceiroRepository
    {
        List<ContasModeloFinanceiro> GetAll(int estabelecimento, int templateid);
    }
}
