using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Convenio.Convenio74_2017;
using GaldeZa.DI.Convenio.Convenio74_2017.Arquivo;
using GaldeZa.DI.DIAP.Settings;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.FCI;
using GaldeZa.DI.GIA.GiaPR;
using GaldeZa.DI.GIA.GiaPR.TabelasExternasGiaPR;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedFiscal;
using Xunit;

namespace GaldeZa.DI.Tests
{
    public class EstadosTests
    {
        private static Movimento Movimento(IndicadorOperacaoEnum operacao, string cfop, decimal valor, decimal icms, string estado) =>
            new Movimento { IndicadorOperacao = operacao, Cfop = cfop, Estado = estado, BaseIcms = valor, ValorIcms = icms, ValorContabil = valor, Situacao = "00", Model = "55", Participante = new Participante() };

        /// <summary>Escreve o arquivo numa pasta temporária e devolve as linhas.</summary>
        private static string[] Gerar(Func<string, string> criarArquivo)
        {
            var pasta = Path.Combine(Path.GetTempPath(), "GaldeZa.Testes.Estados." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            try
            {
                return File.ReadAllLines(criarArquivo(pasta));
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>A GIA-PR de um store já carregado: LoadMovimento não vai ao banco.</summary>
        private sealed class StoreGiaPrEmMemoria : StoreGiaPR, IStoreGiaPR
        {
            public StoreGiaPrEmMemoria()
            {
                Entidade = new Entidade { ID = 1, UF = "PR", IE = "90123456-78", CNPJ = "11222333000181" };
                DataInicial = new DateTime(2024, 3, 1);
                DataFinal = new DateTime(2024, 3, 31);
                TipoGiaId = TipoGiaEnumPR.Normal;
                TipoRegimeTributarioId = TipoRegimeTributarioEnumPR.Outros;
                Contabilista = new Contabilista { Nome = "Contador", Crc = "PR012345" };
                QuantidadeFuncionarios = 7;
                ValorFolhaPagamento = 12000m;
                ResumoApuracaoIcms = new ApuracaoPeriodoResumo { ValorDebitoMovFiscal = 18m, ValorCreditoMovFiscal = 12m, ValorImpostoRecolher = 6m };
                Movimentos = new List<Movimento>
                {
                    Movimento(IndicadorOperacaoEnum.Entrada, "1102", 100m, 12m, "PR"),
                    Movimento(IndicadorOperacaoEnum.Saida, "5102", 50m, 9m, "PR"),
                    Movimento(IndicadorOperacaoEnum.Saida, "6102", 50m, 9m, "SP")
                };
            }

            public new void LoadMovimento() { }
        }

        /// <summary>GIA-PR: o cabeçalho 1 (CRC, funcionários, folha, 58 linhas) e as 58 linhas 2 da GIA, com as somas por grupo de CFOP e a apuração.</summary>
        [Fact]
        public void GiaPrEscreveCabecalhoELinhasDaApuracao()
        {
            var linhas = Gerar(pasta => new GiaArquivoPR(new StoreGiaPrEmMemoria()).CreateFile(pasta, "11222333000181"));

            Assert.Equal(59, linhas.Length);
            Assert.StartsWith("1901234567820240343PR012345", linhas[0]);
            Assert.EndsWith("00007" + "000000001200000" + "58", linhas[0]);
            var valores = linhas.Skip(1).ToDictionary(l => l.Substring(19, 2), l => l.Substring(21));
            Assert.Equal(58, valores.Count);
            // entradas do estado (1102), saídas do estado (5102) e para outros estados (6102), débitos, créditos e imposto a recolher
            Assert.Equal("000000000010000", valores["11"]);
            Assert.Equal("000000000005000", valores["31"]);
            Assert.Equal("000000000005000", valores["33"]);
            Assert.Equal("000000000001800", valores["60"]);
            Assert.Equal("000000000001200", valores["70"]);
            Assert.Equal("000000000000600", valores["90"]);
        }

        /// <summary>A DIAP de um store já carregado: LoadMovimento não vai ao banco.</summary>
        private sealed class StoreDiapEmMemoria : StoreDiap, IStoreDiap
        {
            public StoreDiapEmMemoria()
            {
                EntidadeId = 1;
                Estabelecimento = new Estabelecimento { Codigo = 1, IE = "03.012345-6", UF = "AP" };
                DataInicio = new DateTime(2024, 3, 1);
                DataFinal = new DateTime(2024, 3, 31);
                FuncionariosInicio = 5;
                FuncionariosFim = 7;
                HouveMovimentacaoEntradaSaida = true;
                ResumoApuracaoIcms = new ApuracaoPeriodoResumo { ValorDebitoMovFiscal = 18m, ValorCreditoMovFiscal = 12m, ValorImpostoRecolher = 6m };
                ResumoApuracaoIcmsSt = new ApuracaoPeriodoResumo();
                AjusteApuracaoIcms = new List<AjusteApuracaoMovimento>();
                AjusteApuracaos = new List<AjusteApuracao>();
                InventarioInicial = new List<InventarioFiscalItem>();
                InventarioFinal = new List<InventarioFiscalItem>();
                Movimentos = new List<Movimento>
                {
                    Movimento(IndicadorOperacaoEnum.Entrada, "1102", 100m, 12m, "AP"),
                    Movimento(IndicadorOperacaoEnum.Saida, "5102", 50m, 9m, "AP"),
                    Movimento(IndicadorOperacaoEnum.Saida, "6102", 50m, 9m, "PA")
                };
            }

            public new void LoadMovimento() { }
        }

        /// <summary>DIAP: o registro principal com a IE, o período, os funcionários e a apuração, e uma linha de entrada ou saída por CFOP e UF.</summary>
        [Fact]
        public void DiapEscreveOPrincipalComOMovimento()
        {
            var linhas = Gerar(pasta => new DiapArquivo(new StoreDiapEmMemoria()).CreateFile(pasta, "11222333000181"));

            Assert.Equal(new[] { "DIAPPR", "DIAPEN", "DIAPSA", "DIAPSA" }, linhas.Select(l => l.Split(';')[0]));
            Assert.StartsWith("DIAPPR;03.012345-6;", linhas[0]);
            Assert.Contains(";20240301;20240331;000000;000000;0005;0007;", linhas[0]);
            Assert.Contains(";000000000001800;000000000000000;000000000000000;000000000001200;", linhas[0]);
            Assert.Equal(new[] { "AP", "000000000005000", "000000000005000", "000000000000900" }, linhas[3 - 1].Split(';').Skip(2).Take(4));
            Assert.Equal("PA", linhas[3].Split(';')[2]);
        }

        private sealed class StoreFciEmMemoria : IStoreFci
        {
            public Entidade Entidade { get; set; }
            public ArquivoFci ArquivoFci { get; set; }
        }

        /// <summary>FCI, bloco 5: um 5020 por item, na ordem do código, com o NCM sem pontos, e o 5990 que conta as linhas do bloco.
        /// (O bloco 0 lê o município da entidade na tabela do SAP.)</summary>
        [Fact]
        public void FciEscreveOsItensDoArquivo()
        {
            var arquivo = new ArquivoFci { Id = 3, EntidadeId = 1, DataCriacao = new DateTime(2024, 3, 10) };
            arquivo.Items.Add(new ArquivoFciItem { Id = 2, DescricaoItem = "Parafuso", CodigoNcm = "7318.15.00", CodigoMercadoria = "P01", CodigoGtin = "7891234567895", Unidade = "UN", ValorSaidaInterestadual = 10m, ValorParcelaImportada = 4m, ConteudoImportacao = 40m });
            arquivo.Items.Add(new ArquivoFciItem { Id = 1, DescricaoItem = "Porca", CodigoNcm = "7318.16.00", CodigoMercadoria = "P02", Unidade = "UN", ValorSaidaInterestadual = 5m, ValorParcelaImportada = 1m, ConteudoImportacao = 20m });
            var store = new StoreFciEmMemoria { Entidade = new Entidade { ID = 1, UF = "SP", IE = "110042490114", CNPJ = "11222333000181", NomeFantasia = "Empresa" }, ArquivoFci = arquivo };
            var registro5001 = new GaldeZa.DI.FCI.Bloco5.Registro5001();
            registro5001.Registros.Add(new GaldeZa.DI.FCI.Bloco5.Registro5020(store));
            registro5001.Registros.Add(new GaldeZa.DI.FCI.Bloco5.Registro5990(registro5001));
            var texto = new StringBuilderSped(new System.Text.StringBuilder());
            registro5001.Append(texto);

            Assert.Equal(new[] { "|5001|", "|5020|Porca|73181600|P02|00000000000000|UN|5,00|1,00|20,00|", "|5020|Parafuso|73181500|P01|07891234567895|UN|10,00|4,00|40,00|", "|5990|4|" },
                texto.ToString().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries));
        }

        private sealed class Convenio742017StoreEmMemoria : IConvenio742017Store
        {
            public Convenio742017Periodo Convenio742017Periodo { get; set; }
        }

        /// <summary>Convênio ICMS 74/2017: o nome do arquivo vem do período, e uma linha por fatura gravada nele.</summary>
        [Fact]
        public void Convenio742017EscreveAsFaturasDoPeriodo()
        {
            var periodo = new Convenio742017Periodo { EntidadeId = 1, DataInicioPeriodo = new DateTime(2024, 3, 1), DataFinalPeriodo = new DateTime(2024, 3, 31), Modelo = "22", Serie = "1", Situacao = "N", Cnpj = "11222333000181", Uf = "SP",
                Entidade = new Entidade { ID = 1, UF = "SP", CNPJ = "11222333000181" },
                ListaConvenio742017 = new List<Convenio742017>
                {
                    new Convenio742017 { CpfCnpjEmitente = "11222333000181", CpfCnpjDestinatario = "12345678909", InscricaoEstadual = "ISENTO", RazaoSocial = "Cliente", UF = "SP", DataEmissao = new DateTime(2024, 3, 5), ModeloNf = 22, SerieNf = "1", NumeroNf = "15", NumeroFaturaComercial = "15", TerminalTelefonicoPrincipal = "1133334444", TerminalTelefonico = "1133334444", ValorDaFatura = 99.9m }
                } };
            string nome = null;
            var linhas = Gerar(pasta => nome = new Convenio742017Arquivo(new Convenio742017StoreEmMemoria { Convenio742017Periodo = periodo }).CreateFile(pasta, periodo));

            // UF, CNPJ, modelo, série, ano, mês, situação e tipo no nome do arquivo
            Assert.Equal("_SP11222333000181221202403NT.txt", Path.GetFileName(nome));
            var linha = Assert.Single(linhas);
            Assert.StartsWith("1122233300018112345678909   ISENTO        Cliente", linha);
            Assert.Contains("SP05032024221  000000015", linha);
            Assert.EndsWith("1133334444  1133334444000000009990", linha);
        }
    }
}
