/*
 * Pipe-delimited layout of the 5020 line, mapped by position. CodigoNcm and ConteudoImportacaoFci
 * are parsed as int, and the two money fields pass through MoneyConverter into decimals. It reads
 * CodigoFci and IndicadorValidacao after the columns that the written 5020 has.
 */
using FileHelpers;
using GaldeZa.DI.SpedFiscal.BlocoGImport.DataImport;

namespace GaldeZa.DI.FCI.DataImport.Bloco5
{
    [DelimitedRecord(Consts.Delimiter)]
    public class Registro5020
    {
        public string Reg;
        public string NomeMercadoria;
        public int CodigoNcm;
        public string CodigoMercadoria;
        public string CodigoGtin;
        public string UnidadeMercadoria;
        [FieldConverter(typeof(MoneyConverter))]
        public decimal ValorSaida;
        [FieldConverter(typeof(MoneyConverter))]
        public decimal ValorParcelaImportada;
        public int ConteudoImportacaoFci;
        public string CodigoFci;
        public string IndicadorValidacao;
    }
}
