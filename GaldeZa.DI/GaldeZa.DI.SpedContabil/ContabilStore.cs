/*
 * Gathers, for one entity and reporting period, the data an accounting bookkeeping (ECD) export
 * needs, and keeps it in public properties for later readers. A caller sets EntidadeId,
 * Computador, Usuario, DataInicial, DataFinal and the option flags, then calls LoadMovimento.
 * LoadMovimento runs a fixed chain of loaders that pick the layout, read the entity's parameter
 * record, accountants, SCP entities, monthly periods, balances, reports, plan validity, financial
 * models, demonstrations and, when enabled, block K consolidation records. Unless
 * NaoAtualizarMovimentacao is set, several steps first ask repositories to refresh data for the
 * Computador/Usuario pair. The public query methods then read that same Computador/Usuario data by
 * date range.
 */
namespace GaldeZa.DI.SpedContabil
{
    using Obberel.DI;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GaldeZa.DI.Entidades;
    using GaldeZa.DI.PisCofins;
    using GaldeZa.DI.PisCofins.Settings;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Models;
    using GaldeZa.DI.Sped.Repositories;
    using GaldeZa.DI.SpedContabil.ConglomeradoEconomico;
    using GaldeZa.DI.SpedContabil.ConglomeradosEconomicos;
    using GaldeZa.DI.SpedContabil.DemonstracaoDeResultado;
    using GaldeZa.DI.SpedContabil.SaldoContabil;
    using GaldeZa.DI.SpedContabil.TransferenciaSaldoPlanoAnterior;
    using GaldeZa.DI.TabelasTemporarias;
    using GaldeZa.Dominio.SpedEcf.PlanoDeContas;
    using TaxOne.Tipos.Log;
    using HistoricoPadrao = GaldeZa.DI.Sped.Models.HistoricoPadrao;

    /// <summary>
    /// Holds every loaded dataset as settable public state, so the load order in LoadMovimento
    /// decides which properties are ready when each loader runs.
    /// </summary>
    public class ContabilStore : IContabilStore
    {
        private readonly IEstabelecimentoRepository _estabelecimentoRepositorio;
        private readonly IHistoricoPadraoRepository _historicoPadraoRepository;
        private readonly IMunicipioRepository _municipioRepository;
        private readonly IMovimentoContabilRepository _movimentoContabilRepository;
        private readonly IRelFinanceiroDocument _relFinanceiroDocumentRepository;
        private readonly ICentroCustoRepository _centroCustoRepository;
        private readonly IModeloFinanceiroRepository _modeloFinanceiroRepository;
        private readonly IVigenciaDoPlanoDeContasRepository _vigenciaDoPlanoDeContasRepository;
        private readonly IVinculoDoPlanoReceitaComPlanoEntidadeRepository _vinculoDoPlanoReceitaComPlanoEntidadeRepository;
        private readonly IPlanoDeContasDaEntidadeRepository _planoDeContasDaEntidadeRepository;
        private readonly ILog _log = LogFactory.GetLog<ContabilStore>();

        /// <summary>
        /// Five repositories fall back to concrete instances when not supplied. The history,
        /// plan-validity, plan-link, movement and entity-plan repositories are stored as given, so
        /// the first four must be supplied before LoadMovimento, which calls them without a null
        /// check; the entity-plan repository is optional because its use is guarded.
        /// </summary>
        public ContabilStore(IEstabelecimentoRepository estabelecimentoRepositorio = null,
                             IHistoricoPadraoRepository historicoPadrao = null,
                             IMunicipioRepository municipioRepository = null,
                             IMovimentoContabilRepository movimentoContabilRepository = null,
                             IRelFinanceiroDocument relFinanceiroDocumentRepository = null,
                             ICentroCustoRepository centroCustoRepository = null,
                             IModeloFinanceiroRepository modeloFinanceiroRepository = null,
                             IVigenciaDoPlanoDeContasRepository vigenciaDoPlanoDeContasRepository = null,
                             IVinculoDoPlanoReceitaComPlanoEntidadeRepository vinculoDoPlanoReceitaComPlanoEntidadeRepository = null,
                             IPlanoDeContasDaEntidadeRepository planoDeContasDaEntidadeRepository = null)
        {
            _estabelecimentoRepositorio = estabelecimentoRepositorio = estabelecimentoRepositorio ?? new EstabelecimentoRepositorio();
            _municipioRepository = municipioRepository ?? new MunicipioRepository();
            _relFinanceiroDocumentRepository = relFinanceiroDocumentRepository ?? new RelFinanceiroDocumentRepository();
            _centroCustoRepository = centroCustoRepository ?? new CentroCustoRepository();
            _modeloFinanceiroRepository = modeloFinanceiroRepository ?? new ModeloFinanceiroRepository();
            _historicoPadraoRepository = historicoPadrao;
            _vigenciaDoPlanoDeContasRepository = vigenciaDoPlanoDeContasRepository;
            _vinculoDoPlanoReceitaComPlanoEntidadeRepository = vinculoDoPlanoReceitaComPlanoEntidadeRepository;
            _movimentoContabilRepository = movimentoContabilRepository;
            _planoDeContasDaEntidadeRepository = planoDeContasDaEntidadeRepository;
        }

