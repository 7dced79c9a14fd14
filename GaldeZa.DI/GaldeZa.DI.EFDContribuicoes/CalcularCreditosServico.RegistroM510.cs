/*
 * Builds an M510 adjustment record from a dynamic movement and ties it to an existing M500 credit
 * record. The M500 must match one of the configured credit types and the movement's COFINS rate.
 * If no M500 matches, no M510 is produced; otherwise an M515 detail record is attached.
 */
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao;

namespace GaldeZa.DI.EFDContribuicoes
{
    public partial class CalcularCreditosServico
    {
        private PisCofinsM510 ObterRegistroM510DoMovimento(dynamic movimentoAjuste, NaturezaTipoCreditoConfig naturezaTipoCreditoAjustes)
        {
            var m500 = ObterM500ParaAjuste(naturezaTipoCreditoAjustes, movimentoAjuste.AliqCofins);
            // Callers must handle null: a movement whose rate matches no calculated credit yields
            // no adjustment.
            if (m500 == null) return null;
            PisCofinsM510 registroM510 = DBGaldeZa.CreateObject<PisCofinsM510>();
            registroM510.TipoAjusteId = naturezaTipoCreditoAjustes.TipoAjuste;
            // Example: base 1000 with rate 7.6 gives 1000 × 0.076 = 76.00.
            registroM510.ValorAjuste = (decimal)Math.Round(movimentoAjuste.BaseCofins * (movimentoAjuste.AliqCofins / 100), 2);
            registroM510.CodigoAjuste = naturezaTipoCreditoAjustes.CodigoAjuste;
            registroM510.NumeroDocumento = (int)movimentoAjuste.Serial;
            // Runs after ValorAjuste is assigned because the description is built from that value.
            registroM510.DescricaoAjuste = (string)FormatarDescricaoAjuste(movimentoAjuste, registroM510.ValorAjuste);
            registroM510.DataReferencia = (DateTime)movimentoAjuste.DataEntradaSaida;
            registroM510.TipoCredito = (string)m500.TipoCredito;
            registroM510.AliqCofinsM500 = (decimal)movimentoAjuste.AliqCofins;
            var registroM515 = ObterRegistroM515DoMovimento(movimentoAjuste);
            registroM510.RegistrosM515.Add(registroM515);
            return registroM510;
        }
        
        private PisCofinsM500 ObterM500ParaAjuste(NaturezaTipoCreditoConfig naturezaTipoCreditoAjustes, decimal aliqAjuste)
        {
            // Credit types are tried in ascending TipoCreditoId order, and the first with a
            // matching M500 wins. An M500 with zero calculated credit is skipped.
            return naturezaTipoCreditoAjustes.TiposCreditosNaturezaConfiguracao.OrderBy(t => t.TipoCreditoId).Select(t =>
                _storeContrib.M500Records.FirstOrDefault(c => c.TipoCredito == t.TipoCreditoId.ToString() && AliquotaEfetiva(c) == aliqAjuste && c.ValorCreditoApurado != 0M)).FirstOrDefault(m500 => m500 != (PisCofinsM500)null);
        }
        
         /// <summary>
         /// A nonzero percentage rate takes precedence; otherwise the per-unit value rate is
         /// compared.
         /// </summary>
         private static decimal AliquotaEfetiva(PisCofinsM500 registroM500){
            if(registroM500.PercentualAliquota != 0){
                return registroM500.PercentualAliquota;
            }
            return registroM500.ValorAliquota;
        }
    }
}
