/// <summary>
/// Export layouts, 1 for Consolidado and 2 for Detalhado; 0 matches neither.
/// </summary>
public enum TipoExportacaoAnaliseFiscal
{
    Consolidado = 1,
    Detalhado = 2
}
