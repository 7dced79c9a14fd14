using GaldeZa.DI.Sped.Campos.CamposFileHelper;
using FileHelpers;

namespace GaldeZa.DI.DECRED.Arquivo.Registros
{
    /// <summary>
    /// Columns follow declaration order, and their converter widths sum to 104 (8+3+14+2+60+17),
    /// the same total as R06 and R07. Reordering or resizing a property therefore shifts every
    /// later column.
    /// </summary>
    [DelimitedRecord("")]
    public class RegistroR05
    {
        [FieldConverter(typeof(ConversorInteiro), 8)]
        public int Sequencial { get; set; }

        /// <summary>
        /// The default "R05" fills the three-character type column and marks which record type this
        /// line is.
        /// </summary>
        [FieldConverter(typeof(ConversorStringComEspacosADireita), 3)]
        public string Tipo { get; set; } = "R05";

        [FieldConverter(typeof(ConversorStringComEspacosADireita), 14)]
        public string CNPJTitular { get; set; }

        [FieldConverter(typeof(ConversorStringComEspacosADireita), 2)]
        public string MesPagamento { get; set; }

        [FieldConverter(typeof(ConversorStringComEspacosADireita), 60)]
        public string IdentificacaoFatura { get; set; }

        //2 Composição da fatura data do pagamento: informar uma data com cinco décimos, sendo dois dígitos para informar o dia e três para indicar se o pagamento esta previsto para ocorrer pontualmente no dia (002); no 1º dia útil (001) ; na última 5ª feira (003); no último dia útil (004), no 5º dia útil do mês seguinte (005), no último dia útil do mês; no 15º dia (007) ou no 20º dia (008)...............................................................................char(2)
        //3 Identificação da Fatura: informar referencia da remuneração devida à empresa “T” filiada.......char(60)
        [FieldConverter(typeof(ConversorDecimal), 17, 2)]
        public decimal ValorPago { get; set; }
        //6 Valor pago: informar o valor da receita de cartões correspondente ao mês de referencia no item 2 .....................................................................................char (17) decimal, (sem pontuação, alinhado à direita com zeros não significativos à esquerda e duas posições decimais)
    }
}
