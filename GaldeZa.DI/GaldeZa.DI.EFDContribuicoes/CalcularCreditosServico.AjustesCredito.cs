/*
 * Builds PIS and COFINS credit adjustments. On the PIS side, adjustment records (M110) are matched
 * to each credit record (M100) in _storeContrib, their increases and reductions are totalled, and
 * the available credit is recomputed. On the COFINS side, movements are grouped per configuration
 * into M510 adjustment records, which are then passed on to be totalled. A helper resolves a
 * detailed PIS CST through the nature/credit-type configuration repository.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao;
using GaldeZa.DI.PisCofins.Settings.Repository.NaturezaTipoCredito;
using GaldeZa.Dominio;
using TaxOne.Infra;

namespace GaldeZa.DI.EFDContribuicoes
{
    public partial class CalcularCreditosServico
    {
        /// <summary>
        /// A CST below 50 (e.g. "06" → 6) is looked up by CST, CFOP, use and entity, and its
        /// CSTOperacaoDetalhada is returned. Any other CST (e.g. "50") is returned unchanged. If
        /// the value cannot be converted or the lookup throws, the raw CstPis is returned instead.
        /// </summary>
        private string ObterCodigoCSTPIS(dynamic movimentoAjuste)
        {
            try
            {
                var reducao = Convert.ToInt32(movimentoAjuste.CstPis);

                if (reducao < 50)
                {
                    var configuracao =
                        _naturezaTipoCreditoConfigRepositorio.ObterNaturezaTipoCreditosPeloAjuste(
                            movimentoAjuste.CstPis,
                            movimentoAjuste.CFOP,
                            movimentoAjuste.Utilizacao,
                            movimentoAjuste.Entidade);

                    return configuracao.CSTOperacaoDetalhada;
                }
                else
                {
                    return movimentoAjuste.CstPis;
                }

            }
            catch (Exception)
            {
                return movimentoAjuste.CstPis;
            }
        }

        /// <summary>
        /// An M100 takes only the M110s with the same credit type and a rate equal to
        /// AliquotaEfetiva for that M100. An M100 with no matches or with a zero computed credit is
        /// left untouched.
        /// </summary>
        private void CalcularTotalCreditosPISComAjuste(List<PisCofinsM110> registrosM110)
        {
            foreach (var registroM100 in _storeContrib.M100Records)
            {
                var registrosM110FiltradosPorTipoCreditoEAliquota =
                    registrosM110.Where(
                            c =>
                                c.TipoCredito == registroM100.TipoCredito &&
                                c.AliqPisM100 == AliquotaEfetiva(registroM100)).ToList();


                if (!registrosM110FiltradosPorTipoCreditoEAliquota.Any())
                    continue;

                if (registroM100.ValorCreditoApurado == 0) continue;

                // TipoAjusteId 1 is summed as the increase and 0 as the reduction; other ids count
                // toward neither.
                registroM100.ValorAjusteAcrescimo = registrosM110FiltradosPorTipoCreditoEAliquota
                                                        .Where(c => c.TipoAjusteId == 1)
                                                        .Sum(c => c.ValorAjuste);

                registroM100.ValorAjusteReducao = registrosM110FiltradosPorTipoCreditoEAliquota
                                                      .Where(c => c.TipoAjusteId == 0)
                                                      .Sum(c => c.ValorAjuste);

                registroM100.ValorCreditoDiferido = 0;

                // Caps the reduction so the available credit cannot go negative. Computed 100,
                // increase 20, reduction 150 gives a reduction of 120 and an available credit of
                // 0. With a reduction of 50 it stays 50, giving 70.
                if (ValorAjusteReducaoEhMaiorQueAjusteAcrescimoECreditoApuradoPIS(registroM100))
                {
                    registroM100.ValorAjusteReducao = (registroM100.ValorCreditoApurado +
                                                       registroM100.ValorAjusteAcrescimo);
                }

                registroM100.ValorCreditoDisponivel = registroM100.ValorCreditoApurado + registroM100.ValorAjusteAcrescimo -
                                                      registroM100.ValorAjusteReducao - registroM100.ValorCreditoDiferido;

                // Matched M110s are appended after the totals, so the M100 keeps the records that
                // produced them.
                registroM100.RegistrosM110.AddRange(registrosM110FiltradosPorTipoCreditoEAliquota);

            }
        }


        /// <summary>
        /// The comparison is strict, so a reduction equal to the sum is left as is; it already
        /// yields zero.
        /// </summary>
        private bool ValorAjusteReducaoEhMaiorQueAjusteAcrescimoECreditoApuradoPIS(PisCofinsM100 registroM100)
        {
            //A soma do valor do crédito apurado e o ajuste de acréscimo deve ser menor que o valor do ajuste redução...
            return (registroM100.ValorCreditoApurado + registroM100.ValorAjusteAcrescimo < registroM100.ValorAjusteReducao);
        }

        /// <summary>
        /// Builds the M510 list first; the totalling step receives only what ObterAjustesCOFINS
        /// returned.
        /// </summary>
        public void DefinirAjustesCreditoCOFINS()
        {
            var registrosM510 = ObterAjustesCOFINS();

            CalcularTotalCreditosCOFINSComAjuste(registrosM510);
        }

        private List<PisCofinsM510> ObterAjustesCOFINS()
        {
            var registrosM510 = new List<PisCofinsM510>();

            // Besides the fields named below, the date, rate, CST and CFOP also split groups. Two
            // movements sharing all nine with bases 100 and 50 become one entry with base 150.
            foreach (var config in AgruparConfiguracao(_movimentosPorConfiguracao))
            {
                //Aqui eu agrupo os movimentos do M510 por serial, AccountCode, Comments, Utilizacao para 
                //caso exista mais de um registro como M505 com dados diferentes, para que possa criar um M510 para cada grupo 
                var movimentosPorGrupo = config.Value
                    .GroupBy(c => new
                    {
                        c.Serial,
                        c.DataEntradaSaida,
                        c.Comments,
                        c.AccountCode,
                        c.Entidade,
                        c.Utilizacao,
                        c.AliqCOFINS,
                        c.CstCOFINS,
                        c.CFOP
                    }).Select(g => new
                    {
                        g.Key.Serial,
                        g.Key.DataEntradaSaida,
                        g.Key.Comments,
                        g.Key.AccountCode,
                        g.Key.Entidade,
                        g.Key.Utilizacao,
                        g.Key.CFOP,
                        BaseCOFINS = g.Sum(m => m.BaseCOFINS),
                        g.Key.AliqCOFINS,
                        g.Key.CstCOFINS,
                    }).ToList();

                foreach (var movimentoM105Agrupado in movimentosPorGrupo)
                {
                    var registroM510 = ObterRegistroM510DoMovimento(movimentoM105Agrupado, config.Key);

                    // A grouped movement that yields no M510 is dropped rather than added as null.
                    if (registroM510 == null) continue;

                    registrosM510.Add(registroM510);
                }
            }

            return registrosM510;
        }

    }
}
