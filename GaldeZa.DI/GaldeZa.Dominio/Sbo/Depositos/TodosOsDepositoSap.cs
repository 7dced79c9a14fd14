using System.Collections.Generic;

namespace GaldeZa.Dominio.Sbo.Depositos
{
    public interface ITodosOsDepositoSap
    {
        /// <summary>Código do depósito (WhsCode) para o nome (WhsName), de todos os depósitos da empresa.</summary>
        Dictionary<string, string> ObterMapeamentoDepositos(string companyDb);
    }

    /// <summary>Os depósitos da empresa do SAP Business One (OWHS), lidos pela conexão do programa.</summary>
    public class TodosOsDepositoSap : ITodosOsDepositoSap
    {
        public Dictionary<string, string> ObterMapeamentoDepositos(string companyDb) => LiteraisSql.Mapeamento(companyDb, "OWHS", "WhsCode", "WhsName");
    }
}
