/*
 * Validates the reporting period for an entity: both dates must be set, and unless partial periods
 * are allowed, the range must cover whole months.
 */
using System;

namespace GaldeZa.DI.Entidades
{
    public static class ValidaDatasMagneticos
    {
        /// <summary>
        /// Extension method on the entity id that throws Exception with a Portuguese message on the
        /// first failed rule.
        /// </summary>
        public static void ValidaDatas(this int pEntidadeId, DateTime pDataInicio, DateTime pDataFim, bool permitirFlexibilidadeDataInicialDataFinal = false)
        {
            if (pDataInicio == DateTime.MinValue)
            {
                throw new Exception("Data de Inicio deve ser informada.");
            }

            if (pDataFim == DateTime.MinValue)
            {
                throw new Exception("Data Final deve ser informada.");
            }

            // The entity is loaded only after both dates pass the MinValue check. If
            // GerarMagneticosPeriodoParcial is set, the day checks are skipped.
            var entidade = DBTaxOne.GetByKey<Entidade>(pEntidadeId);
            if (entidade.GerarMagneticosPeriodoParcial)
            {
                return;
            }

            if (!permitirFlexibilidadeDataInicialDataFinal && pDataInicio.Day != 1)
            {
                throw new Exception("Data de Inicio deve ser o primeiro dia do mês.");
            }

            // Finds the first day of the month after pDataFim; for a December end date, the month
            // rolls over to January of the next year.
            DateTime ultimoDiaDataFinalDoMes = pDataFim.Month + 1 > 12 ? new DateTime(pDataFim.Year + 1, 1, 1) : new DateTime(pDataFim.Year, pDataFim.Month + 1, 1);

            // One day back from that date gives the month's last day. A February end date in a
            // leap year must be day 29, so day 28 throws unless flexibility is allowed.
            if (pDataFim.Day != ultimoDiaDataFinalDoMes.AddDays(-1).Day && !permitirFlexibilidadeDataInicialDataFinal)
            {
                throw new Exception("Data Final deve ser informada.");
            }
        }
    }
}
