/*
 * Data carrier with no logic for one set of foreign-trade values, linked by the integer
 * DocEntryOrigem. tpMoeda is a 16-bit integer and holds at most 32767; vServMoeda is a decimal.
 */
using System;

namespace GaldeZa.DI.Nfse
{
    public class ComercioExterior
    {
        public int DocEntryOrigem { get; set; }
        public string mdPrestacao { get; set; }
        public string vincPrest { get; set; }
        public Int16 tpMoeda { get; set; }
        public decimal vServMoeda { get; set; }
        public string mecAFComexP { get; set; }
        public string mecAFComexT { get; set; }
        public string movTempBens { get; set; }
        public string nDI { get; set; }
        public string nRE { get; set; }
        public string mdic { get; set; }
    }
}
