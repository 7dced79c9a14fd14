namespace GaldeZa.Dominio.SpedFiscal
{
    /// <summary>Parceiro (CardCode) que a geração do SPED Fiscal filtra, por usuário e computador.</summary>
    public class TabelaFiltroCardCode
    {
        public string CardCode { get; set; }
        public int Usuario { get; set; }
        public string Computador { get; set; }
    }

    /// <summary>CNPJ de participante que a geração do SPED Fiscal filtra, por usuário e computador.</summary>
    public class TabelaFiltroCnpj
    {
        public string CNPJ { get; set; }
        public int Usuario { get; set; }
        public string Computador { get; set; }
    }

    public interface ITodosOsFiltrosCardCode
    {
        /// <summary>Troca os filtros do usuário e computador pelos informados.</summary>
        void Incluir(TabelaFiltroCardCode[] filtros, int usuario, string computador);
    }

    public interface ITodosOsFiltrosCnpj
    {
        void Incluir(TabelaFiltroCnpj[] filtros, int usuario, string computador);
    }
}
