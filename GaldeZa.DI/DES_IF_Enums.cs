/// <summary>
/// Rounding modes and declaration kinds, both numbered from 1, so an unset 0 is not a member.
/// </summary>
public enum DesIfTipoArredondamentoEnum
{
    Arredondado = 1,
    Truncado = 2
}

public enum DesIfTipoDeclaracaoEnum
{
    Normal = 1,
    Retificadora = 2,
    /// <summary>
    /// Incluir is an alias holding the same value 1 as Normal, so formatting the value 1 may return
    /// either name.
    /// </summary>
    Incluir = Normal,
}
