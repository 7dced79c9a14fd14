/*
 * Tests the closing of tax assessment periods in two ways. End-to-end tests run the closing,
 * GIA-ST and SPED Fiscal tasks from Tarefas.Todas against a seeded test database. Unit tests check
 * two service methods against an in-memory ApuracaoStore built by Store and Ajuste. The end-to-end
 * tests share the process-wide Connection.Instance, so each saves its ConnectionParameter first
 * and restores it in finally. Order matters: Inicio.Conectar must succeed before servidor.Sql
 * seeds the company and SBO_TaxOne tables, and the closing must run before the summaries are read
 * or the file tasks run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GaldeZa.DI.Apuracao;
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
    /// <summary>
    /// xUnit never runs tests in the same collection in parallel with each other. These tests need
    /// that because they swap the shared Connection.Instance.ConnectionParameter.
    /// </summary>
    [Collection("Connection")]
    public class ApuracaoTests
    {
        /// <summary>
        /// Builds a March 2026 store for entity 1 and tax 10, whose Tipo is ICMS. Adjustment code
        /// 001 belongs to group 5 and 002 to group 2, and only 001 has per-UF Sefaz codes, for SP
        /// and PE. The params array becomes the period's adjustment movements, so Store() with no
        /// arguments has none.
        /// </summary>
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

        /// <summary>
        /// The tax defaults to 10, the store's ImpostoId, so a movement falls outside the tax
        /// filter only when another value is passed explicitly.
        /// </summary>
        private static AjusteApuracaoMovimento Ajuste(string codigo, decimal valor, DateTime data, int imposto = 10) =>
            new AjusteApuracaoMovimento { AjusteApuracao = codigo, Valor = valor, DataDocumento = data, Imposto = imposto };

        [Fact]
        public void A_tarefa_de_encerramento_chama_o_servico_pelo_banco_e_mostra_o_erro_de_conexao()
        {
            // Saved so the finally block can put the connection back for later tests in the
            // collection.
            var anterior = Connection.Instance.ConnectionParameter;
            Connection.Instance.ConnectionParameter = new ConnectionParameter { DbServerType = DbServerType.SqlServer2008, Server = "127.0.0.1,1", Database = "SBO_TaxOne", UserName = "sa", DBPassword = "x" };
            try
            {
                // Tasks are found by display name, and Single throws if the name changes or
                // appears twice.
                var tarefa = Tarefas.Todas.Single(t => t.Nome == "Apuração de impostos (encerramento do período)");

                // Record.Exception returns the thrown exception instead of failing the test, or
                // null if nothing was thrown.
                var erro = Record.Exception(() => tarefa.Executar(new Execucao { Entidade = "1", Inicio = new DateTime(2026, 3, 1), Fim = new DateTime(2026, 3, 31), Pasta = "." }));

                // Accepts a connection error from any provider as a DbException subclass; a null
                // result (no error at all) fails.
                Assert.IsAssignableFrom<System.Data.Common.DbException>(erro);
            }
            finally
            {
                Connection.Instance.ConnectionParameter = anterior;
            }
        }

        /// <summary>
        /// O encerramento pela janela, no servidor HANA do substituto, em novembro: duas vendas ao RJ com ICMS-ST, uma venda cancelada e
        /// três compras de MG, uma cancelada, com o documento de cancelamento que o SAP Business One cria. O ICMS só soma as notas que
        /// valem (débitos 420,00, créditos 204,00, a recolher 216,00) e o ICMS-ST sai com o total do RJ, o estado das duas vendas, que a
        /// GIA-ST escreve.
        /// </summary>
        [Fact]
        public void O_encerramento_deixa_fora_as_notas_canceladas_e_apura_o_ICMS_ST_por_UF()
        {
            var anterior = Connection.Instance.ConnectionParameter;
            // Each run gets a new temp folder named by a GUID, so written files cannot collide
            // with other runs; finally deletes it recursively.
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                using (var servidor = new PostgresDeTeste())
                {
                    servidor.EmpresaSap("SBODEMOBR");
                    // The configuration says Hana but points at the test server's address.
                    // Conectar must return null here before any seeding; any other result fails
                    // the test.
                    Assert.Null(Inicio.Conectar(new Configuracoes { ServerType = "Hana", Server = servidor.Servidor(), UserName = PostgresDeTeste.Usuario, Password = PostgresDeTeste.Senha, DataBase = "SBO_TaxOne", CompanyDb = "SBODEMOBR" }));
                    // StaType 10 maps through OSTT and ONFT to ICMS, and 13 to ICMS-ST. Sales 1
                    // and 2 (CANCELED N) give ICMS 240 + 180 = 420 on bases 2000 + 1500 = 3500,
                    // plus ICMS-ST 228 + 171 = 399, both to RJ; sale 3 (Y) must be ignored.
                    // Purchases 1 and 2 give credit 120 + 84 = 204 on 1000 + 700 = 1700. Purchase
                    // 3 (Y) and its cancel document 4 (C) must both be dropped, which leaves 216
                    // to pay. Imposto 2 has Tipo 3, the ICMS-ST type.
                    servidor.Sql(@"SET search_path TO ""SBODEMOBR"";
INSERT INTO ""ONFT"" (""AbsId"", ""Code"") VALUES (1, 'ICMS'), (4, 'ICMS-ST');
INSERT INTO ""OSTT"" (""AbsId"", ""Name"", ""NfTaxId"") VALUES (10, 'ICMS', 1), (13, 'ICMS-ST', 4);
INSERT INTO ""ONFM"" (""AbsEntry"", ""NfmCode"") VALUES (39, '55');
INSERT INTO ""OCRY"" (""Code"", ""Name"") VALUES ('BR', 'Brasil');
INSERT INTO ""OCNT"" (""AbsId"", ""Name"", ""State"", ""Country"") VALUES (1, 'São Paulo', 'SP', 'BR'), (2, 'Rio de Janeiro', 'RJ', 'BR'), (3, 'Belo Horizonte', 'MG', 'BR');
INSERT INTO ""OINV"" (""DocEntry"", ""ObjType"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""CardCode"", ""Serial"", ""Model"", ""BPLId"") VALUES
  (1, '13', 'N', '2026-11-05', '2026-11-05', 'C001', 101, 39, 1), (2, '13', 'N', '2026-11-12', '2026-11-12', 'C001', 102, 39, 1), (3, '13', 'Y', '2026-11-20', '2026-11-20', 'C002', 103, 39, 1);
INSERT INTO ""INV1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Quantity"", ""Price"", ""LineTotal"", ""CFOPCode"", ""CSTCode"") VALUES
  (1, 0, '13', 'A001', 10, 200, 2000, '6403', '010'), (2, 0, '13', 'A001', 10, 150, 1500, '6403', '010'), (3, 0, '13', 'A001', 4, 130, 520, '5102', '000');
INSERT INTO ""INV4"" (""DocEntry"", ""LineNum"", ""ObjType"", ""StaType"", ""BaseSum"", ""TaxRate"", ""TaxSum"") VALUES
  (1, 0, '13', 10, 2000, 12, 240), (1, 0, '13', 13, 2600, 18, 228), (2, 0, '13', 10, 1500, 12, 180), (2, 0, '13', 13, 1950, 18, 171), (3, 0, '13', 10, 520, 18, 93.6);
INSERT INTO ""INV12"" (""DocEntry"", ""ObjType"", ""StateB"") VALUES (1, '13', 'RJ'), (2, '13', 'RJ'), (3, '13', 'SP');
INSERT INTO ""OPCH"" (""DocEntry"", ""ObjType"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""CardCode"", ""Serial"", ""Model"", ""BPLId"") VALUES
  (1, '18', 'N', '2026-11-03', '2026-11-03', 'F001', 550, 39, 1), (2, '18', 'N', '2026-11-08', '2026-11-08', 'F001', 551, 39, 1),
  (3, '18', 'Y', '2026-11-10', '2026-11-10', 'F001', 552, 39, 1), (4, '18', 'C', '2026-11-15', '2026-11-15', 'F001', 552, 39, 1);
INSERT INTO ""PCH1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Quantity"", ""Price"", ""LineTotal"", ""CFOPCode"", ""CSTCode"") VALUES
  (1, 0, '18', 'A001', 10, 100, 1000, '2102', '000'), (2, 0, '18', 'A001', 7, 100, 700, '2102', '000'), (3, 0, '18', 'A001', 5, 100, 500, '2102', '000'), (4, 0, '18', 'A001', 5, 100, 500, '2102', '000');
INSERT INTO ""PCH4"" (""DocEntry"", ""LineNum"", ""ObjType"", ""StaType"", ""BaseSum"", ""TaxRate"", ""TaxSum"") VALUES
  (1, 0, '18', 10, 1000, 12, 120), (2, 0, '18', 10, 700, 12, 84), (3, 0, '18', 10, 500, 12, 60), (4, 0, '18', 10, 500, 12, 60);
INSERT INTO ""PCH12"" (""DocEntry"", ""ObjType"", ""StateB"") VALUES (1, '18', 'MG'), (2, '18', 'MG'), (3, '18', 'MG'), (4, '18', 'MG');
SET search_path TO ""SBO_TaxOne"";
INSERT INTO ""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"", ""UF"", ""CompanyDb"", ""BusinessPlaceId"", ""MatrizConsolidadora"") VALUES (1, 'EMPRESA', '12345678000195', 'SP', 'SBODEMOBR', 1, 1);
INSERT INTO ""EntidadeSubstitutoTributario"" (""Entidade"", ""UF"", ""IE"") VALUES (1, 'RJ', '77889900');
INSERT INTO ""Responsavel"" (""ID"", ""Nome"", ""CPF"", ""Cargo"") VALUES (1, 'Contador', '12345678909', 900);
INSERT INTO ""EntidadeResponsavel"" (""Entidade"", ""Responsavel"") VALUES (1, 1);
INSERT INTO ""GiaStSetting"" (""EntidadeId"", ""DataInicial"", ""DataFinal"", ""DataReferencia"", ""TipoGiaId"") VALUES (1, '2026-11-01', '2026-11-30', '2026-11-30', 0);
INSERT INTO ""Imposto"" (""ID"", ""Tipo"", ""Descricao"") VALUES (1, 1, 'ICMS'), (2, 3, 'ICMS-ST');
INSERT INTO ""ApuracaoPeriodo"" (""ID"", ""Entidade"", ""Imposto"", ""DataInicial"", ""DataFinal"", ""Status"") VALUES (1, 1, 1, '2026-11-01', '2026-11-30', 1), (2, 1, 2, '2026-11-01', '2026-11-30', 1);");

                    // Closes November for entity 1. The return value is not checked here; only the
                    // summaries the closing writes are.
                    Tarefas.Todas.Single(t => t.Nome == "Apuração de impostos (encerramento do período)").Executar(new Execucao { Entidade = "1", Inicio = new DateTime(2026, 11, 1), Fim = new DateTime(2026, 11, 30), Pasta = "." });

                    // Reads the summaries back from the database. Single below requires exactly
                    // one ICMS row.
                    var resumos = DBTaxOne.GetAll<ApuracaoPeriodoResumo>();
                    var icms = resumos.Single(r => r.Imposto == 1);
                    // The tuple checks all five ICMS figures at once. If the canceled sale slipped
                    // in, the sales side would read 4020 and 513.6. If purchase 3 and its cancel
                    // document slipped in, the purchase side would read 2700 and 324.
                    Assert.Equal((3500m, 420m, 1700m, 204m, 216m), (icms.BaseCalculoSaidas, icms.ValorDebitoMovFiscal, icms.BaseCalculoEntradas, icms.ValorCreditoMovFiscal, icms.ValorImpostoRecolher));
                    // ICMS-ST must produce exactly one row, for RJ, the StateB of both sales, with
                    // debit and amount to pay both 399.
                    Assert.Equal(new[] { "RJ/399/399" }, resumos.Where(r => r.Imposto == 2).Select(r => $"{r.UF}/{r.ValorDebitoMovFiscal:0.##}/{r.ValorImpostoRecolher:0.##}"));

                    // A GIA-ST do período lê o total do RJ (imposto do tipo 3, o código do ICMS-ST) e o escreve no registro A0 da IE de substituto.
                    var giaSt = File.ReadAllText(Tarefas.Todas.Single(t => t.Nome == "GIA-ST").Executar(new Execucao { Entidade = "1", Inicio = new DateTime(2026, 11, 1), Fim = new DateTime(2026, 11, 30), Pasta = pasta }));
                    // The header must carry the substitute IE 77889900 from
                    // EntidadeSubstitutoTributario and the date 20261130. It must end in 39900,
                    // the RJ total of 399,00 zero-padded and without a decimal separator.
                    Assert.Matches(@"^A0GST\d{8}77889900 +NN2026113000000000000039900", giaSt);
                    // RJ must also appear in the file as text.
                    Assert.Contains("RJ", giaSt);
                }
            }
            finally
            {
                // Restored even when seeding or an assertion throws.
                Connection.Instance.ConnectionParameter = anterior;
                // The true argument also removes the GIA-ST file written inside the folder.
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>
        /// O encerramento pela janela em novembro, numa entidade de MG com os períodos do ICMS, do DIFAL (tipo 7) e do FCP (tipo 9): duas vendas
        /// interestaduais a consumidor, ao SP e ao RJ, com o DIFAL e o FCP da UF de destino nas linhas, e uma venda interna. O ICMS fecha o DIFAL
        /// e o FCP com ele, um total por UF de destino, que o SPED Fiscal escreve; a entidade de PE, com uma nota sem código de informação adicional e uma da subapuração 4 do PRODEPE, também encerra o ICMS.
        /// </summary>
        [Fact]
        public void O_encerramento_do_ICMS_fecha_o_DIFAL_e_o_FCP_por_UF_e_roda_para_PE()
        {
            var anterior = Connection.Instance.ConnectionParameter;
            // A separate temp folder receives the SPED file and is deleted in finally.
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                using (var servidor = new PostgresDeTeste())
                {
                    servidor.EmpresaSap("SBODEMOBR");
                    Assert.Null(Inicio.Conectar(new Configuracoes { ServerType = "Hana", Server = servidor.Servidor(), UserName = PostgresDeTeste.Usuario, Password = PostgresDeTeste.Senha, DataBase = "SBO_TaxOne", CompanyDb = "SBODEMOBR" }));
                    // StaType 10 is ICMS, 16 is DIFAL (ICMS-UFDest) and 17 is FCP (FCP-UFDest).
                    // Entity 1 owns business place 1. Its sales 1 (to SP) and 2 (to RJ) carry
                    // DIFAL 60 and 160 and FCP 20 and 40, and with sale 3 their ICMS totals 120 +
                    // 240 + 90 = 450. Entity 2 (PE) owns place 2, where sales 4 and 5 give ICMS
                    // 144 + 120 = 264; only sale 5 has an additional-information code. Imposto 3
                    // has Tipo 7 and Imposto 4 has Tipo 9. Period 4 is entity 2's only period.
                    servidor.Sql(@"SET search_path TO ""SBODEMOBR"";
INSERT INTO ""ONFT"" (""AbsId"", ""Code"") VALUES (1, 'ICMS'), (7, 'ICMS-UFDest'), (8, 'FCP-UFDest');
INSERT INTO ""OSTT"" (""AbsId"", ""Name"", ""NfTaxId"") VALUES (10, 'ICMS', 1), (16, 'ICMS DIFAL', 7), (17, 'FCP DIFAL', 8);
INSERT INTO ""ONFM"" (""AbsEntry"", ""NfmCode"") VALUES (39, '55');
INSERT INTO ""OCRY"" (""Code"", ""Name"") VALUES ('BR', 'Brasil');
INSERT INTO ""OCNT"" (""AbsId"", ""Name"", ""State"", ""Country"") VALUES (1, 'São Paulo', 'SP', 'BR'), (2, 'Rio de Janeiro', 'RJ', 'BR'), (3, 'Belo Horizonte', 'MG', 'BR'), (4, 'Recife', 'PE', 'BR');
INSERT INTO ""OINV"" (""DocEntry"", ""ObjType"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""CardCode"", ""Serial"", ""Model"", ""BPLId"") VALUES
  (1, '13', 'N', '2026-11-05', '2026-11-05', 'C001', 101, 39, 1), (2, '13', 'N', '2026-11-12', '2026-11-12', 'C002', 102, 39, 1), (3, '13', 'N', '2026-11-20', '2026-11-20', 'C003', 103, 39, 1),
  (4, '13', 'N', '2026-11-10', '2026-11-10', 'C004', 201, 39, 2);
INSERT INTO ""OINV"" (""DocEntry"", ""ObjType"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""CardCode"", ""Serial"", ""Model"", ""BPLId"", ""U_TX_CodInfAdic"") VALUES (5, '13', 'N', '2026-11-15', '2026-11-15', 'C004', 202, 39, 2, 'PE010402');
INSERT INTO ""INV1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Quantity"", ""Price"", ""LineTotal"", ""CFOPCode"", ""CSTCode"") VALUES
  (1, 0, '13', 'A001', 10, 100, 1000, '6108', '000'), (2, 0, '13', 'A001', 20, 100, 2000, '6108', '000'), (3, 0, '13', 'A001', 5, 100, 500, '5102', '000'), (4, 0, '13', 'A001', 8, 100, 800, '5102', '000'),
  (5, 0, '13', 'A001', 10, 100, 1000, '5102', '000');
INSERT INTO ""INV4"" (""DocEntry"", ""LineNum"", ""ObjType"", ""StaType"", ""BaseSum"", ""TaxRate"", ""TaxSum"") VALUES
  (1, 0, '13', 10, 1000, 12, 120), (1, 0, '13', 16, 1000, 6, 60), (1, 0, '13', 17, 1000, 2, 20),
  (2, 0, '13', 10, 2000, 12, 240), (2, 0, '13', 16, 2000, 8, 160), (2, 0, '13', 17, 2000, 2, 40), (3, 0, '13', 10, 500, 18, 90), (4, 0, '13', 10, 800, 18, 144), (5, 0, '13', 10, 1000, 12, 120);
INSERT INTO ""INV12"" (""DocEntry"", ""ObjType"", ""TaxId4"", ""StateB"", ""StateS"") VALUES (1, '13', '12345678909', 'SP', 'SP'), (2, '13', '98765432100', 'RJ', 'RJ'), (3, '13', NULL, 'MG', 'MG'), (4, '13', NULL, 'PE', 'PE'), (5, '13', NULL, 'PE', 'PE');
SET search_path TO ""SBO_TaxOne"";
INSERT INTO ""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"", ""UF"", ""CompanyDb"", ""BusinessPlaceId"", ""MatrizConsolidadora"") VALUES
  (1, 'EMPRESA MG', '12345678000195', 'MG', 'SBODEMOBR', 1, 1), (2, 'EMPRESA PE', '12345678000276', 'PE', 'SBODEMOBR', 2, 2);
UPDATE ""Entidade"" SET ""ApurarGIAFApuracaoICMS"" = 1, ""AplicarCreditoPresumidoPRODEPE"" = 1, ""Aliquota1960"" = 75 WHERE ""ID"" = 2;
INSERT INTO ""Imposto"" (""ID"", ""Tipo"", ""Descricao"") VALUES (1, 1, 'ICMS'), (3, 7, 'ICMS DIFAL'), (4, 9, 'FCP');
INSERT INTO ""ApuracaoPeriodo"" (""ID"", ""Entidade"", ""Imposto"", ""DataInicial"", ""DataFinal"", ""Status"") VALUES
  (1, 1, 3, '2026-11-01', '2026-11-30', 1), (2, 1, 1, '2026-11-01', '2026-11-30', 1), (3, 1, 4, '2026-11-01', '2026-11-30', 1), (4, 2, 1, '2026-11-01', '2026-11-30', 1);
INSERT INTO ""Responsavel"" (""ID"", ""Nome"", ""CPF"", ""Cargo"") VALUES (1, 'Contador', '12345678909', 900);
INSERT INTO ""EntidadeResponsavel"" (""Entidade"", ""Responsavel"") VALUES (1, 1);
INSERT INTO ""SpedFiscalSetting"" (""Id"", ""EntidadeId"", ""DataInicial"", ""DataFinal"", ""FinalidadeArquivoId"", ""PerfilId"", ""BlocoH"", ""BlocoK"", ""BlocoG"", ""BlocoB"") VALUES (1, 1, '2026-11-01', '2026-11-30', 0, 0, 0, 0, 0, 0);");
                    var encerramento = Tarefas.Todas.Single(t => t.Nome == "Apuração de impostos (encerramento do período)");

                    // The closing returns a message naming the periods it closed. For entity 1
                    // these are 1, 2 and 3 in ID order; period 4 belongs to entity 2 and is not
                    // listed.
                    Assert.Equal("Períodos de apuração: 1 (Fechado), 2 (Fechado), 3 (Fechado)", encerramento.Executar(new Execucao { Entidade = "1", Inicio = new DateTime(2026, 11, 1), Fim = new DateTime(2026, 11, 30), Pasta = "." }));
                    var resumos = DBTaxOne.GetAll<ApuracaoPeriodoResumo>();
                    // No purchases are seeded, so the amount to pay equals the debit of 450.
                    Assert.Equal((450m, 450m), (resumos.Single(r => r.Imposto == 1).ValorDebitoMovFiscal, resumos.Single(r => r.Imposto == 1).ValorImpostoRecolher));
                    // Only rows with a positive debit are compared, which leaves one row per
                    // destination UF for DIFAL (3) and FCP (4). Sorting the strings makes the
                    // check independent of row order.
                    Assert.Equal(new[] { "3/RJ/160/160", "3/SP/60/60", "4/RJ/40/40", "4/SP/20/20" }, resumos.Where(r => r.Imposto != 1 && r.ValorDebitoMovFiscal > 0)
                        .Select(r => $"{r.Imposto}/{r.UF}/{r.ValorDebitoMovFiscal:0.##}/{r.ValorImpostoRecolher:0.##}").OrderBy(r => r));

                    // O SPED Fiscal escreve o C101 das duas notas e o E300/E310 de cada UF de destino com o DIFAL e o FCP apurados, e o G110 do encerramento fechado do CIAP do mês.
                    servidor.Sql(@"SET search_path TO ""SBO_TaxOne""; UPDATE ""SpedFiscalSetting"" SET ""BlocoG"" = 1;
INSERT INTO ""CiapEncerramento"" (""EntidadeId"", ""DataRefIn"", ""DataReffn"", ""EncerramentoStatusId"") VALUES (1, '2026-11-01', '2026-11-30', 1);
INSERT INTO ""CiapEncerramentoDetalhe"" (""CiapEncerramentoId"", ""CodBem"", ""ValorPrevistoApropriacao"") SELECT ""Id"", 'MAQ01', 100 FROM ""CiapEncerramento"";");
                    // The SPED task returns the path of the file it writes into pasta. The update
                    // and CIAP rows just before switch block G on and give it a closed November
                    // CIAP closing with one asset.
                    var sped = File.ReadAllLines(Tarefas.Todas.Single(t => t.Nome == "SPED Fiscal (EFD ICMS/IPI)").Executar(new Execucao { Entidade = "1", Inicio = new DateTime(2026, 11, 1), Fim = new DateTime(2026, 11, 30), Pasta = pasta }));
                    // One C101 per interstate sale, in document order. The values follow the SPED
                    // layout: FCP for the destination UF, ICMS for the destination UF, then ICMS
                    // for the sender UF, which is zero here.
                    Assert.Equal(new[] { "|C101|20,00|60,00|0,00|", "|C101|40,00|160,00|0,00|" }, sped.Where(l => l.StartsWith("|C101|")));
                    // SkipWhile starts at the RJ E300, and each E300 is cut to its first nine
                    // characters, "|E300|XX|", so its trailing period dates are not compared. RJ
                    // comes before SP. Each E310 repeats that UF's DIFAL total (160 or 60) in its
                    // debit, balance and payable columns, and its FCP total (40 or 20) in the FCP
                    // columns.
                    Assert.Equal(new[] { "|E300|RJ|", "|E310|1|0,00|160,00|0,00|0,00|0,00|160,00|0,00|160,00|0,00|0,00|0,00|40,00|0,00|0,00|0,00|40,00|0,00|40,00|0,00|0,00|",
                        "|E300|SP|", "|E310|1|0,00|60,00|0,00|0,00|0,00|60,00|0,00|60,00|0,00|0,00|0,00|20,00|0,00|0,00|0,00|20,00|0,00|20,00|0,00|0,00|" },
                        sped.SkipWhile(l => !l.StartsWith("|E300|RJ|")).Where(l => l.StartsWith("|E300|") || l.StartsWith("|E310|")).Select(l => l.StartsWith("|E300|") ? l.Substring(0, 9) : l));
                    // G110 opens with the period dates in ddMMyyyy form, 01112026 to 30112026,
                    // matching the November CIAP closing seeded above.
                    Assert.Contains(sped, l => l.StartsWith("|G110|01112026|30112026|"));

                    // Running the closing for entity 2 closes only that entity's period, 4.
                    Assert.Equal("Períodos de apuração: 4 (Fechado)", encerramento.Executar(new Execucao { Entidade = "2", Inicio = new DateTime(2026, 11, 1), Fim = new DateTime(2026, 11, 30), Pasta = "." }));
                    // 264 is 144 + 120, the ICMS of sales 4 and 5. The presumed credit checked
                    // next works out to 75% of 120 = 90, where 120 is the ICMS of sale 5 alone,
                    // the note that carries the additional-information code.
                    Assert.Equal(264m, DBTaxOne.GetAll<ApuracaoPeriodoResumo>().Single(r => r.PeriodoApuracao == 4).ValorImpostoRecolher);
                    // A GIAF 1 (1960) da subapuração 4 do PRODEPE: o crédito presumido é a alíquota da entidade (75%) sobre o saldo devedor da faixa incentivada.
                    Assert.Equal(90m, DBTaxOne.GetAll<GaldeZa.DI.SpedFiscal.SpedFiscalGIAF.SpedFiscal1960>().Single().CreditoPresumido);
                }
            }
            finally
            {
                Connection.Instance.ConnectionParameter = anterior;
                // Removes the SPED file along with the folder.
                Directory.Delete(pasta, true);
            }
        }

        [Fact]
        public void O_codigo_da_Sefaz_de_um_ajuste_e_o_da_UF_do_estabelecimento()
        {
            // The store has no movements, so only the per-UF adjustment rows affect the lookup.
            var store = Store();

            // The lookup must match both the adjustment code and the UF: 001 with SP gives
            // SP000207.
            Assert.Equal("SP000207", ServicoDeEncerramentoApuracaoPeriodo.ObterCodigoSefazConformeCodAjusteEUf(store, "001", "SP"));
            // The same code with PE selects the other row.
            Assert.Equal("PE050001", ServicoDeEncerramentoApuracaoPeriodo.ObterCodigoSefazConformeCodAjusteEUf(store, "001", "PE"));
            // For a UF with no row the method returns string.Empty, not null.
            Assert.Equal(string.Empty, ServicoDeEncerramentoApuracaoPeriodo.ObterCodigoSefazConformeCodAjusteEUf(store, "001", "RJ"));
        }

        [Fact]
        public void O_total_de_um_codigo_de_ajuste_soma_so_o_grupo_o_imposto_e_as_datas_do_periodo()
        {
            // For code 001 in group 5, only 100 (5 March) and 50.25 (31 March, the last day)
            // count, so DataFinal is inclusive. The 999 on 1 April is after the period, the 999
            // with tax 11 differs from ImpostoId 10, and the 999 under code 002 has another code,
            // so the total is 150.25. Any excluded row slipping in would add 999.
            var store = Store(
                Ajuste("001", 100m, new DateTime(2026, 3, 5)),
                Ajuste("001", 50.25m, new DateTime(2026, 3, 31)),
                Ajuste("001", 999m, new DateTime(2026, 4, 1)),
                Ajuste("001", 999m, new DateTime(2026, 3, 10), imposto: 11),
                Ajuste("002", 999m, new DateTime(2026, 3, 10)));
            // Only CodAjusteId is set, and it supplies the adjustment code whose movements are
            // summed.
            var configuracao = new MovimentoAjusteVinculado { CodAjusteId = "001" };
            var servico = new ServicoGeracaoAjusteApuracao();

            // Group 5 is the group that AjusteDaApuracao gives code 001.
            Assert.Equal(150.25m, servico.ObterTotalAjustesApuracaoPorGrupoECodigoAjuste("5", configuracao, store));
            // Asking for group 2 with code 001 gives 0 rather than an error, since 001 is listed
            // in group 5.
            Assert.Equal(0m, servico.ObterTotalAjustesApuracaoPorGrupoECodigoAjuste("2", configuracao, store));
        }
    }
}
