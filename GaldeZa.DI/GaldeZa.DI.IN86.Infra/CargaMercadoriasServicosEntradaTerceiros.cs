/*
 * Turns inbound third-party fiscal document lines into IN86 records for the master and item files,
 * the PIS/COFINS complement and the withholding complement. ObterMovimentos builds the one
 * filtered query that every builder starts from. The master builder groups lines into documents,
 * sums their values and attaches one item record per line. The PIS/COFINS builder writes one
 * record per line with no grouping. The withholding builder groups only the lines that pass an
 * extra filter and aggregates their rates and values.
 */
using FileHelpers;
using FileHelpers.ExcelStorage;
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.Model;
using Obberel.DI.ReceitaNet.SPED;
using SAPbobsCOM;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.Import.SPED;
using GaldeZa.DI.IN86.Dominio;
using GaldeZa.DI.IN86.Dominio.Registros_4_10_ArquivosComplementaresPisCofins;
using GaldeZa.DI.IN86.Dominio.Registros_4_11_ArquivoComplPrevSocial;
using GaldeZa.DI.IN86.Dominio.Registros_4_3_DocumentosFiscais;
using GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais;
using GaldeZa.Tipos;

namespace GaldeZa.DI.IN86.Infra
{
    /// <summary>
    /// No method writes the fields after the constructor, and each builder runs the query again, so
    /// the builders do not depend on each other and can be called in any order.
    /// </summary>
    class CargaMercadoriasServicosEntradaTerceiros
    {
        /// <summary>
        /// Data source whose Movimentos set is the starting point of every query in this class.
        /// </summary>
        private ICargaDeDados _dados;
        private IN86Apuracao apuracao;

        public CargaMercadoriasServicosEntradaTerceiros(IN86Apuracao apuracao, ICargaDeDados cargaDeDados)
        {
            _dados = cargaDeDados;
            this.apuracao = apuracao;
        }

        /// <summary>
        /// Returns a deferred query: each caller that enumerates it runs the model, entry and
        /// external-sequence filters again against _dados, with results sorted by Serial.
        /// </summary>
        public IQueryable<Movimento> ObterMovimentos()
        {
            return _dados.Movimentos.SomenteModelos(IN86Constantes.ModelosRegistroC100).SomenteEntradas().SomenteComSequenciaExternas().OrderBy(c=>c.Serial);
        }

