/*
 * Carries parameters as plain settable properties with no checks: a date range, an Entidade, the
 * Modelo, Situacao and CardCode strings, and the ApenasPDFNaoGerado flag.
 */
using System;
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.Modelo21_22
{
    public class ParametrosNotaModelo21_22
    {
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public Entidade Entidade { get; set; }
        public string Modelo { get; set; }
        public string Situacao { get; set; }
        public string CardCode { get; set; }
        public bool ApenasPDFNaoGerado { get; set; }
    }
}
