namespace GaldeZa.DI.GIA.GiaRJ.Settings
{
    /// <summary>Subtipos das ocorrências da GIA (ApuracaoGiaRio.SubTipo) que os registros da GIA-RJ comparam pelo nome: 3, os outros estornos de crédito (0150).</summary>
    public static class Riosan_CR_SubTipo
    {
        public const int _03_Outros_Estornos = 3;
    }
}
