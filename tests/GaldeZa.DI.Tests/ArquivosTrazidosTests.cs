/*
 * Checks the SPED Fiscal consolidation records and three of the window's tasks. The consolidation
 * test builds Movimento lists in memory and compares the exact C600, C601 and C690 text, with no
 * database. The other two classes share the ProgramaConectado fixture and the "Connection"
 * collection. They seed data by SQL or through service calls, pick a task from Tarefas.Todas by
 * its exact name and compare the text it returns. Each task runs with an Execucao for entity "7"
 * over a date range. The CNPJ test instead answers from JSON files in a temporary folder through a
 * local BrasilApi server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GaldeZa.DI.Sped;
using GaldeZa.DI.SpedFiscal.BlocoC;
using GaldeZa.UI;
using Xunit;

namespace GaldeZa.DI.Tests
{
    /// <summary>Os registros de consolidação do SPED Fiscal (C600, C601, C690) escritos dos movimentos que os blocos lhes passam; a redução da base do C690 só nos CST 20 e 70.</summary>
    public class SpedFiscalConsolidacaoTests
    {
        /// <summary>
        /// Runs one register writer over a fresh StringBuilderSped and splits the text on '\n'.
        /// Empty pieces are dropped, so the line break after the last record adds no blank entry
        /// and each array item is one record.
        /// </summary>
        private static string[] Linhas(Action<IStringBuilder> escrever)
        {
            var stringBuilder = new StringBuilderSped(new StringBuilder());
            escrever(stringBuilder);
            return stringBuilder.ToString().Split('\n').Where(l => l.Length > 0).ToArray();
        }

        /// <summary>
        /// Every account shares the same model 06 document dated 10/03/2025, with CFOP 5258 and Qtd
        /// 100. Base, goods and accounting value all equal valor, and ICMS is valor × aliquota /
        /// 100, so Conta(1, 101, "000", 18m, 200m) carries ICMS 36.
        /// </summary>
        private static Movimento Conta(int docEntry, int serial, string cst, decimal aliquota, decimal valor, bool cancelada = false, decimal outras = 0m) => new Movimento
        {
            ObjType = 13, DocEntry = docEntry, Serial = serial, Model = "06", CodigoIbgeMunicipio = "3550308", SeriesStr = "1",
            CodigoClasseConsumo = "01", DocDate = new DateTime(2025, 3, 10), CstIcms = cst, Cfop = "5258", AliqIcms = aliquota,
            ValorContabil = valor, ValorMercadoria = valor, BaseIcms = valor, ValorIcms = valor * aliquota / 100, Qtd = 100, Cancelado = cancelada, ValorIcmsOutras = outras
        };

        [Fact]
        public void A_consolidacao_conta_as_notas_e_as_canceladas_e_soma_so_as_validas_e_o_analitico_agrupa_por_CST_CFOP_e_aliquota()
        {
            var contas = new List<Movimento>
            {
                Conta(1, 101, "000", 18m, 200m, outras: 10m),
                Conta(2, 102, "000", 18m, 100m),
                Conta(3, 103, "020", 12m, 50m, outras: 20m),
                Conta(4, 104, "000", 18m, 999m, cancelada: true)
            };

            var consolidacao = Linhas(s => new RegistroC600().Append(s, contas));
            var canceladas = Linhas(s => new RegistroC601().Append(s, contas));
            var analitico = Linhas(s => new RegistroC690().Append(s, contas));

            // 350,00 is 200 + 100 + 50 from the three valid notes, 60,00 is their ICMS (36 + 18 +
            // 6) and 300 is their Qtd of 100 each. The cancelled 999 shows only in the counts 4
            // and 1.
            Assert.Equal(new[] { "|C600|06|3550308|1|0|1|4|1|10032025|350,00|0,00|300|350,00|0,00|0,00|0,00|350,00|60,00|0,00|0,00|0,00|0,00|" }, consolidacao);
            // The cancelled note is listed by its Serial, 104, not by its DocEntry 4.
            Assert.Equal(new[] { "|C601|104|" }, canceladas);
            // CST 000 at 18% merges notes 1 and 2 into 300,00 with ICMS 54,00, and the cancelled
            // note is left out. The 20,00 appears only on the CST 020 line, while note 1's
            // ValorIcmsOutras of 10 is not shown because its CST is 000.
            Assert.Equal(new[]
            {
                "|C690|000|5258|18,00|300,00|300,00|54,00|0,00|0,00|0,00|0,00||",
                "|C690|020|5258|12,00|50,00|50,00|6,00|0,00|0,00|20,00|0,00||"
            }, analitico);
        }
    }

    /// <summary>O PIS sobre a folha de salários (M350) da EFD Contribuições pelo serviço do Bloco M e pela tarefa da janela, com o banco num PostgreSQL.</summary>
    [Collection("Connection")]
    public class EfdContribuicoesM350BancoTests : IClassFixture<ProgramaConectado>
    {
        /// <summary>
        /// The fixture instance is unused; requesting it makes xUnit create ProgramaConectado once
        /// before this class's tests run.
        /// </summary>
        public EfdContribuicoesM350BancoTests(ProgramaConectado programa)
        {
        }

        private static EFDContribuicoes.BlocoM.BlocoMService Servico => new EFDContribuicoes.BlocoM.BlocoMService();

        /// <summary>
        /// Base equals folha and the rate is fixed at 1%, so a record is consistent when
        /// contribuicao is folha / 100, as 50000 with 500.
        /// </summary>
        private static PisCofins.Settings.PisCofinsM350 M350(DateTime data, decimal folha, decimal contribuicao)
        {
            var m350 = DBTaxOne.CreateObject<PisCofins.Settings.PisCofinsM350>();
            m350.EntidadeId = 7;
            m350.DocDate = data;
            m350.ValorTotalFolhaSalarios = folha;
            m350.ValorTotalBaseCalculo = folha;
            m350.AliquotaPISPASEPFolhaSalarios = 1m;
            m350.ValorTotalContribuiçaoSocialSobreFolhaSalarios = contribuicao;
            return m350;
        }

        [Fact]
        public void O_M350_gravado_volta_na_tarefa_do_periodo_e_o_de_contribuicao_diferente_de_base_vezes_aliquota_nao_e_gravado()
        {
            Servico.SaveM350Record(M350(new DateTime(2025, 5, 31), 50000m, 500m));
            Servico.SaveM350Record(M350(new DateTime(2025, 6, 30), 40000m, 400m));
            Servico.SaveM350Record(M350(new DateTime(2025, 7, 31), 12345.67m, 123.46m)); // 123,4567 arredondado
            // 30000 at 1% gives 300, not 310, so this save must fail; Assert.Throws accepts
            // exactly System.Exception, not a subclass.
            var erro = Assert.Throws<Exception>(() => Servico.SaveM350Record(M350(new DateTime(2025, 5, 15), 30000m, 310m)));

            // The May 2025 run returns a single line, for 31/05. June and July lie outside the
            // period, and the rejected 15/05 record was never stored.
            var saida = Tarefas.Todas.Single(t => t.Nome == "EFD Contribuições - PIS sobre a folha de salários (M350)")
                .Executar(new Execucao { Entidade = "7", Inicio = new DateTime(2025, 5, 1), Fim = new DateTime(2025, 5, 31), Pasta = "." });

            Assert.StartsWith("Valor total da contribuição social sobre a folha de salários deve ser igual", erro.Message);
            Assert.Equal($"M350 de 31/05/2025: folha {50000m:N2}, base {50000m:N2}, alíquota {1m:N2}%, PIS {500m:N2}", saida);
        }
    }
}

namespace GaldeZa.DI.Tests
{
    /// <summary>O cadastro de entidades pelas filiais do SAP Business One (OBPL, CNAE da OCNA), pela tarefa da janela, com o banco num PostgreSQL.</summary>
    [Collection("Connection")]
    public class CadastroDeEntidadesBancoTests : IClassFixture<ProgramaConectado>
    {
        private readonly ProgramaConectado _programa;

        public CadastroDeEntidadesBancoTests(ProgramaConectado programa)
        {
            _programa = programa;
        }

        [Fact]
        public void As_filiais_ativas_que_nao_sao_entidades_sao_cadastradas_com_as_inscricoes_o_endereco_e_o_cnae()
        {
            // Entity 7 is tied to SBODEMOBR branch 1. Of the three branches, only 2 is both
            // enabled (Disabled 'N') and not yet an entity, since 3 is disabled. The OCNA row
            // supplies the CNAE expected for branch 2.
            _programa.Sql(@"UPDATE ""SBO_TaxOne"".""Entidade"" SET ""CompanyDb"" = 'SBODEMOBR', ""BusinessPlaceId"" = 1 WHERE ""ID"" = 7;
SET search_path TO ""SBODEMOBR"";
INSERT INTO ""OCNA"" (""AbsId"", ""CNAECode"") VALUES (5, '4744-0/01');
INSERT INTO ""OBPL"" (""BPLId"", ""BPLName"", ""AliasName"", ""Disabled"", ""TaxIdNum"", ""TaxIdNum2"", ""AddtnlId"", ""Country"", ""State"", ""County"", ""ZipCode"", ""Street"", ""StreetNo"", ""DflTaxCode"") VALUES
  (1, 'MATRIZ', 'MATRIZ', 'N', '11.222.333/0001-81', '110042490114', '', 'BR', 'SP', '3550308', '01001000', 'Rua A', '1', ''),
  (2, 'FILIAL CAMPINAS LTDA', 'CAMPINAS', 'N', '11.222.333/0002-62', '244123456119', '778899', 'BR', 'SP', '3509502', '13010000', 'Rua B', '20', '5'),
  (3, 'FILIAL FECHADA', 'FECHADA', 'Y', '11.222.333/0003-43', '', '', 'BR', 'SP', '3550308', '', '', '', '');");

            string Executar() => Tarefas.Todas.Single(t => t.Nome == "Entidades - cadastro pelas filiais do SAP")
                .Executar(new Execucao { Entidade = "7", Inicio = new DateTime(2024, 1, 1), Fim = new DateTime(2024, 1, 31), Pasta = "." });

            var saida = Executar();
            var nova = DBTaxOne.GetAll<Entidades.Entidade>().Single(e => e.CompanyDb == "SBODEMOBR" && e.BusinessPlaceId == 2);

            Assert.Equal($"Entidade {nova.ID}: filial 2 FILIAL CAMPINAS LTDA, CNPJ 11.222.333/0002-62, IE 244123456119, município 3509502-SP, CNAE 4744-0/01", saida);
            Assert.Equal(("CAMPINAS", "778899", "13010000", "Rua B", "20"), (nova.NomeFantasia, nova.IM, nova.CEP, nova.Endereco, nova.Numero));
            // Branch 2 is an entity after the first run, so a second run registers nothing and
            // returns an empty string.
            Assert.Equal("", Executar());
        }

        [Fact]
        public void O_acompanhamento_das_NFS_e_lista_as_notas_da_entidade_com_o_documento_do_sap_lancado_no_periodo()
        {
            // Two Doc rows for entity 7, created 20/01 and 05/02/2024, each match an OINV with the
            // same DocEntry. Only the January one falls inside the period run below.
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""Doc"" (""BatchId"", ""EntityId"", ""DocType"", ""DocEntry"", ""NumRPS"", ""StatusId"", ""IsText"", ""CreateDate"") VALUES
  (901, 7, 13, 31, 77, 2, 0, '2024-01-20'), (902, 7, 13, 32, 78, 2, 0, '2024-02-05');
SET search_path TO ""SBODEMOBR"";
INSERT INTO ""OINV"" (""DocEntry"", ""DocNum"", ""ObjType"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""CardCode"", ""CardName"", ""DocTotal"", ""Serial"") VALUES
  (31, 31, '13', 'N', '2024-01-20', '2024-01-20', 'C001', 'CLIENTE ALFA', 1500, 501), (32, 32, '13', 'N', '2024-02-05', '2024-02-05', 'C001', 'CLIENTE ALFA', 800, 502);
INSERT INTO ""INV12"" (""DocEntry"", ""ObjType"", ""TaxId0"", ""State"") VALUES (31, '13', '11.222.333/0001-81', 'SP'), (32, '13', '11.222.333/0001-81', 'SP');");

            var saida = Tarefas.Todas.Single(t => t.Nome == "NFS-e - acompanhamento das notas do período")
                .Executar(new Execucao { Entidade = "7", Inicio = new DateTime(2024, 1, 1), Fim = new DateTime(2024, 1, 31), Pasta = "." });

            // 77 is NumRPS, 31 the DocEntry, 501 the invoice Serial and situação 2 the Doc
            // StatusId; the February document is absent.
            Assert.Equal($"RPS 77 do documento 31 (nota 501) de CLIENTE ALFA: {1500m:N2}, CNPJ 11.222.333/0001-81, situação 2", saida);
        }

        [Fact]
        public void A_consulta_do_cnpj_da_a_entidade_e_os_socios_da_receita_e_o_cnpj_que_a_receita_nao_tem_e_invalido()
        {
            // The fresh folder holds one JSON file named by the digits of 11.222.333/0001-81. No
            // file exists for the second CNPJ, which makes it the not-found case.
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            File.WriteAllText(Path.Combine(pasta, "11222333000181.json"), @"{""cnpj"":""11222333000181"",""razao_social"":""COMERCIO ALFA LTDA"",""nome_fantasia"":"""",""uf"":""SP"",
""bairro"":""CENTRO"",""cep"":""01001000"",""logradouro"":""RUA DAS FLORES"",""complemento"":""SALA 2"",""ddd_telefone_1"":""1133334444"",""email"":null,
""qsa"":[{""nome_socio"":""ANA SOUZA""},{""nome_socio"":""JOAO LIMA""}]}");
            var servico = new Entidades.ServicoDeCadastroDeEntiades();

            using (new BrasilApi.ServidorBrasilApi(System.Configuration.ConfigurationManager.AppSettings["EnderecoBrasilApi"], pasta))
            {
                var achada = servico.ObterEntidade(new Entidades.Assistente.CnpjDeConsulta { CNPJ = "11.222.333/0001-81" }, false, "SBODEMOBR");
                var faltante = servico.ObterEntidade(new Entidades.Assistente.CnpjDeConsulta { CNPJ = "99.888.777/0001-66" }, false, "SBODEMOBR");

                // nome_fantasia is empty in the JSON, so NomeFantasia is expected to take
                // razao_social. CompanyDb is the one passed to ObterEntidade.
                Assert.Equal(("Válida", "COMERCIO ALFA LTDA", "COMERCIO ALFA LTDA", "SP", "RUA DAS FLORES", "SBODEMOBR"),
                    (achada.Situacao, achada.Entidade.RazaoSocial, achada.NomeFantasia, achada.Entidade.UF, achada.Entidade.Endereco, achada.Entidade.CompanyDb));
                Assert.Equal(new[] { "ANA SOUZA", "JOAO LIMA" }, achada.Responsaveis.Select(r => r.Nome));
                // An unknown CNPJ does not throw; it yields situação Inválida with this message.
                Assert.Equal(("Inválida", "Empresa não encotrada"), (faltante.Situacao, faltante.Mensagem));
            }
        }
    }
}
