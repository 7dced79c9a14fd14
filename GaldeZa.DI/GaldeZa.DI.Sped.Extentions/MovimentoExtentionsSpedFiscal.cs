/*
 * Extension filters over sequences of fiscal movements and ECF records, each a lazy Where or a
 * call to another filter, so nothing runs until the result is enumerated and filters can be
 * chained in any order. DI numbers come from two places, the DIsLinha list and the free-text
 * NumeroDI field, and are merged into one distinct list; SomenteComDI and PossuiDI both rely on
 * that list. The Z-reduction overloads match movements, ECF items and ECF taxes to the reduction's
 * Codigo, each through its own key field. ProgressoParaleloSeForHana runs a per-establishment
 * action in parallel only when the caller allows it and the connection is HANA.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Obberel.DI;
using GaldeZa.DI.ImpressoraFiscal;

namespace GaldeZa.DI.Sped.Extentions
{
    /// <summary>Filtros dos movimentos que o FiscalStore e os registros do SPED Fiscal aplicam.</summary>
    public static class MovimentoExtentionsSpedFiscal
    {
        /// <summary>
        /// NumeroDI may hold several DI numbers joined by any of these separators; for example
        /// "123; 456|123" splits into "123", " 456" and "123", which trimming and Distinct reduce
        /// to "123" and "456".
        /// </summary>
        private static readonly char[] SeparadoresDI = { ',', ';', '|' };

        /// <summary>
        /// A whitespace-only observation counts as absent, so movements whose field holds only
        /// spaces are dropped.
        /// </summary>
        public static IEnumerable<Movimento> SomenteComObservacoesComplementar(this IEnumerable<Movimento> movimentos) =>
            movimentos.Where(c => !string.IsNullOrWhiteSpace(c.ObservacaoComplementar));

        public static IEnumerable<Movimento> SomenteComObservacoesLancamentoFiscal(this IEnumerable<Movimento> movimentos) =>
            movimentos.Where(c => !string.IsNullOrWhiteSpace(c.ObservacaoLancamentoFiscal));

        public static IEnumerable<Movimento> SomenteComCodigoInfAdicional(this IEnumerable<Movimento> movimentos) =>
            movimentos.Where(c => !string.IsNullOrWhiteSpace(c.CodigoInfAdicional));

        public static IEnumerable<Movimento> SomenteExtrangeiros(this IEnumerable<Movimento> movimentos) => movimentos.Where(c => c.IsExtrangeiro());

        public static IEnumerable<Movimento> SomenteSemMovimentoEcf(this IEnumerable<Movimento> movimentos) => movimentos.Where(c => !c.IsMovimentoEcf());

        /// <summary>
        /// Kept only when the issuer indicator is exactly Terceiros; EmissaoPropria below is the
        /// matching filter for own issue.
        /// </summary>
        public static IEnumerable<Movimento> EmisaoTerceiros(this IEnumerable<Movimento> movimentos) =>
            movimentos.Where(c => c.IndicadorEmitente == IndicadorEmitenteEnum.Terceiros);

        public static IEnumerable<Movimento> EmissaoPropria(this IEnumerable<Movimento> movimentos) =>
            movimentos.Where(c => c.IndicadorEmitente == IndicadorEmitenteEnum.EmissaoPropria);

        public static IEnumerable<Movimento> SomenteEstabelecimento(this IEnumerable<Movimento> movimentos, int estabelecimento) =>
            movimentos.Where(c => c.Entidade == estabelecimento);

        /// <summary>
        /// Codigo is read when this method is called, not when the result is enumerated, so a null
        /// establishment fails at once.
        /// </summary>
        public static IEnumerable<Movimento> SomenteEstabelecimento(this IEnumerable<Movimento> movimentos, Models.Estabelecimento estabelecimento) =>
            movimentos.SomenteEstabelecimento(estabelecimento.Codigo);

        /// <summary>
        /// The DI list is rebuilt for every movement on every enumeration, and Any stops at the
        /// first non-empty number.
        /// </summary>
        public static IEnumerable<Movimento> SomenteComDI(this IEnumerable<Movimento> movimentos) => movimentos.Where(c => c.ObterDIsDoMovimento().Any());

        public static bool PossuiDI(this Movimento movimento) => movimento.ObterDIsDoMovimento().Any();

        /// <summary>
        /// FinalidadeDoc must equal one of the given values exactly; no trimming or case folding is
        /// applied.
        /// </summary>
        public static IEnumerable<Movimento> SomenteFinalidades(this IEnumerable<Movimento> movimentos, params string[] finalidades) =>
            movimentos.Where(c => finalidades.Contains(c.FinalidadeDoc));

        /// <summary>Os não cancelados e também os de situação cancelada (02, 03), que o C100 informa sem valores.</summary>
        public static IEnumerable<Movimento> SomenteNaoCanceladosMenosOComSituacaoCancelada(this IEnumerable<Movimento> movimentos) =>
            movimentos.Where(c => !c.IsCancelado || c.Situacao == "02" || c.Situacao == "03");

        /// <summary>Do leiaute 017 em diante os documentos denegados (04) e as numerações inutilizadas (05) não são informados.</summary>
        public static IEnumerable<Movimento> SomenteMovimentosValidosAPartirDoLayout(this IEnumerable<Movimento> movimentos, Enum versaoLayout) =>
            Convert.ToInt32(versaoLayout) >= 17 ? movimentos.Where(c => c.Situacao != "04" && c.Situacao != "05") : movimentos;

        /// <summary>
        /// The same reduction Codigo is compared against ReducaoZId here, MovEcfId for items and
        /// MovECF for taxes.
        /// </summary>
        public static IEnumerable<Movimento> SomenteReducaoZ(this IEnumerable<Movimento> movimentos, ReducaoZ reducaoZ) =>
            movimentos.Where(c => c.ReducaoZId == reducaoZ.Codigo);

        public static IEnumerable<MovEcfItem> SomenteReducaoZ(this IEnumerable<MovEcfItem> itens, ReducaoZ reducaoZ) =>
            itens.Where(c => c.MovEcfId == reducaoZ.Codigo);

        public static IEnumerable<MovEcfImposto> SomenteReducaoZ(this IEnumerable<MovEcfImposto> impostos, ReducaoZ reducaoZ) =>
            impostos.Where(c => c.MovECF == reducaoZ.Codigo);

        /// <summary>
        /// Either tax being nonzero keeps the item, negative values included.
        /// </summary>
        public static IEnumerable<MovEcfItem> SomenteComPisOuCofins(this IEnumerable<MovEcfItem> itens) =>
            itens.Where(c => c.ValorPis != 0 || c.ValorCofins != 0);

        /// <summary>As DIs da linha: as lidas dos importers (DIsLinha) e as do campo NumeroDI, que pode trazer várias separadas.</summary>
        public static IEnumerable<string> ObterDIsDoMovimento(this Movimento movimento) =>
            (movimento.DIsLinha ?? Enumerable.Empty<string>())
                .Concat((movimento.NumeroDI ?? string.Empty).Split(SeparadoresDI))
                .Select(di => di.Trim())
                .Where(di => di.Length > 0)
                .Distinct();

        /// <summary>Texto da informação complementar da DI de ordem <paramref name="ordem"/> (0450 / C110).</summary>
        public static string ObterTextoOrdemDI(this int ordem) => $"DECLARACAO DE IMPORTACAO {ordem}";

        /// <summary>Cada estabelecimento em paralelo quando o banco é SAP HANA (e a entidade o permite); no SQL Server, um a um.</summary>
        public static void ProgressoParaleloSeForHana(this IEnumerable<int> estabelecimentos, bool processamentoSimultaneo, Action<int> acao)
        {
            // Parallel.ForEach gives no order and calls acao concurrently, so acao must tolerate
            // concurrent calls; the sequential branch keeps the order of the sequence.
            if (processamentoSimultaneo && Connection.Instance.IsHana)
                Parallel.ForEach(estabelecimentos, acao);
            else
                foreach (var estabelecimento in estabelecimentos)
                    acao(estabelecimento);
        }

        /// <summary>
        /// Passes true for simultaneous processing, so only the HANA check decides between parallel
        /// and sequential.
        /// </summary>
        public static void ProgressoParaleloSeForHana(this IEnumerable<int> estabelecimentos, Action<int> acao) =>
            estabelecimentos.ProgressoParaleloSeForHana(true, acao);
    }
}
