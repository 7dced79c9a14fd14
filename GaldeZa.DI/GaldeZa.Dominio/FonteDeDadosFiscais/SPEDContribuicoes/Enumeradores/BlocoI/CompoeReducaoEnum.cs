namespace GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Enumeradores.BlocoI
{
    /// <summary>Base (PIS, COFINS ou as duas) que uma dedução do I200 (campos 04 e 05 do I100) reduz.</summary>
    public enum CompoeReducaoEnum
    {
        PIS_E_COFINS = 0,
        APENAS_PIS = 1,
        APENAS_COFINS = 2
    }
}
