namespace GaldeZa.DI.ApuracaoAjustes
{
    /// <summary>Atribuição do ajuste (AjusteApuracaoMovimento.TipoAjuste): os ajustes comuns, sem tratamento próprio como o da CAT 66/SP.</summary>
    public enum AtribuicaoAjusteApuracao
    {
        OUTROS_VALORES = (int)TipoAjusteEnum.Indefinido
    }
}
