using System;
using System.IO;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.UI;
using Obberel.DI;
using Xunit;

namespace GaldeZa.DI.Tests
{
    /// <summary>
    /// These tests replace the shared Connection.Instance parameters, so they must not run in
    /// parallel with others that do.
    /// </summary>
    [Collection("Connection")]
    public class ProceduresTests
    {
        // Na empresa do SAP Business One: uma venda (nota 1001, ICMS de 18%) e uma compra (nota 550, ICMS de 12%) de dois itens
        // cada, da filial 1, e uma venda de outra filial, que a entidade não lê.
        private const string DocumentosSap = @"
INSERT INTO ""ONFT"" (""AbsId"", ""Code"") VALUES (1, 'ICMS'), (3, 'PIS');
INSERT INTO ""OSTT"" (""AbsId"", ""Name"", ""NfTaxId"") VALUES (10, 'ICMS', 1), (12, 'PIS', 3);
INSERT INTO ""ONFM"" (""AbsEntry"", ""NfmCode"") VALUES (39, '55');
INSERT INTO ""OINV"" (""DocEntry"", ""ObjType"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""CardCode"", ""CardName"", ""Serial"", ""Model"", ""BPLId"") VALUES
  (1, '13', 'N', '2026-01-10', '2026-01-10', 'C001', 'Cliente Alfa', 1001, 39, 1), (2, '13', 'N', '2026-01-11', '2026-01-11', 'C001', 'Cliente Alfa', 7, 39, 2);
INSERT INTO ""INV1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Quantity"", ""unitMsr"", ""Price"", ""LineTotal"", ""CFOPCode"", ""CSTCode"") VALUES
  (1, 0, '13', 'A001', 2, 'UN', 500, 1000, '5102', '000'), (1, 1, '13', 'A002', 10, 'UN', 30, 300, '5102', '000'), (2, 0, '13', 'A001', 1, 'UN', 500, 500, '5102', '000');
INSERT INTO ""INV4"" (""DocEntry"", ""LineNum"", ""ObjType"", ""StaType"", ""BaseSum"", ""TaxRate"", ""TaxSum"") VALUES
  (1, 0, '13', 10, 1000, 18, 180), (1, 1, '13', 10, 300, 18, 54), (1, 0, '13', 12, 1000, 1.65, 16.5);
INSERT INTO ""INV12"" (""DocEntry"", ""ObjType"", ""TaxId0"", ""StateB"") VALUES (1, '13', '11.222.333/0001-81', 'SP');
INSERT INTO ""OPCH"" (""DocEntry"", ""ObjType"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""CardCode"", ""CardName"", ""Serial"", ""Model"", ""BPLId"") VALUES
  (1, '18', 'Y', '2026-01-05', '2026-01-05', 'F001', 'Fornecedor Beta', 550, 39, 1);
INSERT INTO ""PCH1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Quantity"", ""unitMsr"", ""Price"", ""LineTotal"", ""CFOPCode"", ""CSTCode"") VALUES
  (1, 0, '18', 'A001', 2, 'UN', 350, 700, '1102', '000'), (1, 1, '18', 'A002', 10, 'UN', 20, 200, '1102', '000');
INSERT INTO ""PCH4"" (""DocEntry"", ""LineNum"", ""ObjType"", ""StaType"", ""BaseSum"", ""TaxRate"", ""TaxSum"") VALUES (1, 0, '18', 10, 700, 12, 84), (1, 1, '18', 10, 200, 12, 24);";

