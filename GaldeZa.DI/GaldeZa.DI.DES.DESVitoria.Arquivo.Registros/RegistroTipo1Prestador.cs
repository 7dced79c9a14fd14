/*
 * Summary line of the DSP file; FileHelpers writes the properties in declaration order separated
 * by "|", so reordering them changes the column layout.
 */
using FileHelpers;
using GaldeZa.DI.DES.DESVitoria.Arquivo.Registros.Conversores;
using GaldeZa.DI.DES.DESVitoria.Dominio;

namespace GaldeZa.DI.DES.DESVitoria.Arquivo.Registros
{
    [DelimitedRecord("|")]
    public class RegistroTipo1Prestador
    {
        /// <summary>
        /// Every column is optional because FileHelpers requires all fields after an optional one
        /// to be optional too; writing still emits each column.
        /// </summary>
        [FieldOptional]
        public string SiglaDeclaracao { get; set; }
        [FieldOptional]
        public string IM { get; set; }
        [FieldOptional]
        public string MesCompetencia { get; set; }
        [FieldOptional]
        public int AnoCompetencia { get; set; }
        [FieldOptional]
        public int QuantidadeItensDeclaracao { get; set; }

        /// <summary>
        /// The three amounts use two decimals and a comma, so 1500 is written as "1500,00".
        /// </summary>
        [FieldConverter(typeof(ConversorDecimal), 2)]
        [FieldOptional]
        public decimal ValorDeclaracao { get; set; }

        [FieldConverter(typeof(ConversorDecimal), 2)]
        [FieldOptional]
        public decimal ValorBaseCalculoDeclaracao { get; set; }

        [FieldConverter(typeof(ConversorDecimal), 2)]
        [FieldOptional]
        public decimal ValorISSRetido { get; set; }

        [FieldOptional]
        public string CodigoMunicipio { get; set; }
    }
}
