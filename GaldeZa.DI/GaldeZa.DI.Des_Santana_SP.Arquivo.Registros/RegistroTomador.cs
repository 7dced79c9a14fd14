/*
 * FileHelpers layout of the fixed-length line that describes a service taker, 329 characters in
 * all with the closing CR LF. Every field is a string without alignment attributes. ReferenciaNf
 * is text here, although RegistroNF holds its reference as an int.
 */
using FileHelpers;

namespace GaldeZa.DI.Des_Santana_SP.Arquivo.Registros
{
    [FixedLengthRecord]
    public class RegistroTomador
    {

        [FieldFixedLength(1)]
        public string TipoRegistro { get; set; }

        /// <summary>
        /// One 14-character field holds either a CNPJ or a CPF.
        /// </summary>
        [FieldFixedLength(14)]
        public string CnpjECpf { get; set; }

        [FieldFixedLength(12)]
        public string ReferenciaNf { get; set; }


        [FieldFixedLength(50)]
        public string NomeTomador { get; set; }


        [FieldFixedLength(20)]
        public string InscricaoMunicipal { get; set; }

        [FieldFixedLength(20)]
        public string InscricaoEstadualOuRg { get; set; }


        [FieldFixedLength(50)]
        public string Endereco { get; set; }

        [FieldFixedLength(50)]
        public string Municipio { get; set; }

        [FieldFixedLength(2)]
        public string Uf { get; set; }


        [FieldFixedLength(8)]
        public string Cep { get; set; }

        [FieldFixedLength(50)]
        public string Email { get; set; }


        [FieldFixedLength(50)]
        public string EnderecoDeCobranca { get; set; }

        [FieldFixedLength(2)]
        public string FimDeLinha { get; set; } = "\r\n";
    }
}
