/*
 * Gathers what a GIA RJ file needs for one entity and period. After the caller sets EntidadeId,
 * DataInicio and DataFinal, LoadMovimento loads the entity and validates the dates. It then fills
 * Estabelecimentos, Movimentos, Contabilistas, Responsavel, and the Icms and IcmsSt summaries with
 * their adjustments. The order matters: the adjustment step reads the Icms summary's period and
 * loops over the establishments loaded before it. Repositories can be injected and default to
 * concrete ones when null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using TaxOne.Tipos;

namespace GaldeZa.DI.GIA.GiaRJ.Settings
{
    public class StoreGiaRj : IGiaRjStore
    {

        private readonly IEstabelecimentoRepository _estabelecimentoRepositorio;
        private readonly IMovimentoRepository _movimentoRepository;
        private readonly IApuracaoResumoRepository _apuracaoResumoRepository;

        public int EntidadeId { get; set; }
        public List<Estabelecimento> Estabelecimentos { get; set; }
        public Entidade Entidade { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFinal { get; set; }
        public List<Movimento> Movimentos { get; set; }

        public Contabilista Contabilistas { get; set; }
        public Responsavel Responsavel { get; set; }

        public Apuracao.ApuracaoPeriodoResumo ResumoApuracaoIcmsSt { get; set; }
        public Apuracao.ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }
        public List<ApuracaoAjustes.AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; }
        public List<ApuracaoAjustes.AjusteApuracaoUF> AjusteApuracaoUfs { get; set; }
        public List<ApuracaoAjustes.ApuracaoGiaRj> ApuracaoGiaRio { get; set; }

        public StoreGiaRj(IEstabelecimentoRepository estabelecimentoRepositorio = null,
            IMovimentoRepository movimentoRepository = null,
            IApuracaoResumoRepository apuracaoResumoRepository = null)
        {
            // Each null argument is replaced by a default repository, so the parameterless form
            // works without setup.
            _estabelecimentoRepositorio = estabelecimentoRepositorio ?? new EstabelecimentoRepositorio();
            _movimentoRepository = movimentoRepository ?? new MovimentoRepositorio();
            _apuracaoResumoRepository = apuracaoResumoRepository ?? new ApuracaoResumoRepository();
        }

        public void LoadMovimento()
        {
            LoadEntidade();
            ValidaDatasMagneticos.ValidaDatas(EntidadeId, DataInicio, DataFinal, false);
            LoadEstabelecimentos();
            LoadMovimentos();
            LoadContadores();
            LoadApuracaoPeriodoResumo();

        }

        private void LoadApuracaoPeriodoResumo()
        {
            ResumoApuracaoIcms = GetResumoApuracaoByTax((int)TributosEnum.Icms);
            ResumoApuracaoIcmsSt = GetResumoApuracaoByTax((int)TributosEnum.IcmsSt);
            // Needs a non-null ResumoApuracaoIcms: its PeriodoApuracao is the filter for the
            // movement adjustments.
            AjusteApuracaoIcms = DBTaxOne.GetAll<ApuracaoAjustes.AjusteApuracaoMovimento>(
                new KeyValuePair<string, object>(ApuracaoAjustes.AjusteApuracaoMovimento.FieldsName.PeriodoApuracao, ResumoApuracaoIcms.PeriodoApuracao));

            foreach (var exitemEstabeleciomento in Estabelecimentos)
            {
                AjusteApuracaoUfs = DBTaxOne.GetAll<ApuracaoAjustes.AjusteApuracaoUF>(
                    new KeyValuePair<string, object>(ApuracaoAjustes.AjusteApuracaoUF.FieldsName.UF, exitemEstabeleciomento.UF));

            }
            // If no query ran or it returned null, an empty list is used instead; ApuracaoGiaRio
            // gets the same fallback.
            if (AjusteApuracaoUfs == null)
                AjusteApuracaoUfs = new List<ApuracaoAjustes.AjusteApuracaoUF>();

            ApuracaoGiaRio = DBTaxOne.GetAll<ApuracaoAjustes.ApuracaoGiaRj>();

            if (ApuracaoGiaRio == null)
                ApuracaoGiaRio = new List<ApuracaoAjustes.ApuracaoGiaRj>();
        }

        private Apuracao.ApuracaoPeriodoResumo GetResumoApuracaoByTax(int tipoImposto)
        {
            var repo = new EstabelecimentoRepositorio();
            var estabelecimento = repo.GetByKey(EntidadeId);
            return _apuracaoResumoRepository.GetResumoApuracaoByTax(estabelecimento, tipoImposto, DataInicio, DataFinal);
        }

        private void LoadContadores()
        {
            var contabilistas = _estabelecimentoRepositorio.GetContadoresByEstabelecimento(EntidadeId).ToList();
            var responsaveis = _estabelecimentoRepositorio.GetResponsaveisByEstabeleciomento(EntidadeId).ToList();

            // Having no Contabilista is fatal, but a missing Responsavel falls back to an empty
            // instance; only the first of each is kept.
            if (!contabilistas.Any())
                throw new Exception("Não encontrado contadores configurados na(s) entidades(s)");

            Contabilistas = contabilistas.FirstOrDefault() ?? new Contabilista();
            Responsavel = responsaveis.FirstOrDefault() ?? new Responsavel();
        }

        private void LoadMovimentos()
        {
            // When IsEmpty reports true a fresh list is made; otherwise the existing movements
            // stay and the new ones are appended.
            if (Movimentos.IsEmpty())
                Movimentos = new List<Movimento>();

            // Entrada movements are added before Saida ones, and filtering runs only after both
            // are in.
            AddMovimenteIfNotNull(IndicadorOperacaoEnum.Entrada);
            AddMovimenteIfNotNull(IndicadorOperacaoEnum.Saida);
            RemoverMovimentos();
        }

        private void RemoverMovimentos()
        {
            // Drops any movement whose Situacao is in the first set or whose Model is in the
            // second; a Model of "99", for example, is removed whatever its Situacao.
            var situacoesNaoInclusasNaGia = new[] {"02", "03", "04", "05" };
            var modelosNaoEscrituraveisGia = new[] { "03", "3A", "3B", "99" };

            Movimentos.RemoveAll(c => situacoesNaoInclusasNaGia.Contains(c.Situacao) || modelosNaoEscrituraveisGia.Contains(c.Model));

        }


        private void AddMovimenteIfNotNull(IndicadorOperacaoEnum operacao)
        {
            var _movimentosSaida = _movimentoRepository.GetAll(EntidadeId, operacao, DataInicio, DataFinal);

            // A repository result that IsEmpty is skipped, so AddRange never receives it.
            if (!_movimentosSaida.IsEmpty())
                Movimentos.AddRange(_movimentosSaida);
        }

        private void LoadEstabelecimentos()
        {
            // Establishments are appended, not replaced. The entity itself is looked up by
            // EntidadeId and added, so on a first load it is the single establishment.
            if (Estabelecimentos == null)
                Estabelecimentos = new List<Estabelecimento>();

            var entidade = _estabelecimentoRepositorio.GetByKey(EntidadeId);

            Estabelecimentos.Add(entidade);
        }

        private void LoadEntidade()
        {
            Entidade = DBTaxOne.GetByKey<Entidade>(EntidadeId);
        }
    }
}
