/*
 * Collects the items and the operation natures that the period's movement actually uses. Both item
 * properties strip the energy-supply CFOP and situations 02–05 from Movimentos: ConverterItems
 * excludes the models without 0200, and ItensNaoListadosRegistro0200 keeps only those models.
 * ItensDosEstabelecimentos then reads the Itens rows for the establishments' computer prefixes and
 * keeps those whose (establishment, item) pair is in that movement or whose item is in a given
 * extra set. LoadNatruezas fills NaturezasOperacoes from each establishment's repository, keeping
 * the natures used by outgoing notes.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes
{
    public partial class ContribStore
    {
        private static readonly string[] SituacoesDeNotaDeSaida = { "02", "03", "04", "05" };
        private static readonly string[] ModelosSemRegistro0200 = { "57", "67", "06", "29", "28" };

        /// <summary>
        /// Os itens que AtualizarItens gerou (tabela Itens) para os estabelecimentos, o usuário e a máquina, que estão
        /// no movimento (fora o fornecimento de energia, as notas de saída canceladas e afins e os modelos sem 0200) ou
        /// nos F100: os itens do registro 0200.
        /// </summary>
        private IEnumerable<ItemContrib> ConverterItems
        {
            get
            {
                var movimentos = Movimentos
                    .SomenteSemCfops(ConstsPisCofins.CfopFornecimentoEnergia)
                    .SomenteSituacoesDiferentes(SituacoesDeNotaDeSaida)
                    .SomenteSemModelos(ModelosSemRegistro0200);
                // Items named in F100 records are kept even with no movement, and null F100Records
                // counts as none.
                var noF100 = new HashSet<string>((F100Records ?? new List<PisCofinsF100>()).Select(f => f.ItemCode));
                return ItensDosEstabelecimentos(movimentos, noF100);
            }
        }

        /// <summary>Os itens do movimento dos modelos sem 0200, que a contribuição previdenciária (bloco P) ainda lê.</summary>
        private IEnumerable<ItemContrib> ItensNaoListadosRegistro0200
        {
            get
            {
                var movimentos = Movimentos
                    .SomenteSemCfops(ConstsPisCofins.CfopFornecimentoEnergia)
                    .SomenteSituacoesDiferentes(SituacoesDeNotaDeSaida)
                    .SomenteModelos(ModelosSemRegistro0200);
                // An empty extra set means only items that appear in the movement of these models
                // are returned.
                return ItensDosEstabelecimentos(movimentos, new HashSet<string>());
            }
        }

        /// <summary>As naturezas de operação (utilizações) dos estabelecimentos que as notas de saída do movimento usam.</summary>
        private void LoadNatruezas()
        {
            var modelosDeSaida = new[] { "01", "1B", "04", "55", "65" };
            var naturezas = new List<Natureza>();
            var matrizDoEstabelecimento = new Dictionary<int, int>();

            foreach (var estabelecimento in Estabelecimentos)
            {
                var doEstabelecimento = _naturezaRepository.GetAll(estabelecimento.Codigo) ?? new List<Natureza>();
                // Only establishments bookkept through their parent get remapped later; the rest
                // keep their own id.
                if (estabelecimento.EscrituracaoMatrizContribuicoes)
                    matrizDoEstabelecimento[estabelecimento.Codigo] = estabelecimento.MatrizConsolidadora;
                naturezas.AddRange(doEstabelecimento);
            }

            // The key is (nature code, establishment); a Utilizacao that does not parse as an
            // integer becomes -1. The distinct pairs are fetched with ToList before the tuple is
            // built, so the tuple step runs in memory.
            var usadas = new HashSet<(int, int)>(Movimentos
                .SomenteModelos(modelosDeSaida)
                .SomenteSituacoesDiferentes(SituacoesDeNotaDeSaida)
                .SomenteSemCfops(ConstsPisCofins.CfopFornecimentoEnergia)
                .Select(m => new { m.Utilizacao, m.Entidade }).Distinct().ToList()
                .Select(m => (int.TryParse(m.Utilizacao, out var codigo) ? codigo : -1, m.Entidade)));

            // A nature is matched against the movement under its own establishment id, and only
            // then moved to the parent. Grouping then merges copies, so two branches with code 5
            // "Venda" and parent 1 yield one entry for establishment 1.
            NaturezasOperacoes = naturezas
                .Where(c => usadas.Contains((c.Codigo, c.EstabecimentoId)))
                .Select(c =>
                {
                    if (matrizDoEstabelecimento.TryGetValue(c.EstabecimentoId, out var matriz))
                        c.EstabecimentoId = matriz;
                    return c;
                })
                .GroupBy(c => new { c.EstabecimentoId, c.Codigo, c.Descricao })
                .Select(c => new Natureza { Codigo = c.Key.Codigo, Descricao = c.Key.Descricao, EstabecimentoId = c.Key.EstabecimentoId })
                .ToList();
        }

        private IEnumerable<ItemContrib> ItensDosEstabelecimentos(IQueryable<MovimentoContrib> movimentos, HashSet<string> outrosItens)
        {
            // Each computer prefix maps back to its establishment code; ToDictionary throws if two
            // codes give the same prefix.
            var estabelecimentoDoComputador = (CodigoDosEstabelecimentos ?? new int[0]).ToDictionary(c => c.PrefixoComUsuarioEMaquina(), c => c);
            var computadores = estabelecimentoDoComputador.Keys.ToArray();
            var noMovimento = new HashSet<(int, string)>(movimentos.Select(m => new { m.Entidade, m.Item }).Distinct().ToList()
                .Select(m => (m.Entidade, m.Item)));

            // The prefix filter runs in the database, and the pair check runs in memory after
            // ToList. The result is lazy, so EstabelecimentoId is set on each item only as the
            // caller enumerates it.
            return ObterTabela<ItemContrib>(ObterDataConnectionFromThread(), DBTaxOne.DBName(), "Itens")
                .Where(i => computadores.Contains(i.Computador))
                .ToList()
                .Where(i => noMovimento.Contains((estabelecimentoDoComputador[i.Computador], i.Item)) || outrosItens.Contains(i.Item))
                .Select(i =>
                {
                    i.EstabelecimentoId = estabelecimentoDoComputador[i.Computador];
                    return i;
                });
        }
    }
}
