using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes
{
    public static class MovimentoContribEstabelecimentoExtentions
    {
        /// <summary>Os movimentos de um só estabelecimento (a forma de SomenteEstabelecimentos que os registros chamam).</summary>
        public static IQueryable<MovimentoContrib> SomenteEstabelecimento(this IQueryable<MovimentoContrib> movimentos, GaldeZa.DI.Sped.Models.Estabelecimento estabelecimento)
        {
            return movimentos.SomenteEstabelecimentos(new[] { estabelecimento.Codigo });
        }

        /// <summary>A forma de SomenteComCst que os registros M400/M800 chamam sobre a lista do regime de caixa.</summary>
        public static IQueryable<MovimentoReceitaCaixa> SomenteComCst(this IEnumerable<MovimentoReceitaCaixa> movimentos, params string[] csts)
        {
            return movimentos.AsQueryable().SomenteComCst(csts);
        }
    }
}
