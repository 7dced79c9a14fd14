/*
 * Import creates a fresh MovimentoDirfRepository on each call and returns its GetAll list for the
 * entity, date range and tipoData unchanged.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Dirf.Reposotorio;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.Dirf
{
    public class DirfImportService
    {
        public List<MovimentoDirf> Import(int entidadeId, DateTime dataInicio, DateTime dataFim, int tipoData)
        {
            var movimentoDirf = new MovimentoDirfRepository();
            return movimentoDirf.GetAll(entidadeId, dataInicio, dataFim, tipoData);
        }
    }
}
