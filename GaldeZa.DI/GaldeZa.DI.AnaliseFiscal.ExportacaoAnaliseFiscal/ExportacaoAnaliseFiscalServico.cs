/*
 * Exports fiscal movement analysis for a saved export configuration, either as a spreadsheet
 * through ExportadorParaExcel or as a CSV file through FileHelpers, and reports progress through a
 * BackgroundWorker the caller assigns. ExportarAnaliseFiscalExcel is the entry point. It first
 * narrows the configuration's entity rows to entities whose business place has documents in the
 * period. The consolidated path then adds branch entities, while the detailed path uses the list
 * as it is. Both paths load movements and usage records per entity, then write the spreadsheet
 * when TipoArquivo is Excel or Ambos and the CSV otherwise. One StatusProgressoBase instance and
 * the _quantidadeLinhas counter are shared across these calls and reset after each file is
 * written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using FileHelpers;
using Obberel.DI;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Excel;
using GaldeZa.DI.StatusProgresso;
using GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais;
using GaldeZa.Dominio.Sbo.Documentos;
using GaldeZa.Dominio.Sbo.Documentos.Filtros;
using GaldeZa.Dominio.Sbo.Empresas;
using GaldeZa.Dominio.Sbo.Utilizacao;
using TaxOne.Ecf.UI;
using TaxOne.Infra.Sbo.Documentos.Filtros;
using TaxOne.Tipos;

namespace GaldeZa.DI.AnaliseFiscal.ExportacaoAnaliseFiscal
{
    /// <summary>
    /// Repositories are resolved once per instance in the constructor, and all progress state lives
    /// on the instance, so two exports running on the same instance would share the status object
    /// and the row counter.
    /// </summary>
    public class ExportacaoAnaliseFiscalServico
    {
        /// <summary>
        /// Supplies movements and usage records for each set of ParametrosAnaliseFiscal built
        /// below.
        /// </summary>
        private IAnaliseDeMovimentoFiscalRepositorio _analiseDeMovimentoFiscalRepositorio;
        /// <summary>
        /// Used only by ObterIdsComMovimentos to find which business place ids have documents of
        /// the wanted types in the period.
        /// </summary>
        private ITodosOsDocumentosDoSap _todosOsDocumentosDoSap;

        /// <summary>
        /// The same object is mutated by ReportarProgresso and passed as user state to
        /// ReportProgress and to ExportarComProgresso. After each file, IniciarStatusProgresso
        /// replaces it with a new instance rather than clearing it.
        /// </summary>
        private StatusProgressoBase _statusProgressoBase;
        /// <summary>
        /// Counts CSV rows built so far and is passed as the progress value on the CSV path. It
        /// returns to zero only at the end of GerarArquivoCSV.
        /// </summary>
        private int _quantidadeLinhas;
        /// <summary>
        /// Must be assigned before ExportarAnaliseFiscalExcel, which returns without doing anything
        /// when this is null. Its CancellationPending flag is read once per entity, and
        /// ReportProgress is called on it directly, which BackgroundWorker only allows when
        /// WorkerReportsProgress is true.
        /// </summary>
        public BackgroundWorker GerarArquivoWorker { get; set; }

        /// <summary>
        /// Resolves the repositories and creates the initial progress status, so every private
        /// export step can use both without null checks.
        /// </summary>
        public ExportacaoAnaliseFiscalServico()
        {
            IniciarRepositorios();
            IniciarStatusProgresso();
        }

        private void IniciarRepositorios()
        {
            // Both dependencies come from the this.Resolve container extension at construction
            // time. The connected company, by contrast, is resolved on each call in
            // ObterIdsComMovimentos.
            _analiseDeMovimentoFiscalRepositorio = this.Resolve<IAnaliseDeMovimentoFiscalRepositorio>();
            _todosOsDocumentosDoSap = this.Resolve<ITodosOsDocumentosDoSap>();
        }

        private void IniciarStatusProgresso()
        {
            // TotalProgresso starts at 1 rather than 0. ReportarProgresso keeps the existing total
            // whenever it is given 0, so reports made before any count is known, such as the
            // per-entity loading messages, carry a total of 1.
            _statusProgressoBase = new StatusProgressoBase
            {
                LegendaCorrente = "Iniciando a geração de movimentos...",
                MensagemProgresso = "Inciando... Aguarde....",
                TotalProgresso = 1
            };
        }

        /// <summary>
        /// Persists a new configuration with Add inside a TransManager transaction. Complete is
        /// reached only if Add returns without throwing, and the using block disposes the
        /// transaction either way.
        /// </summary>
        public void SalvarExportacaoAnaliseFiscalConfiguracao(ExportacaoAnaliseFiscalConfiguracao exportacaoAnaliseFiscalConfiguracao)
        {
            using (var transManager = TransManager.GetTrans())
            {
                exportacaoAnaliseFiscalConfiguracao.Add();
                transManager.Complete();
            }
        }

        /// <summary>
        /// Saves an edited configuration in one transaction. Entity rows flagged eState.Remove are
        /// deleted first, then the configuration is updated with only the surviving rows.
        /// </summary>
        public void AtualizarSalvarExportacaoAnaliseFiscalConfiguracao(ExportacaoAnaliseFiscalConfiguracao exportacaoAnaliseFiscalConfiguracao)
        {
            using (var transManager = TransManager.GetTrans())
            {
                // ToList materialises the flagged rows so List.ForEach can call Remove on each.
                // This happens before the list is replaced on the following lines.
                exportacaoAnaliseFiscalConfiguracao.ExportacaoAnaliseFiscalEntidades
                    .Where(c => c.StateRecord == eState.Remove)
                    .ToList()
                    .ForEach(c => c.Remove());

                // Keeps every row not flagged for removal, including new and unchanged ones.
                // Assigning this list back means Update no longer sees the deleted rows.
                var linhas = exportacaoAnaliseFiscalConfiguracao.ExportacaoAnaliseFiscalEntidades
                    .Where(c => c.StateRecord != eState.Remove)
                    .ToList();

                exportacaoAnaliseFiscalConfiguracao.ExportacaoAnaliseFiscalEntidades = linhas;
                exportacaoAnaliseFiscalConfiguracao.Update();

                transManager.Complete();
                // The configuration is marked NoChange only after Complete. If Remove, Update or
                // Complete throws, StateRecord keeps its previous value.
                exportacaoAnaliseFiscalConfiguracao.StateRecord = eState.NoChange;
            }
        }

        /// <summary>
        /// Loads every stored configuration, newest first by descending ID, and calls
        /// PreencherLinhas on each before returning the list.
        /// </summary>
        public List<ExportacaoAnaliseFiscalConfiguracao> ObterTodasExportacaoAnaliseFiscalConfiguracao()
        {
            var exportacoesAnaliseFiscalConfiguracoes = DBTaxOne.GetAll<ExportacaoAnaliseFiscalConfiguracao>()
                .OrderByDescending(c => c.ID).ToList();

            exportacoesAnaliseFiscalConfiguracoes.ForEach(c => c.PreencherLinhas());

            return exportacoesAnaliseFiscalConfiguracoes;
        }

        /// <summary>
        /// Turns the configuration's entity rows into Entidade records. It collects each row's
        /// EntidadeId and queries Entidade with an ID IN condition. For example, rows with
        /// EntidadeId 3 and 7 return entities 3 and 7. Both export paths call this again after
        /// DefinirEntidadesComMovimentacao has trimmed the rows, so they see the trimmed set.
        /// </summary>
        public List<Entidade> ObterExportacaoAnaliseFiscalEntidades(ExportacaoAnaliseFiscalConfiguracao exportacaoAnaliseFiscalConfiguracao)
        {
            var entidadesIds = new List<int>();

            exportacaoAnaliseFiscalConfiguracao.ExportacaoAnaliseFiscalEntidades.ForEach(c => entidadesIds.Add(c.EntidadeId));

            Entidade entidade = DBTaxOne.CreateObject<Entidade>();
            TableQuery tq = new TableQuery(entidade, false);

            // The IN list is built from the rows as they are. Duplicated EntidadeId values only
            // repeat an element of the list, and no row is checked beyond taking its id.
            tq.Where.Add(new QueryParam(entidade.Collumns[Entidade.FieldsName.ID], eCondition.In, entidadesIds));

            return entidade.FillCollection<Entidade>(tq, null).ToList();
        }

        /// <summary>
        /// Entry point for both export types and both file kinds. The configuration object is
        /// changed in place, because its entity rows are narrowed before the export reads them.
        /// </summary>
        public void ExportarAnaliseFiscalExcel(ExportacaoAnaliseFiscalConfiguracao exportacaoAnaliseFiscalConfiguracao)
        {
            // Without a worker there is nowhere to report progress and no cancellation flag, so
            // the method quietly exports nothing.
            if (GerarArquivoWorker == null)
                return;
            // Must run before the switch. Both export methods reload entities from
            // ExportacaoAnaliseFiscalEntidades, which this call may have reduced to entities with
            // documents in the period.
            DefinirEntidadesComMovimentacao(exportacaoAnaliseFiscalConfiguracao);

            // TipoExportacao is compared as an int. A value matching neither Consolidada nor
            // Detalhada falls through and produces no file.
            switch (exportacaoAnaliseFiscalConfiguracao.TipoExportacao)
            {
                case (int)eTipoExportacao.Consolidada:
                    ExportarMovimentosConsolidados(exportacaoAnaliseFiscalConfiguracao);
                    break;
                case (int)eTipoExportacao.Detalhada:
                    ExportarMovimentosDetalhados(exportacaoAnaliseFiscalConfiguracao);
                    break;
            }
        }

        /// <summary>
        /// Exports only the configured entities, without adding branches. Movements and usages are
        /// gathered per entity, then written to one file.
        /// </summary>
        private void ExportarMovimentosDetalhados(ExportacaoAnaliseFiscalConfiguracao exportacaoAnaliseFiscalConfiguracao)
        {
            var entidades = ObterExportacaoAnaliseFiscalEntidades(exportacaoAnaliseFiscalConfiguracao);
            var movimentos = ObterMovimentosPorEntidade(exportacaoAnaliseFiscalConfiguracao, entidades);
            // Ambos counts as a spreadsheet request. Because of the early return below, CSV is
            // written only when TipoArquivo is neither Excel nor Ambos.
            var exportarParaExcel = exportacaoAnaliseFiscalConfiguracao.TipoArquivo == (int)eTipoArquivo.Excel ||
                exportacaoAnaliseFiscalConfiguracao.TipoArquivo == (int)eTipoArquivo.Ambos;

            var parametros = new List<ParametrosAnaliseFiscal>();
            // Builds one parameter set per entity, each carrying the entity's CompanyDb, so usage
            // lookups run against each entity's own company database.
            entidades.ForEach(c => parametros.Add(ObterMovimentoFiscalParametros(exportacaoAnaliseFiscalConfiguracao, c)));

            var utilizacoes = new List<UtilizacaoDoSap>();
            // Usage records from all entities go into one list, so the same usage ID can appear
            // more than once. Later lookups use FirstOrDefault, so the first entity's record with
            // that ID supplies the text.
            parametros.ForEach(c => utilizacoes.AddRange(_analiseDeMovimentoFiscalRepositorio.ObterUtilizacao(c)));

            // With TipoArquivo set to Ambos, only the spreadsheet is produced. The return skips
            // GerarArquivoCSV.
            if (exportarParaExcel)
            {
                GerarArquivoExcel(exportacaoAnaliseFiscalConfiguracao, movimentos, utilizacoes, entidades);
                return;
            }

            GerarArquivoCSV(exportacaoAnaliseFiscalConfiguracao, utilizacoes, movimentos);
        }

        /// <summary>
        /// Keeps only the configuration rows whose entity's BusinessPlaceId is among the business
        /// place ids that have documents in the period. For example, if entity 3 has
        /// BusinessPlaceId 1, entity 7 has BusinessPlaceId 2, and the query returns [2], only the
        /// row for entity 7 remains. If no entity matches, the rows are left untouched rather than
        /// emptied.
        /// </summary>
        private void DefinirEntidadesComMovimentacao(ExportacaoAnaliseFiscalConfiguracao exportacaoAnaliseFiscalConfiguracao)
        {
            // Uses the overload without an entity, so the parameters carry only operations, dates,
            // user and machine, with no EntidadeId or CompanyDB.
            var parametrosAnaliseFiscal = ObterMovimentoFiscalParametros(exportacaoAnaliseFiscalConfiguracao);
            var entidades = ObterExportacaoAnaliseFiscalEntidades(exportacaoAnaliseFiscalConfiguracao);
            var idsComMovimentos = ObterIdsComMovimentos(parametrosAnaliseFiscal);

            var entidadesValidas = entidades.Where(ent => idsComMovimentos.Contains(ent.BusinessPlaceId)).ToList();
            var entidadesValidasIds = entidadesValidas.Select(c => c.ID).ToList();

            // Returning here keeps the full original list. An empty match therefore exports every
            // configured entity instead of none.
            if (entidadesValidasIds.IsEmpty())
                return;

            exportacaoAnaliseFiscalConfiguracao.ExportacaoAnaliseFiscalEntidades = exportacaoAnaliseFiscalConfiguracao.ExportacaoAnaliseFiscalEntidades
                .Where(ent => entidadesValidasIds.Contains(ent.EntidadeId))
                .ToList();
        }

        /// <summary>
        /// Translates the requested operations into two fixed lists of object type codes, one for
        /// Entrada and one for Saida. It asks the document source for the business place ids that
        /// have such documents between DataInicial and DataFinal.
        /// </summary>
        private List<int> ObterIdsComMovimentos(ParametrosAnaliseFiscal parametrosAnaliseFiscal)
        {
            var idsEntradas = new List<int> { 14, 16, 18, 20, 22 };
            var idsSaidas = new List<int> { 13, 15, 17, 19, 21 };

            var mapaOperacaoParaObjType = new Dictionary<IndicadorOperacaoEnum, List<int>>
            {
                { IndicadorOperacaoEnum.Entrada, idsEntradas },
                { IndicadorOperacaoEnum.Saida, idsSaidas }
            };

            // Operations with no entry in the map are dropped. For example, Operacao {Entrada}
            // gives the five entry codes 14, 16, 18, 20 and 22, while {Entrada, Saida} gives all
            // ten codes. Distinct only matters if an operation is repeated.
            var tiposObjetosNecessarios = parametrosAnaliseFiscal.Operacao
                .Where(op => mapaOperacaoParaObjType.ContainsKey(op))
                .SelectMany(op => mapaOperacaoParaObjType[op])
                .Distinct()
                .ToList();

            // When no operation maps to a code, the document query is skipped and an empty list is
            // returned. DefinirEntidadesComMovimentacao then keeps all entities.
            if (!tiposObjetosNecessarios.Any())
                return new List<int>();

            var filtroPorTipoObjeto = new FiltroDocumentoSapPorTipo { TiposDeObjetos = tiposObjetosNecessarios };
            var filtroPorPeriodo = new FiltroDocumentoSapPorData
            {
                DataInicial = parametrosAnaliseFiscal.DataInicial,
                DataFinal = parametrosAnaliseFiscal.DataFinal
            };

            // Resolved on each call rather than in the constructor, so the query uses whatever
            // company is connected at export time.
            var empresaConectada = this.Resolve<IEmpresaDoSapConectada>();

            // Both filters are passed together, so a document counts only if its type is among the
            // codes and its date falls in the period.
            return _todosOsDocumentosDoSap.ObterBplIdsComDocumentos(empresaConectada, filtroPorTipoObjeto, filtroPorPeriodo);
        }

        /// <summary>
        /// Loads movements for each entity in list order and concatenates them, so the output is
        /// grouped by entity in the same order as the list.
        /// </summary>
        private List<AnaliseDeMovimentoFiscal> ObterMovimentosPorEntidade(ExportacaoAnaliseFiscalConfiguracao exportacaoAnaliseFiscalConfiguracao, List<Entidade> entidades)
        {
            var movimentos = new List<AnaliseDeMovimentoFiscal>();

            foreach (var entidade in entidades)
            {
                // Progress value 0 and a default total of 0 keep the current TotalProgresso. Only
                // the caption and message change while each entity loads.
                ReportarProgresso(0, "Aguarde...", $"Carregando Movimentação da entidade [{entidade.ID}]-{entidade.RazaoSocial}");

                // Cancellation is checked after the report and before the query. Breaking returns
                // the movements already gathered, and the caller still writes a file with them.
                if (GerarArquivoWorker.CancellationPending)
                    break;
                var parametrosAnaliseFiscal = ObterMovimentoFiscalParametros(exportacaoAnaliseFiscalConfiguracao, entidade);

                // Despite the variable name, this holds the movement records returned for the
                // entity. ToList takes a copy that can be reordered.
                var idsComMovimento = _analiseDeMovimentoFiscalRepositorio.ObterMovimentos(parametrosAnaliseFiscal);
                var movimentosCompleto = idsComMovimento.ToList();

                // Sorting happens only for entities with OrdenarItensAnaliseFiscalConformeNF set.
                // The order is by operation indicator, then document date, document entry and line
                // number, so each document's lines stay together in line order. Other entities
                // keep the repository's order.
                if (entidade.OrdenarItensAnaliseFiscalConformeNF)
                {
                    movimentosCompleto = movimentosCompleto
                        .OrderBy(x => x.IndicadorOperacao)
                        .ThenBy(x => x.DocDate)
                        .ThenBy(x => x.DocEntry)
                        .ThenBy(x => x.LineNum)
                        .ToList();
                }

                movimentos.AddRange(movimentosCompleto);
            }

            return movimentos;
        }

        /// <summary>
        /// Builds the query parameters for one entity. The RE indicator expands to both Entrada and
        /// Saida. Any other value is cast straight to IndicadorOperacaoEnum, so the numbers used in
        /// eIndicadorOperacaoFiscal must match that enum for the cast to pick the right operation.
        /// The machine name gets an "-EXP" suffix in Computador, and CompanyDB comes from the
        /// entity.
        /// </summary>
        private ParametrosAnaliseFiscal ObterMovimentoFiscalParametros(ExportacaoAnaliseFiscalConfiguracao exportacaoAnaliseFiscalConfiguracao, Entidade entidade)
        {
            IndicadorOperacaoEnum[] operacoes;

            if (exportacaoAnaliseFiscalConfiguracao.IndicadorOperacao == (int)eIndicadorOperacaoFiscal.RE)
            {
                operacoes = new[] { IndicadorOperacaoEnum.Entrada, IndicadorOperacaoEnum.Saida };
            }
            else
            {
                operacoes = new[] { (IndicadorOperacaoEnum)exportacaoAnaliseFiscalConfiguracao.IndicadorOperacao };
            }

            return new ParametrosAnaliseFiscal
            {
                EntidadeId = entidade.ID,

                Operacao = operacoes,
                DataInicial = exportacaoAnaliseFiscalConfiguracao.DataInicial,
                DataFinal = exportacaoAnaliseFiscalConfiguracao.DataFinal,
                Usuario = exportacaoAnaliseFiscalConfiguracao.UsuarioId,
                Computador = Environment.MachineName + "-EXP",
                CompanyDB = entidade.CompanyDb
            };
        }

        /// <summary>
        /// Same operation expansion as the entity overload, but without EntidadeId or CompanyDB.
        /// Only DefinirEntidadesComMovimentacao uses it, reading Operacao and the two dates for the
        /// document-type query.
        /// </summary>
        private ParametrosAnaliseFiscal ObterMovimentoFiscalParametros(ExportacaoAnaliseFiscalConfiguracao exportacaoAnaliseFiscalConfiguracao)
        {
            IndicadorOperacaoEnum[] operacoes;

            if (exportacaoAnaliseFiscalConfiguracao.IndicadorOperacao == (int)eIndicadorOperacaoFiscal.RE)
            {
                operacoes = new[] { IndicadorOperacaoEnum.Entrada, IndicadorOperacaoEnum.Saida };
            }
            else
            {
                operacoes = new[] { (IndicadorOperacaoEnum)exportacaoAnaliseFiscalConfiguracao.IndicadorOperacao };
            }

            return new ParametrosAnaliseFiscal
            {
                Operacao = operacoes,
                DataInicial = exportacaoAnaliseFiscalConfiguracao.DataInicial,
                DataFinal = exportacaoAnaliseFiscalConfiguracao.DataFinal,
                Usuario = exportacaoAnaliseFiscalConfiguracao.UsuarioId,
                Computador = Environment.MachineName + "-EXP"
            };
        }


        /// <summary>
        /// Same flow as the detailed export, except that branch entities are added first. Their
        /// movements, query parameters and usage records are then included alongside those of the
        /// configured entities.
        /// </summary>
        private void ExportarMovimentosConsolidados(ExportacaoAnaliseFiscalConfiguracao exportacaoAnaliseFiscalConfiguracao)
        {
            var entidades = ObterExportacaoAnaliseFiscalEntidades(exportacaoAnaliseFiscalConfiguracao);
            // Appends branches to this same list in place. The movement loading, the parameter
            // building and the per-tab output below all see the expanded list.
            DefinirFiliaisDaEntidade(entidades);
            var movimentos = ObterMovimentosPorEntidade(exportacaoAnaliseFiscalConfiguracao, entidades);
            var exportarParaExcel = exportacaoAnaliseFiscalConfiguracao.TipoArquivo == (int)eTipoArquivo.Excel ||
                exportacaoAnaliseFiscalConfiguracao.TipoArquivo == (int)eTipoArquivo.Ambos;

            var parametros = new List<ParametrosAnaliseFiscal>();
            entidades.ForEach(c => parametros.Add(ObterMovimentoFiscalParametros(exportacaoAnaliseFiscalConfiguracao, c)));

            var utilizacoes = new List<UtilizacaoDoSap>();
            parametros.ForEach(c => utilizacoes.AddRange(_analiseDeMovimentoFiscalRepositorio.ObterUtilizacao(c)));

            if (exportarParaExcel)
            {
                GerarArquivoExcel(exportacaoAnaliseFiscalConfiguracao, movimentos, utilizacoes, entidades);
                return;
            }

            GerarArquivoCSV(exportacaoAnaliseFiscalConfiguracao, utilizacoes, movimentos);
        }

        /// <summary>
        /// For each entity, finds the entities whose MatrizConsolidadora points to it. It adds
        /// those not already in the input or already collected. For example, with input [3, 7],
        /// where 3 has branches 7 and 9 and 7 has branches 9 and 11, the result is [3, 7, 9, 11].
        /// Only one level is expanded, because the added branches are never queried themselves.
        /// </summary>
        private void DefinirFiliaisDaEntidade(List<Entidade> entidades)
        {
            var entidadesFiliais = new List<Entidade>();

            foreach (var entidade in entidades)
            {
                entidadesFiliais.AddRange(ObterFiliaisPorEntidadeId(entidade.ID)
                    .Where(f => entidades.All(e => e.ID != f.ID) && entidadesFiliais.All(e => e.ID != f.ID))
                    .ToList());
            }

            // Added after the loop because changing a List while foreach enumerates it makes the
            // enumerator throw InvalidOperationException.
            entidades.AddRange(entidadesFiliais);
        }

        /// <summary>
        /// Returns the entities whose MatrizConsolidadora equals the given id. The second condition
        /// excludes the entity itself when it names itself as its own consolidator.
        /// </summary>
        private List<Entidade> ObterFiliaisPorEntidadeId(int entidadeId)
        {
            Entidade entidade = DBTaxOne.CreateObject<Entidade>();
            TableQuery tq = new TableQuery(entidade, false);

            tq.Where.Add(new QueryParam(entidade.Collumns[Entidade.FieldsName.MatrizConsolidadora], eCondition.Equals, entidadeId));
            tq.Where.Add(new QueryParam(entidade.Collumns[Entidade.FieldsName.ID], eCondition.Different, entidadeId));

            return entidade.FillCollection<Entidade>(tq, null).ToList();
        }

        /// <summary>
        /// Fills the exporter either with one tab per entity or with a single tab, depending on
        /// SeperarEntidadeAba. It then sets the progress total to the movement count and lets
        /// ExportarComProgresso write the file under the timestamped name. The name gets no
        /// extension here.
        /// </summary>
        private void GerarArquivoExcel(ExportacaoAnaliseFiscalConfiguracao exportacaoAnaliseFiscalConfiguracao, List<AnaliseDeMovimentoFiscal> movimentos, List<UtilizacaoDoSap> utilizacoes, List<Entidade> entidades)
        {
            var exportar = new ExportadorParaExcel();

            if (exportacaoAnaliseFiscalConfiguracao.SeperarEntidadeAba)
            {
                AdicionarMovimentosPorEntidade(exportar, utilizacoes, movimentos, entidades);
            }
            else
            {
                AdicionarMovimentosSemSepararPorEntidade(exportar, utilizacoes, movimentos);
            }

            var nomeArquivo = ObterNomeArquivo(exportacaoAnaliseFiscalConfiguracao);
            // A movement count of 0 leaves TotalProgresso at its previous value, because
            // ReportarProgresso treats a total of 0 as keep current.
            ReportarProgresso(0, "Arquivo Excel", "Iniciando geração do arquivo Excel.", movimentos.Count);
            exportar.ExportarComProgresso(nomeArquivo, GerarArquivoWorker, _statusProgressoBase);

            // Replaces the status object so the next export starts from the initial caption and a
            // total of 1.
            IniciarStatusProgresso();
        }

        /// <summary>
        /// Writes every movement to a single tab named "Movimentos". Before that, each movement's
        /// UtilizacaoD is set to "Sem Utilização" when Utilizacao is 0, or otherwise to the Usage
        /// of the first usage record with a matching ID.
        /// </summary>
        private void AdicionarMovimentosSemSepararPorEntidade(ExportadorParaExcel exportar, List<UtilizacaoDoSap> utilizacoes, List<AnaliseDeMovimentoFiscal> movimentos)
        {
            var colunas = ObterColunas();

            foreach (var movimento in movimentos)
            {
                if (movimento.Utilizacao == 0)
                {
                    movimento.UtilizacaoD = "Sem Utilização";
                }
                else
                {
                    movimento.UtilizacaoD = utilizacoes.FirstOrDefault(c => c.ID == movimento.Utilizacao).Usage;
                }
            }
            exportar.AdicionarInformacoes(movimentos, colunas, "Movimentos");
        }

        /// <summary>
        /// Returns the property-to-caption map that defines which columns are exported.
        /// IndicadorOperacao is placed first, followed by the columns from
        /// ObterColunasAnaliseFiscal. ToDictionary throws ArgumentException if that list also
        /// contains an IndicadorOperacao key.
        /// </summary>
        private Dictionary<string,string> ObterColunas()
        {
            var camposAdicionais = new Dictionary<string, string>
            {
                { "IndicadorOperacao", "IndicadorOperacao" }
            };
            var colunas = camposAdicionais
                .Concat(new AnaliseDeMovimentoFiscal().ObterColunasAnaliseFiscal())
                .ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

            return colunas;
        }

        /// <summary>
        /// Writes one tab per entity, each containing only the movements whose Entidade equals that
        /// entity's ID. An entity with no movements still gets a tab.
        /// </summary>
        private void AdicionarMovimentosPorEntidade(ExportadorParaExcel exportar, List<UtilizacaoDoSap> utilizacoes, List<AnaliseDeMovimentoFiscal> movimentos, List<Entidade> entidades)
        {
            foreach (var entidade in entidades)
            {
                var movimentosFiltrado = movimentos.Where(c => c.Entidade == entidade.ID).ToList();

                foreach (var movimento in movimentos)
                {
                    if (movimento.Utilizacao == 0)
                    {
                        movimento.UtilizacaoD = "Sem Utilização";
                    }
                    else
                    {
                        movimento.UtilizacaoD = utilizacoes.FirstOrDefault(c => c.ID == movimento.Utilizacao).Usage;
                    }
                }

                var colunas = ObterColunas();
                // The tab name is the entity ID, " - ", and the CNPJ passed through NoSimbols. Any
                // name longer than 29 characters is cut to its first 29. For example, a
                // 35-character name loses its last 6 characters.
                var nomeAba = $"{entidade.ID} - {entidade.CNPJ.NoSimbols()}";
                
                if (nomeAba.Length > 29)
                {
                    nomeAba = nomeAba.Substring(0, 29);
                }
                exportar.AdicionarInformacoes(movimentosFiltrado, colunas, nomeAba);
            }
        }

        /// <summary>
        /// Builds the file name from the configured start and end dates as dd-MM-yyyy plus the
        /// current time as yyyyMMdd_HHmmss, with no extension. Two exports of the same period into
        /// the same directory get the same name only if they start within the same second.
        /// </summary>
        private string ObterNomeArquivo(ExportacaoAnaliseFiscalConfiguracao exportacaoAnaliseFiscalConfiguracao)
        {
            var nomeArquivo = $"AnáliseMovimentoFiscal_{exportacaoAnaliseFiscalConfiguracao.DataInicial:dd-MM-yyyy}_{exportacaoAnaliseFiscalConfiguracao.DataFinal:dd-MM-yyyy}_{DateTime.Now:yyyyMMdd_HHmmss}";

            // Path.Combine joins the configured directory with the name. If the name were ever
            // rooted, the directory would be discarded.
            return System.IO.Path.Combine(exportacaoAnaliseFiscalConfiguracao.Diretorio, nomeArquivo);
        }

        /// <summary>
        /// Updates the caption and message on the shared status, and replaces the total only when a
        /// non-zero value is given. For example, a total of 250 followed by a call with 0 keeps
        /// 250. The same status object is handed to ReportProgress on every call, so a handler
        /// reading it later sees the newest values.
        /// </summary>
        private void ReportarProgresso(int progressoAtual, string legendaCorrente, string mensagemProgreso, int progressoTotal = 0)
        {
            _statusProgressoBase.LegendaCorrente = legendaCorrente;
            _statusProgressoBase.MensagemProgresso = mensagemProgreso;
            _statusProgressoBase.TotalProgresso = progressoTotal != 0 ? progressoTotal : _statusProgressoBase.TotalProgresso;

            GerarArquivoWorker.ReportProgress(progressoAtual, _statusProgressoBase);
        }

        /// <summary>
        /// Writes the CSV. It converts movements to AnaliseFiscalCSV records, counting rows and
        /// reporting as it goes, then fills the usage text, sets UTF-8 and the header, and writes
        /// to the timestamped name plus ".csv". Afterwards it resets the status object and the row
        /// counter for the next run.
        /// </summary>
        private void GerarArquivoCSV(ExportacaoAnaliseFiscalConfiguracao exportacaoAnaliseFiscalConfiguracao, List<UtilizacaoDoSap> utilizacoes, List<AnaliseDeMovimentoFiscal> movimentos)
        {
            var arquivoCsv = new FileHelperEngine(typeof(AnaliseFiscalCSV));
            // The progress value is the row counter. It is zero unless an earlier CSV run stopped
            // before the reset at the end of this method.
            ReportarProgresso(_quantidadeLinhas, "Arquivo CSV", "Iniciando geração do arquivo CSV."
                , movimentos.Count);
            // Each converted row increments _quantidadeLinhas and reports progress, so by the end
            // the counter equals movimentos.Count.
            var movimentosCSV = ObterMovimentosCSV(movimentos);

            // Applies the same usage-text rule as the spreadsheet path, but to the CSV records,
            // because the conversion copies Utilizacao and not UtilizacaoD.
            foreach (var movimento in movimentosCSV)
            {
                if (movimento.Utilizacao == 0)
                {
                    movimento.UtilizacaoD = "Sem Utilização";
                }
                else
                {
                    movimento.UtilizacaoD = utilizacoes.FirstOrDefault(c => c.ID == movimento.Utilizacao).Usage;
                }
            }

            var nomeArquivo = ObterNomeArquivo(exportacaoAnaliseFiscalConfiguracao);
            arquivoCsv.Encoding = Encoding.UTF8;
            // The header is a single line of captions, each followed by ";", including after the
            // last one.
            arquivoCsv.HeaderText = ObterColunasCSV();

            ReportarProgresso(_quantidadeLinhas, "Arquivo CSV", "Salvando Arquivo CSV.");
            // Nothing is written to disk until this call. If an earlier step throws, no file is
            // produced and neither the status nor the counter is reset.
            arquivoCsv.WriteFile(nomeArquivo + ".csv", movimentosCSV);

            IniciarStatusProgresso();
            // The counter is reset after the status, so the next CSV run starts from progress
            // value 0.
            _quantidadeLinhas = 0;
        }

        /// <summary>
        /// Maps each movement field by field onto an AnaliseFiscalCSV record and reports progress
        /// after every row. For example, 250 movements produce reports with values 1 to 250 and a
        /// total of 250. The progress value is a row count, not a percentage.
        /// </summary>
        private List<AnaliseFiscalCSV> ObterMovimentosCSV(List<AnaliseDeMovimentoFiscal> movimentos)
        {
            var lstMovimentosCSV = new List<AnaliseFiscalCSV>();

            foreach (var movimento in movimentos)
            {
                // Dates are written as dd/MM/yyyy text and booleans through BoolParaString.
                // IndicadorIE goes through ToString, and both observation fields pass through
                // RemoverQuebraDeLinhaPorEspaco. Many amounts and rates are rounded to 2 places,
                // while others are copied as they are. AliqPIS and AliqCOFINS keep 3 places when
                // AliqPisValor or AliqCofinsValor is above 0, so 1.6543 becomes 1.654 rather than
                // 1.65. Math.Round without a MidpointRounding argument rounds exact midpoints to
                // the even digit.
                var analiseFiscalCSV = new AnaliseFiscalCSV
                {
                    IndicadorOperacao = (IndicadorOperacaoEnum)movimento.IndicadorOperacao,
                    ObjType = movimento.ObjType,
                    Processo = movimento.Processo,
                    Emissao = movimento.Emissao,
                    DocEntry = movimento.DocEntry,
                    DocNum = movimento.DocNum,
                    SeriesStr = movimento.SeriesStr,
                    SerialNfse = movimento.SerialNfse,
                    Entidade = movimento.Entidade,
                    Observacoes = movimento.Observacoes,
                    EntidadeOrigem = movimento.EntidadeOrigem,
                    RazaoSocialEntidade = movimento.RazaoSocialEntidade,
                    CNPJEntidade = movimento.CNPJEntidade,
                    IEEntidade = movimento.IEEntidade,
                    IMEntidade = movimento.IMEntidade,
                    UFEntidade = movimento.UFEntidade,
                    MunicipioEntidade = movimento.MunicipioEntidade,
                    Model = movimento.Model,
                    DocDate = movimento.DocDate.ToString("dd/MM/yyyy"),
                    DataCriacao = movimento.DataCriacao.ToString("dd/MM/yyyy"),
                    DataEntradaSaida = movimento.DataEntradaSaida.ToString("dd/MM/yyyy"),
                    DocDueDate = movimento.DocDueDate.ToString("dd/MM/yyyy"),
                    CardCode = movimento.CardCode,
                    CardName = movimento.CardName,
                    GrupoPN = movimento.GrupoPN,
                    Cnpj = movimento.Cnpj,
                    CPF = movimento.CPF,
                    InscrEstadual = movimento.InscrEstadual,
                    ValorAbatimento = movimento.ValorAbatimento,
                    Estado = movimento.Estado,
                    CodIBGE = movimento.CodIBGE,
                    Municipio = movimento.Municipio,
                    Situacao = movimento.Situacao,
                    SituacaoNome = movimento.SituacaoNome,
                    CstICMS = movimento.CstICMS,
                    ItemCode = movimento.ItemCode,
                    ItemName = movimento.ItemName,
                    GrupoItem = movimento.GrupoItem,
                    NCM = movimento.NCM,
                    CFOP = movimento.CFOP,
                    Qtd = Math.Round(movimento.Qtd, 2),
                    Utilizacao = movimento.Utilizacao,
                    DescricaoUtilizacao = movimento.DescricaoUtilizacao,
                    UFPrestacao = movimento.UFPrestacao,
                    MunicipioPrestacao = movimento.MunicipioPrestacao,
                    ValorMercadoria = movimento.ValorMercadoria,
                    ValorContabil = movimento.ValorContabil,
                    Gratuito = BoolParaString(movimento.Gratuito),
                    BaseICMS = movimento.BaseICMS,
                    AliqICMS = Math.Round(movimento.AliqICMS, 2),
                    ValorICMS = Math.Round(movimento.ValorICMS, 2),
                    ValorICMSIsentas = Math.Round(movimento.ValorICMSIsentas, 2),
                    ValorICMSOutras = Math.Round(movimento.ValorICMSOutras, 2),
                    BaseICMSDestacado = movimento.BaseICMSDestacado,
                    AdRemICMS = movimento.AdRemICMS,
                    AliqICMSDestacado = movimento.AliqICMSDestacado,
                    ValorICMSDestacado = Math.Round(movimento.ValorICMSDestacado, 2),
                    BaseFCPICMS = movimento.BaseFCPICMS,
                    AliqFCPICMS = movimento.AliqFCPICMS,
                    ValorFCPICMS = Math.Round(movimento.ValorFCPICMS, 2),
                    BaseICMSProtege = movimento.BaseICMSProtege,
                    AliqICMSProtege = movimento.AliqICMSProtege,
                    ValorICMSProtege = movimento.ValorICMSProtege,
                    BaseICMSPresumido = movimento.BaseICMSPresumido,
                    AliqICMSPresumido = movimento.AliqICMSPresumido,
                    ValorICMSPresumido = Math.Round(movimento.ValorICMSPresumido, 2),
                    CstIPI = movimento.CstIPI,
                    BaseIPI = movimento.BaseIPI,
                    AliqIPI = Math.Round(movimento.AliqIPI, 2),
                    ValorIPI = Math.Round(movimento.ValorIPI, 2),
                    ValorIPIIsentas = movimento.ValorIPIIsentas,
                    ValorIPIOutras = movimento.ValorIPIOutras,
                    ValorIPIDestacado = movimento.ValorIPIDestacado,
                    BaseIss = movimento.BaseIss,
                    AliqIss = Math.Round(movimento.AliqIss, 2),
                    ValorIss = Math.Round(movimento.ValorIss, 2),
                    BaseISSRF = movimento.BaseISSRF,
                    AliqISSRF = Math.Round(movimento.AliqISSRF, 2),
                    ValorISSRF = Math.Round(movimento.ValorISSRF, 2),
                    ValorIssIsentas = movimento.ValorIssIsentas,
                    BaseICMSSt = movimento.BaseICMSSt,
                    AdRemICMSRetencao = movimento.AdRemICMSRetencao,
                    AliqICMSSt = Math.Round(movimento.AliqICMSSt, 2),
                    ValorICMSSt = Math.Round(movimento.ValorICMSSt, 2),
                    BaseICMSStDestacado = movimento.BaseICMSStDestacado,
                    AliqICMSStDestacado = movimento.AliqICMSStDestacado,
                    ValorICMSSTDestacado = Math.Round(movimento.ValorICMSSTDestacado, 2),
                    BaseICMSStRetido = movimento.BaseICMSStRetido,
                    AliqICMSStRetido = movimento.AliqICMSStRetido,
                    ValorICMSSTRetido = Math.Round(movimento.ValorICMSSTRetido, 2),
                    ValorICMSSubstituido = Math.Round(movimento.ValorICMSSubstituido, 2),
                    BaseFCPICMSSt = movimento.BaseFCPICMSSt,
                    AliqFCPICMSSt = movimento.AliqFCPICMSSt,
                    ValorFCPICMSSt = Math.Round(movimento.ValorFCPICMSSt, 2),
                    CstPis = movimento.CstPis,
                    BasePIS = movimento.BasePIS,
                    AliqPIS = movimento.AliqPisValor > 0 ? Math.Round(movimento.AliqPIS, 3) : Math.Round(movimento.AliqPIS, 2),
                    ValorPIS = Math.Round(movimento.ValorPIS, 2),
                    CstCOFINS = movimento.CstCOFINS,
                    BaseCOFINS = movimento.BaseCOFINS,
                    AliqCOFINS = movimento.AliqCofinsValor > 0 ? Math.Round(movimento.AliqCOFINS, 3) : Math.Round(movimento.AliqCOFINS, 2),
                    ValorCOFINS = Math.Round(movimento.ValorCOFINS, 2),
                    ValorBaseBCUFD = movimento.ValorBaseBCUFD,
                    ValorIcmsPartilhaICUFR = Math.Round(movimento.ValorIcmsPartilhaICUFR, 2),
                    ValorIcmsICUFD = Math.Round(movimento.ValorIcmsICUFD, 2),
                    ValorIcmsPobrezaFCUFD = Math.Round(movimento.ValorIcmsPobrezaFCUFD, 2),
                    ChaveNfe = movimento.ChaveNfe,
                    ChaveAutenticacao = movimento.ChaveAutenticacao,
                    ValorFrete = Math.Round(movimento.ValorFrete, 2),
                    ValorSeguro = Math.Round(movimento.ValorSeguro, 2),
                    ValorDesconto = Math.Round(movimento.ValorDesconto, 2),
                    ValorDescontoLinha = Math.Round(movimento.ValorDescontoLinha, 2),
                    PorcentagemDesconto = movimento.PorcentagemDesconto,
                    ValorOutrasDA = movimento.ValorOutrasDA,
                    ValorICMSDif = movimento.ValorICMSDif,
                    BaseICMSAdicionalFCP = movimento.BaseICMSAdicionalFCP,
                    AliqICMSAdicionalFCP = movimento.AliqICMSAdicionalFCP,
                    ValorICMSAdicionalFCP = Math.Round(movimento.ValorICMSAdicionalFCP, 2),
                    BaseICMSOutraUF = movimento.BaseICMSOutraUF,
                    AliqICMSOutraUF = movimento.AliqICMSOutraUF,
                    ValorICMSOutraUF = movimento.ValorICMSOutraUF,
                    BensIntermediarios = movimento.BensIntermediarios,
                    MovimentoFisico = movimento.MovimentoFisico,
                    NaoTributarContribuicoesNaoRealizadas = movimento.NaoTributarContribuicoesNaoRealizadas,
                    UFOrigemIbge = movimento.UFOrigemIbge,
                    UFDestinoIbge = movimento.UFDestinoIbge,
                    ThirdParty = movimento.ThirdParty,
                    CodigoInfAdicional = movimento.CodigoInfAdicional,
                    Deposito = movimento.Deposito,
                    InvQty = Math.Round(movimento.InvQty, 2),
                    BasePISRF = movimento.BasePISRF,
                    ValorPISRF = movimento.ValorPISRF,
                    AliqPISRF = movimento.AliqPISRF,
                    BaseCOFINSRF = movimento.BaseCOFINSRF,
                    ValorCOFINSRF = movimento.ValorCOFINSRF,
                    AliqCOFINSRF = movimento.AliqCOFINSRF,
                    BaseIRRF = movimento.BaseIRRF,
                    ValorIRRF = movimento.ValorIRRF,
                    AliqIRRF = Math.Round(movimento.AliqIRRF, 2),
                    BaseCSLLRF = movimento.BaseCSLLRF,
                    ValorCSLLRF = movimento.ValorCSLLRF,
                    AliqCSLLRF = Math.Round(movimento.AliqCSLLRF, 2),
                    BaseINSSRF = movimento.BaseINSSRF,
                    AliqINSSRF = Math.Round(movimento.AliqINSSRF, 2),
                    ValorINSSRF = movimento.ValorINSSRF,
                    OrgaoPublico = BoolParaString(movimento.OrgaoPublico),
                    AccountCode = movimento.AccountCode,
                    AccountName = movimento.AccountName,
                    DimensaoFiscal = movimento.DimensaoFiscal,
                    DimensaoFiscalDescricao = movimento.DimensaoFiscalDescricao,
                    SistemaOrigem = movimento.SistemaOrigem,
                    NumeroFiscalEletronico = movimento.NumeroFiscalEletronico,
                    ValorFUNRURALRF = movimento.ValorFUNRURALRF,
                    BaseGILRATRetido = movimento.BaseGILRATRetido,
                    AliqGILRATRetido = movimento.AliqGILRATRetido,
                    ValorGILRATRetido = movimento.ValorGILRATRetido,
                    BaseSENARRetido = movimento.BaseSENARRetido,
                    AliqSENARRetido = movimento.AliqSENARRetido,
                    ValorSENARRetido = movimento.ValorSENARRetido,
                    BaseCSRF = movimento.BaseCSRF,
                    AliqCSRF = movimento.AliqCSRF,
                    ValorCSRF = movimento.ValorCSRF,
                    BaseFethab = movimento.BaseFethab,
                    AliqFethab = movimento.AliqFethab,
                    ValorFethab = movimento.ValorFethab,
                    BaseIAGRO = movimento.BaseIAGRO,
                    AliqIAGRO = movimento.AliqIAGRO,
                    ValorIAGRO = movimento.ValorIAGRO,
                    BaseFETHABRetido = movimento.BaseFETHABRetido,
                    AliqFETHABRetido = movimento.AliqFETHABRetido,
                    ValorFETHABRetido = movimento.ValorFETHABRetido,
                    BaseIAGRORetido = movimento.BaseIAGRORetido,
                    AliqIAGRORetido = movimento.AliqIAGRORetido,
                    ValorIAGRORetido = movimento.ValorIAGRORetido,
                    ObservacaoComplementar = movimento.ObservacaoComplementar.RemoverQuebraDeLinhaPorEspaco(),
                    ObservacaoLancamentoFiscal = movimento.ObservacaoLancamentoFiscal.RemoverQuebraDeLinhaPorEspaco(),
                    OcrCode = movimento.OcrCode,
                    OcrCodeName = movimento.OcrCodeName,
                    OcrCode2 = movimento.OcrCode2,
                    OcrCodeName2 = movimento.OcrCodeName2,
                    OcrCode3 = movimento.OcrCode3,
                    OcrCodeName3 = movimento.OcrCodeName3,
                    OcrCode4 = movimento.OcrCode4,
                    OcrCodeName4 = movimento.OcrCodeName4,
                    OcrCode5 = movimento.OcrCode5,
                    OcrCodeName5 = movimento.OcrCodeName5,
                    BaseICMSStAnt = movimento.BaseICMSStAnt,
                    AliqICMSStAnt = movimento.AliqICMSStAnt,
                    ValorICMSStAnt = movimento.ValorICMSStAnt,
                    BaseICMSAnt = movimento.BaseICMSAnt,
                    AliqICMSAnt = movimento.AliqICMSAnt,
                    ValorICMSAnt = movimento.ValorICMSAnt,
                    Participacao = movimento.Participacao,
                    UnidadeDeMedidaDaApuracaoFiscal = movimento.UnidadeDeMedidaDaApuracaoFiscal,
                    BaseInss = movimento.BaseInss,
                    AliqInss = movimento.AliqInss,
                    ValorInss = movimento.ValorInss,
                    BaseGilrat = movimento.BaseGilrat,
                    AliqGilrat = movimento.AliqGilrat,
                    ValorGilrat = movimento.ValorGilrat,
                    BaseSenar = movimento.BaseSenar,
                    AliqSenar = movimento.AliqSenar,
                    ValorSenar = movimento.ValorSenar,
                    IndicadorIE = movimento.IndicadorIE.ToString(),
                    IndicadorDeNatureza = movimento.IndicadorDeNatureza,
                    IndicadorIENome = movimento.IndicadorIENome,
                    TaxCode = movimento.TaxCode,
                    EXTIPI = movimento.EXTIPI,
                    CodigoCest = movimento.CodigoCest,
                    Pais = movimento.Pais,
                    NumAtCard = movimento.NumAtCard,
                    CodigoServicoFederal = movimento.CodigoServicoFederal,
                    BaseII = movimento.BaseII,
                    AliqII = movimento.AliqII,
                    ValorII = movimento.ValorII,
                    BaseFUST = movimento.BaseFUST,
                    AliqFUST = movimento.AliqFUST,
                    ValorFUST = movimento.ValorFUST,
                    BaseFUNTTEL = movimento.BaseFUNTTEL,
                    AliqFUNTTEL = movimento.AliqFUNTTEL,
                    ValorFUNTTEL = movimento.ValorFUNTTEL,
                    BaseICMSSTEmissao = movimento.BaseICMSSTEmissao,
                    pSTEmissao = movimento.pSTEmissao,
                    ICMSSTRetEmissao = movimento.ICMSSTRetEmissao,
                    ICMSSubSTEmissao = movimento.ICMSSubSTEmissao,
                    BaseFUNDAP = movimento.BaseFUNDAP,
                    AliqFUNDAP = movimento.AliqFUNDAP,
                    ValorFUNDAP = movimento.ValorFUNDAP,
                    BaseICMSEfetivo = movimento.BaseICMSEfetivo,
                    AliqICMSEfetivo = movimento.AliqICMSEfetivo,
                    ValorICMSEfetivo = movimento.ValorICMSEfetivo,
                    BaseICMSEfetivoEmissao = movimento.BaseICMSEfetivoEmissao,
                    AliqICMSEfetivoEmissao = movimento.AliqICMSEfetivoEmissao,
                    ValorICMSEfetivoEmissao = movimento.ValorICMSEfetivoEmissao,
                    ValorICMSDiferido = movimento.ValorICMSDiferido,
                    TipoServReinf = movimento.TipoServReinf,
                    CodNatRendItem = movimento.CodNatRendItem,
                    CodNatRend = movimento.CodNatRend,
                    TipoObraReinf = movimento.TipoObraReinf,
                    CodigoObra = movimento.CodigoObra,
                    TipoRepasseReinf = movimento.TipoRepasseReinf,
                    IndComReinf = movimento.IndComReinf,
                    IndAquisReinf = movimento.IndAquisReinf,
                    NroInscRuralReinf = movimento.NroInscRuralReinf,
                    TipoCTe = movimento.TipoCTe,
                    MunUfOrigem = movimento.MunUfOrigem,
                    MunUfDestino = movimento.MunUfDestino,
                    NumDocArrecadacaoEstadual = movimento.NumDocArrecadacaoEstadual,
                    TipoDocArrecadacaoNome = movimento.TipoDocArrecadacaoNome,
                    SimplesNacionalDescricao = movimento.SimplesNacionalDescricao,
                    IVAST = movimento.IVAST,
                    Projeto = movimento.Projeto,
                    IndCreditoEst = movimento.IndCreditoEst,
                    TipoLigacao = movimento.TipoLigacao,
                    CodGrupoTensao = movimento.CodGrupoTensao,
                    CodigoNaturezaDaReceita = movimento.CodigoNaturezaDaReceita,
                    BplId = movimento.BplId,
                    BplName = movimento.BplName,
                    BplCnpj = movimento.BplCnpj,
                    AgrupadorE115 = movimento.AgrupadorE115,
                    UFEntrega = movimento.UFEntrega,
                    ValorICMSDifalDEntrega = movimento.ValorICMSDifalDEntrega,
                    ValorICMSFCPDEntrega = movimento.ValorICMSFCPDEntrega,
                    CSTIBSCBS = movimento.CSTIBSCBS,
                    Cclasstrib = movimento.Cclasstrib,
                    BaseCBS = movimento.BaseCBS,
                    AliqCBS = movimento.AliqCBS,
                    pRedAliqCBS = movimento.pRedAliqCBS,
                    pAliqEfetCBS = movimento.pAliqEfetCBS,
                    pDifCBS = movimento.pDifCBS,
                    vDifCBS = movimento.vDifCBS,
                    ValorCBS = movimento.ValorCBS,
                    BaseIbsUF = movimento.BaseIbsUF,
                    AliqIbsUF = movimento.AliqIbsUF,
                    pRedAliqIBSUF = movimento.pRedAliqIBSUF,
                    pAliqEfetIBSUF = movimento.pAliqEfetIBSUF,
                    pDifIBSUF = movimento.pDifIBSUF,
                    vDifIBSUF = movimento.vDifIBSUF,
                    ValorIbsUF = movimento.ValorIbsUF,
                    BaseIbsMun = movimento.BaseIbsMun,
                    AliqIbsMun = movimento.AliqIbsMun,
                    pRedAliqIBSMun = movimento.pRedAliqIBSMun,
                    pAliqEfetIBSMun = movimento.pAliqEfetIBSMun,
                    pDifIBSMun = movimento.pDifIBSMun,
                    vDifIBSMun = movimento.vDifIBSMun,
                    ValorIbsMun = movimento.ValorIbsMun,
                    BaseIS = movimento.BaseIS,
                    AliqIS = movimento.AliqIS,
                    ValorIS = movimento.ValorIS,
                    CSTReg = movimento.CSTReg,
                    CclasstribReg = movimento.CclasstribReg,
                    pAliqEfetRegIBSUF = movimento.pAliqEfetRegIBSUF,
                    vTribRegIBSUF = movimento.vTribRegIBSUF,
                    pAliqEfetRegIBSMun = movimento.pAliqEfetRegIBSMun,
                    vTribRegIBSMun = movimento.vTribRegIBSMun,
                    pAliqEfetRegCBS = movimento.pAliqEfetRegCBS,
                    vTribRegCBS = movimento.vTribRegCBS,
                    MVA = movimento.MVA,
                    MVAStAnt = movimento.MVAStAnt,
                    ChaveNFCom = movimento.ChaveNFCom,
                    PesoLiquido = movimento.PesoLiquido,
                    PesoBruto = movimento.PesoBruto,
                    ValorICMSStSemFCP = movimento.ValorICMSStSemFCP,
                    CodNBS = movimento.CodNBS,
                    CodBenef = movimento.CodBenef,
                    BaseFCPSTAnt = movimento.BaseFCPSTAnt,
                    AliqFCPSTAnt = movimento.AliqFCPSTAnt,
                    ValorFCPSTAnt = movimento.ValorFCPSTAnt,
                    BaseICMSSTFCPAnt = movimento.BaseICMSSTFCPAnt,
                    AliqICMSSTFCPAnt = movimento.AliqICMSSTFCPAnt,
                    ValorICMSSTFCPAnt = movimento.ValorICMSSTFCPAnt
                };

                // Records are kept in the same order as the movements, so the grouping and sorting
                // done per entity carry over to the file.
                lstMovimentosCSV.Add(analiseFiscalCSV);
                _quantidadeLinhas++;
                // Passing movimentos.Count on every row keeps the total consistent, even though
                // the status object was given the same total before conversion started.
                ReportarProgresso(_quantidadeLinhas, "Arquivo CSV", "Gerando informações no CSV.", movimentos.Count);
            }
            return lstMovimentosCSV;
        }

        /// <summary>
        /// Formats flags for the CSV as the Portuguese words "Sim" and "Não" instead of True and
        /// False.
        /// </summary>
        private string BoolParaString(bool valor)
        {
            return (valor) ? "Sim" : "Não";
        }

        /// <summary>
        /// Builds the CSV header by reading AnaliseFiscalCSV's public properties through reflection
        /// and keeping only those whose name is a key in ObterColunas. For each one it appends the
        /// mapped caption and ";". For example, the property IndicadorOperacao contributes
        /// "IndicadorOperacao;". The caption order follows GetProperties, which .NET does not
        /// promise to be declaration order.
        /// </summary>
        private string ObterColunasCSV()
        {
            var colunas = ObterColunas();

            var propriedades = string.Empty;

            foreach (var propriedade in typeof(AnaliseFiscalCSV).GetProperties().Select(x => x.Name).Where(p => colunas.ContainsKey(p)))
            {
                propriedades += colunas[propriedade] + ";";
            }

            return propriedades;
        }
    }
}