        /// <summary>
        /// Makes one master record for each distinct combination of the twelve grouping fields. If
        /// two lines of the same DocEntry differ in any of those fields, such as Observacao, the
        /// document yields two masters. Example: lines with ValorMercadoria 100, 50 and 25 and
        /// equal header fields give one master with ValorMercadoriasTotal 175 and three item
        /// records.
        /// </summary>
        internal IEnumerable<Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros> ObterArquivosMestresMercadoriasServicosEntradasTerceiros()
        {
            List<Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros> arquivos = new List<Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros>();
            var movimentos = this.ObterMovimentos();
            // ToList runs the query once and keeps the groups in memory before the loop builds
            // records from them.
            var movimentosAgrupados = movimentos.GroupBy(c => new { c.DocEntry, c.IndOper, c.Model, c.SeriesStr, c.Serial, c.DocDate, c.CardCode, c.DataEntradaSaida, c.InscrEstadual, c.Observacao, c.ObjType, c.NumeroDeParcelas }).ToList();

            foreach (var movimentoAgrupado in movimentosAgrupados)
            {
                var arquivo = DBGaldeZa.CreateObject<Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros>();
                arquivo.DocEntry = movimentoAgrupado.Key.DocEntry;
                arquivo.ModeloDocumento = movimentoAgrupado.Key.Model;
                arquivo.SerieSubserie = movimentoAgrupado.Key.SeriesStr;
                arquivo.NumeroDocumento = movimentoAgrupado.Key.Serial;
                arquivo.DataEmissaoDocumento = movimentoAgrupado.Key.DocDate;
                arquivo.CodParticipante = movimentoAgrupado.Key.CardCode;
                arquivo.DataEntrada = movimentoAgrupado.Key.DataEntradaSaida;
                // Each money total is the sum of that field over every line in the group.
                arquivo.ValorMercadoriasTotal = movimentoAgrupado.Sum(x => x.ValorMercadoria);
                arquivo.ValorDescontoTotal = movimentoAgrupado.Sum(x => x.ValorDesconto);
                arquivo.ValorFrete = movimentoAgrupado.Sum(x => x.ValorFrete);
                arquivo.ValorSeguro = movimentoAgrupado.Sum(x => x.ValorSeguro);
                arquivo.ValorOutrasDespesas = movimentoAgrupado.Sum(x => x.ValorOutrasDA);
                arquivo.ValorTotalIPI = movimentoAgrupado.Sum(x => x.ValorIPI);
                arquivo.ValorICMSSTTotal = movimentoAgrupado.Sum(x => x.ValorICMSSt);
                // The invoice total is the sum of each line's ValorContabil, not a sum of the
                // other totals computed above.
                arquivo.ValorTotalNotaFiscal = movimentoAgrupado.Sum(x =>  x.ValorContabil);
                // The 14-character cut is applied before NoSimbols, so the limit counts the raw
                // text.
                arquivo.IESubstitutoTributario = movimentoAgrupado.Key.InscrEstadual.SubstringInicioAte(14).NoSimbols();
                // More than one installment gives "2". Zero or one installment gives "1". Example:
                // NumeroDeParcelas 3 gives "2".
                arquivo.TipoFatura = movimentoAgrupado.Key.NumeroDeParcelas > 1 ? "2" : "1";
                arquivo.Observacao = movimentoAgrupado.Key.Observacao;
                // Referenced-document fields are always left empty, with the number set to 0
                // rather than null.
                arquivo.ADE = null;
                arquivo.ModeloDocReferenciado = null;
                arquivo.SerieSubserieDocReferenciado = null;
                arquivo.NumeroDocReferenciado = 0;
                arquivo.DataEmissaoDocReferenciado = null;
                arquivo.CodParticipanteDocReferenciado = null;
                arquivo.ObjType = movimentoAgrupado.Key.ObjType;

                // ToList runs the lazy item iterator now, so the items are built while the group
                // is at hand and stored on the master.
                arquivo.Arquivos_4_3_4_ItensMercadoriasServicosEntradasTerceiros = ObterArquivoItensMercadoriasServicosEntradas(movimentoAgrupado).ToList();
                arquivos.Add(arquivo);
            }
            return arquivos;
        }

        /// <summary>
        /// Lazy iterator that yields one item record per line of the group, sorted by LineNum. It
        /// takes IGrouping&lt;object, Movimento&gt; because IGrouping is covariant in its key, so
        /// the anonymous-key groups from the master builder can be passed in directly.
        /// </summary>
        private IEnumerable<Arquivo_4_3_4_ItensMercadoriasServicosEntradasTerceiros> ObterArquivoItensMercadoriasServicosEntradas(IGrouping<object, Movimento> movimentoAgrupado)
        {
            foreach (var movimento in movimentoAgrupado.OrderBy(x => x.LineNum))
            {
                // DescricaoComplementar is cut to 45 characters. The IPI and ICMS indicators come
                // from each CST together with that tax's "outras" and "isentas" values. The
                // physical-movement flag is "N" only when MovimentoFisico is 0; any other value
                // gives "S".
                yield return new Arquivo_4_3_4_ItensMercadoriasServicosEntradasTerceiros()
                {
                    DocEntry = movimento.DocEntry,
                    ModeloDocumento = movimento.Model,
                    SerieSubserie = movimento.SeriesStr,
                    NumeroDocumento = movimento.Serial,
                    DataEmissaoDocumento = movimento.DocDate,
                    CodParticipante = movimento.CardCode,
                    NumeroItem = movimento.LineNum,
                    CodMercadoriaServico = movimento.Item,
                    DescricaoComplementar = movimento.Descridao.SubstringInicioAte(45),
                    CFOP = movimento.CFOP,
                    NaturezaOperacao = movimento.Utilizacao.ToString(),
                    ClassificacaoFiscalMercadoria = movimento.Ncm.NoSimbols(),
                    Quantidade = movimento.Qtd,
                    Unidade = movimento.UnitMsr,
                    ValorUnitario = movimento.ValorUnitario,
                    ValorTotalItem = movimento.ValorMercadoria,
                    ValorDescontoItem = movimento.ValorDesconto,
                    IndicadorTributacaoIPI = movimento.CstIPI.ObterIndTribIPI(movimento.ValorIPIOutras, movimento.ValorIPIIsentas),
                    AliquotaIPI = movimento.AliqIPI,
                    BaseCalculoIPI = movimento.BaseIPI,
                    ValorIPI = movimento.ValorIPI,
                    SituacaoTributariaEstadual = movimento.CstICMS.NoSimbols(),
                    IndicadorTributacaoICMS = movimento.CstICMS.ObterIndTribICMS(movimento.ValorICMSOutras, movimento.ValorICMSIsentas),
                    AliquotaICMS = movimento.AliqICMS,
                    BaseCalculoICMSProprio = movimento.BaseICMS,
                    ValorICMSProprio = movimento.ValorICMS,
                    BaseCalculoICMSST = movimento.BaseICMSSt,
                    ValorICMSST = movimento.ValorICMSSt,
                    IndicadorMovimentacaoFisicaMercadoria = movimento.MovimentoFisico == 0 ? "N" : "S",
                    CodSituacaoTributariaIPI = movimento.CstIPI,
                    ObjType = movimento.ObjType
                };
            }
        }

