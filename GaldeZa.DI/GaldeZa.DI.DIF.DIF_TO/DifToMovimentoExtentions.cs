/*
 * Sorts CFOP movements into groups by the last three digits of their code, and sums nothing
 * itself. Each public method first narrows the sequence to entries or exits, using SomenteEntradas
 * or SomenteSaidas, and then keeps the movements whose group number is in one of the static
 * arrays. The "outras" methods keep what falls in none of that side's arrays. All queries are
 * deferred LINQ, so the CFOP is parsed again each time a result is enumerated. Checked range by
 * range, no group number sits in two arrays of the same side, so an entry or exit lands in at most
 * one group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.DIF.DIF_TO
{
    /// <summary>
    /// Grupos do movimento pelos quais os segmentos C e E da DIF-TO somam as entradas e as saídas, pelos grupos da
    /// tabela de CFOP (os três últimos dígitos; o primeiro dá a origem ou o destino), e o detalhamento das outras
    /// entradas e saídas (segmento K): as que não caem em nenhum grupo.
    /// </summary>
    public static class DifToMovimentoExtentions
    {
        /// <summary>
        /// Each array lists every group number in its ranges, ends included. For example, Compras
        /// holds 101 to 126 (26 values) plus 401 to 403, which makes 29 values.
        /// </summary>
        private static readonly int[] Compras = Faixas((101, 126), (401, 403));
        private static readonly int[] Transferencias = Faixas((151, 159), (408, 409));
        /// <summary>
        /// The two devolução arrays overlap with each other. Sales returns are only tested against
        /// entries and purchase returns only against exits, so one movement never meets both.
        /// </summary>
        private static readonly int[] DevolucoesDeVendas = Faixas((201, 209), (410, 411), (503, 504), (553, 553), (660, 662));
        private static readonly int[] DevolucoesDeCompras = Faixas((201, 210), (410, 413), (503, 503), (553, 553), (556, 556), (660, 662));
        /// <summary>
        /// Vendas repeats most of the Compras numbers. The two never compete because one is applied
        /// to exits and the other to entries.
        /// </summary>
        private static readonly int[] Vendas = Faixas((101, 125), (401, 405));
        private static readonly int[] EnergiaEletrica = Faixas((251, 258));
        private static readonly int[] Comunicacoes = Faixas((301, 307));
        private static readonly int[] Transportes = Faixas((351, 360), (931, 932));
        /// <summary>
        /// AtivoPermanente and MaterialConsumo serve entries. Exits use their own narrower arrays,
        /// SaidasAtivoPermanente and SaidasMaterialConsumo.
        /// </summary>
        private static readonly int[] AtivoPermanente = Faixas((551, 551), (406, 406));
        private static readonly int[] MaterialConsumo = Faixas((556, 556), (407, 407));
        private static readonly int[] SaidasAtivoPermanente = Faixas((551, 552));
        private static readonly int[] SaidasMaterialConsumo = Faixas((557, 557));

        /// <summary>
        /// Expands each inclusive pair with Enumerable.Range(start, end − start + 1). A pair such
        /// as (553, 553) yields the single value 553.
        /// </summary>
        private static int[] Faixas(params (int Inicio, int Fim)[] faixas) =>
            faixas.SelectMany(f => Enumerable.Range(f.Inicio, f.Fim - f.Inicio + 1)).ToArray();

        /// <summary>
        /// Returns the three digits after the first one of a four-digit CFOP, with dots removed, or
        /// 0 when that is not possible. For example, "2.102" becomes "2102" and then 102. A null
        /// code, a code of any other length or non-numeric digits give 0.
        /// </summary>
        private static int Grupo(Movimento movimento)
        {
            var cfop = (movimento.Cfop ?? string.Empty).Replace(".", string.Empty);
            // Group 0 is in no array, so a movement with a missing or malformed CFOP fails every
            // group filter and only shows up in SomenteOutrasEntradas or SomenteOutrasSaidas.
            return cfop.Length == 4 && int.TryParse(cfop.Substring(1), out var grupo) ? grupo : 0;
        }

        /// <summary>
        /// Uses a linear Contains over the array for every movement.
        /// </summary>
        private static IEnumerable<Movimento> DoGrupo(IEnumerable<Movimento> movimentos, int[] grupo) => movimentos.Where(c => grupo.Contains(Grupo(c)));

        public static IEnumerable<Movimento> SomenteCompras(this IEnumerable<Movimento> movimentos) => DoGrupo(movimentos.SomenteEntradas(), Compras);

        public static IEnumerable<Movimento> SomenteTransferenciasEntradas(this IEnumerable<Movimento> movimentos) => DoGrupo(movimentos.SomenteEntradas(), Transferencias);

        /// <summary>Entradas de devolução de vendas.</summary>
        public static IEnumerable<Movimento> SomenteVendasCanceladas(this IEnumerable<Movimento> movimentos) => DoGrupo(movimentos.SomenteEntradas(), DevolucoesDeVendas);

        public static IEnumerable<Movimento> SomenteEntradasTransportes(this IEnumerable<Movimento> movimentos) => DoGrupo(movimentos.SomenteEntradas(), Transportes);

        public static IEnumerable<Movimento> SomenteEntradasComunicacoes(this IEnumerable<Movimento> movimentos) => DoGrupo(movimentos.SomenteEntradas(), Comunicacoes);

        public static IEnumerable<Movimento> SomenteEntradasEnergiaEletrica(this IEnumerable<Movimento> movimentos) => DoGrupo(movimentos.SomenteEntradas(), EnergiaEletrica);

        /// <summary>Entradas de outro estado de bens do ativo e de material de uso ou consumo, sobre as quais se paga o diferencial de alíquota.</summary>
        public static IEnumerable<Movimento> SomenteDiferencialAliquota(this IEnumerable<Movimento> movimentos) =>
            DoGrupo(movimentos.SomenteEntradas(), AtivoPermanente.Concat(MaterialConsumo).ToArray()).Where(c => c.Cfop.StartsWith("2"));

        public static IEnumerable<Movimento> SomenteComprasAtivosPermanentes(this IEnumerable<Movimento> movimentos) => DoGrupo(movimentos.SomenteEntradas(), AtivoPermanente);

        public static IEnumerable<Movimento> SomenteComprasMaterialConsumo(this IEnumerable<Movimento> movimentos) => DoGrupo(movimentos.SomenteEntradas(), MaterialConsumo);

        /// <summary>Entradas que não caem em nenhum grupo das entradas.</summary>
        public static IEnumerable<Movimento> SomenteOutrasEntradas(this IEnumerable<Movimento> movimentos)
        {
            // Lists every group array used by the entry methods above. A new entry group must be
            // added here too, or its movements will also be counted as other entries.
            var grupos = Compras.Concat(Transferencias).Concat(DevolucoesDeVendas).Concat(Transportes).Concat(Comunicacoes)
                .Concat(EnergiaEletrica).Concat(AtivoPermanente).Concat(MaterialConsumo).ToArray();
            return movimentos.SomenteEntradas().Where(c => !grupos.Contains(Grupo(c)));
        }

        /// <summary>
        /// Returns exactly the result of SomenteOutrasEntradas.
        /// </summary>
        public static IEnumerable<Movimento> SomenteOutrasEntradasDIFTO(this IEnumerable<Movimento> movimentos) => movimentos.SomenteOutrasEntradas();

        public static IEnumerable<Movimento> SomenteVendas(this IEnumerable<Movimento> movimentos) => DoGrupo(movimentos.SomenteSaidas(), Vendas);

        public static IEnumerable<Movimento> SomenteTransferenciasSaidas(this IEnumerable<Movimento> movimentos) => DoGrupo(movimentos.SomenteSaidas(), Transferencias);

        /// <summary>Saídas de devolução de compras.</summary>
        public static IEnumerable<Movimento> SomenteComprasCanceladas(this IEnumerable<Movimento> movimentos) => DoGrupo(movimentos.SomenteSaidas(), DevolucoesDeCompras);

        public static IEnumerable<Movimento> SomenteSaidasEnergiaEletrica(this IEnumerable<Movimento> movimentos) => DoGrupo(movimentos.SomenteSaidas(), EnergiaEletrica);

        public static IEnumerable<Movimento> SomenteSaidaComunicacoes(this IEnumerable<Movimento> movimentos) => DoGrupo(movimentos.SomenteSaidas(), Comunicacoes);

        public static IEnumerable<Movimento> SomenteSaidaSTransportes(this IEnumerable<Movimento> movimentos) => DoGrupo(movimentos.SomenteSaidas(), Transportes);

        public static IEnumerable<Movimento> SomenteSaidaAtivoPermanente(this IEnumerable<Movimento> movimentos) => DoGrupo(movimentos.SomenteSaidas(), SaidasAtivoPermanente);

        public static IEnumerable<Movimento> SomenteSaidaMaterialConsumo(this IEnumerable<Movimento> movimentos) => DoGrupo(movimentos.SomenteSaidas(), SaidasMaterialConsumo);

        /// <summary>Saídas que não caem em nenhum grupo das saídas.</summary>
        public static IEnumerable<Movimento> SomenteOutrasSaidas(this IEnumerable<Movimento> movimentos)
        {
            // This is the exit counterpart: every array used by the exit methods must appear here,
            // so that a movement counted in a group is left out of the other exits.
            var grupos = Vendas.Concat(Transferencias).Concat(DevolucoesDeCompras).Concat(EnergiaEletrica).Concat(Comunicacoes)
                .Concat(Transportes).Concat(SaidasAtivoPermanente).Concat(SaidasMaterialConsumo).ToArray();
            return movimentos.SomenteSaidas().Where(c => !grupos.Contains(Grupo(c)));
        }

        /// <summary>
        /// Returns exactly the result of SomenteOutrasSaidas.
        /// </summary>
        public static IEnumerable<Movimento> SomenteOutrasSaidasDIFTO(this IEnumerable<Movimento> movimentos) => movimentos.SomenteOutrasSaidas();

        /// <summary>Movimentos de participantes com inscrição estadual (nem vazia nem isenta).</summary>
        public static IEnumerable<Movimento> SomenteComInscricaoEstadual(this IEnumerable<Movimento> movimentos) =>
            movimentos.Where(c => !string.IsNullOrWhiteSpace(c.InscrEstadual) && !c.InscrEstadual.Trim().Equals("ISENTO", StringComparison.OrdinalIgnoreCase));
    }
}