        public int EntidadeId { get; set; }
        public string Computador { get; set; }
        public int Usuario { get; set; }
        public string NomeQuantidadeTotalArquivo => "F0D1B2";
        public DateTime DataInicial { get; set; }
        public Boolean NaoAtualizarMovimentacao { get; set; }
        public DateTime DataFinal { get; set; }
        public bool GerarPeriodoAnteriorDRE { get; set; }
        public bool GerarSomenteContasComMovimento { get; set; }
        public DateTime DataInicialAnterior { get; set; }
        public DateTime DataFinalAnterior { get; set; }
        public VersaoECDLayoutEnum CodigoLayoutEcd { get; set; }
        public bool RegistroI075 { get; set; }
        public bool GerarCentroDeCusto { get; set; }
        public bool ConsiderarCodigoContaDR { get; set; }
        public int FormaDaEscrituracaoContabil { get; set; }

        public ParametroSpedContabil ParametroSpedContabil { get; set; }
        public IList<Contabilista> Contabilistas { get; set; }
        public Entidade Entidade { get; set; }
        public Municipio Municipio { get; set; }
        public List<CentroCusto> CentrosDeCusto { get; set; }
        public List<ContasModeloFinanceiro> ContasModeloFinanceiro { get; set; }
        public List<PeriodoContabil> PeriodosContabeis { get; set; }
        public List<TransferenciaDeSaldosDoPlanoAnterior> SaldosDosPlanosAnteriores { get; set; }
        public VigenciaDoVinculoDoPlanoDeContas VigenciaDoVinculoDoPlanoDeContas { get; set; }
        public List<DemonstracaoDeResultadosPeriodo> DemonstracaoResultadoPeriodo { get; set; }
        public List<RelFinanceiroDocument> RelatoriosFinanceirosPeriodoAnterior { get; set; }
        public List<RegistroDlpaDmpl> DemonstracaoResultadoDMPL { get; set; }
        public List<FatoContabil> DemonstracaoResultadoDMPLFatos { get; set; }
        public ConglomeradoEconomicoPeriodoK030 ConglomeradoEconomicoPeriodo { get; set; }
        public List<ConglomeradoEconomicoEmpresaConsolidadaK100> EmpresasConsolidadasK100 { get; set; }
        public List<ConglomeradoEconomicoPlanoDeContaK200> PlanosDeContasK200 { get; set; }
        public List<ConglomeradoEconomicoSaldoContaK300> SaldoContasConsolidadasK300 { get; set; }
        public List<SociedadeEmContaDeParticipacao> SociedadeContaDeParticipacao { get; set; }
        public List<Entidade> EntidadeSociedadeEmContaDeParticipacao { get; set; }
        public List<ConglomeradoEconomicoEventoSocietarioK110> ConglomeradoEconomicoEventoSocietarioK110s { get; set; }
        public List<ConglomeradoEconomicoEmpresaParticipanteK115> ConglomeradoEconomicoEmpresaParticipanteK115s { get; set; }
        public List<ConglomeradoEconomicoMapeamentoPlanoDeContaK210> ConglomeradoEconomicoMapeamentoPlanoDeContaK210s { get; set; }
        public List<ConglomeradoEconomicoEmpresaDetentoraK310> ConglomeradoEconomicoEmpresaDetentoraK310s { get; set; }
        public List<ConglomeradoEconomicoEmpresaContraparteK315> ConglomeradoEconomicoEmpresaContraparteK315s { get; set; }
        public List<DemonstracaoDeResultadosOutraInformacao> DemonstracaoDeResultadosOutrasInformacoes { get; set; }

