namespace Obberel.DI.B1
{
    /// <summary>Objeto de negócio do SAP Business One: uma tabela do banco da empresa (User, ...).</summary>
    public class BusinessObject : TableAdapter
    {
        public BusinessObject(string tableName, bool defaultCreation = true) : base(tableName, defaultCreation)
        {
        }
    }
}
