namespace Obberel.DI
{
    /// <summary>Os nomes das tabelas do SAP Business One que os registros consultam pela conexão (ExistsColumn).</summary>
    public static class TableType
    {
        public const string OITM = "OITM";
    }
}
