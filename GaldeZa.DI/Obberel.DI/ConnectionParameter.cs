namespace Obberel.DI
{
    /// <summary>Dados da conexão com o servidor do banco e com a empresa do SAP Business One.</summary>
    public class ConnectionParameter
    {
        public DbServerType DbServerType { get; set; }
        public string Server { get; set; }
        public string DBUser { get; set; }
        public string DBPassword { get; set; }

        /// <summary>Banco (schema no Hana) em que os comandos rodam.</summary>
        public string Database { get; set; }

        /// <summary>Banco da empresa do SAP Business One.</summary>
        public string CompanyDb { get; set; }

        /// <summary>Usuário e senha do SAP Business One.</summary>
        public string UserName { get; set; }
        public string Password { get; set; }

        public bool IsHostedEnvironment { get; set; }
        public bool TrustedConnection { get; set; }
        public string ApplicationName { get; set; } = "GaldeZa";
    }
}