        /// <summary>
        /// Order matters: LoadLayout and SetPeriodoContabeis read only the dates, while
        /// LoadParametros must come before every step that reads ParametroSpedContabil (SCP,
        /// prior-year report, financial models, demonstrations, block K). LoadContadores or
        /// LoadParametros throw and stop the chain when nothing is configured.
        /// </summary>
        public void LoadMovimento()
        {
            LoadLayout();
            LoadParametros();
            LoadEntidadeSociedadeParticipacao();
            LoadContadores();
            SetPeriodoContabeis();
            LoadSaldosDosPlanosAnteriores();
            LoadRelatorioFinanceiroExercicioAnterior();
            // LoadMovimentosContabeis and LoadRelatorioFinanceiroExercicioAnterior read Entidade,
            // which LoadEntidade assigns further down, so Entidade must already hold a value when
            // their branches that use it run.
            LoadMovimentosContabeis();
            LoadVigenciaPlanoDeContas();
            LoadCentrosDeCusto();
            LoadHistorico();
            LoadEntidade();
            // LoadMunicipios runs after LoadEntidade because it looks up the municipality from
            // Entidade.Municipio.
            LoadMunicipios();
            LoadModelosFinanceirosConta();
            LoadDemonstracoesContabeis();
            LoadConglomeradosEconomicosBlocoK();
        }

        /// <summary>
        /// Returns accounts with balances for the given range, read from the movement data that
        /// LoadMovimentosContabeis refreshed for this Computador/Usuario pair.
        /// </summary>
        public List<PlanoContaComSaldo> PlanoDeContasComSaldo(DateTime periodoDataInicial, DateTime periodoDataFinal)
        {
            return _movimentoContabilRepository.ObterPlanoDeContaComSaldo(Computador, Usuario, periodoDataInicial, periodoDataFinal);
        }

        public List<PlanoContaComSaldo> ObterPlanoDeContas()
        {
            return _movimentoContabilRepository.ObterPlanoDeConta(Computador, Usuario);
        }

        public List<PlanoContaComValorDaConta> ValorDosPlanoDeContasDeResultado(DateTime periodoDataInicial, DateTime periodoDataFinal)
        {
            return _movimentoContabilRepository.ObterValorDosPlanoDeContasDeResultado(Computador, Usuario, periodoDataInicial, periodoDataFinal);
        }

        /// <summary>
        /// Skips all block K loading when the parameter flag is off, leaving every K property null.
        /// LoadK030 goes first because LoadK100, LoadK200 and LoadK300 call methods on the period
        /// object it sets.
        /// </summary>
        private void LoadConglomeradosEconomicosBlocoK()
        {
            if (!ParametroSpedContabil.ConglomeradosEconomicos)
                return;
            LoadK030();
            LoadK100();
            LoadK110();
            LoadK115();
            LoadK200();
            LoadK210();
            LoadK300();
            LoadK310();
            LoadK315();
        }

        private void LoadK315()
        {
            // Fetches every K315 row tied to the current parameter record's ID; K110, K115, K210
            // and K310 below use the same filter.
            ConglomeradoEconomicoEmpresaContraparteK315s = DBTaxOne.GetAll<ConglomeradoEconomicoEmpresaContraparteK315>(
           new KeyValuePair<string, object>(ConglomeradoEconomicoEmpresaContraparteK315.FieldsName.ParametroEcdId, ParametroSpedContabil.ID)
           );
        }

        private void LoadK310()
        {
            ConglomeradoEconomicoEmpresaDetentoraK310s = DBTaxOne.GetAll<ConglomeradoEconomicoEmpresaDetentoraK310>(
                new KeyValuePair<string, object>(ConglomeradoEconomicoEmpresaDetentoraK310.FieldsName.ParametroEcdId, ParametroSpedContabil.ID)
            );
        }

        private void LoadK300()
        {
            // Derived from the K030 period object, not queried by parameter ID like the
            // K110/K115/K210/K310/K315 lists.
            SaldoContasConsolidadasK300 = ConglomeradoEconomicoPeriodo.ObterSaldosContasConsolidadas();
        }

