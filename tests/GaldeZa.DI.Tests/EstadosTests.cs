using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Convenio.Convenio74_2017;
using GaldeZa.DI.Convenio.Convenio74_2017.Arquivo;
using GaldeZa.DI.Convenio.Convenio201_2017;
using GaldeZa.DI.Convenio.Convenio201_2017.Arquivo;
using GaldeZa.DI.DIAP.Settings;
using GaldeZa.DI.DIF.DIF_TO;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.FCI;
using GaldeZa.DI.GIA.GiaPR;
using GaldeZa.DI.GIA.GiaPR.TabelasExternasGiaPR;
using GaldeZa.DI.GIA.GiaRS;
using GaldeZa.DI.GIA.GiaRS.TabelasExternasGiaRs;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedFiscal;
using Xunit;

namespace GaldeZa.DI.Tests
{
    public class EstadosTests
    {
        private static Movimento Movimento(IndicadorOperacaoEnum operacao, string cfop, decimal valor, decimal icms, string estado) =>
            new Movimento { IndicadorOperacao = operacao, Cfop = cfop, Estado = estado, BaseIcms = valor, ValorIcms = icms, ValorContabil = valor, Situacao = "00", Model = "55", CstIcms = "000", Participante = new Participante() };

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

        /// <summary>GIA-PR: o crédito da entrada para o ativo imobilizado (1551) sai uma vez, na linha 66, e entra uma vez no total de créditos da linha 70.</summary>
        [Fact]
        public void GiaPrContaUmaVezOCreditoDoAtivoImobilizado()
        {
            var store = new StoreGiaPrEmMemoria();
            var entrada = Movimento(IndicadorOperacaoEnum.Entrada, "1551", 50m, 0m, "PR");
            entrada.SaldoCredor = 5m;
            store.Movimentos.Add(entrada);

            var valores = Gerar(pasta => new GiaArquivoPR(store).CreateFile(pasta, "11222333000181")).Skip(1).ToDictionary(l => l.Substring(19, 2), l => l.Substring(21));

            Assert.Equal("000000000000500", valores["66"]);
            Assert.Equal("000000000000000", valores["67"]);
            Assert.Equal("000000000001700", valores["70"]);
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

        /// <summary>DIAP: o registro principal com a IE, o período, os funcionários e a apuração, e uma linha de entrada ou saída por CFOP e UF, com os valores em centavos.</summary>
        [Fact]
        public void DiapEscreveOPrincipalComOMovimento()
        {
            var linhas = Gerar(pasta => new DiapArquivo(new StoreDiapEmMemoria()).CreateFile(pasta, "11222333000181"));

            Assert.Equal(new[] { "DIAPPR", "DIAPEN", "DIAPSA", "DIAPSA" }, linhas.Select(l => l.Split(';')[0]));
            Assert.StartsWith("DIAPPR;03.012345-6;", linhas[0]);
            Assert.Contains(";20240301;20240331;000000;000000;0005;0007;", linhas[0]);
            Assert.Contains(";000000000001800;000000000000000;000000000000000;000000000001200;", linhas[0]);
            Assert.Equal(new[] { "1.102", "AP", "000000000010000", "000000000010000", "000000000001200" }, linhas[1].Split(';').Skip(1).Take(5));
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
            Assert.Equal("_SP11222333000181221202403NFC.txt", Path.GetFileName(nome));
            var linha = Assert.Single(linhas);
            Assert.StartsWith("1122233300018112345678909   ISENTO        Cliente", linha);
            Assert.Contains("SP05032024221  000000015", linha);
            Assert.EndsWith("1133334444  1133334444000000009990", linha);
        }
        /// <summary>A GIA-RS de um parâmetro já carregado: LoadMovimento não vai ao banco.</summary>
        private sealed class ParametroGiaRsEmMemoria : ParametroGiaRS, IParametroGiaRS
        {
            public ParametroGiaRsEmMemoria()
            {
                EntidadeId = 1;
                Entidade = new Entidade { ID = 1, UF = "RS", IE = "0961234567", CNPJ = "11222333000181" };
                DataInicial = new DateTime(2024, 3, 1);
                DataFinal = new DateTime(2024, 3, 31);
                DataReferencia = DataInicial;
                Contabilista = new Contabilista { Nome = "Contador", Crc = "RS012345", Cpf = "12345678909", Fone = "51999990000" };
                Estabelecimentos = new List<Estabelecimento> { new Estabelecimento { Codigo = 1, IE = "0961234567", UF = "RS" } };
                Items = new List<Item>();
                AnexosGiaRses = new List<AnexosGiaRs>();
                ResumoApuracaoIcms = new ApuracaoPeriodoResumo { ValorDebitoMovFiscal = 18m, ValorCreditoMovFiscal = 12m, ValorImpostoRecolher = 6m };
                AjusteApuracaoIcms = new List<AjusteApuracaoMovimento>();
                AjusteApuracaoUfs = new List<AjusteApuracaoUF>();
                AjusteApuracaos = new List<AjusteApuracao>();
                ApuracaoGiaRses = new List<ApuracaoGiaRs>();
                InicioAtividade = "N";
                TerminoAtividade = "N";
                RealizouOperSubsTrib = "N";
                Movimentos = new List<Movimento>
                {
                    Movimento(IndicadorOperacaoEnum.Entrada, "1102", 100m, 12m, "RS"),
                    Movimento(IndicadorOperacaoEnum.Saida, "5102", 50m, 9m, "RS"),
                    Movimento(IndicadorOperacaoEnum.Saida, "6102", 50m, 9m, "SC")
                };
            }

            public new void LoadMovimento() { }
        }

        /// <summary>GIA-RS: o mestre (ABCE) com os débitos, os créditos e o saldo, o contribuinte, as observações, um anexo I por CFOP
        /// de entrada, um anexo V por CFOP de saída, o X08 e o X09 do período e o X10 do ICMS a recolher, cada linha com a sua sequência.</summary>
        [Fact]
        public void GiaRsEscreveOsAnexosDoMovimento()
        {
            var linhas = Gerar(pasta => new GiaRSArquivo(new ParametroGiaRsEmMemoria()).CreateFile(pasta, "11222333000181"));

            // tipo, versão, período, IE, sequência e identificação do registro
            Assert.Contains("09612345670001ABCE", linhas[0]);
            Assert.Equal(new[] { "0002XDC ", "0003OBS ", "0004X01 ", "0008X05 ", "0009X05 ", "0010X08 ", "0011X09 ", "0012X10 " },
                linhas.Skip(1).Select(l => l.Trim().Substring(26, 8)));
            Assert.StartsWith("****0800000000N01310320240961234567", linhas[0].Trim());
            // o total dos créditos (12) e o dos débitos (9 + 9) somam as parcelas ao lado
            var zeros = string.Concat(Enumerable.Repeat("000000000000000", 5));
            Assert.Contains("ABCE000000000001200" + zeros + "000000000001200000000000001800" + zeros + "000000000001800", linhas[0]);
            // CFOP 1102 com o valor contábil, a base e o ICMS da compra
            Assert.StartsWith("011102" + "000000001000000000000100000000000001200", linhas[3].Trim().Substring(34));
            Assert.StartsWith("016102", linhas[5].Trim().Substring(34));
            Assert.Contains("000000000600", linhas[6]);
            Assert.Contains("000000000600", linhas[8]);
        }

        /// <summary>GIA-RS, anexo VII (X07): o total dos créditos e o dos débitos somam a base do ICMS-ST, como as entradas e as saídas com substituição tributária;
        /// no X07A e no X07B, o crédito de cada CFOP de entrada e o débito de cada CFOP de saída são o ICMS-ST.</summary>
        [Fact]
        public void GiaRsAnexoVIITotalizaAsEntradasEAsSaidasComSubstituicao()
        {
            var parametro = new ParametroGiaRsEmMemoria();
            parametro.Movimentos[0].BaseIcmsSt = 150m;
            parametro.Movimentos[1].BaseIcmsSt = 80m;
            parametro.Movimentos[0].ValorIcmsSt = 27m;
            parametro.Movimentos[1].ValorIcmsSt = 14.4m;

            var linhas = Gerar(pasta => new GiaRSArquivo(parametro).CreateFile(pasta, "11222333000181"));
            var x07 = linhas.Single(l => l.Contains("X07 ")).Trim().Substring(34);
            // X07A: o CFOP da entrada com ST, a base (150) e o crédito do ICMS-ST (27), não o valor contábil
            Assert.StartsWith("01" + "1102" + "0000000015000" + "0000000002700", linhas.Single(l => l.Contains("X07A")).Trim().Substring(34));
            // X07B: o CFOP da saída com ST, a base (80) e o débito do ICMS-ST (14,40)
            Assert.StartsWith("01" + "5102" + "0000000008000" + "0000000001440", linhas.Single(l => l.Contains("X07B")).Trim().Substring(34));

            // entradas com ST (100 + 150) e outros créditos; depois do texto, o total dos créditos, as saídas com ST (50 + 80) e outros débitos; por fim o total dos débitos
            Assert.Equal("01" + "0000000025000" + "0000000000000", x07.Substring(0, 28));
            Assert.Equal("0000000025000" + "0000000013000" + "0000000000000", x07.Substring(88, 39));
            Assert.EndsWith("0000000013000", x07);
        }

        /// <summary>GIA-RS, anexos II, III, V-A, V-B e VI: os créditos e as saídas do mesmo CFOP com itens de códigos diferentes saem num X02, X03, X05A, X05B e X06 por código, cada um com o seu valor.</summary>
        [Fact]
        public void GiaRsAnexosEscrevemUmaLinhaPorCodigo()
        {
            var parametro = new ParametroGiaRsEmMemoria
            {
                Items = new List<Item> { new Item { Codigo = "A1", CodigoNcm = "11111111" }, new Item { Codigo = "B1", CodigoNcm = "22222222" } },
                AnexosGiaRses = new List<AnexosGiaRs> { new AnexosGiaRs { CodigoNcm = "11111111", CodigoCfop = "1102", DetalheCodigo = "101" }, new AnexosGiaRs { CodigoNcm = "22222222", CodigoCfop = "1102", DetalheCodigo = "102" },
                    new AnexosGiaRs { CodigoNcm = "11111111", CodigoCfop = "5102", DetalheCodigo = "201" }, new AnexosGiaRs { CodigoNcm = "22222222", CodigoCfop = "5102", DetalheCodigo = "202" } }
            };
            var credito = Movimento(IndicadorOperacaoEnum.Entrada, "1102", 100m, 12m, "RS");
            credito.InscrEstadual = "0960001112"; credito.DocLanc = new DateTime(2024, 3, 10); credito.Item = "A1"; credito.SaldoCredor = 10m;
            var outro = Movimento(IndicadorOperacaoEnum.Entrada, "1102", 50m, 6m, "RS");
            outro.InscrEstadual = "0960001112"; outro.DocLanc = new DateTime(2024, 3, 12); outro.Item = "B1"; outro.SaldoCredor = 5m;
            parametro.Movimentos = new List<Movimento> { credito, outro };
            var texto = new StringBuilderSped(new System.Text.StringBuilder());

            new AnexoII(parametro, new List<GaldeZa.DI.GIA.GiaSP.IRegistroMovimentoGia>()).Append(texto, new List<Movimento>());

            var linhas = texto.ToString().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(2, linhas.Length);
            // o código do anexo (101, 102) e o valor do crédito de cada um
            Assert.EndsWith("0101000000000001000", linhas[0]);
            Assert.EndsWith("0102000000000000500", linhas[1]);

            var venda = Movimento(IndicadorOperacaoEnum.Saida, "5102", 100m, 0m, "RS");
            venda.Item = "A1"; venda.ValorIcsmIsentas = 10m; venda.ValorIcmsOutras = 10m;
            var outra = Movimento(IndicadorOperacaoEnum.Saida, "5102", 50m, 0m, "RS");
            outra.Item = "B1"; outra.ValorIcsmIsentas = 5m; outra.ValorIcmsOutras = 5m;
            var saidas = new StringBuilderSped(new System.Text.StringBuilder());

            new AnexoVa(parametro, new List<GaldeZa.DI.GIA.GiaSP.IRegistroMovimentoGia>()).Append(saidas, new List<Movimento> { venda, outra });
            new AnexoVb(parametro, new List<GaldeZa.DI.GIA.GiaSP.IRegistroMovimentoGia>()).Append(saidas, new List<Movimento> { venda, outra });

            linhas = saidas.ToString().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()).ToArray();
            // a sequência segue a do X02; o código do anexo (201, 202) e o valor das saídas de cada um, no X05A e no X05B
            Assert.Equal(new[] { "0003X05A", "0004X05A", "0005X05B", "0006X05B" }, linhas.Select(l => l.Substring(26, 8)));
            Assert.Equal(new[] { "2010000000001000", "2020000000000500", "2010000000001000", "2020000000000500" }, linhas.Select(l => l.Substring(l.Length - 16)));

            // os outros créditos (X03) dos mesmos créditos, e as saídas com saldo credor no X06, também um por código
            var outros = new StringBuilderSped(new System.Text.StringBuilder());
            new AnexoIII(parametro, new List<GaldeZa.DI.GIA.GiaSP.IRegistroMovimentoGia>()).Append(outros, new List<Movimento>());
            venda.SaldoCredor = 10m; outra.SaldoCredor = 5m;
            parametro.Movimentos = new List<Movimento> { venda, outra };
            new AnexoVI(parametro, new List<GaldeZa.DI.GIA.GiaSP.IRegistroMovimentoGia>()).Append(outros, new List<Movimento>());
            linhas = outros.ToString().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()).ToArray();
            Assert.Equal(new[] { "X03 1101000000000000000", "X03 1102000000000000000", "X06 0201000000000001000", "X06 0202000000000000500" }, linhas.Select(l => l.Substring(30, 4) + l.Substring(l.Length - 19)));
        }

