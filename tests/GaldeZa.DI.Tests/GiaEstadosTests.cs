using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.GIA.GiaMS;
using GaldeZa.DI.GIA.GiaMS.TabelasExternasGiaMs;
using GaldeZa.DI.GIA.GiaSt;
using GaldeZa.DI.GIA.GiaTO;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedFiscal;
using GaldeZa.DI.TabelasTemporarias;
using Xunit;

namespace GaldeZa.DI.Tests
{
    [Collection("Connection")]
    public class GiaEstadosTests
    {
        private static Movimento Movimento(IndicadorOperacaoEnum operacao, string cfop, decimal baseIcms, decimal icms, string estado = "TO") =>
            new Movimento
            {
                IndicadorOperacao = operacao,
                Cfop = cfop,
                Estado = estado,
                BaseIcms = baseIcms,
                ValorIcms = icms,
                ValorContabil = baseIcms,
                Participante = new Participante()
            };

        /// <summary>A GIA-TO de um store já carregado: LoadMovimento não vai ao banco.</summary>
        private sealed class GiaToStoreEmMemoria : GiaToStore, IGiaToStore
        {
            public GiaToStoreEmMemoria()
            {
                Entidade = new Entidade { IE = "29.012.345-6", CNPJ = "11.222.333/0001-81", CnaeId = "4711302" };
                DataInicio = new DateTime(2024, 3, 1);
                DataFinal = new DateTime(2024, 3, 31);
                DataReferencia = DataInicio;
                Contabilista = new Contabilista { Nome = "Contador", Crc = "TO-012345/O", Uf = "TO", Fone = "63999990000" };
                Responsavel = new Responsavel { Nome = "Responsavel", CPF = "12345678909" };
                ResumoApuracaoIcms = new ApuracaoPeriodoResumo { ValorDebitoMovFiscal = 18m, ValorCreditoMovFiscal = 12m };
                ResumoApuracaoIcmsDetalhe = new List<ApuracaoPeriodoDetalhe>();
                ResumoApuracaoIcmsSt = new List<ApuracaoPeriodoResumo>();
                AjusteApuracaoIcms = new List<AjusteApuracaoMovimento>();
                AjusteApuracao = new List<AjusteApuracao>();
                AjusteApuracaoUfs = new List<AjusteApuracaoUF>();
                InventarioItensInicial = new List<InventarioFiscalItem>();
                InventarioFiscalItemsFinal = new List<InventarioFiscalItem>();
                Movimentos = new List<Movimento>();
            }

            public new void LoadMovimento() { }
        }