        private void LoadK210()
        {
            ConglomeradoEconomicoMapeamentoPlanoDeContaK210s = DBTaxOne.GetAll<ConglomeradoEconomicoMapeamentoPlanoDeContaK210>(
                new KeyValuePair<string, object>(ConglomeradoEconomicoMapeamentoPlanoDeContaK210.FieldsName.ParametroEcdId, ParametroSpedContabil.ID)
            );
        }

        private void LoadK200()
        {
            PlanosDeContasK200 = ConglomeradoEconomicoPeriodo.ObterPlanosDeContasConsolidados();
        }

        private void LoadK115()
        {
            ConglomeradoEconomicoEmpresaParticipanteK115s = DBTaxOne.GetAll<ConglomeradoEconomicoEmpresaParticipanteK115>(
               new KeyValuePair<string, object>(ConglomeradoEconomicoEmpresaParticipanteK115.FieldsName.ParametroEcdId, ParametroSpedContabil.ID)
            );
        }

        private void LoadK110()
        {
            ConglomeradoEconomicoEventoSocietarioK110s = DBTaxOne.GetAll<ConglomeradoEconomicoEventoSocietarioK110>(
                new KeyValuePair<string, object>(ConglomeradoEconomicoEventoSocietarioK110.FieldsName.ParametroEcdId, ParametroSpedContabil.ID)
            );
        }

        private void LoadK100()
        {
            EmpresasConsolidadasK100 = ConglomeradoEconomicoPeriodo.ObterEmpresasConsolidadas();
        }

        /// <summary>
        /// Takes the first period row for the parameter, or a new empty instance when none exists,
        /// so later K loaders never see a null period.
        /// </summary>
        private void LoadK030()
        {
            ConglomeradoEconomicoPeriodo = DBTaxOne.GetAll<ConglomeradoEconomicoPeriodoK030>(
                new KeyValuePair<string, object>(ConglomeradoEconomicoPeriodoK030.FieldsName.ParametroEcdId, ParametroSpedContabil.ID)
            ).FirstOrDefault() ?? new ConglomeradoEconomicoPeriodoK030();
        }

        /// <summary>
        /// Result periods and other-information rows are filtered by the parameter ID, while the
        /// DLPA/DMPL records and accounting facts are loaded in full without a filter.
        /// </summary>
        private void LoadDemonstracoesContabeis()
        {
            var parametroEcdId = ParametroSpedContabil.ID;
            DemonstracaoResultadoPeriodo = DBTaxOne.GetAll<DemonstracaoDeResultadosPeriodo>(
                new KeyValuePair<string, object>(DemonstracaoDeResultadosPeriodo.FieldsName.ParametroEcdId, parametroEcdId)
            );

            DemonstracaoResultadoDMPL = DBTaxOne.GetAll<RegistroDlpaDmpl>();

            DemonstracaoResultadoDMPLFatos = DBTaxOne.GetAll<FatoContabil>();

            DemonstracaoDeResultadosOutrasInformacoes = DBTaxOne.GetAll<DemonstracaoDeResultadosOutraInformacao>(
                new KeyValuePair<string, object>(DemonstracaoDeResultadosOutraInformacao.FieldsName.ParametroEcdId, parametroEcdId)
            );
        }

        private void LoadContadores()
        {
            // Only the current EntidadeId is passed, even though the repository accepts a set of
            // entity IDs.
            Contabilistas = _estabelecimentoRepositorio.ObteTodosOsResponsaveisDoEstabelecimento(new[] { EntidadeId }).ToList();
            // An empty result aborts the whole load, because the export needs at least one
            // responsible accountant.
            if (!Contabilistas.Any()) throw new Exception("Não encontrado contadores configurados na(s) entidades(s)");
        }

        private void LoadParametros()
        {
            ParametroSpedContabil parametroSpedContabil = GetParametroSpedContabil();
            // Without a parameter record for this entity and the year of DataInicial, loading
            // stops here; FillLines is then called on the record that was found.
            ParametroSpedContabil = parametroSpedContabil ?? throw new Exception("Não foi encontrado nenhum parâmetro do sped contábil para esta entidade e ano");
            ParametroSpedContabil.FillLines();
        }

