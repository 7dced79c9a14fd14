namespace GaldeZa.DI.DmaBA
{
    public enum NumeroDetalhamentoEnum
    {
        DentroEstado = 0,
        ForaEstado = 1,
        Exterior = 2,
        Totalizador = 9
    }

    public enum NumeroDetalhamentoEnumSaidas
    {
        DentroEstado = 0,
        ForaEstado = 1,
        Exterior = 2,
        Totalizador = 9
    }
}
