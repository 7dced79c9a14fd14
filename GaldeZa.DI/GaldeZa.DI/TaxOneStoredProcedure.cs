using Obberel.DI;

namespace GaldeZa.DI
{
    /// <summary>Procedure do banco do produto (DBTaxOne).</summary>
    public class TaxOneStoredProcedure : StoredProcedure
    {
        public TaxOneStoredProcedure(string procedureName, params string[] scripts)
            : base(procedureName, scripts)
        {
            DBName = DBTaxOne.DBName();
        }
    }
}
