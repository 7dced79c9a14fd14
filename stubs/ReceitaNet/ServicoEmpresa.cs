// Substituto da biblioteca ReceitaNet (consulta do CNPJ na Receita), fora do primeiro commit: só o que o
// ServicoDeCadastroDeEntiades chama, pela BrasilAPI no endereço da configuração EnderecoBrasilApi.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using RestSharp;
using ReceitaNet.Dominio.Empresas;

namespace ReceitaNet.Dominio.Empresas
{
    /// <summary>Serviço web que responde pelo cadastro do CNPJ na Receita.</summary>
    public enum WebServiceEmpresaEnum
    {
        BrasilAPI
    }

    /// <summary>Sócio da empresa no cadastro da Receita (quadro de sócios e administradores).</summary>
    public class SocioEmpresa
    {
        public string Nome { get; set; }
    }

    /// <summary>Empresa como a Receita a cadastra pelo CNPJ.</summary>
    public class Empresa
    {
        public string CNPJ { get; set; }
        public string RazaoSocial { get; set; }
        public string Fantasia { get; set; }
        public string UF { get; set; }
        public string Bairro { get; set; }
        public string CEP { get; set; }
        public string Logradouro { get; set; }
        public string Complemento { get; set; }
        public string Telefone { get; set; }
        public string Email { get; set; }
        public List<SocioEmpresa> SociosEmpresas { get; set; } = new List<SocioEmpresa>();
    }
}

namespace ReceitaNet.Servicos
{
    /// <summary>
    /// Consulta o CNPJ no serviço web escolhido: a BrasilAPI (GET api/cnpj/v1/{cnpj}), no endereço da configuração
    /// EnderecoBrasilApi. Devolve null quando o serviço não acha a empresa.
    /// </summary>
    public class ServicoEmpresa
    {
        private readonly WebServiceEmpresaEnum _servico;

        public ServicoEmpresa(WebServiceEmpresaEnum servico)
        {
            _servico = servico;
        }

        public Empresa ObterDadosEmpresa(string cnpj)
        {
            var endereco = System.Configuration.ConfigurationManager.AppSettings["EnderecoBrasilApi"] ?? "https://brasilapi.com.br";
            var resposta = new RestClient(endereco).Execute(new RestRequest("api/cnpj/v1/" + cnpj, Method.GET));
            if (!resposta.IsSuccessful) return null;

            var json = JObject.Parse(resposta.Content);
            return new Empresa
            {
                CNPJ = (string)json["cnpj"],
                RazaoSocial = (string)json["razao_social"],
                Fantasia = (string)json["nome_fantasia"],
                UF = (string)json["uf"],
                Bairro = (string)json["bairro"],
                CEP = (string)json["cep"],
                Logradouro = (string)json["logradouro"],
                Complemento = (string)json["complemento"],
                Telefone = (string)json["ddd_telefone_1"],
                Email = (string)json["email"],
                SociosEmpresas = (json["qsa"] as JArray ?? new JArray()).Select(s => new SocioEmpresa { Nome = (string)s["nome_socio"] }).ToList()
            };
        }
    }
}
