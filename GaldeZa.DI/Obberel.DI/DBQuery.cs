namespace Obberel.DI
{
    /// <summary>As consultas do banco do produto (GetAll, GetByKey, ...) pelo nome do framework: as mesmas de DBTaxOne.</summary>
    public class DBQuery : GaldeZa.DI.DBTaxOne
    {
    }
}
