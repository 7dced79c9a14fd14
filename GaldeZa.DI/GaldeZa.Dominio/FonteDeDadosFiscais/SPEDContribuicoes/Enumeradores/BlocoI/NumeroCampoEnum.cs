namespace GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Enumeradores.BlocoI
{
    /// <summary>Campo do registro I100 a que um detalhamento I200 se refere (NUM_CAMPO, "02", "04", "05").</summary>
    public enum NumeroCampoEnum
    {
        Campo02 = 2,
        Campo04 = 4,
        Campo05 = 5
    }
}
