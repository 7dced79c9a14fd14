/*
 * Loads product item records for one or more establishments by first running the sp0008_GetItens
 * procedure object, which fills the Itens table, and then reading back the rows tagged with a user
 * id and a computer key. The multi-establishment methods run the procedure once per establishment
 * inside one transaction, tagging each run with an establishment-specific computer prefix. When
 * reading, they map each row back to its establishment through a prefix-to-id dictionary. The
 * single-establishment methods run the procedure with Execute(false) and then filter by
 * Environment.MachineName and the Usuario value the procedure object holds after running. Rows are
 * turned into Item objects either by GetItems, which reuses a column-ordinal cache, or by GetItem,
 * which looks each column up by name and also reads TreeType.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.Script;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.TabelasTemporarias;
using TaxOne.Tipos;
using TaxOne.Tipos.Extentions;
using TaxOne.Tipos.Log;
using TaxOne.Tipos.Produto;
using Obberel.DI;

namespace GaldeZa.DI.Sped.Repositories
{
    public class ItemRepository : DataReaderRepositoryBase, IItemRepository
    {
        private static readonly ILog Log = LogFactory.GetLog<ItemRepository>();

        /// <summary>
        /// Only generates rows and returns nothing; callers read the Itens table afterwards.
        /// Establishments are processed in ascending order, and the entity's
        /// ProcessamentoSimultaneoEntidades value is handed to the progress helper as its
        /// concurrency setting.
        /// </summary>
        public void AtualizarItens(int[] estabelecimentos, Entidade entidade)
        {
            try
            {
                using (var trans = TransManager.GetTrans())
                {
                    // Fetched once, outside the per-establishment lambda, so every run is tagged
                    // with the same user id.
                    var itemProcedureUsuario = sp0017_GetParceiros.ObterIdUsuarioCorrente();

                    // Ordering makes the sequence deterministic; for example, the input [9, 2, 5]
                    // is visited as 2, 5, 9.
                    estabelecimentos.OrderBy(x => x).ProgressoParaleloSeForHana(entidade.ProcessamentoSimultaneoEntidades, establecimento =>
                    {
                        Log.InfoFormat("Gerando dados do item para o estabelecimento [{0}]", establecimento);
                        // A fresh procedure object is created on each iteration, so concurrent
                        // iterations never share parameter state.
                        var itemProcedure = DBTaxOne.CreateObject<sp0008_GetItens>();
                        itemProcedure.Entidade = establecimento;
                        itemProcedure.Usuario = itemProcedureUsuario;
                        // The establishment-specific computer prefix is what later tells apart the
                        // rows of different establishments that share one user id.
                        itemProcedure.Computador = establecimento.PrefixoComUsuarioEMaquina();
                        itemProcedure.ExecuteSemValorPadrao();
                    });

                    // Reached only when every procedure run returned without throwing.
                    trans.Complete();
                }
            }
            catch (Exception exception)
            {
                // The exception is logged and rethrown with throw; so the caller still sees the
                // original stack trace.
                Log.Error("Erro ao tentar capurar os Item.", exception);
                throw;
            }
        }

        /// <summary>
        /// Same generation step as AtualizarItens, but without the entity's concurrency setting,
        /// followed by a read of all generated rows in the same transaction. The result mixes items
        /// of all requested establishments, each tagged by EstabelecimentoId.
        /// </summary>
        public List<Item> GetAll(params int[] estabelecimentos)
        {
            try
            {
                using (var trans = TransManager.GetTrans())
                {
                    var itemProcedureUsuario = sp0017_GetParceiros.ObterIdUsuarioCorrente();
                    
                    estabelecimentos.OrderBy(x => x).ProgressoParaleloSeForHana(establecimento =>
                    {
                        Log.InfoFormat("Gerando dados do item para o estabelecimento [{0}]", establecimento);
                        var itemProcedure = DBTaxOne.CreateObject<sp0008_GetItens>();
                        itemProcedure.Entidade = establecimento;
                        itemProcedure.Usuario = itemProcedureUsuario;
                        itemProcedure.Computador = establecimento.PrefixoComUsuarioEMaquina();
                        itemProcedure.ExecuteSemValorPadrao();
                    });

                    // Maps each computer prefix back to its establishment id. ToDictionary throws
                    // ArgumentException on a duplicate key, so an input such as [3, 3] runs the
                    // procedure twice and then fails here.
                    var computadores = estabelecimentos.ToDictionary(x => x.PrefixoComUsuarioEMaquina(), d => d);

                    var itensAtuais = ObterParticipanteDeTodasEntidadaes(itemProcedureUsuario, computadores);

                    // Completed only after the read has produced a list, so generation and read
                    // both fall inside the same transaction.
                    trans.Complete();

                    return itensAtuais;
                }
            }
            catch (Exception exception)
            {
                Log.Error("Erro ao tentar capurar os Item.", exception);
                throw;
            }
        }

        /// <summary>
        /// Selects the Itens rows whose Computador is one of the dictionary's prefixes and whose
        /// Usuario matches. Each row is converted by GetItems, which uses the same dictionary to
        /// restore the establishment id.
        /// </summary>
        private List<Item> ObterParticipanteDeTodasEntidadaes(int itemProcedureUsuario, Dictionary<string, int> computadores)
        {
            Log.InfoFormat("Obter os Item gerados pela execução da procedure");
            var itens = DBTaxOne.CreateObject<Itens>();

            var itensQuery = new TableQuery(itens, false);
            // An IN condition over all prefixes, so a single query covers every establishment.
            itensQuery.Where.Add(new QueryParam(itens.Collumns[Itens.FieldsName.Computador], eCondition.cIn, computadores.Keys));
            itensQuery.Where.Add(new QueryParam(itens.Collumns[Itens.FieldsName.Usuario], itemProcedureUsuario));
            
            Log.InfoFormat("Convertendo os dados do resultado para a lista de Item");
            // ToList forces the whole read here, so the row count can be logged and no reader
            // stays open after the transaction ends.
            var itensAtuais = QueryOptionmized(itensQuery, (data, columnCached) => GetItems(data, computadores, columnCached)).ToList();

            Log.InfoFormat("Conversão de Item finalizada : Linhas [{0}]", itensAtuais.Count);
            return itensAtuais;
        }

        /// <summary>
        /// Returns only items of one establishment that are stock items. The query keeps Itens rows
        /// for this machine and the procedure's user whose Item code appears in the establishment
        /// company database's OITM table with InvntItem = 'Y'. The entity is loaded to get that
        /// database name.
        /// </summary>
        public List<Item> GetItensDeEstoque(int estabelecimento)
        {
            var item = DBTaxOne.CreateObject<sp0008_GetItens>();

            var entidade = DBTaxOne.GetByKey<Entidade>(estabelecimento);

            item.Entidade = estabelecimento;
            item.Execute(false);

            // Identifiers are escaped by doubling ']' and the machine name by doubling quotes. For
            // example, a database named a]b becomes [a]]b] and a machine named O'X becomes 'O''X'.
            // Usuario is read from the procedure object after Execute has run.
            var sql = $@"
                Select 
	                *
                From 
	                [{new DBTaxOne().DataBaseName.Replace("]", "]]")}]..[Itens] 
                Where 
	                [Computador] = '{Environment.MachineName.Replace("'", "''")}' 
	                And [Usuario] = '{item.Usuario}'
	                And [Item] in (Select [ItemCode] From [{entidade.CompanyDb.Replace("]", "]]")}]..[OITM] Where [InvntItem] = 'Y')";

            return Query(sql.ConvertSql(), c => GetItem(c, estabelecimento)).ToList();
        }

        /// <summary>
        /// Builds an Item from a reader row. The same ordinalColumn dictionary is passed by ref to
        /// every Field* call across all rows of the query. A row whose Computador value is not a
        /// key in computadores throws, so every row must belong to one of the requested
        /// establishments. TreeType is not set here, unlike in GetItem.
        /// </summary>
        private static Item GetItems(IDataReader dataRow, Dictionary<string, int> computadores, Dictionary<string, int> ordinalColumn)
        {
            var computador = dataRow.FieldString(Parceiros.FieldsName.Computador, ref ordinalColumn);
            int estabelecimento;
            if (!computadores.TryGetValue(computador, out estabelecimento))
            {
                throw new Exception("Não foi encontrado entidade para o computador [" + computador + "]");
            }

            // Unidade is trimmed and uppercased, so ' kg ' becomes 'KG'. TipoItem keeps only
            // digits before converting to Int16. CodigoAnterior is always set to the empty string.
            return new Item
            {
                EstabelecimentoId = estabelecimento,
                Codigo = dataRow.FieldString(Itens.FieldsName.Item, ref ordinalColumn),
                ItemCode = dataRow.FieldString(Itens.FieldsName.ItemCode, ref ordinalColumn),
                Descricao = dataRow.FieldString(Itens.FieldsName.Descricao, ref ordinalColumn),
                Unidade = dataRow.FieldString(Itens.FieldsName.Unidade, ref ordinalColumn).Trim().ToUpper(),
                CodigoAnterior = string.Empty,
                CodigoBarras = dataRow.FieldString(Itens.FieldsName.CodBarras, ref ordinalColumn),
                TipoItem = dataRow.FieldString(Itens.FieldsName.TipoItem, ref ordinalColumn).OnlyNumbers().To<Int16>(),
                CodigoExIpi = dataRow.FieldString(Itens.FieldsName.ExIPI, ref ordinalColumn),
                CodigoNaturezaReceita = dataRow.FieldString(Itens.FieldsName.NatRec, ref ordinalColumn),
                Genero = dataRow.FieldString(Itens.FieldsName.CodGenero, ref ordinalColumn).OnlyNumbers(),
                CodigoServico = dataRow.FieldString(Itens.FieldsName.CodListServ, ref ordinalColumn).NoSimbols().NoSpaces(),
                AliquotaIcms = dataRow.FieldDecimal(Itens.FieldsName.AliqICMS, ref ordinalColumn),
                CodigoNcm = dataRow.FieldString(Itens.FieldsName.Ncm, ref ordinalColumn),
                NcmDescription = dataRow.FieldString(Itens.FieldsName.NcmDescription, ref ordinalColumn),
                TipoIsencao = dataRow.FieldString(Itens.FieldsName.TipoIsencao, ref ordinalColumn),
                Fonte = dataRow.FieldString(Itens.FieldsName.Fonte, ref ordinalColumn),
                ItemClass = dataRow.FieldInt32(Itens.FieldsName.ItemClass, ref ordinalColumn),
                CodigoServicoFornecimento = dataRow.FieldString(Itens.FieldsName.CodigoServicoFornecimento, ref ordinalColumn),
                CodigoClassificacaoItem = dataRow.FieldInt32(Itens.FieldsName.CodigoClassificacaoItem, ref ordinalColumn),
                CodigoAtividadeEconomica = dataRow.FieldString(Itens.FieldsName.CodigoAtividadeEconomica, ref ordinalColumn),
                CodigoTabelaBebidas = dataRow.FieldString(Itens.FieldsName.CodigoTabelaBebidas, ref ordinalColumn),
                CodigoGrupoBebidas = dataRow.FieldString(Itens.FieldsName.CodigoGrupoBebidas, ref ordinalColumn),
                MarcaComercialBebidas = dataRow.FieldString(Itens.FieldsName.MarcaComercialBebidas, ref ordinalColumn),
                TipoMedicamento = dataRow.FieldString(Itens.FieldsName.TipoMedicamento, ref ordinalColumn),
                Cest = dataRow.FieldString(Itens.FieldsName.Cest, ref ordinalColumn),
                CestItem = dataRow.FieldString(Itens.FieldsName.CestItem, ref ordinalColumn),
                IndApuracaoEstimulo = dataRow.FieldString(Itens.FieldsName.IndCreditoEstimulo, ref ordinalColumn),
                ProdutoGnre = dataRow.FieldString(Itens.FieldsName.ProdutoGnre,ref ordinalColumn),
                CodigoDeAtividadeDaDecleracaoDeServico = dataRow.FieldString(Itens.FieldsName.CodigoDeAtividadeDaDecleracaoDeServico, ref ordinalColumn),
                CodigoDeServicoDaDeclaracaoDeSercvico = dataRow.FieldString(Itens.FieldsName.CodigoDeServicoDaDeclaracaoDeSercvico, ref ordinalColumn),
                CodCombAnp = dataRow.FieldString(Itens.FieldsName.CodCombustivel,ref ordinalColumn),
                TipoUtilizacao = dataRow.FieldString(Itens.FieldsName.TipoUtilizacao,ref ordinalColumn),
                QtdUnidade = dataRow.FieldDecimal(Itens.FieldsName.QtdUnidade,ref ordinalColumn)
            };
        }

        /// <summary>
        /// Same mapping as GetItems, but with by-name Field&lt;T&gt; lookups, an establishment id
        /// supplied by the caller, and TreeType added. Unidade must not be null, or Trim throws.
        /// </summary>
        private static Item GetItem(IDataReader dataRow, int estabelecimento)
        {
            return new Item
            {
                EstabelecimentoId = estabelecimento,
                Codigo = dataRow.Field<string>(Itens.FieldsName.Item),
                ItemCode = dataRow.Field<string>(Itens.FieldsName.ItemCode),
                Descricao = dataRow.Field<string>(Itens.FieldsName.Descricao),
                Unidade = dataRow.Field<string>(Itens.FieldsName.Unidade).Trim().ToUpper(),
                CodigoAnterior = string.Empty,
                CodigoBarras = dataRow.Field<string>(Itens.FieldsName.CodBarras),
                TipoItem = dataRow.Field<string>(Itens.FieldsName.TipoItem).OnlyNumbers().To<Int16>(),
                CodigoExIpi = dataRow.Field<string>(Itens.FieldsName.ExIPI),
                CodigoNaturezaReceita = dataRow.Field<string>(Itens.FieldsName.NatRec),
                Genero = dataRow.Field<string>(Itens.FieldsName.CodGenero).OnlyNumbers(),
                CodigoServico = dataRow.Field<string>(Itens.FieldsName.CodListServ).NoSimbols().NoSpaces(),
                AliquotaIcms = dataRow.Field<decimal>(Itens.FieldsName.AliqICMS),
                CodigoNcm =  dataRow.Field<string>(Itens.FieldsName.Ncm),
                NcmDescription = dataRow.Field<string>(Itens.FieldsName.NcmDescription),
                TipoIsencao =  dataRow.Field<string>(Itens.FieldsName.TipoIsencao),
                Fonte = dataRow.Field<string>(Itens.FieldsName.Fonte),
                ItemClass =  dataRow.Field<int>(Itens.FieldsName.ItemClass),
                CodigoServicoFornecimento =  dataRow.Field<string>(Itens.FieldsName.CodigoServicoFornecimento),
                CodigoClassificacaoItem = dataRow.Field<int>(Itens.FieldsName.CodigoClassificacaoItem),
                CodigoAtividadeEconomica = dataRow.Field<string>(Itens.FieldsName.CodigoAtividadeEconomica) ,
                CodigoTabelaBebidas = dataRow.Field<string>(Itens.FieldsName.CodigoTabelaBebidas),
                CodigoGrupoBebidas = dataRow.Field<string>(Itens.FieldsName.CodigoGrupoBebidas),
                MarcaComercialBebidas = dataRow.Field<string>(Itens.FieldsName.MarcaComercialBebidas),
                TipoMedicamento = dataRow.Field<string>(Itens.FieldsName.TipoMedicamento),
                Cest = dataRow.Field<string>(Itens.FieldsName.Cest),
                CestItem = dataRow.Field<string>(Itens.FieldsName.CestItem),
                IndApuracaoEstimulo = dataRow.Field<string>(Itens.FieldsName.IndCreditoEstimulo),
                ProdutoGnre = dataRow.Field<string>(Itens.FieldsName.ProdutoGnre),
                CodigoDeAtividadeDaDecleracaoDeServico =  dataRow.Field<string>(Itens.FieldsName.CodigoDeAtividadeDaDecleracaoDeServico),
                CodigoDeServicoDaDeclaracaoDeSercvico =  dataRow.Field<string>(Itens.FieldsName.CodigoDeServicoDaDeclaracaoDeSercvico),
                CodCombAnp = dataRow.Field<string>(Itens.FieldsName.CodCombustivel),
                TipoUtilizacao = dataRow.Field<string>(Itens.FieldsName.TipoUtilizacao),
                QtdUnidade = dataRow.Field<decimal>(Itens.FieldsName.QtdUnidade),
                TreeType = dataRow.Field<string>(Itens.FieldsName.TreeType)
            };
        }

        /// <summary>
        /// Runs the procedure for one establishment without a transaction, then reads back the rows
        /// for this machine and the procedure's user id. All returned items carry the given
        /// establishment id.
        /// </summary>
        public List<Item> GetAll(int estabelecimento)
        {
            var itemProcedure = DBTaxOne.CreateObject<sp0008_GetItens>();

            itemProcedure.Entidade = estabelecimento;
            itemProcedure.Execute(false);

            // Usuario is read after Execute, so it holds whatever value the procedure object has
            // at that point.
            return GetItems(itemProcedure.Usuario, estabelecimento);
        }

        /// <summary>
        /// Filters on Environment.MachineName rather than the establishment prefix used by the
        /// multi-establishment path, so the two paths read different sets of rows.
        /// </summary>
        private List<Item> GetItems(int userId, int estabelecimento)
        {
            var itens = DBTaxOne.CreateObject<Itens>();

            var itensQuery = new TableQuery(itens, false);
            itensQuery.Where.Add(new QueryParam(itens.Collumns[Itens.FieldsName.Computador], Environment.MachineName));
            itensQuery.Where.Add(new QueryParam(itens.Collumns[Itens.FieldsName.Usuario], userId));

            return Query(itensQuery, dataReader => GetItem(dataReader, estabelecimento)).ToList();
        }
    }
}
