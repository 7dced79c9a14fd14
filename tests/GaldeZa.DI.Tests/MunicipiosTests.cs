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
        /// retido (identificação R) e o trailler T com o total das emitidas e das recebidas; a nota recebida de Curitiba fica fora quando a
        /// configuração manda desconsiderá-las.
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
        /// O arquivo da DMS: o registro I do contribuinte com o tipo de serviço, os H01/L01 das notas prestadas, os H02/L02 das tomadas e o
        /// registro final.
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
                    new Movimento { IndicadorOperacao = IndicadorOperacaoEnum.Entrada, Situacao = "00", Serial = 20, SeriesStr = "B", DocLanc = new DateTime(2024, 1, 6), ValorContabil = 40m, Participante = Participante() }
                }
            };
            var pasta = NovaPasta();

            try
            {
                var texto = File.ReadAllText(new ArquivoDms(store).CreateFile(pasta, "123456"));

                Assert.StartsWith("I", texto);
                Assert.Contains("AD", texto.Split('\n')[0]);
                Assert.Contains("H01", texto);
                Assert.Contains("L01", texto);
                Assert.Contains("H02", texto);
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }
    }
}
