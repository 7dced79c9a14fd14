namespace GaldeZa.Dominio.Contexto
{
    /// <summary>Nomes dos bancos de dados com que o produto trabalha: o do próprio produto (addon) e o da empresa do SAP Business One.</summary>
    public interface IDbConnectionString
    {
        string BancoDoAddon { get; }

        string BancoDeDadosDoAddon { get; }
    }
}
