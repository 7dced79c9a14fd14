/*
 * Builds tax-file records for goods and services entries and exits from fiscal movement lines.
 * ObterMovimentos supplies the shared filtered, Serial-ordered query, and every public builder
 * starts from it. The master builder groups lines into document headers, looks up each document's
 * tax extensions, and attaches one item record per line. The complementary PIS/COFINS builders
 * emit one record per line. The withholding builders group lines per document and aggregate the
 * withheld amounts. Nothing is cached, so each call re-runs the movement query.
 */
using FileHelpers;
using TaxPlusDocsEletronicos.DI.Arquivos;
using TaxPlusDocsEletronicos.DI.MANs;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.IN86.Core;
using GaldeZa.Dominio.Sbo.Aquisicoes;
using GaldeZa.Dominio.Sbo.BasesFiscais;
using GaldeZa.DI.IN86.Dominio;
using GaldeZa.DI.IN86.Extension.Linq2db;
using GaldeZa.Dominio.FonteDeDadosFiscais.LivrosFiscais;
using GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais;
using GaldeZa.Dominio.Helpers;
using GaldeZa.Dominio.ObjetosAuxiliares.Ufs;
using GaldeZa.Dominio.Sbo.Empresas;
using TaxOne.Tipos;
using GaldeZa.DI.IN86.Dominio.Registros_4_11_ArquivoComplPrevSocial;
using GaldeZa.DI.IN86.Dominio.Registros_4_3_DocumentosFiscais;
using GaldeZa.DI.IN86.Dominio.Registros_4_10_ArquivosComplementaresPisCofins;

namespace GaldeZa.DI.IN86.Infra
{
    /// <summary>
    /// Builds each record from the movement source created from the apuração, plus two services
    /// resolved from the application container at construction.
    /// </summary>
    public class CargaMercadoriasServicosEntradaSaidaEmitidasPJ
    {
        /// <summary>
        /// Movement source queried by ObterMovimentos; the constructor builds it from the apuração
        /// rather than taking it from a parameter.
        /// </summary>
        private readonly ICargaDeDados _dados;
        private readonly IN86Apuracao _apuracao;
        /// <summary>
        /// Per-document tax extension lookup that supplies carrier, volume, weight and vehicle data
        /// for the master records.
        /// </summary>
        private readonly GaldeZa.Dominio.Sbo.Documentos.ITodasExtensoesDosImpostosDoDocumento _todasExtensoesDosImpostosDoDocumento;
        /// <summary>
        /// Connected SAP company passed to every extension lookup so the document is read from that
        /// company.
        /// </summary>
        private readonly IEmpresaDoSapConectada _empresaDoSap;

        /// <summary>
        /// Both services are resolved here, once per instance, so later lookups reuse them.
        /// </summary>
        public CargaMercadoriasServicosEntradaSaidaEmitidasPJ(IN86Apuracao apuracao, ICargaDeDados fonteDados)
        {
            _dados = new CargaDeDados(apuracao);
            _apuracao = apuracao;
            _todasExtensoesDosImpostosDoDocumento = Ecf.UI.AppExtentions.Resolve<GaldeZa.Dominio.Sbo.Documentos.ITodasExtensoesDosImpostosDoDocumento>(this);
            _empresaDoSap = Ecf.UI.AppExtentions.Resolve<IEmpresaDoSapConectada>(this);
        }

