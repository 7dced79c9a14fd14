/*
 * Plain data carrier with no logic: an integer DocEntryOrigem, a bool flag, a name, a start and an
 * end DateTime, and string address parts, including both a cEndPost and a CEP property, all freely
 * settable.
 */
using System;

namespace GaldeZa.DI.Nfse
{
    public class AtividadeEvento
    {
        public int DocEntryOrigem { get; set; }

        public bool EventoNoExterior { get; set; }
        public string xNome { get; set; }
        public DateTime dtIni { get; set; }
        public DateTime dtFim { get; set; }
        public string idAtvEvt { get; set; }
        public string cEndPost { get; set; }
        public string xCidade { get; set; }
        public string xEstProvReg { get; set; }
        public string xLgr { get; set; }
        public string nro { get; set; }
        public string xCpl { get; set; }
        public string xBairro { get; set; }
        public string CEP { get; set; }
    }
}
