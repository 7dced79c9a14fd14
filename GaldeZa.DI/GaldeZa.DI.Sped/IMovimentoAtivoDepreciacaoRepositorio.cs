/*
 * Declares an interface with no access modifier, so it is internal to its assembly. It reads asset
 * depreciation movements by entity, date range and a list of group ids.
 */
using System;
using System.Collections.Generic;
using LinqToDB;
using GaldeZa.DI.Database.Bd;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.TransportException;
using GaldeZa.DI.Utility.Check;

namespace GaldeZa.DI.Sped
{
    interface IMovimentoAtivoDepreciacaoRepositorio
    {
        List<MovimentoAtivoDepreciacao> GetAll(Entidade pEntidade, DateTime pDataInicio, DateTime pDataFim, List<int> qryGroupIds);
    }
}
