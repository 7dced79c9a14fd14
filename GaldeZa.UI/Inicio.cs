using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Windows.Forms;
using GaldeZa.DI;
using GaldeZa.DI.Helpers;
using GaldeZa.Ecf.UI;
using Obberel.DI;

namespace GaldeZa.UI
{
    /// <summary>As configurações do programa, lidas do App.config.</summary>
    public class Configuracoes
    {
        /// <summary>SqlServer ou Hana.</summary>
        public string ServerType { get; set; }
        public string Server { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>O banco de dados do produto.</summary>
        public string DataBase { get; set; }
        /// <summary>A empresa do SAP Business One.</summary>
        public string CompanyDb { get; set; }
    }

    /// <summary>Lê as configurações do programa, conecta e abre a janela principal.</summary>
    public static class Inicio
    {
        public static void Run(string titulo)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            string erro = Conectar(LerConfiguracoes(ConfigurationManager.AppSettings));
            Application.Run(new JanelaPrincipal(titulo, erro));
        }

        /// <summary>Lê as configurações; a senha pode estar gravada criptografada, como o produto grava as suas.</summary>
        public static Configuracoes LerConfiguracoes(NameValueCollection cfg) => new Configuracoes
        {
            ServerType = cfg["ServerType"],
            Server = cfg["Server"],
            UserName = cfg["UserName"],
            Password = new PasswordEncryptator().DescriptografarSenha(cfg["Password"]),
            DataBase = cfg["DataBase"],
            CompanyDb = cfg["CompanyDb"]
        };

        /// <summary>Conecta ao banco do produto; devolve a mensagem do erro, ou null.</summary>
        public static string Conectar(Configuracoes cfg)
        {
            try
            {
                Connection.Instance.ConnectionParameter = new ConnectionParameter
                {
                    DbServerType = string.Equals(cfg.ServerType, "Hana", StringComparison.OrdinalIgnoreCase) ? DbServerType.Hana : DbServerType.SqlServer2008,
                    Server = cfg.Server,
                    DBUser = cfg.UserName,
                    UserName = cfg.UserName,
                    DBPassword = cfg.Password,
                    Database = cfg.DataBase,
                    CompanyDb = cfg.CompanyDb
                };
                AppExtentions.Kernel = null;
                Connection.Instance.ExistsTable(cfg.DataBase, DataBaseAdapter.VersionTableName);
                DBTaxOne.Instance.UpdateDataBase();
                return null;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