        /// <summary>
        /// Both lists start empty, so they are never null afterwards even when the ECD type is not
        /// ECDComSCP.
        /// </summary>
        private void LoadEntidadeSociedadeParticipacao()
        {
            _log.Info($"Inicio do Carregamento Entidade Sociedade em Participacao");
            EntidadeSociedadeEmContaDeParticipacao = new List<Entidade>();
            SociedadeContaDeParticipacao = new List<SociedadeEmContaDeParticipacao>();

            if (ParametroSpedContabil.TipoECDEnum == TipoECDEnum.ECDComSCP)
            {
                // Finds the SCP links where the current entity is the ostensive partner, then
                // loads each linked entity by key. An ID whose GetByKey returns false is skipped,
                // so the entity list can hold fewer items than the link list.
                SociedadeContaDeParticipacao = DBTaxOne.GetAll<SociedadeEmContaDeParticipacao>(new KeyValuePair<string, object>(SociedadeEmContaDeParticipacao.FieldsName.EntidadeOstensiva, EntidadeId));
                foreach (var item in SociedadeContaDeParticipacao)
                {
                    var entidade = DBTaxOne.CreateObject<Entidade>();
                    entidade.ID = item.Entidade;
                    if (entidade.GetByKey())
                    {
                        EntidadeSociedadeEmContaDeParticipacao.Add(entidade);
                    }
                }
            }

            _log.InfoFormat($"Fim do Carregamento Entidade Sociedade em Participacao {EntidadeSociedadeEmContaDeParticipacao.Count}");
        }

        private void LoadMovimentosContabeis()
        {
            _log.Info($"Inicio do Carregamento Movimento Contabil");
            if (NaoAtualizarMovimentacao)
            {
                _log.Warn("Desabilitado Atualização da Movimentação !!!");
            }
            else
            {
                // Uses the accounting consolidating head office when it is set, otherwise the
                // general one. A filial ID is sent only when no head office exists: with
                // MatrizConsolidadoraContabil 0 and MatrizConsolidadora 15, matriz is 15 and
                // filial is 0; with both 0, matriz is 0 and filial is EntidadeId.
                var matriz = Entidade.MatrizConsolidadoraContabil == 0 ? Entidade.MatrizConsolidadora : Entidade.MatrizConsolidadoraContabil;
                var filial = matriz == 0 ? EntidadeId : 0;

                _movimentoContabilRepository.AtualizarMovimentacao(Computador, Usuario, filial, matriz, DataInicial, DataFinal, GerarSomenteContasComMovimento, "1", "99999999");
            }
            // The movement count is read whether or not the refresh ran, so with
            // NaoAtualizarMovimentacao set it reports data left by an earlier refresh.
            var qtd = _movimentoContabilRepository.QuantideDeMovimentos(Computador, Usuario);
            _log.InfoFormat($"Fim do Carregamento do Movimento Contabil {qtd}");
        }

        private void LoadVigenciaPlanoDeContas()
        {
            // Account update runs only when an entity-plan repository was injected and Entidade is
            // already loaded; otherwise this step is silently skipped.
            if (_planoDeContasDaEntidadeRepository != null && Entidade != null)
            {
                _planoDeContasDaEntidadeRepository.RealizarUpdateContas(EntidadeId, Entidade.CompanyDb);
            }

            var vigencias = _vigenciaDoPlanoDeContasRepository.GetVigencias(EntidadeId);

            // Picks the most recent validity whose date, compared without time, is on or before
            // DataInicial. With validities starting in January and July and DataInicial in March,
            // the January one is chosen; the July one is later than DataInicial and is excluded.
            VigenciaDoVinculoDoPlanoDeContas = vigencias.OrderByDescending(x => x.DataDaVigencia.Date)
                                                        .FirstOrDefault(c => c.DataDaVigencia.Date <= DataInicial.Date);

            // When no validity starts on or before DataInicial, a default instance is used, and
            // its Codigo is still passed to the linked-account lookup below.
            if (VigenciaDoVinculoDoPlanoDeContas == null)
            {
                VigenciaDoVinculoDoPlanoDeContas = new VigenciaDoVinculoDoPlanoDeContas();
            }

            VigenciaDoVinculoDoPlanoDeContas.ContasVinculadas = _vinculoDoPlanoReceitaComPlanoEntidadeRepository.GetContasVinculadas(VigenciaDoVinculoDoPlanoDeContas.Codigo).ToList();
        }