        /// <summary>
        /// Lazy iterator that yields one item record per movement line in the group, in the group's
        /// own order; nothing runs until the caller enumerates it.
        /// </summary>
        public IEnumerable<Arquivo_4_3_2_ItensMercadoriasServicosPJ> ObterArquivoItensMercadoriasServicos(IGrouping<dynamic, Movimento> movimentoAgrupado)
        {
            foreach (var c in movimentoAgrupado)
            {
                // Each record copies header fields again from its own line, so items repeat the
                // document key of their master. The description passes through
                // SubstringInicioAte(45) and the unit through SubstringInicioAte(3). The IPI and
                // ICMS indicators are derived from the CST together with the "outras" and
                // "isentas" amounts.
                yield return new Arquivo_4_3_2_ItensMercadoriasServicosPJ()
                {
                    DocEntry = c.DocEntry,
                    IndicadorMovimento = ObterIndicador((IndicadorOperacaoEnum)c.IndOper),
                    ModeloDocumento = c.Model,
                    SerieSubserie = c.SeriesStr,
                    NumeroDocumento = c.Serial,
                    DataEmissaoDocumento = c.DocDate,
                    NumeroItem = c.LineNum,
                    CodMercadoriaServico = c.Item,
                    DescricaoComplementar = c.Descridao.SubstringInicioAte(45),
                    CFOP = c.CFOP,
                    CodNaturezaOperacao = c.Utilizacao.ToString(),
                    ClassificacaoFiscalMercadoria = c.Ncm.NoSimbols(),
                    Quantidade = c.Qtd,
                    Unidade = c.UnitMsr.SubstringInicioAte(3),
                    ValorUnitario = c.ValorUnitario,
                    ValorTotalItem = c.ValorMercadoria,
                    ValorDescontoItem = c.ValorDesconto,
                    IndicadorTributacaoIPI = c.CstIPI.ObterIndTribIPI(c.ValorIPIOutras, c.ValorIPIIsentas),
                    AliquotaIPI = c.AliqIPI,
                    BaseCalculoIPI = c.BaseIPI,
                    ValorIPI = c.ValorIPI,
                    SituacaoTributariaEstadual = c.CstICMS.NoSimbols(),
                    IndicadorTributacaoICMS = c.CstICMS.ObterIndTribICMS(c.ValorICMSOutras, c.ValorICMSIsentas),
                    AliquotaICMS = c.AliqICMS,
                    BaseCalculoICMSProprio = c.BaseICMS,
                    ValorICMSProprio = c.ValorICMS,
                    BaseCalculoICMSST = c.BaseICMSSt,
                    ValorICMSST = c.ValorICMSSt,
                    IndicadorMovimentacaoFisicaMercadoria = null,
                    CodSituacaoTributariaIPI = c.Situacao,

                    ObjType = c.ObjType
                };
            }
        }

        /// <summary>
        /// Maps the operation indicator to a one-letter movement code.
        /// </summary>
        private string ObterIndicador(IndicadorOperacaoEnum indOper)
        {
            // Only EntradaContribuinte yields "E"; every other enum value falls through to "S".
            if (indOper == IndicadorOperacaoEnum.EntradaContribuinte)
            {
                return "E";
            }

            return "S";
        }

        /// <summary>
        /// Shared base query: keeps only the models in IN86Constantes.ModelosRegistroC100, applies
        /// SomenteSemSequenciaExternas, and orders by Serial. It returns an IQueryable, so callers
        /// can add filters before it executes.
        /// </summary>
        public IQueryable<Movimento> ObterMovimentos()
        {
            return _dados.Movimentos
                .SomenteModelos(IN86Constantes.ModelosRegistroC100)
                .SomenteSemSequenciaExternas()
                .OrderBy(c => c.Serial);
        }

