using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.DES.DESBlumenauSC.Configuracao;
using GaldeZa.DI.DES.DesCuritibaPr.Settings;
using GaldeZa.DI.DES.DesNovaLimaMg.Settings;
using GaldeZa.DI.DES.DesPortoAlegreRs.Settings;
using GaldeZa.DI.DES_IF;
using GaldeZa.DI.DES_IF.Layout;
using GaldeZa.DI.DMS;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using Xunit;

namespace GaldeZa.DI.Tests
{
    public class MunicipiosTests
    {
        /// <summary>Os dados das DES de Curitiba, Nova Lima e Porto Alegre em memória, como os stores os deixam depois de LoadMovimento.</summary>
        private sealed class DesStoreDeTeste : IDesPrStore, IDesNovaLimaMgStore, IDesPortoAlegreRsStore
        {
            public int EntidadeId { get; set; }
            public List<Estabelecimento> Estabelecimentos { get; set; } = new List<Estabelecimento>
            {
                new Estabelecimento { IM = "1.234.567", Cnpj = "12.345.678/0001-99", Nome = "EMPRESA" }
            };
            public Entidade Entidade { get; set; }
            public int SequencialArquivo { get; set; }
            public DateTime DataInicio { get; set; } = new DateTime(2024, 1, 1);
            public DateTime DataFinal { get; set; } = new DateTime(2024, 1, 31);
            public int TipoDeclaracao { get; set; } = 1;
            public int TipoEscrituraracao { get; set; } = 1;
            public bool DesconsiderarNotasDeCuritiba { get; set; }
            public List<Movimento> Movimentos { get; set; }
            public Contabilista Contabilistas { get; set; }
            public Responsavel Responsavel { get; set; }
            public List<Item> ItensServico { get; set; } = new List<Item>();
            public ApuracaoPeriodoResumo ResumoApuracaoIcmsSt { get; set; }
            public ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }
            public List<AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; }
            public List<AjusteApuracaoUF> AjusteApuracaoUfs { get; set; }
            public List<ApuracaoGiaRj> ApuracaoGiaRio { get; set; }
            public int NumeroDaLinha { get; set; }
            public void LoadMovimento() { }
        }

        private static string NovaPasta() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

        private static Participante Participante(string codigoMunicipio = "4106902") => new Participante
        {
            Cnpj = "98.765.432/0001-10", Nome = "PARCEIRO", Endereco = "RUA DAS FLORES", State = "PR", NomeMunicipio = "CURITIBA",
            Cep = "80000-000", Im = "555", CodigoMunicipio = codigoMunicipio
        };

        /// <summary>
        /// O arquivo da DES de Curitiba: cabeçalho H do estabelecimento, C da nota emitida cancelada, E da emitida, R da recebida com ISS
        /// retido (identificação R) e o trailler T com o total das emitidas e das recebidas; a nota recebida e a cancelada de Curitiba ficam fora
        /// quando a configuração manda desconsiderá-las.
        /// </summary>
        [Fact]
        public void DesCuritiba_escreve_canceladas_emitidas_recebidas_e_o_trailler()
        {
            var store = new DesStoreDeTeste
            {
                DesconsiderarNotasDeCuritiba = true,
                Movimentos = new List<Movimento>
                {
                    new Movimento { IndicadorOperacao = IndicadorOperacaoEnum.Saida, Situacao = "00", Serial = 10, SeriesStr = "A", Model = "99", DataEntradaSaida = new DateTime(2024, 1, 5), ValorContabil = 1000m, Participante = Participante(), CodIBGE = "3550308" },
                    new Movimento { IndicadorOperacao = IndicadorOperacaoEnum.Saida, Situacao = "02", Serial = 11, SerialNfse = "11", SeriesStr = "A", Model = "99", DataEntradaSaida = new DateTime(2024, 1, 6), ValorContabil = 50m, Participante = Participante(), CodIBGE = "3550308" },
                    new Movimento { IndicadorOperacao = IndicadorOperacaoEnum.Saida, Situacao = "02", Serial = 12, SerialNfse = "12", SeriesStr = "A", Model = "99", DataEntradaSaida = new DateTime(2024, 1, 6), ValorContabil = 60m, Participante = Participante(), CodIBGE = "4106902", CodigoIbgeMunicipio = "4106902" },
                    new Movimento { IndicadorOperacao = IndicadorOperacaoEnum.Entrada, Situacao = "00", Serial = 77, SeriesStr = "B", Model = "99", DataEntradaSaida = new DateTime(2024, 1, 7), ValorContabil = 300m, ValorIssRetido = 15m, Participante = Participante(), CodIBGE = "3550308" },
                    new Movimento { IndicadorOperacao = IndicadorOperacaoEnum.Entrada, Situacao = "00", Serial = 78, SeriesStr = "B", Model = "99", DataEntradaSaida = new DateTime(2024, 1, 8), ValorContabil = 400m, Participante = Participante(), CodIBGE = "4106902" }
                }
            };
            var pasta = NovaPasta();

            try
            {
                var linhas = File.ReadAllLines(new DesPrArquivo(store).CreateFile(pasta, "012024")).Where(l => l.Length > 0).ToArray();

                Assert.Equal(new[] { "H", "C", "E", "R", "T" }, linhas.Select(l => l.Substring(0, 1)));
                Assert.Contains("0001234567", linhas[0]);
                Assert.Equal("R   " + "07012024" + "00000077" + "        " + "1" + "B  " + "R", linhas[3].Substring(0, 33));
                Assert.Contains("000000000100000", linhas[4]);
                Assert.Contains("000000000030000", linhas[4]);
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>
        /// As regras dos campos da DES de Curitiba: o tipo do documento pelo modelo (RPS 3, 67 6, demais 1), a identificação do serviço
        /// recebido (sem retenção N, retido por órgão público S, retido pelo tomador R), a do emitido (retenção que não é de órgão público
        /// continua N), o local da prestação (D em Curitiba, F fora) e o tipo do logradouro (alameda AL., e o endereço de duas letras também).
        /// </summary>
        [Fact]
        public void DesCuritiba_identifica_documento_servico_e_local_da_prestacao()
        {
            var extensoes = new ExtensoesDesCuritibaPr();

            Assert.Equal(new[] { "3", "6", "1" }, new[] { "RP", "67", "99" }.Select(extensoes.TipoDocumentoDesCuritiba));
            Assert.Equal("N", extensoes.IdentificacaoServicoDesCuritiba(new Movimento()));
            Assert.Equal("S", extensoes.IdentificacaoServicoDesCuritiba(new Movimento { ValorIssRetido = 10m, RetOrgaoPublico = "Y" }));
            Assert.Equal("R", extensoes.IdentificacaoServicoDesCuritiba(new Movimento { ValorIssRetido = 10m, RetOrgaoPublico = "N" }));
            Assert.Equal("N", extensoes.IdentificacaoServicoDesCuritibaEmitidos(new Movimento { ValorIssRetido = 10m, RetOrgaoPublico = "N" }));
            Assert.Equal("S", extensoes.IdentificacaoServicoDesCuritibaEmitidos(new Movimento { ValorIssRetido = 10m, RetOrgaoPublico = "Y" }));
            Assert.Equal(new[] { "D", "F" }, new[] { "4106902", "3550308" }.Select(extensoes.LocalPrestacaoDesCuritiba));
            Assert.Equal(new[] { "AL.", "AV." }, new[] { "ALAMEDA DAS FLORES", "AV" }.Select(extensoes.TipoEnderecoDesCuritiba));
        }

        /// <summary>
        /// O tipo de lançamento da DES de Porto Alegre: nota de obra com item de serviço de obra M, de obra com outro item S; sem obra,
        /// T quando o ISS é retido por terceiro e N quando não.
        /// </summary>
        [Fact]
        public void DesPortoAlegre_tipo_de_lancamento_pela_obra_e_pela_retencao()
        {
            var extensoes = new ExtensoesDesPortoAlegreRs();
            var itens = new List<Item> { new Item { Codigo = "OBRA", ItemClass = 1 }, new Item { Codigo = "CONSULTORIA", ItemClass = 2 } };

            Assert.Equal("M", extensoes.LocalPrestacaoDesPortoAlegreRs(new Movimento { CodigoObra = "7", Item = "OBRA" }, itens));
            Assert.Equal("S", extensoes.LocalPrestacaoDesPortoAlegreRs(new Movimento { CodigoObra = "7", Item = "CONSULTORIA" }, itens));
            Assert.Equal("T", extensoes.LocalPrestacaoDesPortoAlegreRs(new Movimento { Item = "CONSULTORIA", RetOrgaoPublico = "Y" }, itens));
            Assert.Equal("N", extensoes.LocalPrestacaoDesPortoAlegreRs(new Movimento { Item = "CONSULTORIA", RetOrgaoPublico = "N" }, itens));
        }

        /// <summary>
        /// O XML da DES de Nova Lima (Abaco 1.0): o lote com o sequencial do arquivo, a entidade e uma NFS-e por nota tomada, com o número, os valores,
        /// o item da lista de serviços do item da nota, o prestador (CNPJ só com os dígitos, município, e-mail) e a entidade tomadora pelo CNPJ.
        /// </summary>
        [Fact]
        public void DesNovaLima_abaco_escreve_o_lote_em_xml()
        {
            var store = new DesStoreDeTeste
            {
                Entidade = new Entidade { CNPJ = "11.222.333/0001-81", IM = "0123456" }, SequencialArquivo = 3, ItensServico = new List<Item> { new Item { Codigo = "S001", CodigoServicoFornecimento = "01.07" } },
                Movimentos = new List<Movimento>
                {
                    new Movimento { IndicadorOperacao = IndicadorOperacaoEnum.Entrada, SerialNfse = "11", SeriesStr = "A", DataEntradaSaida = new DateTime(2024, 1, 5), ValorContabil = 100m,
                        ValorIss = 2m, AliqIssValor = 2m, CodigoIbgeMunicipio = "3106200", Descricao = "CONSULTORIA", Item = "S001", Participante = new Participante { CodigoPais = "1058", Cnpj = "98.765.432/0001-10", Nome = "PARCEIRO", Email = "p@parceiro.com" } }
                }
            };
            var pasta = NovaPasta();

            try
            {
                new GaldeZa.DI.DES.DesNovaLimaMg.Registros.AbacoVersao100.DesNovaLimaMgArquivoXml(store).NovaLimaFileCreatorService(new DesNovaLimaMgStore { Movimentos = store.Movimentos }, pasta);

                var xml = File.ReadAllText(Directory.GetFiles(pasta, "DES_NOVALIMA_3_11222333000181_*.xml").Single());
                Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?><EnviarLoteNFSenvio><LoteNfse id=\"3\"><NumeroLote>3</NumeroLote><Cnpj>11222333000181</Cnpj>", xml);
                Assert.Contains("<QuantidadeNfs>1</QuantidadeNfs>", xml);
                Assert.Contains("<InfNfse id=\"11\"><Numero>11</Numero><DataEmissao>2024-01-05</DataEmissao><Serie>A</Serie>", xml);
                Assert.Contains("<ValorServicos>100</ValorServicos>", xml);
                Assert.Contains("<IssRetido>2</IssRetido><ValorIss>2</ValorIss>", xml);
                Assert.Contains("<ItemListaServico>0107</ItemListaServico>", xml);
                Assert.Contains("<IdentificacaoPrestador><Cnpj>98765432000110</Cnpj></IdentificacaoPrestador><RazaoSocial>PARCEIRO</RazaoSocial><Endereco><CodigoMunicipio>3106200</CodigoMunicipio>", xml);
                Assert.Contains("<IdentificacaoTomador><CpfCnpj><Cnpj>11222333000181</Cnpj></CpfCnpj>", xml);
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>
        /// O arquivo da DES de Nova Lima: o registro 0 do estabelecimento, um detalhe por nota de serviço tomado (as linhas de itens da mesma
        /// nota viram uma só) e o trailler; o prestador de fora de Nova Lima leva a inscrição 9999999999.
        /// </summary>
        [Fact]
        public void DesNovaLima_escreve_um_detalhe_por_nota_tomada()
        {
            var deNovaLima = Participante("3144805");
            var deFora = Participante("3106200");
            var store = new DesStoreDeTeste
            {
                Movimentos = new List<Movimento>
                {
                    new Movimento { IndicadorOperacao = IndicadorOperacaoEnum.Entrada, ObjType = 18, DocEntry = 1, Serial = 5, SeriesStr = "1", DataEntradaSaida = new DateTime(2024, 1, 5), ValorContabil = 100m, Participante = deNovaLima },
                    new Movimento { IndicadorOperacao = IndicadorOperacaoEnum.Entrada, ObjType = 18, DocEntry = 1, Serial = 5, SeriesStr = "1", DataEntradaSaida = new DateTime(2024, 1, 5), ValorContabil = 200m, Participante = deNovaLima },
                    new Movimento { IndicadorOperacao = IndicadorOperacaoEnum.Entrada, ObjType = 18, DocEntry = 2, Serial = 6, SeriesStr = "1", DataEntradaSaida = new DateTime(2024, 1, 9), ValorContabil = 50m, Participante = deFora },
                    new Movimento { IndicadorOperacao = IndicadorOperacaoEnum.Saida, ObjType = 13, DocEntry = 3, Serial = 7, SeriesStr = "1", DataEntradaSaida = new DateTime(2024, 1, 9), ValorContabil = 80m, Participante = deFora }
                }
            };
            var pasta = NovaPasta();

            try
            {
                var linhas = File.ReadAllLines(new DesNovaLimaMgArquivo(store).CreateFile(pasta, "12345678000199")).Where(l => l.Length > 0).ToArray();

                Assert.Equal(4, linhas.Length);
                Assert.StartsWith("0", linhas[0]);
                Assert.Contains("555", linhas[1]);
                Assert.Contains("9999999999", linhas[2]);
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>O registro 0 de cada estabelecimento do store leva só os detalhes das notas tomadas por ele.</summary>
        [Fact]
        public void DesNovaLima_cada_estabelecimento_leva_as_suas_notas()
        {
            var store = new DesStoreDeTeste
            {
                Estabelecimentos = new List<Estabelecimento> { new Estabelecimento { Codigo = 1, IM = "1", Cnpj = "1", Nome = "MATRIZ" }, new Estabelecimento { Codigo = 2, IM = "2", Cnpj = "2", Nome = "FILIAL" } },
                Movimentos = new List<Movimento>
                {
                    new Movimento { Entidade = 1, IndicadorOperacao = IndicadorOperacaoEnum.Entrada, DocEntry = 1, Serial = 5, DataEntradaSaida = new DateTime(2024, 1, 5), Participante = Participante("3144805") },
                    new Movimento { Entidade = 2, IndicadorOperacao = IndicadorOperacaoEnum.Entrada, DocEntry = 2, Serial = 6, DataEntradaSaida = new DateTime(2024, 1, 9), Participante = Participante("3106200") }
                }
            };
            var pasta = NovaPasta();

            try
            {
                var linhas = File.ReadAllLines(new DesNovaLimaMgArquivo(store).CreateFile(pasta, "12345678000199")).Where(l => l.Length > 0).ToArray();

                Assert.Equal(new[] { "0", "1", "0", "1", "9" }, linhas.Select(l => l.Substring(0, 1)));
                Assert.Contains("555", linhas[1]);
                Assert.Contains("9999999999", linhas[3]);
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>
        /// O arquivo da DES de Porto Alegre: uma linha por nota de serviço prestado, em ordem de número, com a situação S da cancelada;
        /// as notas de entrada ficam fora.
        /// </summary>
        [Fact]
        public void DesPortoAlegre_escreve_as_notas_prestadas_em_ordem()
        {
            var store = new DesStoreDeTeste
            {
                Movimentos = new List<Movimento>
                {
                    new Movimento { IndicadorOperacao = IndicadorOperacaoEnum.Saida, Situacao = "00", SerialNfse = "2", SeriesStr = "A", Model = "99", DataEntradaSaida = new DateTime(2024, 1, 5), ValorContabil = 100m, Participante = Participante() },
                    new Movimento { IndicadorOperacao = IndicadorOperacaoEnum.Saida, Situacao = "02", SerialNfse = "1", SeriesStr = "A", Model = "99", DataEntradaSaida = new DateTime(2024, 1, 4), ValorContabil = 70m, Participante = Participante() },
                    new Movimento { IndicadorOperacao = IndicadorOperacaoEnum.Entrada, Situacao = "00", SerialNfse = "9", SeriesStr = "A", Model = "99", DataEntradaSaida = new DateTime(2024, 1, 4), ValorContabil = 70m, Participante = Participante() }
                }
            };
            var pasta = NovaPasta();

            try
            {
                var linhas = File.ReadAllLines(new DesPortoAlegreRsArquivo(store).CreateFile(pasta, "12345678000199")).Where(l => l.Length > 0).ToArray();

                Assert.Equal(2, linhas.Length);
                Assert.True(linhas[0].IndexOf("S", StringComparison.Ordinal) >= 0);
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>O movimento da DES de Blumenau em memória, como o DesScStore o deixa depois de CarregarMovimento.</summary>
        private sealed class DesScStoreDeTeste : IDesScStore
        {
            public List<Movimento> Movimentos { get; set; }
            public GaldeZa.Dominio.ConfiguracoesGerais.Entidades.Entidade Entidade { get; set; }
            public List<GaldeZa.Dominio.Nfse.NotaFiscalDeServicos.Doc> MovimentoNfse { get; set; } = new List<GaldeZa.Dominio.Nfse.NotaFiscalDeServicos.Doc>();
            public bool DesconsiderarNotasCanceladas { get; set; }
            public TipoDeclaracaoServicoEnum TipoDeclaracaoServico { get; set; }
            public int EntidadeId { get; set; }
            public void CarregarMovimento() { }
        }

        /// <summary>
        /// O arquivo da DES de Blumenau (serviços prestados): o cabeçalho da entidade e um detalhe por nota; o ISS da nota de serviço
        /// com natureza 7 (tributação no município do tomador) é recolhido no município do tomador, o da nota sem NFS-e no da entidade.
        /// </summary>
        [Fact]
        public void DesBlumenau_recolhe_o_iss_no_municipio_que_a_natureza_da_nota_de_servico_indica()
        {
            var tomador = Participante("3550308");
            var store = new DesScStoreDeTeste
            {
                TipoDeclaracaoServico = TipoDeclaracaoServicoEnum.ServicosPrestados,
                Entidade = new GaldeZa.Dominio.ConfiguracoesGerais.Entidades.Entidade { ID = 1, CNPJ = "12.345.678/0001-99", IM = "123", UF = "SC", MunicipioCodigoIBGE = "4202404" },
                MovimentoNfse = new List<GaldeZa.Dominio.Nfse.NotaFiscalDeServicos.Doc> { new GaldeZa.Dominio.Nfse.NotaFiscalDeServicos.Doc { EntityId = 1, DocEntry = 1, DocType = 13, TypeOperation = 7 } },
                Movimentos = new List<Movimento>
                {
                    new Movimento { IndicadorOperacao = IndicadorOperacaoEnum.Saida, DocEntry = 1, ObjType = 13, Serial = 10, SeriesStr = "1", Situacao = "00", DocDate = new DateTime(2024, 1, 5), ValorContabil = 100m, Participante = tomador },
                    new Movimento { IndicadorOperacao = IndicadorOperacaoEnum.Saida, DocEntry = 2, ObjType = 13, Serial = 11, SeriesStr = "1", Situacao = "00", DocDate = new DateTime(2024, 1, 6), ValorContabil = 200m, Participante = tomador }
                }
            };
            var pasta = NovaPasta();

            try
            {
                var linhas = File.ReadAllLines(new DesScArquivo(store).CreateFile(pasta, "012024")).Where(l => l.Length > 0).ToArray();

                Assert.Equal(3, linhas.Length);
                Assert.Contains("4202404", linhas[0]);
                Assert.DoesNotContain("4202404", linhas[1]);
                Assert.Contains("|3550308|", linhas[1]);
                Assert.Contains("4202404", linhas[2]);
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>O período da DES-IF em memória, como o DesIfStore o deixa depois de LoadMovimento.</summary>
        private sealed class DesIfStoreDeTeste : IDesIfStore
        {
            public string Layout { get; set; }
            public int EntidadeId { get; set; }
            public int DesIf { get; set; }
            public DateTime DataInicio { get; set; }
            public DateTime DataFinal { get; set; }
            public Estabelecimento Estabelecimento { get; set; }
            public DesIfPeriodo DesIfPeriodo { get; set; }
            public List<DesIfRegistro0430> desIfRegistro0430 { get; set; }
            public List<DesIfRegistro0440> desIfRegistro0440 { get; set; }
            public DesIfModulodaDeclaracaoEnum ModuloDaDeclaracao { get; set; }
            public DesIfTipoDeclaracaoEnum TipoDeclaracao { get; set; }
            public bool SituacaoEspecial { get; set; }
            public int NumeroDaLinha { get; set; }
            public void LoadMovimento() { }
        }

        /// <summary>
        /// O arquivo da DES-IF no módulo de partidas dos lançamentos contábeis: um registro 1000 por partida do período, numerado a
        /// partir da linha 2, com o valor com ponto decimal e o tipo (débito ou crédito) da partida.
        /// </summary>
        [Fact]
        public void DesIf_escreve_as_partidas_dos_lancamentos_numeradas()
        {
            var periodo = new DesIfPeriodo();
            periodo.desIfRegistro1000 = new List<DesIfRegistro1000>
            {
                new DesIfRegistro1000 { CNPJ_Ctbl = "12345678000199", Cod_Munc_Ctbl = "3550308", Idto_Lanc = "1", Dat_Lanc = new DateTime(2024, 1, 5), Valr_Prda_Lanc = 150.25m, Sub_Titu = "1.1", Tipo_Prda = "D", Cod_Evto = "1", Munc_Vinc = "3550308", Hist_Prda = "TARIFA" },
                new DesIfRegistro1000 { CNPJ_Ctbl = "12345678000199", Cod_Munc_Ctbl = "3550308", Idto_Lanc = "1", Dat_Lanc = new DateTime(2024, 1, 5), Valr_Prda_Lanc = 150.25m, Sub_Titu = "7.1", Tipo_Prda = "C", Cod_Evto = "1", Munc_Vinc = "3550308", Hist_Prda = "TARIFA" }
            };
            var store = new DesIfStoreDeTeste { ModuloDaDeclaracao = DesIfModulodaDeclaracaoEnum.PartidasdosLancamentosContabeis, DesIfPeriodo = periodo };
            var pasta = NovaPasta();

            try
            {
                var linhas = File.ReadAllLines(new DesIfArquivo(store).CreateFile(pasta, "12345678000199")).Where(l => l.Length > 0).ToArray();

                Assert.Equal(new[] { "2", "3" }, linhas.Select(l => l.Split('|')[0]));
                Assert.All(linhas, l => Assert.Equal("1000", l.Split('|')[1]));
                Assert.Equal(new[] { "150.25", "C" }, new[] { linhas[1].Split('|')[6], linhas[1].Split('|')[8] });
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>Na tabela de tarifas (0300) da DES-IF, o serviço sem identificador fica de fora e os seguintes são escritos, numerados.</summary>
        [Fact]
        public void DesIf_tabela_de_tarifas_pula_o_servico_sem_identificador()
        {
            var periodo = new DesIfPeriodo { GerarRegistro0300 = true };
            periodo.desIfRegistro0300 = new List<DesIfRegistro0300>
            {
                new DesIfRegistro0300 { Idto_Serv = " ", Desc_Compl_Serv = "SEM CODIGO", Sub_Titu = "7.1", Des_Mista = "01" },
                new DesIfRegistro0300 { Idto_Serv = "0101", Desc_Compl_Serv = "TARIFA DE CADASTRO", Sub_Titu = "7.1", Des_Mista = "01" }
            };
            var texto = new StringBuilder();

            new DES_IF.Layout.Registos.Registro0300_TabeladeTaridasBancárias(new DesIfStoreDeTeste { DesIfPeriodo = periodo }).Append(new StringBuilderSped(texto));

            var linha = Assert.Single(texto.ToString().Split('\n').Where(l => l.Trim().Length > 0));
            Assert.Equal(new[] { "1", "0300", "0101", "TARIFA DE CADASTRO" }, linha.Split('|').Take(4));
        }

        /// <summary>No demonstrativo do ISSQN (0440) da DES-IF, o valor original do crédito a compensar vem depois da sua competência, antes do imposto recolhido.</summary>
        [Fact]
        public void DesIf_demonstrativo_do_issqn_escreve_o_valor_original_do_credito()
        {
            var periodo = new DesIfPeriodo();
            periodo.desIfRegistro0440 = new List<DesIfRegistro0440>
            {
                new DesIfRegistro0440 { CNPJ = "000199", Cod_Trib_DesIf = "1", Aliq_ISSQN = 5m, Valr_A_Cmpn = 25m, Cmpe_Orig_Cred = "202312", Valr_Orig_Cred = 30m, Valr_ISSQN_Rclh = 7m }
            };
            var texto = new StringBuilder();

            new DES_IF.Layout.Registos.Registro0440_Demonstrativo_do_ISSQN(new DesIfStoreDeTeste { DesIfPeriodo = periodo }).Append(new StringBuilderSped(texto));

            var campos = Assert.Single(texto.ToString().Split('\n').Where(l => l.Trim().Length > 0)).Split('|');
            Assert.Equal(new[] { "202312", "30.00", "7.00" }, campos.Skip(16).Take(3));
        }

        /// <summary>O detalhe de cupom (registro 30) da DES de Recife lê o CNPJ de 14 dígitos do tomador e o escreve com os zeros à esquerda.</summary>
        [Fact]
        public void DesRecife_cupom_guarda_o_cnpj_do_tomador()
        {
            var motor = new FileHelpers.FileHelperEngine<DES.DESRecifePE.Arquivo.Registros.RegistroTipo30DetalheCupom>();
            var linha = motor.WriteString(new[] { new DES.DESRecifePE.Arquivo.Registros.RegistroTipo30DetalheCupom { SerieDoRPS = "A", DataDeEmissaoDoRPS = new DateTime(2024, 5, 2), DataCompetencia = new DateTime(2024, 5, 2), IdentificacaoCpfCnpjTomador = 2 } })
                .TrimEnd('\r', '\n');
            linha = linha.Substring(0, 33) + "01222333000181" + linha.Substring(47);

            var cupom = Assert.Single(motor.ReadString(linha));

            Assert.Equal("01222333000181", cupom.CpfCnpjTomador.ToString());
            Assert.Equal("01222333000181", motor.WriteString(new[] { cupom }).Substring(33, 14));
        }

        /// <summary>O detalhe (tipo 4) do retorno da NFTS lê o número do documento de 12 dígitos.</summary>
        [Fact]
        public void NftsRetorno_le_o_numero_do_documento_de_doze_digitos()
        {
            var motor = new FileHelpers.FileHelperEngine<NFTS.RetornoVersao24.RetornoV24T4V003>();
            var linha = motor.WriteString(new[] { new NFTS.RetornoVersao24.RetornoV24T4V003() }).TrimEnd('\r', '\n');

            var detalhe = Assert.Single(motor.ReadString(linha.Substring(0, 30) + "123456789012" + linha.Substring(42)));

            Assert.Equal(123456789012L, detalhe.Documento);
        }

        /// <summary>
        /// A planilha padrão da DAI-SP, exportada pelo serviço da DAI e preenchida com uma venda e uma linha sem IPTU, volta pela leitura do
        /// mesmo serviço: a venda vira um detalhe importado (matriz) com o usuário, a linha sem IPTU fica de fora e é contada.
        /// </summary>
        [Fact]
        public void DaiSp_le_de_volta_a_planilha_padrao_que_exporta()
        {
            var pasta = NovaPasta();

            try
            {
                var planilha = Path.Combine(pasta, "DAI");
                new GaldeZa.DI.DAI.ServicoDeExportacaoEImportacaoDaDaiSp().ExportarPlanilhaPadrao(planilha);
                using (var pacote = new OfficeOpenXml.ExcelPackage(new FileInfo(planilha + ".xlsx")))
                {
                    var folha = pacote.Workbook.Worksheets[1];
                    for (var coluna = 1; coluna <= folha.Dimension.End.Column; coluna++)
                    {
                        var cabecalho = folha.Cells[1, coluna].Text;
                        folha.Cells[2, coluna].Value = cabecalho == "CPF/CNPJ" ? "12345678000199" : cabecalho == "Nº IPTU" ? "17124600556" : cabecalho.StartsWith("Data") ? "" : "1";
                        folha.Cells[3, coluna].Value = cabecalho == "Nº IPTU" ? "" : folha.Cells[2, coluna].Value;
                    }
                    pacote.Save();
                }
                var servico = new GaldeZa.DI.DAI.ServicoDeExportacaoEImportacaoDaDaiSp();

                servico.LeituraDeArquivoExcel(planilha + ".xlsx", "fiscal");

                var detalhe = Assert.Single(servico.DaiSpDetalhes);
                Assert.Equal("17124600556", detalhe.NumeroIptu);
                Assert.Equal("12345678000199", detalhe.CpfCnpj);
                Assert.Equal(1, detalhe.MatrizFilial);
                Assert.Equal(1m, detalhe.ValorTrasacao);
                Assert.True(detalhe.Importado);
                Assert.Equal("fiscal", detalhe.Usuario);
                Assert.Equal(1, servico.QtdDeLinhasNaoImportadas);
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>O movimento da DMS em memória, como o StoreDms o deixa depois de LoadMovimento.</summary>
        private sealed class StoreDmsDeTeste : IStoreDms
        {
            public int EntidadeId { get; set; }
            public Entidade Entidade { get; set; }
            public DateTime DataInicial { get; set; }
            public DateTime DataFinal { get; set; }
            public DateTime DataReferencia { get; set; }
            public TipoServicoPrestadoEnum TipoServicoPrestadoId { get; set; }
            public List<Movimento> Movimentos { get; set; }
            public bool SimlesNacional { get; set; }
            public void LoadMovimento() { }
        }

        /// <summary>
        /// O arquivo da DMS: o registro I do contribuinte com o tipo de serviço, os H01/L01 só das notas prestadas, com o CNPJ do tomador,
        /// os H02/L02 só das tomadas, com o valor do ISS, e o registro final.
        /// </summary>
        [Fact]
        public void Dms_escreve_o_contribuinte_e_as_notas_prestadas_e_tomadas()
        {
            var store = new StoreDmsDeTeste
            {
                Entidade = new Entidade { CNPJ = "12.345.678/0001-99", IM = "123456" },
                DataReferencia = new DateTime(2024, 1, 1),
                TipoServicoPrestadoId = TipoServicoPrestadoEnum.AD,
                Movimentos = new List<Movimento>
                {
                    new Movimento { IndicadorOperacao = IndicadorOperacaoEnum.Saida, Situacao = "00", Serial = 10, SeriesStr = "A", DocLanc = new DateTime(2024, 1, 5), ValorContabil = 100m, Participante = Participante() },
                    new Movimento { IndicadorOperacao = IndicadorOperacaoEnum.Entrada, Situacao = "00", Serial = 20, SeriesStr = "B", DocLanc = new DateTime(2024, 1, 6), ValorContabil = 40m, ValorIss = 2.4m, Participante = Participante() }
                }
            };
            var pasta = NovaPasta();

            try
            {
                var texto = File.ReadAllText(new ArquivoDms(store).CreateFile(pasta, "123456"));

                Assert.StartsWith("I", texto);
                Assert.Contains("AD", texto.Split('\n')[0]);
                var linhas = texto.Replace("\r", "").Split('\n');
                Assert.Contains("H010001", linhas);
                Assert.StartsWith("L0105/01/2024A ", Assert.Single(linhas, l => l.StartsWith("L01")));
                // o tomador da nota prestada é o cliente (o participante), e não o próprio declarante
                Assert.Contains("98765432000110", Assert.Single(linhas, l => l.StartsWith("L01")));
                Assert.Contains("H020001", linhas);
                Assert.StartsWith("L0206012024B ", Assert.Single(linhas, l => l.StartsWith("L02")));
                // sem retenção, a alíquota e o valor do ISS da nota tomada (2,40)
                Assert.Contains("N" + "0000" + "000000000000240", Assert.Single(linhas, l => l.StartsWith("L02")));
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }
    }
}