        /// <summary>Escreve o arquivo numa pasta temporária e devolve as linhas.</summary>
        private static string[] Gerar(Func<string, string> criarArquivo)
        {
            var pasta = Path.Combine(Path.GetTempPath(), "GaldeZa.Testes.Gia." + Guid.NewGuid().ToString("N"));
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

        /// <summary>A GIA-TO com o CNPJ da entidade como está cadastrado, com a máscara: o nome do arquivo leva só os dígitos.</summary>
        private static string[] GerarGiaTo(IGiaToStore store) => Gerar(pasta =>
        {
            var arquivo = new ArquivoGiaTo(store).CreateFile(pasta, store.Entidade.CNPJ);
            Assert.StartsWith(Path.Combine(pasta, "GIATO_11222333000181_"), arquivo);
            return arquivo;
        });

        private static GiaToStoreEmMemoria StoreComCompraEVendas(TipoGiaToEnum tipo)
        {
            var store = new GiaToStoreEmMemoria { TipoGiaToEnum = tipo };
            store.Movimentos.Add(Movimento(IndicadorOperacaoEnum.Entrada, "1102", 100m, 12m));
            store.Movimentos.Add(Movimento(IndicadorOperacaoEnum.Saida, "5102", 50m, 9m));
            store.Movimentos.Add(Movimento(IndicadorOperacaoEnum.Saida, "5102", 50m, 9m));
            return store;
        }

        /// <summary>GIA-TO: o segmento A, um B por CFOP com as somas, C, um D por operação e UF, e o Z com o total das linhas antes dele.</summary>
        [Fact]
        public void GiaToEscreveOsSegmentosDoMovimento()
        {
            var linhas = GerarGiaTo(StoreComCompraEVendas(TipoGiaToEnum.Normal));

            Assert.Equal("ABBCDDZ", string.Concat(Array.ConvertAll(linhas, l => l.Substring(0, 1))));
            Assert.StartsWith("A290123456  032024004711302UNF", linhas[0]);
            // IE, vazio, MMAAAA, retificação, entrada/saída, CFOP, base de cálculo em centavos ... crédito/débito e domicílio
            Assert.Equal("B290123456  032024001510200000000010000", linhas[2].Substring(0, 39));
            Assert.EndsWith("00000000001800A", linhas[2]);
            Assert.EndsWith("00006", linhas[6]);
        }

        /// <summary>GIA-TO simplificada: os segmentos de movimento e de estoque não saem, e o total do Z conta só o que saiu.</summary>
        [Fact]
        public void GiaToSimplesNaoEnviaMovimentos()
        {
            var linhas = GerarGiaTo(StoreComCompraEVendas(TipoGiaToEnum.Simples));

            Assert.Equal("AZ", string.Concat(Array.ConvertAll(linhas, l => l.Substring(0, 1))));
            Assert.EndsWith("00001", linhas[1]);
        }

        /// <summary>GIA-TO de um revendedor de combustível (CNAE 4731-8/00): saem o segmento G, das bombas, antes do H, dos tanques, e o Z os conta.</summary>
        [Fact]
        public void GiaToDoRevendedorDeCombustivelEscreveOSegmentoH()
        {
            var store = new GiaToStoreEmMemoria { TipoGiaToEnum = TipoGiaToEnum.Normal, CnaeComercioVarejistaCombustivel = "4731-8/00" };
            store.Entidade.CnaeId = "4731-8/00";

            var linhas = GerarGiaTo(store);

            Assert.Equal("ACGHZ", string.Concat(Array.ConvertAll(linhas, l => l.Substring(0, 1))));
            Assert.StartsWith("G290123456  ", linhas[2]);
            Assert.EndsWith("00004", linhas[4]);
        }

        /// <summary>GIA-TO pela janela: o estoque inicial do segmento C vem do inventário inicial da configuração, e o final do inventário final.</summary>
        [Fact]
        public void GiaToPelaJanelaLevaOsEstoquesDosInventariosInicialEFinal()
        {
            var anterior = Obberel.DI.Connection.Instance.ConnectionParameter;
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "GaldeZa.Testes.GiaTo." + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                using (var servidor = new PostgresDeTeste())
                {
                    servidor.EmpresaSap("SBODEMOBR");
                    Assert.Null(GaldeZa.UI.Inicio.Conectar(new GaldeZa.UI.Configuracoes { ServerType = "Hana", Server = servidor.Servidor(), UserName = PostgresDeTeste.Usuario, Password = PostgresDeTeste.Senha, DataBase = "SBO_TaxOne", CompanyDb = "SBODEMOBR" }));
                    servidor.Sql(@"SET search_path TO ""SBO_TaxOne"";
INSERT INTO ""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"", ""IE"", ""UF"", ""CompanyDb"", ""MatrizConsolidadora"") VALUES (7, 'Empresa Tocantinense Ltda', '11222333000181', '290123456', 'TO', 'SBODEMOBR', 7);
INSERT INTO ""Responsavel"" (""ID"", ""Nome"", ""CPF"", ""Cargo"") VALUES (1, 'Joao Contador', '98765432100', 900), (2, 'Maria Socia', '12345678909', 203);
INSERT INTO ""EntidadeResponsavel"" (""Entidade"", ""Responsavel"") VALUES (7, 1), (7, 2);
INSERT INTO ""InventarioFiscalItem"" (""InventarioFiscalId"", ""Item"", ""CodPropriedade"", ""BaseIcms"", ""ValorIcms"") VALUES (1, 'A001', '1', 100, 10), (2, 'A001', '1', 200, 20);
INSERT INTO ""GiaToSetting"" (""Id"", ""EntidadeId"", ""DataInicial"", ""DataFinal"", ""DataReferencia"", ""TipoGiaId"", ""InventarioIniId"", ""InventarioFinId"")
  VALUES (1, 7, '2026-03-01', '2026-03-31', '2026-03-01', 0, 1, 2);");

                    var linhas = File.ReadAllLines(GaldeZa.UI.Tarefas.Todas.Single(t => t.Nome == "GIA-TO").Executar(new GaldeZa.UI.Execucao { Entidade = "7", Inicio = new DateTime(2026, 3, 1), Fim = new DateTime(2026, 3, 31), Pasta = pasta }));

                    // tributadas (a base, e não o ICMS), isentas, outras, ST e total do inicial (100,00), depois os do final (200,00)
                    Assert.Equal("00000000010000" + new string('0', 42) + "00000000010000" + "00000000020000" + new string('0', 42) + "00000000020000",
                        Assert.Single(linhas, l => l.StartsWith("C")).Substring(20));
                }
            }
            finally
            {
                Obberel.DI.Connection.Instance.ConnectionParameter = anterior;
                GaldeZa.Ecf.UI.AppExtentions.Kernel = null;
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>A GIA-ST de um store já carregado: LoadMovimento não vai ao banco. Sem apurações de ICMS-ST no período
        /// (uma UF apurada pede o substituto tributário da entidade, que só se cria com o banco).</summary>
        private sealed class GiaStStoreEmMemoria : GiaStStore, IGiaStStore
        {
            public GiaStStoreEmMemoria()
            {
                Entidade = new Entidade { ID = 1, UF = "SP", IE = "110.042.490.114", CNPJ = "11222333000181" };
                DataInicial = new DateTime(2024, 3, 1);
                DataFinal = new DateTime(2024, 3, 31);
                DataReferencia = DataInicial;
                TipoGiaStId = TipoGiaStEnum.SemMovimento;
                Responsavel = new List<Contabilista> { new Contabilista { Nome = "Responsavel", Cpf = "12345678909", Fone = "33334444", FoneDDD = "11" } };
                Movimentos = new List<Movimento>();
            }

            public new void LoadMovimento() { }
        }

        private static string[] GerarGiaSt(IGiaStStore store) => Gerar(pasta => new ArquivoGiaSt(store).CreateFile(pasta, "11222333000181"));

        /// <summary>GIA-ST sem movimento: o registro mestre A0 sai só com a entidade (IE, sem movimento, não retificadora, UF, CNPJ, responsável).</summary>
        [Fact]
        public void GiaStSemMovimentoEscreveORegistroMestre()
        {
            var linhas = GerarGiaSt(new GiaStStoreEmMemoria());

            var linha = Assert.Single(linhas);
            // registro, GST, versão, MMAAAA, IE em 14 posições, sem movimento, substituição
            Assert.Equal("A0GST03032024110042490114  SN", linha.Substring(0, 29));
            Assert.Contains("SP", linha.Substring(29));
            Assert.Contains("11222333000181Responsavel", linha);
        }

        /// <summary>O registro mestre da GIA-ST só soma as notas normais (situação 00) da UF, com ICMS-ST, retido, DIFAL ou FCP.</summary>
        [Fact]
        public void GiaStMestreFiltraNotasNormaisDaUfComSt()
        {
            Movimento Nota(string uf, string situacao, decimal st, decimal difal = 0) =>
                new Movimento { Estado = uf, Situacao = situacao, ValorIcmsSt = st, ValorIcmsICUFD = difal, Participante = new Participante() };
            var comSt = Nota("RJ", "00", 10m);
            var comDifal = Nota("RJ", "00", 0m, 3m);
            var movimentos = new[] { comSt, comDifal, Nota("RJ", "02", 10m), Nota("MG", "00", 10m), Nota("RJ", "00", 0m) };

            Assert.Equal(new[] { comSt, comDifal }, GaldeZa.DI.GIA.GiaST.GIASTExtensoes.FiltrarMovimentosRegistroMestre(movimentos, "RJ"));
        }

        /// <summary>Vencimento do ICMS da UF de destino: no RS, o 9º dia depois do fim do período; nas outras, o da apuração do DIFAL da UF, ou o lançamento sem ela.</summary>
        [Fact]
        public void GiaStVencimentoDoIcmsDestinoPorUf()
        {
            var store = new GiaStStoreEmMemoria();
            store.ResumoApuracaoIcmsDifalDetalhe.Add(new ApuracaoPeriodoDetalhe { UF = "MG", DataVencimentoObrigacao = new DateTime(2024, 4, 20) });
            var lancamento = new DateTime(2024, 3, 15);

            Assert.Equal(new DateTime(2024, 4, 9), GaldeZa.DI.GIA.GiaST.GIASTExtensoes.ObterDataVencimentoIcmsDestino(lancamento, store, "RS"));
            Assert.Equal(new DateTime(2024, 4, 20), GaldeZa.DI.GIA.GiaST.GIASTExtensoes.ObterDataVencimentoIcmsDestino(lancamento, store, "MG"));
            Assert.Equal(lancamento, GaldeZa.DI.GIA.GiaST.GIASTExtensoes.ObterDataVencimentoIcmsDestino(lancamento, store, "BA"));
        }

        /// <summary>O anexo IV da GIA-ST: uma linha por UF de destino, com o DIFAL das saídas da UF menos o das entradas da mesma UF, e o FCP só das saídas da UF.</summary>
        [Fact]
        public void GiaStAnexoIVSomaODifalEOFcpDeCadaUf()
        {
            Movimento Nota(IndicadorOperacaoEnum operacao, string uf, decimal difal, decimal fcp) => new Movimento
            {
                IndicadorOperacao = operacao, Estado = uf, Model = "55", Situacao = "00", DocLanc = new DateTime(2024, 3, 10), ValorIcmsICUFD = difal, ValorIcmsPobrezaFCUFD = fcp
            };
            var movimentos = new List<Movimento> { Nota(IndicadorOperacaoEnum.Saida, "RJ", 10m, 2m), Nota(IndicadorOperacaoEnum.Saida, "MG", 20m, 4m), Nota(IndicadorOperacaoEnum.Entrada, "MG", 5m, 0m) };
            var texto = new System.Text.StringBuilder();

            new GaldeZa.DI.GIA.GiaST.AnexoIV(new GiaStStoreEmMemoria()).Append(new StringBuilderSped(texto), movimentos);

            Assert.Equal(new[] { "A4" + "20240310" + "000000000001000" + "20240310" + "000000000000200", "A4" + "20240310" + "000000000001500" + "20240310" + "000000000000400" }, texto.ToString().Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length > 0));
        }

        /// <summary>A GIA-MS de um store já carregado: LoadMovimento não vai ao banco.</summary>
        private sealed class StoreGiaMsEmMemoria : StoreGiaMs, IStoreGiaMs
        {
            public StoreGiaMsEmMemoria()
            {
                Entidade = new Entidade { ID = 1, UF = "MS", IE = "28.123.456-7", CNPJ = "11222333000181" };
                DataInicial = new DateTime(2024, 3, 1);
                DataFinal = new DateTime(2024, 3, 31);
                FormaEntrega = FormaEntregaGiaMSEnum.Mensal;
                TipoGia = TipoGiaEnum.Normal;
                QuantidadeFuncionarios = 7;
                FolhaPagamento = 12000m;
                EncargosTrabalhistas = 3500m;
                ApuracaoIcms = new ApuracaoPeriodoResumo { ValorDebitoMovFiscal = 18m, ValorCreditoMovFiscal = 12m, ValorImpostoRecolher = 6m };
                Municipios = new List<Municipio>();
                Movimentos = new List<Movimento>
                {
                    Movimento(IndicadorOperacaoEnum.Entrada, "1102", 100m, 12m, "MS"),
                    Movimento(IndicadorOperacaoEnum.Saida, "5102", 50m, 9m, "MS"),
                    Movimento(IndicadorOperacaoEnum.Saida, "5102", 50m, 9m, "MS")
                };
            }

            public new void LoadMovimento() { }
        }

        private static string[] GerarGiaMs(IStoreGiaMs store) => Gerar(pasta => new GiaArquivoMS(store).CreateFile(pasta, "11222333000181"));

        /// <summary>GIA-MS: cabeçalho 00, um 01 por CFOP/UF/alíquota com as somas, apuração 02 e 03, e o 08 do emprego.</summary>
        [Fact]
        public void GiaMsEscreveOsRegistros()
        {
            var linhas = GerarGiaMs(new StoreGiaMsEmMemoria());

            // IE, ano, mês inicial (vazio na mensal), mês final, tipo da GIA e registro
            Assert.Equal(new[] { "00", "01", "01", "02", "03", "08" }, linhas.Select(l => l.Substring(18, 2)));
            Assert.All(linhas, l => Assert.StartsWith("281234567202400031", l));
            // CFOP, carga tributária, UF, valor contábil, base e imposto das duas vendas somadas
            Assert.StartsWith("5102" + "00000" + "MS" + "000000000010000" + "000000000010000" + "000000000001800", linhas[2].Substring(20));
            // funcionários, folha de pagamento e encargos
            Assert.Equal("0000007" + "0000001200000" + "0000000350000", linhas[5].Substring(20));
        }

        /// <summary>GIA-MS anual: os meses inicial e final do período vão na identificação de cada registro.</summary>
        [Fact]
        public void GiaMsAnualLevaOsMesesInicialEFinal()
        {
            var store = new StoreGiaMsEmMemoria { FormaEntrega = FormaEntregaGiaMSEnum.Anual, DataInicial = new DateTime(2024, 1, 1), DataFinal = new DateTime(2024, 12, 31) };

            Assert.All(GerarGiaMs(store), l => Assert.StartsWith("28123456720240112", l));
        }
    }
}
