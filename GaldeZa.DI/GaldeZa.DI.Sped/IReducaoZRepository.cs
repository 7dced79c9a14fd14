/*
 * Declares read access to ReducaoZ records for a date range, with an overload that narrows the
 * result to the given equipment codes.
 */
using System;
using System.Collections.Generic;
using LinqToDB;
using GaldeZa.DI.Database.Bd;
using GaldeZa.DI.Extension;
using GaldeZa.DI.ImpressoraFiscal;
using GaldeZa.DI.Nfce;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedPisCofins;

namespace GaldeZa.DI.Sped
{
    public interface IReducaoZRepository
    {
        IEnumerable<ReducaoZ> GetByPeriodo(DateTime dataInicial, DateTime dataFinal);

        IEnumerable<ReducaoZ> GetByPeriodo(DateTime dataInicial, DateTime dataFinal, params int[] codigosDosEquipamentos);
    }
}
