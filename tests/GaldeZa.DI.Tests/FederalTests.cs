using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using GaldeZa.DI.COSIF.Arquivo.Registros;
using GaldeZa.DI.COSIF.Dominio;
using GaldeZa.DI.DCI;
using GaldeZa.DI.DCR_e.Dominio;
using GaldeZa.DI.DCR_e.Registros;
using GaldeZa.DI.DCR_e.Repositorio;
using GaldeZa.DI.DECRED.Dominio;
using GaldeZa.DI.DECRED.Infra;
using GaldeZa.DI.Dmed;
using GaldeZa.DI.Dmed.Layout;
using GaldeZa.DI.Dmed.Layout.Registos;
using GaldeZa.DI.PER_DCOMP.Arquivo.Individual.Registros;
using GaldeZa.DI.PER_DCOMP.Dominio;
using GaldeZa.DI.PER_DCOMP.Infra;
using GaldeZa.DI.Sped;
using GaldeZa.Ecf.UI;
using Obberel.DI;
using Xunit;

namespace GaldeZa.DI.Tests
{
    [Collection("Connection")]
    public class FederalTests : IDisposable
    {
        private readonly string m_Pasta = Path.Combine(Path.GetTempPath(), "GaldeZaFederal" + Guid.NewGuid().ToString("N"));

        public FederalTests() => Directory.CreateDirectory(m_Pasta);

        public void Dispose() => Directory.Delete(m_Pasta, true);

        /// <summary>Escreve os registros num texto, como o arquivo da declaração os escreve.</summary>
        private class Texto : IStringBuilder
        {
            public readonly System.Text.StringBuilder Conteudo = new System.Text.StringBuilder();
            public void AppendLine() => Conteudo.AppendLine();
            public void Append(char value) => Conteudo.Append(value);
            public void Append(object value) => Conteudo.Append(value);
            public int Length => Conteudo.Length;
            public void Clear() => Conteudo.Clear();
            public void Replace(string quantidadetotal, string toString) => Conteudo.Replace(quantidadetotal, toString);
        }

        /// <summary>A Dmed do período: Dmed, responsável, prestador, um RPPSS por CPF com os pagamentos somados, e FIMDmed.</summary>
        [Fact]
        public void DmedSomaOsPagamentosPorCpfEntreResponsavelEFim()
        {
            var periodo = new DmedPeriodo { DataInicio = new DateTime(2024, 1, 1), Cpf = "123.456.789-01", Nome = "Maria Souza", Ddd = "11", Fone = "5555-1234", Ramal = "", Fax = "", Email = "maria@clinica.com.br", Cnpj = "12.345.678/0001-99", NomeEmpresa = "Clinica" };
            periodo.DmedMovimentos.Add(new DmedMovimento { Cpf = "987.654.321-00", Nome = "José da Silva", ValorPago = 100m });
            periodo.DmedMovimentos.Add(new DmedMovimento { Cpf = "987.654.321-00", Nome = "José da Silva", ValorPago = 50.5m });
            var store = new DmedStore { Layout = "Q5744B", DmedPeriodo = periodo };
            var texto = new Texto();

            new PrincipalDmed(store, new List<IRegistroMovimentoDmed> { new RegistroResponsavel(store), new RegistroPrestador(), new RegistroMovimento(store), new RegistroFim() }).Append(texto);

            var linhas = texto.Conteudo.ToString().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(new[] { "Dmed", "RESPO", "PSS", "RPPSS", "FIMDmed" }, linhas.Select(l => l.Split('|')[l.StartsWith("|") ? 1 : 0]));
            Assert.Contains("|2025|2024|N|", linhas[0]);
            Assert.Contains("|98765432100|JOSE DA SILVA|15050|", linhas[3]);
        }

        private static CosifBalanceteBalanco Conta(string cosif, decimal valor) => new CosifBalanceteBalanco { CodigoContaCosif = cosif, ValorTotalConta = valor };

        /// <summary>O documento 4010: #A1 com o código e o CNPJ, uma linha por conta COSIF com a soma e o sinal, e o @1 que conta as linhas.</summary>
        [Fact]
        public void Cosif4010EscreveUmaLinhaPorContaComSomaESinal()
        {
            var apuracao = new CosifApuracao { CNPJ = "12.345.678", DataFinal = new DateTime(2024, 3, 31), TipoRemessa = "I" };
            apuracao.CosifBalancetes.AddRange(new[] { Conta("1.1.1.10.00-6", 100m), Conta("1.1.1.10.00-6", 50m), Conta("7.1.1.10.00-3", -30m) });
            var parametros = new ParametrosBacenCOSIF { CosifApuracao = apuracao, TipoRegistro = TipoRegistroBacenEnum.Registro4010 };
            var arquivo = Path.Combine(m_Pasta, "cosif.txt");

            new List<IRegistroCosif> { new RegistroIdentificacao(parametros), new RegistroDadosAPartir03_2022(parametros), new RegistroControleFinal(parametros) }.ForEach(r => r.Escrever(arquivo));

            var linhas = File.ReadAllLines(arquivo);
            Assert.Equal(4, linhas.Length);
            Assert.StartsWith("#A14010" + "12345678", linhas[0]);
            Assert.Equal("0011110006    000000000000015000+", linhas[1].Substring(0, 33));
            Assert.Equal("0071110003    000000000000003000-", linhas[2].Substring(0, 33));
            Assert.StartsWith("@1000004", linhas[3]);
        }

