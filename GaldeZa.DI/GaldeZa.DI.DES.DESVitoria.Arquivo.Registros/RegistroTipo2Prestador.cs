/*
 * Detail line of the DSP file, one per service rendered, written as "|"-separated columns in
 * property order, so moving a property moves its column.
 */
using System;
using FileHelpers;
using GaldeZa.DI.DES.DESVitoria.Arquivo.Registros.Conversores;
using GaldeZa.DI.DES.DESVitoria.Dominio;

namespace GaldeZa.DI.DES.DESVitoria.Arquivo.Registros
{
    [DelimitedRecord("|")]
    public class RegistroTipo2Prestador
    {
        public int NumeroDocumento { get; set; }
        public int NumeroAIDF { get; set; }
        public int AnoAIDF { get; set; }
        /// <summary>
        /// Written as two-digit day, two-digit month and four-digit year separated by slashes.
        /// </summary>
        [FieldConverter(ConverterKind.Date, "dd/MM/yyyy")]
        public DateTime DataDeEmissao { get; set; }
        public string SituacaoDocumento { get; set; }
        public string CNAE { get; set; }

        /// <summary>
        /// The three amounts use two decimals and a comma separator, e.g. 99.9 as "99,90".
        /// </summary>
        [FieldConverter(typeof(ConversorDecimal), 2)]
        public decimal ValorDocumento { get; set; }

        [FieldConverter(typeof(ConversorDecimal), 2)]
        public decimal ValorBaseCalculo { get; set; }

        public string TipoPessoaTomador { get; set; }

        [FieldConverter(typeof(ConversorDecimal), 2)]
        public decimal ValorISSRetido { get; set; }

        public string IMTomador { get; set; }
        public string CNPJTomador { get; set; }
    }
}
