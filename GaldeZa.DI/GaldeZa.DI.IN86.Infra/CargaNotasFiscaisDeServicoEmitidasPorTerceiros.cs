/*
 * Builds IN86 records for service invoices issued by third parties from the movement rows of an
 * ICargaDeDados source. One filtered query feeds every public builder. The master builder groups
 * rows per document and nests item records built from that same group. The two complementary
 * builders keep only entry movements and emit one record per row, one for PIS/COFINS amounts and
 * one for withheld taxes. No state is shared between calls apart from the data source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.IN86.Dominio;
using GaldeZa.DI.IN86.Dominio.Registros_4_10_ArquivosComplementaresPisCofins;
using GaldeZa.DI.IN86.Dominio.Registros_4_11_ArquivoComplPrevSocial;
using GaldeZa.DI.IN86.Dominio.Registros_4_3_DocumentosFiscais;
using GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais;
using GaldeZa.Dominio.Utilidades.Extension;

namespace GaldeZa.DI.IN86.Infra
{
    public class CargaNotasFiscaisDeServicoEmitidasPorTerceiros : ICargaNotasFiscaisDeServicoEmitidasPorTerceiros
    {
        /// <summary>
        /// Data source read by every builder; it is either injected or created from the apuracao in
        /// the constructor.
        /// </summary>
        private readonly ICargaDeDados _cargaDeDados;

        public List<Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros> ArquivosMestreNotasFiscaisServicoEmitidasPorTerceiros { get; private set; } = new List<Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros>();

        /// <summary>
        /// When cargaDeDados is null, a CargaDeDados built from the apuracao is used.
        /// </summary>
        public CargaNotasFiscaisDeServicoEmitidasPorTerceiros(IN86Apuracao apuracao, ICargaDeDados cargaDeDados = null)
        {
            _cargaDeDados = cargaDeDados ?? new CargaDeDados(apuracao);
        }

        public List<Movimento> MovimentosDeServicoPorTerceiros { get; private set; }

        /// <summary>
        /// Base filter for all builders: it keeps movements whose SeqCode is in
        /// IN86Extension.CodigoSequenciaExternas, then narrows them with SomenteModelos("03"). It
        /// returns an IQueryable, so nothing is read until a caller materialises it.
        /// </summary>
        private IQueryable<Movimento> ObterMovimentos()
        {
            return _cargaDeDados.Movimentos.Where(c => IN86Extension.CodigoSequenciaExternas.Contains(c.SeqCode)).SomenteModelos("03");
        }

        public IEnumerable<Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros> ObterArquivoMestreNotasFiscaisServicoEmitidasPorTerceiros()
        {
            // The key holds every header field, not just DocEntry. Two rows of the same DocEntry
            // that differ in any key field, such as ValorDesconto, land in separate groups and so
            // become separate master records. ToList runs the query once before the loop.
            var movimentoComCnpjAgrupado = ObterMovimentos().GroupBy(c => new { DocEntry = c.DocEntry, Cnpj = c.Cnpj, SeriesStr = c.SeriesStr, Serial = c.Serial, DocDate = c.DocDate, CardCode = c.CardCode, ValorDesconto = c.ValorDesconto, AliqIRRF = c.AliqIRRF, BaseIRRF = c.BaseIRRF, ValorIRRF = c.ValorIRRF, Cancelado = c.Cancelado, ObjType = c.ObjType }).ToList();

            // Because the method yields, this code runs only when the caller enumerates the
            // result, and each new enumeration runs the query again.
            foreach (var item in movimentoComCnpjAgrupado)
            {
                // ValorTotalDoServico adds ValorContabil over the group's rows, so lines of 100
                // and 50 give 150. Discount and IRRF values come from the key, so they are taken
                // once per document rather than summed. The item list is built eagerly with
                // ToList.
                yield return new Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros
                {
                    DocEntry = item.Key.DocEntry,
                    SerieSubserieDoDocumento = item.Key.SeriesStr,
                    NumeroDoDocumento = item.Key.Serial,
                    DataDeEmissaoDoDocumento = item.Key.DocDate,
                    CodigoDoParticipante = item.Key.CardCode,
                    ValorTotalDoServico = item.Sum(c => c.ValorContabil),
                    ValorTotalDoDesconto = item.Key.ValorDesconto,
                    AliquotaDoIRRF = item.Key.AliqIRRF,
                    BaseDeCalculoDoIRRF = item.Key.BaseIRRF,
                    ValorDoIRRF = item.Key.ValorIRRF,
                    Arquivos_4_3_9_ItensNotasFiscaisServicoEmitidasPorTerceiros = ObterArquivoItensNotasFiscaisServicoEmitidasPorTerceiros(item).ToList(),
                    ObjType = item.Key.ObjType
                };
            }
        }

        /// <summary>
        /// Yields one item record per row of the group, in group order, and repeats the document
        /// header fields on each item. The anonymous-keyed group is accepted as
        /// IGrouping&lt;object, Movimento&gt; through interface covariance.
        /// </summary>
        private IEnumerable<Arquivo_4_3_9_ItensNotasFiscaisServicoEmitidasPorTerceiros> ObterArquivoItensNotasFiscaisServicoEmitidasPorTerceiros(IGrouping<object, Movimento> movimentoComCnpjAgrupado)
        {
            foreach (var item in movimentoComCnpjAgrupado)
            {
                yield return new Arquivo_4_3_9_ItensNotasFiscaisServicoEmitidasPorTerceiros
                {
                    DocEntry = item.DocEntry,
                    SerieSubserieDoDocumento = item.SeriesStr,
                    NumeroDoDocumento = item.Serial,
                    DataDeEmissaoDoDocumento = item.DocDate,
                    CodigoDoParticipante = item.CardCode,
                    NumeroDoItem = item.LineNum,
                    CodigoDoServico = item.Item,
                    DescricaoComplementarDoServico = item.Descridao,
                    ValorDoServico = item.ValorUnitario,
                    ValorDoDescontoDoServico = item.ValorDescontoLinha,
                    AliquotaDoISS = item.AliqIss,
                    BaseDeCalculoDoISS = item.BaseIss,
                    ValorDoISS = item.ValorIss,
                    ObjType = item.ObjType
                };
            }
        }

        /// <summary>
        /// Builds one record per entry movement row, not per document. Unlike the master builder,
        /// it fills a list eagerly, so the query runs when the method is called.
        /// </summary>
        public IEnumerable<Arquivo_4_10_6_ComplementarEntradaServNaoSujeitoIcms> ObterArquivos_4_10_6_ComplementarEntradaServNaoSujeitoIcms()
        {
            var movimentosParaComplementoDeRegistro = ObterMovimentos().SomenteEntradas().ToList();
            var arquivos = new List<Arquivo_4_10_6_ComplementarEntradaServNaoSujeitoIcms>();

            foreach (var movimento in movimentosParaComplementoDeRegistro)
            {
                var arquivo = DBGaldeZa.CreateObject<Arquivo_4_10_6_ComplementarEntradaServNaoSujeitoIcms>();

                // Export status is judged from the CFOP, while taxation is judged separately from
                // each CST, so PIS and COFINS can be classed differently on the same row.
                var cfopEhExportacao = IN86Extension.CfopEhExportacao(movimento.CFOP);
                var cstPisTributado = IN86Extension.CstEhTributado(movimento.CstPis);
                var cstcofinsEhTributado = IN86Extension.CstEhTributado(movimento.CstCOFINS);

                arquivo.DocEntry = movimento.DocEntry;
                arquivo.ObjType = movimento.ObjType;
                arquivo.SerieSubserie = movimento.SeriesStr;
                arquivo.NumeroDocumento = movimento.Serial;
                arquivo.DataEmissaoDocumento = movimento.DocDate;
                arquivo.CodParticipante = movimento.CardCode;
                arquivo.NumeroItem = movimento.LineNum;
                arquivo.CSTPIS = movimento.CstPis;
                arquivo.AliquotaPis = movimento.AliqPIS;
                arquivo.BaseCalculoPIS = movimento.BasePIS;
                // The export and taxed-domestic fields are independent. A row with an export CFOP
                // and a taxed CST carries ValorPIS in both fields.
                arquivo.ValorPisExportacao = cfopEhExportacao ? movimento.ValorPIS : decimal.Zero;
                arquivo.ValorPisTributadaMercadoInterno = cstPisTributado ? movimento.ValorPIS : decimal.Zero;
                // The non-taxed domestic amount comes from ValorPISIsentas rather than ValorPIS,
                // and it is zero whenever the CST is taxed. Each row therefore fills at most one
                // of the two domestic fields.
                arquivo.ValorPisNaoTributadaMercadoInterno = cstPisTributado ? decimal.Zero : movimento.ValorPISIsentas;
                arquivo.ValorPIS = movimento.ValorPIS;
                arquivo.CstCofins = movimento.CstCOFINS;
                arquivo.AliquotaCofins = movimento.AliqCOFINS;
                arquivo.BaseCalculoCofins = movimento.BaseCOFINS;
                // Follows the same rules as PIS, using the COFINS CST flag and the COFINS amounts.
                arquivo.ValorCofinsExportacao = cfopEhExportacao ? movimento.ValorCOFINS : decimal.Zero;
                arquivo.ValorCofinsTributadaMercadoInterno = cstcofinsEhTributado ? movimento.ValorCOFINS : decimal.Zero;
                arquivo.ValorCofinsNaoTributadaMercadoInterno = cstcofinsEhTributado ? decimal.Zero : movimento.ValorCOFINSIsentas;
                arquivo.ValorCofins = movimento.ValorCOFINS;
                // The appropriation date is taken as the document's emission date.
                arquivo.DataApropriacao = movimento.DocDate;

                arquivos.Add(arquivo);
            }

            return arquivos;
        }

        /// <summary>
        /// Draws from the same source with the same entry-only filter and per-row shape as the
        /// 4.10.6 builder, but copies the withheld PIS, COFINS, CSLL and INSS rates, bases and
        /// values.
        /// </summary>
        public IEnumerable<Arquivo_4_11_5_ComplementarRegistroEntradaServicosNaoSujeitosIcms> ObterArquivos_4_11_5_ComplementarEntradaServNaoSujeitoIcms()
        {
            var movimentosParaComplementoDeRegistro = ObterMovimentos().SomenteEntradas().ToList();
            var arquivos = new List<Arquivo_4_11_5_ComplementarRegistroEntradaServicosNaoSujeitosIcms>();

            foreach (var movimento in movimentosParaComplementoDeRegistro)
            {
                var arquivo = DBGaldeZa.CreateObject<Arquivo_4_11_5_ComplementarRegistroEntradaServicosNaoSujeitosIcms>();

                arquivo.DocEntry = movimento.DocEntry;
                arquivo.ObjType = movimento.ObjType;
                arquivo.SerieSubserie = movimento.SeriesStr;
                arquivo.NumeroDocumento = movimento.Serial;
                arquivo.DataEmissaoDocumento = movimento.DocDate;
                arquivo.CodParticipante = movimento.CardCode;
                arquivo.AliquotaRetencaoPIS = movimento.AliqPISRF;
                arquivo.BaseCalculoRetencaoPIS = movimento.BasePISRF;
                arquivo.ValorPISRetido = movimento.ValorPISRF;
                arquivo.BaseCalculoRetencaoCOFINS = movimento.BaseCOFINSRF;
                arquivo.AliquotaRetencaoCOFINS = movimento.AliqCOFINSRF;
                arquivo.ValorCOFINSRetido = movimento.ValorCOFINSRF;
                arquivo.ValorCOFINSRetido = movimento.ValorCOFINSRF;
                arquivo.AliquotaRetencaoCSLL = movimento.AliqCSLLRF;
                arquivo.BaseCalculoRetencaoCSLL = movimento.BaseCSLLRF;
                arquivo.ValorCSLLRetido = movimento.ValorCSLLRF;
                // For the social security withholding, only the base and the withheld value are
                // copied; no rate is set.
                arquivo.BaseCalculoRetencaoPrevidenciaria = movimento.BaseINSSRF;
                arquivo.ValorContrPrevidenciariaRetida = movimento.ValorINSSRF;

                arquivos.Add(arquivo);
            }

            return arquivos;
        }
    }
}
