/*
 * Builds the supplier and customer records for the assessment period by merging payables and
 * receivables taken from SAP. For each side it loads the account headers for the period and
 * business place, then flattens their lines and groups them by document entry and type. It keeps
 * only groups whose type and fiscal model pass the IN86Constantes lists. For each kept group it
 * looks up the SAP document and its partner and yields one record. Payable records come first and
 * are marked "P", followed by receivable records marked "R".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.Sbo.ContasAPagar;
using GaldeZa.DI.IN86.Dominio;
using GaldeZa.Dominio.ConfiguracoesGerais.ModelosFiscais;
using GaldeZa.DI.ModelosFiscais;
using GaldeZa.Ecf.UI;
using GaldeZa.Dominio.Sbo.ContasAReceber;
using GaldeZa.Dominio.Sbo.Documentos;
using GaldeZa.Dominio.Sbo.Empresas;
using GaldeZa.Dominio.Sbo.Parceiros;
using GaldeZa.DI.IN86.Dominio.Registros_4_2_ArquivosFornecedoresEClientes;
namespace GaldeZa.DI.IN86.Infra
{
    public class CargaFornecedoresEClientes : ICargaFornecedoresEClientes
    {


        //Repositorios
        private readonly IN86Apuracao _apuracao;
        private readonly ITodasAsContasAPagar _todasAsContasAPagar;
        private readonly ITodasAsContasAReceber _todasAsContasAReceber;
        private readonly IEmpresaDoSapConectada _empresaDoSap;
        private readonly ITodosOsParceirosDoSap _todosOsParceirosDoSap;
        private readonly ICargaDeDados _cargaDeDados;
        private readonly ITodosOsDocumentosDoSap _todosOsDocumentosDoSap;
        private readonly ITodosOsModelosFiscaisPorReferencia _todosOsModelosFiscaisPorReferencia;

        /// <summary>
        /// Repositories are obtained through Resolve. When cargaDeDados is null, a CargaDeDados
        /// built from the same apuracao is used, and its Entidade supplies the BusinessPlaceId
        /// filter for both queries.
        /// </summary>
        public CargaFornecedoresEClientes(IN86Apuracao apuracao, ICargaDeDados cargaDeDados = null)
        {
            _apuracao = apuracao;
            _todasAsContasAPagar = this.Resolve<ITodasAsContasAPagar>();
            _todasAsContasAReceber = this.Resolve<ITodasAsContasAReceber>();
            _empresaDoSap = this.Resolve<IEmpresaDoSapConectada>();
            _todosOsParceirosDoSap = this.Resolve<ITodosOsParceirosDoSap>();
            _todosOsDocumentosDoSap = this.Resolve<ITodosOsDocumentosDoSap>();
            _cargaDeDados = cargaDeDados ?? new CargaDeDados(apuracao);
            _todosOsModelosFiscaisPorReferencia = this.Resolve<ITodosOsModelosFiscaisPorReferencia>();

        }

        /// <summary>
        /// Both helpers are lazy iterators, so AddRange is what actually runs the repository
        /// queries and lookups. The result holds payables first, then receivables.
        /// </summary>
        public List<Arquivo_4_2_1_FornecedoresEClientes> ObterArquivosFornecedoresEClientes()
        {
            var itens = new List<Arquivo_4_2_1_FornecedoresEClientes>();
            itens.AddRange(ObterContasAPagar());
            itens.AddRange(ObterContasAReceber());
            return itens;
        }


        /// <summary>
        /// Nothing in this method, including the period query, runs until the sequence is
        /// enumerated.
        /// </summary>
        private IEnumerable<Arquivo_4_2_1_FornecedoresEClientes> ObterContasAPagar()
        {
            List<CabecalhoContasAPagar> contasAPagar = _todasAsContasAPagar.ObterTodasContasAPagarPorPeriodo(_apuracao.DataInicial, _apuracao.DataFinal, _cargaDeDados.Entidade.BusinessPlaceId);
            List<ModeloFiscalReferencia> modelos = _todosOsModelosFiscaisPorReferencia.ObterTodos();
            var linhasContasApagar = new List<LinhaContasAPagar>();

            // Lines from every header are pooled so that lines of the same document can be grouped
            // even when they come from different headers.
            contasAPagar.ForEach(c =>
            {
                linhasContasApagar.AddRange(c.LinhasContasAPagar);
            });

            // Lines (DocEntry 10, type A), (10, A) and (10, B) form two groups. A document paid in
            // several lines therefore yields one record, not one per line.
            var linhasPorDocumento = linhasContasApagar
                .GroupBy(c => new { c.DocEntry, c.InvType })
                .ToList();

            foreach (var grupo in linhasPorDocumento)
            {
                var tiposDocumentoResumo = IN86Constantes.DOCUMENTOS_MARKETING_SAP;
                // Groups whose type is not in the list are dropped before any document lookup, so
                // they cost no call to SAP.
                if (tiposDocumentoResumo.Contains(grupo.Key.InvType))
                {
                    var documentoSAP = _todosOsDocumentosDoSap.ObterDocumentoDoSapPor(_empresaDoSap, grupo.Key.DocEntry, grupo.Key.InvType);
                    // The match compares Referencia with the document's Model as text. When
                    // nothing matches, an empty ModeloFiscalReferencia is used, and the C100 list
                    // check then decides the group instead of the code dereferencing null.
                    var modeloFiscal = modelos.FirstOrDefault(c => c.Referencia == documentoSAP.Model.ToString()) ?? new ModeloFiscalReferencia();
                    var modeloValido = IN86Constantes.ModelosRegistroC100.Contains(modeloFiscal.ModeloFiscal);
                    if (modeloValido)
                    {
                        // When several headers carry lines for this document, the first one found
                        // supplies the date, comments, total and number. With no match, an empty
                        // header supplies default values.
                        var contaAPagar = contasAPagar.FirstOrDefault(c => c.LinhasContasAPagar.Any(l => l.DocEntry == grupo.Key.DocEntry && l.InvType == grupo.Key.InvType)) ?? new CabecalhoContasAPagar();
                        var parceiroDoSap = _todosOsParceirosDoSap.ObterComCampoDeUsuario(_empresaDoSap, documentoSAP.CardCode);
                        // ValorOriginalDoTitulo sums SumApplied over every line of the chosen
                        // header, not only this document's lines. For example, a header with 100
                        // applied to document X and 50 applied to document Y gives 150 on X's
                        // record.
                        yield return new Arquivo_4_2_1_FornecedoresEClientes
                                                    {
                                                        CodigoDaContaAnalitica = parceiroDoSap.DebPayAcct,
                                                        CodigoDoParticipante = parceiroDoSap.CardCode,
                                                        DataDaOperacao = contaAPagar.TaxDate,
                                                        Historico = contaAPagar.Comments,
                                                        ValorDaOperacao = contaAPagar.DocTotal,
                                                        TipoDeOperacao = "P",
                                                        TipoDeDocumento = "DUP",
                                                        NumeroDoDocumento = documentoSAP.Serial.ToString(),
                                                        ValorOriginalDoTitulo = contaAPagar.LinhasContasAPagar.Sum(v => v.SumApplied),
                                                        DataDeEmissaoDoDocumento = documentoSAP.DocDate,
                                                        DataDoVencimento = documentoSAP.DocDueDate,
                                                        NumeroDeArquivamento = contaAPagar.DocNum.ToString()
                                                    };
                    }
                }
            }





        }


        /// <summary>
        /// Mirrors ObterContasAPagar step for step, but uses the receivables repository and marks
        /// records with "R". A change to the filtering or field mapping in one method has to be
        /// repeated here to keep both sides consistent.
        /// </summary>
        private IEnumerable<Arquivo_4_2_1_FornecedoresEClientes> ObterContasAReceber()
        {
            List<CabecalhoContasAReceber> contasAReceber = _todasAsContasAReceber.ObterTodasContasAReceberPorPeriodo(_apuracao.DataInicial, _apuracao.DataFinal, _cargaDeDados.Entidade.BusinessPlaceId);
            List<ModeloFiscalReferencia> modelos = _todosOsModelosFiscaisPorReferencia.ObterTodos();

            var linhasContasAReceber = new List<LinhaContasAReceber>();

            // Pooling across headers works as on the payables side, so grouping sees every line of
            // a document.
            contasAReceber.ForEach(c =>
            {
                linhasContasAReceber.AddRange(c.LinhasContasAReceber);
            });


            // Groups are keyed on DocEntry and InvType, so each receivable document yields at most
            // one record.
            var linhasPorDocumento = linhasContasAReceber
               .GroupBy(c => new { c.DocEntry, c.InvType })
               .ToList();

            foreach (var grupo in linhasPorDocumento)
            {
                var tiposDocumentoResumo = IN86Constantes.DOCUMENTOS_MARKETING_SAP;
                if (tiposDocumentoResumo.Contains(grupo.Key.InvType))
                {
                    var documentoSAP = _todosOsDocumentosDoSap.ObterDocumentoDoSapPor(_empresaDoSap, grupo.Key.DocEntry, grupo.Key.InvType);
                    var modeloFiscal = modelos.FirstOrDefault(c => c.Referencia == documentoSAP.Model.ToString()) ?? new ModeloFiscalReferencia();
                    var modeloValido = IN86Constantes.ModelosRegistroC100.Contains(modeloFiscal.ModeloFiscal);
                    if (modeloValido)
                    {
                        // The first header holding a line of this document wins, with an empty
                        // header as the fallback when none is found.
                        var contaAReceber = contasAReceber.FirstOrDefault(c => c.LinhasContasAReceber.Any(l => l.DocEntry == grupo.Key.DocEntry && l.InvType == grupo.Key.InvType)) ?? new CabecalhoContasAReceber();
                        var parceiroDoSap = _todosOsParceirosDoSap.ObterComCampoDeUsuario(_empresaDoSap, documentoSAP.CardCode);
                        // The operation date, history, total and archive number come from the
                        // header, while the number, issue date and due date come from the SAP
                        // document.
                        yield return new Arquivo_4_2_1_FornecedoresEClientes
                        {
                            CodigoDaContaAnalitica = parceiroDoSap.DebPayAcct,
                            CodigoDoParticipante = parceiroDoSap.CardCode,
                            DataDaOperacao = contaAReceber.TaxDate,
                            Historico = contaAReceber.Comments,
                            ValorDaOperacao = contaAReceber.DocTotal,
                            TipoDeOperacao = "R",
                            TipoDeDocumento = "DUP",
                            NumeroDoDocumento = documentoSAP.Serial.ToString(),
                            ValorOriginalDoTitulo = contaAReceber.LinhasContasAReceber.Sum(v => v.SumApplied),
                            DataDeEmissaoDoDocumento = documentoSAP.DocDate,
                            DataDoVencimento = documentoSAP.DocDueDate,
                            NumeroDeArquivamento = contaAReceber.DocNum.ToString()
                        };
                    }
                }
            }
        }
    }
}