        /// <summary>A carga da DECRED pelo serviço que o kernel monta recusa a apuração sem o semestre, antes de ler o banco.</summary>
        [Fact]
        public void DecredNaoCarregaApuracaoSemSemestre()
        {
            var anterior = Connection.Instance.ConnectionParameter;
            Connection.Instance.ConnectionParameter = new ConnectionParameter { DbServerType = DbServerType.SqlServer2008, Database = "SBO_TaxOne", CompanyDb = "SBO_DEMO" };
            try
            {
                AppExtentions.Kernel = null;
                var servico = this.Resolve<DecredApuracaoServico>();

                var erro = Assert.Throws<Exception>(() => servico.CarregarRegistros(new DecredApuracao { EntidadeId = 1, CNPJDeclarante = "12345678000199", NomeDeclarante = "Operadora" }));

                Assert.Equal("Informe o semestre ano calendário (MAAAA).", erro.Message);
            }
            finally
            {
                Connection.Instance.ConnectionParameter = anterior;
                AppExtentions.Kernel = null;
            }
        }

        /// <summary>A DCI mensal sem notas: registros 00 e 01 da configuração (mês, CNPJ do internador, banco) e o 02 com os mandados.</summary>
        [Fact]
        public void DciMensalEscreveCabecalhoDaConfiguracao()
        {
            var setting = new DCISetting { DataInicial = new DateTime(2024, 3, 1), DataFinal = new DateTime(2024, 3, 31), CNPJInternadorAlfa = "12.345.678/0001-99", Banco = 1, Agencia = 1234, ContaBancaria = "56789", Invoices = new List<DCIInvoice>(), MandadosERetificacoes = new List<DCIMandadoRetificacao>() };
            var store = (DCIStore)FormatterServices.GetUninitializedObject(typeof(DCIStore));
            store.setting = setting;
            store.DataInicial = setting.DataInicial;
            store.DciInvoices = setting.Invoices;

            var linhas = File.ReadAllLines(new GaldeZa.DI.DCI.Mensal.DCIArquivo(store).CreateFile(m_Pasta, "12345678000199"));

            Assert.Equal("DCI/ZFM" + "1" + "02.00" + "2" + "202403", linhas[0].Substring(0, 20));
            Assert.EndsWith("12345678000199", linhas[0]);
            Assert.StartsWith("21" + "202403" + "12345678000199", linhas[1]);
            Assert.Contains("001" + "1234" + "56789", linhas[1].Replace(" ", ""));
        }

        /// <summary>O DCR-e de um item sem filhos: a linha do produto (CNPJ, representante, PPB, descrição, NCM) e o registro 9 com o total de linhas.</summary>
        [Fact]
        public void DcreEscreveItemEContaAsLinhas()
        {
            var repositorio = new DcreRepositorio
            {
                dcreItemPai = new DCREItemPai { CnpjEstabelecimento = "12.345.678/0001-99", CPFRepresentante = "123.456.789-01", PPB = "S", CodigoItem = "PA001", DescricaoItem = "Televisor", NCM = "8528.72.00", UNVenda = "UN", TipoDCRE = "1", NumVersaoPGD = "1", IndicadorOrigemDCRE = 1, TipoCoeficienteDCR = "1" }
            };

            var linhas = File.ReadAllLines(new DCREArquivo(repositorio).CreateFile(m_Pasta, "12345678000199"));

            Assert.Equal(2, linhas.Length);
            Assert.StartsWith("12345678000199" + "12345678901" + "S", linhas[0]);
            Assert.Contains("85287200UN", linhas[0]);
            Assert.Equal("00000002", linhas[1]);
        }

        /// <summary>O registro R11 do PER/DCOMP: uma linha de tamanho fixo por crédito de IPI da apuração.</summary>
        [Fact]
        public void PerDcompR11EscreveUmaLinhaPorCredito()
        {
            var apuracao = new PERDCOMP_Apuracao();
            apuracao.RegistrosR11 = new List<PERDCOMP_R11>
            {
                new PERDCOMP_R11 { CNPJDeclarante = "12.345.678/0001-99", CNPJSucedida = "", CNPJEstabelecimento = "12.345.678/0002-70", AnoApuracao = 2024, MesApuracao = 3, CFOP = "1101", BaseCalculo = 1000m, IPICreditado = 100m }
            };
            var arquivo = Path.Combine(m_Pasta, "R11.txt");

            new RegistroR11(new ParametrosPERDCOMP { Apuracao = apuracao }).Escrever(arquivo);

            var linha = Assert.Single(File.ReadAllLines(arquivo));
            Assert.StartsWith("R1112345678000199", linha);
            Assert.Contains("12345678000270" + "2024" + "03" + "0" + "1101", linha);
        }

        /// <summary>O período do PER/DCOMP pelo nome: o mês inteiro (fevereiro até o último dia), o trimestre, e o ano quando o nome não é nenhum deles.</summary>
        [Fact]
        public void PerDcompPeriodoPeloNome()
        {
            var servico = new PERDCOMP_Servico();

            var fevereiro = servico.ObterParametros("Fevereiro", new DateTime(2024, 6, 10));
            var trimestre = servico.ObterParametros("2º Trimestre", new DateTime(2024, 6, 10));
            var ano = servico.ObterParametros("Outro", new DateTime(2024, 6, 10));

            Assert.Equal((new DateTime(2024, 2, 1), new DateTime(2024, 2, 29)), (fevereiro.DataInicial, fevereiro.DataFinal));
            Assert.Equal((new DateTime(2024, 4, 1), new DateTime(2024, 6, 30)), (trimestre.DataInicial, trimestre.DataFinal));
            Assert.Equal((new DateTime(2024, 1, 1), new DateTime(2024, 12, 31)), (ano.DataInicial, ano.DataFinal));
        }
    }
}
