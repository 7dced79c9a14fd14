namespace GaldeZa.DI.NFTS.ObjectTypes
{
    /// <summary>Versão do serviço da NFTS de São Paulo (tabela NftsVersao).</summary>
    public enum NftsVersaoEnum
    {
        Versao21 = 1,
        Versao24 = 2,
        Versao28 = 3
    }

    /// <summary>Leiaute do arquivo da NFTS em cada versão (tabela NftsLayout).</summary>
    public enum NftsLayoutStatusEnum
    {
        LayoutDaVersao21e24_V001 = 1,
        LayoutDaVersao21e24_V002 = 2,
        LayoutDaVersao21e24_V003 = 3,
        LayoutDaVersao28V001 = 4,
        LayoutDaVersao28V002 = 5
    }
}
