namespace GaldeZa.DI.GIA.GiaSP
{
    /// <summary>Membros da GIA-SP que os segmentos da DIF-TO importam (using static).</summary>
    public static class GIA_SP
    {
    }
}
