/*
 * Declares reads of assessment period summaries for an establishment, an integer tax type code and
 * a date range. The results come either as one summary or as a list.
 */
using System;
using System.Collections.Generic;
using LinqToDB;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Database.Bd;
using GaldeZa.DI.Sped.Models;
using TaxOne.Utility;

namespace GaldeZa.DI.Sped
{
    public interface IApuracaoResumoRepository
    {
        /// <summary>
        /// Returns a single summary for the range, while the next method returns a list for the
        /// same inputs.
        /// </summary>
        ApuracaoPeriodoResumo GetResumoApuracaoByTax(Estabelecimento estabelecimento, int tipoImposto, DateTime dataInicio, DateTime dataFinal);
        List<ApuracaoPeriodoResumo> GetApuracaoPeriodoResumosByTaxList(Estabelecimento estabelecimento, int tipoImposto, DateTime dataInicio, DateTime dataFinal);
    }
}
