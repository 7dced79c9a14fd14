/*
 * Declares reading temporary-table inventory rows for one establishment on a single inventory
 * date, not a range.
 */
using System;
using System.Collections.Generic;
using LinqToDB;
using GaldeZa.DI.Database.Bd;

namespace GaldeZa.DI.Sped
{
    public interface IInventarioRepository
    {
        List<GaldeZa.DI.TabelasTemporarias.Inventario> GetAll(int pEstabelecimento, DateTime pDataInventario);
    }
}