        /// <summary>A DIF-TO de um store já carregado: LoadMovimento não vai ao banco.</summary>
        private sealed class DifToStoreEmMemoria : DifToStore, IDifToStore
        {
            public DifToStoreEmMemoria()
            {
                EntidadeId = 1;
                Entidade = new Entidade { ID = 1, UF = "TO", IE = "29.012.345-6", CNPJ = "11222333000181", CnaeId = "4711302" };
                Estabelecimento = new Estabelecimento { Codigo = 1, IE = "29.012.345-6", UF = "TO", Cnpj = "11222333000181", CodigoMunicipio = 1721000 };
                DataInicio = new DateTime(2024, 1, 1);
                DataFinal = new DateTime(2024, 12, 31);
                DataReferencia = DataInicio;
                Contabilista = new Contabilista { Nome = "Contador", Crc = "TO012345", Cpf = "12345678909", Uf = "TO", Fone = "63999990000" };
                Responsavel = new Responsavel { Nome = "Responsavel", CPF = "12345678909" };
                AjusteApuracao = new List<AjusteApuracao>();
                AjusteApuracaoIcms = new List<AjusteApuracaoMovimento>();
                AjusteApuracaoMov = new List<AjusteApuracaoMovimento>();
                AjusteApuracaoUfs = new List<AjusteApuracaoUF>();
                ResumoApuracaoIcmsDetalhe = new List<ApuracaoPeriodoDetalhe>();
                ResumoApuracaoIcms = new ApuracaoPeriodoResumo { ValorDebitoMovFiscal = 18m, ValorCreditoMovFiscal = 12m, ValorImpostoRecolher = 6m };
                ResumoApuracaoIcmsSt = new List<ApuracaoPeriodoResumo>();
                EstoqueIncialAnterior = new List<InventarioFiscalItem>();
                EstoqueFinalAnterior = new List<InventarioFiscalItem>();
                EstoqueIncialAtual = new List<InventarioFiscalItem>();
                EstoqueFinalAtual = new List<InventarioFiscalItem>();
                InventarioItensInicial = new List<InventarioFiscalItem>();
                InventarioFiscalItemsFinal = new List<InventarioFiscalItem>();
                ApuracaoDifTocantins = new List<ApuracaoDifTo>();
                Movimentos = new List<Movimento>
                {
                    Movimento(IndicadorOperacaoEnum.Entrada, "1102", 100m, 12m, "TO"),
                    Movimento(IndicadorOperacaoEnum.Entrada, "2551", 30m, 0m, "GO"),
                    Movimento(IndicadorOperacaoEnum.Saida, "5102", 50m, 9m, "TO"),
                    Movimento(IndicadorOperacaoEnum.Saida, "6102", 50m, 9m, "GO"),
                    Movimento(IndicadorOperacaoEnum.Saida, "5949", 7m, 0m, "TO")
                };
            }

