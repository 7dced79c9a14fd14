namespace GaldeZa.DI.Nfse.NFST
{
    /// <summary>Como o prestador é identificado no município, na ordem da tabela IdFiscalPrestador.</summary>
    public enum IdFiscalPrestadorEnum
    {
        Nenhum, Cnpj, CnpjIm
    }
}