        /// <summary>
        /// Refreshes cost-center movement unless updating is disabled, then always reads the cost
        /// centers for this Computador/Usuario/entity, so the list reflects whatever the last
        /// refresh left.
        /// </summary>
        private void LoadCentrosDeCusto()
        {
            _log.Info($"Inicio do Carregamento Centros de Custos");

            if (NaoAtualizarMovimentacao)
            {
                _log.Warn("Desabilitado Atualização da Movimentação !!!");
            }
            else
            {
                _centroCustoRepository.AtualizarMovimentacaoDentroCeCusto
                    (
                        Computador,
                        Usuario,
                        EntidadeId
                    );
            }

            CentrosDeCusto = _centroCustoRepository.ObterCentroCustos(Computador, Usuario, EntidadeId);

            _log.InfoFormat($"Fim do Carregamento dos Centros de Custos {CentrosDeCusto.Count}");
        }

        /// <summary>
        /// Same refresh-then-read pattern as the cost centers; only the history count is read here,
        /// and the rows themselves come later through HistoricoPadraoComMovimento.
        /// </summary>
        private void LoadHistorico()
        {
            _log.Info($"Inicio do Carregamento Historicos Padrões");
            if (NaoAtualizarMovimentacao)
            {
                _log.Warn("Desabilitado Atualização da Movimentação !!!");
            }
            else
            {
                _historicoPadraoRepository.AtualizarHistorico(Computador, Usuario, EntidadeId);
            }

            var qtd = _historicoPadraoRepository.QuantidadeDeHistoricos(Computador, Usuario, EntidadeId);
            _log.InfoFormat($"Inicio do Carregamento Historicos Padrões {qtd}");
        }

        private void LoadEntidade()
        {
            Entidade = DBTaxOne.GetByKey<Entidade>(EntidadeId);
        }

        private void LoadMunicipios()
        {
            _log.Info($"Inicio do Carregamento Municipios");
            if (NaoAtualizarMovimentacao)
            {
                _log.Warn("Desabilitado Atualização da Movimentação !!!");
            }
            else
            {
                _municipioRepository.AtualizarMunicipios(Computador, Usuario, EntidadeId);
            }
            // Falls back to an empty Municipio when the lookup returns null, so readers of
            // Municipio need no null check.
            Municipio = _municipioRepository.ObterPorId(Computador, Usuario, Entidade.Municipio) ?? new Municipio();
            _log.InfoFormat($"Fim do Carregamento dos Municipios");
        }

        /// <summary>
        /// Copies the repository result into a new list, so callers can change it without touching
        /// the repository's collection; Entidade must be loaded because its MatrizConsolidadora is
        /// passed.
        /// </summary>
        public List<RelFinanceiroDocument> GetRelatoriosFinanceiros(DateTime dataInicial, DateTime dataFinal, int templateId, bool visao)
        {
            var retorno = new List<RelFinanceiroDocument>();
            retorno.AddRange(_relFinanceiroDocumentRepository.GetAll(EntidadeId, Entidade.MatrizConsolidadora, dataInicial, dataFinal, templateId, visao, ""));
            return retorno;
        }

        /// <summary>
        /// Defaults to the same range shifted back one year: DataInicial and DataFinal one year
        /// later give a range exactly one year earlier. When GerarPeriodoAnteriorDRE is set, the
        /// caller's DataInicialAnterior/DataFinalAnterior replace that range.
        /// </summary>
        private void LoadRelatorioFinanceiroExercicioAnterior()
        {
            var dataInicial = DataInicial.AddYears(-1);
            var dataFinal = DataFinal.AddYears(-1);
            if (GerarPeriodoAnteriorDRE)
            {
                dataInicial = DataInicialAnterior;
                dataFinal = DataFinalAnterior;
            }
            var templateId = ParametroSpedContabil.IDDre;

            // Reports are fetched with the result-statement template and visao false only when the
            // parameter asks for prior-year balances; otherwise an empty list is kept, so the
            // property is never null.
            if (ParametroSpedContabil.TrazerSaldoDeExercicioAnteriorDre)
            {
                RelatoriosFinanceirosPeriodoAnterior = GetRelatoriosFinanceiros(dataInicial, dataFinal, templateId, false);
            }
            else
            {
                RelatoriosFinanceirosPeriodoAnterior = new List<RelFinanceiroDocument>();
            }
        }

