using System;
using System.IO;
using System.Linq;
using GaldeZa.UI;
using Obberel.DI;
using Xunit;

namespace GaldeZa.DI.Tests
{
    /// <summary>O programa conectado, com as configurações do HANA, a um PostgreSQL só destes testes, com o banco criado pelo início.</summary>
    public sealed class ProgramaConectado : IDisposable
    {
        public void Sql(string sql) => _servidor.Sql(sql);

        private readonly ConnectionParameter _anterior = Connection.Instance.ConnectionParameter;
        private readonly PostgresDeTeste _servidor = new PostgresDeTeste();

        public ProgramaConectado()
        {
            _servidor.EmpresaSap("SBODEMOBR");
            Assert.Null(Inicio.Conectar(new Configuracoes { ServerType = "Hana", Server = _servidor.Servidor(), UserName = PostgresDeTeste.Usuario, Password = PostgresDeTeste.Senha, DataBase = "SBO_TaxOne", CompanyDb = "SBODEMOBR" }));
            _servidor.Sql(@"INSERT INTO ""SBO_TaxOne"".""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"", ""IE"") VALUES (7, 'INDUSTRIA PERNAMBUCANA', '11222333000181', '123456789');");
        }

        public void Dispose()
        {
            try { _servidor.Dispose(); }
            finally { Connection.Instance.ConnectionParameter = _anterior; }
        }
    }

    /// <summary>As importações e os relatórios do SPED Fiscal, da apuração e do CIAP pela lista de tarefas da janela, com o banco num PostgreSQL.</summary>
    [Collection("Connection")]
    public class SpedImportacoesBancoTests : IClassFixture<ProgramaConectado>
    {
        private readonly ProgramaConectado _programa;

        public SpedImportacoesBancoTests(ProgramaConectado programa) => _programa = programa;

        private static string Executar(string tarefa, string pasta) =>
            Tarefas.Todas.Single(t => t.Nome == tarefa).Executar(new Execucao { Entidade = "7", Inicio = new DateTime(2024, 1, 1), Fim = new DateTime(2024, 1, 31), Pasta = pasta });

        private static string Arquivo(string extensao, params string[] linhas)
        {
            var arquivo = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extensao);
            File.WriteAllLines(arquivo, linhas);
            return arquivo;
        }

        /// <summary>Os índices de participação lidos do arquivo (sem o cabeçalho) são gravados e voltam do banco.</summary>
        [Fact]
        public void IndicesDeParticipacaoDoArquivoSaoGravados()
        {
            var arquivo = Arquivo(".txt", "CODIGO|MUNICIPIO|DATA|", "2611606|RECIFE|01012024|", "2607901|JABOATAO|01012024|");
            try
            {
                var saida = Executar("SPED Fiscal – índice de participação dos municípios", arquivo);

                Assert.Equal(new[] { "2611606 RECIFE 01/01/2024", "2607901 JABOATAO 01/01/2024" }, saida.Split(new[] { Environment.NewLine }, StringSplitOptions.None));
            }
            finally
            {
                File.Delete(arquivo);
            }
        }

        /// <summary>Os bens do CIAP do arquivo são gravados com as parcelas de crédito que faltam apropriar.</summary>
        [Fact]
        public void BensDoCiapDoArquivoSaoGravadosComAsParcelas()
        {
            var arquivo = Arquivo(".csv", "Entidade;TipoBem;CodBem;Descricao;Ordem;Lre;Folha;Item;Data;Parcelas;Icms;SaldoAnterior;SaldoAcumulado;Conta;CentroCusto;Funcao;VidaUtil",
                "7;1;MAQ01;Torno CNC;1;10;20;MAQ01;2024-01-31;4;4800;800;4000;1.2.01;;;0");
            try
            {
                Assert.Equal("MAQ01 Torno CNC: 4 parcelas de 4000.00", Executar("CIAP – bens (arquivo)", arquivo).Replace(',', '.'));
            }
            finally
            {
                File.Delete(arquivo);
            }
        }

        /// <summary>As linhas da planilha do registro 1601 vão à entidade e voltam do banco no período; a linha sem data fica de fora.</summary>
        [Fact]
        public void Registros1601DaPlanilhaSaoGravadosNaEntidade()
        {
            var arquivo = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            var colunas = new[] { SpedFiscal.Dominio.Bloco1.SpedFiscal1601.FieldsDescription.DataOperacao, SpedFiscal.Dominio.Bloco1.SpedFiscal1601.FieldsDescription.CodigoParticipantePagador,
                SpedFiscal.Dominio.Bloco1.SpedFiscal1601.FieldsDescription.CodigoParticipanteIntermediador, SpedFiscal.Dominio.Bloco1.SpedFiscal1601.FieldsDescription.ValorTotalBrutoVendas,
                SpedFiscal.Dominio.Bloco1.SpedFiscal1601.FieldsDescription.ValorTotalBrutoPrestacaoServico, SpedFiscal.Dominio.Bloco1.SpedFiscal1601.FieldsDescription.ValorTotalDeduzido };
            using (var planilha = new OfficeOpenXml.ExcelPackage(new FileInfo(arquivo)))
            {
                var folha = planilha.Workbook.Worksheets.Add("1601");
                var linhas = new[] { colunas, new[] { "2024-01-15", "CIELO", "ADQ01", "1500.50", "0", "0" }, new[] { "", "SEM DATA", "", "9", "9", "9" } };
                for (var l = 0; l < linhas.Length; l++)
                    for (var c = 0; c < colunas.Length; c++)
                        folha.Cells[l + 1, c + 1].Value = linhas[l][c];
                planilha.Save();
            }
            try
            {
                Assert.Equal("15/01/2024 CIELO: vendas 1500.50 e serviços 0.00", Executar("SPED Fiscal – registro 1601 (planilha)", arquivo).Replace(',', '.'));
            }
            finally
            {
                File.Delete(arquivo);
            }
        }