        // O cadastro dos parceiros (telefones, e-mail, inscrição municipal) e dos itens (classe, NCM), o número da NFS-e da venda e os
        // outros impostos das linhas: FCP e ICMS diferido na venda, IPI e ICMS-ST (252,00 e 198,00) na compra; o documento do cancelamento da compra.
        private const string CadastrosEImpostos = @"
INSERT INTO ""ONFT"" (""AbsId"", ""Code"") VALUES (2, 'IPI'), (4, 'ICMS-ST'), (5, 'FCP'), (6, 'ICMS-Dif');
INSERT INTO ""OSTT"" (""AbsId"", ""Name"", ""NfTaxId"") VALUES (11, 'IPI', 2), (13, 'ICMS-ST', 4), (14, 'FCP', 5), (15, 'ICMS-Dif', 6);
INSERT INTO ""INV4"" (""DocEntry"", ""LineNum"", ""ObjType"", ""StaType"", ""BaseSum"", ""TaxRate"", ""TaxSum"") VALUES (1, 0, '13', 14, 1000, 2, 20), (1, 0, '13', 15, 1000, 3, 30);
INSERT INTO ""PCH4"" (""DocEntry"", ""LineNum"", ""ObjType"", ""StaType"", ""BaseSum"", ""TaxRate"", ""TaxSum"") VALUES
  (1, 0, '18', 11, 700, 10, 70), (1, 0, '18', 13, 1400, 18, 252), (1, 1, '18', 13, 1100, 18, 198);
INSERT INTO ""OPCH"" (""DocEntry"", ""ObjType"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""CardCode"", ""Serial"", ""Model"", ""BPLId"") VALUES (2, '18', 'C', '2026-01-06', '2026-01-06', 'F001', 550, 39, 1);
INSERT INTO ""PCH1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Quantity"", ""Price"", ""LineTotal"", ""CFOPCode"") VALUES (2, 0, '18', 'A001', 2, 350, 700, '1102');
UPDATE ""OINV"" SET ""U_TX_NDfe"" = '88' WHERE ""DocEntry"" = 1;
INSERT INTO ""OCRD"" (""CardCode"", ""CardName"", ""CardType"", ""Phone1"", ""Phone2"", ""E_Mail"") VALUES ('C001', 'Cliente Alfa', 'C', '1133334444', '1199998888', 'compras@alfa.com');
INSERT INTO ""CRD7"" (""CardCode"", ""Address"", ""TaxId0"", ""TaxId3"") VALUES ('C001', '', '11.222.333/0001-81', '7654321');
INSERT INTO ""ONCM"" (""AbsEntry"", ""NcmCode"") VALUES (1, '8471.30.12');
INSERT INTO ""OITM"" (""ItemCode"", ""ItemName"", ""InvntItem"", ""NCMCode"", ""ItemClass"") VALUES ('A001', 'Notebook', 'Y', 1, '2'), ('A002', 'Instalação', 'N', NULL, '1');
INSERT INTO ""OSCD"" (""AbsEntry"", ""ServiceCD"", ""Descrip"") VALUES (7, '01.07', 'Suporte técnico'); UPDATE ""OITM"" SET ""ISvcCode"" = 7 WHERE ""ItemCode"" = 'A002';";

