/*
 * Builds obligation detail rows from the adjustment movements of the period held in an
 * IApuracaoStore, and reads stored period records for lists of entities and taxes.
 * ObterAjustesApuracaoIcmsAntecipado keeps only the movements inside the store's period and date
 * range. It joins them to their adjustment definitions by group and code. It then returns either
 * one detail per document or a single summed detail, depending on the grouping key's
 * DiasVencimento. ObterApuracao runs ObterImpostos once for each entity and tax pair, and
 * AbrirApuracaoGIAF removes the GIAF records tied to the store's entity, dates and period.
 */
using Obberel.DI;
using Obberel.DI.B1;
using System;
using System.Collections.Generic;
using System.Linq;
using TaxOne;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Entidades;
using TaxOne.RegrasDeNegocio.Apuracao.Core;
using TaxOneCore;
using TaxOne.Tipos;
using GaldeZa.Dominio;
using GaldeZa.DI.Apuracao.ApuracaoImpostos;
using System.Data;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Pagamentos;
using GaldeZa.DI.Configuracoes;
using System.Security.Permissions;
using GaldeZa.DI.ComunicaESocial;
using GaldeZa.Dominio.Calculo.Enum;
using GaldeZa.DI.Enumerators;
using Microsoft.SqlServer.Server;
using GaldeZa.DI.ApuracaoDetalhe;
using GaldeZa.DI.SpedFiscal.SpedFiscalGIAF;
using GaldeZa.DI.Move.NotaFiscalServico;
using GaldeZa.Dominio.AjusteApuracaoMov;
using GaldeZa.DI.Move.NotaFiscal;
using System.Collections;
using GaldeZa.DI.NotaFiscalPorSerie;
using GaldeZa.Dominio.Persistencia;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {
        private IEnumerable<ApuracaoPeriodoDetalhe> ObterAjustesApuracaoIcmsAntecipado(string Grupo, int impostoId, IGrouping<dynamic, MovimentoAjusteVinculado> movVinculado, IApuracaoStore _ApuracaoStore, ApuracaoPeriodoResumo apuracaoResumo)
        {
            var obrigacaoDetalhe = new List<ApuracaoPeriodoDetalhe>();

            // The adjustment code from the grouping key is compared as text, with both sides
            // left-padded with zeros to three characters, so an id of 7 matches a code of "007".
            string codigoReceita = movVinculado.Key.CodAjusteId.ToString();

            // Both date bounds are inclusive, and the query also requires the movement's period to
            // equal the store's period id.
            var ajustes =
            (
                from m in _ApuracaoStore.AjusteDaApuracaoMov
                         where m.PeriodoApuracao == _ApuracaoStore.ApuracaoPeriodoId
                         && m.DataDocumento >= _ApuracaoStore.DataInicio
                         && m.DataDocumento <= _ApuracaoStore.DataFinal
                select new
                {
                    m.Imposto,
                    m.AjusteApuracao,
                    m.Valor,
                    m.DataDocumento,
                    m.NumeroDocumento
                }
            );

            // With no movement in the period, an empty list is returned and no detail is created,
            // even when DiasVencimento is set.
            if (!ajustes.Any()) return obrigacaoDetalhe;

            // Only movements whose definition belongs to the requested Grupo and whose code
            // matches survive, so this can be empty even when the previous check passed.
            var ajustesComReceita =
            (
                from ajm in ajustes
                join aj in _ApuracaoStore.AjusteDaApuracao
                on ajm.AjusteApuracao equals aj.ID
                where aj.Grupo == Grupo
                    && ajm.AjusteApuracao.ComZerosAEsquerda(3) == codigoReceita.ComZerosAEsquerda(3)
                select new { ajm, aj }
            ).Select(a => new
            {
                a.ajm.Valor,
                a.ajm.NumeroDocumento,
                DataDocumento = a.ajm.DataDocumento // Mantendo como DateTime? porque precisamos GroupBy
            });

            // Zero due days means each document is its own obligation, due on its document date
            // and identified by its number in Complemento.
            if (movVinculado.Key.DiasVencimento == 0)
            {
                var detalhesAgrupados =
                    from c in ajustesComReceita
                    group c by new { c.NumeroDocumento, c.DataDocumento } into g
                    select g;

                foreach (var grupo in detalhesAgrupados)
                {
                    var detalhe = DBTaxOne.CreateObject<ApuracaoPeriodoDetalhe>();
                    detalhe.PeriodoApuracaoId = apuracaoResumo.PeriodoApuracao;
                    detalhe.UF = apuracaoResumo.UF;
                    detalhe.CodigoObrigacao = movVinculado.Key.CodigoObrigacao;
                    detalhe.DataVencimentoObrigacao = grupo.Key.DataDocumento.Value;
                    detalhe.Complemento = grupo.Key.NumeroDocumento;
                    // For example, two movements on the same document number and date with values
                    // 100 and 50 give one detail with ValorRecolher 150.
                    detalhe.ValorRecolher = grupo.Sum(c => c.Valor);
                    detalhe.CodigoReceita = movVinculado.Key.CodigoReceita;
                    obrigacaoDetalhe.Add(detalhe);
                }

                return obrigacaoDetalhe;
            }
            else
            {
                // Otherwise all matched values go into one detail, due DataFinal plus
                // DiasVencimento days, with no Complemento. If no movement matched, this detail is
                // still added, with a value of 0.
                var detalhes = DBTaxOne.CreateObject<ApuracaoPeriodoDetalhe>();
                detalhes.PeriodoApuracaoId = apuracaoResumo.PeriodoApuracao;
                detalhes.UF = apuracaoResumo.UF;
                detalhes.CodigoObrigacao = movVinculado.Key.CodigoObrigacao;
                detalhes.DataVencimentoObrigacao = _ApuracaoStore.DataFinal.AddDays(movVinculado.Key.DiasVencimento);
                detalhes.ValorRecolher = ajustesComReceita.Sum(c => c.Valor);
                detalhes.CodigoReceita = movVinculado.Key.CodigoReceita;

                obrigacaoDetalhe.Add(detalhes);

                return obrigacaoDetalhe;
            }
        }



        /// <summary>
        /// Periods are appended entity by entity, and within each entity tax by tax, in list order.
        /// Each entity is recorded even if it has no periods.
        /// </summary>
        public DadosDeApuracaoImposto ObterApuracao(List<Entidade> entidades, List<Imposto> impostos, StatusPeriodoEnum status, DateTime dataInicio, DateTime dataFim)
        {
            DadosDeApuracaoImposto resultadoTotalApuracao = new DadosDeApuracaoImposto();

            foreach (var entidade in entidades)
            {
                resultadoTotalApuracao.Entidades.Add(entidade);

                foreach (var imposto in impostos)
                {
                    resultadoTotalApuracao.PeriodoApuracao.AddRange(ObterImpostos(entidade.ID, imposto.ID, status, dataInicio, dataFim));
                }
            }

            return resultadoTotalApuracao;

        }
        private List<ApuracaoPeriodo> ObterImpostos(int entidadeId, int impostoId, StatusPeriodoEnum status, DateTime dataInicio, DateTime dataFim)
        {
            ApuracaoPeriodo resumo = DBTaxOne.CreateObject<ApuracaoPeriodo>();
            var sql = new TableQuery(resumo, false);
            sql.Where.Add(new QueryParam(resumo.Collumns["Entidade"], entidadeId));
            sql.Where.Add(new QueryParam(resumo.Collumns["Imposto"], impostoId));
            // Both dataInicio and dataFim are passed for the DataInicial column, and the status
            // enum is stored as its integer value.
            sql.Where.Add(new QueryParam(resumo.Collumns["DataInicial"], dataInicio, dataFim));
            sql.Where.Add(new QueryParam(resumo.Collumns["Status"], status.To<int>()));

            return resumo.FillCollection<ApuracaoPeriodo>(sql, null).ToList();
        }
        private void AbrirApuracaoGIAF(IApuracaoStore apuracaoStore)
        {
            // Uses the store's entity, start date, end date and period id, so these must already
            // be set on the store.
            _spedFiscalGIAFService.RemoveGIAFByPeriod(apuracaoStore.EntidadeId, apuracaoStore.DataInicio,
            apuracaoStore.DataFinal, apuracaoStore.ApuracaoPeriodoId);
        }
    }
}
