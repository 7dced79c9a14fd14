/*
 * Fetches DIRF movements for an establishment id and date range; tipoData is a plain int.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.Dirf.Reposotorio
{
    public interface IMovDirfRepository
    {
        List<MovimentoDirf> GetAll(int estabelecimento, DateTime dataInicial, DateTime dataFinal, int tipoData);
    }
}
