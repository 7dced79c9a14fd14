/*
 * Builds IN86 service-invoice records from the fiscal movements supplied by a data-load source:
 * master invoice records with their item records nested inside, PIS/COFINS complementary records
 * per line, and withheld-tax complementary records per document. Every public method starts from
 * ObterMovimentos, whose filtered query is materialized with ToList before any grouping or
 * iteration, so grouping and sums run in memory. The master and 4.11.2 methods are lazy iterators
 * that re-run the query on each enumeration, while the 4.10.2 method fills a list eagerly.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LinqToDB.Data;
using GaldeZa.DI.IN86.Dominio;
using GaldeZa.DI.IN86.Dominio.Registros_4_3_DocumentosFiscais;
using GaldeZa.DI.IN86.Dominio.Registros_4_10_ArquivosComplementaresPisCofins;
using GaldeZa.DI.IN86.Dominio.Registros_4_11_ArquivoComplPrevSocial;
using GaldeZa.Dominio;
using GaldeZa.Dominio.FonteDeDadosFiscais.DocumentosFiscais;
using GaldeZa.Dominio.FonteDeDadosFiscais.EFDPisCofins;
using GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais;
using GaldeZa.Dominio.FonteDeDadosFiscais.TiposAuxiliares;

#endregion

namespace GaldeZa.DI.IN86.Infra
{
    public class CargaNotasFiscaisDeServicoEmitidasPJ : ICargaNotasFiscaisDeServicoEmitidasPJ
    {
        /// <summary>
        /// Set once in the constructor and read by ObterMovimentos for every public method.
        /// </summary>
        private readonly ICargaDeDados _cargaDeDados;

        public CargaNotasFiscaisDeServicoEmitidasPJ
        (
            GaldeZa.DI.IN86.Dominio.IN86Apuracao apuracao,
            ICargaDeDados cargaDeDados = null
        )
        {
            // An injected source takes precedence; the apuracao is used only to build the fallback
            // CargaDeDados when none is passed.
            _cargaDeDados = cargaDeDados ?? new CargaDeDados(apuracao);
        }

        private IQueryable<Movimento> ObterMovimentos()
        {
            // Drops movements whose CNPJ equals the empty string or whose SeqCode is in
            // CodigoSequenciaExternas, then keeps models in ModelosServico minus those in
            // ModelosServicoIgnorados. The result stays an IQueryable, so callers can chain
            // further filters before it executes.
            var movimentos =
                _cargaDeDados.Movimentos.Where(c => c.Cnpj != string.Empty &&
                                                    !IN86Extension.CodigoSequenciaExternas.Contains(c.SeqCode))
                    .SomenteModelos(IN86Extension.ModelosServico).SomenteSemModelos(IN86Extension.ModelosServicoIgnorados);


            return movimentos;
        }

        public IEnumerable<Arquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ> ObterArquivoMestreNotasFiscaisServicoEmitidasPJ()
        {
            var movimentos = ObterMovimentos();

            // The key holds document-level values such as discount, IRRF and cancellation besides
            // the document identity, so lines of one document that differ in any of these fields
            // end up in separate master records.
            var notasFiscais = movimentos.
                                    ToList().
                                       GroupBy(c => new { c.DocEntry, c.Cnpj, c.SeriesStr, c.Serial, c.DocDate, c.CardCode, c.ValorDesconto, c.AliqIRRF, c.BaseIRRF, c.ValorIRRF, c.Cancelado, c.ObjType });


            foreach (var movimentoComCnpjAgrupado in notasFiscais)
            {
                // The service total sums ValorContabil over the group's lines, e.g. lines of 100
                // and 50 give 150, while discount and IRRF come from the key and are taken once
                // per document, not summed. Cancelado maps to "S" or "N", and the item records are
                // materialized into a list here.
                var registro = new Arquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ()
                {
                    DocEntry = movimentoComCnpjAgrupado.Key.DocEntry,
                    SerieSubserieDoDocumento = movimentoComCnpjAgrupado.Key.SeriesStr,
                    NumeroDoDocumento = movimentoComCnpjAgrupado.Key.Serial,
                    DataDeEmissaoDoDocumento = movimentoComCnpjAgrupado.Key.DocDate,
                    CodigoDoParticipante = movimentoComCnpjAgrupado.Key.CardCode,
                    ValorTotalDoServico = movimentoComCnpjAgrupado.Sum(c => c.ValorContabil),
                    ValorTotalDoDesconto = movimentoComCnpjAgrupado.Key.ValorDesconto,

                    AliquotaDoIRRF = movimentoComCnpjAgrupado.Key.AliqIRRF,
                    BaseDeCalculoDoIRRF = movimentoComCnpjAgrupado.Key.BaseIRRF,
                    ValorDoIRRF = movimentoComCnpjAgrupado.Key.ValorIRRF,
                    IndicadorDeSituacaoDeCancelamentoDoDocumento =  movimentoComCnpjAgrupado.Key.Cancelado ? "S" : "N",
                    Arquivos_4_3_6_ItensNotasFiscaisServicoEmitidasPJs = ObterArquivoItensNotasFiscaisServicoEmitidasPJ(movimentoComCnpjAgrupado).ToList(),
                    ObjType = movimentoComCnpjAgrupado.Key.ObjType
                };

                // Records are produced one group at a time as the caller enumerates.
                yield return registro;
            }
        }

        /// <summary>
        /// Emits one item record per movement in the group, in the group's order. The parameter
        /// accepts the anonymous-key groups from the master method because IGrouping is covariant
        /// in its key.
        /// </summary>
        private IEnumerable<Arquivo_4_3_6_ItensNotasFiscaisServicoEmitidasPJ> ObterArquivoItensNotasFiscaisServicoEmitidasPJ(IGrouping<object, Movimento> movimentoComCnpjAgrupado)
        {
            foreach (var item in movimentoComCnpjAgrupado)
            {
                // The per-item value is ValorUnitario, whereas the master total is built from
                // ValorContabil. The description is passed through SubstringInicioAte with a limit
                // of 45.
                var registro = new Arquivo_4_3_6_ItensNotasFiscaisServicoEmitidasPJ()
                {
                    DocEntry = item.DocEntry,
                    SerieSubserieDoDocumento = item.SeriesStr,
                    NumeroDoDocumento = item.Serial,
                    DataDeEmissaoDoDocumento = item.DocDate,
                    NumeroDoItem = item.LineNum,
                    CodigoDoServico = item.Item,
                    DescricaoComplementarDoServico = item.Descridao.SubstringInicioAte(45),
                    ValorDoServico = item.ValorUnitario,
                    ValorDoDescontoDoServico = item.ValorDescontoLinha,
                    AliquotaDoISS = item.AliqIss,
                    BaseDeCalculoDoISS = item.BaseIss,
                    ValorDoISS = item.ValorIss,
                    ObjType = item.ObjType
                };

                yield return registro;
            }
        }

        public IEnumerable<Arquivo_4_10_2_RegistroComplementarSaidaMercServNaoSujeitoIcms> ObterArquivos_4_10_2_ComplementaresRegistrosSaidasMercServNaoSujeitosIcms()
        {
            var retorno = new List<Arquivo_4_10_2_RegistroComplementarSaidaMercServNaoSujeitoIcms>();


            // Only movements with IndOper equal to 1 and a Model matching the first entry of
            // ModelosServico are kept, ordered by Serial. One record is produced per movement
            // line, with no grouping by document.
            foreach (var movimento in ObterMovimentos().Where(x => x.IndOper == 1 && x.Model == IN86Extension.ModelosServico[0]).OrderBy(x => x.Serial).ToList())
            {
                // Instances come from DBGaldeZa.CreateObject rather than a constructor call,
                // unlike the other record types built here.
                var regisro = DBGaldeZa.CreateObject<Arquivo_4_10_2_RegistroComplementarSaidaMercServNaoSujeitoIcms>();


                regisro.DocEntry = movimento.DocEntry;
                regisro.ObjType = movimento.ObjType;
                regisro.SerieSubserie = movimento.SeriesStr;
                regisro.NumeroDocumento = movimento.Serial;
                regisro.DataEmissaoDocumento = movimento.DocDate;
                regisro.NumeroItem = movimento.LineNum;
                regisro.CstPisPasep = movimento.CstPis;
                regisro.AliquotaPisPasep = movimento.AliqPIS;
                regisro.BaseCalculoPisPasep = movimento.BasePIS;
                regisro.ValorPisPasep = movimento.ValorPIS;
                regisro.CstCofins = movimento.CstCOFINS;
                regisro.AliquotaCofins = movimento.AliqCOFINS;
                regisro.BaseCalculoCofins = movimento.BaseCOFINS;
                regisro.ValorCofins = movimento.ValorCOFINS;
                // The appropriation date reuses the document date, so it always equals
                // DataEmissaoDocumento.
                regisro.DataApropriacao = movimento.DocDate;


                retorno.Add(regisro);
            }

            return retorno;
        }

        public IEnumerable<Arquivo_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosIcms> ObterArquivos_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosIcms()
        {

            // Outputs with withholdings for this record are grouped by document identity alone,
            // and ToList runs the query before the first record is yielded.
            foreach (var notaFiscal in ObterMovimentos().SomenteSaidas().SomenteComRetencaoArquivo_4_11_2().
                GroupBy(m => new { m.DocEntry, m.ObjType, m.SeriesStr, m.Serial, m.DocDate }).ToList())
            {
                // Rates take the largest value across the document's lines, while bases and
                // withheld amounts are summed, e.g. lines withholding PIS of 6.50 and 3.25 at rate
                // 0.65 give ValorPISRetido 9.75 and AliquotaRetencaoPIS 0.65. The social-security
                // withholding gets only a base and a value, with no rate.
                yield return new Arquivo_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosIcms()
                {
                    DocEntry =  notaFiscal.Key.DocEntry,
                    ObjType =    notaFiscal.Key.ObjType,
                    SerieSubserie =   notaFiscal.Key.SeriesStr,
                    NumeroDocumento =     notaFiscal.Key.Serial,
                    DataEmissaoDocumento =    notaFiscal.Key.DocDate,
                    AliquotaRetencaoPIS =        notaFiscal.Max(m => m.AliqPISRF),
                    BaseCalculoRetencaoPIS =        notaFiscal.Sum(m => m.BasePISRF),
                    ValorPISRetido =        notaFiscal.Sum(m => m.ValorPISRF),
                    AliquotaRetencaoCOFINS =        notaFiscal.Max(m => m.AliqCOFINSRF),
                    BaseCalculoRetencaoCOFINS =        notaFiscal.Sum(m => m.BaseCOFINSRF),
                    ValorCOFINSRetido =        notaFiscal.Sum(m => m.ValorCOFINSRF),
                    AliquotaRetencaoCSLL =        notaFiscal.Max(m => m.AliqCSLLRF),
                    BaseCalculoRetencaoCSLL =        notaFiscal.Sum(m => m.BaseCSLLRF),
                    ValorCSLLRetido =        notaFiscal.Sum(m => m.ValorCSLLRF),
                    BaseCalculoRetencaoPrevidenciaria =        notaFiscal.Sum(m => m.BaseINSSRF),
                    ValorRetencaoPrevidenciaria =        notaFiscal.Sum(m => m.ValorINSSRF),
                };
            }
        }
    }
}
