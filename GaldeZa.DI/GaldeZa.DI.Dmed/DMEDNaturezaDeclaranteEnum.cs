namespace GaldeZa.DI.Dmed
{
    #region Documentação

    //Resumo natureza do declarante: Dmed

    //1 = Prestador de serviço de saúde
    //2 = Operadora de plano de assistência à saúde
    //3 = Prestador de serviço de saúde e operadora de plano de assistência à saúde
    #endregion
    public enum DmedNaturezaDeclaranteEnum
    {
        /// <summary>
        /// Starts at 1, so zero matches no member, and 3 covers both roles 1 and 2.
        /// </summary>
        PrestadorServicoSaude = 1,
        OperadoraPlanoPrivado = 2,
        PrestadorServicoSaudeEOperadoraPlanoPrivado = 3,
    }
}
