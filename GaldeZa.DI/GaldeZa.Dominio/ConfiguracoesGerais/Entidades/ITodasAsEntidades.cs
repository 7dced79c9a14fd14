using System.Collections.Generic;

namespace GaldeZa.Dominio.ConfiguracoesGerais.Entidades
{
    public interface ITodasAsEntidades
    {
        Entidade ObterPorId(int id);

        List<Entidade> ObterTodas();

        List<Entidade> ObterTodosPorId(IEnumerable<int> ids);

        /// <summary>A matriz e as filiais consolidadas por ela.</summary>
        List<Entidade> ObterPorMatriz(int matrizId);
    }
}
