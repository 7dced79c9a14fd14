namespace GaldeZa.DI.Lcdpr.Settings
{
    /// <summary>FORMA_APUR do registro 0010 do LCDPR, como a tabela de domínio LcdprFormaApuracao o grava.</summary>
    public enum LcdprFormaApuracaoEnum
    {
        LivroCaixa = 1,
        ApuracaoLucro = 2
    }
}
