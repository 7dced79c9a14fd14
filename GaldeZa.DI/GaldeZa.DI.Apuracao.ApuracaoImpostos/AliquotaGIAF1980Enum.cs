namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    /// <summary>Alíquota do crédito presumido do registro 1980 do GIAF (PE) na entidade (Entidade.AliquotaGIAF1980): 3% ou 3,5%.</summary>
    public enum AliquotaGIAF1980Enum
    {
        P03 = 1,
        P35 = 2
    }
}