        /// <summary>
        /// O programa cria a sp_GetMovimento no servidor HANA (o PostgreSQL do substituto) e o repositório dos movimentos a roda
        /// nas duas operações: cada linha das duas notas da filial da entidade vira um movimento, com o participante, o modelo, a
        /// situação (a compra está cancelada; o documento do cancelamento fica fora) e o ICMS e o PIS da linha; a nota de outra filial fica fora. O movimento traz também o
        /// número da nota (e o da prefeitura), os telefones, o e-mail e a inscrição municipal do parceiro, o item de serviço, o FCP, o ICMS
        /// diferido, o IPI destacado e o ICMS-ST como destacado e retido; a sp_GetItens dá a classe, o gênero e o código de serviço de cada item.
        /// A nota dá a chave de acesso, o CNPJ e o CPF que ela não tem vêm vazios, e o item dá a alíquota do ICMS e o CEST.
        /// </summary>
        [Fact]
        public void A_sp_GetMovimento_da_os_movimentos_das_notas_da_entidade_no_periodo()
        {
            // Saved here and put back in finally, since Conectar changes the shared parameters.
            var anterior = Connection.Instance.ConnectionParameter;
            try
            {
                using (var servidor = new PostgresDeTeste())
                {
                    // The company schema and its tables must exist before Conectar.
                    servidor.EmpresaSap("SBODEMOBR");
                    // A null return is taken as a successful connection.
                    Assert.Null(Inicio.Conectar(new Configuracoes { ServerType = "Hana", Server = servidor.Servidor(), UserName = PostgresDeTeste.Usuario, Password = PostgresDeTeste.Senha, DataBase = "SBO_TaxOne", CompanyDb = "SBODEMOBR" }));
                    // The entity reads BusinessPlaceId 1, so document 2 of branch 2 is left out.
                    servidor.Sql("SET search_path TO \"SBODEMOBR\";" + DocumentosSap + CadastrosEImpostos +
                                 "INSERT INTO \"SBO_TaxOne\".\"Entidade\" (\"ID\", \"RazaoSocial\", \"CompanyDb\", \"BusinessPlaceId\") VALUES (1, 'EMPRESA', 'SBODEMOBR', 1);");
                    servidor.Sql(@"UPDATE ""SBODEMOBR"".""OINV"" SET ""U_ChaveAcesso"" = '35260111222333000181550010000010011000000011' WHERE ""DocEntry"" = 1;
UPDATE ""SBODEMOBR"".""OITM"" SET ""U_B1SYS_SPEDICMSRate"" = 18, ""U_TX_CodigoCest"" = '2106400' WHERE ""ItemCode"" = 'A001';
SET search_path TO ""SBODEMOBR"";
INSERT INTO ""ONFT"" (""AbsId"", ""Code"") VALUES (7, 'ICMS-UFDest'), (8, 'FCP-UFDest'), (9, 'ICMS-UFRemet');
INSERT INTO ""OSTT"" (""AbsId"", ""Name"", ""NfTaxId"") VALUES (16, 'ICMS DIFAL', 7), (17, 'FCP DIFAL', 8), (18, 'ICMS partilha', 9);
INSERT INTO ""INV4"" (""DocEntry"", ""LineNum"", ""ObjType"", ""StaType"", ""BaseSum"", ""TaxRate"", ""TaxSum"") VALUES (1, 0, '13', 16, 1000, 6, 60), (1, 0, '13', 17, 1000, 2, 20), (1, 0, '13', 18, 1000, 0, 5);
UPDATE ""INV12"" SET ""StateS"" = 'RJ' WHERE ""DocEntry"" = 1; UPDATE ""OINV"" SET ""U_TX_CodInfAdic"" = 'PE010102' WHERE ""DocEntry"" = 1;");

                    // ObjType '13' sorts before '18', so indexes 0 and 1 are the sale lines and 2
                    // and 3 the purchase lines.
                    var movimentos = new MovimentoRepositorio().GetAll(1, new DateTime(2026, 1, 1), new DateTime(2026, 1, 31))
                        .OrderBy(m => m.ObjType).ThenBy(m => m.LineNum).ToList();

                    Assert.Equal(new[] { "1001/A001/5102/180/16.5", "1001/A002/5102/54/0", "550/A001/1102/84/0", "550/A002/1102/24/0" },
                        movimentos.Select(m => $"{m.Serial}/{m.ItemCode}/{m.Cfop}/{m.ValorIcms:0.##}/{m.ValorPis:0.##}".Replace(',', '.')));
                    var venda = movimentos[0];
                    Assert.Equal((IndicadorOperacaoEnum.Saida, IndicadorEmitenteEnum.EmissaoPropria, "55", "00", "C001", "11.222.333/0001-81", "SP"),
                        (venda.IndicadorOperacao, venda.IndicadorEmitente, venda.Model, venda.Situacao, venda.CardCode, venda.Cnpj, venda.Estado));
                    Assert.Equal((1000m, 18m, 2m, 500m), (venda.BaseIcms, venda.AliqIcms, venda.Qtd, venda.ValorUnitario));
                    // Only C001 has a CRD7 row, so the purchase CNPJ comes empty, not null, like
                    // the sale CPF.
                    Assert.Equal(("35260111222333000181550010000010011000000011", "", ""), (venda.ChaveNfe, venda.Cpf, movimentos[2].Cnpj));
                    // The purchase is CANCELED 'Y', giving situation "02". Its cancellation
                    // document 'C' adds no line.
                    Assert.Equal((IndicadorOperacaoEnum.Entrada, IndicadorEmitenteEnum.Terceiros, "02"), (movimentos[2].IndicadorOperacao, movimentos[2].IndicadorEmitente, movimentos[2].Situacao));
                    // The city-hall number is U_TX_NDfe '88'. The municipal registration is TaxId3
                    // of CRD7, both on the movement and on the participant.
                    Assert.Equal(("1001", "88", "1133334444", "1199998888", "compras@alfa.com", "7654321", "7654321"),
                        (venda.SerialNfse, venda.SerialPrefeitura, venda.Fone1, venda.Participante.Fone2, venda.Email, venda.InscrMunicipal, venda.Participante.Im));
                    // A002, with service code 7, is the service item. FCP is 1000 × 2% = 20 and
                    // the deferred ICMS is 1000 × 3% = 30.
                    Assert.Equal((false, true, 20m, 2m, 30m), (venda.ItemServico, movimentos[1].ItemServico, venda.ValorFcpIcms, venda.AliqFcpIcms, venda.ValorICMSDiferido));
                    // O DIFAL, o FCP e a partilha das categorias da linha; entregue no RJ, fora da UF do destinatário, com o DIFAL e o FCP de entrega; o código de informação adicional da nota, vazio na que não o tem.
                    Assert.Equal((60m, 20m, 5m, "RJ", 60m, 20m, "PE010102", ""), (venda.ValorIcmsICUFD, venda.ValorIcmsPobrezaFCUFD, venda.ValorIcmsPartilhaICUFR, venda.UFEntrega,
                        venda.ValorICMSDifalDEntrega, venda.ValorICMSFCPDEntrega, venda.CodigoInfAdicional, movimentos[2].CodigoInfAdicional));
                    var compra = movimentos[2];
                    Assert.Equal(("550", "550", 70m, 70m), (compra.SerialNfse, compra.SerialPrefeitura, compra.ValorIpi, compra.ValorIpiDestacado));
                    // ICMS-ST is 1400 × 18% = 252 and 1100 × 18% = 198, shown as both itemized and
                    // withheld.
                    Assert.Equal(new[] { "1400/18/252/1400/252/252", "1100/18/198/1100/198/198" }, movimentos.Skip(2).Select(m =>
                        $"{m.BaseIcmsSt:0.##}/{m.AliqIcmsStDestacado:0.##}/{m.ValorIcmsSt:0.##}/{m.BaseIcmsStDestacado:0.##}/{m.ValorICMSSTDestacado:0.##}/{m.ValorICMSSTRetido:0.##}"));

                    var itens = new ItemRepository().GetAll(1).OrderBy(i => i.Codigo);
                    // A001, class 2 with NCM 8471.30.12, gets genre 84. A002, class 1 with no NCM,
                    // gets "00" and service code 01.07, also written without the dot.
                    Assert.Equal(new[] { "A001/2/84//", "A002/1/00/01.07/0107" }, itens.Select(i => $"{i.Codigo}/{i.ItemClass}/{i.Genero}/{i.CodigoServicoFornecimento}/{i.CodigoServico}"));
                    // A002 has no ICMS rate or CEST, so it gives 0 and an empty value.
                    Assert.Equal(new[] { "18/2106400", "0/" }, itens.Select(i => $"{i.AliquotaIcms:0.##}/{i.Cest}"));

                    // Em lotes (os livros e a apuração): a operação e o emitente de cada movimento vêm das colunas IndOper e IndEmit.
                    var emLotes = new MovimentoRepositorio().GetAllFromMovFiscalInBatches(1, new DateTime(2026, 1, 1), new DateTime(2026, 1, 31)).OrderBy(m => m.ObjType).ThenBy(m => m.LineNum);
                    Assert.Equal(new[] { "Saida/Proprio", "Saida/Proprio", "Entrada/Terceiros", "Entrada/Terceiros" }, emLotes.Select(m => $"{m.IndicadorOperacao}/{m.IndicadorEmitente}"));
                }
            }
            finally
            {
                Connection.Instance.ConnectionParameter = anterior;
            }
        }

        /// <summary>
        /// A tarefa IN 86 pela janela, no servidor HANA do substituto: a Sp_GetParceiros grava o cliente da venda na tabela Parceiros,
        /// o linq2db a lê como Participante (colunas CardName, CNPJ, IE, UF, CEP...) e o arquivo 4.9.1 traz o cadastro dele, sem as máscaras.
        /// </summary>
        [Fact]
        public void A_tarefa_IN_86_escreve_o_cadastro_do_parceiro_da_nota_lido_da_tabela_Parceiros()
        {
            var anterior = Connection.Instance.ConnectionParameter;
            // Output folder for the task's files, removed in the finally.
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                using (var servidor = new PostgresDeTeste())
                {
                    servidor.EmpresaSap("SBODEMOBR");
                    Assert.Null(Inicio.Conectar(new Configuracoes { ServerType = "Hana", Server = servidor.Servidor(), UserName = PostgresDeTeste.Usuario, Password = PostgresDeTeste.Senha, DataBase = "SBO_TaxOne", CompanyDb = "SBODEMOBR" }));
                    // BillToDef 'COB' selects the CRD1 address. County '1' is OCNT 1 (São Paulo),
                    // and BR gives country code 1058.
                    servidor.Sql("SET search_path TO \"SBODEMOBR\";" + DocumentosSap + @"
INSERT INTO ""OCRD"" (""CardCode"", ""CardName"", ""CardType"", ""BillToDef"") VALUES ('C001', 'Cliente Alfa', 'C', 'COB');
INSERT INTO ""CRD1"" (""CardCode"", ""Address"", ""AdresType"", ""Street"", ""Block"", ""ZipCode"", ""County"", ""State"", ""Country"") VALUES ('C001', 'COB', 'B', 'Rua das Flores', 'Centro', '01010-000', '1', 'SP', 'BR');
INSERT INTO ""CRD7"" (""CardCode"", ""Address"", ""TaxId0"", ""TaxId1"") VALUES ('C001', '', '11.222.333/0001-81', '110042490114');
INSERT INTO ""OCNT"" (""AbsId"", ""Name"", ""State"", ""IbgeCode"") VALUES (1, 'São Paulo', 'SP', '3550308');
INSERT INTO ""OCRY"" (""Code"", ""Name"", ""CntCodNum"") VALUES ('BR', 'Brasil', '1058');
INSERT INTO ""SBO_TaxOne"".""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"", ""CompanyDb"", ""BusinessPlaceId"") VALUES (1, 'EMPRESA', '12345678000195', 'SBODEMOBR', 1);
INSERT INTO ""SBO_TaxOne"".""IN86Apuracao"" (""ID"", ""EntidadeId"", ""DataInicial"", ""DataFinal"") VALUES (1, 1, '2026-01-01', '2026-01-31');");

                    // The entity goes as text, "1", matching the Entidade and IN86Apuracao rows
                    // inserted above.
                    Tarefas.Todas.Single(t => t.Nome == "IN 86").Executar(new Execucao { Entidade = "1", Inicio = new DateTime(2026, 1, 1), Fim = new DateTime(2026, 1, 31), Pasta = pasta });

                    // Exactly one file of record 4.9.1 must be written.
                    var cadastro = File.ReadAllText(Directory.GetFiles(pasta, "*_491_*").Single());
                    // CNPJ and CEP come without masks. The country code 1058 is followed directly
                    // by CEP 01010000, giving 105801010000.
                    Assert.Matches(@"C001\s*11222333000181\s*110042490114\s+Cliente Alfa\s+Rua das Flores\s+Centro\s+São Paulo\s*SP\s+105801010000", cadastro);
                }
            }
            finally
            {
                Connection.Instance.ConnectionParameter = anterior;
                // Runs after the server is disposed and the parameters restored.
                Directory.Delete(pasta, true);
            }
        }
    }
}
