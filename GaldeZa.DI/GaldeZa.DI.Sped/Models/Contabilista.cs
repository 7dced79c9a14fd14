/*
 * A mutable data carrier with no validation: every member is an auto-property, so strings start as
 * null and numbers as zero until a caller sets them.
 */
using System;

namespace GaldeZa.DI.Sped
{
    /// <summary>Contabilista ou responsável do estabelecimento: registro 0100 e afins.</summary>
    public class Contabilista
    {
        public string Nome { get; set; }
        public string Cpf { get; set; }
        public string Crc { get; set; }
        public string SequencialCrc { get; set; }
        /// <summary>
        /// DataCrc is a value type, so an unset date reads as DateTime.MinValue, not null.
        /// </summary>
        public DateTime DataCrc { get; set; }
        public string Cnpj { get; set; }
        public string Cep { get; set; }
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string FoneDDD { get; set; }
        public string Fone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// An int, so a code left unset is 0, and leading zeros are not kept.
        /// </summary>
        public int CodigoMunicipio { get; set; }
        public string NomeMunicipio { get; set; }
        public string Uf { get; set; }
        public int CodigoFuncao { get; set; }
        public string CargoNome { get; set; }
        public bool ResponsalvelLegalRFB { get; set; }
    }
}
