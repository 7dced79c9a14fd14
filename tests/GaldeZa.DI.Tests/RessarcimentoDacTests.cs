using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.DAC.Settings;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.GIA.GiaRJ.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedFiscal;
using GaldeZa.DI.SpedFiscal.SpedFiscal1700;
using GaldeZa.Ecf.UI;
using GaldeZa.UI;
using Obberel.DI;
using Xunit;

namespace GaldeZa.DI.Tests
{
    /// <summary>A DAC de Alagoas, a GIA-RJ e os ressarcimentos do ICMS-ST (ADRC-ST e o da substituição tributária).</summary>
    [Collection("Connection")]
    public class RessarcimentoDacTests
    {
        /// <summary>A DAC de um parâmetro já carregado: LoadMovimento não vai ao banco.</summary>
        private sealed class ParametroDacEmMemoria : ParametroDac, IParametroDac
        {
            public ParametroDacEmMemoria(params AjusteApuracaoMovimento[] ajustes)
            {
                EntidadeId = 1;
                DataInicio = new DateTime(2024, 3, 1);
                DataFinal = new DateTime(2024, 3, 31);
                Estabelecimento = new Estabelecimento { Codigo = 1, IE = "240012345", Cnpj = "11222333000181", Nome = "COMERCIO TESTE", UF = "AL", Email = " fiscal@teste.com.br " };
                Contabilista = new Contabilista { Nome = "Contador", Cpf = "12345678909", Crc = "AL012345" };
                Responsavel = new Responsavel();
                FinalidadeArquivo = DAC.Enuns.FinalidadeDacEnum.Retificadora;
                ResumoApuracaoIcms = new ApuracaoPeriodoResumo { ValorDebitoMovFiscal = 18m, ValorCreditoMovFiscal = 12m, ValorAjusteDebito = 5m, ValorAjusteCredito = 3m };
                ResumoApuracaoIcmsSt = new List<ApuracaoPeriodoResumo>();
                AjusteApuracaoIcms = ajustes.ToList();
                ResumoApuracaoIcmsDetalhe = new List<ApuracaoPeriodoDetalhe>();
                ResumoApuracaoIcmsStDetalhe = new List<ApuracaoPeriodoDetalhe>();
                ResumoApuracaoIpiDetalhe = new List<ApuracaoPeriodoDetalhe>();
                ResumoApuracaoDifalDetalhe = new List<ApuracaoPeriodoDetalhe>();
                ResumoApuracaoFcpDetalhe = new List<ApuracaoPeriodoDetalhe>();
                ResumoApuracaoIcmsInfAdicional = new List<GaldeZa.DI.Apuracao.InormacoesAdicionais.ApuracaoPeriodoInfAdicional>();
                ImpostosRecolhimento = new List<GaldeZa.DI.Impostos.ImpostoRecolhimento>();
                DocumentosFiscaisUtilizados = new List<DocumentosFiscaisUtilizados1700>();
                InventarioItensInicial = new List<InventarioFiscalItem>();
                InventarioFiscalItemsFinal = new List<InventarioFiscalItem>();
                Movimentos = new List<Movimento>();
            }

            public new void LoadMovimento() { }

            public new bool NaoPossuiMovimento() => ResumoApuracaoIcmsDetalhe.Count == 0;
        }

