namespace GaldeZa.DI.Sped
{
    /// <summary>
    /// Abertura and NormalOrInicio share 0, so Cisao is 1 and Extincao is 4. The default value of
    /// this enum is Abertura, not None.
    /// </summary>
    public enum IndicadorSituacaoEspecialEnum
    {
        /// <summary>None Normal</summary>
        None = -1,
        /// <summary>Inicio Atividade</summary>
        Abertura,
        NormalOrInicio = Abertura,

        /// <summary>cisao</summary>
        Cisao,

        /// <summary>fusao</summary>
        Fusao,

        /// <summary>incorporacao</summary>
        Incorporacao,

        /// <summary>Extincao Encerramento</summary>
        Extincao
    }
}
