using Obberel.DI;

namespace GaldeZa.DI
{
    /// <summary>Tabela de trabalho do banco do produto (DBTaxOne), que as procedures enchem por computador e usuário.</summary>
    public class TaxOneTabelaTemporaria : TableAdapter
    {
        public TaxOneTabelaTemporaria(string tableName, bool useUniqueKey = true)
            : base(tableName, useUniqueKey)
        {
            DBName = DBTaxOne.DBName();
        }
    }
}
