#region


#endregion

namespace GaldeZa.DI.SpedContabil.DemonstracaoDeResultado
{
    /// <summary>
    /// Indica se a demonstração é da entidade a que se refere a escrituração ou de uma entidade terceira.
    /// </summary>
    
    public enum IdentificacaoDemonstracaoEnum
    {
        DemonstracoessDaEntidadeAQueSeRefereAEscrituracao = 1,
        DemonstracoesConsolidadasOuDeOutrasEntidades = 2
    }

    /// <summary>
    /// Unlike the other enums here, values start at 0, so an unset value reads as DLPA.
    /// </summary>
    public enum TipoDemonstracaoEnum
    {
        DLPA = 0,
        DMPL = 1
    }

    /// <summary>
    /// Tipo doc
    /// </summary>
    public enum TipoDoDocumentoEnum
    {
        /// <summary>
        /// Numbers are explicit and have gaps. Changing one changes the int any cast produces or
        /// reads.
        /// </summary>
        DemonstracaoDoResultadoAbrangenteDoPeriodo = 1,
        DemonstracaoDosFluxosDeCaixa = 2,
        DemonstracaoDoValorAdicionado = 3,
        NotasExplicativas = 10,
        RelatorioDaAdministracao = 11,
        ParecerDosAuditores = 12,
        Outros = 99
    }
}
