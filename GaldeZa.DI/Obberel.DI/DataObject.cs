namespace Obberel.DI
{
    /// <summary>Objeto do banco (tabela, procedure) e o banco (schema) em que ele está.</summary>
    public abstract class DataObject
    {
        private string m_DBName;

        /// <summary>Banco (schema) do objeto; sem valor, o banco da conexão.</summary>
        public string DBName
        {
            get { return m_DBName ?? Connection.Instance.ConnectionParameter?.Database; }
            set { m_DBName = value; }
        }
    }
}
