/*
 * Holds the filter settings for a DES run (entity, date range, declaration type, cancelled-note
 * flag) and the data loaded from them. CarregarMovimento runs three steps in order: entity, then
 * movements, then documents. The last step reads the Movimentos list filled by the second, so the
 * order matters. Movements come from the repository, filtered to the service models listed here.
 * Documents are looked up once per DocEntry and ObjType pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DES.DesCuritibaPr.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.Dominio.ConfiguracoesGerais.Entidades;
using GaldeZa.Dominio.Nfse.NotaFiscalDeServicos;
using GaldeZa.Ecf.UI;

namespace GaldeZa.DI.DES.DESBlumenauSC.Configuracao
{
    public class DesScStore : IDesScStore
    {
        private readonly ITodasAsEntidades _todasAsEntidades;
        private readonly ITodosOsDoc _todosOsDocumentos;
        private readonly IMovimentoRepository _movimentoRepository;
        /// <summary>
        /// Every movement query is narrowed to these models before any other filtering.
        /// </summary>
        private static string[] ModelosServico = {"2D", "99", "RP"};

        public List<Movimento> Movimentos { get; set; }
        public Entidade Entidade { get; set; }
        public List<Doc> MovimentoNfse { get; set; }
        public bool DesconsiderarNotasCanceladas { get; set; }
        public TipoDeclaracaoServicoEnum TipoDeclaracaoServico { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFinal { get; set; }
        public int EntidadeId { get; set; }

        public DesScStore(IMovimentoRepository movimentoRepository = null)
        {
            // Both dependencies come from this.Resolve when the store is created.
            _todasAsEntidades = this.Resolve<ITodasAsEntidades>();
            _todosOsDocumentos = this.Resolve<ITodosOsDoc>();
            // A repository can be passed in; when none is given, a MovimentoRepositorio is
            // created.
            _movimentoRepository = movimentoRepository ?? new MovimentoRepositorio();
        }

        /// <summary>
        /// EntidadeId, DataInicio, DataFinal and TipoDeclaracaoServico must be set before this
        /// call, because every load step reads them.
        /// </summary>
        public void CarregarMovimento()
        {
            LoadEntiddade();
            LoadMovimentos();
            LoadMovimentoNfse();
        }

        private void LoadMovimentos()
        {
            // A new list is created only when IsEmpty reports the current one empty; otherwise the
            // loaded movements are appended to what is already there.
            if (Movimentos.IsEmpty())
            {
                Movimentos = new List<Movimento>();
            }

            // A type outside these three cases adds no movements.
            switch (TipoDeclaracaoServico)
            {
                case TipoDeclaracaoServicoEnum.ServicosPrestados:
                    AddMovimenteIfNotNull(IndicadorOperacaoEnum.Saida);
                    break;
                case TipoDeclaracaoServicoEnum.ServicosTomadosExcetoBlumenau:
                    AddMovimenteIfNotNull(IndicadorOperacaoEnum.Entrada);
                    break;
                case TipoDeclaracaoServicoEnum.ServicosPrestadosETomadosExectoBlumenau:
                    AddMovimenteIfNotNull(IndicadorOperacaoEnum.Saida);
                    AddMovimenteIfNotNull(IndicadorOperacaoEnum.Entrada);
                    break;
            }
        }

        private void AddMovimenteIfNotNull(IndicadorOperacaoEnum operacao)
        {
            var movimento = _movimentoRepository
                .GetAll(EntidadeId, operacao, DataInicio, DataFinal)
                .SomenteModelos(ModelosServico);

            // Cancelled notes are removed only from outgoing movements (provided services) and
            // only when the flag is set; incoming movements keep them.
            if (!movimento.IsEmpty() && operacao == IndicadorOperacaoEnum.Saida && DesconsiderarNotasCanceladas)
            {
                movimento = movimento.SomenteNaoCancelados().ToList();
            }

            if (!movimento.IsEmpty())
            {
                Movimentos.AddRange(movimento);
            }
        }

        private void LoadMovimentoNfse()
        {
            if (MovimentoNfse.IsEmpty())
            {
                MovimentoNfse = new List<Doc>();
            }

            // Grouping by DocEntry and ObjType fetches each document once: three movement lines of
            // one document lead to a single ObterPor call.
            var grupo = Movimentos.GroupBy(x => new {x.DocEntry, x.ObjType});

            foreach (var item in grupo)
            {
                var doc = _todosOsDocumentos.ObterPor(EntidadeId, item.Key.DocEntry, item.Key.ObjType);
                // A document the lookup cannot find is skipped, so MovimentoNfse can hold fewer
                // entries than there are groups.
                if (doc != null)
                {
                    MovimentoNfse.Add(doc);
                }
            }
        }

        private void LoadEntiddade()
        {
            Entidade = _todasAsEntidades.ObterPorId(EntidadeId);
        }
    }
}
