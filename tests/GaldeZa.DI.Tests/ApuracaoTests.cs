using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Apuracao.ApuracaoImpostos;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Impostos;
using GaldeZa.Dominio.AjusteApuracaoMov;
using GaldeZa.UI;
using Obberel.DI;
using Xunit;
using AjusteApuracaoMovimento = GaldeZa.Dominio.AjusteApuracaoMov.AjusteApuracaoMovimento;

namespace GaldeZa.DI.Tests
{
    [Collection("Connection")]
    public class ApuracaoTests
    {
        private static ApuracaoStore Store(params AjusteApuracaoMovimento[] ajustes) => new ApuracaoStore
        {
            EntidadeId = 1,
            ImpostoId = 10,
            ApuracaoPeriodoId = 7,
            DataInicio = new DateTime(2026, 3, 1),
            DataFinal = new DateTime(2026, 3, 31),
            Impostos = new List<Imposto> { new Imposto { ID = 10, Tipo = (int)TipoImpostoEnum.Icms } },
            AjusteDaApuracao = new List<AjusteApuracao>
            {
                new AjusteApuracao { ID = "001", Grupo = "5" },
                new AjusteApuracao { ID = "002", Grupo = "2" }
            },
            AjusteApuracaoUfs = new List<AjusteApuracaoUF>
            {
                new AjusteApuracaoUF { AjusteApuracaoID = "001", UF = "SP", Sefaz = "SP000207" },
                new AjusteApuracaoUF { AjusteApuracaoID = "001", UF = "PE", Sefaz = "PE050001" }
            },
            AjusteDaApuracaoMov = ajustes.ToList()
        };

        private static AjusteApuracaoMovimento Ajuste(string codigo, decimal valor, DateTime data, int imposto = 10) =>
            new AjusteApuracaoMovimento { AjusteApuracao = codigo, Valor = valor, DataDocumento = data, Imposto = imposto };

        [Fact]
        public void A_tarefa_de_encerramento_chama_o_servico_pelo_banco_e_mostra_o_erro_de_conexao()
        {
            var anterior = Connection.Instance.ConnectionParameter;
            Connection.Instance.ConnectionParameter = new ConnectionParameter { DbServerType = DbServerType.SqlServer2008, Server = "127.0.0.1,1", Database = "SBO_TaxOne", UserName = "sa", DBPassword = "x" };
            try
            {
                var tarefa = Tarefas.Todas.Single(t => t.Nome == "Apuração de impostos (encerramento do período)");

                var erro = Record.Exception(() => tarefa.Executar(new Execucao { Entidade = "1", Inicio = new DateTime(2026, 3, 1), Fim = new DateTime(2026, 3, 31), Pasta = "." }));

                Assert.IsAssignableFrom<System.Data.Common.DbException>(erro);
            }
            finally
            {
                Connection.Instance.ConnectionParameter = anterior;
            }
        }

        [Fact]
        public void O_codigo_da_Sefaz_de_um_ajuste_e_o_da_UF_do_estabelecimento()
        {
            var store = Store();

            Assert.Equal("SP000207", ServicoDeEncerramentoApuracaoPeriodo.ObterCodigoSefazConformeCodAjusteEUf(store, "001", "SP"));
            Assert.Equal("PE050001", ServicoDeEncerramentoApuracaoPeriodo.ObterCodigoSefazConformeCodAjusteEUf(store, "001", "PE"));
            Assert.Equal(string.Empty, ServicoDeEncerramentoApuracaoPeriodo.ObterCodigoSefazConformeCodAjusteEUf(store, "001", "RJ"));
        }

        [Fact]
        public void O_total_de_um_codigo_de_ajuste_soma_so_o_grupo_o_imposto_e_as_datas_do_periodo()
        {
            var store = Store(
                Ajuste("001", 100m, new DateTime(2026, 3, 5)),
                Ajuste("001", 50.25m, new DateTime(2026, 3, 31)),
                Ajuste("001", 999m, new DateTime(2026, 4, 1)),
                Ajuste("001", 999m, new DateTime(2026, 3, 10), imposto: 11),
                Ajuste("002", 999m, new DateTime(2026, 3, 10)));
            var configuracao = new MovimentoAjusteVinculado { CodAjusteId = "001" };
            var servico = new ServicoGeracaoAjusteApuracao();

            Assert.Equal(150.25m, servico.ObterTotalAjustesApuracaoPorGrupoECodigoAjuste("5", configuracao, store));
            Assert.Equal(0m, servico.ObterTotalAjustesApuracaoPorGrupoECodigoAjuste("2", configuracao, store));
        }
    }
}
