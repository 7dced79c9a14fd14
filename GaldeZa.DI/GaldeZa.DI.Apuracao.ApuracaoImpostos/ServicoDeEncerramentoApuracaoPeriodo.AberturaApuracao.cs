/*
 * Reopens closed tax assessment periods and builds per-obligation detail records for ICMS ST
 * amounts. ApurarICMS and ApurarIPI choose by apuracaoStore.Processo: Fechado calls the closing
 * routine, and Aberto calls the opening routines. For ICMS these run in a fixed order: DIFAL, FCP,
 * sub-assessment, GIAF and the main ICMS period. Each Abrir method shown here returns early when
 * its period is already open. Otherwise it deletes automatic summaries (keeping manual details)
 * and, in most cases, generated adjustment movements, then saves the new status in one
 * transaction. Several of them also refuse to reopen while accounting documents exist for the
 * period.
 */
#region Namespace   
using ECFNFe.Domain.Core;
using Loja.Helpers;
using Obberel.DI;
using System;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Impostos.Proporcionalidade.Repositorio;
using GaldeZa.DI.Impostos.Contabilizacao.Servicos;
using GaldeZa.Dominio.AjusteApuracaoMov;
using System.Collections.Generic;
using GaldeZa.Tipos;
using GaldeZa.DI.APW;
using GaldeZa.DI.Apuracao.ApuracaoImpostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Apuracao.InormacoesAdicionais;
using DevExpress.XtraRichEdit.Model;
using GaldeZa.DI.Sped.Fiscal.Efd.Helpers;
using GaldeZa.DI.Sped.Fiscal.Efd;
using GaldeZa.DI.Sped.Fiscal.Efd.Criadores;
using GaldeZa.DI.Sped.Fiscal.Efd.Criadores.C100;
using FileHelpers;
using FileHelpers.ExcelStorage;
using ECFNFe.Domain.Enum;
using GaldeZa.DI.Relatorios.ICMSST;
using GaldeZa.DI.ICMS.ProvFinaliRecupEfetivas.Legais;
using FileHelpers.RunTime;
using GaldeZa.Dominio.Apuracao.AjusteApuracaoRelatorio;
using GaldeZa.DI.Sped.Fiscal.Efd.Valores;
using DevExpress.XtraReports.Native.Data;
using GaldeZa.DI.ICMS.ProvFinaliRecupEfetivas.Metodo.Documento;
using GaldeZa.DI.ICMS.ProvFinaliRecupEfetivas.Metodo.AnaliseFiscal;
using Ionic.Zip;
using GaldeZa.Ecf.UI;
using System.Windows.Forms;

