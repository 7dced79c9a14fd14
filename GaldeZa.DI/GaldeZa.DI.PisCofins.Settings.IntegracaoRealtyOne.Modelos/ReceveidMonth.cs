/*
 * Carries one contract's paid amounts for a month as plain properties: original, corrected and
 * total paid. The month is held both as a DateTime and as a string.
 */
using System;

namespace GaldeZa.DI.PisCofins.Settings.IntegracaoRealtyOne.Modelos
{
    public class ReceveidMonth
    {
        public int Contract { get; set; }
        public DateTime DateMov { get; set; }

        public string MonthYear { get; set; }
        public decimal ValuePaidOriginalMonth { get; set; }
        public decimal ValuePaidCorrectedMonth { get; set; }
        public decimal ValuePaidMonth { get; set; }

    }
}
