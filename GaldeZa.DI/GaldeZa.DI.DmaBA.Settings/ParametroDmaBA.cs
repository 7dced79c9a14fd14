/*
 * Holds the input data for a DMA-BA return for one establishment and period. The caller sets
 * EntidadeId, DataInicio, DataFinal and the two inventory ids, then calls LoadMovimento, which
 * validates the dates and fills the remaining collections from repositories. LoadMovimento
 * replaces these collections on each call. Inventario, the flags and the other dates are only
 * carried as set by the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.SpedFiscal;

namespace GaldeZa.DI.DmaBA.Settings
{
    /// <summary>
    /// Os dados da DMA-BA de um estabelecimento no período (o que DmaBaArquivo e os registros leem):
    /// LoadMovimento carrega o estabelecimento, os seus contabilistas, os movimentos de entrada e saída,
    /// os resumos da apuração do ICMS e do ICMS-ST com os ajustes e os itens dos inventários escolhidos.
    /// </summary>
    public class ParametroDmaBA : IParametroDmaBA
    {
        /// <summary>
        /// Each instance creates its own repositories, with no way to pass them in.
        /// </summary>
        private readonly IEstabelecimentoRepository _estabelecimentoRepositorio = new EstabelecimentoRepositorio();
        private readonly IMovimentoRepository _movimentoRepository = new MovimentoRepositorio();
        private readonly IApuracaoResumoRepository _apuracaoResumoRepository = new ApuracaoResumoRepository();
        private readonly IInventarioFiscalItemRepository _inventarioFiscalItemRepository = new InventarioFiscalItemRepository();

        public int EntidadeId { get; set; }
        public Estabelecimento Estabelecimento { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFinal { get; set; }
        public List<Movimento> Movimentos { get; set; }
        public IList<Contabilista> Contabilistas { get; set; }
        public ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }
        public List<ApuracaoPeriodoResumo> ResumoApuracaoIcmsSt { get; set; }
        public List<AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; }
        public List<InventarioFiscalItem> InventarioItensInicial { get; set; }
        public List<InventarioFiscalItem> InventarioItensFinal { get; set; }
        public List<InventarioFiscal> Inventario { get; set; }
        public int Retificadora { get; set; }
        public MotivoPreenchimentoDmaEnum MotivoPreenchimento { get; set; }
        public ObrigacaoPreenchimentoDmaEnum InformacoesContribuinte { get; set; }
        public DateTime EncerramentoBalanco { get; set; }
        public DateTime DataReferencia { get; set; }
        public int InventarioFiscalIdInicial { get; set; }
        public int InventarioFiscalIdFinal { get; set; }
        public StatusEstoqueDmaEnum StatusEstoque { get; set; }
        /// <summary>
        /// Starts as an empty list rather than null, so items can be added without a null check.
        /// LoadMovimento does not touch it.
        /// </summary>
        public List<int> OutrasSaidasDentroEstadoParaIgnorar { get; set; } = new List<int>();

        public void LoadMovimento()
        {
            // The dates are validated before any data is loaded.
            ValidaDatasMagneticos.ValidaDatas(EntidadeId, DataInicio, DataFinal, false);

            // The establishment must be found: its Codigo drives the movement query, and the
            // object itself is passed to the summary queries.
            Estabelecimento = _estabelecimentoRepositorio.GetByKey(EntidadeId);
            Contabilistas = _estabelecimentoRepositorio.ObteTodosOsResponsaveisDoEstabelecimento(EntidadeId).ToList();

            // A new list on each call, so calling LoadMovimento again does not stack the results.
            // Entries come first, then exits, and cancelled movements are left out.
            Movimentos = new List<Movimento>();
            foreach (var operacao in new[] { IndicadorOperacaoEnum.Entrada, IndicadorOperacaoEnum.Saida })
            {
                Movimentos.AddRange(_movimentoRepository.GetAll(Estabelecimento.Codigo, operacao, DataInicio, DataFinal).SomenteNaoCancelados());
            }

            // The two summary queries pass the tax codes 1 and 3. The first query returns one
            // summary, while the second returns a list.
            ResumoApuracaoIcms = _apuracaoResumoRepository.GetResumoApuracaoByTax(Estabelecimento, 1, DataInicio, DataFinal);
            ResumoApuracaoIcmsSt = _apuracaoResumoRepository.GetApuracaoPeriodoResumosByTaxList(Estabelecimento, 3, DataInicio, DataFinal);
            // The adjustments are filtered by the PeriodoApuracao of the single summary, so that
            // query must have returned an object first.
            AjusteApuracaoIcms = DBTaxOne.GetAll<AjusteApuracaoMovimento>(
                new KeyValuePair<string, object>(AjusteApuracaoMovimento.FieldsName.PeriodoApuracao, ResumoApuracaoIcms.PeriodoApuracao));

            // Loads the items of the two inventories whose ids the caller set. An id that was not
            // set stays at its default of 0.
            InventarioItensInicial = _inventarioFiscalItemRepository.GetById(InventarioFiscalIdInicial);
            InventarioItensFinal = _inventarioFiscalItemRepository.GetById(InventarioFiscalIdFinal);
        }
    }
}