#endregion Namespace

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {
        #region Métodos Privados

        /// <summary>
        /// Writes one ApuracaoPeriodoDetalhe for each group of anticipated ICMS ST or FCP ST
        /// adjustment movements that belong to this period, tax and entity and whose adjustment is
        /// in group "5". Movements are grouped by obligation code, due days and revenue code, and
        /// their values are summed; for example, two movements of 100 and 50 with the same key give
        /// one detail of 150.
        /// </summary>
        private void GerarDetalheDebitoEspecialICMSSTAntecipado(IApuracaoStore apuracaoStore, ApuracaoPeriodoResumo apuracaoResumo, string codigoRecolhimentoPadrao)
        {
            // Category codes compared as ints against CatImposto on each movement.
            var categorias = new[]
            {
                TipoImpostoEnum.IcmsStAnt.To<int>(),
                TipoImpostoEnum.FCPStAntecipado.To<int>()
            };

            // Filtra os movimentos de ajustes
            var movimentosFiltrados = apuracaoStore.AjusteDaApuracaoMov
                .Where(c => c.PeriodoApuracao == apuracaoStore.ApuracaoPeriodoId
                    && c.Imposto == apuracaoStore.ImpostoId
                    && c.Entidade == apuracaoStore.EntidadeId
                    && categorias.Contains(c.CatImposto));

            // With no matching movements there is nothing to record.
            if (movimentosFiltrados == null || !movimentosFiltrados.Any())
            {
                return;
            }

            // Cria um dicionário para ajustes válidos
            var ajustesValidosDict = apuracaoStore.AjusteDaApuracao
                .Where(a => a.Grupo == "5")
                .ToDictionary(a => a.ID);

            // ToDictionary throws if two group-5 adjustments share an ID; with no group-5
            // adjustments, no detail can qualify.
            if (ajustesValidosDict == null || ajustesValidosDict.Count == 0)
            {
                return;
            }

            // Drops movements whose AjusteApuracao is not a group-5 adjustment ID; the
            // anonymous-type key compares all three fields by value.
            var movimentosAgrupados = movimentosFiltrados
                .Where(x => ajustesValidosDict.ContainsKey(x.AjusteApuracao))
                .GroupBy(x => new { x.CodigoObrigacao, x.DiasVencimento, x.CodigoReceita });

            // Local -> evita repetir propriedades via apuracaoStore/apuracaoResumo
            int periodoApuracaoId = apuracaoResumo.PeriodoApuracao;
            string uf = apuracaoResumo.UF;
            var dataFinalApuracao = apuracaoStore.DataFinal;

            foreach (var grupo in movimentosAgrupados)
            {
                var itemDetail = DBGaldeZa.CreateObject<ApuracaoPeriodoDetalhe>();

                itemDetail.PeriodoApuracaoId = periodoApuracaoId;
                itemDetail.UF = uf;

                // An empty obligation code on the group falls back to the default code passed in
                // by the caller.
                itemDetail.CodigoObrigacao = grupo.Key.CodigoObrigacao.IsEmpty()
                    ? codigoRecolhimentoPadrao
                    : grupo.Key.CodigoObrigacao;

                // The due date is the period end plus the group's due days, so DiasVencimento 15
                // gives DataFinal plus 15 days.
                itemDetail.DataVencimentoObrigacao = dataFinalApuracao.AddDays(grupo.Key.DiasVencimento);

                itemDetail.ValorRecolher = grupo.Sum(x => x.Valor);
                itemDetail.CodigoReceita = grupo.Key.CodigoReceita;

                // Each group is persisted as soon as its detail is filled.
                itemDetail.Add();
            }
        }

        /// <summary>
        /// Fills the caller's detail with the UF's revenue code, then reuses that same object for
        /// every invoice group in the UF. For each group it sets the due date, complement and ST
        /// total, and calls Add when the total is positive.
        /// </summary>
        private void DefineApuracaoDetalheParaUfSubistituida(string uf, int impostoicmsStId, List<ImpostoRecolhimento> icmsStrecolhimento, ApuracaoPeriodoDetalhe apuracaoResumoDetalhe, IApuracaoStore apuracaoStore)
        {
            // When several collection settings exist for the UF, the last one wins.
            var icmsStRecolhimentoDaUf = icmsStrecolhimento.LastOrDefault(x => x.Estado == uf);
            // A UF with no setting gets a synthetic one carrying the largest due days across all
            // settings; Max throws if the settings list is empty.
            if (icmsStRecolhimentoDaUf is null)
            {
                icmsStRecolhimentoDaUf = new ImpostoRecolhimento();
                icmsStRecolhimentoDaUf.Estado = uf;
                icmsStRecolhimentoDaUf.DiasVencimento = icmsStrecolhimento.Max(x => x.DiasVencimento);
                icmsStRecolhimentoDaUf.DiasVencimentoSubstituto = icmsStrecolhimento.Max(x => x.DiasVencimentoSubstituto);
            }
            // The substituted-state revenue code takes precedence over the plain revenue code.
            apuracaoResumoDetalhe.CodigoReceita = icmsStRecolhimentoDaUf.CodigoReceitaSubstituido.IsEmpty()
                    ? icmsStRecolhimentoDaUf.CodigoReceita
                    : icmsStRecolhimentoDaUf.CodigoReceitaSubstituido;

            // Fallback: reads the settings stored for this tax and UF. If any code does not end in
            // '0', codes ending in '0' are discarded. The greatest remaining code by string
            // comparison is used; for "1000", "1002" and "1005" this gives "1005". If the database
            // has no rows, Max on strings yields null.
            if (string.IsNullOrWhiteSpace(apuracaoResumoDetalhe.CodigoReceita))
            {
                var codigoReceitasEstado = DBGaldeZa.GetAll<ImpostoRecolhimento>(new KeyValuePair<string, object>(ImpostoRecolhimento.FieldsName.ImpostoId, impostoicmsStId), new KeyValuePair<string, object>(ImpostoRecolhimento.FieldsName.Estado, uf));
                if (codigoReceitasEstado.Any(x => x.CodigoReceita.LastOrDefault() != '0'))
                {
                    codigoReceitasEstado = codigoReceitasEstado.Where(x => x.CodigoReceita.LastOrDefault() != '0').ToList();
                }
                apuracaoResumoDetalhe.CodigoReceita = codigoReceitasEstado.Max(x => x.CodigoReceita);
            }

            // Takes only movements of this UF, not "EX", with a positive ST base and situation 00
            // or 06. They are grouped by serial and DocLanc, so each invoice and posting date pair
            // becomes one entry.
            var datasVencimentosDocumentos = apuracaoStore.Movimentos
                .Where(x => x.Estado == uf && x.Estado != "EX" && x.BaseIcmsSt > 0)
                .SomenteSituacoes("00", "06")
                .GroupBy(x => new { x.Serial, x.DocLanc });

            foreach (var docLancDaUf in datasVencimentosDocumentos)
            {
                // The group's DocLanc value becomes the obligation due date.
                apuracaoResumoDetalhe.DataVencimentoObrigacao = docLancDaUf.Key.DocLanc;
                apuracaoResumoDetalhe.Complemento = string.Format("NF {0}", docLancDaUf.Key.Serial);
                // The complement and value are overwritten on every pass, because the same detail
                // object is reused.
                apuracaoResumoDetalhe.ValorRecolher = docLancDaUf.Sum(y => y.ValorIcmsSt);

                // Groups whose ST total is zero or negative are not added.
                if (apuracaoResumoDetalhe.ValorRecolher > 0)
                {
                    apuracaoResumoDetalhe.Add();
                }
            }
        }

        /// <summary>
        /// Returns a list from Copy with every movement removed whose BaseEntry equals the DocEntry
        /// of a movement flagged NaoTributarOperacaoNaoRealizadaICMSST. For example, a flagged
        /// DocEntry 10 removes all entries with BaseEntry 10. The flagged movements stay unless
        /// they are themselves based on another flagged one.
        /// </summary>
        private List<Movimento> RemoverMovimentosNaoTributarOperacaoNaoRealizada(List<Movimento> movimentos)
        {
            // The flagged movements are read from the incoming list while removals happen on the
            // returned list.
            var movimentosSemNTraoNRea = movimentos.Copy();

            foreach (var movimento in movimentos.Where(x => x.NaoTributarOperacaoNaoRealizadaICMSST))
            {
                movimentosSemNTraoNRea.RemoveAll(x => x.BaseEntry == movimento.DocEntry);
            }

            return movimentosSemNTraoNRea;
        }

        private void ApurarIPI(IApuracaoStore apuracaoStore)
        {
            switch (apuracaoStore.Processo)
            {
                case StatusPeriodoEnum.Aberto:
                    AbrirApuracaoIPI(apuracaoStore);
                    break;
                case StatusPeriodoEnum.Fechado:
                    EncerrarApuracaoIPI(apuracaoStore);
                    break;
                // Any status other than Aberto or Fechado leaves IPI untouched.
                default:
                    break;
            }
        }

        private void ApurarICMS(IApuracaoStore apuracaoStore)
        {
            if (apuracaoStore.Processo == StatusPeriodoEnum.Fechado)
            {
                EncerrarApuracaoICMS(apuracaoStore);
            }
            else if (apuracaoStore.Processo == StatusPeriodoEnum.Aberto)
            {
                // Sub-assessments are reopened before the main ICMS period. AbrirApuracaoICMS
                // returns early if the main period is already open, but the sub-assessment calls
                // run regardless.
                AbrirApuracaoDifal(apuracaoStore);
                AbrirApuracaoFcp(apuracaoStore);
                AbrirSubApuracao(apuracaoStore);
                AbrirApuracaoGIAF(apuracaoStore);
                AbrirApuracaoICMS(apuracaoStore);
            }
        }

        /// <summary>
        /// Reopens the sub-assessment (tax type 8). Unlike the DIFAL, FCP, ICMS and IPI paths, it
        /// does not check for accounting documents first.
        /// </summary>
        private void AbrirSubApuracao(IApuracaoStore apuracaoStore)
        {
            var impostoId = ObterImpostoPorTipo(apuracaoStore, 8);
            // Zero means no tax of this type exists for the store, so nothing is reopened.
            if (impostoId == 0)
            {
                return;
            }

            var periodoApuracaoId = ObterPeriodoApuracaoPorImposto(apuracaoStore, impostoId);
            if (periodoApuracaoId == 0)
            {
                return;
            }

            var periodoApuracao = DBGaldeZa.GetByKey<ApuracaoPeriodo>(periodoApuracaoId);
            if (periodoApuracao.StatusEnum == StatusPeriodoEnum.Aberto)
            {
                return;
            }

            try
            {
                // Complete is reached only after every removal and the status update succeed, so
                // an exception skips it.
                using (var transManager = Obberel.DI.TransManager.GetTrans("default", true))
                {
                    foreach (ApuracaoPeriodoResumo apuracaoPeriodoResumoItem in apuracaoStore.ResumoApuracaoSubApuracao)
                    {
                        // Clears the automatic parts of each summary, then deletes that period's
                        // automatic additional-information records.
                        RemoverResumoExceptoDetalhesManuais(apuracaoPeriodoResumoItem);

                        // Remover Resumo Automatico.
                        var resumosRemover = DBGaldeZa.GetAll<ApuracaoPeriodoInfAdicional>
                            (new KeyValuePair<string, object>(ApuracaoPeriodoInfAdicional.FieldsName.PeriodoId, apuracaoPeriodoResumoItem.PeriodoApuracao)).
                            Where(resumoInfad => resumoInfad.Origem == OrigemStatusEnum.Automatico).ToList();

                        resumosRemover.ForEach(
                            apuracaoresumoind =>
                            {
                                // Each record is reloaded by key and then removed.
                                var resumoInfAdcional = DBGaldeZa.GetByKey<ApuracaoPeriodoInfAdicional>(apuracaoresumoind.Id);
                                resumoInfAdcional.Remove();
                            });
                    }

                    // Remover ajustes.
                    var ajustesRemover = apuracaoStore.AjusteDaApuracaoMov.Where(
                        c => c.OrigemMovimentoAjuste
                            && c.Imposto == impostoId);
                    // Only generated adjustment movements (OrigemMovimentoAjuste) of the
                    // sub-assessment tax are deleted.
                    _todosOsAjustesApuracaoMovimento.Remover(ajustesRemover.ToArray());

                    // On this path Processo is Aberto, so the period is stored as open.
                    periodoApuracao.StatusEnum = apuracaoStore.Processo;
                    periodoApuracao.Update();

                    transManager.Complete();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Reopens the FCP period (tax type 9) with the same steps as DIFAL: early exits, an
        /// accounting-document check, then summary and adjustment removal.
        /// </summary>
        private void AbrirApuracaoFcp(IApuracaoStore apuracaoStore)
        {
            var impostoId = ObterImpostoPorTipo(apuracaoStore, 9);
            if (impostoId == 0)
            {
                return;
            }

            var periodoApuracaoId = ObterPeriodoApuracaoPorImposto(apuracaoStore, impostoId);
            if (periodoApuracaoId == 0)
            {
                return;
            }

            var periodoApuracao = DBGaldeZa.GetByKey<ApuracaoPeriodo>(periodoApuracaoId);
            if (periodoApuracao.StatusEnum == StatusPeriodoEnum.Aberto)
            {
                return;
            }

            // Reopening is refused while any accounting document generated from this period
            // exists; those documents must be cancelled first.
            if (_contabilizacaoApuracaoServico.ExisteAlgumDocumentoGeradoNoPeriodo(periodoApuracao))
            {
                throw new Exception("Existe algum FCP com documentos de contabilização gerados. Cancele antes de abrir o período.");
            }

            try
            {
                using (var transManager = Obberel.DI.TransManager.GetTrans("default", true))
                {
                    apuracaoStore.ResumoApuracaoFcp.ForEach(resumo =>
                    {
                        RemoverResumoExceptoDetalhesManuais(resumo);
                    });

                    //Remover ajustes
                    var ajustesRemover = apuracaoStore.AjusteDaApuracaoMov.Where(
                        c => c.OrigemMovimentoAjuste
                            && c.Imposto == impostoId);
                    _todosOsAjustesApuracaoMovimento.Remover(ajustesRemover.ToArray());

                    periodoApuracao.StatusEnum = apuracaoStore.Processo;
                    periodoApuracao.Update();

                    transManager.Complete();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Reopens the DIFAL period (tax type 7).
        /// </summary>
        private void AbrirApuracaoDifal(IApuracaoStore apuracaoStore)
        {
            var impostoId = ObterImpostoPorTipo(apuracaoStore, 7);
            if (impostoId == 0)
            {
                return;
            }

            var periodoApuracaoId = ObterPeriodoApuracaoPorImposto(apuracaoStore, impostoId);
            if (periodoApuracaoId == 0)
            {
                return;
            }

            var periodoApuracao = DBGaldeZa.GetByKey<ApuracaoPeriodo>(periodoApuracaoId);
            if (periodoApuracao.StatusEnum == StatusPeriodoEnum.Aberto)
            {
                return;
            }

            if (_contabilizacaoApuracaoServico.ExisteAlgumDocumentoGeradoNoPeriodo(periodoApuracao))
            {
                throw new Exception("Existe algum Difal com documentos de contabilização gerados. Cancele antes de abrir o período.");
            }

            try
            {
                using (var transManager = Obberel.DI.TransManager.GetTrans("default", true))
                {
                    // Manual details inside each DIFAL summary are kept by
                    // RemoverResumoExceptoDetalhesManuais.
                    apuracaoStore.ResumoApuracaoicmsdifal.ForEach(resumo =>
                    {
                        RemoverResumoExceptoDetalhesManuais(resumo);
                    });

                    //Remover ajustes
                    var ajustesRemover = apuracaoStore.AjusteDaApuracaoMov.Where(
                        c => c.OrigemMovimentoAjuste
                            && c.Imposto == impostoId);
                    _todosOsAjustesApuracaoMovimento.Remover(ajustesRemover.ToArray());

                    periodoApuracao.StatusEnum = apuracaoStore.Processo;
                    periodoApuracao.Update();

                    transManager.Complete();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Reopens the main ICMS period, identified directly by the store's ApuracaoPeriodoId
        /// rather than looked up by tax type.
        /// </summary>
        private void AbrirApuracaoICMS(IApuracaoStore apuracaoStore)
        {
            var periodoApuracaoId = apuracaoStore.ApuracaoPeriodoId;

            var periodoApuracao = DBGaldeZa.GetByKey<ApuracaoPeriodo>(periodoApuracaoId);
            if (periodoApuracao.StatusEnum == StatusPeriodoEnum.Aberto)
            {
                return;
            }

            if (_contabilizacaoApuracaoServico.ExisteAlgumDocumentoGeradoNoPeriodo(periodoApuracao))
            {
                throw new Exception("Existem documentos de contabilização gerados. Cancele antes de abrir o periodo.");
            }

            try
            {
                using (var transManager = Obberel.DI.TransManager.GetTrans("default", true))
                {
                    apuracaoStore.ResumoApuracaoicms.ForEach(
                        resumo =>
                        {
                            RemoverResumoExceptoDetalhesManuais(resumo);
                        });

                    //Remover ajustes
                    var ajustesRemover = apuracaoStore.AjusteDaApuracaoMov.Where(
                        c => c.OrigemMovimentoAjuste);
                    // Every generated adjustment movement in the store is deleted, with no filter
                    // on tax id.
                    _todosOsAjustesApuracaoMovimento.Remover(ajustesRemover.ToArray());

                    // Additional information is kept only when its origin is Manual; every other
                    // origin is deleted.
                    foreach (var apuracaoPeriodoInfAdicional in apuracaoStore.ApuracaoPeriodoInfAdicionalICMS.Where(api => api.Origem != OrigemStatusEnum.Manual))
                    {
                        var adicionalApuracao = DBGaldeZa.GetByKey<ApuracaoPeriodoInfAdicional>(apuracaoPeriodoInfAdicional.Id);
                        adicionalApuracao.Remove();
                    }

                    // Also deletes the adjustment reports stored for this entity, period and tax.
                    AppExtentions.Resolve<ITodosOsRelatoriosAjusteApuracao>(this).RemoverPor(apuracaoStore.EntidadeId, apuracaoStore.ApuracaoPeriodoId, apuracaoStore.ImpostoId);

                    periodoApuracao.StatusEnum = apuracaoStore.Processo;
                    periodoApuracao.Update();

                    transManager.Complete();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reopens IPI by clearing the automatic parts of its summaries and saving the status; no
        /// adjustment movements or additional information are touched.
        /// </summary>
        private void AbrirApuracaoIPI(IApuracaoStore apuracaoStore)
        {
            var periodoApuracao = DBGaldeZa.GetByKey<ApuracaoPeriodo>(apuracaoStore.ApuracaoPeriodoId);
            if (periodoApuracao.StatusEnum == StatusPeriodoEnum.Aberto)
            {
                return;
            }

            if (_contabilizacaoApuracaoServico.ExisteAlgumDocumentoGeradoNoPeriodo(periodoApuracao))
            {
                throw new Exception("Existem documentos de contabilização gerados. Cancele antes de abrir o periodo.");
            }

            try
            {
                using (var transManager = Obberel.DI.TransManager.GetTrans("default", true))
                {
                    apuracaoStore.ResumoApuracaoipi.ForEach(resumo =>
                    {
                        RemoverResumoExceptoDetalhesManuais(resumo);
                    });

                    periodoApuracao.StatusEnum = apuracaoStore.Processo;
                    periodoApuracao.Update();

                    transManager.Complete();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion Métodos Privados
    }
}