            public new void LoadMovimento() { }
        }

        /// <summary>DIF-TO: o segmento A, um C por tipo de entrada e um E por tipo de saída com as somas pelos grupos de CFOP, D e F por UF,
        /// o K das outras saídas por CFOP e o Z com o total das linhas.</summary>
        [Fact]
        public void DifToEscreveOsSegmentos()
        {
            var linhas = Gerar(pasta => new ArquivoDifTo(new DifToStoreEmMemoria()).CreateFile(pasta, "11222333000181"));
            string Linha(string segmento, string codigo) => linhas.Single(l => l.StartsWith(segmento + "2901234562024" + codigo));

            Assert.Equal("ACCCCCCCCCCDDEEEEEEEEEFFJKZ", string.Concat(linhas.Select(l => l.Substring(0, 1))));
            // compras (1102), diferencial de alíquota e ativo (2551) nas entradas; vendas (5102 e 6102) e outras saídas (5949)
            Assert.Equal("A1721000" + "00000000010000", Linha("C", "01").Substring(16, 22));
            Assert.Equal("A1721000" + "00000000003000", Linha("C", "07").Substring(16, 22));
            Assert.Equal("A1721000" + "00000000003000", Linha("C", "08").Substring(16, 22));
            Assert.Equal("A1721000" + "00000000010000", Linha("E", "01").Substring(16, 22));
            Assert.Equal("A1721000" + "00000000000700", Linha("E", "10").Substring(16, 22));
            Assert.StartsWith("K2901234562024S5949A1721000" + "00000000000700", Linha("K", "S5949"));
            Assert.Equal("Z2901234562024026", linhas.Last());
        }

