using System.Linq;
using System.Text;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedContabil.Bloco9;
using Xunit;

namespace GaldeZa.DI.Tests
{
    public class SpedContabilTests
    {
        /// <summary>Um arquivo com os blocos que o teste lhe dá; o conteúdo é o que Arquivo.GetContent escreve.</summary>
        private sealed class ArquivoDeTeste : Arquivo
        {
            public ArquivoDeTeste() : base("ECD", true)
            {
            }

            public void Adicionar(params IRegistro[] registros) => AddBloco(new Bloco { Registros = registros.ToList() });

            public string[] Linhas()
            {
                var stringBuilder = new StringBuilderSped(new StringBuilder());
                GetContent(stringBuilder);
                return stringBuilder.ToString().Split('\n').Where(l => l.Length > 0).ToArray();
            }
        }

        /// <summary>Um registro de um bloco anterior ao 9, com uma linha por valor.</summary>
        private sealed class RegistroDeDados : Registro
        {
            private readonly Alpha _valor = new Alpha("VALOR", 10);
            private readonly string[] _valores;

            public RegistroDeDados(string registro, params string[] valores) : base(registro)
            {
                _valores = valores;
                AddField(_valor);
            }

            public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
            {
                foreach (var valor in _valores)
                {
                    _valor.Value = valor;
                    AppendLine(stringBuilder);
                }
            }
        }

        /// <summary>
        /// O bloco 9 da ECD: 9001 com dados, um 9900 por registro do arquivo (o do 9900 conta as suas próprias
        /// linhas, as do 9001, do 9990 e do 9999) e o 9990 com as linhas do bloco, o 9999 incluído.
        /// </summary>
        [Fact]
        public void Bloco9_Conta_os_registros_do_arquivo_e_as_linhas_do_bloco()
        {
            var arquivo = new ArquivoDeTeste();
            arquivo.Adicionar(new RegistroDeDados("0000", "ECD"), new RegistroDeDados("I050", "1", "2"));
            var registro9001 = new Registro9001(new Registro9900(arquivo));
            arquivo.Adicionar(registro9001, new Registro9990(registro9001));

            Assert.Equal(new[]
            {
                "|0000|ECD|",
                "|I050|1|",
                "|I050|2|",
                "|9001|0|",
                "|9900|0000|1|",
                "|9900|I050|2|",
                "|9900|9001|1|",
                "|9900|9900|6|",
                "|9900|9990|1|",
                "|9900|9999|1|",
                "|9990|9|",
            }, arquivo.Linhas());
        }
    }
}
