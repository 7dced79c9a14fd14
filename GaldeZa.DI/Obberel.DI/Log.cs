namespace Obberel.DI
{
    /// <summary>Mensagem da validação de um registro (TableAdapter.LogCollection).</summary>
    public class Log
    {
        public string Message { get; set; }

        public override string ToString() => Message;
    }
}
