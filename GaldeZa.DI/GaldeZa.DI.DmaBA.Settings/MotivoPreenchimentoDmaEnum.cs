namespace GaldeZa.DI.DmaBA.Settings
{
    /// <summary>
    /// Zero is Normal, so an unset reason reads as the monthly filing.
    /// </summary>
    public enum MotivoPreenchimentoDmaEnum
    {
        Normal =0,//Mensal
        MotivoCondicao=1,//Condiçoes Especiais
        MotivoBaixa=2//Encerramento da Atividade Empresarial		
    }
}
