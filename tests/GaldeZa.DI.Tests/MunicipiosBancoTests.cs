using System;
using System.IO;
using System.Linq;
using GaldeZa.UI;
using Xunit;

namespace GaldeZa.DI.Tests
{
    /// <summary>As declarações municipais pela lista de tarefas da janela, com o banco num PostgreSQL.</summary>
    [Collection("Connection")]
    public class MunicipiosBancoTests : IClassFixture<ProgramaConectado>
    {
        private readonly ProgramaConectado _programa;
        private static ProgramaConectado _preparado;

        // A entidade 7 é a filial 1 da empresa do SAP Business One; em janeiro de 2024 toma um serviço (NFS-e, modelo 99, nota 321, R$ 1.500)
        // da CONSULTORIA PAULISTA (F001), de São Paulo, com telefone, e-mail e inscrição municipal; o item S001 é de serviço (classe 1, código 02800).
        public MunicipiosBancoTests(ProgramaConectado programa)
        {
            _programa = programa;
            // xUnit builds a new instance of this class for every test, but the fixture is shared.
            // The base rows are inserted only the first time a given ProgramaConectado arrives,
            // because running this script again would insert entity 7's setting and DocEntry 1 a
            // second time.
            if (_preparado == programa) return;
            _preparado = programa;
            // The SBO_TaxOne statements are schema-qualified and come first. SET search_path then
            // sends every unqualified table name after it into SBODEMOBR, so a new SBO_TaxOne
            // statement must be qualified or placed before it.
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""SettingEntityEnv"" (""EntityId"") VALUES (7);
UPDATE ""SBO_TaxOne"".""Entidade"" SET ""IM"" = '0123456/001-9', ""CompanyDb"" = 'SBODEMOBR', ""BusinessPlaceId"" = 1 WHERE ""ID"" = 7;
SET search_path TO ""SBODEMOBR"";
INSERT INTO ""ONFM"" (""AbsEntry"", ""NfmCode"") VALUES (40, '99');
INSERT INTO ""OSCD"" (""AbsEntry"", ""ServiceCD"", ""Descrip"") VALUES (1, '02800', 'Consultoria');
INSERT INTO ""OITM"" (""ItemCode"", ""ItemName"", ""InvntItem"", ""ItemClass"", ""ISvcCode"") VALUES ('S001', 'CONSULTORIA', 'N', '1', 1);
INSERT INTO ""OCRD"" (""CardCode"", ""CardName"", ""CardType"", ""Phone1"", ""E_Mail"") VALUES ('F001', 'CONSULTORIA PAULISTA LTDA', 'S', '1133334444', 'contato@paulista.com');
INSERT INTO ""CRD7"" (""CardCode"", ""Address"", ""TaxId0"", ""TaxId3"") VALUES ('F001', '', '98.765.432/0001-10', '7654321');
INSERT INTO ""OPCH"" (""DocEntry"", ""ObjType"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""CardCode"", ""CardName"", ""Serial"", ""Model"", ""BPLId"") VALUES
  (1, '18', 'N', '2024-01-10', '2024-01-10', 'F001', 'CONSULTORIA PAULISTA LTDA', 321, 40, 1);
INSERT INTO ""PCH1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Quantity"", ""unitMsr"", ""Price"", ""LineTotal"", ""CFOPCode"", ""CSTCode"") VALUES
  (1, 0, '18', 'S001', 1, 'UN', 1500, 1500, '1933', '000');
INSERT INTO ""PCH12"" (""DocEntry"", ""ObjType"", ""TaxId0"", ""StateB"") VALUES (1, '18', '98.765.432/0001-10', 'SP');");
        }

        /// <summary>
        /// Fim is the last day of the month. For mes = 2, 2024-02-01 plus one month is 2024-03-01,
        /// and minus one day is 2024-02-29. Single throws when no task, or more than one, has the
        /// given name.
        /// </summary>
        private static string Executar(string tarefa, string pasta, int mes = 1) =>
            Tarefas.Todas.Single(t => t.Nome == tarefa).Executar(new Execucao { Entidade = "7", Inicio = new DateTime(2024, mes, 1), Fim = new DateTime(2024, mes, 1).AddMonths(1).AddDays(-1), Pasta = pasta });

        /// <summary>
        /// A fresh folder per call keeps files from other tests and earlier runs out of the file
        /// searches.
        /// </summary>
        private static string NovaPasta() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>O arquivo que o serviço gravou juntando a pasta e o nome com '\': fora do Windows ele fica ao lado da pasta.</summary>
        private static string[] LinhasAoLadoDaPasta(string pasta) =>
            Directory.GetFiles(Path.GetDirectoryName(pasta), Path.GetFileName(pasta) + "\\EXP_DES_*").SelectMany(File.ReadAllLines).ToArray();

        /// <summary>
        /// A DES-BH: o cabeçalho H da entidade e um registro R do serviço tomado, com o pagamento na data de emissão (a escrituração
        /// reconhece o crédito pela emissão), o número da nota com o ano, os valores e o prestador lido do cadastro do parceiro.
        /// </summary>
        [Fact]
        public void DesBh_escreve_o_cabecalho_e_o_servico_tomado()
        {
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""EscrituracaoDesBh"" (""Descricao"", ""DataInicial"", ""DataFinal"", ""Entidade"", ""VersaoSistema"", ""TipoReconhecimentoCredito"", ""GerarNotasServicosPrestados"", ""InformarModelo28SomenteParaParceiroMEI"")
  VALUES ('JANEIRO', '2024-01-01', '2024-01-31', 7, '1.0', 'E', 1, 0);");

            var linhas = File.ReadAllLines(Executar("DES Belo Horizonte (DES-BH)", NovaPasta()));

            Assert.Equal(2, linhas.Length);
            // The entity's IM '0123456/001-9' appears here with its punctuation removed.
            Assert.Equal("H|01234560019|11222333000181|1.0", linhas[0]);
            Assert.StartsWith("R|10012024|10012024|", linhas[1]);
            // The note number is prefixed with the year, so 2024 and 321 give 2024321. Values use
            // a dot and two decimals.
            Assert.Contains("|2024321|1500.00|1500.00|", linhas[1]);
            // The provider's CNPJ is written in digits only, taken from '98.765.432/0001-10'.
            Assert.Contains("|98765432000110||CONSULTORIA PAULISTA LTDA|", linhas[1]);
        }

