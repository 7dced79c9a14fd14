namespace GaldeZa.DI.Boletos
{
    /// <summary>
    /// O documento cujos boletos do BankPlus o cancelamento da nota confere (ServicoDoStatusDeBoletos): a empresa do SAP, o documento
    /// (DocEntry e o tipo do objeto), a chave da nota e as opções dos parâmetros de emissão da entidade.
    /// </summary>
    public class DadosDoBoleto
    {
        public string CompanyDb { get; set; }
        public int DocEntry { get; set; }
        public int DocType { get; set; }
        public string KeyNfe { get; set; }
        public bool ValidarBoletosBankPlus { get; set; }
        public bool BloquearCancelamentoBank { get; set; }
        public bool AlterarStatusBoletoBank { get; set; }
        public bool AlteradoPeloNfse { get; set; }
    }

    /// <summary>Um boleto do BankPlus (IV_IB_BillOfExchange) do documento, com a chave da nota que o cancelamento registra no histórico.</summary>
    public class BoletoBankPlus
    {
        public long ID { get; set; }
        public int Status { get; set; }
        public int DocEntry { get; set; }
        public int DocType { get; set; }
        public string ChaveNfe { get; set; }
    }
}
