using System;
using System.IO;
using System.Linq;
using GaldeZa.DI.PlanoContasReferencias;
using GaldeZa.UI;
using Xunit;

namespace GaldeZa.DI.Tests
{
    /// <summary>O plano referencial, o estado dos boletos e a atualização do serviço local pela lista de tarefas da janela, com o banco num PostgreSQL.</summary>
    [Collection("Connection")]
    public class OutrosServicosBancoTests : IClassFixture<ProgramaConectado>
    {
        private readonly ProgramaConectado _programa;

        public OutrosServicosBancoTests(ProgramaConectado programa) => _programa = programa;

        private static string Executar(string tarefa, string pasta) =>
            Tarefas.Todas.Single(t => t.Nome == tarefa).Executar(new Execucao { Entidade = "7", Inicio = new DateTime(2024, 1, 1), Fim = new DateTime(2024, 1, 31), Pasta = pasta });

        private static string Arquivo(params string[] linhas)
        {
            var arquivo = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(arquivo, linhas);
            return arquivo;
        }

        /// <summary>As três contas da tabela da Receita (a primeira linha com os nomes das colunas) são gravadas no plano da ECD e voltam da tabela.</summary>
        [Fact]
        public void PlanoReferencialDoArquivoDaReceitaGravaAsContas()
        {
            var arquivo = Arquivo("CODIGO|DESCRICAO|DT_INI|DT_FIM|ORDEM|TIPO|COD_SUP|NIVEL|NATUREZA",
                "1|ATIVO|01012014||1|S||1|01",
                "1.01|ATIVO CIRCULANTE|01012014||2|S|1|2|01",
                "1.01.01.01.01|Caixa|01012014|31122023|3|A|1.01|3|01");

            var saida = Executar("ECD - plano de contas referencial (arquivo da Receita)", arquivo);

            Assert.StartsWith("3 conta(s)", saida);
            var caixa = DBTaxOne.GetByKey<PlanoContasReferencial>("1.01.01.01.01");
            Assert.Equal(("Caixa", "A", new DateTime(2014, 1, 1), new DateTime(2023, 12, 31)), (caixa.CtaDescRef, caixa.Tipo, caixa.DataValidadeInicio, caixa.DataValidadeFim));
        }

        /// <summary>O plano do FCont, sem a linha dos nomes e com remove, fica só com as contas do arquivo, na sua tabela; o plano da ECD não muda.</summary>
        [Fact]
        public void PlanoReferencialDoFContTrocaAsContasDaSuaTabela()
        {
            var proxy = new PlanoReferencialProxy(PlanoContaEnum.SpedFcont);
            proxy.AddByFile(Arquivo("9|ANTIGA|01012010||1|S||1|01"), false);
            var ecd = DBTaxOne.GetAll<PlanoContasReferencial>().Count;

            proxy.AddByFile(Arquivo("1|ATIVO|01012010||1|S||1|01", "2|PASSIVO|01012010||2|S||1|02"), true);

            var contas = proxy.GetAll();
            Assert.Equal(new[] { "1 ATIVO", "2 PASSIVO" }, contas.Select(c => $"{c.CtaCodRef} {c.CtaDescRef}").OrderBy(c => c));
            Assert.All(contas, c => Assert.Equal(PlanoContasReferencialFCont.Definition.TableName, c.TableName));
            Assert.Equal(ecd, DBTaxOne.GetAll<PlanoContasReferencial>().Count);
        }
    }
}
