namespace GaldeZa.DI.Impostos
{
    /// <summary>
    /// Os tipos de imposto (Imposto.Tipo, nos códigos de TipoImpostoEnum) pelos nomes que o ApuracaoStore usa para carregar
    /// os resumos de cada apuração do período.
    /// </summary>
    public static class ImpostoEnum
    {
        public const int ICMSProprio = (int)TipoImpostoEnum.Icms;
        public const int ICMSSubstTributária = (int)TipoImpostoEnum.IcmsSt;
        public const int ICMSProprioST = (int)TipoImpostoEnum.ICMSDifal;
        public const int IPI = (int)TipoImpostoEnum.IPI;
        public const int FCP = (int)TipoImpostoEnum.ICMSFCPDifal;
        public const int SubApuracao = (int)TipoImpostoEnum.SubApuracao;
        public const int FUST = (int)TipoImpostoEnum.FUST;
        public const int FUNTTEL = (int)TipoImpostoEnum.FUNTTEL;
        public const int ISS = (int)TipoImpostoEnum.ISS;
    }
}
