/*
 * Declares a repository contract that returns every document model as one list, with no filter
 * parameters.
 */
using System.Collections.Generic;
using LinqToDB;
using Obberel.DI.B1.Documents;
using GaldeZa.DI.Database.Bd;
using GaldeZa.DI.Sped.Repositories;

namespace GaldeZa.DI.SefII.Repositories
{
    public interface IDocumentModelRepositorio
    {
        List<DocumentModel> ObterTodosOsModelos();
    }
}
