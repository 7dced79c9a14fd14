/*
 * Builds and saves a Block K period for one entity and date range, taking the escriturated stock
 * either from a database procedure or from repository rows. Import resolves the period, preferring
 * a given period Id, stores its arguments in fields, and then follows one of two paths chosen by
 * the entity's UtilizarProcedureCustomizadaK200 flag. Both paths call SalvarBlocoKPeriodo. Unless
 * only stock is requested, that method reloads the other movements (K220) when the entity enables
 * them, and then it saves the period. The customized path saves before it loads stock; the
 * standard path maps stock first and saves afterwards.
 */
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Script.SpedFiscal;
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
    /// The fields hold the arguments of the latest Import call so the helper methods can read them
    /// without parameters.
    /// </summary>
    public class BlocoKImportServiceCustomizado
    {
        private Entidade _entidade;

        private BlocoKPeriodo _blocoKPeriodo;

        private MovimentoProducaoRepositorioCustomizado _repositorio;

        private int _entidadeId;

        private DateTime _dataInicio;

        private DateTime _dataFim;

        private bool _somenteEstoque;

        private int _blocoKPeriodoId;


        public void Import(int entidadeId,
                             DateTime dataInicio,
                             DateTime dataFim,
                             bool somenteEstoque,
                             bool carregarDadosEstoque,
                             int blocoKPeriodoId)
        {
            _entidade = DBTaxOne.GetByKey<Entidade>(entidadeId);

            _blocoKPeriodo = ObterBlocoPeriodo(entidadeId, dataInicio, dataFim, blocoKPeriodoId);

            _repositorio = new MovimentoProducaoRepositorioCustomizado(entidadeId, dataInicio, dataFim, somenteEstoque, carregarDadosEstoque);

            // These must be set before the branch below, because ImportarEstoquePadrao and
            // SalvarBlocoKPeriodo build repositories from them.
            _entidadeId = entidadeId;
            _dataInicio = dataInicio;
            _dataFim = dataFim;
            _somenteEstoque = somenteEstoque;
            _blocoKPeriodoId = blocoKPeriodoId;

            if (_entidade.UtilizarProcedureCustomizadaK200)
            {
                ImportarEstoqueCustomizado(carregarDadosEstoque);
            }
            else
            {
                ImportarEstoquePadrao(dataFim, carregarDadosEstoque);
            }

            new MovimentoProducaoRepositorioCustomizado(entidadeId, dataInicio, dataFim, somenteEstoque, _blocoKPeriodo.Id);
        }

        /// <summary>
        /// The period is saved first. Then, only when stock loading is requested, the K200
        /// procedure runs for this period, and the rows it stored under the period's Id are read
        /// back and added to the period in memory.
        /// </summary>
        private void ImportarEstoqueCustomizado(bool carregarDadosEstoque)
        {
            SalvarBlocoKPeriodo();

            if (!carregarDadosEstoque)
                return;

            ExecutarProcedureCustomizadaK200(_entidade.ID, _blocoKPeriodo);

            var estoqueEscrituradoCustomizado = ObterEstoqueEscrituradoCustomizado(_blocoKPeriodo.Id);

            _blocoKPeriodo.EstoquesEscriturados.AddRange(estoqueEscrituradoCustomizado);
        }

        /// <summary>
        /// When stock loading is requested, a repository built with its stock flag set supplies the
        /// rows. They are mapped before the save so that they are stored with the period.
        /// </summary>
        private void ImportarEstoquePadrao(DateTime dataFim, bool carregarDadosEstoque)
        {
            if (carregarDadosEstoque)
            {
                _repositorio = new MovimentoProducaoRepositorioCustomizado(_entidadeId, _dataInicio, dataFim, _somenteEstoque, true);

                ObterEstoqueEscriturado(dataFim, _repositorio.EstoqueEscriturado, _blocoKPeriodo);
            }

            SalvarBlocoKPeriodo();
        }

        /// <summary>
        /// Saves the period, switching a New period to modify state first. Outside stock-only mode
        /// the repository field is rebuilt with the period's Id. When the entity has GerarK220 set,
        /// the other movements for the range are loaded from a separate repository built with both
        /// flags false.
        /// </summary>
        private void SalvarBlocoKPeriodo()
        {
            if (_blocoKPeriodo.StateRecord == Obberel.DI.eState.New)
                _blocoKPeriodo.SetModifyState();

            if (!_somenteEstoque)
            {
                _repositorio = new MovimentoProducaoRepositorioCustomizado(_entidadeId, _dataInicio, _dataFim, _somenteEstoque, _blocoKPeriodo.Id);
                if (_entidade.GerarK220)
                {
                    //Se o KPeriodo já existia, então os itens gerados posteriormente serão alocados
                    //Como não precisa da informação de estoque novamente, então carregarEstoque = false
                    var repositorioOutrasMovimentacoes = new MovimentoProducaoRepositorioCustomizado(_entidadeId, _dataInicio, _dataFim, false, false);
                    // Movements that share date, origin item and destination item collapse to the
                    // first of them: two rows on the same day from item A to item B with
                    // quantities 10 and 4 leave only the 10.
                    List<BlocoKOutrasMovimentacoes> outrasMovimentacoes = repositorioOutrasMovimentacoes.CarregarItensK220(_entidadeId, _dataInicio, _dataFim, _blocoKPeriodo.Id)
                        .GroupBy(m => new { m.DataMovimentacao, m.CodigoItemOrigem, m.CodigoItemDestino }).Select(g => g.First()).Select(GetBlocoKOutrasMovimentacoes).ToList();

                    // The existing list is replaced only when new movements were found; an empty
                    // result leaves the movements already held by the period in place.
                    if (outrasMovimentacoes.Any())
                    {
                        _blocoKPeriodo.OutrasMovimentacoes.Clear();
                        _blocoKPeriodo.OutrasMovimentacoes.AddRange(outrasMovimentacoes);
                    }
                }
            }

            DBTaxOne.Save(_blocoKPeriodo);
        }

        /// <summary>
        /// Maps one customized K220 row. The origin quantity becomes QuantidadeMovimentada, and
        /// DocEntry and ObjType are carried over with it.
        /// </summary>
        private BlocoKOutrasMovimentacoes GetBlocoKOutrasMovimentacoes(Producao.Blocok220_Customizado movFiscal)
        {
            return new BlocoKOutrasMovimentacoes()
            {
                DataMovimentacao = movFiscal.DataMovimentacao,
                CodigoItemOrigem = movFiscal.CodigoItemOrigem,
                CodigoItemDestino = movFiscal.CodigoItemDestino,
                QuantidadeMovimentada = movFiscal.QtdMovimentadaItemOrigem,
                QtdMovimentadaItemDestino = movFiscal.QtdMovimentadaItemDestino,
                DocEntry = movFiscal.DocEntry,
                ObjType = movFiscal.ObjType
            };
        }

        /// <summary>
        /// A positive period Id that loads a period returns it as loaded, without SetModifyState.
        /// An Id of zero or less, or one that finds nothing, falls back to the entity and date
        /// lookup, which marks a found period modified or creates a new open one.
        /// </summary>
        private BlocoKPeriodo ObterBlocoPeriodo(int entidadeId, DateTime dataInicio, DateTime dataFim, int blocoKPeriodoId)
        {
            BlocoKPeriodo? blocoKPeriodo;

            if (blocoKPeriodoId > 0)
            {
                blocoKPeriodo = DBTaxOne.GetByKey<BlocoKPeriodo>(blocoKPeriodoId);
                if (blocoKPeriodo is not null)
                    return blocoKPeriodo;
            }

            blocoKPeriodo = GetBlocoKPeriodoOrNull(entidadeId, dataInicio, dataFim);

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
        /// Rows with a non-empty ItemCodeSaldo become records dated at dataFim, and the rest are
        /// dropped.
        /// </summary>
        private void ObterEstoqueEscriturado(DateTime dataFim, List<MovimentoProducao> estoqueEscriturado, BlocoKPeriodo blocoKPeriodo)
        {
            var estoquesEscrituradosBloco = estoqueEscriturado.Where(c => !string.IsNullOrEmpty(c.ItemCodeSaldo)).ToList();

            foreach (var estoquesEscrituradoBloco in estoquesEscrituradosBloco)
            {
                var estoqueEscrituradoBloco = new BlocoKEstoqueEscriturado();

                estoqueEscrituradoBloco.DataEstoqueFinal = dataFim;
                estoqueEscrituradoBloco.CodigoItem = estoquesEscrituradoBloco.ItemCodeSaldo;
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
        /// The procedure runs with the period's own dates and Id rather than the Import arguments,
        /// so it relies on the save that ImportarEstoqueCustomizado performs just before it.
        /// </summary>
        private void ExecutarProcedureCustomizadaK200(int entidadeId, BlocoKPeriodo blocoKPeriodo)
        {
            var sp = DBTaxOne.CreateObject<sp0164_SFD_BlK_200_Customizado>();
            sp.Entidade = entidadeId;
            sp.DataInicio = blocoKPeriodo.DataInicio;
            sp.DataFim = blocoKPeriodo.DataFim;
            sp.BlocoKPeriodoId = blocoKPeriodo.Id;
            sp.Execute(true);
        }

        /// <summary>
        /// Reads every stored escriturated-stock row whose BlocoKPeriodoId equals the given Id; the
        /// created object serves only as the query template.
        /// </summary>
        private List<BlocoKEstoqueEscriturado> ObterEstoqueEscrituradoCustomizado(int blocoKPeriodoId)
        {
            BlocoKEstoqueEscriturado estoqueEscriturado = DBTaxOne.CreateObject<BlocoKEstoqueEscriturado>();

            var query = new Obberel.DI.TableQuery(estoqueEscriturado, false);

            query.Where.Add(new Obberel.DI.QueryParam(estoqueEscriturado.Collumns[BlocoKEstoqueEscriturado.FieldsName.BlocoKPeriodoId], blocoKPeriodoId));

            return estoqueEscriturado.FillCollection<BlocoKEstoqueEscriturado>(query, null).ToList();
        }

        /// <summary>
        /// Matches entity, start date and end date exactly and returns the first stored period, or
        /// null.
        /// </summary>
        private BlocoKPeriodo GetBlocoKPeriodoOrNull(int entidadeId, DateTime dataInicio, DateTime dataFim)
        {
            return DBTaxOne.GetAll<BlocoKPeriodo>(
                new KeyValuePair<string, object>(BlocoKPeriodo.FieldsName.EntidadeId, entidadeId),
                new KeyValuePair<string, object>(BlocoKPeriodo.FieldsName.DataInicio, dataInicio),
                new KeyValuePair<string, object>(BlocoKPeriodo.FieldsName.DataFim, dataFim)).FirstOrDefault();
        }
    }
}
