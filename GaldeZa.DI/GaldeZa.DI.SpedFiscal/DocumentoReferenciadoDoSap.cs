/*
 * Carries one referenced-document record as plain settable properties: the referencing object's
 * type and entry, the referenced object's type and entry, and the referenced document's model,
 * series, number, date and key.
 */
using System;

namespace GaldeZa.DI.SpedFiscal
{
    public class DocumentoReferenciadoDoSap
    {
        public string ObjectType { get; set; }
        public int DocEntry { get; set; }
        public string RefObjType { get; set; }
        public int RefDocEntr { get; set; }
        /// <summary>
        /// Both indicators are integers here, while DocumentosInutilizadosPorFaixa keeps its
        /// indicators as strings.
        /// </summary>
        public int IndicadorDeOperacao { get; set; }
        public int IndicadorEmitente { get; set; }
        public string CodigoParticipante { get; set; }
        public string CodigoModelo { get; set; }
        public string Serie { get; set; }
        public string SubSerie { get; set; }
        public int NumeroDocumento { get; set; }
        public DateTime DataDoDocumento { get; set; }
        public string ChaveDoDocumento { get; set; }
        public string SerieFabricacao { get; set; }
        public string CardCodeDocRef { get; set; }
    }
}
