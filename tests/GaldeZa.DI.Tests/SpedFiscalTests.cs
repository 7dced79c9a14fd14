using System.Collections.Generic;
using System.Linq;
using System.Text;
using GaldeZa.DI.Sped;
using Xunit;

namespace GaldeZa.DI.Tests
{
    public class SpedFiscalTests
    {
        /// <summary>Um arquivo com os blocos que o teste lhe dá; o conteúdo é o que Arquivo.GetContent escreve.</summary>
        private sealed class ArquivoDeTeste : Arquivo
        {
            public ArquivoDeTeste() : base("SFDv", true)
            {
            }

            public string[] Linhas()
            {
                var stringBuilder = new StringBuilderSped(new StringBuilder());
                GetContent(stringBuilder);
                return stringBuilder.ToString().Split('\n').Where(l => l.Length > 0).ToArray();
            }
        }

        /// <summary>Abertura de um bloco sem movimento, como a dos registros X001 do SPED Fiscal.</summary>
        private sealed class Abertura : RegistroAbertura
        {
            public Abertura(string registro) : base(registro)
            {
            }
        }

        private static Bloco BlocoSemMovimento(string abertura, System.Func<IRegistro, IRegistro> encerramento)
        {
            var registroAbertura = new Abertura(abertura);
            return new Bloco { Registros = new List<IRegistro> { registroAbertura, encerramento(registroAbertura) } };
        }

        [Fact]
        public void Os_blocos_sem_movimento_fecham_com_as_suas_linhas_e_o_bloco_9_conta_cada_registro_do_arquivo()
        {
            var arquivo = new ArquivoDeTeste();
            arquivo.Blocos.Add(BlocoSemMovimento("0001", r => new SpedFiscal.Bloco0.Registro0990(r)));
            arquivo.Blocos.Add(BlocoSemMovimento("H001", r => new SpedFiscal.BlocoH.RegistroH990(r)));
            arquivo.Blocos.Add(new SpedFiscal.Bloco9.Bloco9(arquivo));

            Assert.Equal(new[]
            {
                "|0001|1|",
                "|0990|2|",
                "|H001|1|",
                "|H990|2|",
                "|9001|0|",
                "|9900|0001|1|",
                "|9900|0990|1|",
                "|9900|H001|1|",
                "|9900|H990|1|",
                "|9900|9001|1|",
                "|9900|9900|8|",
                "|9900|9990|1|",
                "|9900|9999|1|",
                "|9990|11|",
                "|9999|15|"
            }, arquivo.Linhas());
        }
    }
}
