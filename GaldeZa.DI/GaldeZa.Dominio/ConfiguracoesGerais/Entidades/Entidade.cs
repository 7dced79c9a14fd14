using GaldeZa.Dominio.Sbo.Empresas;

namespace GaldeZa.Dominio.ConfiguracoesGerais.Entidades
{
    /// <summary>
    /// Entidade (estabelecimento) configurada no produto, como os repositórios a leem da tabela Entidade.
    /// Cada entidade aponta para a empresa do SAP Business One (CompanyDb) de onde vêm os seus documentos.
    /// </summary>
    public class Entidade : IEmpresaDoSap
    {
        public int ID { get; set; }
        public string RazaoSocial { get; set; }
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string IE { get; set; }
        public string IM { get; set; }
        public string UF { get; set; }
        public int Municipio { get; set; }
        public string MunicipioCodigoIBGE { get; set; }
        public int TipoEndereco { get; set; }
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string CEP { get; set; }
        public string FoneDDD { get; set; }
        public string Fone { get; set; }
        public string Email { get; set; }
        public int PartnerTelephoneId { get; set; }
        public int BusinessPlaceId { get; set; }
        public string CompanyDb { get; set; }
        public int MatrizConsolidadora { get; set; }
        /// <summary>Se a natureza da receita dos itens vem da inscrição por CST em vez do cadastro do item.</summary>
        public bool ConsiderarNaturezaPorCst { get; set; }
    }
}
