using System;
using System.Collections.Generic;

namespace GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Models.BlocoI
{
    /// <summary>Uma receita do bloco I (tabela PisCofinsReceitaBlocoI): o código, o registro e o campo que ela detalha.</summary>
    public class PisCofinsReceitaBlocoILinqModel
    {
        public int Id { get; set; }
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public DateTime DataInicio { get; set; }
        public string Registro { get; set; }
        public int NumeroCampo { get; set; }
    }
}

namespace GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Configuracoes.BlocoI
{
    using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Models.BlocoI;

    /// <summary>As receitas do bloco I cadastradas.</summary>
    public interface ITodasAsReceitasBlocoI
    {
        List<PisCofinsReceitaBlocoILinqModel> ObterTodas();
        void Incluir(params PisCofinsReceitaBlocoILinqModel[] receitas);
        void Atualizar(params PisCofinsReceitaBlocoILinqModel[] receitas);
        void Remover(params PisCofinsReceitaBlocoILinqModel[] receitas);
    }
}
