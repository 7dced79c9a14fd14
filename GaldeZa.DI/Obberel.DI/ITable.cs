namespace Obberel.DI
{
    /// <summary>Uma tabela do banco: o seu nome (o TableAdapter).</summary>
    public interface ITable
    {
        string TableName { get; }
    }
}
