/*
 * Holds a reporting date range with its period label, plus slots for an apuração, a service, and
 * an individual record type.
 */
using System;
using GaldeZa.DI.PER_DCOMP.Dominio.Enums;

namespace GaldeZa.DI.PER_DCOMP.Dominio
{
    public class ParametrosPERDCOMP
    {
        public DateTime DataInicial { get; set; }

        public DateTime DataFinal { get; set; }

        public PERDCOMP_Apuracao Apuracao { get; set; }

        public IPERDCOMP_Servico Servico { get; set; }

        public TipoRegistroIndividualEnum TipoRegistroIndividual { get; set; }

        public string Periodo { get; set; }
    }
}
