/*
 * Builds, for the FiscalStore, the lists of adjustment complements to report and the fiscal-entry
 * note records taken from movement observations. Three query methods pick adjustment movements.
 * The first keeps those whose adjustment code is configured for the entity, with CAT tax types
 * left out of that configuration set. The second keeps those whose code is not configured at all,
 * and the third keeps those flagged as CAT 66 SP; each yields one ComplementoAjuste per
 * complement. Two other methods group movements by observation text, create one
 * InformacaoLancamentoFiscal per group, write its code back onto the movements and share a ref
 * counter so numbering continues across calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.BlocoF;

using GaldeZa.DI.Operacoes;
using GaldeZa.Infra;
using GaldeZa.DI.Util;
using GaldeZa.Tipos;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Sped;
using GaldeZa.DI.EFDContribuicoes;
using GaldeZa.DI.EFDContribuicoes.BlocoD;
using GaldeZa.DI.Sped.Extentions;
using System.Globalization;
using GaldeZa.DI.Impostos;
using FileHelpers;
using GaldeZa.Sefaz.Remessa;
using GaldeZa.Comum;
using GaldeZa.DI.Reinf;
using GaldeZa.DI.Sped.BlocoE.Filtros;
using GaldeZa.DI.EFDContribuicoes.Filtros;
using GaldeZa.DI.Operacoes.Models;
using GaldeZa.DI.Operacoes.Extentions;
using GaldeZa.DI.Operacoes.Filtros;
using GaldeZa.Contratos;
using GaldeZa.Contratos.DI.SpedFiscal;

namespace GaldeZa.DI.SpedFiscal
{
    public partial class FiscalStore : IFiscalStore
    {
        /// <summary>
        /// Returns one entry per complement of the adjustment movements that pass the UF filter and
        /// whose adjustment code is configured for the entity under a non-CAT tax type.
        /// </summary>
        private List<ComplementoAjuste> ObterAjustesSP()
        {
            LogMemory("ObterAjustesSP: Iniciando.");
            // Configured adjustment codes for this entity as strings, skipping configurations
            // whose code falls in TipoImpostosCAT; grouping by the key leaves each code once.
            var configuracoesImpostos = DBGaldeZa.GetAll<MovimentoAjusteVinculado>()
                                                .Where(config => config.EntidadeId == EntidadeId && !TipoImpostosCAT.Contains(config.CodAjusteId.To<int>()))
                                                .GroupBy(c => c.CodAjusteId.ToString())
                                                .Select(c => c.Key);
            // Cross join of movements, taxes, adjustments and UF rows; with 10 movements, 3 taxes,
            // 5 adjustments and 4 UF rows, 600 combinations reach the filter below.
            var result = AjusteDaApuracaoMov.SelectMany(ajm => Impostos, (ajm, i) => { return new { ajm, i }; })
                           .SelectMany(a => AjusteDaApuracao, (a, aj) => new { a.ajm, a.i, aj })
                           .SelectMany(a => AjusteApuracaoUfs, (a, ajUf) => new { a, ajUf })
                           .Where(a =>
                           {
                               // The tax row must be the movement's own tax; other pairings are
                               // dropped here.
                               if (a.a.ajm.Imposto == a.a.i.ID)
                               {
                                   // Only output-side taxes and debit adjustments are considered.
                                   if (a.a.i.Tipo == Imposto.TipoEnum.Saida || a.a.i.Tipo == Imposto.TipoEnum.AjustesDoDebito)
                                   {
                                       // Links the movement to its adjustment and to a UF row of
                                       // that adjustment for the establishment's state. Movements
                                       // with DocEntry 0 and UF rows whose Sefaz code has 8
                                       // characters or fewer are excluded.
                                       if ((a.a.aj.ID == a.a.ajm.AjusteApuracao && a.a.ajm.DocEntry != 0) && a.ajUf.AjusteApuracaoID == a.a.aj.ID && a.ajUf.UF == Estabelecimento.UF && a.ajUf.Sefaz.Length > 8)
                                       {
                                           // Several matching UF rows may pass for the same
                                           // movement, but the later grouping by complement
                                           // collapses those repeats.
                                           return configuracoesImpostos.Contains(a.a.ajm.AjusteApuracao);
                                       }
                                   }
                               }
                               return false;
                           })
                           .GroupBy(a => a.a.ajm.Complemento,
                                    a => a.a.ajm)
                           .Select(group => new ComplementoAjuste(group.Key)).ToList();
            // The count is the number of distinct complements, not of movements.
            LogMemory($"ObterAjustesSP: Finalizado. {result.Count} ajustes encontrados.");
            return result;
        }

        /// <summary>
        /// Same filter as ObterAjustesSP, except the movement's code must be absent from every
        /// configuration of the entity. A code configured only under a CAT tax type therefore
        /// appears in neither list.
        /// </summary>
        private List<ComplementoAjuste> ObterAjustesSPSemConfiguracaoImposto()
        {
            LogMemory("ObterAjustesSPSemConfiguracaoImposto: Iniciando.");
            // Unlike ObterAjustesSP, CAT tax types are not removed here, so any configuration of
            // the code excludes the movement.
            var configuracoesImpostos = DBGaldeZa.GetAll<MovimentoAjusteVinculado>()
                                                .Where(config => config.EntidadeId == EntidadeId)
                                                .GroupBy(c => c.CodAjusteId)
                                                .Select(c => c.Key.ToString());
            var result = AjusteDaApuracaoMov.SelectMany(ajm => Impostos, (ajm, i) => { return new { ajm, i }; })
                           .SelectMany(a => AjusteDaApuracao, (a, aj) => new { a.ajm, a.i, aj })
                           .SelectMany(a => AjusteApuracaoUfs, (a, ajUf) => new { a, ajUf })
                           .Where(a =>
                           {
                               if (a.a.ajm.Imposto == a.a.i.ID)
                               {
                                   if (a.a.i.Tipo == Imposto.TipoEnum.Saida || a.a.i.Tipo == Imposto.TipoEnum.AjustesDoDebito)
                                   {
                                       // Identical join conditions to ObterAjustesSP, so the two
                                       // methods differ only in the configuration test.
                                       if ((a.a.aj.ID == a.a.ajm.AjusteApuracao && a.a.ajm.DocEntry != 0) && a.ajUf.AjusteApuracaoID == a.a.aj.ID && a.ajUf.UF == Estabelecimento.UF && a.ajUf.Sefaz.Length > 8)
                                       {
                                           // Negated membership test: only codes with no
                                           // configuration at all are kept.
                                           return !configuracoesImpostos.Contains(a.a.ajm.AjusteApuracao);
                                       }
                                   }
                               }
                               return false;
                           })
                           .GroupBy(a => a.a.ajm.Complemento,
                                    a => a.a.ajm)
                           .Select(group => new ComplementoAjuste(group.Key)).ToList();
            LogMemory($"ObterAjustesSPSemConfiguracaoImposto: Finalizado. {result.Count} ajustes encontrados.");
            return result;
        }
        
        
        /// <summary>
        /// Selects movements whose adjustment type is Cat66Sp, with no tax, UF or configuration
        /// filtering.
        /// </summary>
        private IEnumerable<ComplementoAjuste> ObterAjustesSPComCat()
        {
            LogMemory("ObterAjustesSPComCat.");
            // The query is deferred, so it runs when the caller enumerates it, after the log line.
            // Repeats are removed only as far as ComplementoAjuste's equality defines them.
            return AjusteDaApuracaoMov.Where(x => x.TipoAjuste == TipoAjusteEnum.Cat66Sp.To<int>())
                                      .Select(x => new ComplementoAjuste(x.Complemento)).Distinct();
        }

        /// <summary>
        /// Metodo para adicionar Informações Lançamento Fiscal apartir da Observação dos Movimentos 
        /// </summary>
        private void AdicionarInformacoesLancamentoFiscalAPartirDeMovimentos(ref int index)
        {
            // Creates one note record per distinct observation text and stamps its code onto the
            // movements; index is advanced by the number of groups.
            LogMemory("AdicionarInformacoesLancamentoFiscalAPartirDeMovimentos: Iniciando busca por observações de lançamento fiscal em movimentos.");
            LogMemory($"AdicionarInformacoesLancamentoFiscalAPartirDeMovimentos: Total de movimentos para análise: {this.Movimentos.Count}.");
            
            // Keeps movements of the observation models that are not cancelled and have an
            // observation, excluding D100 models.
            var movimentos = Movimentos.SomenteModelos(ModelosFiscaisObservacaoFiscal)
                .SomenteNaoCancelados()
                .SomenteComObservacoesLancamentoFiscal()
                .SomenteSemModelos(BlocoD.RegistroD100.ModelosRegistroD100);
            
            LogMemory($"AdicionarInformacoesLancamentoFiscalAPartirDeMovimentos: Filtro inicial de movimentos concluído.");
            
            // Grouping is on the untrimmed text, so two texts differing only in outer spaces form
            // two groups whose stored Texto ends up identical.
            var movimentoComObservacoes = movimentos.GroupBy(m => m.ObservacaoLancamentoFiscal)
                                                 .OrderBy(m => m.Key).ToList();
            
            LogMemory($"AdicionarInformacoesLancamentoFiscalAPartirDeMovimentos: Agrupamento de movimentos por observação concluído. {movimentoComObservacoes.Count} grupos encontrados.");

            // Groups are taken in sorted text order, so the same input always yields the same code
            // assignment.
            foreach (var movsComObservacao in movimentoComObservacoes)
            {
                // Six-digit zero-padded code: index 7 gives "000007". PadLeft does not truncate,
                // so 1234567 stays seven characters.
                var lancamentoFiscalCodigo = index.ToString(CultureInfo.InvariantCulture).PadLeft(6, '0');

                var informacaoLancamentoFiscal = new InformacaoLancamentoFiscal()
                {
                    Codigo = lancamentoFiscalCodigo,
                    EstabelecimentoId = this.EntidadeId,
                    Texto = movsComObservacao.Key.Trim()
                };

                // Appended to the shared InformacoesLancamentoFiscais list that also receives the
                // Bloco B entries.
                InformacoesLancamentoFiscais.Add(informacaoLancamentoFiscal);

                foreach (var mov in movsComObservacao)
                {
                    // Each movement in the group gets the code, linking it to the record just
                    // added.
                    mov.CodObservacaoLancamentoFiscal = informacaoLancamentoFiscal.Codigo;
                }

                // Advancing the caller's counter keeps codes unique across both Adicionar methods.
                index++;
            }

            LogMemory($"AdicionarInformacoesLancamentoFiscalAPartirDeMovimentos: Processamento de {movimentoComObservacoes.Count} grupos de observações concluído.");
        }

        /// <summary>
        /// Bloco B counterpart of the movement-based method, using
        /// ModelosFiscaisBlocoBObservacaoFiscal without excluding D100 models and storing the text
        /// untrimmed.
        /// </summary>
        private void AdicionarInformacoesLancamentoFiscalAPartirDoBlocoB(ref int index)
        {
            LogMemory("AdicionarInformacoesLancamentoFiscalAPartirDoBlocoB: Iniciando.");
            // When the flag is off, nothing is added and index is left unchanged.
            if (BlocoB)
            {
                LogMemory($"AdicionarInformacoesLancamentoFiscalAPartirDoBlocoB: BlocoB=true. Analisando {this.Movimentos.Count} movimentos.");
                var movimentoComObservacoes = Movimentos.SomenteModelos(ModelosFiscaisBlocoBObservacaoFiscal)
                                                        .SomenteNaoCancelados()
                                                        .SomenteComObservacoesLancamentoFiscal()
                                                        .GroupBy(m => m.ObservacaoLancamentoFiscal)
                                                        .OrderBy(m => m.Key).ToList();
                LogMemory($"AdicionarInformacoesLancamentoFiscalAPartirDoBlocoB: Agrupamento de movimentos concluído. {movimentoComObservacoes.Count} grupos encontrados.");
                
                foreach (var movsComObservacao in movimentoComObservacoes)
                {
                    // Continues from the index left by any earlier call, e.g. after codes 000001
                    // to 000003, the first Bloco B code is 000004.
                    var lancamentoFiscalCodigo = index.ToString(CultureInfo.InvariantCulture).PadLeft(6, '0');

                    var informacaoLancamentoFiscal = new InformacaoLancamentoFiscal()
                    {
                        Codigo = lancamentoFiscalCodigo,
                        EstabelecimentoId = this.EntidadeId,
                        Texto = movsComObservacao.Key
                    };

                    InformacoesLancamentoFiscais.Add(informacaoLancamentoFiscal);

                    foreach (var mov in movsComObservacao)
                    {
                        // A movement matched by both methods is overwritten here with the Bloco B
                        // code if this method runs second.
                        mov.CodObservacaoLancamentoFiscal = informacaoLancamentoFiscal.Codigo;
                    }

                    index++;
                }
                LogMemory($"AdicionarInformacoesLancamentoFiscalAPartirDoBlocoB: Processamento de {movimentoComObservacoes.Count} grupos concluído.");
            }
            else
            {
                LogMemory("AdicionarInformacoesLancamentoFiscalAPartirDoBlocoB: BlocoB=false, nenhuma ação executada.");
            }
        }
    }
}
