using System;

namespace GaldeZa.DI.SpedContabil
{
    /// <summary>
    /// Período contábil com data inicial e final
    /// </summary>
    public class PeriodoContabil
    {       
        /// <summary>
        /// Construtor
        /// </summary>
        public PeriodoContabil(DateTime dataInicial, DateTime dataFinal)
        {
            // Stored as given. Nothing checks that DataFinal is on or after DataInicial, and both
            // stay settable afterwards.
            DataInicial = dataInicial;
            DataFinal = dataFinal;
        }

        /// <summary>
        /// DataInicial
        /// </summary>
        public DateTime DataInicial { get; set; }

        /// <summary>
        /// DataFinal
        /// </summary>
        public DateTime DataFinal { get; set; }
    }
}
