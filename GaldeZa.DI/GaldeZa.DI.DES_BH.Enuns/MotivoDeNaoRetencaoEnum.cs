namespace GaldeZa.DI.DES_BH.Enuns
{
    /// <summary>
    /// Codes start at 1, so default(MotivoDeNaoRetencaoEnum) is 0 and matches no member.
    /// </summary>
    public enum MotivoDeNaoRetencaoEnum
    {
        NaoRetido = 1, //ISSQN não retido
        ImunidadeTributaria = 2, //Imunidade tributária
        RegimeDeEstimativaEmBH = 3, //Regime de Estimativa em Belo Horizonte-MG
        IsentaDoISSQNEmBH = 4, //Isenta do ISSQN em Belo Horizonte-MG
        TributacaoForaDeBH = 5, //Tributação fora de Belo Horizonte-MG
        SPLSociedadeDeProfissionaisLiberais = 6, //SPL - Sociedade de profissionais liberais
        IncentivadorCulturalEmBH = 7, //Incentivador Cultural em Belo Horizonte-MG
        ExigibilidadeDoISSQNSuspensaPorDecisaoJudicial = 8, //Exigibilidade do ISSQN Suspensa por Decisão Judicial
        ProfissionalAutonomoInscritoNaPBH = 9, //Profissional Autônomo vinculado ao município (inscrito na PBH) - tributado por alíquota fixa
        NaoIncidenciaReembolsoRepasse = 10, //Não incidência - reembolso ou repasse de despesas
        /// <summary>
        /// 11 has a member even though its note places it in later layouts.
        /// </summary>
        NaoDisponivelNaDES30 = 11, //Disponível em layouts futuros
        Cartorios = 12, //Cartórios
        PROEMP = 13, //Empresa incentivada PROEMP
        MEIMicroempreendedorIndividual = 14, //MEI - Microempreendedor Individual
        DesobrigadoLegalmente = 15, //Desobrigado Legalmente
        /// <summary>
        /// 16 and 17 carry no note. The name of 17 contains accented letters, which C# accepts in
        /// identifiers.
        /// </summary>
        ISSQNRetido = 16,
        Exportação = 17
    }
}
