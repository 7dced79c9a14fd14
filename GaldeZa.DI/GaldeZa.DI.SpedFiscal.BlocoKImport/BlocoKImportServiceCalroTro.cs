/*
 * Builds and saves a Block K period for one entity and date range from the production movements
 * that MovimentoProducaoRepositorioCalroTro reads. Import first finds or creates the period. It
 * then turns the repository's stock balances into escriturated-stock records. Unless only stock is
 * requested, it also maps disassembly orders, own production orders, third-party production orders
 * and the repository's K270 corrections. The period is saved once at the end, and records are only
 * appended to its collections, never removed.
 */
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using TaxOne.Tipos;
using GaldeZa.DI.Apuracao;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport
{
    /// <summary>
    /// State lives in fields that each Import call overwrites, so one instance holds only the data
    /// of its latest run.
    /// </summary>
    public class BlocoKImportServiceCalroTro
    {
        private Entidade _entidade;

        private BlocoKPeriodo _blocoKPeriodo;

        private MovimentoProducaoRepositorioCalroTro _repositorio;


        public void Import(int entidadeId,
                             DateTime dataInicio,
                             DateTime dataFim,
                             bool somenteEstoque,
                             int blocoKPeriodoId)
        {
            _entidade = DBTaxOne.GetByKey<Entidade>(entidadeId);

            // The period must be resolved before the repository is built, because its Id is passed
            // to the repository constructor.
            _blocoKPeriodo = ObterBlocoPeriodo(entidadeId, dataInicio, dataFim);

            _repositorio = new MovimentoProducaoRepositorioCalroTro(entidadeId, dataInicio, dataFim, somenteEstoque, _blocoKPeriodo.Id);

            // Stock records are added whatever somenteEstoque says; that flag only skips the
            // production sections below.
            ObterEstoqueEscriturado(dataFim, _repositorio.EstoqueEscriturado, _blocoKPeriodo);

            if (!somenteEstoque)
            {
                List<BlocoKDesmontagemMercadoriaOrigem> desmontagens = ObterDesmontagem(_repositorio);

                if (desmontagens.Any())
                {
                    _blocoKPeriodo.DesmontagemMercadoriaOrigem.AddRange(desmontagens);
                }

                List<BlocoKItensProduzidos> itensProduzidos = GetItensProduzidos(_repositorio);

                if (itensProduzidos.Any())
                {
                    _blocoKPeriodo.ItensProduzidos.AddRange(itensProduzidos);
                }

                List<BlocoKIndTerItensProduzidos> indTerItensProduzidos = GetIndTerItensProduzidos(_repositorio);
                if (indTerItensProduzidos.Any())
                {
                    _blocoKPeriodo.IndTerItensProduzidos.AddRange(indTerItensProduzidos);
                }

                // K270 corrections come ready-made from the repository and are appended as they
                // are, without any mapping.
                if (_repositorio.BlocoKCorrecaoDeApontamentoK270s.Any())
                {
                    _blocoKPeriodo.CorrecaoDeApontamento.AddRange(_repositorio.BlocoKCorrecaoDeApontamentoK270s);
                }
            }

            // A single save stores the period together with every record added above. A period
            // that already existed was marked modified in ObterBlocoPeriodo, so this save updates
            // it.
            DBTaxOne.Save(_blocoKPeriodo);
        }

        /// <summary>
        /// Turns each disassembly origin row into a record and attaches, as destinations, every
        /// destination row with the same NumeroOP. Quantities prefer the movement column and fall
        /// back to the produced quantity: an origin with QtdSaida 0 and QtdProduzida 5 gets 5, and
        /// destinations follow the same rule with QtdEntrada. Two origin rows that share a NumeroOP
        /// each receive the full set of destinations.
        /// </summary>
        private List<BlocoKDesmontagemMercadoriaOrigem> ObterDesmontagem(MovimentoProducaoRepositorioCalroTro movimentoList)
        {
            List<BlocoKDesmontagemMercadoriaOrigem> blocoKDesmontagemMercadoriaOrigems = new List<BlocoKDesmontagemMercadoriaOrigem>();
            foreach (var item in movimentoList.DesmonstagemOrigem)
            {
                BlocoKDesmontagemMercadoriaOrigem blocoKDesmontagemMercadoriaOrigem = new BlocoKDesmontagemMercadoriaOrigem();
                blocoKDesmontagemMercadoriaOrigem.CodIndentOrdemDeServico = ConvertExtentions.To<string>((object)item.NumeroOP);
                blocoKDesmontagemMercadoriaOrigem.CodItemOrigem = item.ItemCode;
                blocoKDesmontagemMercadoriaOrigem.NomeItemOrigem = item.ItemName;
                blocoKDesmontagemMercadoriaOrigem.InicioDaOrdemDeServico = item.DataInicioOP;
                // DateTime.MinValue marks an order with no end date, so the conclusion date is
                // left unset instead of being stored as the minimum date.
                if (item.DataFimOP != DateTime.MinValue)
                {
                    blocoKDesmontagemMercadoriaOrigem.ConclusaoDaOrdemDeServico = item.DataFimOP;
                }
                blocoKDesmontagemMercadoriaOrigem.QuantidadeItem = item.QtdSaida > 0m ? item.QtdSaida : item.QtdProduzida;
                foreach (Desmonstagem item2 in movimentoList.DesmonstagemDestino.Where((Desmonstagem c) => c.NumeroOP == item.NumeroOP).ToList())
                {
                    BlocoKDesmontagemMercadoriaDestino item3 = new BlocoKDesmontagemMercadoriaDestino
                    {
                        CodItemDestino = item2.ItemCode,
                        NomeItemDestino = item2.ItemName,
                        QtdDestino = ((item2.QtdEntrada > 0m) ? item2.QtdEntrada : item2.QtdProduzida)
                    };
                    blocoKDesmontagemMercadoriaOrigem.DesmontagemMercadoriaDestino.Add(item3);
                }
                blocoKDesmontagemMercadoriaOrigems.Add(blocoKDesmontagemMercadoriaOrigem);
            }
            return blocoKDesmontagemMercadoriaOrigems;
        }

        /// <summary>
        /// Looks for a period stored for exactly this entity, start date and end date. A period
        /// that is found is marked modified so the later save updates it; otherwise a new unsaved
        /// period is created with status Aberto.
        /// </summary>
        private BlocoKPeriodo ObterBlocoPeriodo(int entidadeId, DateTime dataInicio, DateTime dataFim)
        {
            BlocoKPeriodo? blocoKPeriodo = GetBlocoKPeriodoOrNull(entidadeId, dataInicio, dataFim);

            if (blocoKPeriodo is not null)
            {
                blocoKPeriodo.SetModifyState();
            }
            else
            {
                blocoKPeriodo = DBTaxOne.CreateObject<BlocoKPeriodo>();
                blocoKPeriodo.EntidadeId = entidadeId;
                blocoKPeriodo.DataInicio = dataInicio;
                blocoKPeriodo.DataFim = dataFim;
                blocoKPeriodo.StatusEnum = StatusPeriodoEnum.Aberto;
            }
            return blocoKPeriodo;
        }

        /// <summary>
        /// Maps each repository row with a non-empty ItemCodeSaldo to an escriturated-stock record
        /// dated at the end of the range; rows without that code are dropped. Participant fields
        /// are copied as they are, apart from the participant code, which passes through NoSimbols.
        /// </summary>
        private void ObterEstoqueEscriturado(DateTime dataFim, List<MovimentoProducao> estoqueEscriturado, BlocoKPeriodo blocoKPeriodo)
        {
            var estoquesEscrituradosBloco = estoqueEscriturado.Where(c => !string.IsNullOrEmpty(c.ItemCodeSaldo)).ToList();

            foreach (var estoquesEscrituradoBloco in estoquesEscrituradosBloco)
            {
                var estoqueEscrituradoBloco = new BlocoKEstoqueEscriturado();

                estoqueEscrituradoBloco.DataEstoqueFinal = dataFim;
                estoqueEscrituradoBloco.CodigoItem = estoquesEscrituradoBloco.ItemCodeSaldo;
                // The two names are joined with a space, so a row with only a produced name gets a
                // leading space: an input name of "" and a produced name of "Bolt" give " Bolt".
                estoqueEscrituradoBloco.NomeItem = estoquesEscrituradoBloco.ItemNameInsumo + " " + estoquesEscrituradoBloco.ItemNameProduzido;
                estoqueEscrituradoBloco.QuantidadeEstoque = estoquesEscrituradoBloco.SaldoItem;
                estoqueEscrituradoBloco.IndicadorEstoqueEnum = estoquesEscrituradoBloco.IndicadorEstoque;
                estoqueEscrituradoBloco.CodigoParticipante = estoquesEscrituradoBloco.CodigoParticipante.NoSimbols();
                estoqueEscrituradoBloco.DescricaoParticipante = estoquesEscrituradoBloco.NomeParticipante;
                estoqueEscrituradoBloco.CNPJ = estoquesEscrituradoBloco.Cnpj;
                estoqueEscrituradoBloco.CPF = estoquesEscrituradoBloco.BPCPF;
                estoqueEscrituradoBloco.SUFRAMA = estoquesEscrituradoBloco.SUFRAMA;
                estoqueEscrituradoBloco.IE = estoquesEscrituradoBloco.InscricaoEstadual;
                estoqueEscrituradoBloco.UF = estoquesEscrituradoBloco.UF;
                estoqueEscrituradoBloco.PkAddres = estoquesEscrituradoBloco.PkAddres;
                estoqueEscrituradoBloco.Municipio = estoquesEscrituradoBloco.Municipio;
                estoqueEscrituradoBloco.Endereco = estoquesEscrituradoBloco.Endereco;
                estoqueEscrituradoBloco.Numero = estoquesEscrituradoBloco.Numero;
                estoqueEscrituradoBloco.Complemento = estoquesEscrituradoBloco.Complemento;
                estoqueEscrituradoBloco.Bairro = estoquesEscrituradoBloco.Bairro;
                estoqueEscrituradoBloco.Cep = estoquesEscrituradoBloco.Cep;
                estoqueEscrituradoBloco.Pais = estoquesEscrituradoBloco.Pais;
                estoqueEscrituradoBloco.CodIBGE = estoquesEscrituradoBloco.CodIBGE;
                estoqueEscrituradoBloco.BPCode = estoquesEscrituradoBloco.BPCode;

                blocoKPeriodo.EstoquesEscriturados.Add(estoqueEscrituradoBloco);
            }
        }

        /// <summary>
        /// Builds third-party production records. Rows of type Terceiros are grouped by order
        /// number, start date and end date, and each group yields one record from its first row
        /// with a non-blank produced item code. Groups with no such row are skipped. Only that
        /// row's code, name and quantity are used, so other rows in the group add nothing to the
        /// quantity.
        /// </summary>
        private List<BlocoKIndTerItensProduzidos> GetIndTerItensProduzidos(MovimentoProducaoRepositorioCalroTro movimentoList)
        {
            List<BlocoKIndTerItensProduzidos> blocoKIndTerItensProduzidos = new List<BlocoKIndTerItensProduzidos>();
            foreach (var item in from v in movimentoList.ItensProduzidos
                                 where v.TipoOp == TipoOrdemProducaoEnum.Terceiros
                                 group v by new
                                 {
                                     v.NumeroOP,
                                     v.DataInicioOP,
                                     v.DataFimOP
                                 })
            {
                MovimentoProducao itemProduzido = item.FirstOrDefault((GaldeZa.DI.Sped.Models.MovimentoProducao v) => !string.IsNullOrWhiteSpace(v.ItemCodeProduzido));
                if (itemProduzido == null)
                {
                    continue;
                }
                BlocoKIndTerItensProduzidos item2 = new BlocoKIndTerItensProduzidos();
                // The production date is the order's end date, or its start date when the end is
                // DateTime.MinValue; an order started on the 3rd with no end date is reported on
                // the 3rd.
                if (item.Key.DataFimOP != DateTime.MinValue)
                {
                    item2.DataProducao = item.Key.DataFimOP;
                }
                else
                {
                    item2.DataProducao = item.Key.DataInicioOP;
                }
                item2.CodigoItem = itemProduzido.ItemCodeProduzido;
                item2.NomeItem = itemProduzido.ItemNameProduzido;
                item2.QuantidadeProduzida = itemProduzido.QtdProduzida;
                // Consumed inputs are matched on NumeroOP alone. If one order number falls into
                // two groups because its dates differ, both records list the same inputs.
                foreach (MovimentoProducao item3 in movimentoList.ItensConsumidos.Where((MovimentoProducao v) => v.NumeroOP == itemProduzido.NumeroOP).ToList())
                {
                    BlocoKIndTerInsumosConsumidos item4 = new BlocoKIndTerInsumosConsumidos();
                    // A consumption date of DateTime.MinValue is treated as absent and left unset.
                    if (item3.DataSaidaInsumo != DateTime.MinValue)
                    {
                        item4.DataConsumo = item3.DataSaidaInsumo;
                    }
                    item4.CodigoItem = item3.ItemCodeInsumo;
                    item4.NomeItem = item3.ItemNameInsumo;
                    item4.QuantidadeConsumo = item3.QtdConsumida;
                    item4.CodigoInsumoSubstituido = item3.CodItemSub;
                    item2.InsumosConsumidos.Add(item4);
                }
                blocoKIndTerItensProduzidos.Add(item2);
            }
            return blocoKIndTerItensProduzidos;
        }

        /// <summary>
        /// Builds own-production records. Each non-Terceiros row becomes its own record, with no
        /// grouping, and collects as its inputs every consumed row with the same NumeroOP.
        /// </summary>
        private List<BlocoKItensProduzidos> GetItensProduzidos(MovimentoProducaoRepositorioCalroTro movimento)
        {
            List<BlocoKItensProduzidos> produzidos = new List<BlocoKItensProduzidos>();
            foreach (MovimentoProducao item in movimento.ItensProduzidos.Where((MovimentoProducao v) => v.TipoOp != TipoOrdemProducaoEnum.Terceiros).ToList())
            {
                BlocoKItensProduzidos item2 = new BlocoKItensProduzidos();
                item2.CodigoItem = item.ItemCodeProduzido;
                item2.NomeItem = item.ItemNameProduzido;
                item2.DataInicioOrdemProducao = item.DataInicioOP;
                item2.CodigoOrdemProducao = ConvertExtentions.To<string>((object)item.NumeroOP);
                // As with disassembly, a missing end date is left unset.
                if (item.DataFimOP != DateTime.MinValue)
                {
                    item2.DataFimOrdemProducao = item.DataFimOP;
                }
                item2.QuantidadeProducaoAcabada = item.QtdProduzida;
                foreach (MovimentoProducao item3 in movimento.ItensConsumidos.Where((MovimentoProducao c) => c.NumeroOP == item.NumeroOP).ToList())
                {
                    BlocoKInsumosConsumidos item4 = new BlocoKInsumosConsumidos();
                    item4.CodigoItem = item3.ItemCodeInsumo;
                    item4.NomeItem = item3.ItemNameInsumo;
                    // Unlike the third-party path, the exit date is copied even when it is
                    // DateTime.MinValue.
                    item4.DataSaida = item3.DataSaidaInsumo;
                    item4.QuantidadeConsumida = item3.QtdConsumida;
                    item4.CodigoInsumoSubstituido = item3.CodItemSub;
                    // The substitute input name is always written as empty; only the substitute
                    // code is carried over.
                    item4.NomeInsumoSubstituido = string.Empty;
                    item2.InsumosConsumidos.Add(item4);
                }
                produzidos.Add(item2);
            }
            return produzidos;
        }

        /// <summary>
        /// Matches entity, start date and end date exactly and returns the first stored period, or
        /// null when none exists.
        /// </summary>
        public BlocoKPeriodo GetBlocoKPeriodoOrNull(int entidadeId, DateTime dataInicio, DateTime dataFim)
        {
            return DBTaxOne.GetAll<BlocoKPeriodo>(
                new KeyValuePair<string, object>(BlocoKPeriodo.FieldsName.EntidadeId, entidadeId),
                new KeyValuePair<string, object>(BlocoKPeriodo.FieldsName.DataInicio, dataInicio),
                new KeyValuePair<string, object>(BlocoKPeriodo.FieldsName.DataFim, dataFim)).FirstOrDefault();
        }
    }
}
