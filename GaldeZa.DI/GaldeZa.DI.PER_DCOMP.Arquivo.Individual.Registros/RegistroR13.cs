/*
 * Writes R13 lines, one per R13 entry of the parameters' Apuracao. A single instance has its
 * properties overwritten for each entry and is then appended through the shared base's FileHelpers
 * engine. Unlike R11 and R12, the record carries CnpjEmitente, a note number, a series and two
 * dates, and it has no Ano, Mes, PeriodoApuracao or BaseCalculo fields.
 */
using FileHelpers;
using GaldeZa.DI.PER_DCOMP.Dominio;
using GaldeZa.DI.PER_DCOMP.Arquivo;
using TaxOne.Tipos;

namespace GaldeZa.DI.PER_DCOMP.Arquivo.Individual.Registros
{
    /// <summary>
    /// Fields are joined with no separator. When each fills its width, the line is 133 characters
    /// (3+14×4+9+3+8+8+4+14×3).
    /// </summary>
    [FileHelpers.DelimitedRecord("")]
    public class RegistroR13: RegistroPER_DCOMP<RegistroR13>
    {
        [FieldHidden]
        private readonly ParametrosPERDCOMP _parametros;

        public RegistroR13(ParametrosPERDCOMP parametros)
        {
            _parametros = parametros;
        }

        public RegistroR13()
        {
        }

        [FieldConverter(typeof(StringConverter), 3)]
        public string Tipo { get; set; }

        [FieldConverter(typeof(StringConverter), 14)]
        public string CnpjDeclarante { get; set; }

        [FieldConverter(typeof(StringConverter), 14)]
        public string CnpjSucedida { get; set; }

        [FieldConverter(typeof(StringConverter), 14)]
        public string CnpjEstabelecimentoDetentorCredito { get; set; }

        [FieldConverter(typeof(StringConverter), 14)]
        public string CnpjEmitente { get; set; }

        /// <summary>
        /// IntConverter zero-pads this to 9 digits, so 1234 is written as 000001234.
        /// </summary>
        [FieldConverter(typeof(IntConverter), 9)]
        public int NumeroNotaFiscal { get; set; }

        [FieldConverter(typeof(StringConverter), 3)]
        public string Serie { get; set; }

        /// <summary>
        /// DateTimeConverter has a fixed width of 8 and writes ddMMyyyy, so no size argument is
        /// given.
        /// </summary>
        [FieldConverter(typeof(DateTimeConverter))]
        public  System.DateTime DataEmissao { get; set; }

        [FieldConverter(typeof(DateTimeConverter))]
        public System.DateTime DataEntradaEstabelecimento { get; set; }

        [FieldConverter(typeof(StringConverter), 4)]
        public string CFOP { get; set; }

        /// <summary>
        /// DecimalConverter(14, 2) writes the value with two implied decimals and no separator, and
        /// it throws when more than 12 integer digits would be needed.
        /// </summary>
        [FieldConverter(typeof(DecimalConverter), 14, 2)]
        public decimal ValorTotal { get; set; }

        [FieldConverter(typeof(DecimalConverter), 14, 2)]
        public decimal ValorIPIDestacado { get; set; }

        [FieldConverter(typeof(DecimalConverter), 14, 2)]
        public decimal ValorIPICreditado { get; set; }

        public override void Escrever(string nomeArquivo)
        {
            foreach (var item in _parametros.Apuracao.RegistrosR13)
            {
                Tipo = "R13";
                CnpjDeclarante = item.CNPJDeclarante.NoSimbols();
                CnpjSucedida = item.CNPJSucedida.NoSimbols();
                CnpjEstabelecimentoDetentorCredito = item.CNPJEstabelecimento.NoSimbols();
                CnpjEmitente = item.CNPJEmitente.NoSimbols();
                NumeroNotaFiscal = item.NumeroNotaFiscal;
                Serie = item.Serie;
                DataEmissao = item.DataEmissao;
                DataEntradaEstabelecimento = item.DataEntradaEstabelecimento;
                CFOP = item.CFOP;
                ValorTotal = item.ValorTotal;
                ValorIPIDestacado = item.ValorIPIDestacado;
                ValorIPICreditado = item.ValorIPICreditado;

                // Appends the current values; an empty RegistrosR13 list writes nothing.
                EscreverLinha(nomeArquivo, this);
            }
        }
    }
}
