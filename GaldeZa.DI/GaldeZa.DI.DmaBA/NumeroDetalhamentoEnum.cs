/*
 * Location codes for DMA BA detail lines. The longer names are aliases, so DentroDoEstadoDaBa ==
 * DentroEstado is true and ToString may print either name.
 */
namespace GaldeZa.DI.DmaBA
{
    public enum NumeroDetalhamentoEnum
    {
        DentroEstado = 0,
        ForaEstado = 1,
        Exterior = 2,
        Totalizador = 9,
        DentroDoEstadoDaBa = DentroEstado,
        ForaDoEstadoDaBa = ForaEstado,
        DoExterior = Exterior
    }

    /// <summary>
    /// Same codes for exits, with ParaoExterior as the exterior alias. This is a distinct type, so
    /// converting from the entry enum needs a cast.
    /// </summary>
    public enum NumeroDetalhamentoEnumSaidas
    {
        DentroEstado = 0,
        ForaEstado = 1,
        Exterior = 2,
        Totalizador = 9,
        DentroDoEstadoDaBa = DentroEstado,
        ForaDoEstadoDaBa = ForaEstado,
        ParaoExterior = Exterior
    }
}
