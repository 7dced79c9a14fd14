/*
 * Builds tax-assessment adjustment records from a store holding the establishment, period,
 * movements and adjustment settings. The public Adicionar methods hand work to generator methods.
 * The ICMS and FCP ones first produce adjustments and a total, then pass that total to the
 * special-debit detail step. The deferred-ICMS generator pairs grouped fiscal movements with
 * linked adjustment settings, appends each non-zero result to the store's adjustment list, writes
 * any additional-information record, and saves the batch at the end. A grouping step later reads
 * that same store list to write period detail rows per date and obligation code.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI;
using GaldeZa.DI.Apuracao.InormacoesAdicionais;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Ciap;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Dominio.AjusteApuracaoMov;
using AjusteApuracaoMovimento = GaldeZa.Dominio.AjusteApuracaoMov.AjusteApuracaoMovimento;
using TaxOne.Ecf.UI;
using TaxOne.Infra.AjusteApuracaoMov;
using TaxOne.Tipos;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoGeracaoAjusteApuracao
    {
        private readonly CiapCreditService _ciapCreditService = new CiapCreditService();
        private const int semUtilizacao = 0;
        public ServicoGeracaoAjusteApuracao()
        {
            // Resolves the adjustment repository; the deferred generator needs it for its final
            // batch insert.
            _todosOsAjustesApuracaoMovimento = this.Resolve<TodosOsAjustesApuracaoMovimento>();
        }
        public void AdicionarAjustesICMSAdicionalFCP(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado, string codigoSefaz)
        {
            GerarAjusteApuracaoMovimentoICMSAdicionalFCP(apuracaoStore, movimentoAjusteVinculado, codigoSefaz);
        }
        public void AdicionarAjustesICMS(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado, string codigoSefaz)
        {
            decimal valorTotal;
            // valorTotal comes back from the generator and is passed on unchanged as the amount
            // for the special-debit detail.
            GerarAjusteApuracaoMovimentoICMS(apuracaoStore, movimentoAjusteVinculado, out valorTotal, codigoSefaz);
            GerarApuracaoPeriodoDetalheDebitosEspeciais(apuracaoStore, movimentoAjusteVinculado, valorTotal);
        }
        public void AdicionarAjustesFCPICMS(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado, string codigoSefaz)
        {
            decimal valorTotal;
            GerarAjusteApuracaoMovimentoFCPICMS(apuracaoStore, movimentoAjusteVinculado, out valorTotal, codigoSefaz);
            GerarApuracaoPeriodoDetalheDebitosEspeciais(apuracaoStore, movimentoAjusteVinculado, valorTotal);
        }
        public void AdicionarAjustesICMSSTRE(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado, string estado, string codigoSefaz)
        {
            GerarAjusteApuracaoMovimentoICMSSTRE(apuracaoStore, movimentoAjusteVinculado, estado, codigoSefaz);
        }
        public void AdicionarAjustesICMSDIFERIDO(IApuracaoStore _ApuracaoStore, List<MovimentoAjusteVinculado> movVinculado)
        {
            GerarAjusteApuracaoMovimentoICMSDIFERIDO(_ApuracaoStore, movVinculado);
        }
        public void GerarAjusteApuracaoMovimentoICMSDIFERIDO(IApuracaoStore _ApuracaoStore, List<MovimentoAjusteVinculado> movVinculado)
        {

            string ufEstabelecimento = _ApuracaoStore.Estabelecimento.UF;
            // Cancelled movements are excluded. The key holds every document and item field, so a
            // document with two items or two CFOPs yields separate groups, and deferred ICMS is
            // summed within each group.
            var queryMovimentoAgrupado = _ApuracaoStore
                                          .Movimentos
                                              .SomenteNaoCancelados()
                                                 .OrderBy((c) => c.DataEntradaSaida)
                                                 .GroupBy(c => new
                                                 {
                                                     indOper = c.IndOper,
                                                     entidade = c.Entidade,
                                                     docLanc = c.DocLanc,
                                                     objType = c.ObjType,
                                                     docEntry = c.DocEntry,
                                                     model = c.Model,
                                                     serial = c.Serial,
                                                     chaveNfe = c.ChaveNfe,
                                                     seriesStr = c.SeriesStr,
                                                     subStr = c.SubStr,
                                                     cfop = c.Cfop,
                                                     item = c.ItemCode,
                                                     utilizacao = c.Utilizacao,
                                                 });

            var ajustesMovimento = new List<AjusteApuracaoMovimento>();

            // Every group is paired with every linked setting, so 3 groups and 2 settings build 6
            // candidates, and only the non-zero ones are kept.
            foreach (var grupo in queryMovimentoAgrupado)
            {
                foreach (var item in movVinculado)
                {
                    var ajusteApuracaoMovimento = new AjusteApuracaoMovimento
                    {
                        Entidade = _ApuracaoStore.EntidadeId,
                        PeriodoApuracao = _ApuracaoStore.ApuracaoPeriodoId,
                        Imposto = _ApuracaoStore.ImpostoId,
                        UF = _ApuracaoStore.Estabelecimento.UF,
                        OrigemMovimentoAjuste = true,
                        DataDocumento = grupo.Key.docLanc,
                        ObjType = grupo.Key.objType,
                        DocEntry = grupo.Key.docEntry,
                        Serie = grupo.Key.seriesStr,
                        SubSerie = grupo.Key.subStr,
                        NumeroDocumento = grupo.Key.serial.To<string>(),
                        ChaveAcesso = grupo.Key.chaveNfe,
                        AjusteApuracao = item.CodAjusteId,
                        CodigoAjusteSefaz = ObterCodigoSefazConformeCodAjusteEUf(_ApuracaoStore, item.CodAjusteId, _ApuracaoStore.Estabelecimento.UF),
                        TipoImposto = (int)TipoAjusteSped.ICMS,
                    };

                    string codigoAjusteObrigacao = item.CodAjusteId.ToString();
                    // The GIA code is looked up with the adjustment id as text, and it stays 0
                    // outside SP and RJ.
                    int codigoUfAjusteObrigacao = ObterCodigoGia(_ApuracaoStore, codigoAjusteObrigacao, ufEstabelecimento);

                    ajusteApuracaoMovimento.GIA = codigoUfAjusteObrigacao;
                    // ValorOutros starts at zero, so a setting that fails the branch below has
                    // only Valor and AliqImposto left to pass the filter.
                    ajusteApuracaoMovimento.ValorOutros = 0;

                    // Only a deferred-ICMS setting whose utilization code is positive and equals
                    // the group's contributes. For example, a group of two rows with deferred 100
                    // and 50 gets ValorOutros 150, with zero base and rate.
                    if (item.CatImposto == TipoImpostoEnum.ICMSDiferido.To<int>() && item.CodigoUtilizacao == grupo.Key.utilizacao && item.CodigoUtilizacao > 0)
                    {
                        ajusteApuracaoMovimento.BaseImposto = 0;
                        ajusteApuracaoMovimento.AliqImposto = 0;
                        ajusteApuracaoMovimento.ValorOutros = grupo.Sum(c => c.ValorICMSDiferido);
                        ajusteApuracaoMovimento.CodInfAdicional = item.CodigoInfAdicional;
                    }

                    // With DestacarItem the item code is kept on the record; otherwise it stays
                    // unset, although the group was still split by item.
                    if (item.DestacarItem)
                    {
                        ajusteApuracaoMovimento.Item = grupo.Key.item;
                    }

                    ajusteApuracaoMovimento.Cfop = grupo.Key.cfop;
                    // A null complement becomes an empty string.
                    ajusteApuracaoMovimento.Complemento = item.Complemento ?? "";

                    // A candidate with all three amounts at zero is dropped, so it reaches neither
                    // the store list nor the batch insert.
                    if (ajusteApuracaoMovimento.Valor != 0 || ajusteApuracaoMovimento.ValorOutros != 0 || ajusteApuracaoMovimento.AliqImposto != 0)
                    {
                        ajustesMovimento.Add(ajusteApuracaoMovimento);
                        // Adding the record to the store list is what lets
                        // GerarApuracaoPeriodoDetalheDebitosEspeciaisAgrupa sum it later.
                        _ApuracaoStore.AjusteDaApuracaoMov.Add(ajusteApuracaoMovimento);
                        ApuracaoPeriodoInfAdicionalDiferido(_ApuracaoStore, ajusteApuracaoMovimento);
                    }
                }
            }

            // All kept records are saved in one call after both loops finish.
            _todosOsAjustesApuracaoMovimento.IncluirEmLote(ajustesMovimento.ToArray());
        }


        public void GerarApuracaoPeriodoDetalheDebitosEspeciaisAgrupa(IApuracaoStore apuracaoStore)
        {
            // Inner joins drop store adjustments that have no matching tax or linked-adjustment
            // row, and the filter keeps only settings of the store's own tax. Every matching row
            // is summed, so an adjustment code listed twice for that tax counts twice.
            var agrupaDebitos = from ajMov in apuracaoStore.AjusteDaApuracaoMov
                                join imposto in apuracaoStore.Impostos
                                                   on ajMov.Imposto equals imposto.ID
                                join ajuste in apuracaoStore.ImpostosMovimentoAjuste
                                                   on ajMov.AjusteApuracao equals ajuste.CodAjusteId
                                where ajuste.ImpostoId == apuracaoStore.ImpostoId
                                group new { AjuMov = ajMov, imposto, ajuste } by new { ajMov.DataDocumento, ajuste.CodigoObrigacao, ajuste.CodigoReceita } into agrupado
                                select new
                                {
                                    DataVencimentoObrigacao = agrupado.Key.DataDocumento,
                                    agrupado.Key.CodigoObrigacao,
                                    agrupado.Key.CodigoReceita,
                                    Valor = agrupado.Sum(x => x.AjuMov.Valor)
                                };

            foreach (var reg in agrupaDebitos)
            {
                var registro = DBTaxOne.CreateObject<ApuracaoPeriodoDetalhe>();
                
                registro.PeriodoApuracaoId = apuracaoStore.ApuracaoPeriodoId;
                registro.UF = apuracaoStore.Estabelecimento.UF;
                registro.CodigoObrigacao = reg.CodigoObrigacao;
                // The document date becomes the due date; .Value throws InvalidOperationException
                // when that date is null.
                registro.DataVencimentoObrigacao = reg.DataVencimentoObrigacao.Value;
                registro.ValorRecolher = reg.Valor;
                registro.CodigoReceita = reg.CodigoReceita;
                // One detail row is added for each combination of date, obligation code and
                // revenue code.
                registro.Add();
            }
        }

        private void ApuracaoPeriodoInfAdicionalDiferido(IApuracaoStore _ApuracaoStore, AjusteApuracaoMovimento ajusteApuracaoMovimento)
        {
            // Within this class CodInfAdicional is assigned only in the deferred branch of the
            // generator, so records from other settings stop here.
            if (ajusteApuracaoMovimento.CodInfAdicional.IsEmpty())
            {
                return;
            }

            var registro = DBTaxOne.CreateObject<ApuracaoPeriodoInfAdicional>();
            registro.PeriodoId = _ApuracaoStore.ApuracaoPeriodoId;
            registro.CodInfAdicional = ajusteApuracaoMovimento.CodInfAdicional;
            // The value is the summed deferred ICMS, and the description text fills both the
            // description and the complement.
            registro.Valor = ajusteApuracaoMovimento.ValorOutros;
            registro.DescInfAdicional = ajusteApuracaoMovimento.DescInfAdicional;
            registro.Complemento = ajusteApuracaoMovimento.DescInfAdicional;
            registro.Origem = OrigemStatusEnum.Automatico;
            registro.Add();
        }

        private int ObterCodigoGia(IApuracaoStore _ApuracaoStore, string codigoAjusteId, string ufEstabelecimento)
        {
            int codigoGia = 0;

            // Only SP and RJ establishments get a GIA code; every other state gets 0 without a
            // lookup.
            if (ufEstabelecimento == "SP" || ufEstabelecimento == "RJ")
            {
                // The first row matching both adjustment id and state wins; with no match,
                // FirstOrDefault yields 0.
                codigoGia = _ApuracaoStore
                                .AjusteApuracaoUfs
                                    .Where(c => c.AjusteApuracaoID == codigoAjusteId && c.UF == ufEstabelecimento)
                                    .Select(c => c.Gia.To<int>()).FirstOrDefault();
            }

            return codigoGia;
        }
    }
}