        /// <summary>
        /// Builds one master record per distinct header combination, each with its item records
        /// attached.
        /// </summary>
        public IEnumerable<Arquivo_4_3_1_MestreMercadoriasServicosPJ> ObterArquivosMestresMercadoriasServicos()
        {
            var retorno = new List<Arquivo_4_3_1_MestreMercadoriasServicosPJ>();

            var movimentos = ObterMovimentos();

            // The key has twelve fields, so lines of one DocEntry that differ in any of them, such
            // as Observacao or DataEntradaSaida, become separate masters. ToList runs the query
            // once, before the loop starts.
            foreach (var movimentoAgrupado in movimentos.GroupBy(c => new
            {
                c.DocEntry,
                c.IndOper,
                c.Model,
                c.SeriesStr,
                c.Serial,
                c.DocDate,
                c.CardCode,
                c.DataEntradaSaida,
                c.InscrEstadual,
                c.IndNatFrete,
                c.Observacao,
                c.ObjType
            }).ToList())
            {
                // One extension lookup per group; a document split into several groups is looked
                // up again for each group.
                var extensoesDoImpostoPorDocumento = ObterExtensoesDosImpostosDoDocumento(movimentoAgrupado.Key.DocEntry, movimentoAgrupado.Key.ObjType);

                var arquivo = DBTaxOne.CreateObject<Arquivo_4_3_1_MestreMercadoriasServicosPJ>();
                arquivo.DocEntry = movimentoAgrupado.Key.DocEntry;
                arquivo.IndicadorMovimento = ObterIndicador((IndicadorOperacaoEnum)movimentoAgrupado.Key.IndOper);
                arquivo.ModeloDocumento = movimentoAgrupado.Key.Model;
                arquivo.SerieSubserie = movimentoAgrupado.Key.SeriesStr;
                arquivo.NumeroDocumento = movimentoAgrupado.Key.Serial;
                arquivo.DataEmissaoDocumento = movimentoAgrupado.Key.DocDate;
                arquivo.CodParticipante = movimentoAgrupado.Key.CardCode;
                arquivo.DataSaidaEntrada = movimentoAgrupado.Key.DataEntradaSaida;
                // Totals are sums over the group's lines; for example, lines with ValorMercadoria
                // 100 and 50 give ValorMercadoriasTotal 150.
                arquivo.ValorMercadoriasTotal = movimentoAgrupado.Sum(x => x.ValorMercadoria);
                arquivo.ValorDescontoTotal = movimentoAgrupado.Sum(x => x.ValorDesconto);
                arquivo.ValorFrete = movimentoAgrupado.Sum(x => x.ValorFrete);
                arquivo.ValorSeguro = movimentoAgrupado.Sum(x => x.ValorSeguro);
                arquivo.ValorOutrasDespesas = movimentoAgrupado.Sum(x => x.ValorOutrasDA);
                arquivo.ValorTotalIPI = movimentoAgrupado.Sum(x => x.ValorIPI);
                arquivo.ValorICMSSTTotal = movimentoAgrupado.Sum(x => x.ValorICMSSt);
                arquivo.ValorTotalNotaFiscal = movimentoAgrupado.Sum(x => x.ValorContabil);
                // The key value passes through NoSimbols and then SubstringInicioAte(14).
                arquivo.IESubstitutoTributario = movimentoAgrupado.Key.InscrEstadual.NoSimbols().SubstringInicioAte(14);
                arquivo.ViaTransporte = string.Empty;
                arquivo.CodTransportador = extensoesDoImpostoPorDocumento.Carrier;
                // QoP is converted to decimal with To<decimal>.
                arquivo.QuantidadeVolumes = extensoesDoImpostoPorDocumento.QoP.To<decimal>();
                // Max over strings picks the ordinally greatest unit, not the most frequent one.
                // For example, "CX" and "UN" give "UN".
                arquivo.EspecieVolume = movimentoAgrupado.Max(x => x.UnitMsr);
                arquivo.PesoBruto = extensoesDoImpostoPorDocumento.GrsWeight;
                arquivo.PesoLiquido = extensoesDoImpostoPorDocumento.NetWeight;
                arquivo.FreteModalidade = movimentoAgrupado.Key.IndNatFrete;
                arquivo.IdentificacaoVeiculo = extensoesDoImpostoPorDocumento.Vehicle;
                arquivo.IndicadorSituacaoCancelamentoDocumento = null;
                arquivo.TipoFatura = null;
                arquivo.Observacao = movimentoAgrupado.Key.Observacao.SubstringInicioAte(45);
                arquivo.ADE = null;
                arquivo.ModeloDocReferenciado = null;
                arquivo.SerieSubserieDocReferenciado = null;
                arquivo.NumeroDocReferenciado = 0;
                arquivo.CodParticipanteDocReferenciado = null;

                arquivo.ObjType = movimentoAgrupado.Key.ObjType;
                // ToList runs the lazy item iterator now, while the group is in hand, so the
                // stored list does not defer work to later enumeration.
                arquivo.Arquivos_4_3_2_ItensMercadoriasServicosPJs = ObterArquivoItensMercadoriasServicos(movimentoAgrupado).ToList();

                retorno.Add(arquivo);
            }

            return retorno;
        }

