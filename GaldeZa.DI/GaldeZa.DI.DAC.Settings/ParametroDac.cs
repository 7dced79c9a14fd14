/*
 * Gathers in one parameter object everything the DAC records read. Callers set the entity, the
 * dates and the options, then call LoadMovimento, which fills the remaining properties from
 * repositories and DBTaxOne queries in a fixed order. The establishment is looked up first because
 * the movement, accountant and assessment queries all take it. The ICMS period summary must be
 * loaded before the adjustment, detail and additional-information lists, which are filtered by its
 * PeriodoApuracao. Loading ends with a check that every ICMS detail line carries a revenue code,
 * and a failure there aborts the whole load with an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DAC.Enuns;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.SpedFiscal;
using GaldeZa.DI.SpedFiscal.SpedFiscal1700;
using GaldeZa.DI.Apuracao;
using TaxOne.Tipos;
using Obberel.DI;
using Obberel.Framework;
using Obberel.DI.B1.Tools;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Apuracao.InormacoesAdicionais;

namespace GaldeZa.DI.DAC.Settings
{
    public class ParametroDac : IParametroDac
    {
        /// <summary>
        /// Injeção de dependencia.
        /// </summary>
        private readonly IMovimentoRepository _movimentoRepository;

        /// <summary>
        /// Injeção de dependencia.
        /// </summary>
        private readonly IEstabelecimentoRepository _estabelecimentoRepositorio;
        private readonly IApuracaoResumoRepository _apuracaoResumoRepository;
        private readonly InventarioFiscalItemRepository _inventarioFiscalItemRepository;
        private readonly IRelFinanceiroDocument _relFinanceiroDocument;
        /// <summary>
        /// EntidadeId, the date ranges, BalancoCheck and the inventory and AtivoPassivo ids are
        /// read by the loaders but never assigned in this class, so the caller must set them before
        /// LoadMovimento.
        /// </summary>
        public int EntidadeId { get; set; }
        public Estabelecimento Estabelecimento { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFinal { get; set; }
        public List<Movimento> Movimentos { get; set; }
        public Contabilista Contabilista { get; set; }
        public Responsavel Responsavel { get; set; }
        public ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }
        public List<ApuracaoPeriodoResumo> ResumoApuracaoIcmsSt { get; set; }
        public List<AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; }
        public List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsDetalhe { get; set; }
        public List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsStDetalhe { get; set; }
        public List<ApuracaoPeriodoDetalhe> ResumoApuracaoIpiDetalhe { get; set; }
        public List<ApuracaoPeriodoDetalhe> ResumoApuracaoDifalDetalhe { get; set; }
        public List<ApuracaoPeriodoDetalhe> ResumoApuracaoFcpDetalhe { get; set; }
        public List<ApuracaoPeriodoInfAdicional> ResumoApuracaoIcmsInfAdicional { get; set; }
        public List<ImpostoRecolhimento> ImpostosRecolhimento { get; set; }
        public List<DocumentosFiscaisUtilizados1700> DocumentosFiscaisUtilizados { get; set; }
        public List<InventarioFiscalItem> InventarioItensInicial { get; set; }
        public List<InventarioFiscalItem> InventarioFiscalItemsFinal { get; set; }
        public List<RelFinanceiroDocument> RelFinanceiroDocumentAtivoPassivo { get; set; }
        public FinalidadeDacEnum FinalidadeArquivo { get; set; }
        public PeriodicidadeDacEnum Periodicidade { get; set; }
        public EncerramentoAtividadesDacEnum EncerramentoAtividades { get; set; }
        public DateTime EncerramentoBalanco { get; set; }
        public int QuantidadeEnquadramento { get; set; }
        public decimal OutrasReceitas { get; set; }
        public decimal BaseDeCalculoCreditoPresumido { get; set; }
        public decimal DebitoSaidaCreditoPresumido { get; set; }
        public decimal CreditoPresumido { get; set; }
        public decimal SaldoDevedorCreditoPresumido { get; set; }
        public decimal ImpostoARecolherCreditoPresumido { get; set; }
        public bool ExisteCreditoPresumido { get; set; }
        public int InventarioIniId { get; set; }
        public int InventarioFinId { get; set; }
        public decimal ApuracaoLucroBruto { get; set; }
        public decimal SistemaInventario { get; set; }
        public decimal MetodoCalculoEstoque { get; set; }
        public int QuantidadeFuncionarios { get; set; }
        public int AtivoPassivoId { get; set; }
        public bool BalancoCheck { get; set; }
        public DateTime DataIniBalanco { get; set; }
        public DateTime DataFimBalanco { get; set; }
        public int RegInventarioCheck { get; set; }
        public int NumeroMedidor { get; set; }
        public int QuantidadeConsumo { get; set; }


        /// <summary>
        /// Every repository is optional, and a null argument is replaced by a newly created default
        /// repository. Movimentos starts as an empty list so LoadMovimentos can append to it.
        /// </summary>
        public ParametroDac(
            IMovimentoRepository movimentoRepository = null,
            IEstabelecimentoRepository estabelecimentoRepositorio = null,
            IApuracaoResumoRepository apuracaoResumoRepository = null,
            InventarioFiscalItemRepository inventarioFiscalItemRepository = null,
            IRelFinanceiroDocument relFinanceiroDocument = null)
        {
            if (movimentoRepository == null)
            {
                movimentoRepository = new MovimentoRepositorio();
            }

            if (estabelecimentoRepositorio == null)
            {
                estabelecimentoRepositorio = new EstabelecimentoRepositorio();
            }

            _movimentoRepository = movimentoRepository;
            _estabelecimentoRepositorio = estabelecimentoRepositorio;
            _relFinanceiroDocument = relFinanceiroDocument ?? new RelFinanceiroDocumentRepository();

            this.Movimentos = new List<Movimento>();
            _apuracaoResumoRepository = apuracaoResumoRepository ?? new ApuracaoResumoRepository();
            _inventarioFiscalItemRepository = inventarioFiscalItemRepository ?? new InventarioFiscalItemRepository();
        }

        /// <summary>
        /// Carrega os movimentos.
        /// </summary>
        public void LoadMovimento()
        {
            ValidaDatasMagneticos.ValidaDatas(EntidadeId, DataInicio, DataFinal, false);
            // This must stay first, because the following loaders dereference Estabelecimento, and
            // LoadEstabelecimentos throws when the key finds none.
            LoadEstabelecimentos();
            LoadMovimentos();
            LoadContabilistas();
            // LoadApuracaoPeriodoResumo and LoadApuracaoICMS each fetch the summary for tax type 1
            // and both write ResumoApuracaoIcms, so the value from the second call is the one
            // kept.
            LoadApuracaoPeriodoResumo();
            LoadApuracaoICMS();
            LoadImpostosPagos();
            LoadDocumentosFiscaisUtilizados();
            LoadInventarioFiscalInicial();
            LoadInventarioFiscalFinal();
            LoadAtivoPassivo();
            // Validation runs last because it walks ResumoApuracaoIcmsDetalhe, which only
            // LoadApuracaoICMS fills.
            ValidarInformacoesDAC();
        }

        private void ValidarInformacoesDAC()
        {
            ValidarApuracaoICMS();
        }

        /// <summary>
        /// Throws on the first detail line whose CodigoReceita is empty or zero/null. With an empty
        /// detail list nothing is checked and loading succeeds.
        /// </summary>
        private void ValidarApuracaoICMS()
        {
            foreach (var item in ResumoApuracaoIcmsDetalhe)
            {
                if (item.CodigoReceita.IsEmpty() || item.CodigoReceita.IsZeroOrNull())
                {
                    throw new Exception(
                        "Não foi encontrado o código da receita na apuração de ICMS.\nInformar o código da receita em Apuração => Período de Apuração, selecionar ICMS da entidade, aba de recolhimento, clikar seta laranja Nº. \nLink documentação: http://docs.example/TaxOne/Apuracao/PeriodoApuracao/AbaRecolhimento.html");
                }
            }
        }

        private void LoadAtivoPassivo()
        {
            // Financial documents are read only when BalancoCheck is set, using the balance-sheet
            // dates and the establishment's MatrizConsolidadora rather than DataInicio/DataFinal.
            // Otherwise RelFinanceiroDocumentAtivoPassivo keeps whatever value it had, which is
            // null unless the caller assigned one.
            if (BalancoCheck)
            {
                RelFinanceiroDocumentAtivoPassivo = _relFinanceiroDocument.GetAll(EntidadeId, Estabelecimento.MatrizConsolidadora, DataIniBalanco, DataFimBalanco, AtivoPassivoId, false, "");
            }
        }

        private void LoadInventarioFiscalInicial()
        {
            // The initial and final snapshots use the same repository call and differ only in the
            // caller-supplied id.
            InventarioItensInicial = _inventarioFiscalItemRepository.GetById(InventarioIniId);
        }

        private void LoadInventarioFiscalFinal()
        {
            InventarioFiscalItemsFinal = _inventarioFiscalItemRepository.GetById(InventarioFinId);
        }

        private void LoadImpostosPagos()
        {
            // Reads every ImpostoRecolhimento row, with no filter by entity or period; the same
            // holds for the 1700 documents below.
            ImpostosRecolhimento = DBTaxOne.GetAll<ImpostoRecolhimento>();
        }

        private void LoadDocumentosFiscaisUtilizados()
        {
            DocumentosFiscaisUtilizados = DBTaxOne.GetAll<DocumentosFiscaisUtilizados1700>();
        }

        private void LoadApuracaoPeriodoResumo()
        {
            // The single summary for tax type 1 goes to ResumoApuracaoIcms and the list for type 3
            // to ResumoApuracaoIcmsSt. The adjustments are then filtered by that summary's
            // PeriodoApuracao, so the summary has to be loaded first.
            ResumoApuracaoIcms = GetResumoApuracaoByTax(1);
            ResumoApuracaoIcmsSt = GetResumoApuracaoByTaxList(3);

            AjusteApuracaoIcms = DBTaxOne.GetAll<AjusteApuracaoMovimento>(
                new KeyValuePair<string, object>(AjusteApuracaoMovimento.FieldsName.PeriodoApuracao, ResumoApuracaoIcms.PeriodoApuracao));
        }

        private void LoadApuracaoICMS()
        {
            ResumoApuracaoIcms = GetResumoApuracaoByTax(1);

            // The detail lines and the additional information are both keyed by the summary's
            // PeriodoApuracao, which is matched against the PeriodoApuracaoId and PeriodoId fields
            // respectively.
            ResumoApuracaoIcmsDetalhe = DBTaxOne.GetAll<ApuracaoPeriodoDetalhe>(
                new KeyValuePair<string, object>(ApuracaoPeriodoDetalhe.FieldsName.PeriodoApuracaoId, ResumoApuracaoIcms.PeriodoApuracao));

            ResumoApuracaoIcmsInfAdicional = DBTaxOne.GetAll<ApuracaoPeriodoInfAdicional>(
               new KeyValuePair<string, object>(ApuracaoPeriodoInfAdicional.FieldsName.PeriodoId, ResumoApuracaoIcms.PeriodoApuracao));
        }

        /// <summary>
        /// Both helpers pass the loaded establishment and the DataInicio–DataFinal range to the
        /// repository, so they depend on LoadEstabelecimentos having run.
        /// </summary>
        private ApuracaoPeriodoResumo GetResumoApuracaoByTax(int tipoImposto)
        {
            return _apuracaoResumoRepository.GetResumoApuracaoByTax(Estabelecimento, tipoImposto, DataInicio, DataFinal);
        }

        private List<ApuracaoPeriodoResumo> GetResumoApuracaoByTaxList(int tipoImposto)
        {
            return _apuracaoResumoRepository.GetApuracaoPeriodoResumosByTaxList(Estabelecimento, tipoImposto, DataInicio, DataFinal);
        }

        private void LoadContabilistas()
        {
            var listContadores = _estabelecimentoRepositorio.GetContadoresByEstabelecimento(new[] { Estabelecimento.Codigo }).ToList();
            var listResposaveis = _estabelecimentoRepositorio.GetResponsaveisByEstabeleciomento(new[] { Estabelecimento.Codigo }).ToList();

            // An establishment without any accountant is rejected, while a missing responsible
            // person falls back to an empty Responsavel. Only the first entry of each list is
            // used.
            if (!listContadores.Any())
            {
                throw new Exception("Não encontrado contadores configurados na(s) entidades(s)");
            }

            Contabilista = listContadores.FirstOrDefault() ?? new Contabilista();
            Responsavel = listResposaveis.FirstOrDefault() ?? new Responsavel();
        }

        private void LoadMovimentos()
        {
            // Entries already in Movimentos are kept and the queries append to them, so calling
            // LoadMovimento again on the same instance adds the movements a second time.
            if (Movimentos.IsEmpty())
            {
                Movimentos = new List<Movimento>();
            }

            // Entries and exits are fetched separately for the same period and concatenated,
            // entries first. The two filters then drop rows by model and by situation.
            AddMovimentIfNotNull(Estabelecimento, IndicadorOperacaoEnum.Entrada);
            AddMovimentIfNotNull(Estabelecimento, IndicadorOperacaoEnum.Saida);
            RemoverModelo2D();
            RemoverMovimentos();
        }

        /// <summary>
        /// Counts the detail lines of the loaded ICMS period with a fresh query. It reads
        /// ResumoApuracaoIcms, so LoadMovimento must have run first.
        /// </summary>
        public bool NaoPossuiMovimento()
        {
            var movimentoCount = DBTaxOne.GetAll<ApuracaoPeriodoDetalhe>(
                new KeyValuePair<string, object>(ApuracaoPeriodoDetalhe.FieldsName.PeriodoApuracaoId, ResumoApuracaoIcms.PeriodoApuracao)).Count();

            return movimentoCount == 0;
        }

        private void RemoverModelo2D()
        {
            string[] modelos = new string[] { "99", "2D" };
            // Contains on a string array compares with exact equality, so a Model differing in
            // case or surrounding spaces stays in the list.
            Movimentos.RemoveAll(c => modelos.Contains(c.Model));
        }

        private void RemoverMovimentos()
        {
            string[] situacoesNaoInclusasNaGia = new string[] { "02", "03", "04", "05" };
            // Matching is exact on Situacao, as with the model filter.
            Movimentos.RemoveAll(c => situacoesNaoInclusasNaGia.Contains(c.Situacao));
        }

        private void AddMovimentIfNotNull(Estabelecimento estabelecimento, IndicadorOperacaoEnum operacao)
        {
            // An empty result is skipped, and a non-empty one is appended to the shared Movimentos
            // list.
            var list = _movimentoRepository.GetAll(estabelecimento.Codigo, operacao, DataInicio, DataFinal);

            if (!list.IsEmpty())
            {
                Movimentos.AddRange(list);
            }
        }

        private void LoadEstabelecimentos()
        {
            // The establishment is looked up by EntidadeId, and a missing one stops the load here
            // with an exception.
            Estabelecimento = _estabelecimentoRepositorio.GetByKey(EntidadeId);

            if (Estabelecimento == null)
            {
                throw new Exception("Não foi encontrado nenhum estabelecimento");
            }
        }
    }
}
