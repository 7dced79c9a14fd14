/*
 * Runs the program's start-up and one task end to end against a test PostgreSQL reached through
 * the Hana settings. Connection.Instance is process-wide, so the test saves its parameter and
 * restores it in finally. The "Connection" collection also keeps xUnit from running it in parallel
 * with the other classes in that collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using GaldeZa.UI;
using Obberel.DI;
using Xunit;

namespace GaldeZa.DI.Tests
{
    [Collection("Connection")]
    public class BancoHanaTests
    {
        /// <summary>
        /// O programa começa com as configurações do HANA contra um PostgreSQL novo (o provider Sap.Data.Hana): cria as
        /// tabelas do produto e grava a versão; a segunda vez não muda nada; e o LCDPR de uma entidade e de um período
        /// gravados por SQL sai da lista de tarefas da janela.
        /// </summary>
        [Fact]
        public void O_programa_cria_o_banco_no_servidor_Hana_e_gera_o_LCDPR_pela_janela()
        {
            var anterior = Connection.Instance.ConnectionParameter;
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                using (var servidor = new PostgresDeTeste())
                {
                    servidor.EmpresaSap("SBODEMOBR");
                    var cfg = new Configuracoes { ServerType = "Hana", Server = servidor.Servidor(), UserName = PostgresDeTeste.Usuario, Password = PostgresDeTeste.Senha, DataBase = "SBO_TaxOne", CompanyDb = "SBODEMOBR" };

                    // Conectar returns null on success; the second call on the database it has
                    // just created must return null too.
                    Assert.Null(Inicio.Conectar(cfg));
                    // DBVersion must hold exactly the version of the assembly that defines
                    // DBTaxOne.
                    Assert.Equal(typeof(DBTaxOne).Assembly.GetName().Version.ToString(), Connection.Instance.SqlExecuteScalar<string>("SELECT \"Version\" FROM \"SBO_TaxOne\".\"DBVersion\""));
                    Assert.Null(Inicio.Conectar(cfg));

                    // The child LCDPR rows take LcprPeriodoId from a SELECT on LcdprRegistro0000,
                    // because that row's ID is not set in the INSERT.
                    servidor.Sql(@"
INSERT INTO ""SBO_TaxOne"".""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"") VALUES (7, 'FAZENDA BOA VISTA', '12345678000199');
INSERT INTO ""SBO_TaxOne"".""LcdprRegistro0000"" (""EntidadeId"", ""Nome"", ""CodigoVersao"", ""CpfDeclarante"", ""IndSitIniPer"", ""SitEspecial"", ""DataInicio"", ""DataFinal"")
  VALUES (7, 'JOAO DA SILVA', '0013', '123.456.789-01', 0, 0, '2024-01-01', '2024-12-31');
INSERT INTO ""SBO_TaxOne"".""LcdprRegistro0010"" (""LcprPeriodoId"", ""FormadeApuracao"") SELECT ""ID"", 1 FROM ""SBO_TaxOne"".""LcdprRegistro0000"";
INSERT INTO ""SBO_TaxOne"".""LcdprRegistro0030"" (""LcprPeriodoId"", ""Endereco"", ""Numero"", ""Bairro"", ""UF"", ""CodigoMunicipio"", ""CEP"", ""Email"")
  SELECT ""ID"", 'RUA A', '10', 'CENTRO', 'GO', '5208707', '74000000', 'joao@exemplo.com' FROM ""SBO_TaxOne"".""LcdprRegistro0000"";
INSERT INTO ""SBO_TaxOne"".""LcdprRegistro9999"" (""LcprPeriodoId"", ""NomeContador"", ""CPFCNPJContador"")
  SELECT ""ID"", 'MARIA', '12.345.678/0001-99' FROM ""SBO_TaxOne"".""LcdprRegistro0000"";");

                    // The task returns the path of the file it wrote into pasta.
                    var arquivo = Tarefas.Todas.Single(t => t.Nome == "LCDPR").Executar(new Execucao { Entidade = "7", Inicio = new DateTime(2024, 1, 1), Fim = new DateTime(2024, 12, 31), Pasta = pasta });
                    var linhas = File.ReadAllLines(arquivo, Encoding.GetEncoding("ISO-8859-1"));

                    // The CPF loses its punctuation and both dates come out as ddMMyyyy.
                    Assert.Equal("0000|LCDPR|0013|12345678901|JOAO DA SILVA|0|0||01012024|31122024", linhas[0]);
                    Assert.Equal(new[] { "0000", "0010", "0030", "9999" }, linhas.Select(l => l.Substring(0, 4)));
                    Assert.StartsWith("9999|MARIA|12345678000199|", linhas.Last());
                    // The 9999 line ends with the file's line count padded to 30 digits: with 4
                    // lines, that is 29 zeros and a 4.
                    Assert.EndsWith("|" + linhas.Length.ToString().PadLeft(30, '0'), linhas.Last());
                }
            }
            finally
            {
                Connection.Instance.ConnectionParameter = anterior;
                // The temporary folder and its file are removed even when an assertion fails.
                Directory.Delete(pasta, true);
            }
        }
    }
}
