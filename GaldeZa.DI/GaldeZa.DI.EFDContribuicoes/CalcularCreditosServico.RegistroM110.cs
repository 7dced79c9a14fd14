/*
 * Builds an M110 adjustment record from a dynamic adjustment movement and ties it to a stored M100
 * credit record whose effective rate equals the movement's PIS rate. When no M100 matches, no
 * record is produced.
 */
using System;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao;

namespace GaldeZa.DI.EFDContribuicoes
{
    public partial class CalcularCreditosServico
    {
        private PisCofinsM110 ObterRegistroM110DoMovimento(dynamic movimentoAjuste, NaturezaTipoCreditoConfig naturezaTipoCreditoAjustes)
        {
            var m100 = ObterM100ParaAjuste(naturezaTipoCreditoAjustes, movimentoAjuste.AliqPIS);
            // With no matching M100, callers receive null.
            if (m100 == null)
                return null;

            var m110 = DBGaldeZa.CreateObject<PisCofinsM110>();
            m110.TipoAjusteId = naturezaTipoCreditoAjustes.TipoAjuste;
            // Example: BasePIS 1000 and AliqPIS 1.65 give 16.50, rounded to two decimals.
            m110.ValorAjuste = (decimal)Math.Round(movimentoAjuste.BasePIS * (movimentoAjuste.AliqPIS / 100), 2);
            m110.CodigoAjuste = naturezaTipoCreditoAjustes.CodigoAjuste;
            m110.NumeroDocumento = movimentoAjuste.Serial;
            // ValorAjuste must already be set, since it is passed into the description.
            m110.DescricaoAjuste = FormatarDescricaoAjuste(movimentoAjuste, m110.ValorAjuste);
            m110.DataReferencia = movimentoAjuste.DataEntradaSaida;
            m110.TipoCredito = m100.TipoCredito;
            m110.AliqPisM100 = movimentoAjuste.AliqPIS;

            var m115 = ObterRegistroM115DoMovimento(movimentoAjuste);
            // Each M110 built here holds one M115 taken from the same movement.
            m110.RegistrosM115.Add(m115);

            return m110;
        }
        private PisCofinsM100 ObterM100ParaAjuste(NaturezaTipoCreditoConfig naturezaTipoCreditoAjustes, decimal aliqAjuste)
        {
            // Credit types are tried in ascending id order; only M100s with nonzero apurado credit
            // qualify, and the first hit wins.
            return (from t in naturezaTipoCreditoAjustes.TiposCreditosNaturezaConfiguracao.OrderBy(t => t.TipoCreditoId)
                    select _storeContrib.M100Records.FirstOrDefault(c => c.TipoCredito == t.TipoCreditoId.ToString()
                        && AliquotaEfetiva(c) == aliqAjuste
                        && c.ValorCreditoApurado != 0)).FirstOrDefault(m100 => m100 != null);
        }
        private static decimal AliquotaEfetiva(PisCofinsM100 registroM100)
        {
            // The percentage rate is used unless it is zero, in which case ValorAliquota is used.
            return registroM100.PercentualAliquota != 0 ? registroM100.PercentualAliquota : registroM100.ValorAliquota;
        }
    }
}
