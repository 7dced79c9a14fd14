/*
 * Plain data holder that groups CatId, TemplateId, AcctCode, VisOrder and CatCode as settable
 * properties, with no logic.
 */
namespace GaldeZa.DI.Sped
{
    public class ContasModeloFinanceiro
    {
        public int CatId { get; set; }
        public int TemplateId { get; set; }
        public string AcctCode { get; set; }
        public int VisOrder { get; set; }
        public string CatCode { get; set; }
    }
}
