/*
 * Read-only query for monthly DCTF movements of an establishment, chosen by date type, date range
 * and process origin.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.DCTF.Layout;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.DCTF.Repositorio
{
    public interface IMovDctfRepository
    {
        List<MovimentoDctf> GetAll(int estabelecimento, TipoDataReceitaCaixaEnum tipoData, DateTime dataInicial,
            DateTime dataFinal, int origgemProcesso);
    }
}

namespace GaldeZa.DI.DCTF.Repositorio
{
    /// <summary>
    /// Same parameters as IMovDctfRepository, returning quarterly MovimentoDctfTrim rows instead.
    /// </summary>
    public interface IMovDctfRepositoryTrim
    {
        List<MovimentoDctfTrim> GetAll(int estabelecimento, TipoDataReceitaCaixaEnum tipoData, DateTime dataInicial,
            DateTime dataFinal, int origgemProcesso);
    }
}
