/*
 * Carries one flat row per document line for CIAP. The line is identified by ObjType, DocEntry and
 * LineNum, and the emitting participant's data is repeated on every row. ITodosOsDocumentosDoCiap
 * receives the documents to load grouped by object type in ParametrosParaConsulta, together with
 * the entity and the end date.
 */
using System;
using System.Collections.Generic;

namespace GaldeZa.Dominio.FonteDeDadosFiscais.SPEDFiscal.Ciap
{
    /// <summary>
    /// Documento de entrada de um bem do ativo que o CIAP (registros G130/G140) relaciona, com o participante emitente.
    /// </summary>
    public class DocumentoDoCiap
    {
        /// <summary>
        /// ObjType, DocEntry and LineNum together point to one document line, so several rows of
        /// one document differ only from LineNum on.
        /// </summary>
        public int ObjType { get; set; }
        public int DocEntry { get; set; }
        public int LineNum { get; set; }
        public int BPLId { get; set; }
        public string CodigoModelo { get; set; }
        public string Situacao { get; set; }
        public string Participante { get; set; }
        public string CardCode { get; set; }
        public string CardName { get; set; }
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string IE { get; set; }
        public string SUFRAMA { get; set; }
        public string UF { get; set; }
        public string Pais { get; set; }
        public string CodIBGE { get; set; }
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Compl { get; set; }
        public string Bairro { get; set; }
        public string CEP { get; set; }
        public string ProdutorRural { get; set; }
        public string IndicadorEmitente { get; set; }
        public string NumeroDocumento { get; set; }
        public string Serie { get; set; }
        /// <summary>
        /// Not nullable, so a document without a date cannot be represented here.
        /// </summary>
        public DateTime DataDoDocumento { get; set; }
        public string ChaveDoDocumento { get; set; }
        public string Item { get; set; }
        public string UnitMsr { get; set; }
        public decimal Qtd { get; set; }
    }

    /// <summary>Os documentos de um tipo de objeto (ObjType) a consultar.</summary>
    public class ParametrosParaConsulta
    {
        public int ObjType { get; set; }
        /// <summary>
        /// Starts empty, so callers add DocEntries directly to it.
        /// </summary>
        public List<int> DocEntries { get; set; } = new List<int>();
    }

    public interface ITodosDocumentosDoCiap
    {
        /// <summary>
        /// Each ParametrosParaConsulta groups the DocEntries of one ObjType, so documents of
        /// several types go in one call.
        /// </summary>
        List<DocumentoDoCiap> ObterDocumentosDoCiap(List<ParametrosParaConsulta> parametros, int entidadeId, DateTime dataFinal);
    }
}
