using System.Collections.Generic;
using GaldeZa.Dominio.Sbo.Empresas;

namespace GaldeZa.Dominio.Sbo.Parceiros
{
    /// <summary>O parceiro de negócios do código dado, como o lê o repositório dos parceiros do SAP Business One (nenhum se não existe).</summary>
    public class ServicoDeParceirosDoSap : IServicoDeParceirosDoSap
    {
        private readonly ITodosOsParceirosDoSap _parceiros;

        public ServicoDeParceirosDoSap(ITodosOsParceirosDoSap parceiros)
        {
            _parceiros = parceiros;
        }

        public IEnumerable<ParceiroDoSap> ObterPor(IEmpresaDoSap empresa, string cardCode)
        {
            var parceiro = _parceiros.ObterComCampoDeUsuario(empresa, cardCode);
            return parceiro == null ? new ParceiroDoSap[0] : new[] { parceiro };
        }
    }
}
