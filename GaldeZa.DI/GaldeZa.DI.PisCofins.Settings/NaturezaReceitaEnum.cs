namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>Indicador da natureza da receita (registro F600, IND_NAT_REC); a última vale para as duas.</summary>
    public enum NaturezaReceitaEnum
    {
        ReceitaNaturezaNaoCumulativa = 0,
        ReceitaNaturezaCumulativa = 1,
        ReceitaNaturezaCumulativaNaoCumulativa = 2
    }
}
