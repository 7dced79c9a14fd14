using GaldeZa.Dominio.Sbo.Empresas;

namespace GaldeZa.Dominio.Sbo.Localizacoes
{
    /// <summary>Município do cadastro do SAP Business One (OCNT): código, nome, UF e código IBGE.</summary>
    public class MunicipioDoSap
    {
        public int AbsId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string State { get; set; }
        public string IbgeCode { get; set; }
    }

    public interface ITodosOsMunicipiosDoSap
    {
        /// <summary>O município com o código IBGE na empresa do SAP Business One; nulo se não há.</summary>
        MunicipioDoSap ObterPor(IEmpresaDoSap empresa, string codigoIbge);
    }
}
