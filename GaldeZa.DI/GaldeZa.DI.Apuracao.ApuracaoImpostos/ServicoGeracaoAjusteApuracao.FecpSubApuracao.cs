/*
 * Builds adjustment-movement records (AjusteApuracaoMovimento) for a tax assessment held in an
 * IApuracaoStore, from linked-adjustment settings and the store's movements. Each public method
 * fills a new record from the store's entity, period, tax and state plus the linked adjustment's
 * code and complement. It then puts the record in two places: the store's AjusteDaApuracaoMov list
 * and the _todosOsAjustesApuracaoMovimento repository. The sub-assessment path first groups
 * qualifying movements and emits one record per group, persisted in a single batch. The other
 * paths emit one record per call, and ObterCodigoSefazConformeCodAjusteEUf supplies the SEFAZ code
 * that two of them take as an argument.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.AjusteApuracaoMov;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Infra.AjusteApuracaoMov;
using TaxOne.Tipos;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoGeracaoAjusteApuracao
    {

        /// <summary>
        /// Writes one adjustment per group of movements with a positive ValorICMSAnt. The record
        /// carries the caller's sub-assessment tax and period ids instead of the store's own
        /// ImpostoId and ApuracaoPeriodoId.
        /// </summary>
        public void AdicionarAjusteSubApuracaoSC(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado, int impostoSubApuracaoId, int periodoSubApuracaoId)
        {
            var movimentosAgrupados = ObterMovimentosSubApuracaoAgrupados(apuracaoStore, movimentoAjusteVinculado);
            // With no qualifying groups the method returns before IncluirEmLote, so nothing is
            // added to the store or the repository.
            if (movimentosAgrupados.IsEmpty())
                return;

            var movimentosAjusteAgrupados = new List<AjusteApuracaoMovimento>();
            foreach (var movimentosAgrupado in movimentosAgrupados)
            {
                var ajusteApuracaoMovimento = new AjusteApuracaoMovimento();

                ajusteApuracaoMovimento.Entidade = apuracaoStore.EntidadeId;
                ajusteApuracaoMovimento.PeriodoApuracao = periodoSubApuracaoId;
                ajusteApuracaoMovimento.Imposto = impostoSubApuracaoId;
                ajusteApuracaoMovimento.UF = apuracaoStore.Estabelecimento.UF;
                ajusteApuracaoMovimento.OrigemMovimentoAjuste = true;
                ajusteApuracaoMovimento.AjusteApuracao = movimentoAjusteVinculado.CodAjusteId;

                // Key is typed dynamic, so these member reads bind at run time; renaming a
                // grouping field compiles but fails when this line runs.
                ajusteApuracaoMovimento.ObjType = movimentosAgrupado.Key.ObjType;
                ajusteApuracaoMovimento.DocEntry = movimentosAgrupado.Key.DocEntry;
                ajusteApuracaoMovimento.DataDocumento = movimentosAgrupado.Key.DocLanc;
                ajusteApuracaoMovimento.Serie = movimentosAgrupado.Key.SeriesStr;
                ajusteApuracaoMovimento.SubSerie = movimentosAgrupado.Key.SubStr;
                ajusteApuracaoMovimento.NumeroDeclaracao = movimentosAgrupado.Key.Serial.ToString();
                // Every movement in a group shares the document fields of the key, so the access
                // key is taken from the first one.
                ajusteApuracaoMovimento.ChaveAcesso = movimentosAgrupado.First().ChaveNfe;
                // This runs after the Serial assignment above, so the stored NumeroDeclaracao is
                // always the linked adjustment's value.
                ajusteApuracaoMovimento.NumeroDeclaracao = movimentoAjusteVinculado.NumeroDeclaracao;
                ajusteApuracaoMovimento.Complemento = movimentoAjusteVinculado.Complemento;
                ajusteApuracaoMovimento.IndApuracaoICMSid = movimentoAjusteVinculado.IndicadorApuracaoICMSid;
                ajusteApuracaoMovimento.TipoImposto = 8;

                // The group's values are summed. For example, two item lines of 10.00 and 5.50 in
                // one key give a Valor of 15.50.
                ajusteApuracaoMovimento.Valor = movimentosAgrupado.Sum(c => c.ValorICMSAnt);

                movimentosAjusteAgrupados.Add(ajusteApuracaoMovimento);
                // Records reach the store list one by one inside the loop but are sent to the
                // repository together in one batch after the loop.
                apuracaoStore.AjusteDaApuracaoMov.Add(ajusteApuracaoMovimento);
            }

            _todosOsAjustesApuracaoMovimento.IncluirEmLote(movimentosAjusteAgrupados.ToArray());
        }

        /// <summary>
        /// Writes a single FECP adjustment capped by the debit balance. Output movements are used
        /// only to decide the cap and the document date.
        /// </summary>
        public void AdicionarAjustesFECPRJ(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movAjusteVinculado, List<Movimento> movimentos, decimal saldoApuradoDevedor, decimal valorFcp)
        {
            var movimentosSaida = movimentos.SomenteSaidas();

            // A CodigoUtilizacao of zero means the output movements are not narrowed by
            // utilization.
            if (movAjusteVinculado.CodigoUtilizacao != 0)
            {
                movimentosSaida = movimentosSaida.Where(c => c.Utilizacao == movAjusteVinculado.CodigoUtilizacao)
                                   .ToList();
            }

            // If the outputs' FCP total exceeds the debit balance, the balance is used. Outputs of
            // 150 against a balance of 100 give 100; outputs of 80 against 100 give valorFcp, not
            // 80.
            var filtrarUtilizacoes = movimentosSaida.Sum(x => x.ValorFcpIcms) > saldoApuradoDevedor;

            var ajusteApuracaoMovimento = new AjusteApuracaoMovimento();
            ajusteApuracaoMovimento.Entidade = apuracaoStore.EntidadeId;
            ajusteApuracaoMovimento.PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId;
            ajusteApuracaoMovimento.Imposto = apuracaoStore.ImpostoId;
            ajusteApuracaoMovimento.UF = apuracaoStore.Estabelecimento.UF;
            ajusteApuracaoMovimento.OrigemMovimentoAjuste = true;
            ajusteApuracaoMovimento.AjusteApuracao = movAjusteVinculado.CodAjusteId.ToString();
            // With no matching outputs, the date falls back to the period start, DataInicio.
            if (movimentosSaida.Any())
                ajusteApuracaoMovimento.DataDocumento = movimentosSaida.First().DocLanc;
            else
                ajusteApuracaoMovimento.DataDocumento = apuracaoStore.DataInicio;
            ajusteApuracaoMovimento.Valor = filtrarUtilizacoes ? saldoApuradoDevedor : valorFcp;
            ajusteApuracaoMovimento.Complemento = movAjusteVinculado.Complemento;

            _todosOsAjustesApuracaoMovimento.Incluir(ajusteApuracaoMovimento);
            apuracaoStore.AjusteDaApuracaoMov.Add(ajusteApuracaoMovimento);
        }

        /// <summary>
        /// Selects the store's movements for the sub-assessment and groups them by document,
        /// utilization, CFOP and item. Grouping on these fields can give several groups for one
        /// document.
        /// </summary>
        private IEnumerable<IGrouping<dynamic, Movimento>> ObterMovimentosSubApuracaoAgrupados(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoImpostoAjuste)
        {
            return apuracaoStore.Movimentos
                                .Where(c => c.Situacao != "02" &&
                                       c.IndicadorOperacao.To<int>() == (IndicadorOperacaoEnum.Entrada.To<int>() > movimentoImpostoAjuste.IndOperacao ? c.IndicadorOperacao.To<int>() : movimentoImpostoAjuste.IndOperacao) && c.ValorICMSAnt > 0)
                                .AplicarFiltroApuracao(movimentoImpostoAjuste.OperacaoEnum)
                                .GroupBy(c => new { c.DocEntry, c.DocLanc, c.ObjType, c.Serial, c.SubStr, c.SeriesStr, c.Utilizacao, c.Cfop, c.ItemCode })
                                .ToList();
        }

        /// <summary>
        /// Works like AdicionarAjustesFECPRJ, with the same cap on the debit balance, but also
        /// stores the given SEFAZ code and sets TipoImposto to 1.
        /// </summary>
        public void AdicionarAjustesFECPRJouPE(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movAjusteVinculado, List<Movimento> movimentos, decimal saldoApuradoDevedor, decimal valorFcp, string codigoSefaz)
        {
            var movimentosSaida = movimentos.SomenteSaidas();

            if (movAjusteVinculado.CodigoUtilizacao != 0)
            {
                movimentosSaida = movimentosSaida.Where(c => c.Utilizacao == movAjusteVinculado.CodigoUtilizacao)
                                   .ToList();
            }

            var filtrarUtilizacoes = movimentosSaida.Sum(x => x.ValorFcpIcms) > saldoApuradoDevedor;

            var ajusteApuracaoMovimento = new AjusteApuracaoMovimento();
            ajusteApuracaoMovimento.Entidade = apuracaoStore.EntidadeId;
            ajusteApuracaoMovimento.PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId;
            ajusteApuracaoMovimento.Imposto = apuracaoStore.ImpostoId;
            ajusteApuracaoMovimento.UF = apuracaoStore.Estabelecimento.UF;
            ajusteApuracaoMovimento.OrigemMovimentoAjuste = true;
            ajusteApuracaoMovimento.AjusteApuracao = movAjusteVinculado.CodAjusteId.ToString();
            if (movimentosSaida.Any())
                ajusteApuracaoMovimento.DataDocumento = movimentosSaida.First().DocLanc;
            else
                ajusteApuracaoMovimento.DataDocumento = apuracaoStore.DataInicio;
            ajusteApuracaoMovimento.Valor = filtrarUtilizacoes ? saldoApuradoDevedor : valorFcp;
            ajusteApuracaoMovimento.Complemento = movAjusteVinculado.Complemento;
            ajusteApuracaoMovimento.CodigoAjusteSefaz = codigoSefaz;
            ajusteApuracaoMovimento.TipoImposto = 1;

            _todosOsAjustesApuracaoMovimento.Incluir(ajusteApuracaoMovimento);
            apuracaoStore.AjusteDaApuracaoMov.Add(ajusteApuracaoMovimento);
        }

        /// <summary>
        /// The amount, tax type and state come straight from the caller with no capping. The output
        /// filter below affects only DataDocumento.
        /// </summary>
        public void AdicionarAjustesFECP(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movAjusteVinculado, List<Movimento> movimentos, decimal valor, string codigoSefaz, int tipoImposto, string uf)
        {
            var movimentosSaida = movimentos.SomenteSaidas();

            if (movAjusteVinculado.CodigoUtilizacao != 0)
            {
                movimentosSaida = movimentosSaida.Where(c => c.Utilizacao == movAjusteVinculado.CodigoUtilizacao)
                                   .ToList();
            }

            var ajusteApuracaoMovimento = new AjusteApuracaoMovimento();
            ajusteApuracaoMovimento.Entidade = apuracaoStore.EntidadeId;
            ajusteApuracaoMovimento.PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId;
            ajusteApuracaoMovimento.Imposto = apuracaoStore.ImpostoId;
            // The state comes from the uf argument, not from the establishment as in the other
            // methods.
            ajusteApuracaoMovimento.UF = uf;
            ajusteApuracaoMovimento.OrigemMovimentoAjuste = true;
            ajusteApuracaoMovimento.AjusteApuracao = movAjusteVinculado.CodAjusteId.ToString();
            if (movimentosSaida.Any())
                ajusteApuracaoMovimento.DataDocumento = movimentosSaida.First().DocLanc;
            else
                ajusteApuracaoMovimento.DataDocumento = apuracaoStore.DataInicio;
            ajusteApuracaoMovimento.Valor = valor;
            ajusteApuracaoMovimento.Complemento = movAjusteVinculado.Complemento;
            ajusteApuracaoMovimento.CodigoAjusteSefaz = codigoSefaz;
            ajusteApuracaoMovimento.TipoImposto = tipoImposto;

            _todosOsAjustesApuracaoMovimento.Incluir(ajusteApuracaoMovimento);
            apuracaoStore.AjusteDaApuracaoMov.Add(ajusteApuracaoMovimento);
        }

        /// <summary>
        /// Matches on both adjustment id and state and takes the first hit. It falls back to
        /// string.Empty when nothing matches or the match has a null Sefaz.
        /// </summary>
        public static string ObterCodigoSefazConformeCodAjusteEUf(IApuracaoStore _ApuracaoStore, string codAjuste, string UF)
        {
            var ajuste = _ApuracaoStore.AjusteApuracaoUfs.FirstOrDefault(c => c.AjusteApuracaoID == codAjuste && c.UF == UF);

            return ajuste?.Sefaz ?? string.Empty;
        }

        /// <summary>
        /// Writes one adjustment dated at the period start with the caller's value and the linked
        /// additional-information code; no movements are read.
        /// </summary>
        public void AdicionarAjustesICMSAntecipadoSaldoATransportar(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado, decimal valor)
        {
            AjusteApuracaoMovimento ajusteApuracaoMovimento = new AjusteApuracaoMovimento
            {
                Entidade = apuracaoStore.EntidadeId,
                PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId,
                Imposto = apuracaoStore.ImpostoId,
                UF = apuracaoStore.Estabelecimento.UF,
                OrigemMovimentoAjuste = true,
                AjusteApuracao = movimentoAjusteVinculado.CodAjusteId.ToString(),
                DataDocumento = apuracaoStore.DataInicio,
                NumeroDeclaracao = movimentoAjusteVinculado.NumeroDeclaracao,
                Complemento = movimentoAjusteVinculado.Complemento,
                Valor = valor,
                CodInfAdicional = movimentoAjusteVinculado.CodigoInfAdicional
            };

            // Unlike the other single-record methods, this one adds the record to the store before
            // handing it to the repository.
            apuracaoStore.AjusteDaApuracaoMov.Add(ajusteApuracaoMovimento);
            _todosOsAjustesApuracaoMovimento.Incluir(ajusteApuracaoMovimento);
        }
    }
}
