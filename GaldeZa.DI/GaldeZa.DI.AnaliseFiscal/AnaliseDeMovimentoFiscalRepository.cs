/*
 * Builds the rows of a fiscal movement analysis and maps SAP usage IDs to their names.
 * ObterMovimentos runs one pass per requested operation. Each pass loads that operation's
 * movements for the entity and period, the entity's items and every situation record. It
 * inner-joins movements to items by code and to situations by ID, sorts the matches and projects
 * each into an AnaliseDeMovimentoFiscal, appending the rows in operation order.
 * ObterUtilizacoesSAP does not depend on it and reads usages through the Obberel TableAdapter
 * layer into a dictionary.
 */
using Obberel.DI;
using Obberel.DI.B1.Usages;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.Situacoes;

namespace GaldeZa.DI.AnaliseFiscal
{
    public partial class AnaliseDeMovimentoFiscalRepository
    {
        /// <summary>
        /// Source of the movement lines for each operation. It is set once in the constructor, and
        /// since it is readonly every call uses the same instance.
        /// </summary>
        private readonly IMovimentoRepository _movimentoRepository;
        /// <summary>
        /// Supplies the item records whose Codigo is matched against each movement's Item code.
        /// </summary>
        private readonly ItemRepository _itemRepository;

        /// <summary>
        /// Both repositories are built directly here, so an instance cannot be given other
        /// implementations.
        /// </summary>
        public AnaliseDeMovimentoFiscalRepository()
        {
            _movimentoRepository = new MovimentoRepositorio();
            _itemRepository = new ItemRepository();

        }


