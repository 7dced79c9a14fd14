namespace GaldeZa.DI.Impostos
{
    /// <summary>
    /// Os tipos de imposto (Imposto.Tipo, nos códigos de ImpostoTipoEnum, como o SPED Fiscal, a DIME e a GIA-ST os leem) pelos
    /// nomes que o ApuracaoStore usa para carregar os resumos de cada apuração do período.
    /// </summary>
    public static class ImpostoEnum
    {
        public const int ICMSProprio = (int)ImpostoTipoEnum.CodigoImpostoIcms;
        public const int ICMSSubstTributária = (int)ImpostoTipoEnum.CodigoImpostoIcmsSt;
        public const int ICMSProprioST = (int)ImpostoTipoEnum.CodigoImpostoIcmsDifal;
        public const int IPI = (int)ImpostoTipoEnum.CodigoImpostoIpi;
        public const int FCP = (int)ImpostoTipoEnum.CodigoImpostoFcp;
        public const int SubApuracao = (int)ImpostoTipoEnum.CodigoImpostosIcmsSubApuracao;
        public const int FUST = (int)ImpostoTipoEnum.CodigoImpostoFUST;
        public const int FUNTTEL = (int)ImpostoTipoEnum.CodigoImpostoFUNTTEL;
        public const int ISS = (int)ImpostoTipoEnum.CodigoImpostoIss;
    }
}
