/*
 * These methods build tax-period adjustment records from the data held in an IApuracaoStore, which
 * supplies the period id, date range, tax id, establishment, movements and the adjustment lists.
 * One method sums stored adjustment movements for a group and adjustment code. Another records a
 * payable detail for the period. A third turns qualifying outbound documents into one adjustment
 * movement each and inserts them as a batch. The last records an additional-information entry
 * carrying an ICMS total over a set of CFOPs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using LinqToDB.Common;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Apurar;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Dominio;
using GaldeZa.Dominio.AjusteApuracaoMov;
using AjusteApuracaoMovimento = GaldeZa.Dominio.AjusteApuracaoMov.AjusteApuracaoMovimento;
using TaxOne.Infra.AjusteApuracao;
using TaxOne.Infra.AjusteApuracaoMov;
using TaxOne.Tipos;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoGeracaoAjusteApuracao
    {
        /// <summary>
        /// Joins adjustment movements to taxes and to adjustment definitions. It then keeps only
        /// rows for the store's tax, the given definition group, a document date inside
        /// DataInicio..DataFinal inclusive, and an adjustment code equal to CodAjusteId as a
        /// string. It returns the sum of their Valor.
        /// </summary>
        public decimal ObterTotalAjustesApuracaoPorGrupoECodigoAjuste(string Grupo, MovimentoAjusteVinculado movimentoAjusteVinculado, IApuracaoStore apuracaoStore)
        {
            var total = apuracaoStore.AjusteDaApuracaoMov.Join(apuracaoStore.Impostos,
                ajm => ajm.Imposto,
                i => i.ID,
                (ajm, i) => new {ajm, i})
            .Join(apuracaoStore.AjusteDaApuracao,
                a => a.ajm.AjusteApuracao,
                aj => aj.ID,
                (a, aj) => new {a, aj})
            .Where(a => a.a.ajm.Imposto == a.a.i.ID 
                && a.a.i.ID == apuracaoStore.ImpostoId
                && a.aj.Grupo == Grupo
                && a.a.ajm.DataDocumento >= apuracaoStore.DataInicio
                && a.a.ajm.DataDocumento <= apuracaoStore.DataFinal
                && a.a.ajm.AjusteApuracao == movimentoAjusteVinculado.CodAjusteId.ToString())
            .Select(a => new { Valor = a.a.ajm.Valor })
            .Sum(c => c.Valor);

            return total;
        }

        public void AdicionarApuracaoPeriodoDetalhe(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado, decimal totalValorAjusteDebitoEspecial)
        {
            // The object is created before the receipt-code check, so when the code is empty it is
            // simply dropped and nothing is persisted.
            var apuracaoPeriodoDetalhe = DBTaxOne.CreateObject<ApuracaoPeriodoDetalhe>();
                        
            if (movimentoAjusteVinculado.CodigoReceita.IsNullOrEmpty())
            {
                return;
            }

            apuracaoPeriodoDetalhe.PeriodoApuracaoId = apuracaoStore.ApuracaoPeriodoId;
            apuracaoPeriodoDetalhe.UF = apuracaoStore.Estabelecimento.UF;
            apuracaoPeriodoDetalhe.CodigoObrigacao = movimentoAjusteVinculado.CodigoObrigacao;
            // The due date is counted from the period end, e.g. DataFinal on the 31st with
            // DiasVencimento 10 gives the 10th of the next month.
            apuracaoPeriodoDetalhe.DataVencimentoObrigacao = apuracaoStore.DataFinal.AddDays(movimentoAjusteVinculado.DiasVencimento);
            // The amount to pay is taken as passed in; no total is computed here.
            apuracaoPeriodoDetalhe.ValorRecolher = totalValorAjusteDebitoEspecial;
            apuracaoPeriodoDetalhe.CodigoReceita = movimentoAjusteVinculado.CodigoReceita;
            apuracaoPeriodoDetalhe.Add();

        }

        /// <summary>
        /// Each document group yields one adjustment movement. Its Valor is the sum of ValorFcpIcms
        /// over the group's items, and its access key comes from the group's first item.
        /// </summary>
        public void AdicionarAjusteFECOPDecucaoOuDebitoEspecial(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado, string codigoSefaz)
        {
            var movimentosFiltrados = ObterMovimentosEntradaComFCPICMSAgrupados(apuracaoStore, movimentoAjusteVinculado);

            decimal totalAjuste = new decimal();

            //Armazena na lista para fazer IncluirEmLote
            List<AjusteApuracaoMovimento> ajustes = new List<AjusteApuracaoMovimento>();

            foreach (var movimentos in movimentosFiltrados)
            {
                var ajusteApuracaoMovimento = new AjusteApuracaoMovimento
                {
                    Entidade = apuracaoStore.EntidadeId,
                    PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId,
                    Imposto = apuracaoStore.ImpostoId,
                    UF = apuracaoStore.Estabelecimento.UF,
                    OrigemMovimentoAjuste = true,
                    AjusteApuracao = movimentoAjusteVinculado.CodAjusteId.ToString(),

                    ObjType = movimentos.Key.ObjType,
                    DocEntry = movimentos.Key.DocEntry,
                    DataDocumento = movimentos.Key.DocLanc,
                    Serie = movimentos.Key.SeriesStr,
                    SubSerie = movimentos.Key.SubStr,
                    NumeroDocumento = movimentos.Key.Serial.ToString(),
                    ChaveAcesso = movimentos.First().ChaveNfe,
                    CodigoAjusteSefaz = codigoSefaz,
                    TipoImposto = 1,
                    Valor = movimentos.Sum(c => c.ValorFcpIcms)
                };

                totalAjuste = totalAjuste + ajusteApuracaoMovimento.Valor;

                ajustes.Add(ajusteApuracaoMovimento);
                // The movement also goes into the store's own list, so later queries over the
                // store in the same run, such as the group and code total, include it.
                apuracaoStore.AjusteDaApuracaoMov.Add(ajusteApuracaoMovimento);
            }

            // All movements are inserted in one batch after the loop; with no qualifying groups an
            // empty array is passed.
            _todosOsAjustesApuracaoMovimento.IncluirEmLote(ajustes.ToArray());
        }

        private IEnumerable<IGrouping<dynamic, GaldeZa.DI.Sped.Movimento>> ObterMovimentosEntradaComFCPICMSAgrupados(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado)
        {
            // Keeps outbound movements with positive ValorFcpIcms and Situacao other than "02",
            // applies the operation filter, and then groups them by document identity. Utilizacao
            // is part of the grouping key so it can be filtered afterwards.
            var movimentosFiltrados = apuracaoStore.Movimentos
                .Where(c => c.Situacao != "02" && c.IndicadorOperacao == Sped.IndicadorOperacaoEnum.Saida && c.ValorFcpIcms > 0)
                .AplicarFiltroApuracao(movimentoAjusteVinculado.OperacaoEnum)
                .GroupBy(c => new {
                    c.DocEntry, c.DocLanc, c.ObjType, c.Serial, c.SubStr, c.SeriesStr, c.Utilizacao
                })
                .ToList();

            // A CodigoUtilizacao of 0 means no filtering by utilization; any other value keeps
            // only the groups whose key matches it.
            if (movimentoAjusteVinculado.CodigoUtilizacao != 0)
            {
                movimentosFiltrados = movimentosFiltrados.Where(c => c.Key.Utilizacao == movimentoAjusteVinculado.CodigoUtilizacao).ToList();
            }

            return movimentosFiltrados;
        }

        public void AdicionarIcmsIncentivado(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado, List<IcmsIncentivadoGoiasCfops> icmsIncentivadoGoiasCfops)
        {
            // IndOperacao is compared with the integer value of Saida; any other value selects the
            // inbound total.
            var ehSaida = Sped.IndicadorOperacaoEnum.Saida.To<int>() == movimentoAjusteVinculado.IndOperacao;
            var cfops = icmsIncentivadoGoiasCfops.Select(c => c.Cfop).ToArray();

            // Both totals are computed over the same CFOP list, but only the one chosen by ehSaida
            // is used.
            var totalSaida = apuracaoStore.Movimentos
                .SomenteSaidas()
                .SomenteComCfops(cfops)
                .Sum(c => c.ValorIcms);

            var totalEntrada = apuracaoStore.Movimentos
                .SomenteEntradas()
                .SomenteComCfops(cfops)
                .Sum(c => c.ValorIcms);

            var valorTotalIcms = ehSaida ? totalSaida : totalEntrada;

            // A zero or negative total records nothing.
            if (valorTotalIcms <= 0)
            {
                return;
            }

            if (valorTotalIcms > 0)
            {
                var ApuracaoPeriodoInfAdic = DBTaxOne.CreateObject<Apuracao.InormacoesAdicionais.ApuracaoPeriodoInfAdicional>();
                ApuracaoPeriodoInfAdic.PeriodoId = apuracaoStore.ApuracaoPeriodoId;
                ApuracaoPeriodoInfAdic.CodInfAdicional = movimentoAjusteVinculado.CodigoInfAdicional;
                ApuracaoPeriodoInfAdic.Valor = valorTotalIcms;
                ApuracaoPeriodoInfAdic.DescInfAdicional = movimentoAjusteVinculado.DescricaoInfAdicional;
                // Complemento repeats the additional-information description.
                ApuracaoPeriodoInfAdic.Complemento = movimentoAjusteVinculado.DescricaoInfAdicional;
                ApuracaoPeriodoInfAdic.Origem = OrigemStatusEnum.Automatico;
                ApuracaoPeriodoInfAdic.Add();

                // The entry is kept in the store's ICMS additional-information list as well as
                // being persisted.
                apuracaoStore.ApuracaoPeriodoInfAdicionalICMS.Add(ApuracaoPeriodoInfAdic);
            }
        }

    }
}