        /// <summary>
        /// Per line, not grouped; the input is the base query narrowed by SomenteEntradas, and each
        /// line yields one PIS/COFINS complementary record.
        /// </summary>
        internal IEnumerable<Arquivo_4_10_4_RegistroComplementarEntradaMercServEmitidasPropriaPJ> ObterArquivos_4_10_4_ComplementarSaidaMercServEmitidasPropriaPJ()
        {
            var movimentos = ObterMovimentos().SomenteEntradas().ToList();
            var retorno = new List<Arquivo_4_10_4_RegistroComplementarEntradaMercServEmitidasPropriaPJ>();

            foreach (var movimento in movimentos)
            {
                var arquivo = DBTaxOne.CreateObject<Arquivo_4_10_4_RegistroComplementarEntradaMercServEmitidasPropriaPJ>();

                // The three flags are computed once per line and drive the split of PIS and COFINS
                // values into export, taxed-domestic and untaxed-domestic columns.
                var cfopEhExportacao = movimento.CFOP.CfopEhExportacao();

                var cstPisEhTributado = movimento.CstPis.CstEhTributado();

                var cstCofinsEhTributado = movimento.CstCOFINS.CstEhTributado();

                arquivo.DocEntry = movimento.DocEntry;
                arquivo.ObjType = movimento.ObjType;
                arquivo.ModeloDocumento = movimento.Model;
                arquivo.SerieSubserie = movimento.SeriesStr;
                arquivo.NumeroDocumento = movimento.Serial;
                arquivo.DataEmissaoDocumento = movimento.DocDate;
                arquivo.NumeroItem = movimento.LineNum;
                arquivo.CSTPIS = movimento.CstPis;
                arquivo.AliquotaPis = movimento.AliqPIS;
                arquivo.BaseCalculoPIS = movimento.BasePIS;
                // The export split depends only on the CFOP and the domestic split only on the
                // CST, so one line can fill both. For example, an export CFOP with a taxed CST and
                // ValorPIS 12 gives 12 as export, 12 as taxed-domestic and 0 as untaxed.
                arquivo.ValorPisExportacao = cfopEhExportacao ? movimento.ValorPIS : 0;
                arquivo.ValorPisTributadaMercadoInterno = cstPisEhTributado ? movimento.ValorPIS : 0;
                // The untaxed column takes ValorPISIsentas rather than ValorPIS; when the CST is
                // taxed it is 0.
                arquivo.ValorPisNaoTributadaMercadoInterno = cstPisEhTributado ? 0 : movimento.ValorPISIsentas;
                arquivo.ValorPIS = movimento.ValorPIS;
                arquivo.CstCofins = movimento.CstCOFINS;
                arquivo.AliquotaCofins = movimento.AliqCOFINS;
                arquivo.BaseCalculoCofins = movimento.BaseCOFINS;
                arquivo.ValorCofinsExportacao = cfopEhExportacao ? movimento.ValorCOFINS : 0;
                arquivo.ValorCofinsTributadaMercadoInterno = cstCofinsEhTributado ? movimento.ValorCOFINS : 0;
                // Same rule as for PIS: a taxed CST zeroes this column, and otherwise
                // ValorCOFINSIsentas is used.
                arquivo.ValorCofinsNaoTributadaMercadoInterno = cstCofinsEhTributado ? 0 : movimento.ValorCOFINSIsentas;
                arquivo.ValorCofins = movimento.ValorCOFINS;
                // The appropriation date is the emission date.
                arquivo.DataApropriacao = movimento.DocDate;

                retorno.Add(arquivo);
            }

           return retorno;
        }

        /// <summary>
        /// Fetches the tax extensions for one document through the connected company, keyed by
        /// object type and DocEntry.
        /// </summary>
        GaldeZa.Dominio.Sbo.Documentos.ExtensoesDosImpostosDoDocumento ObterExtensoesDosImpostosDoDocumento(int docEntry,  int objType) => 
            _todasExtensoesDosImpostosDoDocumento.ObterPorDocumento(_empresaDoSap, objType, docEntry);

