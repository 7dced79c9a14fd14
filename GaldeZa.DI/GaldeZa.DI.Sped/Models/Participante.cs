using LinqToDB.Mapping;

namespace GaldeZa.DI.Sped
{
    /// <summary>
    /// Participante (parceiro de negócio) dos documentos de um estabelecimento: registro 0150 e afins. As colunas são as da tabela
    /// Parceiros (que a Sp_GetParceiros grava), onde o linq2db a lê; o estabelecimento vem do computador da linha.
    /// </summary>
    public class Participante
    {
        /// <summary>Código do Brasil na tabela de países do BACEN.</summary>
        public const string CodigoPaisBrasil = "1058";

        [NotColumn] public int EstabelecimentoId { get; set; }
        [Column("CardCode")] public string Codigo { get; set; }
        [Column("Participante")] public string CodigoParticipante { get; set; }
        public string CardCode { get; set; }
        [Column("CardName")] public string Nome { get; set; }
        [Column("CNPJ")] public string Cnpj { get; set; }
        [Column("CPF")] public string Cpf { get; set; }
        [Column("IE")] public string Ie { get; set; }
        [NotColumn] public int IndicadorIe { get; set; }
        [NotColumn] public string Im { get; set; }
        public string Suframa { get; set; }
        [NotColumn] public string IdEstrangeiro { get; set; }
        [Column("Pais")] public string CodigoPais { get; set; }
        [Column("CodIBGE")] public string CodigoMunicipio { get; set; }
        [NotColumn] public string OrigemIbge { get; set; }
        [Column("Municipio")] public string NomeMunicipio { get; set; }
        [Column("UF")] public string State { get; set; }
        [Column("CEP")] public string Cep { get; set; }
        public string Endereco { get; set; }
        public string Numero { get; set; }
        [Column("Compl")] public string Complemento { get; set; }
        public string Bairro { get; set; }
        [NotColumn] public string Email { get; set; }
        [Column("Phone")] public string Fone1 { get; set; }
        [NotColumn] public string Fone2 { get; set; }
        [Column("Fax")] public string FoneFax { get; set; }
        public string ProdutorRural { get; set; }
        public int Usuario { get; set; }
        public string Computador { get; set; }

        /// <summary>Sem país informado, o participante é do Brasil.</summary>
        public bool IsCodigoPaisBrasil()
        {
            var pais = (CodigoPais ?? string.Empty).Trim().TrimStart('0');
            return pais.Length == 0 || pais == CodigoPaisBrasil;
        }
    }
}
