/*
 * Holds a business partner's identity, address and contact data as unchecked strings. CNPJ and CPF
 * sit side by side, and NumeroImovel and StreetNo are separate properties; no code here chooses
 * between them.
 */
namespace GaldeZa.DI.DES.DesJundiai.Arquivo
{
    public class ParceiroDeNegocioDesJundiai
    {
        public string InscricaoMunicipal { get; set; }
        public string CNPJ { get; set; }
        public string Nome { get; set; }
        public string CPF { get; set; }
        public string Logradouro { get; set; }
        public string NumeroImovel { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public string Pais { get; set; }
        public string Estado { get; set; }
        public string CEP { get; set; }
        public string Telefone { get; set; }
        public string Email { get; set; }
        public string SitEspResp { get; set; }
        public string SimplesNacional { get; set; }
        public string StreetNo { get; set; }
        public string TipoLogradouro { get; set; }
    }
}
