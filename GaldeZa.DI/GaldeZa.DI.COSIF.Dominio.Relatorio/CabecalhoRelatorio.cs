/*
 * Data holder for a report header: the institution's identifying texts plus the first and last
 * date the report covers.
 */
using System;

namespace GaldeZa.DI.COSIF.Dominio.Relatorio
{
    public class CabecalhoRelatorio
    {
        public string Instituicao { get; set; }
        public string Cabecalho { get; set; }
        public string CNPJ { get; set; }
        public string CodigoCadoc { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
    }
}
