namespace GaldeZa.DI.DES_BH.Enuns
{
    /// <summary>
    /// No explicit values, so members count from 0 in declaration order. Inserting or reordering
    /// one shifts every code after it.
    /// </summary>
    public enum ExigibilidadeIssQnEnum
    {
        Cancelada, // 0 Cancelada
        Exigivel, // 1 Exigivel
        Exportacao, // 2 Exportação
        ImunidadeTributaria, // 3 Imunidade tributária
        IsentadoISSEmBH, // 4 Isentado do ISS em Belo Horizonte-MG
        ExigibilidadeSuspensaPorDecisaoJudicial, // 5 Exigibilidade suspensa por decisão judicial
        NaoIncidencia, // 6 Não incidência
        VendasTransporteIntermunicipal // 7
    }
}
