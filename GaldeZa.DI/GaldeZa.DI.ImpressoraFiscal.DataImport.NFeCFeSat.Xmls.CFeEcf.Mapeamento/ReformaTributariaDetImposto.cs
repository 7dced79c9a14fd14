namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeEcf.Mapeamento
{
    /// <summary>
    /// Valores do item da reforma tributária (IBS, CBS) que o documento recebe além dos impostos:
    /// alíquotas efetivas, tributação regular e diferimento, como o XML os escreve.
    /// </summary>
    public class ReformaTributariaDetImposto
    {
        public string PercentualAliquotaEfetivaCBS { get; set; }
        public string PercentualAliquotaEfetivaIBSUF { get; set; }
        public string PercentualAliquotaEfetivaIBSMun { get; set; }

        public string CSTReg { get; set; }
        public string CclassTribRegular { get; set; }
        public string PercentualAliquotaEfetivaREGCBS { get; set; }
        public string PercentualAliquotaEfetivaREGIBSUF { get; set; }
        public string PercentualAliquotaEfetivaREGIBSMun { get; set; }
        public string TribRegularIBSUF { get; set; }
        public string TribRegularIBSMun { get; set; }
        public string TribRegularCBS { get; set; }

        public decimal ValorAliquotaFcpDifIBSUF { get; set; }
        public decimal ValorFcpDifIBSUF { get; set; }
        public decimal ValorAliquotaFcpDifIBSMun { get; set; }
        public decimal ValorFcpDifIBSMun { get; set; }
        public decimal ValorAliquotaFcpDifCBS { get; set; }
        public decimal ValorFcpDifCBS { get; set; }
    }
}