        /// <summary>
        /// Unlike the master builder, this works per line: each line that passes ObterMovimentos
        /// becomes one complement record, keyed by document fields plus NumeroItem.
        /// </summary>
        public IEnumerable<Arquivo_4_10_5_ComplementarEntradaMercServEmitidasTerceiros> ObterArquivos_4_10_5_ComplementarEntradaMercServEmitidasTerceiros()
        {

            // Obter movimentos filtrados
            var movimentos = ObterMovimentos().ToList();

            // Lista para armazenar os registros criados
            var arquivos = new List<Arquivo_4_10_5_ComplementarEntradaMercServEmitidasTerceiros>();

            // Itera sobre cada movimento e cria um novo registro de complemento
            foreach (var movimento in movimentos)
            {
                // Cria um novo registro usando CreateObject
                var registroComplemento = DBGaldeZa.CreateObject<Arquivo_4_10_5_ComplementarEntradaMercServEmitidasTerceiros>();
                // These three flags are worked out once per line and drive the split of the PIS
                // and COFINS values below.
                var ehExportacao = movimento.CFOP.CfopEhExportacao();
                var tributadoPis = movimento.CstPis.CstEhTributado();
                var tributadoCofins = movimento.CstCOFINS.CstEhTributado();

                registroComplemento.DocEntry = movimento.DocEntry;
                registroComplemento.ObjType = movimento.ObjType;
                registroComplemento.ModeloDocumento = movimento.Model;
                registroComplemento.SerieSubserie = movimento.SeriesStr;
                registroComplemento.NumeroDocumento = movimento.Serial;
                registroComplemento.DataEmissaoDocumento = movimento.DocDate;
                registroComplemento.CodParticipante = movimento.CardCode;
                registroComplemento.NumeroItem = movimento.LineNum;
                registroComplemento.CSTPIS = movimento.CstPis;
                registroComplemento.AliquotaPis = movimento.AliqPIS;
                registroComplemento.BaseCalculoPIS = movimento.BasePIS;
                // The export column depends only on the CFOP and the internal-market columns
                // depend only on the CST, so the columns are filled independently. Example: an
                // export CFOP with a taxed CST and ValorPIS 10 puts 10 in both ValorPisExportacao
                // and ValorPisTributadaMercadoInterno.
                registroComplemento.ValorPisExportacao = ehExportacao ? movimento.ValorPIS : 0.00m;
                registroComplemento.ValorPisTributadaMercadoInterno = tributadoPis ? movimento.ValorPIS : 0.00m;
                // When the CST is not taxed, this column holds ValorPISIsentas, not ValorPIS. When
                // it is taxed, the column is 0.
                registroComplemento.ValorPisNaoTributadaMercadoInterno = tributadoPis ? 0.00m : movimento.ValorPISIsentas;
                registroComplemento.ValorPIS = movimento.ValorPIS;
                registroComplemento.CstCofins = movimento.CstCOFINS;
                registroComplemento.AliquotaCofins = movimento.AliqCOFINS;
                registroComplemento.BaseCalculoCofins = movimento.BaseCOFINS;
                registroComplemento.ValorCofinsExportacao = ehExportacao ? movimento.ValorCOFINS : 0.00m;
                registroComplemento.ValorCofinsTributadaMercadoInterno = tributadoCofins ? movimento.ValorCOFINS : 0.00m;
                // Same rule as PIS: ValorCOFINSIsentas is used only when the COFINS CST is not
                // taxed.
                registroComplemento.ValorCofinsNaoTributadaMercadoInterno = tributadoCofins ? 0.00m : movimento.ValorCOFINSIsentas;
                registroComplemento.ValorCofins = movimento.ValorCOFINS;
                // The appropriation date is the issue date, DocDate, not the entry date
                // DataEntradaSaida used by the master record.
                registroComplemento.DataApropriacao = movimento.DocDate;


                // Adiciona o registro preenchido na lista
                arquivos.Add(registroComplemento);

            }
            // The list is returned fully built, so later enumeration does not query the data
            // again.
            return arquivos;

        }

