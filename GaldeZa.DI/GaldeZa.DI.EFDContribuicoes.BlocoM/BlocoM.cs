/*
 * Builds the M block of the EFD Contribuições file as an opening record M001 and a closing record
 * M990, and adds store queries about the movements that feed M400 and M800. The extension methods
 * filter the store's movements to those that are not cancelled, are social contribution, and carry
 * a CST from the M400/M800 set. MovimentosDoRegistroM400 only changes its source when taxation is
 * cumulative under the consolidated cash regime, where it reads the cash receipt movements
 * instead.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using System.Data.SqlTypes;
using GaldeZa.Dominio.Sbo.LancamentosContabeis;
using GaldeZa.Infra.EFDContribuicoes.Repositorios.Detalhamento;
using GaldeZa.DI.EFDContribuicoes;
using GaldeZa.Dominio.EFDContribuicoes.Detalhamento;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class BlocoM : Bloco
    {
        public BlocoM(IContribStore storeContrib)
        {
            var m001 = new RegistroM001(storeContrib);
            // The closing record is built from the opening one, so m001 has to exist before m990
            // is created.
            var m990 = new RegistroM990(m001);

            // The opening record comes first and the closing record last; every other M record
            // hangs under m001.
            Registros = new List<IRegistro> { m001, m990 };
        }
    }
    public static class BlocoMExtentions
    {
        /// <summary>
        /// Obtem lista de movimentos de contribuição do bloco m
        /// </summary>
        /// <remarks>
        /// somente movimentos que não foram cancelados
        /// somente contribuição social
        /// somente movimentos com CST referente ao registro M400 e M800
        /// </remarks>
        public static IQueryable<MovimentoContrib> MovContibDoBlocoM400andM800(this IContribStore contribStore)
        {
            return contribStore.Movimentos
                .SomenteNaoCancelados()
                .SomenteContribuicaoSocial()
                .SomenteComCst(ConstsPisCofins.CstRegistroM400eM800);
        }
        public static bool MovimentosDoRegistroM400(this IContribStore contribStore)
        {
            // Non-cumulative or detailed-competence taxation combined with the C180/C190/C490 C100
            // option runs the same query as the fallback below. Only the cumulative
            // cash-consolidated branch gives a different result.
            if (((contribStore.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.NaoCumulativo ||
                  contribStore.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CompetenciaDetalhada)
                 && contribStore.IndicadorApuracaoRegistroC100 == IndicadorGeracaoRegistroC100Enum.C180_C190_C490))
            {
                return contribStore.Movimentos
                    .SomenteNaoCancelados()
                    .SomenteContribuicaoSocial()
                    .SomenteComCst(ConstsPisCofins.CstRegistroM400eM800)
                    .Any();
            }
            if (contribStore.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.Cumulativo
                &&  contribStore.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CaixaConsolidada)
            {
                // Cash receipt movements are filtered by CST alone, with no cancellation or social
                // contribution filter.
                return contribStore.MovimentoReceitaCaixa
                    .SomenteComCst(ConstsPisCofins.CstRegistroM400eM800)
                    .Any();
            }

            return contribStore.Movimentos
                .SomenteNaoCancelados()
                .SomenteContribuicaoSocial()
                .SomenteComCst(ConstsPisCofins.CstRegistroM400eM800)
                .Any();
        }
    }
}
