namespace GaldeZa.DI.DES_IF
{
    /// <summary>
    /// Tipo da instituição financeira que o período da DES-IF guarda (Tipo_Inti), na ordem em que o registro 0000 o converte para a
    /// letra do leiaute; o que não está aqui sai como A.
    /// </summary>
    public enum DesIfTipoIntituicao
    {
        Comercial = 1,
        Multiplo,
        Investimento,
        SCC,
        SCD,
        SCI,
        CH,
        CF,
        SCFH,
        Credito,
        CFm,
        SCM,
        SCMH,
        SCHElevado,
        SCHL,
        CeI,
        SCHE,
        SCHT,
        SCisoladas,
        SCnisoladas
    }
}
