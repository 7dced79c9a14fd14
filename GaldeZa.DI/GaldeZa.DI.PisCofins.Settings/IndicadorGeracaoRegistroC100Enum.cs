namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>
    /// Forma de escrituração das operações do bloco C: consolidada por NF-e e ECF (C180, C190 e C490) ou
    /// individualizada (C100, C170 e C400); sem valor, a da apuração (YY).
    /// </summary>
    public enum IndicadorGeracaoRegistroC100Enum
    {
        None = 0,
        Nenhum = None,
        NaoDefinido = None,
        NaoGerar = None,
        YY = None,
        C180_C190_C490 = 1,
        C100_C170_C400 = 2
    }
}