        private static string[] GerarDac(IParametroDac parametro)
        {
            var pasta = Path.Combine(Path.GetTempPath(), "GaldeZa.Testes.Dac." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            string arquivo = null;
            try
            {
                arquivo = new DacArquivo(parametro).CreateFile(pasta, "11222333000181");
                return File.ReadAllLines(arquivo);
            }
            finally
            {
                if (arquivo != null) File.Delete(arquivo);
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>
        /// DAC: o cabeçalho 00 (CACEAL, data e hora, finalidade retificadora 2, periodicidade mensal 1), o e-mail 01 sem os espaços,
        /// o 10 e os 33 dos outros débitos (D) e outros créditos (C), um por código e histórico, sem o estorno de crédito.
        /// </summary>
        [Fact]
        public void DacEscreveCabecalhoEmailEOsOutrosDebitosECreditos()
        {
            var linhas = GerarDac(new ParametroDacEmMemoria(
                new AjusteApuracaoMovimento { AjusteApuracao = "AL000001", Valor = 2m, Complemento = "Diferença de alíquota" },
                new AjusteApuracaoMovimento { AjusteApuracao = "AL000001", Valor = 3m, Complemento = "Diferença de alíquota" },
                new AjusteApuracaoMovimento { AjusteApuracao = "AL020002", Valor = 3m },
                new AjusteApuracaoMovimento { AjusteApuracao = "AL010003", Valor = 9m, Complemento = "Estorno" }));

            Assert.Matches(@"^00240012345\d{8}\d{6}21$", linhas[0]);
            Assert.Equal("01fiscal@teste.com.br".PadRight(102), linhas[1]);
            Assert.StartsWith("10240012345", linhas[2]);
            var tipo33 = linhas.Where(l => l.StartsWith("33")).ToList();
            Assert.Equal(2, tipo33.Count);
            Assert.Equal("33202403202403D00000000000500" + "Diferença de alíquota".PadRight(100), tipo33[0]);
            Assert.Equal("33202403202403C00000000000300" + "AL020002".PadRight(100), tipo33[1]);
        }

        /// <summary>Sem e-mail no cadastro do estabelecimento, a DAC não escreve o registro 01.</summary>
        [Fact]
        public void DacSemEmailNaoEscreveORegistro01()
        {
            var parametro = new ParametroDacEmMemoria();
            parametro.Estabelecimento.Email = "  ";

            var linhas = GerarDac(parametro);

            Assert.DoesNotContain(linhas, l => l.StartsWith("01"));
            Assert.DoesNotContain(linhas, l => l.StartsWith("33"));
        }

        /// <summary>O 41 escreve o código de cada obrigação apurada, o 42 escreve cada obrigação paga uma vez, e o totalizador 90 conta as linhas que o arquivo tem.</summary>
        [Fact]
        public void DacEscreveCadaObrigacaoPagaUmaVezEO90ContaAsLinhas()
        {
            var parametro = new ParametroDacEmMemoria();
            parametro.ResumoApuracaoIcmsDetalhe.Add(new ApuracaoPeriodoDetalhe { CodigoReceita = "1201", CodigoObrigacao = "1201", ValorRecolher = 6m });
            parametro.ResumoApuracaoIcmsDetalhe.Add(new ApuracaoPeriodoDetalhe { CodigoReceita = "1301", CodigoObrigacao = "1301", ValorRecolher = 4m });

            var linhas = GerarDac(parametro);

            Assert.Equal(new[] { "01201", "01301" }, linhas.Where(l => l.StartsWith("42")).Select(l => l.Substring(2, 5)));
            Assert.Equal(new[] { "01201", "01301" }, linhas.Where(l => l.StartsWith("41")).Select(l => l.Substring(14, 5)));
            Assert.Equal("90" + linhas.Length.ToString("D5"), linhas.Last());
        }

        /// <summary>DAC anual: o 64 de cada UF de destino separa as saídas a contribuintes das saídas a não contribuintes (CFOP 6107 e 6108), sem somar cada uma nos dois campos,
        /// e leva as outras do ICMS das saídas.</summary>
        [Fact]
        public void DacAnualSeparaAsSaidasAContribuintesDasANaoContribuintesNo64()
        {
            var parametro = new ParametroDacEmMemoria { Periodicidade = DAC.Enuns.PeriodicidadeDacEnum.Anual };
            parametro.Movimentos.Add(new Movimento { IndicadorOperacao = IndicadorOperacaoEnum.Saida, Cfop = "6102", Estado = "PE", ValorContabil = 100m, BaseIcms = 100m, Participante = new Participante() });
            parametro.Movimentos.Add(new Movimento { IndicadorOperacao = IndicadorOperacaoEnum.Saida, Cfop = "6108", Estado = "PE", ValorContabil = 40m, BaseIcms = 40m, ValorIcmsOutras = 5m, Participante = new Participante() });

            var linhas = GerarDac(parametro);

            // valor contábil e base a contribuintes (100,00) e a não contribuintes (40,00), e as outras (5,00)
            Assert.StartsWith("64PE" + "00000000010000" + "00000000004000" + "00000000010000" + "00000000004000" + "00000000000500", Assert.Single(linhas, l => l.StartsWith("64")));
        }

        /// <summary>Ressarcimento ADRC-ST, 1220: a devolução de venda a consumidor leva ao N_ITEM_REF o número do item na nota referenciada, não o da sua linha.</summary>
        [Fact]
        public void RessarcimentoAdrcSt1220LevaOItemDaNotaReferenciada()
        {
            var ressarcimento = new GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoIcmsADRCST();
            ressarcimento.RessarcimentoDevolucoesSaidas.Add(new GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTDevolucaoSaida
            {
                Item = "P001", DataMov = new DateTime(2026, 3, 20), CstIcms = "060", Serial = 77, CNPJ = string.Empty, CPF = "123.456.789-09", UF = "PR", CFOP = "1202", IndicadorEmitente = "0",
                LineNum = 0, Quantidade = 1m, ValorUnitario = 150m, ChaveReferenciada = "41260311222333000181550010000015031000000011", LineNumReferenciado = 3
            });
            var store = new GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTStore { Estabelecimento = new Estabelecimento { Cnpj = "11222333000181", UF = "PR" }, RessarcimentoIcmsADRCST = ressarcimento };
            var texto = new StringBuilderSped(new System.Text.StringBuilder());

            new GaldeZa.DI.RessarcimentoICMSADRCST.Bloco1.Registro1220(store, ressarcimento).Append(texto, new Item { Codigo = "P001", Unidade = "UN" });

            Assert.EndsWith("|41260311222333000181550010000015031000000011|3", texto.ToString().Trim());
        }

        // A compra de MG (nota 900, modelo 55, CFOP 2403) de duas linhas com ICMS-ST de 252,00 e 198,00 e as vendas dos dois itens em 6404 e 5405,
        // que a sp_GetMovimento leva à MovFiscal.
        internal const string CompraComIcmsSt = @"
SET search_path TO ""SBODEMOBR"";
INSERT INTO ""ONFT"" (""AbsId"", ""Code"") VALUES (1, 'ICMS'), (4, 'ICMS-ST');
INSERT INTO ""OSTT"" (""AbsId"", ""Name"", ""NfTaxId"") VALUES (10, 'ICMS', 1), (13, 'ICMS-ST', 4);
INSERT INTO ""ONFM"" (""AbsEntry"", ""NfmCode"") VALUES (39, '55');
INSERT INTO ""OITM"" (""ItemCode"", ""ItemName"", ""InvntItem"", ""ItemClass"") VALUES ('P001', 'Pneu', 'Y', '2'), ('P002', 'Camara', 'Y', '2');
INSERT INTO ""OPCH"" (""DocEntry"", ""DocNum"", ""ObjType"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""CardCode"", ""CardName"", ""Serial"", ""Model"") VALUES
  (1, 1, '18', 'N', '2026-03-05', '2026-03-05', 'F001', 'DISTRIBUIDORA MINEIRA', 900, 39);
INSERT INTO ""PCH1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Quantity"", ""unitMsr"", ""Price"", ""LineTotal"", ""CFOPCode"", ""CSTCode"") VALUES
  (1, 0, '18', 'P001', 10, 'UN', 100, 1000, '2403', '010'), (1, 1, '18', 'P002', 20, 'UN', 40, 800, '2403', '010');
INSERT INTO ""PCH4"" (""DocEntry"", ""LineNum"", ""ObjType"", ""StaType"", ""BaseSum"", ""TaxRate"", ""TaxSum"") VALUES
  (1, 0, '18', 10, 1000, 12, 120), (1, 0, '18', 13, 1400, 18, 252), (1, 1, '18', 10, 800, 12, 96), (1, 1, '18', 13, 1100, 18, 198);
INSERT INTO ""PCH12"" (""DocEntry"", ""ObjType"", ""TaxId0"", ""StateB"") VALUES (1, '18', '33.444.555/0001-66', 'MG');
INSERT INTO ""OINV"" (""DocEntry"", ""DocNum"", ""ObjType"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""CardCode"", ""CardName"", ""Serial"", ""Model"") VALUES
  (1, 1, '13', 'N', '2026-03-10', '2026-03-10', 'C001', 'AUTO PECAS PAULISTA', 1501, 39), (2, 2, '13', 'N', '2026-03-12', '2026-03-12', 'C002', 'OFICINA CURITIBANA', 1502, 39);
INSERT INTO ""INV1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Quantity"", ""unitMsr"", ""Price"", ""LineTotal"", ""CFOPCode"", ""CSTCode"") VALUES
  (1, 0, '13', 'P001', 4, 'UN', 150, 600, '6404', '060'), (2, 0, '13', 'P002', 5, 'UN', 60, 300, '5405', '060');
INSERT INTO ""INV12"" (""DocEntry"", ""ObjType"", ""TaxId0"", ""StateB"") VALUES (1, '13', '44.555.666/0001-77', 'SP'), (2, '13', '55.666.777/0001-88', 'PR');";

        /// <summary>
        /// O ressarcimento ADRC-ST pela janela, com o banco num PostgreSQL do teste atrás do provider do HANA: o cálculo do período grava fechado
        /// a entrada do item vendido em 6404, com o ICMS-ST da compra que a procedure dá como destacado, e a saída; o arquivo sai com a abertura, o item,
        /// a nota de entrada com a base e o ICMS suportado, o ressarcimento da saída e o encerramento, e um segundo cálculo do período fechado é recusado.
        /// A venda ao consumidor (CPF, 5405) entra no cálculo e dá o 1200 e o 1210; as notas dão as chaves ao 1110 e ao 1310, e o item a alíquota e o CEST ao 1000.
        /// </summary>
        [Fact]
        public void RessarcimentoAdrcStCalculaGravaFechadoEEscreveOArquivo()
        {
            var anterior = Connection.Instance.ConnectionParameter;
            var pasta = Path.Combine(Path.GetTempPath(), "GaldeZa.Testes.Adrc." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            try
            {
                using (var servidor = new PostgresDeTeste())
                {
                    servidor.EmpresaSap("SBODEMOBR");
                    Assert.Null(Inicio.Conectar(new Configuracoes { ServerType = "Hana", Server = servidor.Servidor(), UserName = PostgresDeTeste.Usuario, Password = PostgresDeTeste.Senha, DataBase = "SBO_TaxOne", CompanyDb = "SBODEMOBR" }));
                    servidor.Sql(@"
INSERT INTO ""SBO_TaxOne"".""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"", ""IE"", ""UF"", ""CompanyDb"") VALUES (7, 'COMERCIO TESTE', '11222333000181', '9012345678', 'PR', 'SBODEMOBR');
INSERT INTO ""SBO_TaxOne"".""RessarcimentoIcmsADRCST"" (""EntidadeId"", ""PeriodoId"", ""DataBuscaInicial"", ""DataInicial"", ""DataFinal"", ""RessarcimentoStStatusId"", ""FinalidadeArquivoId"")
  VALUES (7, 1, '2026-01-01', '2026-03-01', '2026-03-31', 0, 0);" + CompraComIcmsSt + @"
UPDATE ""OPCH"" SET ""U_ChaveAcesso"" = '31260333444555000166550010000009001000000011';
UPDATE ""OINV"" SET ""U_ChaveAcesso"" = '41260311222333000181550010000015011000000011' WHERE ""DocEntry"" = 1;
UPDATE ""OITM"" SET ""U_B1SYS_SPEDICMSRate"" = 18, ""U_TX_CodigoCest"" = '1600100' WHERE ""ItemCode"" = 'P001';
INSERT INTO ""OINV"" (""DocEntry"", ""DocNum"", ""ObjType"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""CardCode"", ""CardName"", ""Serial"", ""Model"") VALUES
  (3, 3, '13', 'N', '2026-03-15', '2026-03-15', 'C003', 'CONSUMIDOR FINAL', 1503, 39);
INSERT INTO ""INV1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Quantity"", ""unitMsr"", ""Price"", ""LineTotal"", ""CFOPCode"", ""CSTCode"") VALUES (3, 0, '13', 'P001', 2, 'UN', 150, 300, '5405', '060');
INSERT INTO ""INV12"" (""DocEntry"", ""ObjType"", ""TaxId4"", ""StateB"") VALUES (3, '13', '123.456.789-09', 'PR');");
                    var execucao = new Execucao { Entidade = "7", Inicio = new DateTime(2026, 3, 1), Fim = new DateTime(2026, 3, 31), Pasta = pasta };

                    var calculo = Tarefas.Todas.Single(t => t.Nome == "Ressarcimento ICMS-ST ADRC-ST (cálculo)").Executar(execucao);
                    var arquivo = Tarefas.Todas.Single(t => t.Nome == "Ressarcimento ICMS-ST ADRC-ST (arquivo)").Executar(execucao);

                    Assert.EndsWith("(Fechado): 1 entrada(s), 2 saída(s), 0 devolução(ões) de entrada, 0 devolução(ões) de saída", calculo);
                    var linhas = File.ReadAllLines(arquivo);
                    Assert.Matches(@"^1000\|0\|P001\|.*\|1600100\|Pneu\|.*\|18[.,]00\|", linhas[1]);
                    Assert.Matches(@"^1110\|05032026\|.*\|31260333444555000166550010000009001000000011\|900\|33444555000166\|MG\|.*\|2403\|.*\|1400[.,]00\|372[.,]00$", linhas[3]);
                    Assert.Matches(@"^1200\|2[.,]000\|0[.,]00\|74[.,]40\|74[.,]40\|0[.,]00\|74[.,]40\|", linhas[4]);
                    Assert.Matches(@"^1210\|15032026\|.*\|1503\|.*\|12345678909\|PR\|5405\|", linhas[5]);
                    Assert.Matches(@"^1300\|4[.,]000\|0[.,]00\|148[.,]80\|", linhas[6]);
                    Assert.StartsWith("1310|10032026|60 |41260311222333000181550010000015011000000011|1501|", linhas[7]);
                    Assert.StartsWith("0000", linhas[0]);
                    Assert.StartsWith("9999", linhas.Last());
                    Assert.Equal("Já existe um Ressarcimento para esta entidade e período !",
                        Assert.ThrowsAny<Exception>(() => Tarefas.Todas.Single(t => t.Nome == "Ressarcimento ICMS-ST ADRC-ST (cálculo)").Executar(execucao)).Message);
                }
            }
            finally
            {
                Connection.Instance.ConnectionParameter = anterior;
                AppExtentions.Kernel = null;
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>
        /// O ressarcimento do ICMS-ST pela janela, com o banco num PostgreSQL do teste: o período fecha com a entrada de ICMS-ST nos campos de usuário da linha (U_TX_*) e a saída do item, e
        /// é lido de volta; um segundo cálculo do mesmo período é recusado, e um período sem o de apuração também.
        /// </summary>
        [Fact]
        public void RessarcimentoIcmsStCalculaEGravaFechado()
        {
            var anterior = Connection.Instance.ConnectionParameter;
            try
            {
                using (var servidor = new PostgresDeTeste())
                {
                    servidor.EmpresaSap("SBODEMOBR");
                    Assert.Null(Inicio.Conectar(new Configuracoes { ServerType = "Hana", Server = servidor.Servidor(), UserName = PostgresDeTeste.Usuario, Password = PostgresDeTeste.Senha, DataBase = "SBO_TaxOne", CompanyDb = "SBODEMOBR" }));
                    servidor.Sql(@"
INSERT INTO ""SBO_TaxOne"".""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"", ""UF"", ""CompanyDb"") VALUES (7, 'COMERCIO TESTE', '11222333000181', 'SP', 'SBODEMOBR');
INSERT INTO ""SBO_TaxOne"".""RessarcimentoIcmsSt"" (""EntidadeId"", ""PeriodoId"", ""DataBuscaInicial"", ""DataInicial"", ""DataFinal"", ""RessarcimentoStStatusId"")
  VALUES (7, 1, '2026-01-01', '2026-03-01', '2026-03-31', 0), (7, 0, '2026-04-01', '2026-04-01', '2026-04-30', 0);" + CompraComIcmsSt + @"
UPDATE ""PCH1"" SET ""U_TX_vBCSTRet"" = 1400, ""U_TX_pST"" = 18, ""U_TX_vICMSSTRet"" = 252, ""U_TX_vICMSSubst"" = 120 WHERE ""LineNum"" = 0;");
                    var tarefa = Tarefas.Todas.Single(t => t.Nome == "Ressarcimento ICMS-ST (cálculo)");
                    var marco = new Execucao { Entidade = "7", Inicio = new DateTime(2026, 3, 1), Fim = new DateTime(2026, 3, 31), Pasta = "." };

                    Assert.EndsWith("(Fechado): 1 entrada(s), 1 saída(s), a ressarcir 52,80 (ICMS 48,00), saldo 79,20 (ICMS 72,00)", tarefa.Executar(marco));
                    Assert.Equal("Já existe um Ressarcimento para esta entidade e período !", Assert.ThrowsAny<Exception>(() => tarefa.Executar(marco)).Message);
                    Assert.Equal("Favor selecionar um período de apuração.", Assert.ThrowsAny<Exception>(() => tarefa.Executar(new Execucao { Entidade = "7", Inicio = new DateTime(2026, 4, 1), Fim = new DateTime(2026, 4, 30), Pasta = "." })).Message);
                }
            }
            finally
            {
                Connection.Instance.ConnectionParameter = anterior;
                AppExtentions.Kernel = null;
            }
        }

        /// <summary>A GIA-RJ de um store já carregado: LoadMovimento não vai ao banco.</summary>
        private sealed class StoreGiaRjEmMemoria : StoreGiaRj, IGiaRjStore
        {
            public StoreGiaRjEmMemoria()
            {
                EntidadeId = 1;
                Entidade = new Entidade { ID = 1, UF = "RJ", IE = "12345678", CNPJ = "11222333000181" };
                Estabelecimentos = new List<Estabelecimento> { new Estabelecimento { Codigo = 1, UF = "RJ", IE = "12345678", Cnpj = "11222333000181" } };
                DataInicio = new DateTime(2024, 3, 1);
                DataFinal = new DateTime(2024, 3, 31);
                Movimentos = new List<Movimento>();
                Contabilistas = new Contabilista { Nome = "Contador", Cpf = "12345678909", Crc = "RJ012345" };
                Responsavel = new Responsavel();
                ResumoApuracaoIcms = new ApuracaoPeriodoResumo { ValorDebitoMovFiscal = 18m, ValorCreditoMovFiscal = 12m, ValorDeducoesApuracao = 4m };
                ResumoApuracaoIcmsSt = new ApuracaoPeriodoResumo();
                // ajustes ligados às ocorrências 301 (subtipo 3, estorno de crédito) e 1401 (subtipo 14, dedução); o de outra UF não vale
                AjusteApuracaoIcms = new List<AjusteApuracaoMovimento>
                {
                    new AjusteApuracaoMovimento { AjusteApuracao = "RJ010001", Valor = 7m, Complemento = "Estorno" },
                    new AjusteApuracaoMovimento { AjusteApuracao = "RJ040001", Valor = 1.5m, Complemento = "Incentivo" },
                    new AjusteApuracaoMovimento { AjusteApuracao = "RJ040001", Valor = 2.5m, Complemento = "Incentivo" }
                };
                AjusteApuracaoUfs = new List<AjusteApuracaoUF>
                {
                    new AjusteApuracaoUF { AjusteApuracaoID = "RJ010001", UF = "RJ", Gia = "301" },
                    new AjusteApuracaoUF { AjusteApuracaoID = "RJ040001", UF = "RJ", Gia = "1401" }
                };
                ApuracaoGiaRio = new List<ApuracaoGiaRj>
                {
                    new ApuracaoGiaRj { SequencialCorrencia = 301, SubTipo = 3 },
                    new ApuracaoGiaRj { SequencialCorrencia = 1401, SubTipo = 14 }
                };
            }

            public new void LoadMovimento() { }
        }

        /// <summary>GIA-RJ: o estorno de crédito (0150) pelo subtipo 3 e as deduções (0180) pelo subtipo 14, somadas por ocorrência, entre o header e o trailler; o saldo credor transferido com o seu tipo.</summary>
        [Fact]
        public void GiaRjEscreveEstornosEDeducoesPelasOcorrencias()
        {
            var pasta = Path.Combine(Path.GetTempPath(), "GaldeZa.Testes.GiaRj." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            try
            {
                var linhas = File.ReadAllLines(new GiaRjArquivo(new StoreGiaRjEmMemoria()).CreateFile(pasta, "11222333000181")).Where(l => l.Length > 0).ToList();

                Assert.StartsWith("0000", linhas[0]);
                Assert.StartsWith("9999", linhas.Last());
                var estorno = linhas.Single(l => l.StartsWith("0150"));
                Assert.StartsWith("0150" + "000000000000002" + "00301" + "000000000000700" + "Estorno", estorno);
                var deducao = linhas.Single(l => l.StartsWith("0180"));
                Assert.StartsWith("0180" + "000000000000002" + "01401" + "000000000000400" + "Incentivo", deducao);
                Assert.True(linhas.IndexOf(deducao) > linhas.IndexOf(estorno));
                // o saldo credor de exportação transferido (0270) não sai com o tipo do recebido (0260)
                var transferido = new StringBuilderSped(new System.Text.StringBuilder());
                new GaldeZa.DI.GIA.GiaRJ.Registros.RegistroSCETransferido(new StoreGiaRjEmMemoria()).AppendLine(transferido);
                Assert.StartsWith("0270", transferido.ToString());
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }
    }
}