        /// <summary>A DECLAN-IPM: o registro 0100 leva o DDD e o telefone da entidade, cada um no seu campo.</summary>
        [Fact]
        public void Declan_escreve_o_ddd_e_o_telefone_da_entidade()
        {
            // Rows added by one test stay in the database for the rest of the fixture. The
            // responsável IDs (5 here, 1 and 2 in DDS, 31 for entity 9) are all different so that
            // no insert repeats a key.
            _programa.Sql(@"UPDATE ""SBO_TaxOne"".""Entidade"" SET ""FoneDDD"" = '21', ""Fone"" = '25551234' WHERE ""ID"" = 7;
INSERT INTO ""SBO_TaxOne"".""Responsavel"" (""ID"", ""Nome"", ""CPF"", ""Cargo"") VALUES (5, 'ANA DIRETORA', '111.222.333-96', 203);
INSERT INTO ""SBO_TaxOne"".""EntidadeResponsavel"" (""Entidade"", ""Responsavel"") VALUES (7, 5);
INSERT INTO ""SBO_TaxOne"".""EscrituracaoDeclan"" (""EntidadeId"", ""DataInicial"", ""DataFinal"", ""AnoReferencia"", ""Versao"", ""CodigoDeclanDoMunicipio"") VALUES (7, '2024-01-01', '2024-01-31', 2024, '2024', '618500');");

            var registro0100 = File.ReadAllLines(Executar("DECLAN-IPM (RJ)", NovaPasta()))[1];

            Assert.StartsWith("0100", registro0100);
            // The DDD sits left-aligned in a four-character field, followed by the eight-digit
            // phone. That gives "21", two spaces and "25551234", twelve characters starting at
            // position 152.
            Assert.Equal("21  25551234", registro0100.Substring(152, 12));
        }

        /// <summary>A DES de Jundiaí de um mês sem serviço tomado: o arquivo do leiaute de interface é gravado, sem tomadores.</summary>
        [Fact]
        public void DesJundiai_grava_o_leiaute_de_interface_do_mes()
        {
            // February 2024 ends on day 29, which is what Executar computes for mes = 2.
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""DesJundiaiEscrituracao"" (""EntidadeId"", ""DataInicial"", ""DataFinal"") VALUES (7, '2024-02-01', '2024-02-29');");
            var pasta = NovaPasta();

            // This task returns the folder it was given, not a file path.
            Assert.Equal(pasta, Executar("DES Jundiaí (SP)", pasta, 2));
            Assert.Empty(LinhasAoLadoDaPasta(pasta));
            // Exactly one file is written beside the folder, even though it has no lines.
            Assert.Single(Directory.GetFiles(Path.GetDirectoryName(pasta), Path.GetFileName(pasta) + "\\EXP_DES_*"));
        }

        /// <summary>
        /// A DES de Santana de Parnaíba: o cabeçalho 1 com o período, o registro 2 da nota tomada (número, data e valor), o 3 do seu item,
        /// o 4 do tomador e o rodapé 9 com a contagem.
        /// </summary>
        [Fact]
        public void DesSantana_escreve_a_nota_tomada_com_item_e_tomador()
        {
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""DesSantanaSpEscrituracao"" (""EntidadeId"", ""DataInicial"", ""DataFinal"") VALUES (7, '2024-01-01', '2024-01-31');");
            var pasta = NovaPasta();

            Executar("DES Santana de Parnaíba (SP)", pasta);
            // Blank lines are dropped before the first character is read, since Substring(0, 1)
            // throws on an empty line.
            var linhas = LinhasAoLadoDaPasta(pasta).Where(l => l.Length > 0).ToArray();

            Assert.Equal(new[] { "1", "2", "3", "4", "9" }, linhas.Select(l => l.Substring(0, 1)));
            // The period 01/01/2024 to 31/01/2024 is written as two yyyyMMdd dates.
            Assert.Equal("1   000000002024010120240131", linhas[0]);
            // The note number 321 is followed by its date, 20240110.
            Assert.StartsWith("2         32120240110", linhas[1]);
            Assert.Contains("000000015000000", linhas[2]);
            // Footer 9 carries a count of 3 in seven digits, one for each of the records 2, 3 and
            // 4 between header and footer.
            Assert.Equal("90000003", linhas[4]);
        }

        /// <summary>
        /// A DES de Japaratinga recusa o serviço tomado de um prestador sem o cadastro que a prefeitura pede, e diz a nota, o parceiro
        /// e cada campo que falta; o telefone e o e-mail do cadastro do parceiro chegam pelo movimento e não faltam.
        /// </summary>
        [Fact]
        public void DesJaparatinga_recusa_prestador_sem_cadastro_completo()
        {
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""EscrituracaoDesJaparatinga"" (""EntidadeId"", ""DataInicial"", ""DataFinal"") VALUES (7, '2024-01-01', '2024-01-31');");

            // Assert.Throws matches the exact type, so the task must throw System.Exception
            // itself. A derived exception type fails this test.
            var erro = Assert.Throws<Exception>(() => Executar("DES Japaratinga (AL)", NovaPasta()));

            // The message names the DocEntry and the note number first, then the partner as code
            // and name.
            Assert.StartsWith("Prestador inválido (DocEntry=1, Nota=321,", erro.Message);
            Assert.Contains("PN=F001-CONSULTORIA PAULISTA LTDA", erro.Message);
            Assert.Contains("CEP é obrigatório", erro.Message);
            Assert.Contains("Logradouro é obrigatório", erro.Message);
            // Phone and e-mail are read from OCRD (Phone1, E_Mail), so they are not reported
            // missing even though CRD7 has no address.
            Assert.DoesNotContain("telefone", erro.Message);
            Assert.DoesNotContain("Email", erro.Message);
        }

        /// <summary>O arquivo da DAI-SP: o cabeçalho da entidade com o mês e o detalhe da venda do período, com a data, o IPTU e o valor.</summary>
        [Fact]
        public void DaiSp_escreve_a_transacao_do_periodo()
        {
            // The second detail is dated February, outside the January period, so only one detail
            // line is expected.
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""DaiSpCadastro"" (""EntidadeId"", ""RazaoSocial"", ""DataInicialDoPeriodo"", ""DataFinalDoPeriodo"") VALUES (7, 'INDUSTRIA', '2024-01-01', '2024-01-31');
INSERT INTO ""SBO_TaxOne"".""DaiSpDetalhe"" (""EntidadeId"", ""CpfCnpj"", ""DataDaTransacao"", ""CodDaNatureza"", ""NumeroIptu"", ""ValorTrasacao"") VALUES
  (7, '98765432000110', '2024-01-15', 1, '17124600556', 250000), (7, '98765432000110', '2024-02-15', 1, '17124600557', 1);");

            var linhas = File.ReadAllLines(Executar("DAI (SP)", NovaPasta()));

            Assert.Equal(2, linhas.Length);
            Assert.StartsWith("00211222333000181INDUSTRIA PERNAMBUCANA", linhas[0]);
            // TrimEnd removes the header's padding so the line can be checked by how it ends, with
            // the month 202401 last.
            Assert.EndsWith("2202401", linhas[0].TrimEnd());
            Assert.StartsWith("101501202410171246005560000250000000", linhas[1]);
        }

        /// <summary>
        /// A DDS do mês: o registro A da declaração, o C do contribuinte com o contador, o E e o O do prestador do serviço tomado (com
        /// o valor, o número da nota e a inscrição municipal do prestador) e o Z com as contagens.
        /// </summary>
        [Fact]
        public void Dds_escreve_o_prestador_e_a_nota_do_mes()
        {
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""Responsavel"" (""ID"", ""Nome"", ""CPF"", ""Cargo"") VALUES (1, 'JOSE DIRETOR', '123.456.789-01', 203), (2, 'MARIA CONTADORA', '987.654.321-00', 900);
INSERT INTO ""SBO_TaxOne"".""EntidadeResponsavel"" (""Entidade"", ""Responsavel"") VALUES (7, 1), (7, 2);
INSERT INTO ""SBO_TaxOne"".""DDSRegistroA"" (""ID"", ""EntidadeId"", ""RazaoSocial"", ""InscricaoMunicipal"", ""Competencia"", ""TipoDDS"", ""CodigoVersao"", ""CodigoPrefeitura"", ""EspecieDDS"", ""IndicacaoMovimento"", ""TipoServico"")
  VALUES (1, 7, 'INDUSTRIA', '0123456', '2024-01-01', 1, 1, '1234', '01', 0, 1);");

            var linhas = File.ReadAllLines(Executar("DDS", NovaPasta()));

            Assert.Equal(new[] { "A", "C", "E", "O", "Z" }, linhas.Select(l => l.Substring(0, 1)));
            Assert.StartsWith("A0123456202401", linhas[0]);
            // MARIA CONTADORA is the responsável with cargo 900.
            Assert.Contains("MARIA CONTADORA", linhas[1]);
            Assert.StartsWith("E98765432000110", linhas[2]);
            Assert.Contains("0000015000", linhas[3]);
            Assert.Contains("321", linhas[3]);
            Assert.Contains("7654321", linhas[3]);
        }

        /// <summary>
        /// A importação do módulo do demonstrativo contábil da DES-IF: a dependência (0400) da entidade e o balancete (0410) da conta de
        /// receita com código DES-IF do plano de contas do SAP Business One, gravados no período e lidos de volta. A conta, sem lançamento
        /// no período anterior a janeiro no movimento lido, começa com o saldo anterior do plano (o crédito de 1.000 de dezembro). A conta
        /// sintética 7.1 soma a sua filha; a analítica 7.2, de nível acima da mais funda e sem filhas, guarda os seus valores.
        /// </summary>
        [Fact]
        public void DesIf_importa_o_demonstrativo_contabil()
        {
            _programa.Sql(@"INSERT INTO ""SBODEMOBR"".""OACT"" (""AcctCode"", ""AcctName"", ""FatherNum"", ""Levels"", ""Postable"", ""U_TX_CodigoDesIf"", ""U_TX_ContaCOSIF"") VALUES ('7.1.1', 'RENDAS DE TARIFAS', '7.1', 3, 'Y', '711000', '7.1.1.00-0'),
  ('7.1', 'RENDAS DE SERVICOS', '7', 2, 'N', '710000', '7.1.0.00-0'), ('7.2', 'OUTRAS RENDAS', '7', 2, 'Y', '720000', '7.2.0.00-0');
INSERT INTO ""SBODEMOBR"".""OJDT"" (""TransId"", ""RefDate"", ""TaxDate"") VALUES (7001, '2023-12-15', '2023-12-15'), (7002, '2024-01-10', '2024-01-10');
INSERT INTO ""SBODEMOBR"".""JDT1"" (""TransId"", ""Line_ID"", ""Account"", ""RefDate"", ""Debit"", ""Credit"") VALUES (7001, 0, '7.1.1', '2023-12-15', 0, 1000), (7002, 0, '7.1.1', '2024-01-10', 0, 500), (7002, 1, '7.2', '2024-01-10', 0, 300);
INSERT INTO ""SBO_TaxOne"".""DesIfPeriodo"" (""EntidadeId"", ""DataInicio"", ""DataFim"", ""Cnpj"", ""ModuloDaDeclaracao"", ""ContabilidadePropria"") VALUES (7, '2024-01-01', '2024-01-31', '11222333000181', 1, 1);");

            // One 0400 is expected for the entity's dependency, and three 0410, one for each
            // account in OACT: 7.1.1, 7.1 and 7.2.
            Assert.Equal("0100: 0, 0200: 0, 0300: 0, 0400: 1, 0410: 3, 0430: 0, 0440: 0, 1000: 0", Executar("DES-IF: importação dos módulos", NovaPasta()));
            // The keys are the account codes without dots, so "7.1.1" becomes "711". ToDictionary
            // throws on a repeated key, so the table must hold a single 0410 row per account.
            var balancete = DBTaxOne.GetAll<DES_IF.DesIfRegistro0410>().ToDictionary(b => b.Conta, b => new[] { b.Sald_Inic, b.Valr_Cred, b.Sald_Final });
            // Credits are negative here. The December credit of 1,000 gives an opening balance of
            // -1000, January adds a credit of 500, and -1000 - 500 = -1500 at the end.
            Assert.Equal(new[] { -1000m, 500m, -1500m }, balancete["711"]);
            // The synthetic account 7.1 has no entries of its own, so its three values equal those
            // of its only child, 7.1.1.
            Assert.Equal(new[] { -1000m, 500m, -1500m }, balancete["71"]);
            Assert.Equal(new[] { 0m, 300m, -300m }, balancete["72"]);
        }

        /// <summary>
        /// A DES de Porto Alegre da entidade 9 (filial 2): em junho de 2024 presta um serviço (NFS-e, nota 4321, R$ 2.000) e toma outro; o arquivo, dos
        /// serviços prestados, tem a linha da nota vendida com a competência, o tipo de escrituração da configuração e o valor.
        /// </summary>
        [Fact]
        public void DesPortoAlegre_escreve_o_servico_prestado()
        {
            // Entity 9 is filial 2, so only documents with BPLId 2 belong to it. Of the sale 41
            // and the purchase 42, only the sale reaches this file, which Assert.Single below
            // checks.
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"", ""IE"", ""IM"", ""CompanyDb"", ""BusinessPlaceId"") VALUES (9, 'SERVICOS GAUCHOS', '11222333000262', '', '0987654', 'SBODEMOBR', 2);
INSERT INTO ""SBO_TaxOne"".""SettingEntityEnv"" (""EntityId"") VALUES (9);
INSERT INTO ""SBO_TaxOne"".""Responsavel"" (""ID"", ""Nome"", ""CPF"", ""Cargo"") VALUES (31, 'ANA CONTADORA', '111.222.333-44', 900);
INSERT INTO ""SBO_TaxOne"".""EntidadeResponsavel"" (""Entidade"", ""Responsavel"") VALUES (9, 31);
INSERT INTO ""SBO_TaxOne"".""DesPortoAlegreRsSetting"" (""EntidadeId"", ""DataInicial"", ""DataFinal"", ""TipoEscrituracao"") VALUES (9, '2024-06-01', '2024-06-30', 1);
SET search_path TO ""SBODEMOBR"";
INSERT INTO ""OINV"" (""DocEntry"", ""ObjType"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""CardCode"", ""CardName"", ""Serial"", ""Model"", ""BPLId"") VALUES
  (41, '13', 'N', '2024-06-12', '2024-06-12', 'F001', 'CONSULTORIA PAULISTA LTDA', 4321, 40, 2);
INSERT INTO ""INV1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Quantity"", ""unitMsr"", ""Price"", ""LineTotal"", ""CFOPCode"", ""CSTCode"") VALUES (41, 0, '13', 'S001', 1, 'UN', 2000, 2000, '5933', '000');
INSERT INTO ""INV12"" (""DocEntry"", ""ObjType"", ""TaxId0"", ""StateB"") VALUES (41, '13', '98.765.432/0001-10', 'SP');
INSERT INTO ""OPCH"" (""DocEntry"", ""ObjType"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""CardCode"", ""CardName"", ""Serial"", ""Model"", ""BPLId"") VALUES
  (42, '18', 'N', '2024-06-14', '2024-06-14', 'F001', 'CONSULTORIA PAULISTA LTDA', 987, 40, 2);
INSERT INTO ""PCH1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Quantity"", ""unitMsr"", ""Price"", ""LineTotal"", ""CFOPCode"", ""CSTCode"") VALUES (42, 0, '18', 'S001', 1, 'UN', 700, 700, '1933', '000');");

            var linhas = File.ReadAllLines(Tarefas.Todas.Single(t => t.Nome == "DES Porto Alegre (RS)")
                .Executar(new Execucao { Entidade = "9", Inicio = new DateTime(2024, 6, 1), Fim = new DateTime(2024, 6, 30), Pasta = NovaPasta() }));

            var campos = Assert.Single(linhas).Split('\t');
            Assert.Equal(new[] { "202406", "01", "N", "N", "12062024" }, new[] { campos[1], campos[2], campos[4], campos[5], campos[6] });
            // Values carry two implied decimals: 2000.00 becomes 200000, left-padded to 14 digits.
            Assert.Equal("00000000200000", campos[10]);
        }

        /// <summary>A DES de Baixa Grande do Ribeiro: o XML da declaração com o tomador (a entidade), a referência do mês e a nota do item de serviço, com o prestador
        /// e a sua inscrição municipal; com mais de uma unidade, o valor unitário do item.</summary>
        [Fact]
        public void DesBaixaGrande_escreve_a_declaracao_do_tomador()
        {
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""DESBaixaGrandeRibeiroConfiguracao"" (""EntidadeId"", ""DataInicial"", ""DataFinal"") VALUES (7, '2024-01-01', '2024-01-31');");

            var arquivo = Executar("DES Baixa Grande do Ribeiro (PI)", NovaPasta());

            // The file name carries the entity's CNPJ right after the fixed prefix.
            Assert.StartsWith("DES_BAIXA_GRANDE_DO_RIBEIRO_11222333000181_", Path.GetFileName(arquivo));
            // The whole XML is compared as one string, so any change in element order, formatting
            // or the declaration breaks this assertion.
            Assert.Equal("<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?><loteNotaFiscalTomador><Tomador><CodEmpresa>1</CodEmpresa><CpfCnpj><Cnpj>11222333000181</Cnpj></CpfCnpj>" +
                "<InscricaoMunicipal>01234560019</InscricaoMunicipal></Tomador><Referencia>01/2024</Referencia><QuantidadeNotas>1</QuantidadeNotas><LoteNotaFiscalTomador><DeclaracaoPrestacaoServicoTomador>" +
                "<InfDeclaracaoPrestacaoServicoTomador><DadosNotaFiscal><IdentificacaoNotaFiscal><Numero>321</Numero><Serie>2</Serie><Especie>2</Especie></IdentificacaoNotaFiscal><DataEmissao>2024-01-10</DataEmissao></DadosNotaFiscal>" +
                "<Servico><Aliquotas /><IssRetido>2</IssRetido><CodigoMunicipio>0</CodigoMunicipio></Servico><Prestador><IdentificacaoPrestador><CodEmpresa>1</CodEmpresa><CpfCnpj><Cnpj>98765432000110</Cnpj></CpfCnpj>" +
                "<InscricaoMunicipal>7654321</InscricaoMunicipal></IdentificacaoPrestador><RazaoSocial>CONSULTORIA PAULISTA LTDA</RazaoSocial><NomeFantasia>CONSULTORIA PAULISTA LTDA</NomeFantasia><Endereco><Complemento>Sem complemento</Complemento>" +
                "<CodigoMunicipio>0</CodigoMunicipio><Uf>SP</Uf></Endereco><ExigibilidadeISS>1</ExigibilidadeISS><RegimeEspecialTributacao>0</RegimeEspecialTributacao><OptanteSimplesNacional>2</OptanteSimplesNacional><IncentivoFiscal>2</IncentivoFiscal></Prestador>" +
                "<ItensNotas><ItemNota><MedidaNfi>UN</MedidaNfi><QuantidadeNfi>1.00</QuantidadeNfi><VlrUnitarioNfi>1500.00</VlrUnitarioNfi></ItemNota></ItensNotas></InfDeclaracaoPrestacaoServicoTomador></DeclaracaoPrestacaoServicoTomador></LoteNotaFiscalTomador></loteNotaFiscalTomador>", File.ReadAllText(arquivo));

            // em agosto, três unidades da mesma nota de R$ 1.500: o valor unitário é a terça parte
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""DESBaixaGrandeRibeiroConfiguracao"" (""EntidadeId"", ""DataInicial"", ""DataFinal"") VALUES (7, '2024-08-01', '2024-08-31');
SET search_path TO ""SBODEMOBR"";
INSERT INTO ""OPCH"" (""DocEntry"", ""ObjType"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""CardCode"", ""CardName"", ""Serial"", ""Model"", ""BPLId"") VALUES
  (8, '18', 'N', '2024-08-12', '2024-08-12', 'F001', 'CONSULTORIA PAULISTA LTDA', 888, 40, 1);
INSERT INTO ""PCH1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Quantity"", ""unitMsr"", ""Price"", ""LineTotal"", ""CFOPCode"", ""CSTCode"") VALUES
  (8, 0, '18', 'S001', 3, 'UN', 500, 1500, '1933', '000');
INSERT INTO ""PCH12"" (""DocEntry"", ""ObjType"", ""TaxId0"", ""StateB"") VALUES (8, '18', '98.765.432/0001-10', 'SP');");

            // With quantity 3 and a line total of 1,500, the unit value is 1500 / 3 = 500.00,
            // written with two decimals like the quantity.
            Assert.Contains("<QuantidadeNfi>3.00</QuantidadeNfi><VlrUnitarioNfi>500.00</VlrUnitarioNfi>", File.ReadAllText(Executar("DES Baixa Grande do Ribeiro (PI)", NovaPasta(), 8)));
        }

        /// <summary>A importação da AIDF: as linhas entre o cabeçalho e o rodapé viram RPS disponíveis, com o número e o código de verificação.</summary>
        [Fact]
        public void Aidf_importa_os_rps_entre_cabecalho_e_rodape()
        {
            var arquivo = Path.Combine(NovaPasta(), "aidf.txt");
            // Each detail line is the 11 characters "R2024011500", then the RPS number in ten
            // digits, then the verification code; "0000000101" gives 101. The header and footer
            // lines are not imported.
            File.WriteAllLines(arquivo, new[] { "CABECALHO", "R2024011500" + "0000000101ABCD1234", "R2024011500" + "0000000102EFGH5678", "RODAPE" });

            Assert.Equal("2 RPS: 101 (ABCD1234), 102 (EFGH5678)", Executar("NFS-e: importação da AIDF", arquivo));
        }

        /// <summary>A importação do bloco de Pré-NFS-e: o bloco do cabeçalho, na inscrição municipal da entidade, aberto, com as notas do XML.</summary>
        [Fact]
        public void Bloco_de_pre_nfse_grava_o_bloco_e_as_notas()
        {
            var arquivo = Path.Combine(NovaPasta(), "bloco.xml");
            File.WriteAllText(arquivo, "<Pre_NFS_E_XML><cabecalho><Cab_CNPJ>11222333000181</Cab_CNPJ><Cab_Bloco_Pre_NFS_e>5</Cab_Bloco_Pre_NFS_e></cabecalho><Detalhes_Pre_NFS_e>" +
                "<Reg_Detalhe><Pre_NFS_E_Det_Seq>201</Pre_NFS_E_Det_Seq><Pre_NFS_E_Det_Cod_Validacao>X1Y2</Pre_NFS_E_Det_Cod_Validacao></Reg_Detalhe>" +
                "<Reg_Detalhe><Pre_NFS_E_Det_Seq>202</Pre_NFS_E_Det_Seq><Pre_NFS_E_Det_Cod_Validacao>Z3W4</Pre_NFS_E_Det_Cod_Validacao></Reg_Detalhe></Detalhes_Pre_NFS_e></Pre_NFS_E_XML>");

            // The block number 5 comes from Cab_Bloco_Pre_NFS_e, and a newly imported block is
            // recorded as Aberto.
            Assert.Equal("Bloco 5 (Aberto): 201 (X1Y2), 202 (Z3W4)", Executar("NFS-e: importação do bloco de Pré-NFS-e", arquivo));
        }

        private static bool _notaDeMarco;

        /// <summary>Em março de 2024 a entidade toma outro serviço da CONSULTORIA PAULISTA (nota 654, R$ 800, ISS de 2%, série externa), pago no dia 20.</summary>
        private void NotaDeServicoPagaEmMarco()
        {
            // The March purchase and its payment are shared by the Vitória test and both REST
            // tests. This static flag seeds them once, whichever of those tests runs first. The
            // Connection collection keeps these tests from running at the same time, so the flag
            // is not raced.
            if (_notaDeMarco) return;
            _notaDeMarco = true;
            // The ISS line agrees with the note, since 2% of 800 is the 16 in TaxSum. The payment
            // of 800 on 20/03 settles installment 1 of DocEntry 2.
            _programa.Sql(@"SET search_path TO ""SBODEMOBR"";
INSERT INTO ""ONFT"" (""AbsId"", ""Code"", ""Descr"") VALUES (9, 'ISS', 'ISS');
INSERT INTO ""OSTT"" (""AbsId"", ""Name"", ""NfTaxId"") VALUES (90, 'ISS', 9);
INSERT INTO ""OCNT"" (""AbsId"", ""Code"", ""Name"", ""State"", ""Country"", ""IbgeCode"") VALUES (9001, '3550308', 'São Paulo', 'SP', 'BR', '3550308');
INSERT INTO ""OPCH"" (""DocEntry"", ""DocNum"", ""ObjType"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""DocDueDate"", ""CardCode"", ""CardName"", ""Serial"", ""Model"", ""BPLId"", ""SeqCode"", ""DiscSum"", ""Installmnt"") VALUES
  (2, 2, '18', 'N', '2024-03-10', '2024-03-10', '2024-03-20', 'F001', 'CONSULTORIA PAULISTA LTDA', 654, 40, 1, -2, 0, 1);
INSERT INTO ""PCH1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Quantity"", ""Price"", ""LineTotal"", ""CFOPCode"") VALUES (2, 0, '18', 'S001', 1, 800, 800, '1933');
INSERT INTO ""PCH4"" (""DocEntry"", ""LineNum"", ""ObjType"", ""StaCode"", ""StaType"", ""BaseSum"", ""TaxRate"", ""TaxSum"") VALUES (2, 0, '18', 'ISS', 90, 800, 2, 16);
INSERT INTO ""PCH12"" (""DocEntry"", ""ObjType"", ""TaxId0"", ""StateB"", ""CountyB"") VALUES (2, '18', '98.765.432/0001-10', 'SP', 9001);
INSERT INTO ""OVPM"" (""DocEntry"", ""DocNum"", ""DocDate"", ""TaxDate"", ""CardCode"", ""CardName"", ""DocTotal"", ""BPLId"", ""Canceled"") VALUES (2, 2, '2024-03-20', '2024-03-20', 'F001', 'CONSULTORIA PAULISTA LTDA', 800, 1, 'N');
INSERT INTO ""VPM2"" (""DocNum"", ""InvoiceId"", ""DocEntry"", ""InvType"", ""InstId"", ""SumApplied"") VALUES (2, 0, 2, '18', 1, 800);");
        }

        /// <summary>A DES de Vitória: o serviço tomado pago em março, com o ISS da nota, no arquivo dos serviços tomados; o dos prestados sai vazio.</summary>
        [Fact]
        public void DesVitoria_escreve_o_servico_tomado_pago()
        {
            NotaDeServicoPagaEmMarco();
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""DESVitoriaEscrituracao"" (""EntidadeId"", ""DataInicial"", ""DataFinal"") VALUES (7, '2024-03-01', '2024-03-31');");

            // The task returns two paths separated by Environment.NewLine: the file of services
            // taken comes first, then the file of services provided.
            var arquivos = Executar("DES Vitória (ES)", NovaPasta(), 3).Split(new[] { Environment.NewLine }, StringSplitOptions.None);

            var tomados = File.ReadAllLines(arquivos[0]);
            Assert.Equal("DST|01234560019|03|2024|1|800,00|0,00||", tomados[0]);
            // Model 40 of the purchase is stored in ONFM with NfmCode '99', which is what the
            // second field carries. The rate 2,00 and the value 800,00 use a comma as decimal
            // separator. The dates are the emission (10/03) and the payment (20/03).
            Assert.Equal("654|99||Nota Fiscal||10/03/2024|20/03/2024|Normal|2,00|800,00|0,00|0,00|0,00|0,00|98765432000110||", tomados[1]);
            Assert.StartsWith("DSP|01234560019|03|2024|0|", File.ReadAllLines(arquivos[1])[0]);
        }

        /// <summary>
        /// O lote da NFTS: em abril de 2024 a entidade toma um serviço (nota 777, R$ 300) da ASSESSORIA CAMPINEIRA (F002), de Campinas; a nota vai para
        /// um lote novo, escrito no leiaute da versão 1 com o número da nota, o código do serviço do item, o prestador e o seu endereço de entrega.
        /// </summary>
        [Fact]
        public void Nfts_escreve_o_lote_da_nota_tomada()
        {
            // The NFTS layout is chosen from this row: version 1, layout 1.
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""LayoutVersaoNfts"" (""Versao"", ""Layout"") VALUES (1, 1);
SET search_path TO ""SBODEMOBR"";
INSERT INTO ""OCRD"" (""CardCode"", ""CardName"", ""CardType"", ""BillToDef"", ""AddID"", ""Address"", ""E_Mail"") VALUES ('F002', 'ASSESSORIA CAMPINEIRA LTDA', 'S', 'SEDE', 'RUA', 'RUA DAS FLORES', 'nfts@campineira.com');
INSERT INTO ""CRD1"" (""CardCode"", ""Address"", ""AdresType"", ""Street"", ""StreetNo"", ""Block"", ""ZipCode"", ""City"", ""State"") VALUES ('F002', 'SEDE', 'S', 'RUA DAS FLORES', '10', 'CENTRO', '13010-000', 'CAMPINAS', 'SP');
INSERT INTO ""CRD7"" (""CardCode"", ""Address"", ""TaxId0"") VALUES ('F002', '', '12.345.678/0001-95');
INSERT INTO ""OPCH"" (""DocEntry"", ""DocNum"", ""ObjType"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""CardCode"", ""CardName"", ""Serial"", ""Model"", ""BPLId"") VALUES
  (3, 3, '18', 'N', '2024-04-10', '2024-04-10', 'F002', 'ASSESSORIA CAMPINEIRA LTDA', 777, 40, 1);
INSERT INTO ""PCH1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Dscription"", ""Quantity"", ""unitMsr"", ""Price"", ""LineTotal"", ""CFOPCode"", ""CSTCode"") VALUES
  (3, 0, '18', 'S001', 'ASSESSORIA FISCAL', 1, 'UN', 300, 300, '1933', '000');
INSERT INTO ""PCH12"" (""DocEntry"", ""ObjType"", ""TaxId0"", ""StateB"") VALUES (3, '18', '12.345.678/0001-95', 'SP');");

            var arquivo = Executar("NFTS (São Paulo): lote", NovaPasta(), 4);

            var linhas = File.ReadAllLines(arquivo);
            Assert.StartsWith("NTFS_", Path.GetFileName(arquivo));
            Assert.Equal(3, linhas.Length);
            // A run of zeros comes first, then the period 01/04/2024 to 30/04/2024 as two yyyyMMdd
            // dates.
            Assert.StartsWith("000000002024040120240430", linhas[0]);
            // The emission date 20240410 is followed by 300.00 as 30000 in 15 digits.
            Assert.Contains("20240410000000000030000", linhas[1]);
            // Note 777 is padded to 12 digits and followed by the same date.
            Assert.Contains("00000000077720240410", linhas[1]);
            Assert.DoesNotContain("/n", File.ReadAllText(arquivo));
            Assert.Contains("02800", linhas[1]);
            Assert.Contains("12345678000195", linhas[1]);
            Assert.Contains("ASSESSORIA CAMPINEIRA LTDA", linhas[1]);
            // The state, the CEP 13010-000 without its dash and the e-mail sit next to each other
            // with no separator.
            Assert.Contains("SP13010000nfts@campineira.com", linhas[1]);
            // The trailer holds a count of 1 note in seven digits, then the total 300.00 as 30000
            // in 15 digits.
            Assert.StartsWith("0000001000000000030000", linhas[2]);
        }

        /// <summary>A Declaração REST: o cabeçalho H da entidade e o detalhe D do serviço tomado de fora de Goiânia, pago, com o município da IN GSF 302.</summary>
        [Fact]
        public void Rest_escreve_o_servico_tomado_pago()
        {
            NotaDeServicoPagaEmMarco();
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""RESTApuracao"" (""EntidadeId"", ""DataInicial"", ""DataFinal"", ""ItensDeServicoDemonstradosPorLinha"") VALUES (7, '2024-03-01', '2024-03-31', 0);");

            var arquivo = Executar("Declaração REST", NovaPasta(), 3);

            var linhas = File.ReadAllLines(arquivo);
            // The name ends with the first six digits of the entity's municipal registration, then
            // the year as 24, then the month in the extension .R03.
            Assert.EndsWith("01234524.R03", arquivo);
            Assert.Equal(3, linhas.Length);
            Assert.StartsWith("H0123456202403", linhas[0]);
            // The sequence 0001 comes first, then the provider's municipal registration 7654321
            // taken from CRD7 TaxId3.
            Assert.StartsWith("D0001     7654321", linhas[1]);
            // This part is the provider's name, its CNPJ in digits, the note 654 padded to ten
            // digits, a ten-digit zero field and the payment date 20240320.
            Assert.Contains("CONSULTORIA PAULISTA LTDA987654320001100000000654000000000020240320", linhas[1]);
            Assert.Contains("20240310071440", linhas[1]);
        }

        /// <summary>A Declaração REST no novo leiaute: o mesmo serviço tomado, no cabeçalho e no detalhe do novo arquivo, gravado uma vez.</summary>
        [Fact]
        public void Rest_novo_leiaute_escreve_o_servico_tomado_pago()
        {
            NotaDeServicoPagaEmMarco();
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""RESTNovoLayoutApuracao"" (""EntidadeId"", ""DataInicial"", ""DataFinal"", ""CodigoServicoContratado"") VALUES (7, '2024-03-01', '2024-03-31', '0701');");

            var arquivo = Executar("Declaração REST (novo leiaute)", NovaPasta(), 3);

            var linhas = File.ReadAllLines(arquivo);
            Assert.EndsWith("REST_NovoLayout_012345_03_2024.txt", arquivo);
            Assert.StartsWith("01234560019;03;2024;", linhas[0]);
            Assert.Equal(7, linhas[0].Split(';').Length); // a hora e a data num campo, a razão social no seguinte
            Assert.Equal("4;654;800.00;800.00;0.0;10032024;20032024;98765432000110;CONSULTORIA PAULISTA LTDA;7654321;0;;;;;São Paulo;SP;;;;0;", linhas[1]);
            // O detalhe que a apuração grava é o mesmo que o cabeçalho liga a si: fica gravado uma vez só.
            Assert.Single(DBTaxOne.GetAll<DeclaracaoREST.Dominio.RegistroDetalheServicoTomado>());
        }

        /// <summary>
        /// A DES de Recife de maio: o cabeçalho 10 do contribuinte com o período, o serviço tomado da NFS-e no registro 40 (serviços recebidos) com o
        /// prestador do Brasil pelo CNPJ, o CNAE do seu cadastro e o valor, e o rodapé 90 com a linha e o total.
        /// </summary>
        [Fact]
        public void DesRecife_escreve_o_servico_recebido_e_o_rodape()
        {
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""DESRecifeEscrituracao"" (""EntidadeId"", ""VersaoArquivo"", ""CPFCNPJContribuinte"", ""InscricaoMunicipalContribuinte"", ""DataInicioPeriodoTransferido"", ""DataFimPeriodoTransferido"", ""RegimeEspecialDeTributacao"")
  VALUES (7, '003', '11222333000181', '0123456', '2024-05-01', '2024-05-31', '0');
SET search_path TO ""SBODEMOBR"";
INSERT INTO ""OCRY"" (""Code"", ""Name"", ""CntCodNum"") VALUES ('BR', 'Brasil', '1058');
INSERT INTO ""OCNA"" (""AbsId"", ""CNAECode"", ""Descrip"") VALUES (1, '6920-6/01', 'Atividades de contabilidade');
INSERT INTO ""OCRD"" (""CardCode"", ""CardName"", ""CardType"", ""BillToDef"") VALUES ('F005', 'CONTABIL RECIFENSE LTDA', 'S', 'COBRANCA');
INSERT INTO ""CRD1"" (""CardCode"", ""Address"", ""AdresType"", ""Street"", ""StreetNo"", ""ZipCode"", ""State"", ""Country"") VALUES ('F005', 'COBRANCA', 'B', 'RUA DA AURORA', '100', '50050-000', 'PE', 'BR');
INSERT INTO ""CRD7"" (""CardCode"", ""Address"", ""TaxId0"", ""CNAEId"") VALUES ('F005', '', '44.555.666/0001-77', 1);
INSERT INTO ""OPCH"" (""DocEntry"", ""DocNum"", ""ObjType"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""CardCode"", ""CardName"", ""Serial"", ""Model"", ""BPLId"") VALUES
  (5, 5, '18', 'N', '2024-05-10', '2024-05-10', 'F005', 'CONTABIL RECIFENSE LTDA', 555, 40, 1);
INSERT INTO ""PCH1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Quantity"", ""Price"", ""LineTotal"", ""CFOPCode"") VALUES (5, 0, '18', 'S001', 1, 2000, 2000, '1933');
INSERT INTO ""PCH12"" (""DocEntry"", ""ObjType"", ""TaxId0"", ""StateB"") VALUES (5, '18', '44.555.666/0001-77', 'PE');");

            var arquivo = Executar("DES Recife (PE)", NovaPasta(), 5);

            // Fixed-width records end in padding spaces, which are trimmed before the exact
            // comparisons.
            var linhas = File.ReadAllLines(arquivo).Select(l => l.TrimEnd()).ToArray();
            Assert.Equal(3, linhas.Length);
            Assert.Equal("10003211222333000181        01234562024050120240531", linhas[0]);
            Assert.StartsWith("40 1                 555202405101244555666000177", linhas[1]);
            Assert.Contains("CONTABIL RECIFENSE LTDA", linhas[1]);
            Assert.Contains("PE50050000", linhas[1]);
            Assert.Contains("6920601", linhas[1]);
            Assert.Contains("000000000200000", linhas[1]);
            // The footer repeats the count of one detail line and its total, 2000.00 as 200000 in
            // 15 digits. The three remaining totals are zero.
            Assert.Equal("90" + "00000001" + "000000000200000" + "000000000000000" + "000000000000000" + "000000000000000", linhas[2]);

            // Gerada de novo, a escrituração troca os registros gravados antes em vez de somá-los.
            Executar("DES Recife (PE)", NovaPasta(), 5);
            // The filter on May picks this test's escrituração among any others of entity 7, and
            // Single throws if more than one matches.
            var escrituracao = DBTaxOne.GetAll<DES.DESRecifePE.Dominio.DESRecifeEscrituracao>().Single(e => e.DataInicioPeriodoTransferido.Month == 5);
            // Only the rows linked to that escrituração are counted, so a second run that kept the
            // first rows would find two.
            Assert.Single(DBTaxOne.GetAll<DES.DESRecifePE.Dominio.DESRecifeServicosRecebidos>(new System.Collections.Generic.KeyValuePair<string, object>("DESRecifeEscrituracaoId", escrituracao.Id)));
        }
    }
}
