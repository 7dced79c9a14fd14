/*
 * A named IData groups IImport entries. Each entry can be run and counted against an Entidade, and
 * ByEntity flags whether it works per entity.
 */
using System.Collections.Generic;
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.DataImport
{
    public interface IData
    {
        string Name { get; }
        List<IImport> All { get; }         
    }

    public interface IImport
    {
        string Name { get; }
        string Description { get; }

        bool ByEntity { get; }
        void Excute(Entidade  entidade);
        int Count(Entidade entidade);
    }
}