        /// <summary>
        /// Lazy iterator: nothing is queried until the caller enumerates it, and each enumeration
        /// runs the query again. Only lines kept by SomenteComRetencaoArquivo_4_11_4 are used. They
        /// are grouped on seven document fields, fewer than the master builder uses, so header
        /// differences such as Observacao do not split a document here.
        /// </summary>
        public IEnumerable<Arquivo_4_11_4_ComplementarRegistroEntradaMercServEmitidasTerceiros> ObterArquivos_4_11_4_ComplementarRegistroEntradaMercServEmitidasTerceiros()
        {
            // Obter movimentos com retenção para o Arquivo 4.11.4
            var movimentosComRetencao = ObterMovimentos().SomenteComRetencaoArquivo_4_11_4();

            // Agrupar movimentos por DocEntry, ObjType, CardCode, Model, SeriesStr, Serial e DocDate
            var movimentosAgrupados = movimentosComRetencao.GroupBy(c => new { c.DocEntry, c.ObjType, c.CardCode, c.Model, c.SeriesStr, c.Serial, c.DocDate });

            // Processar cada grupo de movimentos
            foreach (var movimentoAgrupado in movimentosAgrupados)
            {
                // Rates take the largest value in the group, while bases and withheld amounts are
                // summed. Example: two lines with AliqIRRF 1.5 and 0 and ValorIRRF 15 and 0 give
                // AliquotaIRRF 1.5 and ValorIRRF 15. The social security withholding has only a
                // base and a value, with no rate.
                var arquivo = new Arquivo_4_11_4_ComplementarRegistroEntradaMercServEmitidasTerceiros
                {
                    DocEntry = movimentoAgrupado.Key.DocEntry,
                    ObjType = movimentoAgrupado.Key.ObjType,
                    ModeloDocumento = movimentoAgrupado.Key.Model,
                    SerieSubserie = movimentoAgrupado.Key.SeriesStr,
                    NumeroDocumento = movimentoAgrupado.Key.Serial,
                    DataEmissaoDocumento = movimentoAgrupado.Key.DocDate,
                    CodigoParticipante = movimentoAgrupado.Key.CardCode,
                    AliquotaRetencaoPIS = movimentoAgrupado.Max(c => c.AliqPISRF),
                    BaseCalculoRetencaoPIS = movimentoAgrupado.Sum(c => c.BasePISRF),
                    ValorPISRetido = movimentoAgrupado.Sum(c => c.ValorPISRF),
                    AliquotaRetencaoCOFINS = movimentoAgrupado.Max(c => c.AliqCOFINSRF),
                    BaseCalculoRetencaoCOFINS = movimentoAgrupado.Sum(c => c.BaseCOFINSRF),
                    ValorCOFINSRetido = movimentoAgrupado.Sum(c => c.ValorCOFINSRF),
                    AliquotaIRRF = movimentoAgrupado.Max(c => c.AliqIRRF),
                    BaseCalculoIRRF = movimentoAgrupado.Sum(c => c.BaseIRRF),
                    ValorIRRF = movimentoAgrupado.Sum(c => c.ValorIRRF),
                    AliquotaRetencaoCSLL = movimentoAgrupado.Max(c => c.AliqCSLLRF),
                    BaseCalculoRetencaoCSLL = movimentoAgrupado.Sum(c => c.BaseCSLLRF),
                    ValorCSLLRetido = movimentoAgrupado.Sum(c => c.ValorCSLLRF),
                    BaseCalculoRetencaoPrevidenciaria = movimentoAgrupado.Sum(c => c.BaseINSSRF),
                    ValorRetencaoPrevidenciaria = movimentoAgrupado.Sum(c => c.ValorINSSRF)
                };

                // Retorna o registro processado
                yield return arquivo;
            }
        }
    }
}