        /// <summary>Os grupos de CFOP da DIF-TO: cada entrada e cada saída cai num grupo só, ou nas outras.</summary>
        [Fact]
        public void DifToAgrupaOMovimentoPelosGruposDeCfop()
        {
            var entradas = new[] { "1102", "2152", "1202", "1353", "1303", "1252", "2551", "1556", "1949" }.Select(c => Movimento(IndicadorOperacaoEnum.Entrada, c, 1m, 0m, "TO")).ToList();
            var saidas = new[] { "6102", "5152", "5202", "5253", "5303", "5353", "5551", "5557", "5949" }.Select(c => Movimento(IndicadorOperacaoEnum.Saida, c, 1m, 0m, "TO")).ToList();
            var todos = entradas.Concat(saidas).ToList();
            string Cfops(IEnumerable<Movimento> movimentos) => string.Join(",", movimentos.Select(m => m.Cfop));

            Assert.Equal("1102", Cfops(todos.SomenteCompras()));
            Assert.Equal("2152", Cfops(todos.SomenteTransferenciasEntradas()));
            Assert.Equal("1202", Cfops(todos.SomenteVendasCanceladas()));
            Assert.Equal("1353", Cfops(todos.SomenteEntradasTransportes()));
            Assert.Equal("1303", Cfops(todos.SomenteEntradasComunicacoes()));
            Assert.Equal("1252", Cfops(todos.SomenteEntradasEnergiaEletrica()));
            Assert.Equal("2551", Cfops(todos.SomenteComprasAtivosPermanentes()));
            Assert.Equal("1556", Cfops(todos.SomenteComprasMaterialConsumo()));
            Assert.Equal("2551", Cfops(todos.SomenteDiferencialAliquota()));
            Assert.Equal("1949", Cfops(todos.SomenteOutrasEntradasDIFTO()));
            Assert.Equal("6102", Cfops(todos.SomenteVendas()));
            Assert.Equal("5152", Cfops(todos.SomenteTransferenciasSaidas()));
            Assert.Equal("5202", Cfops(todos.SomenteComprasCanceladas()));
            Assert.Equal("5253", Cfops(todos.SomenteSaidasEnergiaEletrica()));
            Assert.Equal("5303", Cfops(todos.SomenteSaidaComunicacoes()));
            Assert.Equal("5353", Cfops(todos.SomenteSaidaSTransportes()));
            Assert.Equal("5551", Cfops(todos.SomenteSaidaAtivoPermanente()));
            Assert.Equal("5557", Cfops(todos.SomenteSaidaMaterialConsumo()));
            Assert.Equal("5949", Cfops(todos.SomenteOutrasSaidasDIFTO()));
        }

