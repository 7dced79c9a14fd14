using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.DAPI.Settings;
using GaldeZa.DI.DIMP.Arquivo;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using Xunit;

namespace GaldeZa.DI.Tests
{
    public class DimpDapiTests
    {
        /// <summary>A DAPI de um store já carregado, em memória: LoadMovimento não vai ao banco.</summary>
        private sealed class DapiStoreEmMemoria : DapiStore, IDapiStore
        {
            public DapiStoreEmMemoria()
            {
                Entidade = new Entidade { ID = 1, IE = "062.307.904.0081", CNPJ = "11.222.333/0001-81", CnaeId = "4711302" };
                EntidadeId = 1;
                DataInicio = new DateTime(2024, 3, 1);
                DataFinal = new DateTime(2024, 3, 31);
                RegimeDeRecolhimetoEnum = RegimeRecolhimetoEnum.DebitoCredito;
                SubstituiDeclaracaoEntregue = true;
                ResumoApuracaoIcms = new ApuracaoPeriodoResumo();
                ResumoApuracaoIcmsSt = new List<ApuracaoPeriodoResumo>();
                AjusteApuracaoIcms = new List<AjusteApuracaoMovimento>();
                AjusteApuracaos = new List<AjusteApuracao>();
                AjusteApuracaoUfs = new List<AjusteApuracaoUF>();
                MovimentosAjustesVinculados = new List<GaldeZa.DI.Impostos.MovimentoAjusteVinculado>();
                Impostos = new List<GaldeZa.DI.Impostos.Imposto>();
                IdsUtilizacoesConfiguradas = new int[0];
            }

            public new void LoadMovimento() { }
        }

        private static Movimento Movimento(IndicadorOperacaoEnum operacao, string cfop) =>
            new Movimento { IndicadorOperacao = operacao, Cfop = cfop, Participante = new Participante() };

        /// <summary>
        /// A DAPI pelo seu arquivo: o registro mestre (00) da inscrição e do período, as linhas dos campos (10)
        /// e a última (99) com o total de linhas do arquivo.
        /// </summary>
        [Fact]
        public void ArquivoDapiEscreveMestreCamposETotalDeLinhas()
        {
            var store = new DapiStoreEmMemoria();
            var texto = new System.Text.StringBuilder();
            foreach (var bloco in new ArquivoDapi(store).Blocos)
                bloco.AppendBlock(new StringBuilderSped(texto));
            var linhas = texto.ToString().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

            Assert.StartsWith("000623079040081202403310", linhas[0]);
            Assert.Contains("D1S", linhas[0]);
            Assert.All(linhas.Skip(1).Take(linhas.Length - 2), l => Assert.StartsWith("10", l));
            Assert.StartsWith("99", linhas.Last());
            Assert.EndsWith(linhas.Length.ToString("0000"), linhas.Last());
        }

        /// <summary>
        /// As compras de dentro de Minas vão à linha 016 (valor contábil, base e imposto creditado nas colunas 01 a 03) e todas as
        /// saídas à linha 065 do total geral; uma coluna sem valor também é escrita, zerada.
        /// </summary>
        [Fact]
        public void DapiEscreveEntradasDentroDoEstadoESaidasTotalGeral()
        {
            var compra = Movimento(IndicadorOperacaoEnum.Entrada, "1102");
            compra.ValorContabil = 1000m; compra.BaseIcms = 1000m; compra.ValorIcms = 180m; compra.CstIcms = "000";
            var venda = Movimento(IndicadorOperacaoEnum.Saida, "5102");
            venda.ValorContabil = 500.25m; venda.BaseIcms = 500.25m; venda.ValorIcms = 90.05m; venda.CstIcms = "000";
            var store = new DapiStoreEmMemoria { Movimentos = new List<Movimento> { compra, venda } };
            var texto = new System.Text.StringBuilder();
            foreach (var bloco in new ArquivoDapi(store).Blocos)
                bloco.AppendBlock(new StringBuilderSped(texto));
            var linhas = texto.ToString().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

            const string inicio = "10" + "0623079040081" + "20240331" + "01";
            Assert.Contains(inicio + "01601" + "000000000100000", linhas);
            Assert.Contains(inicio + "01603" + "000000000018000", linhas);
            Assert.Contains(inicio + "01604" + "000000000000000", linhas);
            Assert.Contains(inicio + "06501" + "000000000050025", linhas);
            Assert.Contains(inicio + "06503" + "000000000009005", linhas);
        }

        /// <summary>As entradas e as saídas da DAPI são os movimentos dos grupos de CFOP da declaração, de dentro e de fora do estado e do exterior.</summary>
        [Fact]
        public void StoreSeparaEntradasESaidasPelosCfopsDaDapi()
        {
            var compraMg = Movimento(IndicadorOperacaoEnum.Entrada, "1102");
            var energiaSp = Movimento(IndicadorOperacaoEnum.Entrada, "2252");
            var importacao = Movimento(IndicadorOperacaoEnum.Entrada, "3102");
            var vendaMg = Movimento(IndicadorOperacaoEnum.Saida, "5102");
            var exportacao = Movimento(IndicadorOperacaoEnum.Saida, "7101");
            var remessa = Movimento(IndicadorOperacaoEnum.Saida, "5949");
            var semGrupo = Movimento(IndicadorOperacaoEnum.Saida, "5999");
            var store = new DapiStoreEmMemoria { Movimentos = new List<Movimento> { compraMg, energiaSp, importacao, vendaMg, exportacao, remessa, semGrupo } };

            Assert.Equal(new[] { compraMg, energiaSp, importacao }, store.ObterMovimentosEntrada());
            Assert.Equal(new[] { vendaMg, exportacao, remessa }, store.ObterMovimentosSaidas());
        }
        /// <summary>A carga da DIMP já preenchida, em memória: nada vai ao banco.</summary>
        private sealed class CargaDimpEmMemoria : IDIMPCargaDeDados
        {
            public DIMPEscrituracao DIMPEscrituracao { get; set; }
        }

        /// <summary>
        /// A DIMP pelo seu arquivo: abre com o 0000 da escrituração (versão, finalidade, UF, CNPJ, período)
        /// e fecha com o 9999, que conta todas as linhas do arquivo.
        /// </summary>
        [Fact]
        public void ArquivoDimpAbreComAEscrituracaoEFechaComOTotalDeLinhas()
        {
            var escrituracao = new DIMPEscrituracao
            {
                Id = 1, EntidadeId = 1, DataInicial = new DateTime(2024, 3, 1), DataFinal = new DateTime(2024, 3, 31),
                CodigoVersao = "09", CodigoFinalidade = 1, UF = "MG", CNPJ = "11222333000181", RazaoSocial = "Intermediadora de Pagamentos",
                TipoAmbiente = 1, MesValidadoh = "032024"
            };
            var pasta = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "dimp-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(pasta);
            try
            {
                var arquivo = new DIMPArquivo(new CargaDimpEmMemoria { DIMPEscrituracao = escrituracao }).CreateFile(pasta, "11222333000181");
                var linhas = System.IO.File.ReadAllLines(arquivo).Where(l => l.Length > 0).ToArray();

                Assert.StartsWith("|0000|09|1|MG|11222333000181|Intermediadora de Pagamentos|", linhas[0]);
                Assert.Equal($"|9999|{linhas.Length}|", linhas.Last());
            }
            finally
            {
                System.IO.Directory.Delete(pasta, true);
            }
        }
    }
}
