/*
 * Holds the data the DDS records read: one DDSRegistroA row, the establishment, its incoming
 * movements for the month of Competencia, one movement per CNPJ, and the first responsible and
 * accountant. Load fills these in a fixed order, since later steps read Estabelecimento.Codigo and
 * Movimentos set by earlier ones, so DdsId, EntidadeId and Competencia must be set before it.
 * Records that write lines update the Quantidade counters on this same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using TaxOne.Tipos;

namespace GaldeZa.DI.DDS.Layout
{
    public class DDSStore : IDdsStore
    {
        private readonly IEstabelecimentoRepository _estabelecimentoRepositorio;

        private readonly IMovimentoRepository _movimentoRepository;

        public string Layout { get; set; }
        public int EntidadeId { get; set; }
        public DateTime Competencia { get; set; }
        public Estabelecimento Estabelecimento { get; set; }
        public int DdsId { get; set; }
        public DDSRegistroA DdsRegistroA { get; set; }
        public List<Movimento> Movimentos { get; set; }
        public List<Movimento> MovimentosAgrupadosPorContribuinte { get; set; }
        public Responsavel Responsavel { get; set; }
        public Contabilista Contabilista { get; set; }
        public int QuantidadeRegistros { get; set; }
        public int QuantidadeRegistrosC { get; set; }
        public int QuantidadeRegistrosE { get; set; }
        public int QuantidadeRegistrosO { get; set; }
        public int QuantidadeRegistrosB { get; set; }

        /// <summary>
        /// Any repository left null is replaced by the default repository class, so callers may
        /// pass substitutes for either one.
        /// </summary>
        public DDSStore(IEstabelecimentoRepository estabelecimentoRepositorio = null, IMovimentoRepository movimentoRepository = null)
        {
            if (movimentoRepository == null)
                movimentoRepository = new MovimentoRepositorio();

            if (estabelecimentoRepositorio == null)
                estabelecimentoRepositorio = new EstabelecimentoRepositorio();

            _movimentoRepository = movimentoRepository;
            _estabelecimentoRepositorio = estabelecimentoRepositorio;
        }

        /// <summary>
        /// Throws when no establishment, responsible or accountant is found, and a throw stops the
        /// later steps, leaving their properties as they were.
        /// </summary>
        public void Load()
        {
            LoadDDSRegistroA();
            LoadEstabelecimentos();
            LoadMovimentos();
            LoadMovimentosAgrupadosPorContribuinte();
            LoadResponsavel();
            LoadContador();
        }
        private void LoadContador()
        {
            var contabilistaTemporario = _estabelecimentoRepositorio.GetContadoresByEstabelecimento(this.Estabelecimento.Codigo).ToList();

            if (!contabilistaTemporario.Any())
                throw new System.Exception("Não encontrado contadores configurados na(s) entidades(s)");

            // Keeps the first accountant returned; the fallback to a new Contabilista applies only
            // if that first entry is itself null.
            this.Contabilista = contabilistaTemporario.FirstOrDefault() ?? new Contabilista();

        }
        private void LoadResponsavel()
        {
            var responsaveisTemporarios = _estabelecimentoRepositorio.GetResponsaveisByEstabeleciomento(this.Estabelecimento.Codigo).ToList();

            if (!responsaveisTemporarios.Any())
                throw new System.Exception("Não encontrado responsaveis configurados na(s) entidades(s)");

            this.Responsavel = responsaveisTemporarios.FirstOrDefault() ?? new Responsavel();

        }
        private void LoadDDSRegistroA()
        {
            DdsRegistroA = DBTaxOne.GetByKey<DDSRegistroA>(this.DdsId, DDSRegistroA.FieldsName.ID);
        }
        private void LoadEstabelecimentos()
        {
            this.Estabelecimento = this._estabelecimentoRepositorio.GetByKey(this.EntidadeId);

            if (this.Estabelecimento == null)
                throw new System.Exception("Não foi encontrado nenhum estabelecimento");
        }
        private void LoadMovimentos()
        {
            // Movimentos is replaced by a new list only when IsEmpty reports it empty; otherwise
            // new movements are appended to what it already holds.
            if (this.Movimentos.IsEmpty())
                this.Movimentos = new List<Movimento>();

            AddMovimentIfNotNull(this.Estabelecimento, IndicadorOperacaoEnum.Entrada);
        }


        private void LoadMovimentosAgrupadosPorContribuinte()
        {
            if (this.MovimentosAgrupadosPorContribuinte.IsEmpty())
                this.MovimentosAgrupadosPorContribuinte = new List<Movimento>();

            // For each distinct Cnpj, takes the first movement with that Cnpj in list order; three
            // movements with CNPJs X, Y, X give two entries: the first X and the Y.
            var lstGroupByCnpj = this.Movimentos.GroupBy(c => c.Cnpj).ToList();

            foreach (var movimento in lstGroupByCnpj)
            {
                var movimentoAgrupadoPorContribuinte = this.Movimentos.Where(c => c.Cnpj == movimento.Key).FirstOrDefault();

                this.MovimentosAgrupadosPorContribuinte.Add(movimentoAgrupadoPorContribuinte);
            }

            // Filters Movimentos again; the grouped list was built from it before this call and is
            // not touched by the filter.
            this.RemoverMovimentos();
        }

        private void AddMovimentIfNotNull(Estabelecimento estabelecimento, IndicadorOperacaoEnum operacao)
        {
            var competencia = Competencia;
            // The range spans the whole month of Competencia: a February in a leap year runs from
            // day 1 to day 29.
            var dataInicial = new DateTime(competencia.Year, competencia.Month, 1);
            var dataFinal = new DateTime(competencia.Year, competencia.Month, DateTime.DaysInMonth(competencia.Year, competencia.Month));

            // LoadMovimentos passes Entrada, so only movements of that operation are requested.
            var movimentos = this._movimentoRepository.GetAll(estabelecimento.Codigo, operacao, dataInicial, dataFinal);
            if (!movimentos.IsEmpty())
                this.Movimentos.AddRange(movimentos);

            RemoverMovimentos();
        }

        private void RemoverMovimentos()
        {
            var modelosNaoEscrituraveisDes =
                new string[] { "03", "3A", "3B", "99", "RP", "67" };

            // Keeps only the movements whose Model is one of the six listed codes and drops every
            // other one, in place.
            this.Movimentos.RemoveAll((c) => !modelosNaoEscrituraveisDes.Contains(c.Model));
        }
    }
}
