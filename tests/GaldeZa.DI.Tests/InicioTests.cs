/*
 * Checks that Inicio reads the connection settings from a name/value collection, turning the
 * encrypted Password entry back into plain text with PasswordEncryptator, and that Inicio.Conectar
 * stores the connection parameters on the shared Connection singleton. It also checks that
 * Conectar returns the server's error text when the connection fails.
 */
using System.Collections.Specialized;
using GaldeZa.DI.Helpers;
using GaldeZa.UI;
using Xunit;

namespace GaldeZa.DI.Tests
{
    [Collection("Connection")]
    public class InicioTests
    {
        [Fact]
        public void As_configuracoes_do_programa_trazem_a_senha_descriptografada()
        {
            var cfg = new NameValueCollection
            {
                ["ServerType"] = "SqlServer",
                ["Server"] = "localhost",
                ["UserName"] = "sa",
                ["Password"] = new PasswordEncryptator().EncryptData("s3nh@"),
                ["DataBase"] = "SBO_TaxOne",
                ["CompanyDb"] = "SBODEMOBR"
            };

            var lidas = Inicio.LerConfiguracoes(cfg);

            Assert.Equal("s3nh@", lidas.Password);
            Assert.Equal("SBO_TaxOne", lidas.DataBase);
            Assert.Equal("", Inicio.LerConfiguracoes(new NameValueCollection()).Password ?? "");
        }

        [Fact]
        public void O_programa_conecta_pelo_framework_de_dados_e_mostra_o_erro_do_servidor()
        {
            var cfg = new Configuracoes { ServerType = "SqlServer", Server = "127.0.0.1,1", UserName = "sa", Password = "x", DataBase = "SBO_TaxOne", CompanyDb = "SBODEMOBR" };

            string erro = Inicio.Conectar(cfg);

            Assert.False(string.IsNullOrEmpty(erro));
            // The parameters stay on Connection.Instance even though the connection failed, and
            // the server type "SqlServer" must not be treated as Hana.
            Assert.Equal("SBO_TaxOne", Obberel.DI.Connection.Instance.ConnectionParameter.Database);
            Assert.False(Obberel.DI.Connection.Instance.IsHana);
        }
    }
}
