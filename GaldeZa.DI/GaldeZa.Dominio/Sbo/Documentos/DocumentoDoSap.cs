/*
 * Models a SAP Business One marketing document as an object graph. The header holds its lines,
 * each line holds its tax array, and the header holds an optional fiscal extension object. The
 * types carry data only; the repository interfaces fill them, and IdDoDocumento pairs a DocEntry
 * with its type for batch tax queries.
 */
using System;
using System.Collections.Generic;

namespace GaldeZa.Dominio.Sbo.Documentos
{
    /// <summary>
    /// Documento de marketing do SAP Business One (cabeçalho OINV, ... com as linhas e as extensões fiscais).
    /// </summary>
    public class DocumentoDoSap
    {
        public int DocEntry { get; set; }
        public int ObjType { get; set; }
        public int Serial { get; set; }
        public string SeriesStr { get; set; }
        public DateTime DocDate { get; set; }
        public DateTime DocDueDate { get; set; }
        public string CardCode { get; set; }
        public string CardName { get; set; }
        public int GroupNum { get; set; }
        public int Model { get; set; }
        /// <summary>
        /// A plain cast of Model, so a number without a named eDocumentModelID member still casts
        /// without error.
        /// </summary>
        public Obberel.DI.B1.Documents.eDocumentModelID ModelEnum => (Obberel.DI.B1.Documents.eDocumentModelID)Model;
        public string Header { get; set; }
        public string Footer { get; set; }
        public string Comments { get; set; }
        /// <summary>
        /// Starts as an empty list.
        /// </summary>
        public List<LinhaDoDocumentoDoSap> Linhas { get; set; } = new List<LinhaDoDocumentoDoSap>();
        /// <summary>
        /// Has no initializer, so it stays null until a caller sets it.
        /// </summary>
        public ExtensoesDosImpostosDoDocumento ExtensoesDosImpostos { get; set; }
    }

    public class LinhaDoDocumentoDoSap
    {
        public int DocEntry { get; set; }
        public int LineNum { get; set; }
        public string ItemCode { get; set; }
        public string Dscription { get; set; }
        public decimal LineTotal { get; set; }
        public string CFOPCode { get; set; }
        /// <summary>
        /// Defaults to an empty array, so code can loop over a line with no taxes without a null
        /// check.
        /// </summary>
        public ImpostoDoDocumentoDoSap[] ImpostosDaLinha { get; set; } = new ImpostoDoDocumentoDoSap[0];
    }

    /// <summary>Imposto de uma linha do documento (tabela XXX4: staType, BaseSum, TaxRate, TaxSum).</summary>
    public class ImpostoDoDocumentoDoSap
    {
        /// <summary>
        /// DocEntry, ObjType and LineNum tie a tax row to its line; attaching it means matching
        /// LineNum with LinhaDoDocumentoDoSap.LineNum within the same document.
        /// </summary>
        public int DocEntry { get; set; }
        public int ObjType { get; set; }
        public int LineNum { get; set; }
        public int staType { get; set; }
        public decimal BaseSum { get; set; }
        public decimal TaxRate { get; set; }
        public decimal TaxSum { get; set; }
    }

    /// <summary>Extensões fiscais do documento (tabela XXX12): endereço de entrega e identificações do parceiro.</summary>
    public class ExtensoesDosImpostosDoDocumento
    {
        public int DocEntry { get; set; }
        public string AddrTypeS { get; set; }
        public string StreetS { get; set; }
        public string StreetNoS { get; set; }
        public string BuildingS { get; set; }
        public string BlockS { get; set; }
        public string CountyS { get; set; }
        public string ZipCodeS { get; set; }
        public string State { get; set; }
        public string TaxId0 { get; set; }
        public string TaxId1 { get; set; }
        public string TaxId4 { get; set; }
        public string Carrier { get; set; }
        public string Vehicle { get; set; }
        public string QoP { get; set; }
        public decimal NetWeight { get; set; }
        public decimal GrsWeight { get; set; }
    }

    public class IdDoDocumento
    {
        public int DocEntry { get; set; }
        /// <summary>
        /// Carries the document type with the DocEntry, because DocEntry numbers are counted per
        /// document table in SAP Business One.
        /// </summary>
        public int TipoDoDocumento { get; set; }
    }
}
