/*
 * Holds the filter of SAP documents used by the EFD Contribuições adjustment and F100 readers,
 * plus the two interfaces those readers implement. In the implementations shown, every filter list
 * that is null or holds only empty values is left out of the query.
 */
using System;
using System.Collections.Generic;
using GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP;

namespace GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.SPEDContribuicoes
{
    /// <summary>
    /// Filtro dos documentos do SAP Business One que a EFD Contribuições considera num ajuste ou no F100:
    /// período, filiais, tipo de documento, CFOPs, CSTs, utilizações e modelos.
    /// </summary>
    public class ParametrosDocumentoSapContrib
    {
        /// <summary>
        /// The database that holds EntidadeCategoriaImposto, joined only when the query includes
        /// PIS and COFINS taxes.
        /// </summary>
        public string DBTaxOne { get; set; }
        /// <summary>
        /// When null or empty, the connection's CompanyDb is used instead.
        /// </summary>
        public string DbInvOneName { get; set; }
        public int EntidadeID { get; set; }
        /// <summary>
        /// Branch ids; duplicates are removed before filtering.
        /// </summary>
        public int[] BPLId { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public int ObjType { get; set; }
        public string[] CFOPS { get; set; }
        public string[] CSTS { get; set; }
        /// <summary>
        /// Each non-empty value must parse as an int, or building the query throws.
        /// </summary>
        public string[] Utilizacoes { get; set; }
        public string[] ModelosFiscais { get; set; }
        /// <summary>
        /// When true, documents cancelled after DataFinal are also returned.
        /// </summary>
        public bool ConsiderarCancelamentoForaPeriodo { get; set; }
        public string Projeto { get; set; }
        /// <summary>
        /// Chooses whether Projeto is matched on the line's project or the header's project.
        /// </summary>
        public bool ConsiderarProjetoNaLinhaDoItem { get; set; }
    }

    public interface ITodasLinhasCabecalhosDocumentosSAPConsideradosNoAjustePISCOFINS
    {
        List<LinhaCabecalhoDocumentoSAP> ObterDocumentosParaRegistroDeAjustesDoContribuicoes(ParametrosDocumentoSapContrib parametros);

        /// <summary>
        /// In the shown implementation this returns the same rows as the other method.
        /// </summary>
        List<LinhaCabecalhoDocumentoSAP> ObterDocumentosParaRegistroDeAjustesDoContribuicoesM220_M620(ParametrosDocumentoSapContrib parametros);
    }

    public interface ITodasLinhasCabecalhosDocumentosSAPRegistroF100
    {
        List<LinhaCabecalhoDocumentoSAP> ObterDocumentosParaRegistroF100Contribuicoes(ParametrosDocumentoSapContrib parametros);
    }
}
