/*
 * Declares reading the units of one establishment.
 */
using System.Collections.Generic;
using LinqToDB;
using GaldeZa.DI.Database.Bd;

namespace GaldeZa.DI.Sped
{
    public interface IUnidadeRepository
    {
        List<Unidade> GetAll(int estabelecimento);
    }
}
