/// <summary>
/// Stages Years, Months, Days and then Done, numbered 0 to 3 in that order and visible only inside
/// this assembly.
/// </summary>
internal enum Phase
{
    Years = 0,
    Months = 1,
    Days = 2,
    Done = 3
}
