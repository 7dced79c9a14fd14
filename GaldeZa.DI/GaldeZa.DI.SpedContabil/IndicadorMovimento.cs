namespace GaldeZa.DI.SpedContabil
{
    /// <summary>
    /// Indicador de movimento do registro de abertura de um bloco (IND_MOV / IND_DAD): 0 - bloco com dados; 1 - bloco sem dados.
    /// </summary>
    public enum IndicadorMovimento
    {
        ComDados = 0,
        SemDados = 1
    }
}
