/*
 * Defines one-letter codes for balance situation (C/D), corporate-event flag (S/N) and account
 * type (A/S), with dictionaries mapping each code to its Portuguese label. The import compares
 * upper-cased sheet text against these labels to pick a code. "S" means both COM_EVENTO_SOCIETARIO
 * and SINTETICA, so a stored "S" is read only through the dictionary for its own column.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.SpedContabil.ConglomeradosEconomicos
{
    public static class ConglomeradosEconomicosConstantes
    {
        public const string CREDOR = "C";
        public const string DEVEDOR = "D";

        public const string COM_EVENTO_SOCIETARIO = "S";
        public const string SEM_EVENTO_SOCIETARIO = "N";
      
        public const string SINTETICA = "S";
        public const string ANALITICA = "A";

        public static Dictionary<string, string> Situacao = new Dictionary<string, string>()
        {
            { CREDOR, "Credor" },
            { DEVEDOR, "Devedor" },
        };

        public static Dictionary<string, string> Evento = new Dictionary<string, string>() {
            { COM_EVENTO_SOCIETARIO, "Sim" },
            { SEM_EVENTO_SOCIETARIO, "Não" },
        };

        /// <summary>
        /// The label "Analítica" keeps its accent, so text matching depends on the accented
        /// spelling.
        /// </summary>
        public static Dictionary<string, string> TipoDeConta = new Dictionary<string, string>() {
            { ANALITICA, "Analítica" },
            { SINTETICA, "Sintética" },
        };
    }
  
}
