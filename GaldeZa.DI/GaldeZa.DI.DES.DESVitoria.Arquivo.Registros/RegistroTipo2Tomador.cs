/*
 * Detail line of the DST file, one per service taken, written as "|"-separated columns in property
 * order, so moving a property moves its column; every amount and the rate use two decimals with a
 * comma.
 */
using System;
using FileHelpers;
using GaldeZa.DI.DES.DESVitoria.Arquivo.Registros.Conversores;
using GaldeZa.DI.DES.DESVitoria.Dominio;

namespace GaldeZa.DI.DES.DESVitoria.Arquivo.Registros
{
    [DelimitedRecord("|")]
    public class RegistroTipo2Tomador
    {
        public int NumeroDocumento { get; set; }
        public string ModeloDocumento { get; set; }
        public string SerieDocumento { get; set; }
        public string TipoDocumento { get; set; }
        public string NumeroContrato { get; set; }
        /// <summary>
        /// Formatted as day/month/four-digit year, with two digits for day and month.
        /// </summary>
        [FieldConverter(ConverterKind.Date, "dd/MM/yyyy")]
        public DateTime DataEmissaoDocumento { get; set; }
        /// <summary>
        /// Plain text, written exactly as stored, with no date formatting applied.
        /// </summary>
        public string DataPagamento { get; set; }
        public string SituacaoDocumento { get; set; }

        /// <summary>
        /// The rate also gets two decimals, so 5 is written as "5,00".
        /// </summary>
        [FieldConverter(typeof(ConversorDecimal), 2)]
        public decimal AliquotaImpostoIncidente { get; set; }
        [FieldConverter(typeof(ConversorDecimal), 2)]
        public decimal ValorDocumento { get; set; }
        [FieldConverter(typeof(ConversorDecimal), 2)]
        public decimal ValorGlosaAplicada { get; set; }
        [FieldConverter(typeof(ConversorDecimal), 2)]
        public decimal ValorMaterialIncluido { get; set; }
        [FieldConverter(typeof(ConversorDecimal), 2)]
        public decimal ValorSubempreitadaIncluida { get; set; }
        [FieldConverter(typeof(ConversorDecimal), 2)]
        public decimal ValorISSRetido { get; set; }
        public string CNPJPrestador { get; set; }
        public string CPFPrestador { get; set; }
    }
}
