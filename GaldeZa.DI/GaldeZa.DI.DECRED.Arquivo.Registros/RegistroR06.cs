using GaldeZa.DI.Sped.Campos.CamposFileHelper;
using FileHelpers;

namespace GaldeZa.DI.DECRED.Arquivo.Registros
{
    /// <summary>
    /// Widths sum to 104 (8+3+11+2+17+63). The 11-character CPF leaves 63 reserved characters,
    /// where R07 has a 14-character CNPJ and 60.
    /// </summary>
    [DelimitedRecord("")]
    public class RegistroR06
    {
        [FieldConverter(typeof(ConversorInteiro), 8)]
        public int Sequencial { get; set; }

        [FieldConverter(typeof(ConversorStringComEspacosADireita), 3)]
        public string Tipo { get; set; } = "R06";

        [FieldConverter(typeof(ConversorStringComEspacosADireita), 11)]
        public string CPF { get; set; }

        //5 CPF do Titular: informar o CPF do titular da arrecadação............................char 11
        [FieldConverter(typeof(ConversorStringComEspacosADireita), 2)]
        public string MesRepasse { get; set; }
        //6 Mês de repasse: informar o mês de repasse em numérico (jan= 01, fev = 02, …...................................................................................................char 2
        [FieldConverter(typeof(ConversorDecimal), 17, 2)]
        public decimal ValorRepasse { get; set; }
        /// <summary>
        /// This width stays at 63 so the line keeps the same 104-character length as the other
        /// records.
        /// </summary>
        [FieldConverter(typeof(ConversorStringComEspacosADireita), 63)]
        public string Reservado { get; set; }
        //8 Preenchimento do plano de contas: reservado...........................char(63), brancos
    }
}
