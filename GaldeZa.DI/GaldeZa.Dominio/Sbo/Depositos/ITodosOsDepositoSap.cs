using System.Collections.Generic;

namespace GaldeZa.Dominio.Sbo.Depositos
{
    public interface ITodosOsDepositoSap
    {
        /// <summary>O nome de cada depósito da empresa, pelo código.</summary>
        Dictionary<string, string> ObterMapeamentoDepositos(string companyDb);
    }
}
