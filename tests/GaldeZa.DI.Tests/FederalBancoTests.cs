using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GaldeZa.Comum.Email;
using GaldeZa.Comum.Email.Modelo;
using GaldeZa.Comum.Email.ProvedoresOAuth2;
using GaldeZa.UI;
using Xunit;

namespace GaldeZa.DI.Tests
{
    /// <summary>As importações e os serviços federais pela lista de tarefas da janela, com o banco num PostgreSQL e os servidores de e-mail substitutos.</summary>
    [Collection("Connection")]
    public class FederalBancoTests : IClassFixture<ProgramaConectado>, IClassFixture<ServidoresDeEmailFixture>
    {
        private readonly ProgramaConectado _programa;
        private readonly ServidoresDeEmailFixture _email;

        public FederalBancoTests(ProgramaConectado programa, ServidoresDeEmailFixture email)
        {
            _programa = programa;
            _email = email;
        }

        private static string Executar(string tarefa, string pasta, string entidade = "7", int mes = 1) =>
            Tarefas.Todas.Single(t => t.Nome == tarefa).Executar(new Execucao { Entidade = entidade, Inicio = new DateTime(2024, mes, 1), Fim = new DateTime(2024, mes, 1).AddMonths(1).AddDays(-1), Pasta = pasta });

        /// <summary>Uma planilha com uma folha por nome, a primeira linha de cada uma com os títulos.</summary>
        private static string Planilha(Dictionary<string, string[][]> folhas)
        {
            var arquivo = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            using (var planilha = new OfficeOpenXml.ExcelPackage(new FileInfo(arquivo)))
            {
                foreach (var folha in folhas)
                {
                    var celulas = planilha.Workbook.Worksheets.Add(folha.Key).Cells;
                    for (var l = 0; l < folha.Value.Length; l++)
                        for (var c = 0; c < folha.Value[l].Length; c++)
                            celulas[l + 1, c + 1].Value = folha.Value[l][c];
                }
                planilha.Save();
            }
            return arquivo;
        }

        /// <summary>A suspensão da planilha é gravada com o seu débito suspenso, com os centavos, ligado pelo número que a suspensão recebe no banco.</summary>
        [Fact]
        public void DctfSuspensoesDaPlanilhaSaoGravadasComOsDebitos()
        {
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""DeclaracaoDebitoCreditoSetting"" (""EntidadeId"", ""DataInicial"", ""DataFinal"") VALUES (7, '2024-01-01', '2024-01-31');");
            var arquivo = Planilha(new Dictionary<string, string[][]>
            {
                ["Lista de Suspensões"] = new[]
                {
                    new[] { "IdDebito", "Nº", "Entidade", "Descrição da Entidade", "Tipo da Suspensão", "Motivo da Suspensão", "Indicador de Depósito", "Número do Processo", "Indicador do Processo", "Data da decisão", "Código de Identificação da Vara", "Código Município" },
                    new[] { "15", "900", "7", "INDUSTRIA PERNAMBUCANA", "1", "2", "0", "00012345620244058300", "1", "2024-01-10", "5", "2611606" }
                },
                ["Lista de Débitos Suspensos"] = new[] { new[] { "ID Suspensão", "ID Débito", "Valor Total" }, new[] { "900", "1", "2750,35" } }
            });
            try
            {
                Assert.Matches(@"^Suspensão \d+ do débito 15, processo 00012345620244058300: 2[.,]750[.,]35$", Executar("DCTF - suspensões (planilha)", arquivo));
            }
            finally
            {
                File.Delete(arquivo);
            }
        }

        /// <summary>A declaração lida do banco traz as suspensões dos seus débitos, pelo débito de cada uma, e não a suspensão cujo número é o da declaração.</summary>
        [Fact]
        public void DctfDeclaracaoLidaTrazAsSuspensoesDosSeusDebitos()
        {
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""DeclaracaoDebitoCreditoSetting"" (""Id"", ""EntidadeId"", ""DataInicial"", ""DataFinal"") VALUES (6100, 7, '2024-05-01', '2024-05-31');
INSERT INTO ""SBO_TaxOne"".""MovDctfRegistro"" (""Id"", ""DctfId"") VALUES (6116, 6100);
INSERT INTO ""SBO_TaxOne"".""ListaSuspensoes"" (""Id"", ""DebitoId"", ""NumeroProcesso"") VALUES (6100, 6199, '00099999920244058300'), (6101, 6116, '00012345620244058300');");

            Assert.Equal(new[] { "00012345620244058300" }, DBTaxOne.GetByKey<GaldeZa.DI.DCTF.Settings.DeclaracaoDebitoCreditoSetting>(6100).ListasSuspensoes.Select(s => s.NumeroProcesso));
        }