        private sealed class Convenio2012017StoreEmMemoria : IConvenio2012017Store
        {
            public Convenio2012017Pariodo Convenio2012017Pariodo { get; set; }
        }

        /// <summary>Convênio ICMS 201/2017: o nome do arquivo vem do período, e uma linha por item de fatura gravado nele.</summary>
        [Fact]
        public void Convenio2012017EscreveOsItensDasFaturas()
        {
            var periodo = new Convenio2012017Pariodo { EntidadeId = 1, DataInicioPeriodo = new DateTime(2024, 3, 1), DataFinalPeriodo = new DateTime(2024, 3, 31), Modelo = "21", Situacao = "N", Cnpj = "11222333000181", Uf = "SP",
                Convenio2012017S = new List<GaldeZa.DI.Convenio.Convenio201_2017.Convenio2012017>
                {
                    new GaldeZa.DI.Convenio.Convenio201_2017.Convenio2012017 { CpfCnpjDestinatario = "12345678909", UF = "SP", NomeRazaoSocial = "Cliente", DataEmissaoDaFatura = new DateTime(2024, 3, 5), NumFatura = "F15", NumOrdemItem = 1, ItemCode = "SRV01", ItemName = "Assinatura", ValorDoItem = 99.9m, OrigemDoItem = 0, CnpjSocialParticipante = "11222333000181", RazaoSocialParticipante = "Parceiro", TotalDaFatura = 99.9m, DataEmissaoDaNF = new DateTime(2024, 3, 5), ModeloNF = "21", Serie = "1", Serial = 15, TotalDaNota = 99.9m }
                } };
            string nome = null;
            var linhas = Gerar(pasta => nome = new Convenio2012017Arquivo(new Convenio2012017StoreEmMemoria { Convenio2012017Pariodo = periodo }).CreateFile(pasta, periodo));

            // UF, CNPJ, ano e mês, modelo, série, tipo, situação e volume no nome do arquivo
            Assert.Equal("SP11222333000181240321001FCN1.txt", Path.GetFileName(nome));
            var linha = Assert.Single(linhas);
            Assert.StartsWith("12345678909   SPCliente", linha);
            Assert.Contains("05032024F15                 001SRV01     Assinatura", linha);
            Assert.Contains("11222333000181Parceiro", linha);
            Assert.EndsWith("0000000999005032024211  000000001500000009990", linha);
        }

