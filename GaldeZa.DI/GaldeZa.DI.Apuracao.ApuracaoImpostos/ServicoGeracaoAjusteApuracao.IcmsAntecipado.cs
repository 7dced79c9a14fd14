/*
 * Builds ICMS adjustment movements for one assessment period and records each in the store's
 * AjusteDaApuracaoMov list and through _todosOsAjustesApuracaoMovimento. AdicionarIcmsAntecipado
 * creates one movement per group of source movements, taking document fields from the group key
 * and, for the anticipated ICMS category, summed or maximum tax figures. AdicionarIcmsAntDeducao
 * derives a single deduction from totals of movements whose CFOP is configured for the entity, and
 * writes it only when that deduction is positive. AdicionarIcmsAntEstorno writes one movement
 * carrying the balance the caller passes in and copies that balance to the caller's reversal
 * variable.
 */
using System.Collections.Generic;
using System.Linq;
using LinqToDB.Common;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Dominio.AjusteApuracaoMov;
using GaldeZa.Infra.AjusteApuracaoMov;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoGeracaoAjusteApuracao
    {
        /// <summary>
        /// Produces one adjustment movement per group; document date, object type, entry, series,
        /// number, access key and item all come from the group key.
        /// </summary>
        public void AdicionarIcmsAntecipado(IApuracaoStore apuracaoStore,
            MovimentoAjusteVinculado movimentoAjusteVinculado, string codigoSefaz)
        {
            var movimentosGrupados = ObterMovimentosConsideradosAjusteIcmsAntecipadosAgrupados(apuracaoStore,
                movimentoAjusteVinculado);

            // Movements are added to the store one at a time but persisted together in a single
            // batch after the loop.
            var lstCriados = new List<AjusteApuracaoMovimento>();

            foreach (var itemAgrupado in movimentosGrupados)
            {
                var movimentoAjusteApuracao = new AjusteApuracaoMovimento
                {
                    Entidade = apuracaoStore.EntidadeId,
                    PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId,
                    Imposto = apuracaoStore.ImpostoId,
                    UF = apuracaoStore.Estabelecimento.UF,
                    OrigemMovimentoAjuste = true,
                    AjusteApuracao = movimentoAjusteVinculado.CodAjusteId.ToString(),
                    DataDocumento = itemAgrupado.Key.DocLanc,
                    ObjType = itemAgrupado.Key.ObjType,
                    DocEntry = itemAgrupado.Key.DocEntry,
                    Serie = itemAgrupado.Key.SeriesStr,
                    SubSerie = itemAgrupado.Key.SubStr,
                    NumeroDocumento = itemAgrupado.Key.Serial.ToString(),
                    ChaveAcesso = itemAgrupado.Key.ChaveNfe,
                    Complemento = movimentoAjusteVinculado.Complemento,
                    NumeroDeclaracao = movimentoAjusteVinculado.NumeroDeclaracao,
                    Item = itemAgrupado.Key.Item,
                    ValorOutros = 0,
                };

                // Base, rate and value are filled only for the anticipated ICMS category; for any
                // other category they keep their default values.
                if (movimentoAjusteVinculado.CatImposto == TipoImpostoEnum.ICMSAntecipado.To<int>())
                {
                    movimentoAjusteApuracao.BaseImposto = itemAgrupado.Sum(c => c.BaseICMSAnt);
                    // The rate is the largest in the group rather than a sum; for items at 12 and
                    // 18 the movement gets 18.
                    movimentoAjusteApuracao.AliqImposto = itemAgrupado.Max(c => c.AliqICMSAnt);
                    movimentoAjusteApuracao.Valor = itemAgrupado.Sum(c => c.ValorICMSAnt);

                    // Max over strings ignores nulls, so the check passes when at least one
                    // movement in the group carries a collection document number.
                    if (movimentoAjusteVinculado.GerarDocumentoArrecadacao
                        && !itemAgrupado.Max(c => c.NumDocArrecadacaoEstadual).IsNullOrEmpty())
                    {
                        movimentoAjusteApuracao.NumDocArrecadacaoEstadual = itemAgrupado.Max(v => v.NumDocArrecadacaoEstadual);
                        movimentoAjusteApuracao.TipoDocArrecadacao = itemAgrupado.Max(v => v.TipoDocArrecadacao);
                    }
                }

                movimentoAjusteApuracao.CodigoAjusteSefaz = codigoSefaz;
                movimentoAjusteApuracao.CodInfAdicional = movimentoAjusteVinculado.CodigoInfAdicional;
                movimentoAjusteApuracao.DescInfAdicional = movimentoAjusteVinculado.DescricaoInfAdicional;
                // TipoImposto is fixed to ICMS, while CatImposto keeps the linked configuration's
                // category.
                movimentoAjusteApuracao.TipoImposto = (int)TipoImpostoEnum.ICMS;
                movimentoAjusteApuracao.CatImposto = movimentoAjusteVinculado.CatImposto;

                lstCriados.Add(movimentoAjusteApuracao);

                apuracaoStore.AjusteDaApuracaoMov.Add(movimentoAjusteApuracao);
            }

            // Persists every movement built in the loop in one call; with no groups an empty array
            // is passed.
            _todosOsAjustesApuracaoMovimento.IncluirEmLote(lstCriados.ToArray());
        }

        public void AdicionarIcmsAntDeducao(IApuracaoStore apuracaoStore,
            MovimentoAjusteVinculado movimentoAjusteVinculado,
            string codigoSefaz)
        {
            var relacaoEntreVendasOperCreModFiscalSt = 0m;
            var base7135DoIcmsAntecipado = 0m;
            var valorIcmsAntecipadoCalculado = 0m;
            var deducaoAntecipacaoIcmsSt = 0m;

            // CFOPs configured for this entity; the outgoing and incoming totals below include
            // only movements with these codes.
            var lstCfopSeleciondas = DBGaldeZa.GetAll<Decreto38455Cfops>()
                .Where(c => c.EntidadeId == apuracaoStore.EntidadeId)
                .ToList()
                .Select(c => c.Cfop).ToArray();

            var somaValorContabilSaida = apuracaoStore.Movimentos
                .SomenteSaidas()
                .SomenteComCfops(lstCfopSeleciondas)
                .Sum(c => c.ValorContabil);

            var somaIcmsSaida = apuracaoStore.Movimentos
                .SomenteSaidas()
                .SomenteComCfops(lstCfopSeleciondas)
                .Sum(c => c.ValorIcms);

            var somaValorContabilEntrada = apuracaoStore.Movimentos
                .SomenteEntradas()
                .SomenteComCfops(lstCfopSeleciondas)
                .Sum(c => c.ValorContabil);

            var somaValorIcmsEntrada = apuracaoStore.Movimentos
                .SomenteEntradas()
                .SomenteComCfops(lstCfopSeleciondas)
                .Sum(c => c.ValorIcms);

            var somaValorIcmsAntEntrada = apuracaoStore.Movimentos
                .SomenteEntradas()
                .SomenteComCfops(lstCfopSeleciondas)
                .Sum(c => c.ValorICMSAnt);

            // Both sums must be positive, which keeps the division away from a zero denominator;
            // otherwise the ratio stays 0.
            if (somaValorContabilSaida > 0 && somaIcmsSaida > 0)
            {
                // Example: outgoing accounting value 1000 and ICMS 180 give a ratio of 0.18.
                relacaoEntreVendasOperCreModFiscalSt = somaIcmsSaida / somaValorContabilSaida;
            }

            if (somaValorContabilEntrada > 0)
            {
                // Incoming accounting value is raised by 35%, so 500 becomes 675.
                base7135DoIcmsAntecipado = somaValorContabilEntrada * 1.35m;
            }

            if (relacaoEntreVendasOperCreModFiscalSt > 0 && base7135DoIcmsAntecipado > 0)
            {
                // Continuing the example, 0.18 × 675 = 121.5; if either factor is 0 the calculated
                // value stays 0.
                valorIcmsAntecipadoCalculado = relacaoEntreVendasOperCreModFiscalSt * base7135DoIcmsAntecipado;
            }

            // Subtracts the anticipated ICMS and the ordinary ICMS already on entries; 121.5 − 20
            // − 90 = 11.5.
            deducaoAntecipacaoIcmsSt =
                valorIcmsAntecipadoCalculado - somaValorIcmsAntEntrada - somaValorIcmsEntrada;

            // A zero or negative deduction ends the method without creating, persisting or storing
            // any movement.
            if (deducaoAntecipacaoIcmsSt <= 0)
                return;

            ObterMovimentosConsideradosAjusteIcmsAntecipadosNaoVinculadosNf(apuracaoStore,
                movimentoAjusteVinculado);

            // The document date is the period end date moved forward by DiasVencimento days.
            var movimentoAjusteApuracao = new AjusteApuracaoMovimento
            {
                Entidade = apuracaoStore.EntidadeId,
                PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId,
                Imposto = apuracaoStore.ImpostoId,
                UF = apuracaoStore.Estabelecimento.UF,
                OrigemMovimentoAjuste = true,
                AjusteApuracao = movimentoAjusteVinculado.CodAjusteId.ToString(),
                DataDocumento = apuracaoStore.DataFinal.AddDays(movimentoAjusteVinculado.DiasVencimento),
                Complemento = movimentoAjusteVinculado.Complemento,
                ValorOutros = 0,
                Valor = deducaoAntecipacaoIcmsSt,
                CodigoAjusteSefaz = codigoSefaz,
                TipoImposto = (int)TipoImpostoEnum.ICMS,
            };

            // Saved individually, then added to the store's in-memory list.
            _todosOsAjustesApuracaoMovimento.Incluir(movimentoAjusteApuracao);

            apuracaoStore.AjusteDaApuracaoMov.Add(movimentoAjusteApuracao);
        }

        /// <summary>
        /// Writes one movement worth valorSaldoTransportar with no checks on it, so a zero or
        /// negative balance is written as given.
        /// </summary>
        public void AdicionarIcmsAntEstorno(IApuracaoStore apuracaoStore,
            MovimentoAjusteVinculado movimentoAjusteVinculado,
            ref decimal valorSaldoTransportar, ref decimal valorEstornoCredito, string codigoSefaz)
        {
            ObterMovimentosConsideradosAjusteIcmsAntecipadosNaoVinculadosNf(apuracaoStore,
                movimentoAjusteVinculado);

            var movimentoAjusteApuracao = new AjusteApuracaoMovimento
            {
                Entidade = apuracaoStore.EntidadeId,
                PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId,
                Imposto = apuracaoStore.ImpostoId,
                UF = apuracaoStore.Estabelecimento.UF,
                OrigemMovimentoAjuste = true,
                CodigoAjusteSefaz = codigoSefaz,
                AjusteApuracao = movimentoAjusteVinculado.CodAjusteId.ToString(),
                DataDocumento = apuracaoStore.DataFinal.AddDays(movimentoAjusteVinculado.DiasVencimento),
                Complemento = movimentoAjusteVinculado.Complemento,
                ValorOutros = 0,
                Valor = valorSaldoTransportar,
                TipoImposto = (int)TipoImpostoEnum.ICMS,
            };

            // The caller's reversal value becomes the balance; valorSaldoTransportar itself is not
            // changed here.
            valorEstornoCredito = valorSaldoTransportar;

            _todosOsAjustesApuracaoMovimento.Incluir(movimentoAjusteApuracao);

            apuracaoStore.AjusteDaApuracaoMov.Add(movimentoAjusteApuracao);
        }
    }
}
