/*
 * Plain property bag: nullable members stay null until assigned, while Entity and ObjectId start
 * at zero.
 */
namespace GaldeZa.DI.DocumentTaxes
{
    public class DocumentTaxParemetros
    {
        public int Entity { get; set; }
        public int ObjectId { get; set; }
        public string CardCode { get; set; }
        /// <summary>
        /// Tax dates and document dates each come as a start/end pair; either side may be null.
        /// </summary>
        public System.DateTime? TaxDateStart { get; set; }
        public System.DateTime? TaxDateEnd { get; set; }
        public System.DateTime ? DocDateStart { get; set; }
        public System.DateTime? DocDateEnd { get; set; }
        public int? DocEntry { get; set; }
        public int? DocSerial { get; set; }
        public int? LineSeq { get; set; }
        public bool? Cancelado { get; set; }
        public bool? SeqExterno { get; set; }
        public int? DocNum { get; set; }
    }
}
