/*
 * FileHelpers layout of one fixed-length invoice item line, 305 characters in all with the closing
 * CR LF.
 */
using FileHelpers;

namespace GaldeZa.DI.Des_Santana_SP.Arquivo.Registros
{
    [FixedLengthRecord]
    public class RegistroItensNF
    {
        [FieldFixedLength(1)]
        public string TipoRegistro { get; set; }

        [FieldFixedLength(12)]
        public int ReferenciaNF { get; set; }

        /// <summary>
        /// A string padded on the left with zeros to 15 characters, like ValorUnitarioTipo1, so any
        /// number formatting has to be done before the value is set.
        /// </summary>
        [FieldFixedLength(15)]
        [FieldAlign(AlignMode.Right, '0')]
        public string Quantidade { get; set; }

        [FieldFixedLength(5)]
        public string Unidade { get; set; }

        [FieldFixedLength(255)]
        public string Descricao { get; set; }

        [FieldFixedLength(15)]
        [FieldAlign(AlignMode.Right, '0')]
        public string ValorUnitarioTipo1 { get; set; }


        [FieldFixedLength(2)]
        public string FimDeLinha { get; set; } = "\r\n";
    }
}