        /// <summary>DECLAN-IPM: o município vai no código da SEFAZ-RJ (pelo IBGE ou pelo nome) e os valores dos registros sem vírgula, em centavos.</summary>
        [Fact]
        public void DeclanEscreveOCodigoDoMunicipioEValoresEmCentavos()
        {
            var servico = new GaldeZa.DI.DeclanRJ.ServicoCodigoDeclan();
            Assert.Equal("618500", servico.ObterCodigoDeclan("3304557"));
            Assert.Equal("073500", servico.ObterCodigoDeclan("Varre-Sai"));
            Assert.Equal(string.Empty, servico.ObterCodigoDeclan("3550308"));

            var registro = new GaldeZa.DI.DeclanRJ.Registros.Registro0300 { Campo1 = "0300", Campo2 = "000000000000001", Campo3 = "E", Campo4 = "1102", Campo5 = 1234.5m, Campo6 = string.Empty, Campo7 = 3 };
            var linha = new FileHelpers.FileHelperEngine<GaldeZa.DI.DeclanRJ.Registros.Registro0300>().WriteString(new[] { registro }).TrimEnd('\r', '\n');
            Assert.Equal("0300000000000000001E1102 000000000123450", linha.Substring(0, 40));
            Assert.EndsWith("00003", linha);

            // O 04 tem as 360 posições dos outros registros.
            var auditoria = new GaldeZa.DI.DeclanRJ.Registros.Registro0400 { Campo1 = "0400", Campo2 = "000000000000001", Campo3 = "N", Campo4 = "00001", Campo5 = "618500", Campo6 = 10m, Campo7 = string.Empty, Campo8 = 4 };
            Assert.Equal(360, new FileHelpers.FileHelperEngine<GaldeZa.DI.DeclanRJ.Registros.Registro0400>().WriteString(new[] { auditoria }).TrimEnd('\r', '\n').Length);
        }