        /// <summary>
        /// The result holds one entry per movement line that found both an item and a situation.
        /// Movements with no match in either are dropped by the inner joins rather than returned
        /// with blank item or situation fields.
        /// </summary>
        public List<AnaliseDeMovimentoFiscal> ObterMovimentos(MovimentoFiscalParametros parametros)
        {
            var movimentos = new List<AnaliseDeMovimentoFiscal>();

            // Each operation is queried and sorted on its own, so the final list is grouped by
            // operation in the order of parametros.Operacao and sorted only within each group. An
            // empty Operacao returns an empty list, and a null one throws NullReferenceException
            // at the foreach.
            foreach (var operacao in parametros.Operacao)
            {
                // The entity and date range are the same on every pass; only the operation
                // changes.
                var movimentosXX = _movimentoRepository.GetAll(parametros.EntidadeId, operacao, parametros.DataInicio, parametros.DataFim);
                // Situations are read with no filter, so every situation record is a join
                // candidate. This call and the item load below run again on each pass of the loop.
                var situacaoMovFiscal = DBGaldeZa.GetAll<SituacaoMovFiscal>();
                // Items are filtered by the same entity as the movements.
                var items = _itemRepository.GetAll(parametros.EntidadeId);

                // The inner query pairs each movement c with its item x by c.Item equals x.Codigo,
                // and the outer join adds the situation s by Situacao equals ID. Each matching
                // pair gives one output row, so a movement whose code appears twice in items, or
                // whose Situacao matches two records, yields two rows, and one with no match
                // yields none. Rows are ordered by entry/exit date, then Processo, then Serial.
                // The query is deferred and only executes at ToList below.
                var listaMovimentos = from a in
                                      (from c in movimentosXX
                                       join x in items on
                                        c.Item equals x.Codigo
                                       select new { c, x })
                                       join s in situacaoMovFiscal on
                                       a.c.Situacao equals s.ID
                                       orderby a.c.DataEntradaSaida, a.c.Processo, a.c.Serial
                                       select new AnaliseDeMovimentoFiscal
                                       {
                                           // Most fields are copied straight from the movement.
                                           // Cnpj, Cpf and InscrEstadual are read through
                                           // a.c.Participante, with Ie feeding InscrEstadual.
                                           // SituacaoNome comes from the situation's Descricao,
                                           // and ItemCode, ItemName and NCM come from the item
                                           // record rather than the movement.
                                           IndicadorOperacao = a.c.IndicadorOperacao,
                                           ObjType = a.c.ObjType,
                                           Processo = a.c.Processo,
                                           DocEntry = a.c.DocEntry,
                                           DocDoc = a.c.DocDoc,
                                           DocNum = a.c.DocNum,
                                           DocDate = a.c.DocDate,
                                           DocDueDate = a.c.DocDueDate,
                                           DataEntradaSaida = a.c.DataEntradaSaida,
                                           Model = a.c.Model,
                                           Entidade = a.c.Entidade,
                                           SeriesStr = a.c.SeriesStr,
                                           Serial = a.c.Serial,
                                           SerialNfse = a.c.SerialNfse,
                                           CardCode = a.c.CardCode,
                                           CardName = a.c.CardName,
                                           GrupoPN = a.c.GrupoPN,
                                           Cnpj = a.c.Participante.Cnpj,
                                           Cpf = a.c.Participante.Cpf,
                                           InscrEstadual = a.c.Participante.Ie,
                                           ValorAbatimento = a.c.ValorAbatimento,
                                           Estado = a.c.Estado,
                                           Situacao = a.c.Situacao,
                                           SituacaoNome = s.Descricao,
                                           CstIcms = a.c.CstIcms,
                                           ItemCode = a.x.Codigo,
                                           LineNum = a.c.LineNum,
                                           ItemName = a.x.Descricao,
                                           Qtd = a.c.Qtd,
                                           NCM = a.x.CodigoNcm,
                                           Cfop = a.c.Cfop,
                                           ValorMercadoria = a.c.ValorMercadoria,
                                           ValorDesconto = a.c.ValorDesconto,
                                           ValorDescontoLinha = a.c.ValorDescontoLinha,
                                           ValorContabil = a.c.ValorContabil,
                                           BaseIcms = a.c.BaseIcms,
                                           AliqIcms = a.c.AliqIcms,
                                           ValorIcms = a.c.ValorIcms,
                                           ValorIcsmIsentas = a.c.ValorIcsmIsentas,
                                           ValorIcmsOutras = a.c.ValorIcmsOutras,
                                           BaseIcmsDestacado = a.c.BaseIcmsDestacado,
                                           AliqIcmsDestacado = a.c.AliqIcmsDestacado,
                                           ValorIcmsDestacado = a.c.ValorIcmsDestacado,
                                           ValorIss = a.c.ValorIss,
                                           ValorBaseIss = a.c.ValorBaseIss,
                                           AliqIssValor = a.c.AliqIssValor,
                                           ValorBaseIssRetido = a.c.ValorBaseIssRetido,
                                           ValorIssRetido = a.c.ValorIssRetido,
                                           BaseIssRetido = a.c.BaseIssRetido,
                                           AliqIssRetido = a.c.AliqIssRetido,
                                           CstIpi = a.c.CstIpi,
                                           BaseIpi = a.c.BaseIpi,
                                           AliqIpi = a.c.AliqIpi,
                                           ValorIpi = a.c.ValorIpi,
                                           ValorIpiIsentas = a.c.ValorIpiIsentas,
                                           ValorIpiOutras = a.c.ValorIpiOutras,
                                           ValorIpiDestacado = a.c.ValorIpiDestacado,
                                           BaseIcmsSt = a.c.BaseIcmsSt,
                                           AliqIcmsSt = a.c.AliqIcmsSt,
                                           ValorIcmsSt = a.c.ValorIcmsSt,
                                           BaseIcmsStDestacado = a.c.BaseIcmsStDestacado,
                                           AliqIcmsStDestacado = a.c.AliqIcmsStDestacado,
                                           ValorICMSSTDestacado = a.c.ValorICMSSTDestacado,
                                           BaseICMSStRetido = a.c.BaseICMSStRetido,
                                           AliqICMSStRetido = a.c.AliqICMSStRetido,
                                           ValorICMSSTRetido = a.c.ValorICMSSTRetido,
                                           ValorICMSSubstituido = a.c.ValorICMSSubstituido,
                                           BaseICMSSTEmissao = a.c.BaseICMSSTEmissao,
                                           pSTEmissao = a.c.pSTEmissao,
                                           ICMSSTRetEmissao = a.c.ICMSSTRetEmissao,
                                           ICMSSubSTEmissao = a.c.ICMSSubSTEmissao,
                                           CstPis = a.c.CstPis,
                                           BasePis = a.c.BasePis,
                                           AliqPis = a.c.AliqPis,
                                           ValorPis = a.c.ValorPis,
                                           CstCofins = a.c.CstCofins,
                                           BaseCofins = a.c.BaseCofins,
                                           AliqCofins = a.c.AliqCofins,
                                           ValorCofins = a.c.ValorCofins,
                                           ValorIcmsPartilhaICUFR = a.c.ValorIcmsPartilhaICUFR,
                                           ValorIcmsICUFD = a.c.ValorIcmsICUFD,
                                           ValorIcmsPobrezaFCUFD = a.c.ValorIcmsPobrezaFCUFD,
                                           ChaveNfe = a.c.ChaveNfe,
                                           ChaveAutenticacao = a.c.ChaveAutenticacao,
                                           ValorBaseBCUFD = a.c.ValorBaseBCUFD,
                                           ValorFrete = a.c.ValorFrete,
                                           ValorSeguro = a.c.ValorSeguro,
                                           ValorOutrasDa = a.c.ValorOutrasDa,
                                           ValorICMSDif = a.c.ValorICMSDif,
                                           ValorICMSAnt = a.c.ValorICMSAnt,
                                           BaseFcpIcms = a.c.BaseFcpIcms,
                                           AliqFcpIcms = a.c.AliqFcpIcms,
                                           ValorFcpIcms = a.c.ValorFcpIcms,
                                           BaseICMSProtege = a.c.BaseICMSProtege,
                                           AliqICMSProtege = a.c.AliqICMSProtege,
                                           ValorICMSProtege = a.c.ValorICMSProtege,
                                           BaseFcpIcmsSt = a.c.BaseFcpIcmsSt,
                                           AliqFcpIcmsSt = a.c.AliqFcpIcmsSt,
                                           ValorFcpIcmsSt = a.c.ValorFcpIcmsSt,
                                           BaseIcmsOutraUF = a.c.BaseIcmsOutraUF,
                                           AliqIcmsOutraUF = a.c.AliqIcmsOutraUF,
                                           ValorIcmsOutraUF = a.c.ValorIcmsOutraUF,
                                           BensIntermediarios = a.c.BensIntermediarios,
                                           MovimentoFisico = a.c.MovimentoFisico,
                                           NaoTributarContribuicoesNaoRealizadas = a.c.NaoTributarContribuicoesNaoRealizadas,
                                           UFOrigemIbge = a.c.UFOrigemIbge,
                                           UFDestinoIbge = a.c.UFDestinoIbge,
                                           MovTerceiros = a.c.MovTerceiros,
                                           CodigoInfAdicional = a.c.CodigoInfAdicional,
                                           InvQty = a.c.InvQty,
                                           Utilizacao = a.c.Utilizacao,
                                           BasePISRF = a.c.BasePISRF,
                                           ValorPISRF = a.c.ValorPISRF,
                                           BaseCOFINSRF = a.c.BaseCOFINSRF,
                                           ValorCOFINSRF = a.c.ValorCOFINSRF,
                                           BaseIRRF = a.c.BaseIRRF,
                                           ValorIRRF = a.c.ValorIRRF,
                                           BaseCSLLRF = a.c.BaseCSLLRF,
                                           ValorCSLLRF = a.c.ValorCSLLRF,
                                           AliqPISRF = a.c.AliqPISRF,
                                           AliqCOFINSRF = a.c.AliqCOFINSRF,
                                           AliqIRRF = a.c.AliqIRRF,
                                           AliqCSLLRF = a.c.AliqCSLLRF,
                                           BaseIcmsPresumido = a.c.BaseIcmsPresumido,
                                           AliqIcmsPresumido = a.c.AliqIcmsPresumido,
                                           ValorIcmsPresumido = a.c.ValorIcmsPresumido,
                                           BaseICMSAdicionalFCP = a.c.BaseICMSAdicionalFCP,
                                           AliqICMSAdicionalFCP = a.c.AliqICMSAdicionalFCP,
                                           ValorICMSAdicionalFCP = a.c.ValorICMSAdicionalFCP,
                                           OrgaoPublico = a.c.OrgaoPublico,
                                           ObservacaoComplementar = a.c.ObservacaoComplementar,
                                           ObservacaoLancamentoFiscal = a.c.ObservacaoLancamentoFiscal,
                                           BaseInss = a.c.BaseInss,
                                           AliqInss = a.c.AliqInss,
                                           ValorInss = a.c.ValorInss,
                                           BaseGilrat = a.c.BaseGilrat,
                                           AliqGilrat = a.c.AliqGilrat,
                                           ValorGilrat = a.c.ValorGilrat,
                                           BaseSenar = a.c.BaseSenar,
                                           AliqSenar = a.c.AliqSenar,
                                           ValorSenar = a.c.ValorSenar,
                                           ValorFUST = a.c.ValorFUST,
                                           BaseFUST = a.c.BaseFUST,
                                           AliqFUST = a.c.AliqFUST,
                                           ValorFUNTTEL = a.c.ValorFUNTTEL,
                                           BaseFUNTTEL = a.c.BaseFUNTTEL,
                                           AliqFUNTTEL = a.c.AliqFUNTTEL,
                                           IndicadorApuracaoICMS = a.c.IndicadorApuracaoICMS,
                                           IndCreditoEst = a.c.IndCreditoEst,
                                           BaseCBS = a.c.BaseCBS,
                                           AliqCBS = a.c.AliqCBS,
                                           ValorCBS = a.c.ValorCBS,
                                           BaseIbsUF = a.c.BaseIbsUF,
                                           AliqIbsUF = a.c.AliqIbsUF,
                                           ValorIbsUF = a.c.ValorIbsUF,
                                           BaseIbsMun = a.c.BaseIbsMun,
                                           AliqIbsMun = a.c.AliqIbsMun,
                                           ValorIbsMun = a.c.ValorIbsMun,
                                           BaseIS = a.c.BaseIS,
                                           AliqIS = a.c.AliqIS,
                                           ValorIS = a.c.ValorIS,
                                       };

                // ToList executes the joins for this operation and materialises its sorted rows
                // before appending them after the rows of earlier operations.
                movimentos.AddRange(listaMovimentos.ToList());
            }

            // A new list is returned on each call. If no row matches in any operation, it is empty
            // rather than null.
            return movimentos;
        }

        /// <summary>
        /// Keys are each usage's ID boxed as object, so a lookup must pass a value boxed from the
        /// same type as ID. A boxed value of another numeric type will not match, even when the
        /// number is the same. ToDictionary throws ArgumentException if two usages share an ID, and
        /// an empty usage list gives an empty dictionary.
        /// </summary>
        public Dictionary<object, string> ObterUtilizacoesSAP(string pCompanyDb)
        {
            // This Usage instance is bound to pCompanyDb and serves as the adapter that runs the
            // query. It does not become an entry of the result.
            var usages = new Usage(pCompanyDb);
            // The instance is used through its TableAdapter type, so that both TableQuery and
            // FillCollection can take it.
            var dbUsage = (TableAdapter)usages;

            // The TableQuery is built on the same adapter, and FillCollection returns what it
            // reads as a collection of Usage objects whose ID and UsageName feed the dictionary.
            var usageList = dbUsage.FillCollection<Usage>(new Obberel.DI.TableQuery(dbUsage));

            // Each usage becomes one entry mapping its boxed ID to its UsageName.
            var usageDictionary = usageList.Select(usage => usage)
                                   .ToDictionary(p => (object)p.ID,
                                                            i => i.UsageName);

            return usageDictionary;

        }
    }
}