        /// <summary>
        /// Merges the balance-sheet template accounts and then the result-statement template
        /// accounts into one list, in that order, without removing duplicates.
        /// </summary>
        private void LoadModelosFinanceirosConta()
        {
            ContasModeloFinanceiro = new List<ContasModeloFinanceiro>();

            ContasModeloFinanceiro.AddRange(_modeloFinanceiroRepository.GetAll(EntidadeId, ParametroSpedContabil.IDBalanco));
            ContasModeloFinanceiro.AddRange(_modeloFinanceiroRepository.GetAll(EntidadeId, ParametroSpedContabil.IDDre));
        }

        /// <summary>
        /// Checks for a closing entry inside the given period's dates in the movement data for this
        /// Computador/Usuario pair.
        /// </summary>
        public bool ExisteEncerramento(PeriodoContabil periodoContabil)
        {
            return _movimentoContabilRepository.ExisteEncerramento(Computador, Usuario, periodoContabil.DataInicial, periodoContabil.DataFinal);
        }

        public List<HistoricoPadrao> HistoricoPadraoComMovimento()
        {
            return _historicoPadraoRepository.ObterHistoricoComMovimento(Computador, Usuario, EntidadeId);
        }

        /// <summary>
        /// Delegates to the date-range overload using the period's own start and end.
        /// </summary>
        public List<MovimentoContabil> MovimentosContabeisNoPeriodo(PeriodoContabil periodoContabil)
        {
            return MovimentosContabeisNoPeriodo(periodoContabil.DataInicial, periodoContabil.DataFinal);
        }

        public List<MovimentoContabil> MovimentosContabeisNoPeriodo(DateTime dataInicial, DateTime dataFinal)
        {
            return _movimentoContabilRepository.ObterMovimentoPeriodo(Computador, Usuario, dataInicial, dataFinal);
        }

        /// <summary>
        /// Builds a query on the entity and the year of DataInicial and returns the first matching
        /// record, or null when none matches, which LoadParametros turns into an exception.
        /// </summary>
        private ParametroSpedContabil GetParametroSpedContabil()
        {
            ParametroSpedContabil parametro = DBTaxOne.CreateObject<ParametroSpedContabil>();
            TableQuery query = new TableQuery(parametro, false);
            query.Where.Add(new QueryParam(parametro.Collumns[ParametroSpedContabil.FieldsName.Entidade], EntidadeId));
            query.Where.Add(new QueryParam(parametro.Collumns[ParametroSpedContabil.FieldsName.Ano], DataInicial.Year));
            return parametro.FillCollection<ParametroSpedContabil>(query).FirstOrDefault();
        }

        /// <summary>
        /// Splits DataInicial..DataFinal into calendar-month periods. The count subtracts only
        /// Month values, so the year is not considered. Example: 15 Jan to 20 Mar gives 3; the loop
        /// adds 15–31 Jan and 1 Feb to the last day of February, then the final period is 1–20 Mar.
        /// When the count is 1 or less, a single period DataInicial..DataFinal is produced.
        /// </summary>
        private void SetPeriodoContabeis()
        {
            PeriodosContabeis = new List<PeriodoContabil>();
            var dataInicial = DataInicial;
            var dataFinal = DataFinal;
            var quantidadePeriodos = dataFinal.Month - dataInicial.Month + 1;

            for (int periodo = quantidadePeriodos; periodo > 1; periodo--)
            {
                var periodoMensal = new PeriodoContabil(dataInicial, new DateTime(dataInicial.Year, dataInicial.Month, DateTime.DaysInMonth(dataInicial.Year, dataInicial.Month)));
                PeriodosContabeis.Add(periodoMensal);

                // Moves to the first day of the next month, so only the first period can start
                // mid-month.
                dataInicial = new DateTime(dataInicial.Year, dataInicial.Month, 1).AddMonths(1);
            }

            // The last period ends at DataFinal itself, not at the month's end, so a partial final
            // month is kept as is.
            var periodoFinal = new PeriodoContabil(dataInicial, dataFinal);
            PeriodosContabeis.Add(periodoFinal);
        }