        /// <summary>Retorno da FCI: o hash e a validação do registro 0000 e, de cada 5020, a mercadoria com o seu código FCI e o conteúdo de importação.</summary>
        [Fact]
        public void RetornoDaFciLeHashEOCodigoFciDeCadaMercadoria()
        {
            var arquivo = Path.Combine(Path.GetTempPath(), "GaldeZa.Testes.RetornoFci." + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(arquivo, new[]
            {
                "0000|11222333000181|Empresa|1.0|HASH0123456789|05/03/2024 10:20:30|REC1|06/03/2024 11:00:00|S",
                "5020|Parafuso|73181500|P001|7891234567895|UN|1050|420|40|B01F70AF-10BF-4B1F-848C-65FF57F616FE|S"
            });
            try
            {
                var retorno = new GaldeZa.DI.FCI.DataImport.FciImportService().GetFciReturnFile(arquivo);

                Assert.Equal("HASH0123456789", retorno.HashCode);
                Assert.Equal(new DateTime(2024, 3, 6, 11, 0, 0), retorno.DataValidacao);
                var item = Assert.Single(retorno.Items);
                Assert.Equal("P001", item.CodigoMercadoria);
                Assert.Equal("B01F70AF-10BF-4B1F-848C-65FF57F616FE", item.CodigoFci);
                Assert.Equal(40m, item.ConteudoImportacao);
            }
            finally
            {
                File.Delete(arquivo);
            }
        }
    }
}
