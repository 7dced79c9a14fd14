/*
 * DIME block contract: a file block that exposes its list of DIME records.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.DIME
{
    public interface IBlocoDime : IBlocoArquivo
    {
        IList<IRegistroDime> Registros { get; set; }
    }
}
