/*
 * Builds the complementary-information records and fiscal-entry information records for the
 * establishment, and links them back to the movements and adjustment movements that reference
 * them. Import declaration numbers are read in batches from the importers and attached to matching
 * movement lines. Observation texts and distinct declaration numbers each get sequential codes.
 * Adjustment complements from several sources share one running counter passed by reference, so
 * codes continue across sources in a fixed call order. Each generated code is written back onto
 * the source records, and those records refer to the generated entry through it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GaldeZa.Dominio.ConfiguracoesGerais.Importers;
using GaldeZa.Dominio.Sbo.Documentos;
using GaldeZa.Dominio.Sbo.Empresas;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using TaxOne.Tipos.BuscaEmLotes;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.SpedFiscal
{
    public partial class FiscalStore : IFiscalStore
    {
        /// <summary>
        /// Attaches declaration numbers from the importers to the movement lines they belong to,
        /// mutating the movements in place.
        /// </summary>
        private void ProcessarPaginasDeDIs(List<Movimento> movimentos, List<IdDoDocumento> documentos)
        {
            // Document ids are processed in batches of 50000, so each importer lookup receives at
            // most that many ids; the page number is passed along only for the error log.
            documentos.ProcessarEmLotes(50000, (pagina, requisicao) => ProcessarPagina(movimentos, pagina.ToArray(), requisicao.Pagina));
        }

        private void ProcessarPagina(List<Movimento> movimentos, IdDoDocumento[] pagina, int numeroPagina)
        {
            try
            {
                // A null or empty result for a page is treated as nothing to attach, not as an
                // error.
                var importers = _todosOsImporters.ObterPorDocumentos(_empresaDoSap, pagina);
                if (importers == null || !importers.Any()) return;

                for (var i = 0; i < importers.Count; i++)
                {
                    var di = importers[i];

                    // Importer rows without a document number are skipped, so blank entries never
                    // reach a movement's list.
                    if (string.IsNullOrWhiteSpace(di.DocNum)) continue;

                    // Movement line numbers run one above the importer's: a movement with LineNum
                    // 3 matches an importer row with LineNum 2 for the same DocEntry and ObjType.
                    // Rows with no matching movement are ignored.
                    var movimentoDI = movimentos.FirstOrDefault(m => m.DocEntry == di.DocEntry && m.ObjType == di.ObjType && m.LineNum - 1 == di.LineNum);
                    if (movimentoDI == null) continue;

                    // The list is created on first use, and the Contains check keeps each number
                    // once per line even when several importer rows repeat it.
                    if (movimentoDI.DIsLinha == null) movimentoDI.DIsLinha = new List<string>();
                    if (!movimentoDI.DIsLinha.Contains(di.DocNum)) movimentoDI.DIsLinha.Add(di.DocNum);
                }
            }
            catch (Exception ex)
            {
                // The failing page is logged and the exception rethrown with its original stack,
                // so one bad page stops the whole batch run.
                _log.Error($"Erro ao carregar DIs na pagina {numeroPagina}: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Adds entries to any already present in InformacoesComplementares, so calling it twice
        /// would add a second set of codes.
        /// </summary>
        private void LoadInformacoesComplementares()
        {
            LogMemory("Inicio LoadInformacoesComplementares");
            InformacoesComplementares = InformacoesComplementares ?? new List<InformacaoComplementar>();

            // Grouping uses the raw observation text, so texts that differ only in surrounding
            // spaces form separate groups even though the stored text is trimmed.
            var grupos = Movimentos.SomenteModelos(ModelosFiscaisObservacaoFiscal)
                                   .SomenteNaoCancelados()
                                   .SomenteComObservacoesComplementar()
                                   .GroupBy(m => m.ObservacaoComplementar)
                                   .OrderBy(m => m.Key);

            // Codes follow the sorted group order: the first group gets "000001", the second
            // "000002". PadLeft only pads, so a seventh digit would simply widen the code.
            var codigoDDi = 1;
            foreach (var grupo in grupos)
            {
                var codigoComplementar = codigoDDi.ToString(CultureInfo.InvariantCulture).PadLeft(6, '0');
                var infoComp = new InformacaoComplementar
                {
                    Codigo = codigoComplementar,
                    EstabelecimentoId = EntidadeId,
                    Texto = grupo.Key.Trim()
                };

                InformacoesComplementares.Add(infoComp);

                foreach (var movimento in grupo)
                {
                    // Every movement in the group receives the same code, which is how a movement
                    // refers to its observation text.
                    movimento.CodObservacaoComplementar = infoComp.Codigo;
                }

                codigoDDi++;
            }

            _log.Info("Carregando Declarações de Importação (DI)");

            // Only movements with the observation models, not cancelled and carrying declarations
            // are read. Blank numbers are dropped and duplicates across movements collapse into
            // one entry.
            var dis = Movimentos.SomenteModelos(ModelosFiscaisObservacaoFiscal)
                                    .SomenteNaoCancelados()
                                    .SomenteComDI()
                                    .AsEnumerable()
                                    .SelectMany(m => m.ObterDIsDoMovimento())
                                    .Where(di => !string.IsNullOrWhiteSpace(di))
                                    .Distinct()
                                    .ToList();

            var indiceDI = 1;
            foreach (var di in dis)
            {
                // Declaration entries use a separate counter and prefix: the first is "DI0001",
                // the twelfth "DI0012".
                var codigoDoBloco = $"DI{indiceDI.ToString(CultureInfo.InvariantCulture).PadLeft(4, '0')}";

                var complemento = new InformacaoComplementar
                {
                    Codigo = codigoDoBloco,
                    EstabelecimentoId = EntidadeId,
                    Texto = indiceDI.ObterTextoOrdemDI(),
                    NumeroDI = di
                };

                InformacoesComplementares.Add(complemento);
                indiceDI++;
            }
            _log.Info($"Fim do Carregamento: {InformacoesComplementares.Count} informações complementares carregadas ({dis.Count} DIs)");

            // The predicate does not look at the entry, so either every entry is removed or none.
            // Everything goes when all movements are model "99", which includes the case of no
            // movements at all.
            InformacoesComplementares.RemoveAll(c => Movimentos.All(m => m.Model == "99"));
            LogMemory("Fim LoadInformacoesComplementares");
        }

        /// <summary>
        /// Makes sure the list exists before the add step, which reads its Count directly.
        /// </summary>
        private void LoadInformacoesLancamentoFiscal()
        {
            LogMemory("Inicio - Carregamento das Informações de Lançamento Fiscal");

            InformacoesLancamentoFiscais = InformacoesLancamentoFiscais ?? new List<InformacaoLancamentoFiscal>();

            AdicionaInformacoesLancamentoFiscais();

            LogMemory($"Fim - Carregamento das Informações de Lançamento Fiscal. Total de registros: {InformacoesLancamentoFiscais.Count}");
        }

        /// <summary>
        /// Expects InformacoesLancamentoFiscais to be non-null. The shared counter starts at 1 and
        /// is advanced by each source in turn, so codes are unique across all five sources and
        /// depend on this call order.
        /// </summary>
        public void AdicionaInformacoesLancamentoFiscais()
        {
            var codigoComplementar = 1;
            LogMemory("AdicionaInformacoesLancamentoFiscais: Iniciando processamento para popular InformacoesLancamentoFiscais.");

            int startingCount = InformacoesLancamentoFiscais.Count;
            AdicionarInformacoesLancamentoFiscalAPartirDeAjuste(ref codigoComplementar);
            LogMemory($"AdicionaInformacoesLancamentoFiscais: Após 'APartirDeAjuste', {InformacoesLancamentoFiscais.Count - startingCount} registros adicionados. Total agora: {InformacoesLancamentoFiscais.Count}");

            startingCount = InformacoesLancamentoFiscais.Count;
            AdicionarInformacoesLancamentoFiscalAPartirDeMovimentos(ref codigoComplementar);
            LogMemory($"AdicionaInformacoesLancamentoFiscais: Após 'APartirDeMovimentos', {InformacoesLancamentoFiscais.Count - startingCount} registros adicionados. Total agora: {InformacoesLancamentoFiscais.Count}");

            startingCount = InformacoesLancamentoFiscais.Count;
            AdicionarInformacoesLancamentoFiscalAPartirDoBlocoB(ref codigoComplementar);
            LogMemory($"AdicionaInformacoesLancamentoFiscais: Após 'APartirDoBlocoB', {InformacoesLancamentoFiscais.Count - startingCount} registros adicionados. Total agora: {InformacoesLancamentoFiscais.Count}");

            startingCount = InformacoesLancamentoFiscais.Count;
            AdicionarInformacoesLancamentoFiscalAPartirDoBlocoD(ref codigoComplementar);
            LogMemory($"AdicionaInformacoesLancamentoFiscais: Após 'APartirDoBlocoD', {InformacoesLancamentoFiscais.Count - startingCount} registros adicionados. Total agora: {InformacoesLancamentoFiscais.Count}");

            startingCount = InformacoesLancamentoFiscais.Count;
            AdicionarInformacoesLancamentoFiscaisICMSSTRE(ref codigoComplementar);
            LogMemory($"AdicionaInformacoesLancamentoFiscais: Após 'ICMSSTRE', {InformacoesLancamentoFiscais.Count - startingCount} registros adicionados. Total agora: {InformacoesLancamentoFiscais.Count}");

            LogMemory($"AdicionaInformacoesLancamentoFiscais: Processamento finalizado.");
        }

        /// <summary>
        /// Creates one entry per distinct adjustment complement, then one per distinct ISS
        /// deduction complement, and stamps the generated code on every adjustment movement whose
        /// trimmed complement matches.
        /// </summary>
        private void AdicionarInformacoesLancamentoFiscalAPartirDeAjuste(ref int index)
        {
            LogMemory("AdicionarInformacoesLancamentoFiscalAPartirDeAjuste: Iniciando análise de ajustes de apuração.");

            LogMemory($"AdicionarInformacoesLancamentoFiscalAPartirDeAjuste: Coleções de entrada: AjusteDaApuracaoMov({AjusteDaApuracaoMov.Count}), Impostos({Impostos.Count}), AjusteDaApuracao({AjusteDaApuracao.Count}), AjusteApuracaoUfs({AjusteApuracaoUfs.Count})");

            LogMemory("AdicionarInformacoesLancamentoFiscalAPartirDeAjuste: movajustedocumentos (query inicial) concluída.");

            // The comparison is exact and case-sensitive, so only "SP" takes the path that merges
            // the three SP-specific queries.
            IEnumerable<ComplementoAjuste> ajustes = Estabelecimento.UF.Equals("SP") ? ObterTodosAjustesSP() : ObterAjustes();
            LogMemory($"AdicionarInformacoesLancamentoFiscalAPartirDeAjuste: Obtenção de ajustes concluída. UF={Estabelecimento.UF}, Total de ajustes: {ajustes.Count()}");

            foreach (var movajustedoc in ajustes)
            {
                // Codes come from the shared counter, so if this is the first source and there are
                // three adjustments, they get "000001" to "000003" and the next source starts at
                // 4.
                var codigoDoInformativo = index.ToString(CultureInfo.InvariantCulture).PadLeft(6, '0');

                InformacaoLancamentoFiscal informacaoLancamentoFiscal = new InformacaoLancamentoFiscal // COD_INF
                {
                    Codigo = codigoDoInformativo,
                    EstabelecimentoId = EntidadeId,
                    Texto = movajustedoc.Complemento.TrimStart().TrimEnd()
                };

                InformacoesLancamentoFiscais.Add(informacaoLancamentoFiscal);

                // Matching trims both sides, so movements whose complements differ only by
                // surrounding spaces share one code.
                foreach (var movajuste in AjusteDaApuracaoMov.Where(mxm =>  mxm.Complemento.Trim().Equals(movajustedoc.Complemento.Trim())))
                {
                    movajuste.CodigoComplemento = codigoDoInformativo;
                }
                index++;
            }
            LogMemory($"AdicionarInformacoesLancamentoFiscalAPartirDeAjuste: Processamento de {ajustes.Count()} ajustes concluído.");


            // Only adjustments whose adjustment definition belongs to group "4" are considered in
            // the ISS pass.
            var grupoDeducoes = "4";

            LogMemory("AdicionarInformacoesLancamentoFiscalAPartirDeAjuste: Iniciando processamento de ajustes de ISS.");

            // Joins each adjustment movement to its tax and its adjustment definition to filter on
            // tax type and group, then groups by complement to keep one row per distinct
            // complement text.
            var movajustesiss = AjusteDaApuracaoMov
                .Join(Impostos, 
                    (x => x.Imposto), 
                    (i => i.ID),
                    (xx, i) => new { xx, i })
                .Join(AjusteDaApuracao,
                    (xxi => xxi.xx.AjusteApuracao),
                    (a => a.ID),
                    (xxi, a) => new { xxi, a })
                .Where(x => x.xxi.xx.TipoImposto == (int)TipoImpostoEnum.Iss && grupoDeducoes.Equals(x.a.Grupo))
                .GroupBy(g => g.xxi.xx.Complemento, g => g.xxi.xx).Select(c => new { Complemento = c.Key })
                .ToList();

            LogMemory($@"AdicionarInformacoesLancamentoFiscalAPartirDeAjuste: Encontrado {movajustesiss.Count} ajustes de ISS.");
            foreach(var movajusteiss in movajustesiss)
            {

                // The check sits inside the loop, so it applies only when at least one ISS
                // complement exists. Returning skips all remaining ISS entries and the closing
                // log, and leaves the counter where the first pass left it.
                if (!BlocoB)
                {
                    LogMemory("AdicionarInformacoesLancamentoFiscalAPartirDeAjuste: BlocoB=false, pulando ajustes de ISS.");
                    return;
                }

                var codigoDoInformativo = index.ToString(CultureInfo.InvariantCulture).PadLeft(6, '0');

                InformacaoLancamentoFiscal informacaoLancamentoFiscal = new InformacaoLancamentoFiscal // COD_INF
                {
                    Codigo = codigoDoInformativo,
                    EstabelecimentoId = EntidadeId,
                    Texto = movajusteiss.Complemento.TrimStart().TrimEnd()
                };

                InformacoesLancamentoFiscais.Add(informacaoLancamentoFiscal);

                // A movement matched in both passes ends with the ISS code, because this
                // assignment runs last.
                foreach (var movajuste in AjusteDaApuracaoMov.Where(mxm => mxm.Complemento.Trim().Equals(movajusteiss.Complemento.Trim())))
                {
                    movajuste.CodigoComplemento = codigoDoInformativo;
                }
                index++;
            }
            LogMemory($@"AdicionarInformacoesLancamentoFiscalAPartirDeAjuste: Processamento de {movajustesiss.Count} ajustes de ISS concluído.");

        }

        /// <summary>
        /// Selects adjustment movements for the establishment's UF that have a document, an
        /// adjustment code longer than eight characters and tax type 1, 3 or 8, and returns one
        /// complement per distinct raw text.
        /// </summary>
        private IEnumerable<ComplementoAjuste> ObterAjustes()
        {
            LogMemory("ObterAjustes: Iniciando. Buscando ajustes para UF geral.");
            var resultado = AjusteDaApuracaoMov
                .Where(x => x.UF == Estabelecimento.UF
                            && x.DocEntry != 0
                            && x.CodigoAjusteSefaz.Length > 8
                            && (x.TipoImposto == 1 || x.TipoImposto == 3 || x.TipoImposto == 8))
                .GroupBy(g => g.Complemento)
                .Select(c => new ComplementoAjuste(c.Key))
                .ToList();
            LogMemory($"ObterAjustes: Finalizado. {resultado.Count} complementos de ajuste encontrados.");
            return resultado;
        }

        /// <summary>
        /// Merges the three SP queries and keeps one complement per exact text, so a complement
        /// returned by more than one query yields a single entry and code.
        /// </summary>
        private IEnumerable<ComplementoAjuste> ObterTodosAjustesSP()
        {
            LogMemory($"ObterTodosAjustesSP: Iniciando.");
            var resultado = ObterAjustesSP().Concat(ObterAjustesSPComCat()).Concat(ObterAjustesSPSemConfiguracaoImposto())
                            .GroupBy(ajuste => ajuste.Complemento)
                            .Select(x => new ComplementoAjuste(x.Key))
                            .ToList();
            LogMemory($"ObterTodosAjustesSP: Finalizado. {resultado.Count} ajustes únicos para SP encontrados.");
            return resultado;
        }
    }
}
