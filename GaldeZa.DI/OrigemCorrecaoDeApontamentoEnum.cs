/// <summary>
/// Sources of production-report corrections, one per register group, numbered 1 to 4 and then 6 to
/// 9.
/// </summary>
public enum OrigemCorrecaoDeApontamentoEnum
{
    CorrecaoDeApontamentoK230K235 = 1,
    CorrecaoDeApontamentoK250K255 = 2,
    CorrecaoDeApontamentoK210K215 = 3,
    CorrecaoDeApontamentoK260K265 = 4,
    /// <summary>
    /// The value 5 is skipped, so K291 is 6, and casting a stored 5 matches no member.
    /// </summary>
    CorrecaoDeApontamentoK291 = 6,
    CorrecaoDeApontamentoK292 = 7,
    CorrecaoDeApontamentoK301 = 8,
    CorrecaoDeApontamentoK302 = 9,
}
