/*
 * Status codes and kind codes used by tax assessment periods, ISS obligations and fiscal
 * processes. Several enums reserve -1 for NaoDefinido, so 0 is a real choice in those enums and
 * not an unset marker. Others number from 1 or skip values, which affects what default(T) yields.
 */
namespace GaldeZa.DI.Apuracao
{
    /// <summary>
    /// Numbering starts at 1, so default(StatusPeriodoContabilizacaoEnum) is 0 and matches no
    /// member.
    /// </summary>
    public enum StatusPeriodoContabilizacaoEnum
    {
        NaoContabilizado = 1,
        Contabilizado = 2,
        Pendente =3,
        ContabilizadoComErros = 4
    }

    public enum StatusPeriodoEnum
    {
        Nenhum = 0,
        Aberto = 1,
        Fechado = 2
    }

    public enum OrigemStatusEnum
    {
        Automatico = 0,
        Manual = 1
    }

    public enum IndicadorOperacaoESEnum
    {
        /// <summary>
        /// Because -1 marks undefined, default(IndicadorOperacaoESEnum) is Entrada (0), not
        /// NaoDefinido.
        /// </summary>
        NaoDefinido = -1,
        Entrada = 0,
        Saida = 1
    }

    public enum TipoDeducaoApuracaoIssEnum
    {
        NaoDefinido = -1,
        CompensacaoIss = 0,
        Beneficiofiscalcultura = 1,
        DecisaoJudicial = 2,
        /// <summary>
        /// Outros is 9, so the values 3 to 8 are not members.
        /// </summary>
        Outros = 9
    }

    public enum TipoObrigacaoIssEnum
    {
        NaoDefinido = -1,
        IssProprio = 0,
        IssSubstituto = 1,
        IssUniprofissionais = 2,
    }

    public enum TipoDocArrecadacaoEnum
    {
        NaoDefinido = -1,
        /// <summary>
        /// NaoDefinido (-1) and Nenhum (0) are distinct states: one means unset and the other means
        /// no document.
        /// </summary>
        Nenhum = 0,
        DARE = 1,
        GNRE = 2
    }

    public enum TipoProcessoFiscalEnum
    {
        ProcessoJudicial = 0,
        ProcessoAdministrativo = 1,
        PerdComp = 2,
        DocumentoFiscal = 3,
        Outros = 9,
    }

    public enum OrigemProcessoFiscalEnum
    {
        Sefaz = 0,
        JusticaFederal = 1,
        JusticaEstadual = 2,
        Outros = 9,
    }

    public enum IndicadorApuracaoICMSEnum
    {
        Nenhum = 0,
        /// <summary>
        /// After Nenhum = 0 the values resume at 3, so 1 and 2 are not members; Apuracao05, for
        /// example, is 7.
        /// </summary>
        Apuracao01 = 3,
        Apuracao02 = 4,
        Apuracaoo03 = 5,
        Apuracaoo04 = 6,
        Apuracao05 = 7,
        Apuracaoo06 = 8
    }
}
