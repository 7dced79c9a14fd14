/*
 * Builds the participant lists for three origins: F100 partners absent from the establishment's
 * movement, F100 partners present in it, and 1011 partners found in neither. Each builder collects
 * (establishment, CardCode) pairs from the movement set and the records. It then calls
 * ParceirosDosEstabelecimentos, which loads the user's partner records once and returns one copy
 * per establishment that cites them.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes
{
    public partial class ContribStore
    {
        /// <summary>Os parceiros dos F100 do estabelecimento que não estão no movimento dele (0150 "presentes apenas no F100").</summary>
        private IQueryable<Participante> ParticipantesComOrigemNoF100(DataConnection dc, IQueryable<Participante> tbParticipantes)
        {
            // Because the same set and the same test are applied with opposite signs, each
            // non-empty F100 pair falls into exactly one of the two F100 queries.
            var noMovimento = ParticipantesDoMovimentoPorEstabelecimento();
            var chaves = (F100Records ?? new List<PisCofinsF100>())
                .Where(f => !string.IsNullOrEmpty(f.CardCode) && !noMovimento.Contains((f.EntidadeId, f.CardCode)))
                .Select(f => (f.EntidadeId, f.CardCode));
            return ParceirosDosEstabelecimentos(tbParticipantes, chaves);
        }

        /// <summary>Os parceiros dos F100 do estabelecimento que também estão no movimento dele.</summary>
        private IQueryable<Participante> ObterQueryParticipanteF100NoMovimento(DataConnection dc, IQueryable<Participante> tbParticipantes)
        {
            var noMovimento = ParticipantesDoMovimentoPorEstabelecimento();
            var chaves = (F100Records ?? new List<PisCofinsF100>())
                .Where(f => !string.IsNullOrEmpty(f.CardCode) && noMovimento.Contains((f.EntidadeId, f.CardCode)))
                .Select(f => (f.EntidadeId, f.CardCode));
            return ParceirosDosEstabelecimentos(tbParticipantes, chaves);
        }

        /// <summary>Os parceiros dos 1011 (processos referenciados) que não estão no movimento nem nos F100 do estabelecimento.</summary>
        private IQueryable<Participante> ObterQueryParticipante1011(DataConnection dc, IQueryable<Participante> tbParticipantes)
        {
            var jaDeclarados = ParticipantesDoMovimentoPorEstabelecimento();
            // F100 pairs join the movement pairs here, so a 1011 partner is listed only when
            // neither source has already declared it for that establishment.
            jaDeclarados.UnionWith((F100Records ?? new List<PisCofinsF100>()).Select(f => (f.EntidadeId, f.CardCode)));
            var chaves = (ProcessoReferenciados ?? new List<ProcessosReferenciado.ProcessoReferenciado>())
                .SelectMany(p => p.Registros1011)
                .Where(r => !string.IsNullOrEmpty(r.CardCode) && !jaDeclarados.Contains((r.EntidadeId, r.CardCode)))
                .Select(r => (r.EntidadeId, r.CardCode));
            return ParceirosDosEstabelecimentos(tbParticipantes, chaves);
        }

        private HashSet<(int, string)> ParticipantesDoMovimentoPorEstabelecimento()
        {
            // Distinct runs inside the query before ToList, so only unique pairs are fetched, and
            // the HashSet then gives fast Contains checks.
            return new HashSet<(int, string)>(Movimentos.Select(m => new { m.Entidade, m.Participante }).Distinct().ToList()
                .Select(m => (m.Entidade, m.Participante)));
        }

        /// <summary>O cadastro (tabela Parceiros do usuário) de cada parceiro, uma vez por estabelecimento que o cita.</summary>
        private IQueryable<Participante> ParceirosDosEstabelecimentos(IQueryable<Participante> tbParticipantes, IEnumerable<(int EntidadeId, string CardCode)> chaves)
        {
            var porEstabelecimento = chaves.Distinct().ToList();
            var cardCodes = porEstabelecimento.Select(c => c.CardCode).Distinct().ToList();
            // Grouping by CardCode and taking First keeps one record when several rows share a
            // code, which keeps ToDictionary from failing on a duplicate key.
            var cadastros = tbParticipantes.Where(p => p.Usuario == _usuarioDoSapConectado && cardCodes.Contains(p.CardCode)).ToList()
                .GroupBy(p => p.CardCode).ToDictionary(g => g.Key, g => g.First());

            // Pairs whose CardCode has no record for the connected user are dropped silently.
            return porEstabelecimento
                .Where(c => cadastros.ContainsKey(c.CardCode))
                .Select(c =>
                {
                    var cadastro = cadastros[c.CardCode];
                    // MemberwiseClone makes a shallow copy, so setting EstabelecimentoId on one
                    // copy leaves the cached record and the other copies unchanged. For example,
                    // C001 cited by establishments 1 and 2 yields two copies, with
                    // EstabelecimentoId 1 and 2.
                    var participante = (Participante)cadastro.GetType().GetMethod("MemberwiseClone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(cadastro, null);
                    participante.EstabelecimentoId = c.EntidadeId;
                    return participante;
                })
                .AsQueryable();
        }
    }
}