        /// <summary>As demonstrações da apuração do BACEN do período vão, em PDF, para a pasta; a DRE com o cabeçalho da entidade e a conta gravada, o balanço e o seu resumo com a conta devedora no ativo e a credora, na sua ordem, só no passivo;
        /// na DFC, o valor de cada data-base anterior fica na coluna da sua data, mesmo fora de ordem ou quando a conta não tem todas as datas.</summary>
        [Fact]
        public void DemonstracoesDoBacenVaoEmPdfParaAPasta()
        {
            _programa.Sql(@"UPDATE ""SBO_TaxOne"".""Entidade"" SET ""NomeFantasia"" = 'Banco Pernambucano' WHERE ""ID"" = 7;
INSERT INTO ""SBO_TaxOne"".""BacenApuracao"" (""Id"", ""EntidadeId"", ""CNPJ"", ""DataInicial"", ""DataFinal"") VALUES (31, 7, '11222333', '2024-01-01', '2024-01-31');
INSERT INTO ""SBO_TaxOne"".""DemonstracaoResultado"" (""BacenApuracaoId"", ""Ordem"", ""CodigoConta"", ""DescricaoConta"", ""DRValorDtBase1Apresentado"") VALUES (31, 1, '7.1.1', 'Receitas de crédito', 2500);
INSERT INTO ""SBO_TaxOne"".""BalancoPatrimonial"" (""BacenApuracaoId"", ""Ordem"", ""CodigoConta"", ""DescricaoConta"", ""NaturezaConta"") VALUES (31, 1, '1.1', 'Disponibilidades', 1), (31, 2, '4.1', 'Depósitos', 2);
INSERT INTO ""SBO_TaxOne"".""DemonstracaoDoFluxoDeCaixa"" (""Id"", ""BacenApuracaoId"", ""Ordem"", ""CodigoConta"", ""DescricaoConta"") VALUES (311, 31, 1, '1.1', 'Caixa das operações'), (312, 31, 2, '1.2', 'Caixa dos investimentos');
INSERT INTO ""SBO_TaxOne"".""DemonstracaoDoFluxoDeCaixaRelacionado"" (""DemonstracaoDoFluxoDeCaixaId"", ""BacenApuracaoId"", ""DataBase"", ""Valor"") VALUES (311, 31, '31/12/2023', 100), (311, 31, '30/06/2023', 50), (312, 31, '31/12/2023', 70);");
            var pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            try
            {
                var arquivos = Executar("BACEN - demonstrações financeiras (PDF)", pasta).Split(new[] { Environment.NewLine }, StringSplitOptions.None);

                Assert.Equal(new[] { "DRE_31.pdf", "DRA_31.pdf", "DMPL_31.pdf", "DFC_31.pdf", "BalancoPatrimonial_31.pdf", "ResumoBalancoPatrimonial_31.pdf" }, arquivos.Select(Path.GetFileName));
                Assert.All(arquivos, a => Assert.StartsWith("%PDF", File.ReadAllText(a)));
                var dre = File.ReadAllText(arquivos[0], System.Text.Encoding.GetEncoding(1252));
                Assert.Contains("NomeFantasia: BANCO PERNAMBUCANO; CNPJ: 11222333", dre);
                Assert.Contains("CodigoConta: 7.1.1; DescricaoConta: Receitas de crédito", dre);
                var dfc = File.ReadAllText(arquivos[3], System.Text.Encoding.GetEncoding(1252));
                Assert.Matches(@"CodigoConta: 1\.1;[^\n]* ValorIndividualizadoAnterior: 50(,0+)?; ValorIndividualizadoAnteriorDois: 100(,0+)?;", dfc);
                Assert.Matches(@"CodigoConta: 1\.2;[^\n]* ValorIndividualizadoAnterior: 0(,0+)?; ValorIndividualizadoAnteriorDois: 70(,0+)?;", dfc);
                var balanco = File.ReadAllText(arquivos[4], System.Text.Encoding.GetEncoding(1252));
                Assert.Matches(@"\[Ativos\]\) '\n\(CodigoConta: 1\.1; DescricaoConta: Disponibilidades;[^\n]*\n\(\[Passivos\]\) '\n\(CodigoConta: 4\.1; DescricaoConta: Depósitos; Ordem: 2;", balanco);
                var resumo = File.ReadAllText(arquivos[5], System.Text.Encoding.GetEncoding(1252));
                Assert.Matches(@"\[Ativos\]\) '\n\([^\n]*DescricaoConta: Disponibilidades;[^\n]*\n\(\[Passivos\]\) '\n\([^\n]*DescricaoConta: Depósitos;", resumo);
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>Pela data de pagamento, a Dmed importa o que os recebimentos do período aplicaram nas notas com CPF; a nota cancelada e a sem CPF ficam de fora.</summary>
        [Fact]
        public void DmedImportaPelaDataDePagamentoAsNotasComCpf()
        {
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""DmedPeriodo"" (""Id"", ""EntidadeId"", ""DataInicio"", ""DataFim"", ""FiltrarNotasDeSaidaPorDataDePagamento"") VALUES (41, 7, '2024-01-01', '2024-01-31', 1);
INSERT INTO ""SBODEMOBR"".""ONFM"" (""AbsEntry"", ""NfmCode"") VALUES (39, '55');
INSERT INTO ""SBODEMOBR"".""OINV"" (""DocEntry"", ""CANCELED"", ""DocDate"", ""CardName"", ""DocTotal"", ""Model"") VALUES (501, 'N', '2023-12-20', 'José da Silva', 300, 39), (502, 'Y', '2024-01-05', 'Ana Lima', 80, 39), (503, 'N', '2024-01-06', 'Clínica X', 90, 39);
INSERT INTO ""SBODEMOBR"".""INV12"" (""DocEntry"", ""ObjType"", ""TaxId4"") VALUES (501, '13', '987.654.321-00'), (502, '13', '111.222.333-44'), (503, '13', '');
INSERT INTO ""SBODEMOBR"".""ORCT"" (""DocEntry"", ""DocDate"", ""Canceled"") VALUES (1, '2024-01-10', 'N'), (2, '2024-02-10', 'N'), (3, '2024-01-11', 'N');
INSERT INTO ""SBODEMOBR"".""RCT2"" (""DocNum"", ""DocEntry"", ""InvType"", ""SumApplied"") VALUES (1, 501, '13', 100), (2, 501, '13', 50), (3, 502, '13', 80), (3, 503, '13', 90);");

            Assert.Equal("Nota 501: José da Silva (987.654.321-00) 100.00", Executar("Dmed - importação dos movimentos", Path.GetTempPath()).Replace(',', '.'));
        }

        /// <summary>Com o filtro das notas 55 e 99 autorizadas, a Dmed deixa de fora a nota 55 sem chave de acesso e a de outro modelo, a nota cancelada e o documento do seu cancelamento
        /// (CANCELED 'C'); pela data do documento, o valor é o total da nota.</summary>
        [Fact]
        public void DmedSoConsideraAsNotas55e99ComChaveQuandoOPeriodoPede()
        {
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"") VALUES (8, 'CLINICA FILIAL', '11222333000262');
INSERT INTO ""SBO_TaxOne"".""DmedPeriodo"" (""Id"", ""EntidadeId"", ""DataInicio"", ""DataFim"", ""FiltrarPorNotasDeSaida55e99Autorizadas"") VALUES (42, 8, '2024-03-01', '2024-03-31', 1);
INSERT INTO ""SBODEMOBR"".""ONFM"" (""AbsEntry"", ""NfmCode"") VALUES (44, '99'), (45, '01');
INSERT INTO ""SBODEMOBR"".""OINV"" (""DocEntry"", ""CANCELED"", ""DocDate"", ""CardName"", ""DocTotal"", ""Model"", ""U_ChaveAcesso"") VALUES
    (601, 'N', '2024-03-05', 'Paula Reis', 250, 44, '35240311222333000181990010000006011000006010'), (602, 'N', '2024-03-06', 'Rui Alves', 80, 44, NULL), (603, 'N', '2024-03-07', 'Ivo Melo', 60, 45, '35240311222333000181010010000006031000006030'),
    (604, 'Y', '2024-03-08', 'Lia Prado', 500, 44, '35240311222333000181990010000006041000006040'), (605, 'C', '2024-03-09', 'Lia Prado', 500, 44, '35240311222333000181990010000006041000006040');
INSERT INTO ""SBODEMOBR"".""INV12"" (""DocEntry"", ""ObjType"", ""TaxId4"") VALUES (601, '13', '222.333.444-55'), (602, '13', '333.444.555-66'), (603, '13', '444.555.666-77'), (604, '13', '555.666.777-88'), (605, '13', '555.666.777-88');");

            Assert.Equal("Nota 601: Paula Reis (222.333.444-55) 250.00", Executar("Dmed - importação dos movimentos", Path.GetTempPath(), "8", 3).Replace(',', '.'));
        }

        /// <summary>A planilha da Dmed agrupa os movimentos gravados pelo CPF: a linha do grupo com o CPF, as linhas dos documentos e, no fim, o total geral.</summary>
        [Fact]
        public void DmedExportaOsMovimentosAgrupadosPorCpf()
        {
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""DmedPeriodo"" (""Id"", ""EntidadeId"", ""DataInicio"", ""DataFim"") VALUES (43, 7, '2024-05-01', '2024-05-31');
INSERT INTO ""SBO_TaxOne"".""DmedMovimento"" (""DmedPeriodoId"", ""Cpf"", ""Nome"", ""ValorPago"", ""DocEntry"") VALUES (43, '111.222.333-44', 'Ana', 100, 701), (43, '555.666.777-88', 'Bia', 40, 702), (43, '111.222.333-44', 'Ana', 60, 703);");
            var pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            try
            {
                var arquivo = Executar("Dmed - movimentos por CPF (Excel)", pasta, mes: 5);

                using (var planilha = new OfficeOpenXml.ExcelPackage(new FileInfo(arquivo)))
                {
                    var celulas = planilha.Workbook.Worksheets["Dmed"].Cells;
                    Assert.Equal(new object[] { "Cpf", "Nome", "ValorPago", "Nº Documento" }, Enumerable.Range(1, 4).Select(c => celulas[1, c].Value));
                    Assert.StartsWith("CPF: 111.222.333-44 Valor Pago", (string)celulas[2, 1].Value);
                    Assert.Equal(new[] { 701, 703 }, new[] { 3, 4 }.Select(l => Convert.ToInt32(celulas[l, 4].Value)));
                    Assert.StartsWith("CPF: 555.666.777-88 Valor Pago", (string)celulas[5, 1].Value);
                    Assert.Equal(702, Convert.ToInt32(celulas[6, 4].Value));
                    Assert.Contains("200", ((string)celulas[7, 2].Value).Replace(".", "").Replace(",00", ""));
                }
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>O CADOC 4111 grava, por dia, os débitos menos os créditos de cada conta do plano COSIF; a conta e os dias sem movimento entram com zero.</summary>
        [Fact]
        public void Cadoc4111GravaOMovimentoDeCadaDiaNasContasDoPlanoCosif()
        {
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""Cadoc4111"" (""Id"", ""EntidadeId"", ""DataInicial"", ""DataFinal"", ""PlanoCosif"", ""UnidadeMedida"") VALUES (51, 7, '2024-01-01', '2024-01-02', '61', 0);
INSERT INTO ""SBO_TaxOne"".""PlanoContasCosif"" (""PlanoContasCosifPeriodoId"", ""ContaContabil"") VALUES (61, '1.1.1'), (61, '1.1.2');
INSERT INTO ""SBODEMOBR"".""OACT"" (""AcctCode"", ""AcctName"", ""Levels"", ""U_TX_ContaCOSIF"") VALUES ('1.1.1', 'Caixa', 5, '1.1.1.10.00-6'), ('1.1.2', 'Bancos', 5, '1.1.2.10.00-9'), ('3.1.1', 'Receitas', 5, '7.1.1.10.00-3');
INSERT INTO ""SBODEMOBR"".""JDT1"" (""TransId"", ""Line_ID"", ""Account"", ""RefDate"", ""Debit"", ""Credit"") VALUES (1, 0, '1.1.1', '2024-01-02', 100, 0), (1, 1, '3.1.1', '2024-01-02', 0, 100), (2, 0, '1.1.1', '2024-01-02', 0, 30), (2, 1, '3.1.1', '2024-01-02', 30, 0);");

            Assert.Equal(new[] { "01/01/2024 1.1.1 (1.1.1.10.00-6)  0.00", "01/01/2024 1.1.2 (1.1.2.10.00-9)  0.00", "02/01/2024 1.1.1 (1.1.1.10.00-6) D 70.00", "02/01/2024 1.1.2 (1.1.2.10.00-9)  0.00" },
                Executar("BACEN CADOC 4111 - saldos contábeis diários", Path.GetTempPath()).Replace(',', '.').Split(new[] { Environment.NewLine }, StringSplitOptions.None));
        }

        /// <summary>Os saldos da planilha do CADOC 4111 entram no dia da data inicial; a linha sem conta contábil fica de fora.</summary>
        [Fact]
        public void Cadoc4111SaldosDaPlanilhaEntramNoDia()
        {
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""Cadoc4111"" (""Id"", ""EntidadeId"", ""DataInicial"", ""DataFinal"", ""PlanoCosif"", ""UnidadeMedida"") VALUES (52, 7, '2024-06-01', '2024-06-30', '62', 0);");
            var arquivo = Planilha(new Dictionary<string, string[][]>
            {
                ["Saldos"] = new[]
                {
                    new[] { "Ordem", "Código Conta Contábil", "Descrição Conta Contábil", "Código Conta Cosif", "Valor Total da Conta", "Tipo Conta", "Tipo Remessa" },
                    new[] { "1", "1.1.1", "Caixa", "1.1.1.10.00-6", "1500", "A", "I" },
                    new[] { "2", "", "Sem conta", "1.1.2.10.00-9", "9", "A", "I" }
                }
            });
            try
            {
                Assert.Equal("1 1.1.1 (1.1.1.10.00-6) A 1.500.00", Executar("BACEN CADOC 4111 - saldos (planilha)", arquivo, mes: 6).Replace(',', '.'));
            }
            finally
            {
                File.Delete(arquivo);
            }
        }

        /// <summary>As contas da planilha do plano COSIF entram no período em vigor; depois, os vínculos da outra planilha, em contas separadas por vírgula, entram nas suas contas; uma conta fora do plano recusa a planilha, com o seu código.</summary>
        [Fact]
        public void PlanoCosifEVinculosDasPlanilhasSaoGravadosNoPeriodoEmVigor()
        {
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""PlanoContasCosifPadraoPeriodo"" (""Id"", ""EntidadeId"", ""DataVigencia"") VALUES (70, 7, '2022-01-01'), (71, 7, '2023-12-01'), (72, 7, '2024-02-01');");
            var plano = Planilha(new Dictionary<string, string[][]>
            {
                ["PlanoContasCosifPadrao"] = new[] { new[] { "Conta Contábil", "Descrição Conta Contábil", "Nível", "Conta Pai" }, new[] { "1.1.1.10.00-6", "Caixa", "5", "1.1.1.00.00-0" }, new[] { "1.1.2.10.00-9", "Bancos", "5", "1.1.2.00.00-3" } }
            });
            var vinculos = Planilha(new Dictionary<string, string[][]>
            {
                ["VinculosPlanoContas"] = new[] { new[] { "Código Conta COSIF", "Código Conta SAP" }, new[] { "1.1.1.10.00-6", "1.1.1, 1.1.9" } }
            });
            var foraDoPlano = Planilha(new Dictionary<string, string[][]>
            {
                ["VinculosPlanoContas"] = new[] { new[] { "Código Conta COSIF", "Código Conta SAP" }, new[] { "1.1.2.10.00-9", "1.1.2" }, new[] { "9.9.9.99.99-9", "3.1.1" } }
            });
            try
            {
                Assert.Equal("1.1.1.10.00-6 Caixa (nível 5, pai 1.1.1.00.00-0)" + Environment.NewLine + "1.1.2.10.00-9 Bancos (nível 5, pai 1.1.2.00.00-3)", Executar("BACEN - plano COSIF padrão (planilha)", plano));
                Assert.Equal("1.1.1.10.00-6: 1.1.1, 1.1.9", Executar("BACEN - vínculos do plano COSIF (planilha)", vinculos));
                Assert.Equal("Códigos de conta COSIF não encontrados no período selecionado: 9.9.9.99.99-9", Assert.ThrowsAny<Exception>(() => Executar("BACEN - vínculos do plano COSIF (planilha)", foraDoPlano)).Message);
            }
            finally
            {
                File.Delete(plano);
                File.Delete(vinculos);
                File.Delete(foraDoPlano);
            }
        }

        /// <summary>Notas de entrada de janeiro de 2024 com retenções na fonte: a 801 com IR (receita 170806) e PIS, a 802 cancelada com IR e o documento do seu cancelamento (804), a 803 com IR (receita 528603) lançada em fevereiro mas com o documento de janeiro.</summary>
        private void NotasComRetencoes() => _programa.Sql(@"UPDATE ""SBO_TaxOne"".""Entidade"" SET ""CompanyDb"" = 'SBODEMOBR' WHERE ""ID"" = 7;
DELETE FROM ""SBODEMOBR"".""OPCH""; DELETE FROM ""SBODEMOBR"".""PCH5""; DELETE FROM ""SBODEMOBR"".""PCH12""; DELETE FROM ""SBODEMOBR"".""OWHT""; DELETE FROM ""SBODEMOBR"".""OWTT"";
INSERT INTO ""SBODEMOBR"".""OWTT"" (""WTTypeId"", ""Name"") VALUES (1, 'IR'), (2, 'PIS');
INSERT INTO ""SBODEMOBR"".""OWHT"" (""WTCode"", ""OffClCode"", ""WTTypeId"") VALUES ('IR15', '170806', 1), ('IRPF', '528603', 1), ('PIS', '597901', 2);
INSERT INTO ""SBODEMOBR"".""OPCH"" (""DocEntry"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""CardCode"", ""CardName"", ""Serial"") VALUES
    (801, 'N', '2024-01-15', '2024-01-15', 'F01', 'Consultoria Alfa', 11), (802, 'Y', '2024-01-16', '2024-01-16', 'F01', 'Consultoria Alfa', 12), (804, 'C', '2024-01-16', '2024-01-16', 'F01', 'Consultoria Alfa', 12), (803, 'N', '2024-02-02', '2024-01-30', 'F02', 'Ana Lima', 13);
INSERT INTO ""SBODEMOBR"".""PCH12"" (""DocEntry"", ""TaxId0"", ""TaxId4"") VALUES (801, '11.222.333/0001-81', NULL), (803, NULL, '111.222.333-44');
INSERT INTO ""SBODEMOBR"".""PCH5"" (""AbsEntry"", ""WTCode"", ""TaxbleAmnt"", ""WTAmnt"") VALUES (801, 'IR15', 1000, 15), (801, 'PIS', 1000, 6.5), (802, 'IR15', 500, 7.5), (804, 'IR15', 500, 7.5), (803, 'IRPF', 2000, 30);");

        /// <summary>Pela data de lançamento do período da DIRF, a importação traz o IR retido da nota 801; a cancelada e o seu cancelamento, o PIS e a nota lançada em fevereiro ficam de fora.</summary>
        [Fact]
        public void DirfImportaOIrRetidoDasNotasDeEntradaDoPeriodo()
        {
            NotasComRetencoes();
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""DirfPeriodo"" (""Id"", ""EntidadeId"", ""DataInicio"", ""DataFim"", ""TipoData"") VALUES (81, 7, '2024-01-01', '2024-01-31', 0);");

            Assert.Equal("Nota 801: Consultoria Alfa (11.222.333/0001-81) receita 170806 em 15/01/2024; base 1.000.00; IR 15.00", Executar("DIRF - importação das retenções", Path.GetTempPath()).Replace(',', '.'));
        }

        /// <summary>Pela data do documento, a DCTF importa o débito do IRRF (grupo 02) da nota 803, com vencimento no dia 20 do mês seguinte; a partir de 2024, ficam de fora a receita
        /// 1708/06, fora de vigência, e a retenção do PIS (grupo 11).</summary>
        [Fact]
        public void DctfImportaOsDebitosDoIrrfRetidoPelaDataDoDocumento()
        {
            NotasComRetencoes();
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""DeclaracaoDebitoCreditoSetting"" (""EntidadeId"", ""DataInicial"", ""DataFinal"") VALUES (7, '2024-01-01', '2024-01-31');");

            Assert.Equal("Nota 803: grupo 02; receita 5286/03; período 30/01/2024; vencimento 20/02/2024; débito 30.00", Executar("DCTF - importação dos movimentos", Path.GetTempPath()).Replace(',', '.'));
        }

        /// <summary>A receita fora da tabela de códigos da DCTF (1708-06) é mensal: o período de apuração do débito de 11/2026 sai com o mês 11, não como anual.</summary>
        [Fact]
        public void DctfReceitaForaDaTabelaDeCodigosEMensal()
        {
            var periodicidade = GaldeZa.DI.DCTF.Layout.DctfHelper.GetPeriodicidade("1708-06");

            Assert.Equal(GaldeZa.DI.DCTF.Layout.Constantes.Mensal, periodicidade);
            Assert.Equal("11", GaldeZa.DI.DCTF.Layout.DctfHelper.GetMesPeridiocidade(periodicidade, new DateTime(2026, 11, 30)));
        }

        /// <summary>A compensação (R12) de uma receita decendial da tabela de códigos da DCTF leva a periodicidade X, como o débito (R10), e não o D das receitas diárias.</summary>
        [Fact]
        public void DctfCompensacaoDeReceitaDecendialLevaAPeriodicidadeDecendial()
        {
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""TabelaCodigosDctf"" (""Codigo"", ""Periodicidade"") VALUES ('115001', 'Decendial');");
            var store = DctfTests.Store();
            store.MovimentoRegistroDctfs.Add(new GaldeZa.DI.DCTF.Settings.MovDctfRegistro { TipoRegistro = "07", CodigoReceita = "115001", PeriodoApuracao = new DateTime(2024, 3, 15), ValorDebitoApuracao = 100m, TipoPedido = "1", NumeroDcomp = "123456789012345678901234" });

            var linhas = DctfTests.Gerar(store);

            Assert.Contains("115001X", linhas.Single(l => l.StartsWith("R10")));
            Assert.Contains("115001X", linhas.Single(l => l.StartsWith("R12")));
        }

        /// <summary>As contas da planilha entram no demonstrativo COSIF em vigor, com a conta pai resolvida pelo Id e um vínculo por conta COSIF do período do plano; a linha sem código fica de fora.</summary>
        [Fact]
        public void DemonstrativoCosifDaPlanilhaGravaAsContasComOsVinculos()
        {
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""PlanoContasCosifPadraoPeriodo"" (""Id"", ""EntidadeId"", ""DataVigencia"") VALUES (75, 7, '2020-01-01');
INSERT INTO ""SBO_TaxOne"".""PlanoContasCosifPadrao"" (""PlanoContasCosifPeriodoId"", ""ContaContabil"") VALUES (75, '1.1.0.00.00-6'), (75, '1.1.1.10.00-6');
INSERT INTO ""SBO_TaxOne"".""DemonstrativoCosif"" (""Id"", ""EntidadeId"", ""DataVigencia"", ""PeriodoPlanoCosifId"") VALUES (95, 7, '2024-01-01', 75);");
            var arquivo = Planilha(new Dictionary<string, string[][]>
            {
                ["ContaDemonstrativoCosif"] = new[]
                {
                    new[] { "Código da Conta", "Descrição", "Nível", "Conta Pai", "Id", "Id Referência", "Código Conta COSIF" },
                    new[] { "11", "ATIVO", "1", "", "1", "", "1.1.0.00.00-6" },
                    new[] { "12", "DISPONIBILIDADES", "2", "1", "2", "", "1.1.1.10.00-6, 1.1.0.00.00-6" },
                    new[] { "", "Sem código", "2", "1", "3", "", "" }
                }
            });
            try
            {
                Assert.Equal("1 11 ATIVO (nível 1, pai 0): 1 conta(s) COSIF" + Environment.NewLine + "2 12 DISPONIBILIDADES (nível 2, pai 1): 2 conta(s) COSIF", Executar("BACEN - demonstrativo COSIF (planilha)", arquivo));
            }
            finally
            {
                File.Delete(arquivo);
            }
        }

        /// <summary>A planilha das saídas da DIRBI traz cada linha das notas de saída do mês com a descrição da situação, a nota cancelada uma vez e sem o documento do seu cancelamento
        /// (CANCELED 'C'); a natureza da receita do item (ITM3) só fica no CST do PIS sem contribuição.</summary>
        [Fact]
        public void SaidasDirbiTrazemANaturezaDoItemSoNosCstSemContribuicao()
        {
            _programa.Sql(@"INSERT INTO ""SBODEMOBR"".""OINV"" (""DocEntry"", ""CANCELED"", ""DocDate"") VALUES (901, 'N', '2024-09-05'), (902, 'Y', '2024-09-06'), (904, 'C', '2024-09-06'), (903, 'N', '2024-10-01');
INSERT INTO ""SBODEMOBR"".""INV1"" (""DocEntry"", ""LineNum"", ""ItemCode"", ""CSTfPIS"") VALUES (901, 0, 'A001', '06'), (901, 1, 'A002', '01'), (902, 0, 'A001', '06'), (904, 0, 'A001', '06'), (903, 0, 'A001', '06');
INSERT INTO ""SBODEMOBR"".""ITM3"" (""ItemCode"", ""IncNature"", ""Descr"") VALUES ('A001', '101 - Alíquota zero', 'Produtos hortícolas'), ('A002', '201', 'Outros');");
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                var arquivo = Executar("Saídas DIRBI (Excel)", pasta, mes: 9);

                using (var planilha = new OfficeOpenXml.ExcelPackage(new FileInfo(arquivo)))
                {
                    var celulas = planilha.Workbook.Worksheets["SaidasDIRBI"].Cells;
                    Assert.Equal(new[] { "901|A001|06|Documento regular|101|Produtos hortícolas", "901|A002|01|Documento regular||", "902|A001|06|Documento cancelado|101|Produtos hortícolas", "|||||" },
                        Enumerable.Range(2, 4).Select(l => string.Join("|", Enumerable.Range(1, 6).Select(c => Convert.ToString(celulas[l, c].Value)))));
                }
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>As contas da planilha de vigência do plano referencial são gravadas com a sua referência; a linha sem referência fica de fora.</summary>
        [Fact]
        public void VigenciaDoPlanoReferencialGravaAsContasComReferencia()
        {
            var arquivo = Planilha(new Dictionary<string, string[][]>
            {
                ["Referencial"] = new[] { new[] { "Codigo", "Nome", "Referencia" }, new[] { "1.01.01.01.01", "Caixa", "1.1.1" }, new[] { "1.01.01.02.01", "Bancos", "" } }
            });
            try
            {
                Assert.Equal("1.01.01.01.01: 1.1.1", Executar("ECD - vigência do plano referencial (planilha)", arquivo));
            }
            finally
            {
                File.Delete(arquivo);
            }
        }

        /// <summary>A empresa sucessora de uma fusão é gravada sob o seu evento societário (K110/K115 da ECD); a alienante de uma aquisição, não.</summary>
        [Fact]
        public void EcdGravaASucessoraDaFusaoENaoAAlienanteDaAquisicao()
        {
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""ConglomeradoEconomicoEventoSocietarioK110"" (""Id"", ""Evento"", ""DataDoEvento"") VALUES (31, 3, '2024-03-01'), (32, 1, '2024-04-01');");
            var sucessora = new SpedContabil.ConglomeradosEconomicos.ConglomeradoEconomicoEmpresaParticipanteK115 { EventoSocietarioId = 31, NomeDaEmpresa = "SUCESSORA", CondicaoDeParticipacaoEnum = SpedContabil.CondicaoDeParticipacaoEnum.Sucessora };
            sucessora.Add();
            var alienante = new SpedContabil.ConglomeradosEconomicos.ConglomeradoEconomicoEmpresaParticipanteK115 { EventoSocietarioId = 32, NomeDaEmpresa = "ALIENANTE", CondicaoDeParticipacaoEnum = SpedContabil.CondicaoDeParticipacaoEnum.Alienante };

            Assert.Equal("SUCESSORA", DBTaxOne.GetByKey<SpedContabil.ConglomeradosEconomicos.ConglomeradoEconomicoEmpresaParticipanteK115>(sucessora.Id).NomeDaEmpresa);
            Assert.Contains("igaul a 2", Assert.ThrowsAny<Exception>(() => alienante.Add()).Message);
        }

        /// <summary>O período novo dos conglomerados (K030 da ECD) grava o seu saldo consolidado (K300) ligado ao número que o período recebe no banco.</summary>
        [Fact]
        public void EcdPeriodoNovoGravaOSaldoConsolidadoComONumeroDoPeriodo()
        {
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""ParametroSpedContabil"" (""ID"", ""Entidade"", ""Ano"") VALUES (41, 7, '2024');");
            var periodo = new SpedContabil.ConglomeradosEconomicos.ConglomeradoEconomicoPeriodoK030 { ParametroEcdId = 41, EntidadeId = 7, DataInicial = new DateTime(2024, 1, 1), DataFinal = new DateTime(2024, 12, 31),
                SaldoContasConsolidadas = new List<SpedContabil.ConglomeradosEconomicos.ConglomeradoEconomicoSaldoContaK300> { new SpedContabil.ConglomeradosEconomicos.ConglomeradoEconomicoSaldoContaK300 { CodigoPlanoDeConta = "K030.1" } } };
            periodo.Add();

            Assert.Equal(periodo.Id, DBTaxOne.GetAll<SpedContabil.ConglomeradosEconomicos.ConglomeradoEconomicoSaldoContaK300>().Single(s => s.CodigoPlanoDeConta == "K030.1").BlocoKPeriodoId);
        }

        /// <summary>Os documentos 4010 e 4016 vão ao STA do BACEN com a autorização da apuração: cada um recebe o seu protocolo, o conteúdo chega igual ao arquivo gerado
        /// (o tamanho e o hash conferem) e o histórico grava o protocolo, o envio e o estado consultado; com outra autorização, o histórico grava o erro do servidor.</summary>
        [Fact]
        public void DocumentosCosifVaoAoStaDoBacenComProtocoloEEstado()
        {
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""CosifApuracao"" (""Id"", ""EntidadeId"", ""CNPJ"", ""DataInicial"", ""DataFinal"", ""TipoRemessa"", ""TipoAmbiente"", ""TokenAutorizacao"") VALUES
    (93, 7, '11222333', '2024-10-01', '2024-10-31', 'I', 1, 'Y29udGE6c2VuaGE='), (94, 7, '11222333', '2024-11-01', '2024-11-30', 'I', 1, 'b3V0cmE6Y29udGE=');
INSERT INTO ""SBO_TaxOne"".""CosifBalanceteBalanco"" (""CosifApuracaoId"", ""Ordem"", ""NomeContaContabil"", ""CodigoContaCosif"", ""ValorTotalConta"", ""TipoRegistro"", ""TipoConta"") VALUES
    (93, 1, 'Caixa', '1.1.1.10.00-6', 150, 1, 'A'), (93, 1, 'Disponibilidades', '1.1.0.00.00-0', 150, 2, 'S');");
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                using (var sta = new BacenSta.ServidorStaBacen(System.Configuration.ConfigurationManager.AppSettings["EnderecoStaBacenHomologacao"], "Y29udGE6c2VuaGE="))
                {
                    var historico = Executar("BACEN COSIF 4010/4016 - envio ao BACEN", pasta, mes: 10).Split(new[] { Environment.NewLine }, StringSplitOptions.None);

                    Assert.Equal(new[] { "Registro4010: protocolo 1001, estado 10: Protocolo gerado.", "Registro4010: protocolo 1001, estado 10: Arquivo Enviado.", "Registro4010: protocolo 1001, estado 10: Transmissão finalizada",
                        "Registro4016: protocolo 1002, estado 10: Protocolo gerado.", "Registro4016: protocolo 1002, estado 10: Arquivo Enviado.", "Registro4016: protocolo 1002, estado 10: Transmissão finalizada" }, historico);
                    Assert.Matches(@"#A1401011222333 +102024I *\n0011110006", System.Text.Encoding.UTF8.GetString(sta.Conteudo(1001)));

                    Assert.All(Executar("BACEN COSIF 4010/4016 - envio ao BACEN", pasta, mes: 11).Split(new[] { Environment.NewLine }, StringSplitOptions.None),
                        linha => Assert.Matches(@"^Registro40(10|16): protocolo , estado 99: Credenciais inválidas\.$", linha));
                }
            }
            finally
            {
                Directory.Delete(pasta, true);
                foreach (var arquivo in Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(pasta) + "\\*"))
                    File.Delete(arquivo);
            }
        }

        /// <summary>Os resumos da DRE, DRA, DFC e DMPL saem da pré-visualização para a pasta em PDF; o da DRE com a conta contábil e o valor da primeira data-base.</summary>
        [Fact]
        public void ResumosDasDemonstracoesDoBacenVaoEmPdfParaAPasta()
        {
            _programa.Sql(@"UPDATE ""SBO_TaxOne"".""Entidade"" SET ""NomeFantasia"" = 'Banco Pernambucano' WHERE ""ID"" = 7;
INSERT INTO ""SBO_TaxOne"".""BacenApuracao"" (""Id"", ""EntidadeId"", ""CNPJ"", ""DataInicial"", ""DataFinal"") VALUES (32, 7, '11222333', '2024-07-01', '2024-07-31');
INSERT INTO ""SBO_TaxOne"".""DemonstracaoResultado"" (""BacenApuracaoId"", ""Ordem"", ""ContasContabil"", ""DescricaoConta"", ""DRValorDtBase1"") VALUES (32, 1, '3.1.1', 'Receitas de crédito', 2500);");
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                var arquivos = Executar("BACEN - resumos das demonstrações (PDF)", pasta, mes: 7).Split(new[] { Environment.NewLine }, StringSplitOptions.None);

                Assert.Equal(new[] { "ResumoDRE_32.pdf", "ResumoDRA_32.pdf", "ResumoDFC_32.pdf", "ResumoDMPL_32.pdf" }, arquivos.Select(Path.GetFileName));
                Assert.All(arquivos, a => Assert.StartsWith("%PDF", File.ReadAllText(a)));
                Assert.Contains("ContaContabil: 3.1.1; DescricaoConta: Receitas de crédito; Valor: 2500", File.ReadAllText(arquivos[0], System.Text.Encoding.GetEncoding(1252)));
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>O relatório 4010 lista as contas COSIF do balancete, sem a de saldo zero quando a apuração pede; o 4016, as do balanço, com o saldo zero.</summary>
        [Fact]
        public void RelatorioCosif4010DeixaForaAsContasComSaldoZeroQuandoAApuracaoPede()
        {
            _programa.Sql(@"UPDATE ""SBO_TaxOne"".""Entidade"" SET ""NomeFantasia"" = 'Banco Pernambucano' WHERE ""ID"" = 7;
INSERT INTO ""SBO_TaxOne"".""CosifApuracao"" (""Id"", ""EntidadeId"", ""CNPJ"", ""DataInicial"", ""DataFinal"", ""NaoListarContasComSaldoZero4010"") VALUES (91, 7, '11222333', '2024-08-01', '2024-08-31', 1);
INSERT INTO ""SBO_TaxOne"".""CosifBalanceteBalanco"" (""CosifApuracaoId"", ""Ordem"", ""NomeContaContabil"", ""CodigoContaCosif"", ""ValorTotalConta"", ""TipoRegistro"") VALUES
    (91, 1, 'Caixa', '1.1.1.10.00-6', 150, 1), (91, 2, 'Bancos', '1.1.2.10.00-9', 0, 1), (91, 1, 'Disponibilidades', '1.1.0.00.00-0', 0, 2);");
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                var arquivos = Executar("BACEN COSIF - relatório 4010/4016 (PDF)", pasta, mes: 8).Split(new[] { Environment.NewLine }, StringSplitOptions.None);

                Assert.Equal(new[] { "Relatorio4010_91.pdf", "Relatorio4016_91.pdf" }, arquivos.Select(Path.GetFileName));
                var balancete = File.ReadAllText(arquivos[0], System.Text.Encoding.GetEncoding(1252));
                Assert.Contains("Cabecalho: 4010 - Balancete Patrimonial Analítico; CNPJ: 11222333; CodigoCadoc: 4010", balancete);
                Assert.Contains("CodigoContaContabil: 1.1.1.10.00-6; NomeContaContabil: Caixa", balancete);
                Assert.DoesNotContain("Bancos", balancete);
                Assert.Contains("CodigoContaContabil: 1.1.0.00.00-0; NomeContaContabil: Disponibilidades", File.ReadAllText(arquivos[1], System.Text.Encoding.GetEncoding(1252)));
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>
        /// A DECRED do semestre grava e escreve, dos pagamentos a fornecedores lidos dos lançamentos do SAP, o R04 da pessoa física (CPF) e o R05 da jurídica (CNPJ),
        /// com o mês e a fatura (Ref1) da linha; o lançamento de estorno automático fica de fora.
        /// </summary>
        [Fact]
        public void DecredEscreveOsPagamentosDosLancamentosAFornecedores()
        {
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""DecredApuracao"" (""EntidadeId"", ""DataInicial"", ""DataFinal"", ""CNPJDeclarante"", ""SemestreAnoCalendario"", ""TipoDeclaracao"", ""TipoDeclarante"", ""UF"", ""NomeDeclarante"")
  VALUES (7, '2024-12-01', '2024-12-31', '11.222.333/0001-81', '22024', 0, 1, 'PE', 'INDUSTRIA PERNAMBUCANA');
SET search_path TO ""SBODEMOBR"";
INSERT INTO ""OCRD"" (""CardCode"", ""CardName"", ""CardType"") VALUES ('FD01', 'MEDICO', 'S'), ('FD02', 'CLINICA', 'S');
INSERT INTO ""CRD7"" (""CardCode"", ""Address"", ""AddrType"", ""TaxId0"", ""TaxId4"") VALUES ('FD01', '', 'S', '', '123.456.789-01'), ('FD02', '', 'S', '98.765.432/0001-10', '');
INSERT INTO ""OJDT"" (""TransId"", ""RefDate"", ""StornoToTr"", ""AutoStorno"") VALUES (901, '2024-12-05', 0, 'N'), (902, '2024-12-06', 0, 'N'), (903, '2024-12-07', 0, 'Y');
INSERT INTO ""JDT1"" (""TransId"", ""Line_ID"", ""Account"", ""ShortName"", ""RefDate"", ""Debit"", ""Credit"", ""Ref1"") VALUES
  (901, 0, '2.1.1', 'FD01', '2024-12-05', 0, 150.25, 'FAT1'), (902, 0, '2.1.1', 'FD02', '2024-12-06', 0, 300, 'FAT2'), (903, 0, '2.1.1', 'FD01', '2024-12-07', 0, 99, 'FAT3');");

            var arquivo = Executar("DECRED", Path.GetTempPath(), mes: 12);
            var linhas = File.ReadAllLines(arquivo).Select(l => l.TrimEnd()).ToArray();
            File.Delete(arquivo);

            Assert.Equal(4, linhas.Length);
            Assert.StartsWith("00000001DECREDR0111222333000181" + "22024", linhas[0]);
            Assert.StartsWith("00000002R04" + "12345678901" + "12" + "FAT1 ", linhas[1]);
            Assert.EndsWith("00000000000015025", linhas[1]);
            Assert.StartsWith("00000003R05" + "98765432000110" + "12" + "FAT2 ", linhas[2]);
            Assert.EndsWith("00000000000030000", linhas[2]);
        }

        private static ProgramaConectado _dimobPreparado;

        /// <summary>
        /// A entidade 17 (filial 17) declara a Dimob de 2024: o aluguel de janeiro e o de fevereiro do contrato 000001, de PEDRO LOCADOR (CPF 987.654.321-00)
        /// a JOAO LOCATARIO, R$ 2.000 e R$ 200 de comissão cada, e a venda do contrato 000002 de ANA VENDEDORA a MARIA COMPRADORA, nas notas 171 a 173 (@DIMOBNF).
        /// </summary>
        private string[] ExecutarDimob()
        {
            if (_dimobPreparado != _programa)
            {
                _dimobPreparado = _programa;
                _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""Entidade"" (""ID"", ""RazaoSocial"", ""NomeFantasia"", ""CNPJ"", ""CompanyDb"", ""BusinessPlaceId"", ""Municipio"", ""Endereco"") VALUES (17, 'IMOBILIARIA PAULISTA LTDA', 'IMOBILIARIA PAULISTA', '11222333000343', 'SBODEMOBR', 17, 1717, 'RUA A 10');
INSERT INTO ""SBO_TaxOne"".""DimobCadastroDaEmpresa"" (""EntidadeId"", ""Tipo"", ""CnpjDoDeclarante"", ""AnoCalendario"", ""DataInicialDoPeriodo"", ""DataFinalDoPeriodo"", ""DeclaracaoRetificadora"", ""SituacaoEspecial"", ""GerarConsolidado"") VALUES (17, 'R01', '11222333000343', 2024, '2024-01-01', '2024-12-31', 0, 0, 0);
SET search_path TO ""SBODEMOBR"";
INSERT INTO ""OCNT"" (""AbsId"", ""Code"", ""Name"", ""State"", ""Country"", ""IbgeCode"") VALUES (1717, '7107', 'SAO PAULO', 'SP', 'BR', '3550308');
INSERT INTO ""OINV"" (""DocEntry"", ""ObjType"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""CardCode"", ""CardName"", ""Serial"", ""BPLId"", ""DocTotal"") VALUES
  (171, '13', 'N', '2024-01-10', '2024-01-10', 'C171', 'JOAO LOCATARIO', 171, 17, 2000), (172, '13', 'N', '2024-02-10', '2024-02-10', 'C171', 'JOAO LOCATARIO', 172, 17, 2000), (173, '13', 'N', '2024-03-15', '2024-03-15', 'C173', 'MARIA COMPRADORA', 173, 17, 300000);
INSERT INTO ""INV1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Quantity"", ""Price"", ""LineTotal"", ""CFOPCode"", ""CSTCode"") VALUES
  (171, 0, '13', 'ALUG', 1, 2000, 2000, '5933', '000'), (172, 0, '13', 'ALUG', 1, 2000, 2000, '5933', '000'), (173, 0, '13', 'VENDA', 1, 300000, 300000, '5933', '000');
INSERT INTO ""@DIMOBNF"" (""Code"", ""Name"", ""U_ChaveNF"", ""U_TipoRegistro"", ""U_CNPJDeclarante"", ""U_Ano"", ""U_SeqVenda"", ""U_CNPJComprador"", ""U_NomeComprador"", ""U_CNPJVendedor"", ""U_NomeVendedor"", ""U_NumeroContrato"", ""U_DataContrato"", ""U_ValorVenda"", ""U_ValorComissao"", ""U_TipoImovel"", ""U_EndImovel"", ""U_CEPImovel"", ""U_MunicipioImovel"", ""U_EstadoImovel"") VALUES
  ('171', '171', '171', 'R02', '11222333000343', '2024', 1, '12345678909', 'JOAO LOCATARIO', '98765432100', 'PEDRO LOCADOR', '000001', '2023-12-01', 2000, 200, 'U', 'RUA DO IMOVEL 1', '01001000', '7107', 'SP'),
  ('172', '172', '172', 'R02', '11222333000343', '2024', 1, '12345678909', 'JOAO LOCATARIO', '98765432100', 'PEDRO LOCADOR', '000001', '2023-12-01', 2000, 200, 'U', 'RUA DO IMOVEL 1', '01001000', '7107', 'SP'),
  ('173', '173', '173', 'R04', '11222333000343', '2024', 1, '22233344405', 'MARIA COMPRADORA', '33344455506', 'ANA VENDEDORA', '000002', '2024-03-01', 300000, 15000, 'U', 'RUA DO IMOVEL 2', '01002000', '7107', 'SP');");
            }
            var arquivo = Executar("Dimob", Path.GetTempPath(), "17");
            var linhas = File.ReadAllLines(arquivo);
            File.Delete(arquivo);
            return linhas;
        }

        /// <summary>A Dimob rodada de novo no mesmo cadastro troca os registros da anterior: cada mês de aluguel sai com o seu valor e a venda sai uma vez.</summary>
        [Fact]
        public void DimobRodadaDuasVezesEscreveCadaAluguelEVendaUmaVez()
        {
            ExecutarDimob();
            var linhas = ExecutarDimob();

            Assert.Single(linhas, l => l.StartsWith("R04"));
            Assert.Contains("000001" + "01122023" + string.Concat(Enumerable.Repeat("00000000200000" + "00000000020000" + "00000000000000", 2)) + "00000000000000", linhas.Single(l => l.StartsWith("R02")));
        }

        /// <summary>O R02 da Dimob leva o CPF/CNPJ do locador ao lado do seu nome, não o da declarante.</summary>
        [Fact]
        public void DimobR02LevaOCpfDoLocador()
        {
            Assert.StartsWith("R02" + "11222333000343" + "2024" + "00001" + "98765432100   " + "PEDRO LOCADOR ", ExecutarDimob().Single(l => l.StartsWith("R02")));
        }

        /// <summary>O DCR-e de um item com um componente nacional gravado: a linha do produto, a do componente com a nota de entrada do fornecedor, e o total de linhas.</summary>
        [Fact]
        public void DcreEscreveOsComponentesGravadosDoItem()
        {
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""DCREItemPai"" (""ID"", ""EntidadeID"", ""DataInicial"", ""DataFinal"", ""CnpjEstabelecimento"", ""CPFRepresentante"", ""PPB"", ""CodigoItem"", ""DescricaoItem"", ""NCM"", ""UNVenda"", ""TipoDCRE"", ""NumVersaoPGD"", ""IndicadorOrigemDCRE"", ""TipoCoeficienteDCR"")
  VALUES (61, 7, '2024-12-01', '2024-12-31', '11.222.333/0001-81', '123.456.789-01', 'S', 'PA001', 'Televisor', '8528.72.00', 'UN', '1', '1', 1, '1');
INSERT INTO ""SBO_TaxOne"".""DCREItemFilho"" (""DCREItemPaiID"", ""TipoItem"", ""LineNum"", ""CodigoItem"", ""DescricaoItem"", ""NumNotaFiscalEntrada"", ""NumSerieNFE"", ""CNPJFornecedor"", ""InscricaoEstadualFornecedor"", ""DataEmissaoNFE"", ""UnidadeCompra"", ""NCM"", ""QuantidadeUtilizada"", ""CustoUnitario"")
  VALUES (61, 1, 1, 'CP01', 'Placa', '4455', '1', '98.765.432/0001-10', '123456789', '2024-11-20', 'UN', '8529.90.20', 2, 35.5);");

            var arquivo = Executar("DCR-e", Path.GetTempPath(), mes: 12);
            var linhas = File.ReadAllLines(arquivo);
            File.Delete(arquivo);

            Assert.Equal(3, linhas.Length);
            Assert.Contains("4455", linhas[1]);
            Assert.Contains("98765432000110", linhas[1]);
            Assert.Contains("CP01-Placa", linhas[1]);
            Assert.Equal("00000003", linhas[2]);
        }

        /// <summary>O e-mail de teste sai pelo SMTP do cadastro da entidade (STARTTLS, usuário e senha) e chega ao endereço dela e à cópia.</summary>
        [Fact]
        public void EmailDeTesteSaiPeloSmtpDaEntidadeEChegaACopia()
        {
            var servidores = _email.Servidores;
            servidores.Senhas["fiscal@industria.com.br"] = "s3nha";
            _programa.Sql($@"UPDATE ""SBO_TaxOne"".""Entidade"" SET ""EnderecoSMTPEmail"" = '{servidores.Host}', ""PortaSMTPEmail"" = '{servidores.PortaSmtp}', ""EmailSMTPEmail"" = 'fiscal@industria.com.br',
                ""UsuarioEmail"" = 'fiscal@industria.com.br', ""SenhaEmail"" = 's3nha', ""UsarTLSSSL"" = 1, ""EnviarCopiaEmail"" = 'contador@escritorio.com.br' WHERE ""ID"" = 7;");

            Executar("E-mail de teste da entidade (SMTP)", Path.GetTempPath());

            var servico = new ServicoDeEnvioDeEmailOAuth2();
            foreach (var caixa in new[] { "fiscal@industria.com.br", "contador@escritorio.com.br" })
            {
                var leitura = new ConfiguracoesDeEmail { Provedor = ProvedorDeEmailEnum.OutlookOAuth2, TenantId = "common", RefreshToken = ServidoresDeEmailFixture.RefreshToken, EnderecoSmtp = servidores.Host, PortaSmtp = servidores.PortaImap, Remetente = caixa, SeenUids = new List<string>(), MaxRegistroEmail = 50 };
                var provedor = new ProvedorMicrosoftAuth2(leitura);
                var mensagem = Assert.Single(servico.ObterMensagens(provedor, leitura, provedor.ObterAccesToken()));
                Assert.Equal("[Teste de Envio de E-Mail]", mensagem.Subject);
                Assert.Equal("fiscal@industria.com.br", mensagem.From.Mailboxes.Single().Address);
            }
        }
    }
}
