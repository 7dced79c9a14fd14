namespace GaldeZa.DI.Sped.Settings
{
    /// <summary>Entidade.DimensaoId: a dimensão do centro de custo (ProfitCode, OcrCode2 a OcrCode5) que a depreciação do F120 lê.</summary>
    public enum Dimensao
    {
        NaoUsar = 0,
        Dimensao1 = 1,
        Dimensao2 = 2,
        Dimensao3 = 3,
        Dimensao4 = 4,
        Dimensao5 = 5
    }
}
