/*
 * Narrows a sequence of Movimento by direction, CFOP, model, situation, state, tax values and
 * partner flags, each through a deferred LINQ Where, so the filters chain and nothing runs until
 * the result is enumerated. Several filters are built on others: the params overloads forward to
 * the IEnumerable overloads, the credit and social contribution filters reuse the entry and exit
 * filters, and every filter by CFOP origin goes through the private ComCfopIniciadoPor. The
 * lambdas capture the passed lists, so changing a list before enumeration changes the result.
 */
using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.Sped.Extentions
{
    /// <summary>
    /// Filtros dos movimentos fiscais que os registros aplicam: operação, CFOP (o primeiro dígito dá a
    /// origem ou o destino: 1/5 no estado, 2/6 em outro estado, 3/7 no exterior), modelo, situação e valores.
    /// </summary>
    public static class MovimentoExtentions
    {
        /// <summary>Código de ajuste de SP com mais de oito posições (tabela 5.3): o da CAT 66, que leva o CFOP na descrição.</summary>
        public static bool EhAjusteCat66SP(this string codigoAjusteSefaz) =>
            codigoAjusteSefaz != null && codigoAjusteSefaz.Length > 8 && codigoAjusteSefaz.StartsWith("SP");

        /// <summary>
        /// Tests only IndicadorOperacao and never reads the CFOP, unlike SomenteEntradasInternas
        /// and its siblings, which go by the CFOP's first digit.
        /// </summary>
        public static IEnumerable<Movimento> SomenteEntradas(this IEnumerable<Movimento> movimentos) =>
            movimentos.Where(c => c.IndicadorOperacao == IndicadorOperacaoEnum.Entrada);

        public static IEnumerable<Movimento> SomenteSaidas(this IEnumerable<Movimento> movimentos) =>
            movimentos.Where(c => c.IndicadorOperacao == IndicadorOperacaoEnum.Saida);

        /// <summary>Movimentos que dão crédito das contribuições: as entradas.</summary>
        public static IEnumerable<Movimento> SomenteCredito(this IEnumerable<Movimento> movimentos) => movimentos.SomenteEntradas();

        /// <summary>Movimentos sobre os quais se apura a contribuição social: as saídas.</summary>
        public static IEnumerable<Movimento> SomenteContribuicaoSocial(this IEnumerable<Movimento> movimentos) => movimentos.SomenteSaidas();

        /// <summary>
        /// The cast picks the IEnumerable overload; without it a string[] argument would bind back
        /// to this params method and call itself.
        /// </summary>
        public static IEnumerable<Movimento> SomenteComCfops(this IEnumerable<Movimento> movimentos, params string[] cfops) =>
            movimentos.SomenteComCfops((IEnumerable<string>)cfops);

        /// <summary>
        /// Contains walks cfops once for each movement with exact, case-sensitive string equality,
        /// so a lazy query passed here is re-run per movement, and "5102 " with a trailing space
        /// does not match "5102".
        /// </summary>
        public static IEnumerable<Movimento> SomenteComCfops(this IEnumerable<Movimento> movimentos, IEnumerable<string> cfops) =>
            movimentos.Where(c => cfops.Contains(c.Cfop));

        /// <summary>
        /// The negation keeps a movement whose Cfop is null or unlisted, so an empty list keeps
        /// everything, while SomenteComCfops with an empty list keeps nothing.
        /// </summary>
        public static IEnumerable<Movimento> SomenteSemCfops(this IEnumerable<Movimento> movimentos, params string[] cfops) =>
            movimentos.Where(c => !cfops.Contains(c.Cfop));

        /// <summary>
        /// Same cast as the CFOP overload, so the call reaches the IEnumerable version and does not
        /// recurse.
        /// </summary>
        public static IEnumerable<Movimento> SomenteModelos(this IEnumerable<Movimento> movimentos, params string[] modelos) =>
            movimentos.SomenteModelos((IEnumerable<string>)modelos);

        public static IEnumerable<Movimento> SomenteModelos(this IEnumerable<Movimento> movimentos, IEnumerable<string> modelos) =>
            movimentos.Where(c => modelos.Contains(c.Model));

        public static IEnumerable<Movimento> SomenteSemModelos(this IEnumerable<Movimento> movimentos, params string[] modelos) =>
            movimentos.Where(c => !modelos.Contains(c.Model));

        public static IEnumerable<Movimento> SomenteSituacoes(this IEnumerable<Movimento> movimentos, params string[] situacoes) =>
            movimentos.SomenteSituacoes((IEnumerable<string>)situacoes);

        public static IEnumerable<Movimento> SomenteSituacoes(this IEnumerable<Movimento> movimentos, IEnumerable<string> situacoes) =>
            movimentos.Where(c => situacoes.Contains(c.Situacao));

        /// <summary>
        /// Complement of SomenteSituacoes for the same list: a movement with a null Situacao lands
        /// here unless null is listed.
        /// </summary>
        public static IEnumerable<Movimento> SomenteSituacoesDiferentes(this IEnumerable<Movimento> movimentos, params string[] situacoes) =>
            movimentos.Where(c => !situacoes.Contains(c.Situacao));

        /// <summary>
        /// Together with SomenteCancelados, splits a sequence into two disjoint parts on
        /// IsCancelado.
        /// </summary>
        public static IEnumerable<Movimento> SomenteNaoCancelados(this IEnumerable<Movimento> movimentos) => movimentos.Where(c => !c.IsCancelado);

        public static IEnumerable<Movimento> SomenteCancelados(this IEnumerable<Movimento> movimentos) => movimentos.Where(c => c.IsCancelado);

        /// <summary>Movimentos com o CST do ICMS entre os dados (o diferimento dos registros da DMA-BA).</summary>
        public static IEnumerable<Movimento> SomenteComCst(this IEnumerable<Movimento> movimentos, params string[] csts) =>
            movimentos.Where(c => csts.Contains(c.CstIcms));

        /// <summary>Sem as compras para o ativo imobilizado (CFOP x551 e x406) nem as de material de uso e consumo (x556 e x407), como na DIEF-PA.</summary>
        public static IEnumerable<Movimento> SomenteDiferenteDeComprasAtivosPermanentes(this IEnumerable<Movimento> movimentos) =>
            movimentos.Where(c => !new[] { "1551", "2551", "3551", "1406", "2406" }.Contains(c.Cfop));

        /// <summary>
        /// Only these entry codes are dropped; any other code stays, and so does a null Cfop, e.g.
        /// "5556" is kept because it is not in the list.
        /// </summary>
        public static IEnumerable<Movimento> SomenteDiferenteDeComprasMaterialConsumo(this IEnumerable<Movimento> movimentos) =>
            movimentos.Where(c => !new[] { "1556", "2556", "3556", "1407", "2407" }.Contains(c.Cfop));

        public static IEnumerable<Movimento> SomenteSemEstados(this IEnumerable<Movimento> movimentos, params string[] estados) =>
            movimentos.Where(c => !estados.Contains(c.Estado));

        /// <summary>
        /// Example: "1102" starts with '1' and is kept, while "2102" is not; the digit matches
        /// CFOPsOperacaoInternaOperacaoInterestadual.Entradas.OperacaoInterna but is written as a
        /// literal.
        /// </summary>
        public static IEnumerable<Movimento> SomenteEntradasInternas(this IEnumerable<Movimento> movimentos) => movimentos.ComCfopIniciadoPor('1');

        public static IEnumerable<Movimento> SomenteEntradasInterestaduais(this IEnumerable<Movimento> movimentos) => movimentos.ComCfopIniciadoPor('2');

        public static IEnumerable<Movimento> SomenteEntradasExterior(this IEnumerable<Movimento> movimentos) => movimentos.ComCfopIniciadoPor('3');

        public static IEnumerable<Movimento> SomenteSaidasInternas(this IEnumerable<Movimento> movimentos) => movimentos.ComCfopIniciadoPor('5');

        public static IEnumerable<Movimento> SomenteSaidasInterestaduais(this IEnumerable<Movimento> movimentos) => movimentos.ComCfopIniciadoPor('6');

        public static IEnumerable<Movimento> SomenteSaidasExterior(this IEnumerable<Movimento> movimentos) => movimentos.ComCfopIniciadoPor('7');

        /// <summary>
        /// Takes entries and exits in one pass with '1' or '5', e.g. "5102" and "1102" are both
        /// internal.
        /// </summary>
        public static IEnumerable<Movimento> SomenteInternas(this IEnumerable<Movimento> movimentos) => movimentos.ComCfopIniciadoPor('1', '5');

        public static IEnumerable<Movimento> SomenteInterestaduais(this IEnumerable<Movimento> movimentos) => movimentos.ComCfopIniciadoPor('2', '6');

        /// <summary>
        /// Both aliases work by CFOP: import is a first digit of '3', export one of '7'.
        /// </summary>
        public static IEnumerable<Movimento> SomenteImportacao(this IEnumerable<Movimento> movimentos) => movimentos.SomenteEntradasExterior();

        public static IEnumerable<Movimento> SomenteExportacao(this IEnumerable<Movimento> movimentos) => movimentos.SomenteSaidasExterior();

        /// <summary>
        /// The test is nonzero, not positive, so a negative ValorIcms passes too; the PIS and
        /// COFINS filters work the same way.
        /// </summary>
        public static IEnumerable<Movimento> SomenteComIcms(this IEnumerable<Movimento> movimentos) => movimentos.Where(c => c.ValorIcms != 0);

        public static IEnumerable<Movimento> SomenteComPis(this IEnumerable<Movimento> movimentos) => movimentos.Where(c => c.ValorPis != 0);

        public static IEnumerable<Movimento> SomenteComCofins(this IEnumerable<Movimento> movimentos) => movimentos.Where(c => c.ValorCofins != 0);

        public static IEnumerable<Movimento> SomenteEnergiaEletrica(this IEnumerable<Movimento> movimentos) =>
            movimentos.SomenteModelos(Consts.ModeloContaEnergiaEletrica, Consts.ModeloContaEnergiaEletricaEletronica);

        public static IEnumerable<Movimento> SomenteSemEnergiaEletrica(this IEnumerable<Movimento> movimentos) =>
            movimentos.SomenteSemModelos(Consts.ModeloContaEnergiaEletrica, Consts.ModeloContaEnergiaEletricaEletronica);

        /// <summary>
        /// SomenteContribuintes and SomenteNaoContribuintes apply the same IsVendaNaoContribuinte
        /// test, once negated, so each movement falls into exactly one of them.
        /// </summary>
        public static IEnumerable<Movimento> SomenteContribuintes(this IEnumerable<Movimento> movimentos) => movimentos.Where(c => !c.IsVendaNaoContribuinte());

        public static IEnumerable<Movimento> SomenteNaoContribuintes(this IEnumerable<Movimento> movimentos) => movimentos.Where(c => c.IsVendaNaoContribuinte());

        public static IEnumerable<Movimento> SomenteZonaFrancaDeManaus(this IEnumerable<Movimento> movimentos) => movimentos.Where(c => c.IsZonaFrancaManaus());

        /// <summary>
        /// Exact match with "Y"; lowercase "y" and null are left out.
        /// </summary>
        public static IEnumerable<Movimento> SomenteProdutorRural(this IEnumerable<Movimento> movimentos) => movimentos.Where(c => c.ProdutorRural == "Y");

        /// <summary>
        /// Checks only that Estado equals "SC" and reads no municipality field.
        /// </summary>
        public static IEnumerable<Movimento> SomenteMunicipiosSantaCatarina(this IEnumerable<Movimento> movimentos) => movimentos.Where(c => c.Estado == "SC");

        /// <summary>Tira as entradas que devolvem uma venda (as devoluções que não são de compra).</summary>
        public static IEnumerable<Movimento> SemDecolucoesSaida(this IEnumerable<Movimento> movimentos) =>
            movimentos.SomenteSemCfops(Consts.CfopsDevolucao.Except(Consts.CfopsDevolucaoEntrada).ToArray());

        /// <summary>Movimentos cuja inscrição estadual, sem símbolos, não tem oito dígitos.</summary>
        public static IEnumerable<Movimento> SomenteInscricoesEstaduaisDiferentesDeOito(this IEnumerable<Movimento> movimentos) =>
            movimentos.Where(c => (c.InscrEstadual.NoSimbols() ?? "").Length != 8);

        /// <summary>
        /// Movements with a null or empty Cfop are dropped before Cfop[0] is read, so indexing
        /// cannot throw; digitos lists the accepted first characters, e.g. ('2', '6') keeps "2101"
        /// and "6102".
        /// </summary>
        private static IEnumerable<Movimento> ComCfopIniciadoPor(this IEnumerable<Movimento> movimentos, params char[] digitos) =>
            movimentos.Where(c => !string.IsNullOrEmpty(c.Cfop) && digitos.Contains(c.Cfop[0]));
    }
}
