/*
 * Loads everything one establishment's tax assessment period needs into the public properties of
 * ApuracaoStore, then checks the period's state and the adjustment codes before anything else uses
 * them. Callers set EntidadeId, DataInicio, DataFinal, Processo and ApuracaoPeriodoId, then call
 * LoadMoviment. LoadMoviment fills the properties in a fixed order: the establishment first,
 * because every later step reads Estabelecimento.Codigo or UF. Next come the tax list, which
 * LoadItens reads later, and then summaries for the current period and the previous month. When
 * Processo is Aberto, several steps return early and leave their properties as they were. Broken
 * rules are reported by throwing Exception with a Portuguese message.
 */
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Repositories;
using TaxOne.Tipos;
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Apuracao.InormacoesAdicionais;
using TaxOne.Ecf.UI;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Entidades;
using GaldeZa.Dominio.AjusteApuracaoMov;
using AjusteApuracaoMovimento = GaldeZa.Dominio.AjusteApuracaoMov.AjusteApuracaoMovimento;
using GaldeZa.DI.TabelasTemporarias;
using GaldeZa.DI.PisCofins.Repositories;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public class ApuracaoStore : IApuracaoStore
    {
        /// <summary>
        /// Each repository below is either passed to the constructor or created there. Every
        /// loading method reads them after construction.
        /// </summary>
        IReducaoZRepository _reducaoZRepository;
        IEstabelecimentoRepository _estabelecimentoRepositorio;
        IMovimentoRepository _movimentoRepository;
        IItemRepository _itemRepository;
        IParticipanteRepository _participanteRepository;
        IEquipamentoRepository _equipamentoRepository;
        INaturezaRepository _naturezaRepository;
        IPlanoContaRepository _planoContaRepository;
        ICentroCustoRepository _centroCustoRepositorio;
        IApuracaoResumoRepository _apuracaoResumoRepository;
        InventarioFiscalItemRepository _inventarioFiscalItemRepository;
        IMunicipioRepository _municipioRepository;
        /// <summary>
        /// Unlike the other fields, this one is not a constructor parameter: the constructor
        /// obtains it through Resolve.
        /// </summary>
        ITodosOsAjusteApuracaoMovimento _todosOsAjustesApuracaoMovimento;

        /// <summary>
        /// Every parameter is optional: a null argument is replaced by the default concrete
        /// repository, so a caller can substitute any subset.
        /// </summary>
        public ApuracaoStore(IReducaoZRepository reducaoZRepository = null,
            IEstabelecimentoRepository estabelecimentoRepositorio = null,
            IMovimentoRepository movimentoRepository = null,
            IItemRepository itemRepository = null,
            IParticipanteRepository participanteRepository = null,
            IEquipamentoRepository equipamentoRepository = null,
            INaturezaRepository naturezaRepository = null,
            IPlanoContaRepository planoContaRepository = null,
            ICentroCustoRepository centroCustoRepository = null,
            IApuracaoResumoRepository apuracaoResumoRepository = null,
            InventarioFiscalItemRepository inventarioFiscalItemRepository = null,
            IMunicipioRepository municipioRepository = null
            )
        {
            _apuracaoResumoRepository = apuracaoResumoRepository == null ? new ApuracaoResumoRepository() : apuracaoResumoRepository;
            _reducaoZRepository = reducaoZRepository == null ? new ReducaoZRepositorio() : reducaoZRepository;
            _estabelecimentoRepositorio = estabelecimentoRepositorio == null ? new EstabelecimentoRepositorio() : estabelecimentoRepositorio;
            _movimentoRepository = movimentoRepository == null ? new MovimentoRepositorio() : movimentoRepository;
            _itemRepository = itemRepository == null ? new ItemRepository() : itemRepository;
            _participanteRepository = participanteRepository == null ? new ParticipanteRepository() : participanteRepository;
            _equipamentoRepository = equipamentoRepository == null ? new EquipamentoRepository() : equipamentoRepository;
            _naturezaRepository = naturezaRepository == null ? new NaturezaRepository() : naturezaRepository;
            _planoContaRepository = planoContaRepository == null ? new PlanoContaRepository() : planoContaRepository;
            _centroCustoRepositorio = centroCustoRepository == null ? new CentroCustoRepository() : centroCustoRepository;
            _inventarioFiscalItemRepository = inventarioFiscalItemRepository == null ? new InventarioFiscalItemRepository() : inventarioFiscalItemRepository;
            _municipioRepository = municipioRepository == null ? new MunicipioRepository() : municipioRepository;
            this._todosOsAjustesApuracaoMovimento = this.Resolve<ITodosOsAjusteApuracaoMovimento>();        
        }

        /// <summary>
        /// Key used to load the establishment, periods, reimbursements, municipalities and the
        /// additional-information lists. Summaries use Estabelecimento.Codigo instead.
        /// </summary>
        public int EntidadeId { get; set; }

        public DateTime DataInicio { get; set; }

        public DateTime DataFinal { get; set; }

        /// <summary>
        /// Aberto versus Fechado decides both which validation rule in ValidarPeriodoApuracao
        /// applies and whether the later, close-only loading steps run.
        /// </summary>
        public StatusPeriodoEnum Processo { get; set; }
        public int ImpostoId { get ; set; }
        public int ApuracaoPeriodoId { get ; set; }
        public FinalidadeSpedFiscalEnum Finalidade { get; set; }
        public List<Movimento> Movimentos { get; set; }

        public List<Participante> Participantes { get; set; }

        public Estabelecimento Estabelecimento { get; set; }

        public List<Municipio> Municipios { get; set; }        

        public IList<Contabilista> Contabilistas { get; set; }

        public Contabilista Responsavel { get; set; }

        public List<Unidade> Unidades { get; set; }
        public List<Item> Items    { get; set; }
        
        public List<ReducaoZ> ReducoesZ { get; set; }

        public List<EquipamentoEcf> EquipamentosEcfs { get; set; }

        public List<Imposto> Impostos { get; set; }

        public List<ImpostoRecolhimento> ImpostosRecolhimento { get; set; }
        
        public List<MovimentoAjusteVinculado> ImpostosMovimentoAjuste { get; set; }

        public List<IndicadorApuracaoICMS> IndicadorApuracao { get; set; } 

        public List<ApuracaoPeriodo> ApuracaoPeriodos { get; set; }
        /// <summary>
        /// When this list has entries, period validation runs once per entry and ApuracaoPeriodoId
        /// is not used for it.
        /// </summary>
        public List<ApuracaoPeriodo> ApuracaoPeriodosEntidades { get; set; } 
        public List<ApuracaoPeriodoInfAdicional> ApuracaoPeriodoInfAdicionalICMS { get; set; }    
        public List<ApuracaoPeriodoInfAdicionalAutomatico> ApuracaoPeriodoInfAdicionalAutomaticoICMS { get; set; } 
        
        /// <summary>
        /// Each pair below holds the current-window summary and the previous-month summary of one
        /// tax. Both are filled by GetResumoApuracaoByTaxList.
        /// </summary>
        public List<ApuracaoPeriodoResumo> ResumoApuracaoicms              { get; set; }
        public List<ApuracaoPeriodoResumo> ResumoApuracaoicmsperiodoanterior               { get; set; }
        public List<ApuracaoPeriodoResumo> ResumoApuracaoicmsdifal         { get; set; }
        public List<ApuracaoPeriodoResumo> ResumoApuracaoicmsdifalperiodoanterior         { get; set; }
        public List<ApuracaoPeriodoResumo> ResumoApuracaoipi               { get; set; }
        public List<ApuracaoPeriodoResumo> ResumoApuracaoipiperiodoanterior               { get; set; }
        public List<ApuracaoPeriodoResumo> ResumoApuracaoIcmsSt            { get; set; } 
        public List<ApuracaoPeriodoResumo> ResumoApuracaoIcmStperiodoanterior         { get; set; } 
        public List<ApuracaoPeriodoResumo> ResumoApuracaoFcp               { get; set; }
        public List<ApuracaoPeriodoResumo> ResumoApuracaoFcpperiodoanterior               { get; set; }
        public List<ApuracaoPeriodoResumo> ResumoApuracaoSubApuracao       { get; set; }
        public List<ApuracaoPeriodoResumo> ResumoApuracaoSubApuracaoAnterior       { get; set; }
        public List<ApuracaoPeriodoResumo> ResumoApuracaoFUST       { get; set; }
        public List<ApuracaoPeriodoResumo> ResumoApuracaoFUSTPeriodoanterior       { get; set; }
        public List<ApuracaoPeriodoResumo> ResumoApuracaoFUNTTEL       { get; set; }
        public List<ApuracaoPeriodoResumo> ResumoApuracaoISS               { get; set; }
        public List<ApuracaoPeriodoResumo> ResumoApuracaoISSAnterior               { get; set; }
        public List<ApuracaoPeriodoResumo> ResumoApuracaoICMSSTRE          { get; set; }
        public List<ApuracaoPeriodoResumo> ResumoApuracaoICMSSTREPeriodoanterior          { get; set; }
        public List<AjusteApuracao> AjusteDaApuracao { get; set; }
        public List<AjusteApuracaoSFDIPI> AjusteApuracaoSfdipis    { get; set; }

        public List<AjusteApuracaoMovimento> AjusteDaApuracaoMov { get; set; }
        public List<AjusteApuracaoUF> AjusteApuracaoUfs { get; set; }
        
        public List<UsageCreditoEstimulo> UtilizacaoCreditoEstimulo { get; set; }

        public List<GaldeZa.DI.Entidades.UtilizacaoProcesso> UtilizacaoProcessos { get ; set ; }

        public IList<Ressarcimento> Ressarcimentos { get; set; }
        public decimal ValorAJusteFCP { get ; set ; }

        /// <summary>
        /// The order matters. LoadEstabelecimentos must run first, because every later step reads
        /// Estabelecimento. LoadApuracaoMovimento must run before LoadItens, because LoadItens
        /// reads Impostos.
        /// </summary>
        public void LoadMoviment()
        {
          
            LoadEstabelecimentos();
            LoadApuracaoMovimento();
            LoadMovimentos();
            LoadRessarcimentos();            
            LoadMunicipios();
            LoadItens();
        }

        private void LoadRessarcimentos()
        {
            // Reimbursements are only loaded when the period is not being opened. Otherwise
            // Ressarcimentos keeps its prior value.
            if (Processo == StatusPeriodoEnum.Aberto) return;

            // The repository receives the entity and date window in its constructor and exposes
            // the result as a property. No further call is needed.
            RessarcimentoRepository ressarcimentoRepository = new RessarcimentoRepository(EntidadeId, DataInicio, DataFinal);

            Ressarcimentos = ressarcimentoRepository.Ressarcimentos;
        }

        private void LoadItens()
        {       
            // Items is created only when missing, so items a caller placed there beforehand are
            // kept and new ones are appended.
            if (Items == null) 
            {
                Items = new List<Item>();
            }

            List<Item> items = new List<Item>();

            // The establishment's items are fetched only if the tax catalogue has any entry of
            // type SubApuracao. Otherwise the empty local list adds nothing.
            if (Impostos.Any(c => c.Tipo == ImpostoEnum.SubApuracao)) 
            {
                items = _itemRepository.GetAll(this.Estabelecimento.Codigo);
            }
            
            if (items != null)
            {
                Items.AddRange(items);
            }
        }

        private void LoadApuracaoMovimento()
        {
            // The previous window runs from one month before DataInicio to the day before
            // DataInicio. If DataInicio is day 1 of month M, this gives day 1 through the last day
            // of month M-1.
            int mesmenosum = -1;
            int menosum = -1;
            
            DateTime datainicioanterior = DataInicio.AddMonths(mesmenosum);
            DateTime datafinalanterior = DataInicio.AddDays(menosum);

            // The full tax catalogue is loaded unfiltered. The validations and LoadItens search it
            // by Tipo.
            this.Impostos = DBTaxOne.GetAll<Imposto>();
            this.ApuracaoPeriodos = DBTaxOne.CreateObject<ApuracaoPeriodo>().GetByEntity(EntidadeId);
            this.IndicadorApuracao = DBTaxOne.GetAll<IndicadorApuracaoICMS>();
            this.UtilizacaoCreditoEstimulo = DBTaxOne.GetAll<UsageCreditoEstimulo>(new KeyValuePair<string,object>(UsageCreditoEstimulo.FieldsName.EntidadeId,EntidadeId));            
            this.UtilizacaoProcessos = DBTaxOne.GetAll<GaldeZa.DI.Entidades.UtilizacaoProcesso>(new KeyValuePair<string,object>(GaldeZa.DI.Entidades.UtilizacaoProcesso.FieldsName.EntidadeId,EntidadeId));
            // Validation runs after ApuracaoPeriodos is loaded, because it searches that list. It
            // runs before any summary is fetched, so a rejected period stops loading early.
            ValidarPeriodoApuracao(datainicioanterior, datafinalanterior);
                        
            // The establishment counts as the consolidating head office when its own Codigo equals
            // its MatrizConsolidadora. That flag goes with the period into the adjustment-movement
            // query.
            bool isMatrozConsolidadora = Estabelecimento.Codigo == Estabelecimento.MatrizConsolidadora;
            
            AjusteDaApuracaoMov = this._todosOsAjustesApuracaoMovimento.BuscarAjusteApuracaoMovimentoFiliais(Estabelecimento.Codigo, DataInicio, DataFinal, isMatrozConsolidadora, ApuracaoPeriodoId);

            // Each call below fills one tax's current and previous-month summary lists, except
            // FUNTTEL, which has only a current list.
            LoadApuracaoICMS(datainicioanterior, datafinalanterior);

            LoadApuracaoICMSDifal(datainicioanterior, datafinalanterior);
            
            LoadApuracaoIPI(datainicioanterior, datafinalanterior);

            LoadApuracaoICMSST(datainicioanterior, datafinalanterior);

            LoadApuracaoFcp(datainicioanterior, datafinalanterior);

            LoadApuracaoSubApuracao(datainicioanterior, datafinalanterior);

            CarregarApuracaoFUST(datainicioanterior, datafinalanterior);

            CarregarApuracaoFUNTTEL(datainicioanterior, datafinalanterior);

            CarregarApuracaoISS(datainicioanterior, datafinalanterior);

           // Additional information is filtered by period, while the automatic variant below is
           // filtered by entity. An empty result is replaced by a fresh empty list.
           this.ApuracaoPeriodoInfAdicionalICMS = DBTaxOne.GetAll<ApuracaoPeriodoInfAdicional>(new KeyValuePair<string, object>(ApuracaoPeriodoInfAdicional.FieldsName.PeriodoId, this.ApuracaoPeriodoId));

            if (this.ApuracaoPeriodoInfAdicionalICMS.IsEmpty())
            {
                this.ApuracaoPeriodoInfAdicionalICMS = new List<ApuracaoPeriodoInfAdicional>();
            }
            this.ApuracaoPeriodoInfAdicionalAutomaticoICMS = DBTaxOne.GetAll<ApuracaoPeriodoInfAdicionalAutomatico>(new KeyValuePair<string, object>(ApuracaoPeriodoInfAdicionalAutomatico.FieldsName.EntidadeId, this.EntidadeId));
            if (this.ApuracaoPeriodoInfAdicionalAutomaticoICMS.IsEmpty())
            {
                this.ApuracaoPeriodoInfAdicionalAutomaticoICMS = new List<ApuracaoPeriodoInfAdicionalAutomatico>();
            }

            // When the period is being opened, the collection, linked adjustment and
            // adjustment-code tables are not loaded. The code validations are also skipped,
            // because they need AjusteApuracaoUfs.
            if (Processo == StatusPeriodoEnum.Aberto) return;

            this.ImpostosRecolhimento = DBTaxOne.GetAll<ImpostoRecolhimento>();

            this.ImpostosMovimentoAjuste = DBTaxOne.GetAll<MovimentoAjusteVinculado>();
            
            AjusteDaApuracao = DBTaxOne.GetAll<AjusteApuracao>();

            AjusteApuracaoUfs = DBTaxOne.GetAll<AjusteApuracaoUF>();

            // The Sefaz-code check runs before the GIA-SP check.
            ValidarCodigosAjustesDaApuracao();
            ValidarCodigosGiaSP ();
        }

        /// <summary>
        /// Applies only to establishments in SP. It requires every adjustment code used by ICMS
        /// Proprio movements to have an AjusteApuracaoUF row for SP.
        /// </summary>
        private void ValidarCodigosGiaSP()
        {
            if (this.Estabelecimento.UF != UnidadeFederativa.SP)
            {
                return;
            }

            // If the catalogue has no ICMSProprio tax, there is nothing to check.
            var imposto = this.Impostos.Where(c => c.Tipo == ImpostoEnum.ICMSProprio).FirstOrDefault();
            if (imposto == null)
            {
                return;
            }
            // Grouping by AjusteApuracao yields each adjustment code once, however many movements
            // use it.
            var movgrouping =             
            (
                from t1 in this.AjusteDaApuracaoMov
                where t1.Imposto == imposto.ID
                group t1 by new { t1.AjusteApuracao } into t
                select t
            );

            string codigos = string.Empty;
            string virgula = string.Empty;
            

            // Missing codes are joined with ", " and no leading separator. If codes 10 and 12 lack
            // an SP row, codigos becomes "10, 12".
            foreach (var movAjuste in movgrouping)
            {
                if(!  this.AjusteApuracaoUfs.Any(c=> c.AjusteApuracaoID == movAjuste.Key.AjusteApuracao && c.UF == UnidadeFederativa.SP))
                {
                    codigos += virgula + movAjuste.Key.AjusteApuracao;                    
                    virgula = ", ";
                }
            }

            if (this.Estabelecimento.UF == UnidadeFederativa.SP && codigos != string.Empty)
            {
                throw new Exception(string.Format("Não Definido Código da GIA-SP para o código de Ajuste {0} ", codigos));
            }

        }
        /// <summary>
        /// Requires each adjustment code used by ICMS Proprio movements to have an AjusteApuracaoUF
        /// row for the establishment's own state. Establishments in DF and PE are exempt.
        /// </summary>
        private void ValidarCodigosAjustesDaApuracao()
        {
            

            var imposto = this.Impostos.Where(c => c.Tipo == ImpostoEnum.ICMSProprio).FirstOrDefault();
            if (imposto == null)
            {
                return;
            }
            var movgrouping =             
            (
                from t1 in this.AjusteDaApuracaoMov
                where t1.Imposto == imposto.ID
                group t1 by new { t1.AjusteApuracao } into t
                select t
            );

            string codigos = string.Empty;
            string virgula = string.Empty;
            if (
                ! (Estabelecimento.UF == UnidadeFederativa.DF
                    || Estabelecimento.UF == UnidadeFederativa.PE)
                    )
            {
                // Collects every code without a row for Estabelecimento.UF into a comma-separated
                // list. Any collected code aborts loading with an exception naming the state and
                // the codes.
                foreach (var movAjustes in movgrouping)
                {
                    if (!this.AjusteApuracaoUfs.Any(c => c.AjusteApuracaoID == movAjustes.Key.AjusteApuracao && c.UF == Estabelecimento.UF))
                    {
                        codigos += virgula + movAjustes.Key.AjusteApuracao;
                        virgula = ", ";
                    }
                }
                if (codigos != string.Empty)
                {
                    throw new Exception(string.Format("Não Definido o código da Sefaz para o Estado {0} nos Códigos de Ajustes {1} ", Estabelecimento.UF, codigos));
                }
            }

        }

        /// <summary>
        /// Like the other per-tax loaders, this queries by Estabelecimento.Codigo rather than by
        /// the EntidadeId property.
        /// </summary>
        private void LoadApuracaoSubApuracao(DateTime datainicioanterior, DateTime datafinalanterior)
        {
            int entidadeId = this.Estabelecimento.Codigo;
            this.ResumoApuracaoSubApuracao = this.GetResumoApuracaoByTaxList(entidadeId, ImpostoEnum.SubApuracao, this.DataInicio, this.DataFinal);
            this.ResumoApuracaoSubApuracaoAnterior = this.GetResumoApuracaoByTaxList(entidadeId, ImpostoEnum.SubApuracao, datainicioanterior, datafinalanterior);
        }

        private void LoadApuracaoFcp(DateTime datainicioanterior, DateTime datafinalanterior)
        {
            int entidadeId = this.Estabelecimento.Codigo;
            this.ResumoApuracaoFcp = this.GetResumoApuracaoByTaxList(entidadeId, ImpostoEnum.FCP, this.DataInicio, this.DataFinal);
            this.ResumoApuracaoFcpperiodoanterior = this.GetResumoApuracaoByTaxList(entidadeId, ImpostoEnum.FCP, datainicioanterior, datafinalanterior);
        }
        private void LoadApuracaoICMSST(DateTime datainicioanterior, DateTime datafinalanterior)
        {
            int entidadeId = this.Estabelecimento.Codigo;
            this.ResumoApuracaoIcmsSt = this.GetResumoApuracaoByTaxList(entidadeId, ImpostoEnum.ICMSSubstTributária, this.DataInicio, this.DataFinal);
            this.ResumoApuracaoIcmStperiodoanterior = this.GetResumoApuracaoByTaxList(entidadeId, ImpostoEnum.ICMSSubstTributária, datainicioanterior, datafinalanterior);
        }
        private void LoadApuracaoIPI(DateTime datainicioanterior, DateTime datafinalanterior)
        {
            int entidadeId = this.Estabelecimento.Codigo;
            this.ResumoApuracaoipi = this.GetResumoApuracaoByTaxList(entidadeId, ImpostoEnum.IPI , this.DataInicio, this.DataFinal);
            this.ResumoApuracaoipiperiodoanterior = this.GetResumoApuracaoByTaxList(entidadeId, ImpostoEnum.IPI , datainicioanterior, datafinalanterior);

        }

        private void CarregarApuracaoFUST(DateTime datainicioanterior, DateTime datafinalanterior)
        {
            int entidadeId = this.Estabelecimento.Codigo;
            this.ResumoApuracaoFUST = this.GetResumoApuracaoByTaxList(entidadeId, ImpostoEnum.FUST, this.DataInicio, this.DataFinal);
            this.ResumoApuracaoFUSTPeriodoanterior = this.GetResumoApuracaoByTaxList(entidadeId, ImpostoEnum.FUST, datainicioanterior, datafinalanterior);
        }
        /// <summary>
        /// Only the current window is loaded for FUNTTEL. The previous-window dates passed in are
        /// not read.
        /// </summary>
        private void CarregarApuracaoFUNTTEL(DateTime datainicioanterior, DateTime datafinalanterior)
        {
            int entidadeId = this.Estabelecimento.Codigo;
            this.ResumoApuracaoFUNTTEL = this.GetResumoApuracaoByTaxList(entidadeId, ImpostoEnum.FUNTTEL, this.DataInicio, this.DataFinal);
        }
        private void CarregarApuracaoISS(DateTime datainicioanterior, DateTime datafinalanterior)
        {
            int entidadeId = this.Estabelecimento.Codigo;
            this.ResumoApuracaoISS = this.GetResumoApuracaoByTaxList(entidadeId, ImpostoEnum.ISS, this.DataInicio, this.DataFinal);
            this.ResumoApuracaoISSAnterior = this.GetResumoApuracaoByTaxList(entidadeId, ImpostoEnum.ISS, datainicioanterior, datafinalanterior);
        }

        /// <summary>
        /// Blocks two transitions for the same tax. It rejects closing while a period inside the
        /// previous window is still open, and opening while any later-starting period is already
        /// closed.
        /// </summary>
        private void ValidarPeriodoApuracao(DateTime datainicialanterior, DateTime datafinalanterior)
        {
            // With entity periods supplied, each one is checked by ID through the overload, and
            // the method returns without checking ApuracaoPeriodoId.
            if (this.ApuracaoPeriodosEntidades != null && this.ApuracaoPeriodosEntidades.Any())
            {
                foreach (var periodo in this.ApuracaoPeriodosEntidades)
                {
                    ValidarPeriodoApuracao(periodo.ID, datainicialanterior, datafinalanterior);
                }
                return;
            }

            var apuracao = DBTaxOne.GetByKey<ApuracaoPeriodo>(this.ApuracaoPeriodoId);

            // The tax of the period being processed decides which entries of ApuracaoPeriodos are
            // compared.
            int impostoid = apuracao.Imposto;

            // A period matches only when it lies wholly inside the previous window. A period that
            // starts before datainicialanterior or ends after datafinalanterior does not count.
            // The value 0 stands for no match.
            StatusPeriodoEnum datainicioanteriorPendente =
            this.ApuracaoPeriodos.Any(c => c.Imposto == impostoid
                        && c.DataInicial >= datainicialanterior
                        && c.DataFinal <= datafinalanterior
                        && c.StatusEnum == StatusPeriodoEnum.Aberto) ? StatusPeriodoEnum.Aberto : 0;

            // The comparison is strict: a closed period that starts on DataInicio itself does not
            // block reopening.
            StatusPeriodoEnum datafimposterior =
                this.ApuracaoPeriodos.Any(c => c.Imposto == impostoid
                        && c.DataInicial > DataInicio
                        && c.StatusEnum == StatusPeriodoEnum.Fechado) ? StatusPeriodoEnum.Fechado : 0;

            if (Processo == StatusPeriodoEnum.Fechado && datainicioanteriorPendente == StatusPeriodoEnum.Aberto)
            {
                throw new Exception("O período de Apuração Anterior deve estar Fechado");
            }

            if (Processo == StatusPeriodoEnum.Aberto && datafimposterior == StatusPeriodoEnum.Fechado)
            {
                throw new Exception("Não é permitido abrir este período, já existem períodos com data superior fechado ");
            }

        }
        /// <summary>
        /// Same rules as the parameterless overload, but for the period whose ID is given. It still
        /// compares against DataInicio and Processo of this store.
        /// </summary>
        private void ValidarPeriodoApuracao(int periodoId, DateTime datainicialanterior, DateTime datafinalanterior)
        {
            var apuracao = DBTaxOne.GetByKey<ApuracaoPeriodo>(periodoId);

            int impostoid = apuracao.Imposto;
            StatusPeriodoEnum datainicioanteriorPendente =
            this.ApuracaoPeriodos.Any(c => c.Imposto == impostoid
                        && c.DataInicial >= datainicialanterior
                        && c.DataFinal <= datafinalanterior
                        && c.StatusEnum == StatusPeriodoEnum.Aberto) ? StatusPeriodoEnum.Aberto : 0;

            StatusPeriodoEnum datafimposterior =
                this.ApuracaoPeriodos.Any(c => c.Imposto == impostoid
                        && c.DataInicial > DataInicio
                        && c.StatusEnum == StatusPeriodoEnum.Fechado) ? StatusPeriodoEnum.Fechado : 0;

            if (Processo == StatusPeriodoEnum.Fechado && datainicioanteriorPendente == StatusPeriodoEnum.Aberto)
            {
                throw new Exception("O período de Apuração Anterior deve estar Fechado");
            }

            if (Processo == StatusPeriodoEnum.Aberto && datafimposterior == StatusPeriodoEnum.Fechado)
            {
                throw new Exception("Não é permitido abrir este período, já existem períodos com data superior fechado ");
            }

        }
        /// <summary>
        /// The difal summary lists are filled from the ICMSProprioST tax type.
        /// </summary>
        private void LoadApuracaoICMSDifal(DateTime datainicioanterior, DateTime datafinalanterior)
        {
            int entidadeId = this.Estabelecimento.Codigo;
            this.ResumoApuracaoicmsdifal = this.GetResumoApuracaoByTaxList(entidadeId, ImpostoEnum.ICMSProprioST, this.DataInicio, this.DataFinal);
            this.ResumoApuracaoicmsdifalperiodoanterior = this.GetResumoApuracaoByTaxList(entidadeId, ImpostoEnum.ICMSProprioST, datainicioanterior, datafinalanterior);
        }

        private void LoadMunicipios()
        {
            // Municipalities are loaded only when the period is not being opened.
            if (Processo == StatusPeriodoEnum.Aberto) return;

            this.Municipios = _municipioRepository.GetAll(this.EntidadeId);
        }        

        private void LoadApuracaoICMS(DateTime datainicioanterior, DateTime datafinalanterior)
        {
            int entidadeId = this.Estabelecimento.Codigo;
            this.ResumoApuracaoicms = this.GetResumoApuracaoByTaxList(entidadeId, ImpostoEnum.ICMSProprio, this.DataInicio, this.DataFinal);
            this.ResumoApuracaoicmsperiodoanterior = this.GetResumoApuracaoByTaxList(entidadeId, ImpostoEnum.ICMSProprio, datainicioanterior, datafinalanterior);

        }
        
        private void LoadMovimentos()
        {            
            // Fiscal movements are loaded only when the period is not being opened.
            if (Processo == StatusPeriodoEnum.Aberto) return;

            // An empty or unset list is replaced. A list that already has entries is kept and new
            // movements are appended to it.
            if (this.Movimentos.IsEmpty())
            {
                this.Movimentos = new List<Movimento>();
            }

            AddMovimenteIfNotNull(Estabelecimento);
        }

        

        /// <summary>
        /// The EntidadeId parameter shadows the property of the same name, so the key used is the
        /// code passed in. The establishment is reloaded through a new repository on each call, not
        /// the injected one.
        /// </summary>
        private List<ApuracaoPeriodoResumo> GetResumoApuracaoByTaxList(int EntidadeId, int tipoImposto, DateTime DateInicio, DateTime DataFinal)
        {
            EstabelecimentoRepositorio _estabelecimentoRepositorio = new EstabelecimentoRepositorio();
            Estabelecimento estabelecimento = _estabelecimentoRepositorio.GetByKey(EntidadeId);

            return this._apuracaoResumoRepository.GetApuracaoPeriodoResumosByTaxList(estabelecimento, tipoImposto, DateInicio, DataFinal);
        }

        private void AddMovimenteIfNotNull(Estabelecimento estabelecimento)
        {
             // Movements for the establishment and the current window are fetched in batches.
             // Cancelled ones are then dropped before they are appended.
             List<Movimento> listamovimento = _movimentoRepository.GetAllFromMovFiscalInBatches(estabelecimento.Codigo, DataInicio, DataFinal); 
            

            if (!listamovimento.IsEmpty())
            {
                Movimentos.AddRange(listamovimento.Where(c => !c.IsCancelado));
            }
        }

        private void LoadEstabelecimentos()
        {
            if (Estabelecimento == null)
            {
                Estabelecimento = new Estabelecimento();
            }
            
            // The establishment is loaded by EntidadeId. A null result aborts the whole load, so
            // later steps can rely on Estabelecimento being set.
            Estabelecimento = _estabelecimentoRepositorio.GetByKey(EntidadeId);
            
            if (Estabelecimento == null)
            {
                throw new Exception("Não foi encontrado nenhum establecimento");
            }

            // The substitute-taxpayer and simplified-registration lists are attached to the loaded
            // establishment, each filtered by EntidadeId.
            this.Estabelecimento.EntidadeSubstitutoTributarios = DBTaxOne.GetAll<EntidadeSubstitutoTributario>(new KeyValuePair<string,object>(EntidadeSubstitutoTributario.FieldsName.Entidade,EntidadeId));

            this.Estabelecimento.InscricaoSimplificada = DBTaxOne.GetAll<EntidadeInscricaoSimplificada>(new KeyValuePair<string,object>(EntidadeInscricaoSimplificada.FieldsName.EntidadeId,EntidadeId));
        }

        /// <summary>
        /// State abbreviations compared as strings against Estabelecimento.UF.
        /// </summary>
        private static class UnidadeFederativa
        {
            public const string SP = "SP";
            public const string GO = "GO";
            public const string DF = "DF";
            public const string PE = "PE";
        }        

        /// <summary>
        /// readonly fixes only the array reference. Its elements can still be reassigned by any
        /// code that can see this public field.
        /// </summary>
        public static readonly string[] ModelosDocumentoServico = new[]
        {
            "99",
            "03",
            "3A",
            "3B"
        };
    }
}
