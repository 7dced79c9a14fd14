namespace GaldeZa.Dominio.Nfse.NotaFiscalDeServicos
{
    /// <summary>Um contato do parceiro de negócio (OCPR) para quem a nota vai por e-mail.</summary>
    public class Contato
    {
        public string EMail { get; set; }
        public string Nome { get; set; }
    }
}
