using System.Collections.Generic;
using GaldeZa.Dominio.Sbo.Empresas;

namespace GaldeZa.Dominio.Sbo.Parceiros
{
    /// <summary>
    /// Parceiro de negócios do SAP Business One (OCRD) com a sua identificação fiscal (CRD7) e os campos de usuário pedidos.
    /// </summary>
    public class ParceiroDoSap
    {
        public string CardCode { get; set; }
        public string CardName { get; set; }
        public string CardType { get; set; }
        public string DebPayAcct { get; set; }
        public IdentificadorFiscalDoParceiro IdentificadorFiscalDoParceiro { get; set; }
        public Dictionary<string, object> CamposDeUsuario { get; set; } = new Dictionary<string, object>();
    }

    public class IdentificadorFiscalDoParceiro
    {
        public string TaxId0 { get; set; }
        public string TaxId1 { get; set; }
        public string TaxId3 { get; set; }
        public string TaxId4 { get; set; }
        public int? CNAEId { get; set; }
    }

    public interface ITodosOsParceirosDoSap
    {
        ParceiroDoSap ObterComCampoDeUsuario(IEmpresaDoSap empresa, string cardCode, params string[] camposDeUsuario);

        /// <summary>O nome de cada parceiro da empresa, pelo código.</summary>
        System.Collections.Generic.Dictionary<string, string> ObterMapeamentoParceiros(string companyDb);
    }

    public interface IServicoDeParceirosDoSap
    {
        IEnumerable<ParceiroDoSap> ObterPor(IEmpresaDoSap empresa, string cardCode);
    }
}