        /// <summary>
        /// One PIS/COFINS complementary record per exit line. There is no export or domestic split
        /// here, only CST, rate, base and value for each tax.
        /// </summary>
        public IEnumerable<Arquivo_4_10_1_RegistroComplementarSaidaMercadoriasServicos> ObterArquivos_4_10_1_RegistroSaidaComplMercServ()
        {
            var movimentos = ObterMovimentos().SomenteSaidas().ToList();
            var retorno = new List<Arquivo_4_10_1_RegistroComplementarSaidaMercadoriasServicos>();

            foreach (var movimento in movimentos)
            {
                var arquivo = DBTaxOne.CreateObject<Arquivo_4_10_1_RegistroComplementarSaidaMercadoriasServicos>();

                arquivo.DocEntry = movimento.DocEntry;
                arquivo.ObjType = movimento.ObjType;
                arquivo.ModeloDocumento = movimento.Model;
                arquivo.SerieSubserie = movimento.SeriesStr;
                arquivo.NumeroDocumento = movimento.Serial;
                arquivo.DataEmissaoDocumento = movimento.DocDate;
                arquivo.NumeroItem = movimento.LineNum;
                arquivo.CstPisPasep = movimento.CstPis;
                arquivo.AliquotaPisPasep = movimento.AliqPIS;
                arquivo.BaseCalculoPisPasep = movimento.BasePIS;
                arquivo.ValorPisPasep = movimento.ValorPIS;
                arquivo.CstCofins = movimento.CstCOFINS;
                arquivo.AliquotaCofins = movimento.AliqCOFINS;
                arquivo.BaseCalculoCofins = movimento.BaseCOFINS;
                arquivo.ValorCofins = movimento.ValorCOFINS;
                arquivo.DataApropriacao = movimento.DocDate;

                retorno.Add(arquivo);
            }

            return retorno;
        }

        /// <summary>
        /// Withholding summary for exits, one record per document key. Only lines kept by
        /// SomenteComRetencaoArquivo4_11_1 take part.
        /// </summary>
        public List<Arquivo_4_11_1_ComplementarRegistroSaidaMercadoriasServicos> ObterArquivo4_11_1ComplementarRegistroSaidaMercadoriasServicos()
        {
            var movimentos = ObterMovimentos().SomenteSaidas().SomenteComRetencaoArquivo4_11_1();
            var retorno = new List<Arquivo_4_11_1_ComplementarRegistroSaidaMercadoriasServicos>();

            // ToList runs the grouped query before any record is built.
            foreach (var movimento in movimentos.GroupBy(c => new { c.DocEntry, c.Model, c.SeriesStr, c.Serial, c.DocDate, c.ObjType }).ToList())
            {
                var arquivo = DBTaxOne.CreateObject<Arquivo_4_11_1_ComplementarRegistroSaidaMercadoriasServicos>();

                arquivo.DocEntry = movimento.Key.DocEntry;
                arquivo.ModeloDocumento = movimento.Key.Model;
                arquivo.SerieSubserie = movimento.Key.SeriesStr;
                arquivo.NumeroDocumento = movimento.Key.Serial;
                arquivo.DataEmissaoDocumento = movimento.Key.DocDate;
                // Rates take the group maximum while bases and values are summed. For example,
                // AliqPISRF values 0.65 and 0 give 0.65, and BasePISRF values 100 and 200 give
                // 300.
                arquivo.AliquotaRetencaoPIS = movimento.Max(c => c.AliqPISRF);
                arquivo.BaseCalculoRetencaoPIS = movimento.Sum(c => c.BasePISRF);
                arquivo.ValorPISRetido = movimento.Sum(c => c.ValorPISRF);
                arquivo.AliquotaRetencaoCOFINS = movimento.Max(c => c.AliqCOFINSRF);
                arquivo.BaseCalculoRetencaoCOFINS = movimento.Sum(c => c.BaseCOFINSRF);
                arquivo.ValorCOFINSRetido = movimento.Sum(c => c.ValorCOFINSRF);
                arquivo.AliquotaIRRF = movimento.Max(c => c.AliqIRRF);
                arquivo.BaseCalculoIRRF = movimento.Sum(c => c.BaseIRRF);
                arquivo.ValorIRRF = movimento.Sum(c => c.ValorIRRF);
                arquivo.AliquotaRetencaoCSLL = movimento.Max(c => c.AliqCSLLRF);
                arquivo.BaseCalculoRetencaoCSLL = movimento.Sum(c => c.BaseCSLLRF);
                arquivo.ValorCSLLRetido = movimento.Sum(c => c.ValorCSLLRF);
                // Social-security withholding has only a base and a value, both summed; there is
                // no rate field to fill.
                arquivo.BaseCalculoRetencaoPrevidenciaria = movimento.Sum(c => c.BaseINSSRF);
                arquivo.ValorRetencaoPrevidenciaria = movimento.Sum(c => c.ValorINSSRF);
                arquivo.ObjType = movimento.Key.ObjType;

                retorno.Add(arquivo);
            }

            return retorno;
        }