        private void LoadSaldosDosPlanosAnteriores()
        {
            // Previous-plan balances come from a service created here rather than injected,
            // filtered by entity and the full reporting range.
            var servico = new ServicoDosSaldosDoPlanoAnterior();
            SaldosDosPlanosAnteriores = servico.ObterPor(EntidadeId, DataInicial, DataFinal);
        }

        private void LoadLayout()
        {
            CodigoLayoutEcd = GetCodigoLayout();
        }

        /// <summary>
        /// Starts at Layout9, then each check overwrites the result whenever DataInicial is on or
        /// before a year-end cutoff. Since every later cutoff is earlier, the last one that matches
        /// wins: a start date after the Layout8 cutoff but not after the Layout9 cutoff stays
        /// Layout9, and dates past every cutoff also stay Layout9. The property is also set
        /// directly as a side effect.
        /// </summary>
        private VersaoECDLayoutEnum GetCodigoLayout()
        {
            CodigoLayoutEcd = VersaoECDLayoutEnum.Layout9;
            var dataInicio = this.DataInicial;
            if (dataInicio <= new DateTime(2020, 12, 31)) { CodigoLayoutEcd = VersaoECDLayoutEnum.Layout9; }
            if (dataInicio <= new DateTime(2019, 12, 31)) { CodigoLayoutEcd = VersaoECDLayoutEnum.Layout8; }
            if (dataInicio <= new DateTime(2018, 12, 31)) { CodigoLayoutEcd = VersaoECDLayoutEnum.Layout7; }
            if (dataInicio <= new DateTime(2017, 12, 31)) { CodigoLayoutEcd = VersaoECDLayoutEnum.Layout6; }
            if (dataInicio <= new DateTime(2016, 12, 31)) { CodigoLayoutEcd = VersaoECDLayoutEnum.Layout5; }
            if (dataInicio <= new DateTime(2015, 12, 31)) { CodigoLayoutEcd = VersaoECDLayoutEnum.Layout4; }
            if (dataInicio <= new DateTime(2014, 12, 31)) { CodigoLayoutEcd = VersaoECDLayoutEnum.Layout3; }
            if (dataInicio <= new DateTime(2013, 12, 31)) { CodigoLayoutEcd = VersaoECDLayoutEnum.Layout2; }
            if (dataInicio <= new DateTime(2012, 12, 31)) { CodigoLayoutEcd = VersaoECDLayoutEnum.Layout1; }

            return CodigoLayoutEcd;
        }

        /// <summary>
        /// Only ECDSCP (not ECDComSCP) looks at the consolidating head office. When that head
        /// office has the same CNPJ as the entity and the entity's nature is SCP, the ostensive
        /// partner's CNPJ is returned instead; otherwise the head office CNPJ. Any other ECD type
        /// returns the entity's own CNPJ.
        /// </summary>
        public string ObterCNPJMatriz()
        {
            if (ParametroSpedContabil.TipoECDEnum == TipoECDEnum.ECDSCP)
            {
                var matriz = DBTaxOne.GetByKey<Entidade>(Entidade.MatrizConsolidadora, "Entidade");

                if (matriz.CNPJ == Entidade.CNPJ && Entidade.IndicadorNaturezaEnum == NaturezaPisCofinsEnum.SociedadeEmContaDeParticipacao)
                {
                    return ObterCNPJEntidadeOstensiva(matriz.ID);
                }
                else
                {
                    return matriz.CNPJ;
                }
            }
            else
            {
                return Entidade.CNPJ;
            }
        }

        /// <summary>
        /// Looks up SCP links where the given ID is the SCP entity and takes the ostensive partner
        /// from the first one. The GetByKey result is not checked, so the CNPJ returned is whatever
        /// the entity object holds after the lookup.
        /// </summary>
        public string ObterCNPJEntidadeOstensiva(int entidadeId)
        {
            var entidade = DBTaxOne.CreateObject<Entidade>();

            List<SociedadeEmContaDeParticipacao> sociedadeEmContaParticipacao = DBTaxOne.GetAll<SociedadeEmContaDeParticipacao>(
                new KeyValuePair<string, object>(
                    SociedadeEmContaDeParticipacao.FieldsName.Entidade, entidadeId));

            entidade.ID = sociedadeEmContaParticipacao.Select(c => c.EntidadeOstensiva).FirstOrDefault();

            entidade.GetByKey();

            return entidade.CNPJ;
        }
    }
}
