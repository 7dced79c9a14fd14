namespace GaldeZa.Dominio.FonteDeDadosFiscais.RegimeCompetenciaCaixa.Sap.Enums
{
    /// <summary>Tipo de regime (RegimeCompetenciaId) de uma configuração de LCM do regime de competência/caixa.</summary>
    public enum eOrigemConfiguracaoLcmRegimeCaixaRegimeCompetencia
    {
        Entrada = 1,
        Saida = 2
    }
}
