namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>Código do ajuste de contribuição ou crédito (tabela 4.3.8, COD_AJ), na ordem da tabela AjustesContribuicaoCreditos.</summary>
    public enum AjustesContribuicaoCreditosEnum
    {
        AjusteOriundoAcaoJudicial = 1,
        AjusteOriundoProcessoAdministrativo = 2,
        AjusteOriundoLegislacaoTributaria = 3,
        AjusteOriundoEspecificamenteRTT = 4,
        AjusteOriundoOutrasSituacoes = 5,
        Estorno = 6,
        AjusteCPRBAdocaoRegimeCaixa = 7,
        AjusteCPRBDiferimentoValoresRecolherPeriodo = 8,
        AjusteCPRBAdicaoValoresDiferidosPeriodoAnterior = 9,
        AjusteReducaoLinearIsencao = 10,
        AjusteReducaoLinearAliquotaZero = 11,
        AjusteReducaoLinearCreditoTributario = 12
    }
}
