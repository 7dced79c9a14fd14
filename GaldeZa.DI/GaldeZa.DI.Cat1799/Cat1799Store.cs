/*
 * Gathers what one establishment needs for a period: the establishment, stock items, fiscal
 * movements, Z reductions with their ECF equipment, and opening balances. LoadMoviment runs the
 * steps in an order later steps depend on: the establishment is read first because most steps use
 * its code, ignored deposits and items are read before movements because movements are filtered
 * against both, opening balances follow movements because they are kept by matching them, and
 * items without movement are pruned last so items with only an opening balance survive. Results
 * are left on the public properties.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using TaxOne.Tipos;
using System;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.Cat1799
{
    public class Cat1799Store : ICat1799Store
    {
        public int EntidadeId { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFinal { get; set; }
        public List<Movimento> Movimentos { get; set; }
        public Estabelecimento Estabelecimento { get; set; }
        public List<Item> Items { get; set; }
        public List<EquipamentoEcf> EquipamentosEcfs { get; set; }
        public List<ReducaoZ> ReducoesZ { get;set; }
        public List<DepositosIgnoradosInventario> DepositosIgnorados { get; set; }
        
        private readonly IReducaoZRepository _reducaoZRepository = new ReducaoZRepositorio();
        private readonly IEstabelecimentoRepository _estabelecimentoRepositorio = new EstabelecimentoRepositorio();
        private readonly IMovimentoRepository _movimentoRepository = new MovimentoRepositorio();
        private readonly IItemRepository _itemRepository = new ItemRepository();
        private readonly IEquipamentoRepository _equipamentoRepository = new EquipamentoRepository();
        private readonly ILog _log = LogFactory.GetLog<Bloco>();

        public void LoadMoviment()
        {
            _log.InfoFormat("Inicio de Leitura do Movimento do Arquivo");
         
               
            // Throws when the entity id has no establishment, so the steps below can use
            // Estabelecimento.Codigo.
            LoadEstabelecimentos();
            ValidaDatasMagneticos.ValidaDatas(EntidadeId, DataInicio, DataFinal, false);            
            LoadDepositosIgnorados();
            LoadItems();
            LoadMovimentos();
            LoadReduzoesZ();
            LoadSaldosIniciais();
            RemoverItensSemMovimento();

            _log.InfoFormat("Fim de Leitura do Movimento do Arquivo");            
        }
        private void LoadSaldosIniciais()
        {
            _log.InfoFormat("Inicio da leitura dos saldos iniciais.");
            if (Estabelecimento == null) return;
            var cat1799SaldoInicialService = new Cat1799SaldoInicialService(Estabelecimento.Codigo, Items, DataInicio, DataFinal);
            List<Movimento> saldos = cat1799SaldoInicialService.GetMovimentoSaldoIinicial();

            // Movements are grouped by entity and item so each opening balance can be matched to
            // existing movement.
            var movimentoAgrupad = Movimentos.AsParallel().GroupBy(c => new { c.Entidade, c.Item }).ToArray();

            #region Predicados

            Func<Movimento, bool> saldoInicialContidoEmMovimento = item => movimentoAgrupad.Any(m => m.Key.Entidade == item.Entidade && m.Key.Item == item.Item);
            Func<Movimento, bool> comSaldo = item => item.Qtd > 0;

            #endregion Predicados

            // An opening balance is kept when its entity and item already have movement or when
            // its quantity is positive; zero placeholders for items with no movement are dropped.
            var movimento = saldos.AsParallel().Where(item => saldoInicialContidoEmMovimento(item) || comSaldo(item));

            if (saldos.Any())
            {
                Movimentos.AddRange(movimento);
            }
            _log.InfoFormat("Fim da leitura dos saldos iniciais.");
        }

        private void LoadDepositosIgnorados()
        {
            _log.InfoFormat("Inicio de Leitura de Depósitos Ignorados");

            // Filters the ignored deposits by the establishment's code.
            DepositosIgnorados = DBTaxOne.GetAll<DepositosIgnoradosInventario>(
                new KeyValuePair<string, object>(DepositosIgnoradosInventario.FieldsName.EntidadeId, Estabelecimento.Codigo)                
                );
          
            _log.InfoFormat("Fim de Leitura de Depósitos Ignorados");
        }

        private void LoadEstabelecimentos()
        {
            _log.InfoFormat("Inicio da leitura dos estabelecimentos.");
            Estabelecimento = _estabelecimentoRepositorio.GetByKey(EntidadeId);

            if (Estabelecimento == null) throw new Exception("Não foi encontrado nenhum establecimento");

            _log.InfoFormat("Fim do leitura dos estabelecimentos.");
        }

        private void LoadItems()
        {
            _log.InfoFormat("Inicio da leitura dos Itens.");
            if (Items == null)
            {
                Items = new List<Item>();
            }

            var itens = _itemRepository.GetItensDeEstoque(Estabelecimento.Codigo);

            // For establishments kept by their head office, each item is re-tagged with the
            // consolidating establishment, which is the entity RemoverItensSemMovimento later
            // matches against.
            if (Estabelecimento.EscrituracaoMatriz)
            {
                itens.ForEach(c => c.EstabelecimentoId = Estabelecimento.MatrizConsolidadora);
            }

            if (itens != null)
            {
                Items.AddRange(itens);
            }

            _log.InfoFormat("Fim da leitura dos Itens.");
        }

        private void RemoverItensSemMovimento()
        {
            _log.InfoFormat("Removemento itens sem movimento.");
            var movimentoAgrupad = Movimentos.AsParallel().GroupBy(c => new { c.Entidade, c.Item })
           .ToArray();

            #region Predicados

            // An item survives when some movement has the item's establishment as entity and its
            // code as item.
            Func<Item, bool> itemQueEstaNoMovimento = item => movimentoAgrupad.Any(m => m.Key.Entidade == item.EstabelecimentoId && m.Key.Item == item.Codigo);

            #endregion Predicados

            var itens = Items.AsParallel().Where(item => itemQueEstaNoMovimento(item));

            Items = itens.ToList();
            _log.InfoFormat("Fim da leitura dos itens.");
            
        }

        private void LoadReduzoesZ()
        {
            _log.InfoFormat("Inicio da leitura das reduções Z.");
            ReducoesZ = _reducaoZRepository.GetByPeriodo(DataInicio, DataFinal).ToList();

            // Each equipment id is fetched once, and only equipment belonging to this
            // establishment is kept.
            EquipamentosEcfs = ReducoesZ.GroupBy(c => c.EquipamentoId)
                                .Select(c => _equipamentoRepository.GetById(c.Key))
                                .Where(c => Estabelecimento.Codigo == c.EstabelecimentoId)
                                .ToList();

            _log.InfoFormat("Removento itens da redução Z sem movimento.");

            // Drops every reduction whose equipment was not kept above.
            ReducoesZ.RemoveAll(r =>
                EquipamentosEcfs.All(e => e.Codigo != r.EquipamentoId))
                ;
            _log.InfoFormat("Fim da leitura das reduções Z.");

        }

        private void LoadMovimentos()
        {
            _log.InfoFormat("Inicio da leitura das movimentações.");

            if (Movimentos.IsEmpty())
            {
                Movimentos = new List<Movimento>();
            }

            AddMovimenteIfNotNull(Estabelecimento, IndicadorOperacaoEnum.Entrada);
            AddMovimenteIfNotNull(Estabelecimento, IndicadorOperacaoEnum.Saida);

            _log.InfoFormat($"Inicio da remoção dos documentos. Movimentos [{Movimentos.Count}]");

            // Removes movements whose deposit and entity match an ignored deposit entry.
            Movimentos = Movimentos.AsParallel().Where(m => !DepositosIgnorados.Any(d => d.WhsCode == m.Deposito && d.EntidadeId == m.Entidade)).ToList();

            // The join keeps only movements whose item code is in Items, ignoring entity; an item
            // code appearing twice in Items would yield the movement twice.
            var movimentos = Items.AsParallel().Join(
                     Movimentos.AsParallel(),
                     item => item.Codigo,
                     movimento => movimento.Item,
                     (item, movimento) => movimento);

            Movimentos = movimentos.ToList();

            _log.InfoFormat($"Fim da leitura das movimentações. Movimentos [{Movimentos.Count}]");
        }

        private void AddMovimenteIfNotNull(Estabelecimento estabelecimento, IndicadorOperacaoEnum operacao)
        {
            // Reads one operation direction for the period and passes it through
            // SomenteNaoCancelados for both entries and exits before appending.
            var movimentos = _movimentoRepository.GetAll(estabelecimento.Codigo, operacao, DataInicio, DataFinal);

            if (operacao == IndicadorOperacaoEnum.Saida)
                movimentos = new List<Movimento>(movimentos.SomenteNaoCancelados());

            if (operacao == IndicadorOperacaoEnum.Entrada)
                movimentos = new List<Movimento>(movimentos.SomenteNaoCancelados());

            if (!movimentos.IsEmpty())
            {
                Movimentos.AddRange(movimentos);
            }
        }
    }
}
