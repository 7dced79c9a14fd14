namespace GaldeZa.DI.DES_BH.Enuns
{
    /// <summary>
    /// Starts at 0 with Cancelada, so a field never assigned reads as Cancelada, not as RegraGeral.
    /// </summary>
    public enum RegimeEspecialDeTributacaoEnum
    {
        Cancelada = 0, //Cancelada
        RegraGeral = 1, //Regra geral no município de Belo Horizonte
        RegimeDeEstimativa = 2, //Regime de estimativa
        SPLSociedadeDeProfissionaisLiberais = 3, //SPL - Sociedade de profissionais liberais
        Cooperativa = 4, //Cooperativa
        NaoDisponivelNaDES30 = 5, //DES 3.0 - Disponíveis em layouts futuro
        ConstrucaoCivil = 6, //Construção civil (obras com matrículas na PBH)
        PropagandaEPublicidadeIntermediacao = 7, //Propaganda e publicidade – intermediação
        AgenciamentoDeTurismoAdministracaoDeFundos = 8, //Agenciamento de turismo / Administração de fundos
        MeEPPOptantePeloSimplesNacional = 9,
        MEIMicroempreendedorIndividual = 10, //MEI - Microempreendedor Individual
        VendasTransporteIntermunicipal = 11,
        NaoIncidência = 12 //Não incidência
    }
}
