using System;
using System.Collections.Generic;

namespace GaldeZa.Dominio.Sbo.Documentos.Filtros
{
    /// <summary>Filtra os documentos do SAP Business One pelos tipos de objeto (ObjType: 13 nota de saída, 18 nota de entrada, ...).</summary>
    public class FiltroDocumentoSapPorTipo
    {
        public IEnumerable<int> TiposDeObjetos { get; set; }
    }

    /// <summary>Filtra os documentos do SAP Business One pela data de lançamento.</summary>
    public class FiltroDocumentoSapPorData
    {
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
    }
}
