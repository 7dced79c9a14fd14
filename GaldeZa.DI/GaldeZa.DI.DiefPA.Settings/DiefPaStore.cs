/*
 * Gathers, for one entity and date range, the data a DIEF-PA declaration draws on, and holds it in
 * public properties for callers to read. A caller sets EntidadeId, DataInicio, DataFinal and the
 * four inventory ids, then calls LoadMovimento. LoadMovimento runs the private loaders in a fixed
 * order: first the entity, then the establishment, then movements, accountants, Z reductions, tax
 * summaries and stock. The loaders after the establishment rely on its Codigo.
 * LoadPlanoDeContasContabeis is a separate entry point that builds a selectable chart of accounts
 * with balances, using the same DataInicio and DataFinal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.SpedFiscal;
using TaxOne.Ecf.UI;
using TaxOne.Tipos;
namespace GaldeZa.DI.DiefPA.Settings
{
    public class DiefPaStore : IDiefPaStore
    {
        private readonly IEstabelecimentoRepository _estabelecimentoRepositorio;
        private readonly IMovimentoRepository _movimentoRepository;
        private readonly IApuracaoResumoRepository _apuracaoResumoRepository;
        private readonly IInventarioFiscalItemRepository _inventarioFiscalItemRepository;
        private readonly IReducaoZRepository _reducaoZRepository;
        private readonly IEquipamentoRepository _equipamentoRepository;
        private readonly IMovimentoContabilRepository _movimentoContabilRepository;

        /// <summary>
        /// Each repository argument that is null is replaced by a default instance, so tests can
        /// pass fakes. The accounting-movement repository cannot be passed in and is always
        /// obtained through Resolve.
        /// </summary>
        public DiefPaStore(IEstabelecimentoRepository estabelecimentoRepositorio = null,
            IMovimentoRepository movimentoRepository = null,
            IApuracaoResumoRepository apuracaoResumoRepository = null,
            IInventarioFiscalItemRepository inventarioFiscalItemRepository = null,
            IReducaoZRepository reducaoZRepository = null,
            IEquipamentoRepository equipamentoRepository = null)
        {
            _estabelecimentoRepositorio = estabelecimentoRepositorio ?? new EstabelecimentoRepositorio();
            _movimentoRepository = movimentoRepository ?? new MovimentoRepositorio();
            _apuracaoResumoRepository = apuracaoResumoRepository ?? new ApuracaoResumoRepository();
            _inventarioFiscalItemRepository = inventarioFiscalItemRepository ?? new InventarioFiscalItemRepository();
            _reducaoZRepository = reducaoZRepository ?? new ReducaoZRepositorio();
            _equipamentoRepository = equipamentoRepository ?? new EquipamentoRepository();
            _movimentoContabilRepository = this.Resolve<MovimentoContabilRepositorio>();
        }

        public int EntidadeId { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFinal { get; set; }
        public Entidade Entidade { get; set; }
        public Estabelecimento Estabelecimento { get; set; }
        public Contabilista Contabilistas { get; set; }
        public Responsavel Responsavel { get; set; }
        public ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }
        public ApuracaoPeriodoResumo ResumoApuracaoIcmsSt { get; set; }
        public List<Movimento> Movimentos { get; set; }
        /// <summary>
        /// These four lists are filled by id from InventarioId and the three Estoque id properties,
        /// so those ids must be set before LoadMovimento.
        /// </summary>
        public List<InventarioFiscalItem> EstoqueIncialAnterior { get; set; }
        public List<InventarioFiscalItem> EstoqueFinalAnterior { get; set; }
        public List<InventarioFiscalItem> EstoqueIncialAtual { get; set; }
        public List<InventarioFiscalItem> EstoqueFinalAtual { get; set; }
        public List<ReducaoZ> ReducoesZ { get; set; }
        public List<EquipamentoEcf> EquipamentosEcfs { get; set; }
        public int InventarioId { get; set; }
        public int EstoqueIncialAnteriorId { get; set; }
        public int EstoqueFinalAnteriorId { get; set; }
        public int EstoqueIncialAtualId { get; set; }
        public bool PossuiMovimento { get; set; }
        public bool AnexoIMensalDeclaracaoSemServico { get; set; }
        public bool AnexoIAnualDeclaracaoSemServico { get; set; }
        public bool AnexoIIIDeclaracaoSemReceitas { get; set; }
        public bool AnexoVSemOperacoesCartaoCreditoDebito { get; set; }
        public bool TrocouMunicipio { get; set; }
        public TipoDeclaracaoDiefEnum TipoDeclaracaoDiefEnum { get; set; }
        public TipoTributacaoDiefEnum TipoTributacaoDiefEnum { get; set; }
        public FormaEscrituracaoDiefEnum FormaEscrituracaoDiefEnum { get; set; }
        public TipoContribuinteDiefEnum TipoContribuinteDiefEnum { get; set; }
        public List<AjusteApuracao> AjusteDaApuracao { get; set; }
        public List<AjusteApuracaoMovimento> AjusteDaApuracaoMov { get; set; }
        public List<AjusteApuracaoUF> AjusteApuracaoUfs { get; set; }
        public List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsDetalhe { get; set; }
        public List<Imposto> Impostos { get; set; }
        public decimal OutrasReceitasMes { get; set; }
        public decimal IcmsDiferenciado { get; set; }
        public decimal IcmsDiferenciadoStInterna { get; set; }
        public List<ChartOfAccountWithSelection> ContasContabeisDiefPa { get; set; }
        /// <summary>
        /// Each loader overwrites the properties it fills. The order matters because
        /// LoadEstabelecimentos sets Estabelecimento, and later loaders read Estabelecimento.Codigo
        /// from it.
        /// </summary>
        public void LoadMovimento()
        {
            LoadEntidade();
            // Date validation runs after the entity is loaded and before any movement data is
            // read.
            ValidaDatasMagneticos.ValidaDatas(EntidadeId, DataInicio, DataFinal, false);
            LoadEstabelecimentos();
            LoadMovimentos();
            LoadContadores();
            LoadReduzoesZ();
            LoadApuracaoPeriodoResumo();
            LoadEstoqueIncialAnterior();
            LoadEstoqueFinalAnterior();
            LoadEstoqueIncialAtual();
            LoadEstoqueFinalAtual();
        }

        /// <summary>
        /// Builds ContasContabeisDiefPa from the store's own DataInicio and DataFinal, not from
        /// dates in the setting, so those must be set first.
        /// </summary>
        public void LoadPlanoDeContasContabeis(DiefPaSetting diefPaSetting)
        {
            Entidade entidade = DBTaxOne.GetByKey<Entidade>(diefPaSetting.EntidadeId);

            // Only the first accounting movement is used, to learn which Computador and Usuario
            // the balance queries are keyed on.
            MovimentoContabil fImp = _movimentoContabilRepository.GetAll(diefPaSetting.EntidadeId, entidade.MatrizConsolidadora, DataInicio, DataFinal, "1", "99999999").FirstOrDefault();

            // With no accounting movement in the range, the result is an empty list and no
            // balances are computed.
            if (fImp == null)
            {
                ContasContabeisDiefPa = new List<ChartOfAccountWithSelection>();
                return;
            }

            string computador = fImp.Computador;
            int usuario = fImp.Usuario;

            // The movement data is refreshed for that computer and user before the plan with
            // balances is read, so the balances reflect the current period.
            _movimentoContabilRepository.AtualizarMovimentacao(computador, usuario, entidade.ID, 0, DataInicio, DataFinal, false, "1", "99999999");
            List<PlanoContaComSaldo> contas = _movimentoContabilRepository.ObterPlanoDeContaComSaldo(computador, usuario, DataInicio, DataFinal);

            var contasDIEFPeriodo = DBTaxOne.GetAll<ContasContabeisDiefPa>().Where(c => c.DiefPaSettingId == diefPaSetting.Id);

            // When this setting has no saved account selection, the saved selection of an earlier
            // setting is reused. That earlier setting is the last one returned with a smaller Id,
            // filtered to the same entity.
            if (!contasDIEFPeriodo.Any())
            {
                var lastSetting = DBTaxOne.GetAll<DiefPaSetting>().LastOrDefault(c => c.Id < diefPaSetting.Id);

                if (lastSetting != null && lastSetting.Id > 0)
                {
                    contasDIEFPeriodo = DBTaxOne.GetAll<ContasContabeisDiefPa>().Where(c => c.DiefPaSettingId == lastSetting.Id && c.EntidadeId == diefPaSetting.EntidadeId);
                }
            }
            

            // This is a left join: an account with no saved match yields one row with Selecionado
            // false. An account matched by two saved rows appears twice. CurrTotal is debit minus
            // credit, for example 500 debit and 200 credit gives 300. Selected accounts are listed
            // first, then all rows are sorted by account code.
            ContasContabeisDiefPa = contas
                .SelectMany(conta => contasDIEFPeriodo.Where(c => conta.Account == c.ContaContabilId).DefaultIfEmpty(), (conta, contaDief) => new ChartOfAccountWithSelection
                {
                    Selecionado = contaDief != null,
                    AcctCode = conta.Account,
                    AcctName = conta.AccountName,
                    CurrTotal = conta.Debit - conta.Credit
                })
                .OrderByDescending(mov => mov.Selecionado)
                .ThenBy(mov => mov.AcctCode)
                .ToList();
        }
        
        /// <summary>
        /// The detail rows are looked up by the summary's PeriodoApuracao, so they depend on
        /// GetResumoApuracaoByTax having returned a summary.
        /// </summary>
        private void GetApuracaoICMS()
        {
            ResumoApuracaoIcms = GetResumoApuracaoByTax(1);
            ResumoApuracaoIcmsDetalhe = DBTaxOne.GetAll<ApuracaoPeriodoDetalhe>(new KeyValuePair<string, object>[]
            {
                new KeyValuePair<string, object>(ApuracaoPeriodoDetalhe.FieldsName.PeriodoApuracaoId,ResumoApuracaoIcms.PeriodoApuracao)
            });
        }
        /// <summary>
        /// The current closing stock is read with InventarioId, not with a separately named id like
        /// the other three.
        /// </summary>
        private void LoadEstoqueFinalAtual()
        {
            EstoqueFinalAtual = _inventarioFiscalItemRepository.GetById(InventarioId);
        }
        private void LoadEstoqueIncialAtual()
        {
            EstoqueIncialAtual = _inventarioFiscalItemRepository.GetById(EstoqueIncialAtualId);
        }
        private void LoadEstoqueFinalAnterior()
        {
            EstoqueFinalAnterior = _inventarioFiscalItemRepository.GetById(EstoqueFinalAnteriorId);
        }
        private void LoadEstoqueIncialAnterior()
        {
            EstoqueIncialAnterior = _inventarioFiscalItemRepository.GetById(EstoqueIncialAnteriorId);
        }
        /// <summary>
        /// Z reductions are grouped by EquipamentoId so that each piece of equipment is fetched
        /// only once.
        /// </summary>
        private void LoadReduzoesZ()
        {
            ReducoesZ = _reducaoZRepository.GetByPeriodo(DataInicio, DataFinal).ToList();

            EquipamentosEcfs =  
                ReducoesZ.GroupBy(c => c.EquipamentoId)
                    .Select(c=> _equipamentoRepository.GetById(c.Key))
                    .ToList();

            // Removes any reduction whose EquipamentoId does not equal the Codigo of a fetched
            // equipment, so ReducoesZ keeps only reductions with matching equipment.
            ReducoesZ.RemoveAll(r => !EquipamentosEcfs.Any(e => e.Codigo == r.EquipamentoId));
           
        }
        /// <summary>
        /// Loads the full tax and adjustment tables, then the period's adjustment movements for the
        /// establishment, then both tax summaries.
        /// </summary>
        private void LoadApuracaoPeriodoResumo()
        {
            Impostos = DBTaxOne.GetAll<Imposto>();
            AjusteDaApuracao = DBTaxOne.GetAll<AjusteApuracao>();
            AjusteApuracaoUfs = DBTaxOne.GetAll<AjusteApuracaoUF>();
            AjusteDaApuracaoMov = 
                DBTaxOne.CreateObject<AjusteApuracaoMovimento>().GetByPeriod(Estabelecimento.Codigo, DataInicio, DataFinal);

            GetApuracaoICMS();
            GetApuracaoICMSST();
        }

        private void GetApuracaoICMSST()
        {
            ResumoApuracaoIcmsSt = GetResumoApuracaoByTax(3);
        }

        /// <summary>
        /// Every tax summary is taken for the loaded establishment and the store's date range, so
        /// only the tax type differs between the ICMS and ICMS-ST calls.
        /// </summary>
        private ApuracaoPeriodoResumo GetResumoApuracaoByTax(int tipoImposto)
        {
            return _apuracaoResumoRepository.GetResumoApuracaoByTax(Estabelecimento, tipoImposto, DataInicio, DataFinal);
        }
        /// <summary>
        /// Both queries take an array holding only the current establishment's code. Having no
        /// accountant stops the whole load with an exception, but having no responsible person is
        /// allowed and yields an empty Responsavel.
        /// </summary>
        private void LoadContadores()
        {
            List<Contabilista> contadores = _estabelecimentoRepositorio.GetContadoresByEstabelecimento(new int[] { Estabelecimento.Codigo }).ToList();
            List<Responsavel> responsaveis = _estabelecimentoRepositorio.GetResponsaveisByEstabeleciomento(new int[] { Estabelecimento.Codigo }).ToList();

            if (!contadores.Any())
            {
                throw new Exception("Não encontrados contadores configurados na(s) entidades(s)");
            }

            Contabilistas = contadores.FirstOrDefault() ?? new Contabilista();

            Responsavel = responsaveis.FirstOrDefault() ?? new Responsavel();
        }

        /// <summary>
        /// Movements are appended to any list that already has items, and a new list is created
        /// only when it is empty. Entries are added before exits.
        /// </summary>
        private void LoadMovimentos()
        {
            if (Movimentos.IsEmpty())
            {
                Movimentos = new List<Movimento>();
            }

            AddMovimentoIfNotNull(Estabelecimento, IndicadorOperacaoEnum.Entrada);
            AddMovimentoIfNotNull(Estabelecimento, IndicadorOperacaoEnum.Saida);
        }

        /// <summary>
        /// Adds the establishment's movements for one operation direction within DataInicio and
        /// DataFinal; an empty result adds nothing.
        /// </summary>
        private void AddMovimentoIfNotNull(Estabelecimento estabelecimento, IndicadorOperacaoEnum operacao)
        {
            var movs = _movimentoRepository.GetAll(estabelecimento.Codigo, operacao, DataInicio, DataFinal);

            if (!movs.IsEmpty())
            {
                Movimentos.AddRange(movs);
            }
        }

        private void LoadEstabelecimentos()
        {
            // The establishment is looked up with EntidadeId, and a null result stops the load
            // before any dependent loader runs.
            Estabelecimento = _estabelecimentoRepositorio.GetByKey(EntidadeId);

            if (Estabelecimento == null)
            {
                throw new Exception("Não foi encontrado nenhum estabelecimento");
            }
        }

        private void LoadEntidade()
        {
            Entidade = DBTaxOne.GetByKey<Entidade>(EntidadeId);
        }

        /// <summary>
        /// Adds a Selecionado flag to a chart-of-accounts row, so the list can mark which accounts
        /// are chosen for the declaration.
        /// </summary>
        public class ChartOfAccountWithSelection : Obberel.DI.B1.ChartOfAccounts.ChartOfAccount
        {
            public bool Selecionado { get; set; }
        }
    }
}
