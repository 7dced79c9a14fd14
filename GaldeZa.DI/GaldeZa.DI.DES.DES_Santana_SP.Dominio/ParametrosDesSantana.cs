/*
 * Holds the parameters of a Santana DES run: a date range, the Apuracao and Servico objects and a
 * period string, with no checks on any of them.
 */
using System;
using GaldeZa.DI.Des_Santana_SP.Dominio;
using GaldeZa.DI.DES_Santana_SP.Infra;

namespace GaldeZa.DI.DES.DES_Santana_SP.Dominio
{
    public class ParametrosDesSantana
    {
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public DesSantanaSpEscrituracao Apuracao { get; set; }
        public DesSantanaServico Servico { get; set; }
        public string Periodo { get; set; }
    }
}
