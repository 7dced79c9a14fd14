/*
 * Holds the parameters of one DMS run and loads its data. The caller sets EntidadeId, DataInicial
 * and DataFinal, then calls LoadMovimento. That loads the entity by id, adds the incoming and
 * outgoing movements of model "99" in the date range, and finally runs the date check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Repositories;
using TaxOne.Tipos;

namespace GaldeZa.DI.DMS
{
    public class StoreDms : IStoreDms
    {
        private readonly IMovimentoRepository _movimentoRepository;

        /// <summary>
        /// With no repository given, a MovimentoRepositorio is created.
        /// </summary>
        public StoreDms(IMovimentoRepository movimentoRepository = null)
        {
            _movimentoRepository = movimentoRepository ?? new MovimentoRepositorio();
        }

        public int EntidadeId { get; set; }
        public Entidade Entidade { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public DateTime DataReferencia { get; set; }
        public TipoServicoPrestadoEnum TipoServicoPrestadoId { get; set; }
        public List<Movimento> Movimentos { get; set; }
        public List<ReducaoZ> ReducoesZ { get; set; }
        public List<EquipamentoEcf> EquipamentosEcfs { get; set; }
        public bool SimlesNacional { get; set; }

        /// <summary>
        /// The entity and movements are loaded before ValidaDatas runs, so the check always comes
        /// last.
        /// </summary>
        public void LoadMovimento()
        {
            LoadEntidades();
            LoadMovimentos();

            ValidaDatasMagneticos.ValidaDatas(EntidadeId, DataInicial, DataFinal);
        }

        private void LoadEntidades()
        {
            Entidade = DBTaxOne.GetByKey<Entidade>(EntidadeId, "Entidade");
        }

        private void LoadMovimentos()
        {
            // A new list is made only when Movimentos has no items. Otherwise the loaded movements
            // are added after the ones already there.
            if (Movimentos.IsEmpty())
            {
                Movimentos = new List<Movimento>();
            }

            // Incoming movements are added before outgoing ones, which sets their order in
            // Movimentos.
            AddMovimentIfNotNull(IndicadorOperacaoEnum.Entrada);
            AddMovimentIfNotNull(IndicadorOperacaoEnum.Saida);
        }

        private void AddMovimentIfNotNull(IndicadorOperacaoEnum operacao)
        {
            // Only movements whose Model is "99" are kept from the repository result for this
            // operation and date range.
            var movimentsEntrada = _movimentoRepository
                .GetAll(EntidadeId, operacao, DataInicial, DataFinal)
                .Where(c => c.Model == "99").ToList();

            // Nothing is added when the filter leaves no movements.
            if (!movimentsEntrada.IsEmpty())
            {
                Movimentos.AddRange(movimentsEntrada);
            }
        }
    }
}
