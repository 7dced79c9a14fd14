/*
 * Carries one flat row that combines fields of a document header with fields of a single document
 * line. There is no logic: every member is a plain read-write property. The first group holds
 * header data such as numbering, dates, partner, totals, status and comments. The second group
 * holds item, quantity, price, warehouse, fiscal codes and one tax entry.
 */
using System;

namespace GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP
{
    public class MovimentoDevolucaoRegistroAjusteContribuicoes
    {
        public int DocEntry { get; set; }
        public int DocNum { get; set; }
        public int ObjType { get; set; }
        public DateTime DocDate { get; set; }
        public DateTime DocDueDate { get; set; }
        /// <summary>
        /// The document time is stored as a short rather than as part of a DateTime, so it is kept
        /// apart from DocDate.
        /// </summary>
        public short DocTime { get; set; }
        public string Model { get; set; }

        public string SeriesStr { get; set; }
        public int Serial { get; set; }
        public string CardCode { get; set; }
        public string CardName { get; set; }
        public int BplId { get; set; }
        public decimal DocTotal { get; set; }
        public decimal DiscSum { get; set; }
        public decimal DiscPrcnt { get; set; }
        public DateTime TaxDate { get; set; }
        public int SeqCode { get; set; }
        public string SubStr { get; set; }
        public string CANCELED { get; set; }
        public string DocStatus { get; set; }
        public string Comments { get; set; }
        public int SlpCode { get; set; }
        public string PayToCode { get; set; }

        public string ItemCode { get; set; }
        public string Dscription { get; set; }
        public decimal Quantity { get; set; }
        public decimal Price { get; set; }
        public decimal LineTotal { get; set; }
        public string WhsCode { get; set; }
        public int Usage { get; set; }
        public string CFOPCode { get; set; }
        public string CSTfPIS { get; set; }
        public string CSTfCOFINS { get; set; }
        public string AcctCode { get; set; }
        /// <summary>
        /// Only one tax value, rate and type fit in an object, so a line with several taxes needs
        /// one instance per tax.
        /// </summary>
        public decimal ValorImposto { get; set; }
        public decimal AliqImposto { get; set; }
        public string TipoImposto { get; set; }
        public decimal BaseSum { get; set; }
        public int ConfiguracaoId { get; set; }
    }
}
