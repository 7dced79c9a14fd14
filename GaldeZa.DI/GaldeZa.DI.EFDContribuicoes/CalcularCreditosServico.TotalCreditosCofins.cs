/*
 * Computes COFINS credit totals as part of a partial class. ObterCodigoCSTCOFINS turns an
 * adjustment movement's CST into a code: values below 50 are resolved through the nature and
 * credit-type repository, while other values and any exception return the raw CstCofins.
 * CalcularTotalCreditosCOFINSComAjuste walks the M500 records in the shared store. For each one it
 * sums the matching M510 adjustments into increase and reduction totals, then computes the
 * available credit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.PisCofins.Settings.Repository.NaturezaTipoCredito;

namespace GaldeZa.DI.EFDContribuicoes
{
    public partial class CalcularCreditosServico
    {
        private string ObterCodigoCSTCOFINS(dynamic movimentoAjuste)
        {
            try
            {
                // Any conversion failure, such as a non-numeric value, lands in the catch below.
                var cfop = Convert.ToInt32(movimentoAjuste.CstCofins);

                if (cfop < 50)
                {
                    return _naturezaTipoCreditoConfigRepositorio.ObterNaturezaTipoCreditosPeloAjuste(movimentoAjuste.CstCofins, movimentoAjuste.CFOP, movimentoAjuste.Utilizacao, movimentoAjuste.Entidade).CSTOperacaoDetalhada;
                }

                return movimentoAjuste.CstCofins;
            }
            catch (Exception)
            {
                return movimentoAjuste.CstCofins;
            }
        }

        private void CalcularTotalCreditosCOFINSComAjuste(List<PisCofinsM510> registrosM510)
        {
            foreach (PisCofinsM500 registroM500 in _storeContrib.M500Records)
            {
                // An M510 matches only when both its credit type and its rate equal this M500's
                // effective rate.
                List<PisCofinsM510> m510PorM500 = registrosM510
                     .Where(c => c.TipoCredito == registroM500.TipoCredito && c.AliqCofinsM500 == 
                    AliquotaEfetiva(registroM500)).ToList();

                // Records with no matching adjustments, or with zero calculated credit, are left
                // unchanged.
                if (m510PorM500.Any() && registroM500.ValorCreditoApurado != decimal.Zero)
                {
                    registroM500.ValorAjusteAcrescimo = m510PorM500.Where(c => c.TipoAjusteId == 1).Sum(c => c.ValorAjuste);

                    registroM500.ValorAjusteReducao = m510PorM500.Where(c => c.TipoAjusteId == 0).Sum(c => c.ValorAjuste);

                    registroM500.ValorCreditoDiferido = decimal.Zero;

                    if(ValorAjusteReducaoEhMaiorQueAjusteAcrescimoECreditoApuradoCOFINS(registroM500))
                    {
                        // Caps the reduction so the available credit reaches zero instead of going
                        // negative: calculated 100, increase 20, reduction 150 becomes 120, giving
                        // 0.
                        registroM500.ValorAjusteReducao = registroM500.ValorCreditoApurado + registroM500.ValorAjusteAcrescimo;
                    }

                    registroM500.ValorCreditoDisponivel = registroM500.ValorCreditoApurado + registroM500.ValorAjusteAcrescimo - registroM500.ValorAjusteReducao - registroM500.ValorCreditoDiferido;

                    registroM500.RegistrosM510.AddRange(m510PorM500);
                }
            }
        }

        /// <summary>
        /// True only when the reduction is strictly greater; equal totals are left as they are.
        /// </summary>
        private bool ValorAjusteReducaoEhMaiorQueAjusteAcrescimoECreditoApuradoCOFINS(PisCofinsM500 registroM500)
        {
            return registroM500.ValorCreditoApurado + registroM500.ValorAjusteAcrescimo < registroM500.ValorAjusteReducao;
        }
    }
}
