/*
 * Gathers into one mutable object the data the GIA-TO segments read. Callers set EntidadeId,
 * DataInicio, DataFinal, InventarioIniId, InventarioId and the flags, then call LoadMovimento. It
 * loads the entity, checks the dates, and fills establishments, movements, accountant and
 * responsible, period summaries and adjustments, and both inventories. Several loaders throw a
 * plain Exception when a required record is missing. The load order matters because later steps
 * read values set by earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.SpedFiscal;
using GaldeZa.DI.TabelasTemporarias;
using TaxOne.Tipos;

namespace GaldeZa.DI.GIA.GiaTO
{
    public class GiaToStore : IGiaToStore
    {
        private readonly IEstabelecimentoRepository _estabelecimentoRepositorio;
        private readonly IMovimentoRepository _movimentoRepository;
        private readonly IApuracaoResumoRepository _apuracaoResumoRepository;
        private readonly IInventarioFiscalItemRepository _inventarioFiscalItemRepository;

        /// <summary>
        /// Any repository left null is replaced by its default concrete implementation, so every
        /// field is set after construction.
        /// </summary>
        public GiaToStore(IEstabelecimentoRepository estabelecimentoRepositorio = null, IMovimentoRepository movimentoRepository = null, IApuracaoResumoRepository apuracaoResumoRepository = null, IInventarioFiscalItemRepository inventarioFiscalItemRepository = null)
        {
            _estabelecimentoRepositorio = estabelecimentoRepositorio ?? new EstabelecimentoRepositorio();
            _movimentoRepository = movimentoRepository ?? new MovimentoRepositorio();
            _apuracaoResumoRepository = apuracaoResumoRepository ?? new ApuracaoResumoRepository();
            _inventarioFiscalItemRepository = inventarioFiscalItemRepository ?? new InventarioFiscalItemRepository();
        }

        public List<Estabelecimento> Estabelecimentos { get; set; }
        public Entidade Entidade { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFinal { get; set; }
        public DateTime DataReferencia{ get; set; }
        public DateTime DataVencimentoTare { get; set; }

        public List<Movimento> Movimentos { get; set; }
        public List<Municipio> Municipios { get; set; }
        public Contabilista Contabilista { get; set; }
        public Responsavel Responsavel { get; set; }
        public ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }
        public List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsDetalhe { get; set; }
        public List<ApuracaoPeriodoResumo> ResumoApuracaoIcmsSt { get; set; }

        public List<AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; }
        public List<AjusteApuracao> AjusteApuracao { get; set; }
        public List<AjusteApuracaoUF> AjusteApuracaoUfs { get; set; }
        public List<ApuracaoGiaTo> ApuracaoGiaTocantins { get; set; }
        public List<InventarioFiscalItem> InventarioItensInicial { get; set; }
        public List<InventarioFiscalItem> InventarioFiscalItemsFinal { get; set; }
        public TipoEscrituracaoGiaToEnum TipoEscrituracaoGiaToEnum { get; set; }
        public TipoEstabelecimentoGiaToEnum TipoEstabelecimentoGiaToEnum { get; set; }
        public TipoGiaToEnum TipoGiaToEnum { get; set; }
        public int InventarioId { get; set; }
        public int InventarioIniId { get; set; }
        public string NumeroTare { get; set; }
        public bool MudancaDomicilio { get; set; }
        public bool Retificadora { get; set; }
        public bool PortadorTare { get; set; }
        public bool UsuarioEcf { get; set; }
        public string CnaeComercioVarejistaCombustivel { get; set; }
        public int EntidadeId { get; set; }
        public bool GerarSegmentoM { get; set; }

        private void Cnae()
        {
            // A fixed value, assigned as the last step of LoadMovimento.
            CnaeComercioVarejistaCombustivel = "4731-8/00";
        }
        /// <summary>
        /// LoadEntidade must run before LoadContadores, because that method's error messages read
        /// Entidade.ID and Entidade.NomeFantasia. The date check is called before any repository
        /// query. EntidadeId, the dates and both inventory ids must be set before this call.
        /// </summary>
        public void LoadMovimento()
        {

            LoadEntidade();
            ValidaDatasMagneticos.ValidaDatas(EntidadeId, DataInicio, DataFinal, false);
            LoadEstabelecimentos();
            LoadMovimentos();
            LoadContadores();
            LoadApuracaoPeriodoResumo();
            LoadInventarioFiscalInicial();
            LoadInventarioFiscalFinal();
            Cnae();
        }

        /// <summary>
        /// Reads the inventory identified by InventarioIniId; the final inventory below uses
        /// InventarioId instead.
        /// </summary>
        private void LoadInventarioFiscalInicial()
        {
            InventarioItensInicial =
                _inventarioFiscalItemRepository.GetById(InventarioIniId);
        }
        private void LoadInventarioFiscalFinal()
        {
            InventarioFiscalItemsFinal =
                _inventarioFiscalItemRepository.GetById(InventarioId);
        }

        private void LoadEntidade()
        {
            this.Entidade = DBTaxOne.GetByKey<Entidade>(EntidadeId, "Entidade");
        }

        /// <summary>
        /// The tax type 1 summary is loaded first because its PeriodoApuracao keys both the detail
        /// query and the adjustment-movement query that follow, so it has to come back non-null for
        /// those lines to run.
        /// </summary>
        private void LoadApuracaoPeriodoResumo()
        {
            ResumoApuracaoIcms = GetResumoApuracaoByTax(1);

            ResumoApuracaoIcmsDetalhe =
                DBTaxOne.GetAll<ApuracaoPeriodoDetalhe>(
                    new KeyValuePair<string, object>(ApuracaoPeriodoDetalhe.FieldsName.PeriodoApuracaoId,
                        ResumoApuracaoIcms.PeriodoApuracao));

            ResumoApuracaoIcmsSt = GetResumoApuracaoByTaxList(3);

            AjusteApuracaoIcms = DBTaxOne.GetAll<AjusteApuracaoMovimento>(
                new KeyValuePair<string, object>(AjusteApuracaoMovimento.FieldsName.PeriodoApuracao,
                    ResumoApuracaoIcms
                        .PeriodoApuracao));

            // These two lists are read without any filter, unlike the period-keyed queries around
            // them.
            AjusteApuracao = DBTaxOne.GetAll<AjusteApuracao>();
            if (AjusteApuracaoUfs == null)
            {
                AjusteApuracaoUfs = new List<AjusteApuracaoUF>();
            }

            if (ApuracaoGiaTocantins == null)
            {
                ApuracaoGiaTocantins = new List<ApuracaoGiaTo>();
            }

            // This assignment replaces whatever list the null check above left in place.
            ApuracaoGiaTocantins = DBTaxOne.GetAll<ApuracaoGiaTo>();
            // For each adjustment movement, the UF rows linked to its AjusteApuracao id are
            // appended. For example, two movements with two and zero matching rows add two entries
            // in total.
            foreach (var ajuste in AjusteApuracaoIcms)
            {
                var ufs = DBTaxOne.GetAll<AjusteApuracaoUF>(new KeyValuePair<string, object>(
                    AjusteApuracaoUF.FieldsName.AjusteApuracaoID,
                    ajuste.AjusteApuracao));

                if (!ufs.IsEmpty())
                {
                    AjusteApuracaoUfs.AddRange(ufs);
                }
            }
        }

        /// <summary>
        /// Looks up the establishment for EntidadeId and asks for a single summary of the given tax
        /// type between DataInicio and DataFinal; the list variant below takes the same steps but
        /// returns every matching summary.
        /// </summary>
        private ApuracaoPeriodoResumo GetResumoApuracaoByTax(int tipoImposto)
        {
            var estabelecimentoRepositorio = new EstabelecimentoRepositorio();

            var estabelecimento = estabelecimentoRepositorio.GetByKey(EntidadeId);

            return _apuracaoResumoRepository.GetResumoApuracaoByTax(estabelecimento, tipoImposto,
                 DataInicio, DataFinal);
        }

        private List<ApuracaoPeriodoResumo> GetResumoApuracaoByTaxList(int tipoImposto)
        {
            var estabelecimentoRepositorio = new EstabelecimentoRepositorio();

            var estabelecimento = estabelecimentoRepositorio.GetByKey(EntidadeId);

            return _apuracaoResumoRepository.GetApuracaoPeriodoResumosByTaxList(estabelecimento, tipoImposto,
                 DataInicio, DataFinal);
        }

        /// <summary>
        /// The entity's own establishment goes in first, followed by each establishment returned by
        /// GetByMatriz for the same id; all are appended to any existing list.
        /// </summary>
        private void LoadEstabelecimentos()
        {
            if (Estabelecimentos == null)
            {
                Estabelecimentos = new List<Estabelecimento>();
            }
            var estabelecimento = _estabelecimentoRepositorio.GetByKey(EntidadeId);
            if (estabelecimento == null)
            {
                throw new Exception("Não foi encontrado nenhum establecimento");
            }

            Estabelecimentos.Add(estabelecimento);

            // Each establishment returned for EntidadeId as matriz is appended after it, in
            // repository order.
            foreach (var est in _estabelecimentoRepositorio.GetByMatriz(EntidadeId))
            {
                Estabelecimentos.Add(est);
            }
        }
        /// <summary>
        /// Entries and then exits for the period are appended, and the excluded situations and
        /// models are filtered out only after both are loaded.
        /// </summary>
        private void LoadMovimentos()
        {
            if (Movimentos.IsEmpty())
            {
                Movimentos = new List<Movimento>();
            }
            AddMovimenteIfNotNull(IndicadorOperacaoEnum.Entrada);
            AddMovimenteIfNotNull(IndicadorOperacaoEnum.Saida);
            RemoverMovimentos();
        }

        private void RemoverMovimentos()
        {
           // Movements are removed when Situacao is one of these codes or Model is "99". For
           // example, Situacao "00" with Model "55" is kept, while Situacao "03" is removed
           // whatever its model.
           var situacoesNaoInclusasNaGia = new string[] { "02","03","04","05"};

            Movimentos.RemoveAll(c => situacoesNaoInclusasNaGia.Contains(c.Situacao) || c.Model == "99");

        }

        private void AddMovimenteIfNotNull(IndicadorOperacaoEnum operacao)
        {

            // Runs one query per operation over the same date range; an empty result adds nothing.
            var movimentos = _movimentoRepository.GetAll(EntidadeId, operacao, DataInicio, DataFinal);
            if (!movimentos.IsEmpty())
            {
                Movimentos.AddRange(movimentos);
            }
        }

        /// <summary>
        /// Only the first accountant and the first responsible returned are kept. A missing one
        /// throws, and the message is built from Entidade, so LoadEntidade has to have run first.
        /// </summary>
        private void LoadContadores()
        {
            var contador = _estabelecimentoRepositorio.GetContadoresByEstabelecimento(EntidadeId)
                .FirstOrDefault();
            if (contador == null)
            {
                throw new Exception($"Não há nenhum contador cadastrado na Entidade : {Entidade.ID}-{Entidade.NomeFantasia}");
            }
            Contabilista = contador;
            var responsavel = _estabelecimentoRepositorio.GetResponsaveisByEstabeleciomento(EntidadeId)
                .FirstOrDefault();
            if (responsavel is null)
            {
                throw new Exception($"Não há nenhum responsável cadastrado na Entidade : {Entidade.ID}-{Entidade.NomeFantasia}");
            }
            Responsavel = responsavel;
        }
    }
}
