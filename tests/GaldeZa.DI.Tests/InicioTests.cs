using System.Collections.Specialized;
using GaldeZa.DI.Helpers;
using GaldeZa.UI;
using Xunit;

namespace GaldeZa.DI.Tests
{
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
    }
}
