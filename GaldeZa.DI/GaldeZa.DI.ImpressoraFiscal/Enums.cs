namespace GaldeZa.DI.ImpressoraFiscal
{
    /// <summary>Tratamento do valor do imposto do ECF lido do banco (tabela de domínio EcfTipoImposto).</summary>
    public enum EcfTipoImpostoEnum
    {
        None = 0,
        Round = 1,
        Truncate = 2
    }

    /// <summary>De onde vieram os movimentos do ECF (tabela de domínio EcfOrigemImportacao).</summary>
    public enum EcfOrigemImportacaoEnum
    {
        None = 0,
        CashOne = 1,
        Cat52 = 2,
        Nfce = 3,
        CFeSat = 4,
        CFeEcf = 5
    }
}
