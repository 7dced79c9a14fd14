using System;
using System.Collections.Generic;

namespace GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP
{
    /// <summary>
    /// Filtro das consultas de documentos do SAP Business One: banco da companhia e do produto, filial, período e documentos.
    /// </summary>
    public class ParametrosDocumentosSAP
    {
        public string DBTaxOne { get; set; }
        public string DBGaldeZa { get; set; }
        public int EntidadeId { get; set; }
        public int BPLId { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public int ObjType { get; set; }
        public int DocEntryDocumento { get; set; }
        public int NumeroDaLinhaDoDocumento { get; set; }
        public IEnumerable<int> DocEntrys { get; set; }
        public string ModeloFaturamento { get; set; }
        public string[] CamposDeUsuario { get; set; }
    }
}
