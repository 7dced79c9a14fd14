namespace GaldeZa.DI.Sped
{
    /// <summary>Participante (parceiro de negócio) dos documentos de um estabelecimento: registro 0150 e afins.</summary>
    public class Participante
    {
        /// <summary>Código do Brasil na tabela de países do BACEN.</summary>
        public const string CodigoPaisBrasil = "1058";

        public int EstabelecimentoId { get; set; }
        public string Codigo { get; set; }
        public string CodigoParticipante { get; set; }
        public string CardCode { get; set; }
        public string Nome { get; set; }
        public string Cnpj { get; set; }
        public string Cpf { get; set; }
        public string Ie { get; set; }
        public int IndicadorIe { get; set; }
        public string Im { get; set; }
        public string Suframa { get; set; }
        public string IdEstrangeiro { get; set; }
        public string CodigoPais { get; set; }
        public string CodigoMunicipio { get; set; }
        public string OrigemIbge { get; set; }
        public string NomeMunicipio { get; set; }
        public string State { get; set; }
        public string Cep { get; set; }
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string Email { get; set; }
        public string Fone1 { get; set; }
        public string Fone2 { get; set; }
        public string FoneFax { get; set; }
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
