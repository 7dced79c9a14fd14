/*
 * Extension methods that narrow queryable tax movement rows (`MovimentoContrib`, plus one overload
 * for `MovimentoReceitaCaixa`) by operation indicator, CST, CFOP, model, situation, rates and
 * amounts. They also compute per-row values such as the discount excluded from the contributions
 * and the merchandise value for stock cost. Each filter only adds a `Where` to the query it
 * receives, so filters can be chained in any order and nothing runs until the query is enumerated.
 * Several filters compose others or rely on lists kept in `Consts` and `ConstsPisCofins`.
 */
using System;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.EFDContribuicoes
{
    public static class MovimentoListExtentions
    {
        /// <summary>
        /// When `BasePIS` is positive and below `ValorMercadoria`, the gap is the discount:
        /// merchandise 100 and base 80 give 20. When the base is zero, negative, or equal to or
        /// above the merchandise value, the result falls back to the row's own discount fields
        /// through `DescontoTotalLinha`.
        /// </summary>
        public static decimal DescontoExclusaoContribuicoes(this MovimentoContrib movimentoContrib)
        {
            if (movimentoContrib.ValorMercadoria <= movimentoContrib.BasePIS || movimentoContrib.BasePIS <= 0)
                return movimentoContrib.DescontoTotalLinha();
            return movimentoContrib.ValorMercadoria - movimentoContrib.BasePIS;
        }

        public static bool NotaFiscalDeConsumidor(this MovimentoContrib movimentoContrib)
        {
            return movimentoContrib.DocConsumidorFinal;
        }

        /// <summary>
        /// Delegates entirely to `NoAccents`, so null handling and the exact character mapping are
        /// whatever that method does.
        /// </summary>
        public static string ObservacaoTratada(this string observacao)
        {
            return observacao.NoAccents();
        }

        /// <summary>
        /// A row is dropped if either its COFINS or its PIS CST is in the list, so both must be
        /// absent to keep it. An empty list keeps every row.
        /// </summary>
        public static IQueryable<MovimentoContrib> SomenteSemCst(this IQueryable<MovimentoContrib> movimentos,
            params string[] csts)
        {
            return movimentos.Where(c => !csts.Contains(c.CstCOFINS) && !csts.Contains(c.CstPis));
        }

        /// <summary>
        /// A row is kept if either CST matches, so this is not the complement of `SomenteSemCst`: a
        /// row with one listed and one unlisted CST passes both. An empty list keeps no rows.
        /// </summary>
        public static IQueryable<MovimentoContrib> SomenteComCst(this IQueryable<MovimentoContrib> movimentos,
            params string[] csts)
        {
            return movimentos.Where(c => csts.Contains(c.CstCOFINS) || csts.Contains(c.CstPis));
        }

        /// <summary>
        /// Same rule as the `MovimentoContrib` overload, applied to the `CstCofins`/`CstPis`
        /// properties of cash-receipt rows.
        /// </summary>
        public static IQueryable<MovimentoReceitaCaixa> SomenteComCst(this IQueryable<MovimentoReceitaCaixa> movimentos,
            params string[] csts)
        {
            return movimentos.Where(c => csts.Contains(c.CstCofins) || csts.Contains(c.CstPis));
        }

        /// <summary>
        /// Matches the string "0" exactly, so null or other `IndOper` values are excluded, as they
        /// are from the "1" filters.
        /// </summary>
        public static IQueryable<MovimentoContrib> SomenteCredito(this IQueryable<MovimentoContrib> movimentos)
        {
            return movimentos.Where(c => c.IndOper == "0");
        }

        /// <summary>
        /// Applies exactly the `IndOper == "1"` filter of `SomenteSaidas`; nothing else
        /// distinguishes the two.
        /// </summary>
        public static IQueryable<MovimentoContrib> SomenteContribuicaoSocial(this IQueryable<MovimentoContrib> movimentos)
        {
            return movimentos.SomenteSaidas();
        }

        public static IQueryable<MovimentoContrib> SomenteSaidas(this IQueryable<MovimentoContrib> movimentos)
        {
            return movimentos.Where(c => c.IndOper == "1");
        }

        /// <summary>
        /// Takes a plain array rather than `params`, matched against `Entidade`.
        /// </summary>
        public static IQueryable<MovimentoContrib> SomenteEstabelecimentos(this IQueryable<MovimentoContrib> movimentos,
            int[] estabelecimentos)
        {
            return movimentos.Where(c => estabelecimentos.Contains(c.Entidade));
        }

        /// <summary>
        /// `&amp;&amp;` binds tighter than `||`, so a row passes when at least one of CPF or Cnpj
        /// is non-null and non-empty; both need not be filled.
        /// </summary>
        public static IQueryable<MovimentoContrib> SomenteComCpfECnpjPreenchidos(
            this IQueryable<MovimentoContrib> movimentos)
        {
            return movimentos.Where(c => c.CPF != null && c.CPF != string.Empty ||
                                         c.Cnpj != null && c.Cnpj != string.Empty);
        }

        /// <summary>
        /// Uses the numeric `IndicadorConsumidor` flag, which is a different field from
        /// `DocConsumidorFinal` read by `NotaFiscalDeConsumidor` and from the model check in
        /// `SomenteNaoConsumdor`.
        /// </summary>
        public static IQueryable<MovimentoContrib> SomenteNotasConsumidorFinal(
            this IQueryable<MovimentoContrib> movimentos)
        {
            return movimentos.Where(c => c.IndicadorConsumidor == 1);
        }

        public static IQueryable<MovimentoContrib> SomenteReducaoZ(this IQueryable<MovimentoContrib> movimentos,
            ReducaoZ reducaoZ)
        {
            return movimentos.Where(c => c.ReducaoZId == reducaoZ.Codigo);
        }

        /// <summary>
        /// In-memory test on the first CFOP character; unlike `SomenteImportacao` it does not also
        /// require `IndOper` "0".
        /// </summary>
        internal static bool EhImportacao(this MovimentoContrib movimentoContrib)
        {
            if (string.IsNullOrWhiteSpace(movimentoContrib.CFOP))
                return false;
            return movimentoContrib.CFOP[0] == '3';
        }

        public static IQueryable<MovimentoContrib> SomenteImportacao(this IQueryable<MovimentoContrib> movimentos)
        {
            return movimentos.Where(c => c.IndOper == "0" && !string.IsNullOrWhiteSpace(c.CFOP) && c.CFOP.First() == '3');
        }

        public static IQueryable<MovimentoContrib> SomenteModelos(this IQueryable<MovimentoContrib> movimentos, params string[] modelos)
        {
            return movimentos.Where(c => modelos.Contains(c.Model));
        }

        public static IQueryable<MovimentoContrib> SomenteSemModelos(this IQueryable<MovimentoContrib> movimentos, params string[] modelos)
        {
            return movimentos.Where(c => !modelos.Contains(c.Model));
        }

        public static IQueryable<MovimentoContrib> SomenteComUtilizacoes(this IQueryable<MovimentoContrib> movimentos, params string[] utilizacoes)
        {
            return movimentos.Where(c => utilizacoes.Contains(c.Utilizacao));
        }

        /// <summary>
        /// For `IndOper` "1" the merchandise value is returned unchanged. Otherwise, with
        /// merchandise 100, IPI destacado 10 and ICMS-ST 5: a non-return row whose `ObjType` is not
        /// 14 and whose `ValorIPI` is 0 gives 115. If `ValorIPI` is positive and ST is positive it
        /// gives 105, without the IPI. Return CFOPs, `ObjType` 14, or positive IPI without ST give
        /// 100.
        /// </summary>
        public static decimal ValorMercadoriaCustoEstoque(this MovimentoContrib movimentoContrib)
        {
            if (movimentoContrib.IndOper == "1")
                return movimentoContrib.ValorMercadoria;
            var naoEhDevolucao = !Consts.CfopsDevolucao.Contains(movimentoContrib.CFOP);
            var ehNota = movimentoContrib.ObjType != 14;
            // The presence test reads `ValorIPI`, while the first sum adds `ValorIPIDestacado`;
            // the two fields play different roles here.
            var possuiIpi = movimentoContrib.ValorIPI > 0;
            var possuiIcmsSt = movimentoContrib.ValorICMSSTDestacado > 0;
            if (naoEhDevolucao && ehNota && !possuiIpi)
                return movimentoContrib.ValorMercadoria + movimentoContrib.ValorIPIDestacado + movimentoContrib.ValorICMSSTDestacado;
            if (naoEhDevolucao && ehNota && possuiIpi && possuiIcmsSt)
                return movimentoContrib.ValorMercadoria + movimentoContrib.ValorICMSSTDestacado;
            return movimentoContrib.ValorMercadoria;
        }

        /// <summary>
        /// The filters below repeat this same three-term sum inline instead of calling this method,
        /// so a change here must be mirrored there.
        /// </summary>
        public static decimal BasePisSomada(this MovimentoContrib movimentoContrib)
        {
            return movimentoContrib.BasePIS + movimentoContrib.ValorPISIsentas + movimentoContrib.ValorPISOutras;
        }

        public static decimal BaseCofinsSomada(this MovimentoContrib movimentoContrib)
        {
            return movimentoContrib.BaseCOFINS + movimentoContrib.ValorCOFINSIsentas +
                   movimentoContrib.ValorCOFINSOutras;
        }

        public static decimal DescontoTotalLinha(this MovimentoContrib movimentoContrib)
        {
            return movimentoContrib.ValorDesconto + movimentoContrib.ValorDescontoLinha;
        }

        /// <summary>
        /// A row passes if any one of the PIS value, the summed PIS base or the PIS-ST value is
        /// positive. For example, base 0 with exempt amount 50 is kept.
        /// </summary>
        public static IQueryable<MovimentoContrib> SomenteComPis(this IQueryable<MovimentoContrib> movimentos)
        {
            return movimentos.Where(x => x.ValorPIS > 0 ||
                                         (x.BasePIS + x.ValorPISIsentas + x.ValorPISOutras > 0) ||
                                         x.ValorPISST > 0);
        }

        public static IQueryable<MovimentoContrib> SomenteComValorContabilMaiorQueZero(
            this IQueryable<MovimentoContrib> movimentos)
        {
            return movimentos.Where(c => c.ValorContabil > 0);
        }

        public static IQueryable<MovimentoContrib> SomenteComCofins(this IQueryable<MovimentoContrib> movimentos)
        {
            return movimentos.Where(c => c.ValorCOFINS > 0 ||
                                         (c.BaseCOFINS + c.ValorCOFINSIsentas + c.ValorCOFINSOutras > 0) ||
                                         c.ValorCOFINSST > 0);
        }

        /// <summary>
        /// Union of the `SomenteComCofins` and `SomenteComPis` conditions written out in one
        /// predicate.
        /// </summary>
        public static IQueryable<MovimentoContrib> SomenteComPisOuCofins(this IQueryable<MovimentoContrib> movimentos)
        {
            return movimentos.Where(c => c.ValorCOFINS > 0 ||
                                         (c.BaseCOFINS + c.ValorCOFINSIsentas + c.ValorCOFINSOutras > 0) ||
                                         c.ValorCOFINSST > 0 || c.ValorPIS > 0 ||
                                         (c.BasePIS + c.ValorPISIsentas + c.ValorPISOutras > 0) ||
                                         c.ValorPISST > 0);
        }

        public static IQueryable<MovimentoContrib> SomenteSituacoes(this IQueryable<MovimentoContrib> movimentos,
            params string[] situacoes)
        {
            return movimentos.Where(c => situacoes.Contains(c.Situacao));
        }

        public static IQueryable<MovimentoContrib> SomenteSituacoesDiferentes(this IQueryable<MovimentoContrib> movimentos,
            params string[] situacoes)
        {
            return movimentos.Where(c => !situacoes.Contains(c.Situacao));
        }

        /// <summary>
        /// Excludes the situations listed in `Consts.SituacoesCancelamento`; `SomenteCancelados`
        /// keeps exactly those listed values.
        /// </summary>
        public static IQueryable<MovimentoContrib> SomenteNaoCancelados(this IQueryable<MovimentoContrib> movimentos)
        {
            return movimentos.SomenteSituacoesDiferentes(Consts.SituacoesCancelamento);
        }
        public static IQueryable<MovimentoContrib> SomenteNaoConsumdor(this IQueryable<MovimentoContrib> movimentos)
        {
            return movimentos.Where(c => c.Model != "65");
        }
        /// <summary>
        /// The observation is trimmed before the emptiness check, so whitespace-only text counts as
        /// no observation.
        /// </summary>
        public static IQueryable<MovimentoContrib> SomenteComObservacoes(this IQueryable<MovimentoContrib> movimentos)
        {
            return movimentos.Where(m => !string.IsNullOrEmpty(m.ObservacaoComplementar.Trim()));
        }

        public static IQueryable<MovimentoContrib> SomenteCancelados(this IQueryable<MovimentoContrib> movimentos)
        {
           return movimentos.SomenteSituacoes(Consts.SituacoesCancelamento);
        }

        public static IQueryable<MovimentoContrib> SomenteSemMovimentoEcf(this IQueryable<MovimentoContrib> movimentos)
        {
            return movimentos.Where(m => m.ObjType != Consts.ObjTypeMovimentoEcf);
        }

        /// <summary>
        /// Keeps rows with `IndOper` "1" whose CFOP starts with "7". `SomenteNaoExportacao` is the
        /// same predicate with the prefix test negated.
        /// </summary>
        public static IQueryable<MovimentoContrib> SomenteExportacao(this IQueryable<MovimentoContrib> movimentos)
        {
            return movimentos.Where(c => c.IndOper == "1" &&
                                         (c.CFOP != null || c.CFOP != string.Empty) && 
                                         c.CFOP.StartsWith('7'.ToString()));
        }

        public static IQueryable<MovimentoContrib> SomenteNaoExportacao(this IQueryable<MovimentoContrib> movimentos)
        {
            return movimentos.Where(c => c.IndOper == "1" &&
                                         (c.CFOP != null || c.CFOP != string.Empty) &&
                                         !c.CFOP.StartsWith('7'.ToString()));
        }

        /// <summary>
        /// Unlike the export filters, this does not restrict `IndOper`, so rows of any operation
        /// indicator with a CFOP starting with "7" pass.
        /// </summary>
        public static IQueryable<MovimentoContrib> SomenteInternacional(this IQueryable<MovimentoContrib> movimentos)
        {
            return movimentos.Where(c => !string.IsNullOrWhiteSpace(c.CFOP) && c.CFOP.StartsWith('7'.ToString()));
        }
        public static IQueryable<MovimentoContrib> SomenteSemCfops(this IQueryable<MovimentoContrib> movimentos, params string[] cfop)
        {
            return movimentos.Where(c => !cfop.Contains(c.CFOP) );
        }
        public static IQueryable<MovimentoContrib> SomenteComCfops(this IQueryable<MovimentoContrib> movimentos, params string[] cfop)
        {
            return movimentos.Where(c => cfop.Contains(c.CFOP));
        }


        /// <summary>
        /// Dots are stripped from the stored NCM before comparison, so listed values must be
        /// dot-free: a stored "1234.56.78" matches "12345678".
        /// </summary>
        public static IQueryable<MovimentoContrib> SomenteComNcm(this IQueryable<MovimentoContrib> movimentos, params string[] ncms)
        {
            return movimentos.Where(c => ncms.Contains(c.Ncm.Replace(".", "")));
        }

        /// <summary>
        /// `SomenteComCodigoContribuicaoApuradaCumulativas` matches `ContribuicaoSocialApuradaId`
        /// against this first array, and `SomenteComCodigoContribuicaoApuradaNaoCumulativas` uses
        /// the second one.
        /// </summary>
        private static readonly int[] CodigoContribuicaoApuarada = {51, 52, 53, 54};
        private static readonly int[] ContribuicoesNaoCumulativas = {1, 2, 3, 4};
        
        public static IQueryable<MovimentoContrib> SomenteComCodigoContribuicaoApuradaCumulativas(this IQueryable<MovimentoContrib> movimentos)
        {
            return movimentos.Where(c => CodigoContribuicaoApuarada.Contains(c.ContribuicaoSocialApuradaId));
        }

        public static IQueryable<MovimentoContrib> SomenteComCodigoContribuicaoApuradaNaoCumulativas(this IQueryable<MovimentoContrib> movimentos)
        {
            return movimentos.Where(c => ContribuicoesNaoCumulativas.Contains(c.ContribuicaoSocialApuradaId));
        }

        /// <summary>
        /// Exact decimal equality, so a stored rate differing only beyond the given precision does
        /// not match.
        /// </summary>
        public static IQueryable<MovimentoContrib> SomenteComAliquotaPIS(this IQueryable<MovimentoContrib> movimentos, decimal aliPIS)
        {
            return movimentos.Where(c => c.AliqPIS == aliPIS);
        }

        public static IQueryable<MovimentoContrib> SomenteComAliquotaCOFINS(this IQueryable<MovimentoContrib> movimentos, decimal aliqCOFINS)
        {
            return movimentos.Where(c => c.AliqCOFINS == aliqCOFINS);
        }

        /// <summary>
        /// Drops rows equal to the given rate and also rows with a zero or negative rate. Given 2,
        /// a row at 3 stays, while rows at 2 and 0 go.
        /// </summary>
        public static IQueryable<MovimentoContrib> SomenteSemAliquotaPIS(this IQueryable<MovimentoContrib> movimentos, decimal aliPIS)
        {
            return movimentos.Where(c => c.AliqPIS != aliPIS && c.AliqPIS > 0);
        }

        public static IQueryable<MovimentoContrib> SomenteSemAliquotaCOFINS(this IQueryable<MovimentoContrib> movimentos, decimal aliqCOFINS)
        {
            return movimentos.Where(c => c.AliqCOFINS != aliqCOFINS && c.AliqCOFINS > 0);
        }

        /// <summary>
        /// Both rates must be exactly zero; a row with only one zero rate is excluded.
        /// </summary>
        public static IQueryable<MovimentoContrib> SomenteNaoTributadoPISCOFINS(this IQueryable<MovimentoContrib> movimentos)
        {
            return movimentos.Where(c => c.AliqCOFINS == 0 && c.AliqPIS == 0 ); 
        }

        /// <summary>
        /// Requires a non-blank CFOP not starting with "7", so blank-CFOP rows fail both this and
        /// `SomenteInternacional`.
        /// </summary>
        public static IQueryable<MovimentoContrib> SomenteMercadoInterno(this IQueryable<MovimentoContrib> movimentos)
        {
            return movimentos.Where(c => !string.IsNullOrWhiteSpace(c.CFOP) && !c.CFOP.StartsWith('7'.ToString()));
        }

        public static IQueryable<MovimentoContrib> SemDevolucoes(this IQueryable<MovimentoContrib> movimentos)
        {
            return movimentos.Where(c => !Consts.CfopsDevolucao.Contains(c.CFOP));
        }

        /// <summary>
        /// Keeps rows whose CFOP is outside the energy-acquisition list. When the flag is true, it
        /// also keeps model "55" rows whose CFOP is one of the three listed codes, whether or not
        /// that code is in the energy list.
        /// </summary>
        public static IQueryable<MovimentoContrib> SomenteSemCfopsEnergiaCondicional(this IQueryable<MovimentoContrib> movimentos, bool escriturarNFeCfop251NoC100)
        {
            var cfopsEspeciais = new[] { "1251", "2251", "3251" };
            return movimentos.Where(m => !ConstsPisCofins.CfopAquisicaoEnergiaEletrica.Contains(m.CFOP) ||
                                         (escriturarNFeCfop251NoC100 && m.Model == "55" && cfopsEspeciais.Contains( m.CFOP)));
        }

        /// <summary>
        /// Its predicate is the logical negation of the one in `SomenteSemCfopsEnergiaCondicional`.
        /// With the flag false it keeps every energy-list row; with it true it drops model "55"
        /// rows with the three listed CFOPs.
        /// </summary>
        public static IQueryable<MovimentoContrib> SomenteComCfopsEnergiaCondicional(this IQueryable<MovimentoContrib> movimentos, bool escriturarNFeCfop251NoC100)
        {
            var cfopsEspeciais = new[] { "1251", "2251", "3251" };
            return movimentos.Where(m => ConstsPisCofins.CfopAquisicaoEnergiaEletrica.Contains(m.CFOP) &&
                                         (!escriturarNFeCfop251NoC100 || (m.Model != "55" || !cfopsEspeciais.Contains(m.CFOP))));
        }
    }
}
