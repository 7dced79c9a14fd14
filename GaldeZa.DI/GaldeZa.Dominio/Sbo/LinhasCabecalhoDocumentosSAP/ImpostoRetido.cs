namespace GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP
{
    /// <summary>
    /// Imposto retido na fonte numa linha de documento do SAP Business One (tabela de retenções XXX5: WTCode, Type, Rate, WTAmnt).
    /// </summary>
    public class ImpostoRetido
    {
        public int DocEntry { get; set; }
        public int ObjType { get; set; }
        public int LineNum { get; set; }
        public string WTCode { get; set; }
        /// <summary>Tipo da retenção (ISS, IRRF, PIS, COFINS, CSLL, INSS).</summary>
        public string TypeIRF { get; set; }
        public decimal TaxRate { get; set; }
        public decimal TaxbleAmnt { get; set; }
        public decimal TaxSum { get; set; }
    }
}