        /// <summary>As informações adicionais da entidade são replicadas só às entidades da mesma raiz de CNPJ.</summary>
        [Fact]
        public void InformacoesAdicionaisVaoAsFiliaisDaMesmaRaiz()
        {
            _programa.Sql(@"
INSERT INTO ""SBO_TaxOne"".""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"") VALUES (8, 'INDUSTRIA PERNAMBUCANA FILIAL', '11.222.333/0002-62'), (9, 'OUTRA EMPRESA', '99888777000100');
INSERT INTO ""SBO_TaxOne"".""ApuracaoPeriodoInfAdicionalAutomatico"" (""EntidadeId"", ""CodInfAdicional"", ""Descricao"", ""CodCFOP"") VALUES (7, 'PE000001', 'Diferimento', '5101');");

            Assert.Equal("Entidade 8: 1 informações adicionais", Executar("Apuração ICMS – informações adicionais (replicar às filiais)", Path.GetTempPath()));
        }

        /// <summary>As linhas G126 da planilha vão ao bem do encerramento do CIAP do período; o encerramento do G126 calcula o índice e a parcela apropriada.</summary>
        [Fact]
        public void G126DaPlanilhaEntraNoEncerramentoDoCiapEECalculado()
        {
            _programa.Sql(@"
INSERT INTO ""SBO_TaxOne"".""CiapEncerramento"" (""EntidadeId"", ""DataRefIn"", ""DataReffn"") VALUES (7, '2024-01-01', '2024-01-31');
INSERT INTO ""SBO_TaxOne"".""CiapEncerramentoDetalhe"" (""CiapEncerramentoId"") SELECT ""Id"" FROM ""SBO_TaxOne"".""CiapEncerramento"";");
            var arquivo = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            var colunas = new[] { Ciap.CiapEncerramentoG126.FieldsDescription.CodProduto, Ciap.CiapEncerramentoG126.FieldsDescription.DataInicio, Ciap.CiapEncerramentoG126.FieldsDescription.DataFinal,
                Ciap.CiapEncerramentoG126.FieldsDescription.NumeroParcela, Ciap.CiapEncerramentoG126.FieldsDescription.ValorParcelaICMS, Ciap.CiapEncerramentoG126.FieldsDescription.ValorSaidasTributada,
                Ciap.CiapEncerramentoG126.FieldsDescription.ValorTotalSaidas, Ciap.CiapEncerramentoG126.FieldsDescription.IndicePercSaidas, Ciap.CiapEncerramentoG126.FieldsDescription.ValorParcelaApropriada };
            var valores = new[] { "MAQ01", "2024-01-01", "2024-01-31", "1", "40", "750", "1000", "0", "0" };
            using (var planilha = new OfficeOpenXml.ExcelPackage(new FileInfo(arquivo)))
            {
                var folha = planilha.Workbook.Worksheets.Add(Ciap.CiapEncerramentoG126.Definition.TableName);
                for (var c = 0; c < colunas.Length; c++)
                {
                    folha.Cells[1, c + 1].Value = colunas[c];
                    folha.Cells[2, c + 1].Value = valores[c];
                }
                planilha.Save();
            }
            try
            {
                Assert.Equal("MAQ01: parcela 1; apropriada 0.00", Executar("CIAP – G126 (planilha)", arquivo).Replace(',', '.'));
                Assert.Equal("MAQ01: parcela 1; índice 0.7500; apropriada 30.00", Executar("CIAP – encerramento G126", arquivo).Replace(',', '.'));
            }
            finally
            {
                File.Delete(arquivo);
            }
        }

        /// <summary>A consulta em PDF só imprime pela impressora "Microsoft Print to PDF"; sem ela, o serviço recusa antes de gerar.</summary>
        [Fact]
        public void ConsultaEmPdfPedeAImpressoraPdf()
        {
            var erro = Assert.Throws<InvalidOperationException>(() => Executar("Apuração de impostos – consulta em PDF", Path.GetTempPath()));

            Assert.Contains("Microsoft Print to PDF", erro.Message);
        }
    }
}
