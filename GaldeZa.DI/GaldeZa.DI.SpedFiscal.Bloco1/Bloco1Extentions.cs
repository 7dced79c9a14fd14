/*
 * Filters period-level ICMS data down to the rows that records 1921, 1925 and 1926 of Bloco 1
 * write. Each filter is keyed by fields of a given ApuracaoPeriodoResumo: tax, sub-assessment
 * indicator and, for 1926, state. Each method ends in ToList, so the caller gets a new list it can
 * enumerate repeatedly without re-running the query, and the source list is left as it was. An
 * empty source simply yields an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Apuracao.InormacoesAdicionais;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public static class Bloco1Extentions
    {
        public static List<AjusteApuracaoMovimento> SomenteMovimentoDoRegistro_1921(this List<AjusteApuracaoMovimento> ajusteApuracaoMovimento,
            IFiscalStore fiscalStore,
            ApuracaoPeriodoResumo periodoResumo)
        {

            // A row is kept only when tax, TipoImposto 8, entity and sub-assessment indicator all
            // match. Each kept row is copied into a new object whose CodAjuste comes from
            // CodigoAjusteSefaz with accents stripped. Properties not named in the initializer get
            // their default values in the copy.
            var movimento1921 = ajusteApuracaoMovimento
                .Where(x => x.Imposto == periodoResumo.Imposto && x.TipoImposto == 8 && x.Entidade == fiscalStore.EntidadeId && x.IndApuracaoICMSid == periodoResumo.IndApuracaoICMSId)
                .Select(x => new AjusteApuracaoMovimento
                {
                    ID = x.ID,
                    CodAjuste = x.CodigoAjusteSefaz.NoAccents(),
                    Complemento = x.Complemento,
                    Valor = x.Valor,
                    NumeroDocumento = x.NumeroDocumento,
                    ProcessoNumero = x.ProcessoNumero,
                    OrigemProcessoFiscalId = x.OrigemProcessoFiscalId,
                    ProcessoComplemento = x.ProcessoComplemento,
                    IndicadorOperacao = x.IndicadorOperacao,
                    Participante = x.Participante,
                    ModeloFiscal = x.ModeloFiscal,
                    ChaveAcesso = x.ChaveAcesso,
                    Serie = x.Serie,
                    SubSerie = x.SubSerie,
                    DataDocumento = x.DataDocumento
                }).ToList();

            return movimento1921;
        }

        public static List<ApuracaoPeriodoInfAdicional> SomenteMovimentoDoRegistro_1925(this List<ApuracaoPeriodoInfAdicional> apuracaoPeriodo,
            ApuracaoPeriodoResumo periodoResumo)
        {
            // Matches on the sub-assessment indicator alone; unlike the 1921 filter, the returned
            // elements are the same instances held in the source list.
            var movimento1925 = apuracaoPeriodo
                .Where(c => c.IndApuracaoICMSId == periodoResumo.IndApuracaoICMSId)
                .ToList();

            return movimento1925;
        }

        public static List<ApuracaoPeriodoDetalhe> SomenteMovimentoDoRegistro_1926(this List<ApuracaoPeriodoDetalhe> apuracaoPeriodoDetalhes,
            ApuracaoPeriodoResumo periodoResumo)
        {
            // Also requires the state to match, so detail rows for other states with the same
            // indicator are dropped.
            var movimento1926 = apuracaoPeriodoDetalhes
                .Where(c => c.UF == periodoResumo.UF && c.IndApuracaoICMSId == periodoResumo.IndApuracaoICMSId)
                .ToList();

            return movimento1926;
        }

    }
}
