/*
 * Summary line of the DST file, written as "|"-separated columns in property order; unlike the DSP
 * summary it has no calculation-base column and no optional fields.
 */
using FileHelpers;
using GaldeZa.DI.DES.DESVitoria.Arquivo.Registros.Conversores;
using GaldeZa.DI.DES.DESVitoria.Dominio;

namespace GaldeZa.DI.DES.DESVitoria.Arquivo.Registros
{
    [DelimitedRecord("|")]
    public class RegistroTipo1Tomador
    {
        public string SiglaDeclaracao { get; set; }
        public string IM { get; set; }
        public string MesCompetencia { get; set; }
        public int AnoCompetencia { get; set; }
        public int QuantidadeItensDeclaracao { get; set; }

        /// <summary>
        /// Both amounts are written with two decimals and a comma, so 80.5 becomes "80,50".
        /// </summary>
        [FieldConverter(typeof(ConversorDecimal), 2)]
        public decimal ValorDeclaracao { get; set; }

        [FieldConverter(typeof(ConversorDecimal), 2)]
        public decimal ValorISSRetido { get; set; }

        public string CodigoMunicipio { get; set; }
    }
}
