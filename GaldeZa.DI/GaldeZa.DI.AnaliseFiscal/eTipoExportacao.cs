namespace GaldeZa.DI.AnaliseFiscal.ExportacaoAnaliseFiscal
{
    /// <summary>Tipo da exportação da análise fiscal: consolidada (a entidade e as suas filiais) ou detalhada (só as entidades da configuração).</summary>
    public enum eTipoExportacao
    {
        Consolidada = 0,
        Detalhada = 1
    }
}
