using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GaldeZa.DI.Excel;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls;
using GaldeZa.DI.ImpressoraFiscal.IntegracaoWelmeLor;
using GaldeZa.DI.Servicos;
using GaldeZa.UI;
using Obberel.DI;
using WelmeLor;
using Xunit;

namespace GaldeZa.DI.Tests
{
    [Collection("Connection")]
    public class ImportacaoTests
    {
        private const string Chave = "35260112345678000195650010000004561000004567";

        private static IXml Ler(string xml) => new XmlProcService().GetXml(xml);

        private static string Arquivo(string extensao) => Path.Combine(Path.GetTempPath(), "GaldeZa_" + Guid.NewGuid().ToString("N") + extensao);

        /// <summary>
        /// A importação de XML pelo leitor que XmlImportService.ImportFromFile usa: a NFC-e autorizada (nfeProc 4.00) dá o
        /// documento com chave, número, série, modelo, emitente, itens e pagamentos, e a situação do protocolo.
        /// </summary>
        [Fact]
        public void XmlDaNfce400AutorizadaViraDocumentoComItensEPagamentos()
        {
            var xml = Ler($@"<?xml version=""1.0"" encoding=""UTF-8""?>
<nfeProc versao=""4.00"" xmlns=""http://www.portalfiscal.inf.br/nfe""><NFe><infNFe versao=""4.00"" Id=""NFe{Chave}"">
 <ide><cUF>35</cUF><mod>65</mod><serie>1</serie><nNF>456</nNF><dhEmi>2026-01-10T14:30:00-03:00</dhEmi><tpAmb>1</tpAmb></ide>
 <emit><CNPJ>12345678000195</CNPJ></emit><dest><CPF>12345678909</CPF><xNome>Maria</xNome></dest>
 <det nItem=""1""><prod><cProd>A1</cProd><xProd>Café</xProd><CFOP>5102</CFOP><uCom>UN</uCom><qCom>2</qCom><vProd>20.00</vProd></prod>
  <imposto><ICMS><ICMS00><orig>0</orig><CST>00</CST><vBC>20.00</vBC><pICMS>18.00</pICMS><vICMS>3.60</vICMS></ICMS00></ICMS></imposto></det>
 <transp><modFrete>9</modFrete></transp><pag><detPag><tPag>03</tPag><vPag>20.00</vPag><card><tBand>02</tBand></card></detPag></pag>
 <infAdic><infCpl>Volte sempre</infCpl></infAdic></infNFe></NFe>
 <protNFe versao=""4.00""><infProt><chNFe>{Chave}</chNFe><cStat>100</cStat></infProt></protNFe></nfeProc>");

            Assert.Equal(XmlTypeEnum.Nfe400, xml.XmlType);
            Assert.Equal(Chave, xml.ChNFe);
            Assert.Equal("456", xml.Nf);
            Assert.Equal(65, xml.Model);
            Assert.Equal("1", xml.SeriesStr);
            Assert.Equal(9, xml.ModFrete);
            Assert.Equal("100", xml.Stat);
            Assert.Equal(new DateTime(2026, 1, 10, 14, 30, 0), xml.DhEmi);
            Assert.Equal("12345678000195", xml.EmitterCnpj);
            Assert.Equal("12345678909", xml.DestCpf);
            Assert.Equal("Volte sempre", xml.InfCpl);
            Assert.Equal(3.60m, xml.Det.Single().Imposto.TaxForIcms.TaxSum);
            Assert.Equal(new[] { 3, 20, 2 }, new[] { xml.Pag.Single().TipoPag, (int)xml.Pag.Single().ValorPag, xml.Pag.Single().BandCartao });
        }

        /// <summary>
        /// Cada leiaute vai para a sua classe: a NF-e 3.10 com os pagamentos do 3.10; o CF-e SAT com data e hora, desconto no
        /// subtotal e o número de série do SAT como equipamento; o cancelamento do SAT com a chave cancelada e a situação
        /// homologada (101); o evento de cancelamento da NF-e com número, série e modelo da chave e o cStat do retorno.
        /// </summary>
        [Fact]
        public void CadaLeiauteViraOSeuDocumento()
        {
            var nfe310 = Ler($@"<NFe xmlns=""http://www.portalfiscal.inf.br/nfe""><infNFe versao=""3.10"" Id=""NFe{Chave}""><ide><mod>55</mod><serie>2</serie><nNF>7</nNF></ide>
 <emit><CNPJ>12345678000195</CNPJ></emit><det nItem=""1""><prod><cProd>B</cProd><CFOP>5405</CFOP><vProd>5.00</vProd></prod><imposto/></det>
 <pag><tPag>01</tPag><vPag>5.00</vPag></pag></infNFe></NFe>");
            Assert.Equal(XmlTypeEnum.Nfe310, nfe310.XmlType);
            Assert.Equal("5405", nfe310.Det.Single().CFOP);
            Assert.Equal(1, nfe310.Pag.Single().TipoPag);
            Assert.Equal(string.Empty, nfe310.Stat);

            var sat = Ler(@"<CFe><infCFe versao=""0.07"" Id=""CFe35260112345678000195590001234560000011234567""><ide><mod>59</mod><nserieSAT>000123456</nserieSAT><nCFe>000001</nCFe>
 <dEmi>20260110</dEmi><hEmi>093015</hEmi></ide><emit><CNPJ>12345678000195</CNPJ></emit>
 <det nItem=""1""><prod><cProd>C</cProd><CFOP>5102</CFOP><vProd>10.00</vProd></prod></det>
 <total><vCFe>9.00</vCFe><DescAcrEntr><vDescSubtot>1.00</vDescSubtot></DescAcrEntr></total><pgto><MP><cMP>01</cMP><vMP>9.00</vMP></MP></pgto></infCFe></CFe>");
            Assert.Equal(XmlTypeEnum.CFeSat, sat.XmlType);
            Assert.Equal(new DateTime(2026, 1, 10, 9, 30, 15), sat.DhEmi);
            Assert.Equal(1m, sat.vDescSubtot);
            Assert.Equal("000123456", sat.NSerieEquipamento);
            Assert.Equal(59, sat.Model);
            Assert.Single(sat.Det);

            var cancelamentoSat = Ler(@"<CFeCanc><infCFe Id=""CFe35260112345678000195590001234560000021234561"" chCanc=""CFe35260112345678000195590001234560000011234567"">
 <ide><mod>59</mod><nserieSAT>000123456</nserieSAT><nCFe>000002</nCFe><dEmi>20260110</dEmi><hEmi>100000</hEmi></ide><emit><CNPJ>12345678000195</CNPJ></emit></infCFe></CFeCanc>");
            Assert.Equal(XmlTypeEnum.CFeSatCancel, cancelamentoSat.XmlType);
            Assert.Equal("35260112345678000195590001234560000011234567", cancelamentoSat.ChCanc);
            Assert.Equal("101", cancelamentoSat.Stat);
            Assert.Empty(cancelamentoSat.Det);

            var evento = Ler($@"<procEventoNFe versao=""1.00"" xmlns=""http://www.portalfiscal.inf.br/nfe"">
 <evento versao=""1.00""><infEvento Id=""ID110111{Chave}01""><tpAmb>1</tpAmb><CNPJ>12345678000195</CNPJ><chNFe>{Chave}</chNFe><dhEvento>2026-01-11T08:00:00-03:00</dhEvento><tpEvento>110111</tpEvento></infEvento></evento>
 <retEvento versao=""1.00""><infEvento><tpAmb>1</tpAmb><cStat>135</cStat><chNFe>{Chave}</chNFe><tpEvento>110111</tpEvento></infEvento></retEvento></procEventoNFe>");
            Assert.Equal(XmlTypeEnum.EventCancel, evento.XmlType);
            Assert.Equal(new object[] { Chave, "456", "1", 65, "135" }, new object[] { evento.ChCanc, evento.Nf, evento.SeriesStr, evento.Model, evento.Stat });

            Assert.Null(Ler("não é XML"));
            Assert.Null(Ler(@"<NFe xmlns=""http://www.portalfiscal.inf.br/nfe""><infNFe versao=""2.00""/></NFe>"));
        }

        /// <summary>
        /// O CF-e SAT de dois itens: cada item traz os impostos que o XmlImportService grava no item do cupom, os da reforma tributária
        /// (CBS, IBS, IS), que o leiaute do SAT não tem, vazios como os da NF-e sem o grupo.
        /// </summary>
        [Fact]
        public void ItensDoCfeSatTrazemOsImpostosDaReformaVazios()
        {
            var sat = Ler(@"<CFe><infCFe versao=""0.07"" Id=""CFe35260112345678000195590001234560000031234567""><ide><mod>59</mod><nserieSAT>000123456</nserieSAT><nCFe>000003</nCFe>
 <dEmi>20260110</dEmi><hEmi>093015</hEmi></ide><emit><CNPJ>12345678000195</CNPJ></emit>
 <det nItem=""1""><prod><cProd>C</cProd><CFOP>5102</CFOP><vProd>10.00</vProd></prod><imposto><ICMS><ICMS00><Orig>0</Orig><CST>00</CST><pICMS>18.00</pICMS><vICMS>1.80</vICMS></ICMS00></ICMS></imposto></det>
 <det nItem=""2""><prod><cProd>D</cProd><CFOP>5102</CFOP><vProd>20.00</vProd></prod><imposto><ICMS><ICMS00><Orig>0</Orig><CST>00</CST><pICMS>18.00</pICMS><vICMS>3.60</vICMS></ICMS00></ICMS></imposto></det>
 <total><vCFe>30.00</vCFe></total><pgto><MP><cMP>01</cMP><vMP>30.00</vMP></MP></pgto></infCFe></CFe>");

            Assert.Equal(new[] { 1.80m, 3.60m }, sat.Det.Select(d => d.Imposto.TaxForIcms.TaxSum));
            Assert.All(sat.Det, d => Assert.Equal(new[] { 0m, 0m, 0m, 0m, 0m }, new[] { d.Imposto.TaxForCbs.BaseSum, d.Imposto.TaxForIbsUf.TaxSum, d.Imposto.TaxForIbsMun.TaxRate,
                d.Imposto.TaxForIs.BaseSum, TaxOne.Tipos.StringExtentions.ToDecimalSafe(d.Imposto.ImpostosDaReformaTributaria.PercentualAliquotaEfetivaCBS) }));
        }

        /// <summary>
        /// Códigos de serviço: a planilha escrita com os títulos do cadastro (pelo ExportadorParaExcel, sobre o SLDocument) é lida
        /// pelo ImportadorDeExcel, uma tabela por folha, e vira os códigos de serviço, com os números e as marcas convertidos.
        /// </summary>
        [Fact]
        public void PlanilhaDeCodigosDeServicoViraOsCodigos()
        {
            var caminho = Arquivo(string.Empty);
            var d = typeof(CodigoServico.FieldsDescription);
            string Titulo(string campo) => (string)d.GetField(campo).GetValue(null);
            var colunas = new[] { "ItemCode", "ItemName", "State", "CountyId", "CountyName", "NumeroCodigoServico", "NumeroCodigoAtividade", "CodigoCTISS", "CodigoCnae",
                    "DescricaoCnae", "DescricaoServico", "CodigoNBS", "DescricaoNBS", "PercentualIBPT", "DescricaoTributacaoMunicipio", "DiaVencimentoIss",
                    "NaoEnviarDiaVencimentoIss", "DescCodigoServico", "ConsiderarBeneficioFiscal", "NumeroDoBeneficioMunicipal", "IndicadorDaOperacao" }
                .ToDictionary(c => c, Titulo);
            var exportador = new ExportadorParaExcel();
            exportador.Adicionar(new List<object>
            {
                new { ItemCode = "SERV01", State = "SP", CountyId = "3550308", NumeroCodigoServico = "1.05", PercentualIBPT = "13.45", DiaVencimentoIss = "10", NaoEnviarDiaVencimentoIss = "True" },
                new { ItemCode = "SERV02", State = "RJ", CountyId = "3304557", NumeroCodigoServico = "7.02", PercentualIBPT = "", DiaVencimentoIss = "", NaoEnviarDiaVencimentoIss = "False" }
            }, colunas, "Codigos");
            exportador.Exportar(caminho);
            try
            {
                var folhas = new ImportadorDeExcel().LeituraDeArquivoExcel(caminho + ".xlsx");
                Assert.Equal("Codigos", folhas.Single().TableName);

                var codigos = new CodigoServico().CarregarArquivoExcel(folhas.Single());

                Assert.Equal(new[] { "SERV01", "SERV02" }, codigos.Select(c => c.ItemCode));
                Assert.Equal(3550308, codigos[0].CountyId);
                Assert.Equal("1.05", codigos[0].NumeroCodigoServico);
                Assert.Equal((short)10, codigos[0].DiaVencimentoIss);
                Assert.True(codigos[0].NaoEnviarDiaVencimentoIss);
                Assert.Equal(0m, codigos[1].PercentualIBPT);
                Assert.False(codigos[1].NaoEnviarDiaVencimentoIss);

                // o arquivo .csv, separado por ponto e vírgula, é lido como uma folha
                File.WriteAllText(caminho + ".csv", "ItemCode;State\r\nSERV03;SP\r\n");
                var csv = new ImportadorDeExcel().LeituraDeArquivoExcel(caminho + ".csv").Single();
                Assert.Equal("SERV03", csv.Rows.Cast<System.Data.DataRow>().Single()["ItemCode"]);
            }
            finally
            {
                File.Delete(caminho + ".csv");
                File.Delete(caminho + ".xlsx");
            }
        }

        /// <summary>Os códigos da DMS de Goiânia vêm do arquivo delimitado por ponto e vírgula, com município e estado sem espaços.</summary>
        [Fact]
        public void ArquivoDaDmsGoianiaViraOsCodigosDosMunicipios()
        {
            var caminho = Arquivo(".txt");
            File.WriteAllText(caminho, "25300;Goiânia ;GO\n3550308; São Paulo;SP\n");
            try
            {
                var codigos = new CodigoDmsGoianiaService().ReadFromFile(caminho);

                Assert.Equal(new[] { "25300 Goiânia GO", "3550308 São Paulo SP" }, codigos.Select(c => $"{c.Codigo} {c.Municipio} {c.Estado}"));
                Assert.Throws<Exception>(() => new CodigoDmsGoianiaService().ReadFromFile(caminho + ".faltando"));
            }
            finally
            {
                File.Delete(caminho);
            }
        }
        private static IntegracaoPdv Integracao(string pasta, string senha, string mes) => new IntegracaoPdv
        {
            CdEmpresa = "77", Usuario = "loja", Senha = senha, Situacao = 0, Periodo = (int)IntegracaoPdvPeriodoEnum.Mes,
            DataFormatada = mes, DataConsulta = DateTime.ParseExact(mes, "yyyy-MM", null), Caminho = pasta
        };

        private static ServidorWelmeLor Portal()
        {
            var portal = new ServidorWelmeLor("segredo");
            ServicoWelmeLorApi.EnderecoDaApi = ServicoWelmeLorApi.EnderecoDosArquivos = ServicoWelmeLorApi.EnderecoDaAutenticacao = portal.Endereco;
            portal.AdicionarNota("77", new DateTime(2026, 1, 10), "nfce1.xml", "<NFe/>");
            portal.AdicionarNota("77", new DateTime(2026, 1, 20), "nfce2.xml", "<NFe/>", cancelada: true);
            portal.AdicionarNota("77", new DateTime(2026, 2, 1), "nfce3.xml", "<NFe/>");
            portal.AdicionarNota("88", new DateTime(2026, 1, 10), "outra.xml", "<NFe/>");
            return portal;
        }

        /// <summary>
        /// Download do movimento do PDV pelo serviço da integração: a API autentica a conta e acha o arquivo do mês, o serviço o baixa,
        /// extrai as pastas aa/mm e move os XML da empresa naquele mês para a pasta da integração, sem deixar o arquivo compactado.
        /// </summary>
        [Fact]
        public void DownloadDoMovimentoDoPdvTrazOsXmlDoMesParaAPasta()
        {
            var pasta = Directory.CreateDirectory(Arquivo(string.Empty)).FullName;
            using (Portal())
            {
                var integracao = Integracao(pasta, "segredo", "2026-01");
                var url = new ServicoWelmeLorApi(integracao).ObterUrlDeDownload();
                Assert.True(url.TemMovimento);
                integracao.Hash = url.Codigohash;

                var servico = new ServicoIntegracaoWelmeLor();
                var arquivo = servico.RealizarDownloadDoEcf(integracao);
                servico.ExtrairArquivos(arquivo);
                servico.MoverArquivos(integracao, arquivo);

                Assert.Equal(new[] { "nfce1.xml", "nfce2.xml" }, Directory.GetFileSystemEntries(pasta).Select(Path.GetFileName).OrderBy(n => n));
            }
            Directory.Delete(pasta, true);
        }

        /// <summary>O mês sem notas volta sem movimento e com a mensagem do portal; a conta com a senha errada não passa da autenticação.</summary>
        [Fact]
        public void PortalSemMovimentoOuComSenhaErrada()
        {
            using (Portal())
            {
                var semNotas = new ServicoWelmeLorApi(Integracao(Path.GetTempPath(), "segredo", "2026-03")).ObterUrlDeDownload();
                Assert.False(semNotas.TemMovimento);
                Assert.Contains("foram encontradas notas", semNotas.Menssagem);

                var erro = Assert.ThrowsAny<Exception>(() => new ServicoWelmeLorApi(Integracao(Path.GetTempPath(), "errado", "2026-01")).ObterUrlDeDownload());
                Assert.Contains("Cliente não autorizado", erro.Message);
            }
        }
        /// <summary>
        /// Cat 52 pela janela, com o banco num PostgreSQL do teste: o arquivo de duas reduções Z (COO 120 do dia 5 e COO 130 do dia 6), cada uma com o seu cupom
        /// tributado a 18%, grava cada item e cada imposto só na redução que o fecha, e não em todas.
        /// </summary>
        [Fact]
        public void Cat52GravaOsItensEOsImpostosSoNaReducaoZDoCupom()
        {
            var anterior = Connection.Instance.ConnectionParameter;
            var pasta = Directory.CreateDirectory(Arquivo(string.Empty)).FullName;
            string Ecf(string registro) => registro + "BE0123456789012345  " + " " + "MP-4200 TH".PadRight(20);
            string E12(int crz, int coo, string dia, string venda) => Ecf("E12") + "01" + $"{crz:D6}{coo:D6}000001{dia}{dia}120000" + venda.PadLeft(14, '0') + "N";
            string E14(int coo, string dia, string total) => Ecf("E14") + "01" + $"{coo:D6}{coo:D6}{dia}" + total.PadLeft(14, '0') + new string('0', 13) + "V" + new string('0', 13) + "V" + total.PadLeft(14, '0') + "N" + new string('0', 13) + "D" + new string(' ', 54);
            string E15(int coo, string item, string total) => Ecf("E15") + "01" + $"{coo:D6}{coo:D6}001" + item.PadRight(14) + "Produto".PadRight(100) + "0000100UN " + total.PadLeft(8, '0') + new string('0', 16) + total.PadLeft(14, '0') + "01T1800N" + new string('0', 33) + "A22";
            string E13(int crz, string total) => Ecf("E13") + "01" + $"{crz:D6}" + "01T1800" + total.PadLeft(13, '0');
            var arquivo = Path.Combine(pasta, "cat52.txt");
            File.WriteAllLines(arquivo, new[]
            {
                "E01BE0123456789012345  " + " " + "ECF-IF ".PadRight(7) + "BEMATECH".PadRight(20) + "MP-4200 TH".PadRight(20) + "01.00.01".PadRight(10) + "20200101120000001" + "11222333000181" + "CRZ" + "000010000011" + "2026030520260306" + "01.00.00" + "01.00.00".PadRight(15),
                Ecf("E02") + "11222333000181" + "123456789".PadRight(14) + "COMERCIO TESTE".PadRight(40) + new string(' ', 120) + "20200101120000" + "000001" + "15000".PadLeft(18, '0') + "01",
                E12(10, 120, "20260305", "5000"), E12(11, 130, "20260306", "10000"), E13(10, "5000"), E13(11, "10000"),
                E14(101, "20260305", "5000"), E14(125, "20260306", "10000"), E15(101, "A001", "5000"), E15(125, "A002", "10000")
            });
            try
            {
                using (var servidor = new PostgresDeTeste())
                {
                    servidor.EmpresaSap("SBODEMOBR");
                    Assert.Null(Inicio.Conectar(new Configuracoes { ServerType = "Hana", Server = servidor.Servidor(), UserName = PostgresDeTeste.Usuario, Password = PostgresDeTeste.Senha, DataBase = "SBO_TaxOne", CompanyDb = "SBODEMOBR" }));
                    servidor.Sql(@"INSERT INTO ""SBO_TaxOne"".""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"", ""IE"", ""UF"", ""CompanyDb"") VALUES (7, 'COMERCIO TESTE', '11222333000181', '123456789', 'SP', 'SBODEMOBR');");

                    Tarefas.Todas.Single(t => t.Nome == "Cat 52 (ECF) e NFC-e/SAT").Executar(new Execucao { Entidade = "7", Inicio = new DateTime(2026, 3, 1), Fim = new DateTime(2026, 3, 31), Pasta = arquivo });

                    var reducoes = DBTaxOne.GetAll<GaldeZa.DI.ImpressoraFiscal.MovEcf>().ToDictionary(m => m.ID, m => m.ContadorReducaoZ);
                    Assert.Equal(new[] { "10 A001 50", "11 A002 100" }, DBTaxOne.GetAll<GaldeZa.DI.ImpressoraFiscal.MovEcfItem>().Select(i => $"{reducoes[i.MovEcfId]} {i.ItemCode} {i.PrecoItem:0}").OrderBy(i => i));
                    Assert.Equal(new[] { "10 9", "11 18" }, DBTaxOne.GetAll<GaldeZa.DI.ImpressoraFiscal.MovEcfImposto>().Select(i => $"{reducoes[i.MovECF]} {i.Imposto:0}").OrderBy(i => i));
                }
            }
            finally
            {
                Connection.Instance.ConnectionParameter = anterior;
                GaldeZa.Ecf.UI.AppExtentions.Kernel = null;
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>
        /// As importações que gravam no banco, pela janela: cada tarefa acha a entidade, a escrituração ou o cadastro pelo banco e chama o
        /// serviço da importação; sem servidor, mostra o erro de conexão (as de planilha e arquivo leem o arquivo antes).
        /// </summary>
        [Theory]
        [InlineData("Importação de XML (NF-e, NFC-e, CF-e)")]
        [InlineData("Cat 52 (ECF) e NFC-e/SAT")]
        [InlineData("DIMP: importação dos registros (planilha)")]
        [InlineData("Download do movimento do PDV (WelmeLor)")]
        [InlineData("Sistemas externos: Skill")]
        [InlineData("Sistemas externos: CashOne")]
        [InlineData("Sistemas externos: AGL/Tax4All")]
        [InlineData("Sistemas externos: MasterMaq")]
        [InlineData("Códigos de municípios da DMS Goiânia (arquivo)")]
        public void TarefaDeImportacaoChamaOServicoPeloBanco(string nome)
        {
            var anterior = Connection.Instance.ConnectionParameter;
            Connection.Instance.ConnectionParameter = new ConnectionParameter { DbServerType = DbServerType.SqlServer2008, Server = "127.0.0.1,1", Database = "SBO_TaxOne", UserName = "sa", DBPassword = "x" };
            var arquivo = Arquivo(".txt");
            File.WriteAllText(arquivo, "25300;Goiânia;GO\n");
            try
            {
                var erro = Record.Exception(() => Tarefas.Todas.Single(t => t.Nome == nome).Executar(new Execucao { Entidade = "1", Inicio = new DateTime(2026, 1, 1), Fim = new DateTime(2026, 1, 31), Pasta = arquivo }));

                Assert.IsAssignableFrom<System.Data.Common.DbException>(erro);
            }
            finally
            {
                Connection.Instance.ConnectionParameter = anterior;
                File.Delete(arquivo);
            }
        }
    }
}