        /// <summary>
        /// Lazy counterpart of the exit summary, for entries filtered by
        /// SomenteComRetencaoArquivo_4_11_3. The query and grouping execute when enumeration
        /// starts, and again on every new enumeration.
        /// </summary>
        public IEnumerable<Arquivo_4_11_3_ComplementarRegistroEntradaMercServEmitidasPropriaPJ> ObterArquivo_4_11_3_ComplementarRegistroEntradaMercServEmitidasPropriaPJ()
        {
            var movimentos = ObterMovimentos().SomenteEntradas().SomenteComRetencaoArquivo_4_11_3();

            // The same six-field key and the same Max-for-rates, Sum-for-amounts rule as the exit
            // summary apply.
            foreach (var movimento in movimentos.GroupBy(c => new { c.DocEntry, c.ObjType, c.Model, c.SeriesStr, c.Serial, c.DocDate }).ToList())
            {
                // The three rural-production subrogation fields are always written as 0, since no
                // movement field feeds them.
                yield return new Arquivo_4_11_3_ComplementarRegistroEntradaMercServEmitidasPropriaPJ
                {
                    DocEntry = movimento.Key.DocEntry,
                    ObjType = movimento.Key.ObjType,
                    ModeloDocumento = movimento.Key.Model,
                    SerieSubserie = movimento.Key.SeriesStr,
                    NumeroDocumento = movimento.Key.Serial,
                    DataEmissaoDocumento = movimento.Key.DocDate,
                    AliquotaRetencaoPIS = movimento.Max(c => c.AliqPISRF),
                    BaseCalculoRetencaoPIS = movimento.Sum(c => c.BasePISRF),
                    ValorPISRetido = movimento.Sum(c => c.ValorPISRF),
                    AliquotaRetencaoCOFINS = movimento.Max(c => c.AliqCOFINSRF),
                    BaseCalculoRetencaoCOFINS = movimento.Sum(c => c.BaseCOFINSRF),
                    ValorCOFINSRetido = movimento.Sum(c => c.ValorCOFINSRF),
                    AliquotaIRRF = movimento.Max(c => c.AliqIRRF),
                    BaseCalculoIRRF = movimento.Sum(c => c.BaseIRRF),
                    ValorIRRF = movimento.Sum(c => c.ValorIRRF),
                    AliquotaRetencaoCSLL = movimento.Max(c => c.AliqCSLLRF),
                    BaseCalculoRetencaoCSLL = movimento.Sum(c => c.BaseCSLLRF),
                    ValorCSLLRetido = movimento.Sum(c => c.ValorCSLLRF),
                    BaseCalculoRetencaoPrevidenciaria = movimento.Sum(c => c.BaseINSSRF),
                    ValorRetencaoPrevidenciaria = movimento.Sum(c => c.ValorINSSRF),
                    AliquotaPrevidenciariaSobreProducaoRuralSubrogacao = 0,
                    BaseCalculoPrevidenciariaSobreProducaoRuralSubrogacao = 0,
                    ValorPrevidenciariaSobreProducaoRuralSubrogacao = 0
                };
            }
        }
    }
}
