/*
 * Tests for generating the SEF II files (LA-ICMS, LA-GIA/ICMS, e-Doc and the others chosen by
 * ConteudoArquivo), the movement filters, the FCP report and the CIAP services. Most SEF tests
 * fill an in-memory IStoreSef, pass it through SefFileFactory and Gerar to a temporary file, and
 * then check single records by splitting the pipe-delimited lines. The CIAP tests call the credit,
 * G126, layout and Excel services directly. One test runs the whole appropriation task against a
 * test database and reads the closing back. Tests that replace the global kernel or the connection
 * parameter put the previous value back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Apuracao.ApuracaoImpostos;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Ciap;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.SefII;
using GaldeZa.DI.SefII.Arquivos;
using GaldeZa.DI.SefII.TabelaExternas;
using GaldeZa.DI.SEFII;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Dominio.Apuracao.AjusteApuracaoRelatorio;
using Xunit;
using Item = GaldeZa.DI.Sped.Item;
using Unidade = GaldeZa.DI.Sped.Unidade;

namespace GaldeZa.DI.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel with each other, and some tests here
    /// replace the static Kernel and the connection parameter for a while.
    /// </summary>
    [Collection("Connection")]
    public class SpedSefCiapTests
    {
        /// <summary>Os dados do SEF II já carregados, em memória: LoadMoviment não vai ao banco.</summary>
        private sealed class StoreSefEmMemoria : IStoreSef
        {
            /// <summary>
            /// The defaults describe one month and one establishment, so most tests only need to
            /// add movements.
            /// </summary>
            public int EntidadeId { get; set; } = 1;
            /// <summary>
            /// This CNPJ is the one that Gerar passes to CreateFile and that the first test expects
            /// in the 0000 line.
            /// </summary>
            public Entidade Entidade { get; set; } = new Entidade { ID = 1, RazaoSocial = "Empresa Pernambucana Ltda", CNPJ = "11222333000181", IE = "123456789" };
            public DateTime DataInicio { get; set; } = new DateTime(2024, 3, 1);
            public DateTime DataFinal { get; set; } = new DateTime(2024, 3, 31);
            public LayoutVersaoSefEnum VersaoLayout { get; set; }
            public FinalidadeSpedFiscalEnum Finalidade { get; set; }
            public ConteudoArquivoSefEnum ConteudoArquivo { get; set; }
            public PerfilContribuinteSef PerfilContribuinte { get; set; } = new PerfilContribuinteSef();
            public GuiaInformacoesEconomicoFiscaisEnum GuiaInformacoesEconomicoFiscaisEnum { get; set; }
            public List<Movimento> Movimentos { get; set; } = new List<Movimento>();
            public ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; } = new ApuracaoPeriodoResumo();
            public List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsDetalhe { get; set; } = new List<ApuracaoPeriodoDetalhe>();
            public ApuracaoPeriodoResumo ResumoApuracaoIcmsSt { get; set; } = new ApuracaoPeriodoResumo();
            public ApuracaoPeriodoResumo ResumoApuracaoIpi { get; set; } = new ApuracaoPeriodoResumo();
            public List<AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; } = new List<AjusteApuracaoMovimento>();
            public List<AjusteApuracaoMovimento> AjusteApuracaoIpi { get; set; } = new List<AjusteApuracaoMovimento>();
            public List<Participante> Participantes { get; set; } = new List<Participante>();
            /// <summary>
            /// The establishment is in PE. That makes the SP sales in the cancellation test
            /// interstate (CFOP 6102), while the CFOP 5xxx/1xxx movements are in-state.
            /// </summary>
            public Estabelecimento Estabelecimento { get; set; } = new Estabelecimento { Codigo = 1, Nome = "Empresa Pernambucana Ltda", Cnpj = "11222333000181", IE = "123456789", UF = "PE", CodigoMunicipio = 2611606 };
            public Contabilista Contabilistas { get; set; } = new Contabilista { Nome = "Joao Contador", Cpf = "98765432100", Crc = "PE-123456", Uf = "PE" };
            public Responsavel Responsavel { get; set; } = new Responsavel();
            public List<Unidade> Unidades { get; set; } = new List<Unidade>();
            public List<Item> Items { get; set; } = new List<Item>();
            public IList<Natureza> NaturezasOperacoes { get; set; } = new List<Natureza>();
            public List<InformacaoComplementar> InformacoesComplementares { get; set; } = new List<InformacaoComplementar>();
            public IEnumerable<PlanoConta> PlanoContas { get; set; } = new List<PlanoConta>();
            public IEnumerable<CentroCusto> CentroCustos { get; set; } = new List<CentroCusto>();
            public List<ReducaoZ> ReducoesZ { get; set; } = new List<ReducaoZ>();
            public List<EquipamentoEcf> EquipamentosEcfs { get; set; } = new List<EquipamentoEcf>();
            public List<GaldeZa.DI.SpedFiscal.InventarioFiscalItem> InventarioItens { get; set; } = new List<GaldeZa.DI.SpedFiscal.InventarioFiscalItem>();
            public string CodigoBeneficiarioIcms { get; set; }
            public string CodigoBeneficiarioIss { get; set; }
            public int InventarioId { get; set; }
            /// <summary>
            /// The method does nothing, so a generator sees only what the test put into the
            /// properties.
            /// </summary>
            public void LoadMoviment() { }
        }

        /// <summary>
        /// Gerar creates a uniquely named folder under the temp path and builds the file there. It
        /// returns the file's lines and deletes the folder recursively even if generation or an
        /// assertion fails.
        /// </summary>
        private static string[] Gerar(Func<IStoreSef, Arquivo> arquivo, IStoreSef store)
        {
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "GaldeZa.Testes.Sef." + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                // CreateFile returns the path of the written file, which is read back whole.
                return File.ReadAllLines(arquivo(store).CreateFile(pasta, "11222333000181"));
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>Cada arquivo do SEF II abre com o 0000 do estabelecimento e fecha com o 9999 que conta as suas linhas.</summary>
        [Theory]
        [InlineData(ConteudoArquivoSefEnum.ClassificacaoSefii)]
        [InlineData(ConteudoArquivoSefEnum.ResumosInformacoesConsolidadas)]
        [InlineData(ConteudoArquivoSefEnum.ExtratoDocumentosFiscais)]
        [InlineData(ConteudoArquivoSefEnum.LivroDeRegistroDoInventario)]
        [InlineData(ConteudoArquivoSefEnum.ControlesFiscais)]
        public void ArquivoDoSefIIAbreCom0000EFechaComOTotalDeLinhas(ConteudoArquivoSefEnum conteudo)
        {
            // Only the content kind changes between cases. With no movements, every file kind
            // still has to open and close correctly.
            var store = new StoreSefEmMemoria { ConteudoArquivo = conteudo };

            var linhas = Gerar(s => new SefFileFactory(s).Create(), store);

            Assert.StartsWith("|0000|", linhas[0]);
            Assert.Contains("|11222333000181|", linhas[0]);
            // The 9999 count includes the 0000 and 9999 lines themselves, so it equals the length
            // of the array read back.
            Assert.Equal($"|9999|{linhas.Length}|", linhas.Last());
        }

        /// <summary>
        /// LA-ICMS e LA-GIA/ICMS com uma venda para SP cancelada (situação 02): o E020 lista-a como cancelada (90), mas os totais por CFOP, por
        /// operação e por UF (E310, E330, G400, G410, G460, 8030, 8040 e 8535) e o ICMS-ST das saídas para outras UFs (G420) só somam a venda que vale, e o G050 a conta;
        /// o G025 resume as duas notas do modelo e da série numa linha: a primeira e a última, uma que vale e uma cancelada.
        /// </summary>
        [Fact]
        public void LaIcmsELaGiaListamANotaCanceladaMasNaoASomam()
        {
            // Serial is 100 plus DocEntry, giving 101 and 102. The G025 assertion below expects
            // these as the first and last numbers.
            Movimento Venda(int docEntry, string situacao, decimal valor) => new Movimento
            {
                IndicadorOperacao = IndicadorOperacaoEnum.Saida, ObjType = 13, DocEntry = docEntry, Serial = 100 + docEntry, Model = "55", Cfop = "6102", Estado = "SP", Situacao = situacao,
                DocDoc = new DateTime(2024, 3, 5), DocLanc = new DateTime(2024, 3, 5), Item = "A001", ValorContabil = valor, BaseIcms = valor, AliqIcms = 12m, ValorIcms = valor * 0.12m, Utilizacao = 1, Participante = new Participante()
            };
            var store = new StoreSefEmMemoria { NaturezasOperacoes = new List<Natureza> { new Natureza { Codigo = 1, ClasseOperacao = "1" } } };
            // The valid sale is 2010.00 and the cancelled one (situation 02) is 3200.00. A total
            // that wrongly included both would be 5210.00.
            store.Movimentos.AddRange(new[] { Venda(1, "00", 2010m), Venda(2, "02", 3200m) });
            // ICMS-ST of 265.32 on the valid sale and 422.40 on the cancelled one. G420 must end
            // with 265.32 only.
            store.Movimentos[0].ValorIcmsSt = 265.32m;
            store.Movimentos[1].ValorIcmsSt = 422.40m;

            // The same store is generated twice, once as LA-ICMS and once as LA-GIA/ICMS, by
            // switching only ConteudoArquivo.
            store.ConteudoArquivo = ConteudoArquivoSefEnum.ClassificacaoSefii;
            var laIcms = Gerar(s => new SefFileFactory(s).Create(), store);
            store.ConteudoArquivo = ConteudoArquivoSefEnum.ResumosInformacoesConsolidadas;
            var laGia = Gerar(s => new SefFileFactory(s).Create(), store);

            // Registros keeps the lines whose record code (the text between the first two pipes)
            // is one of the given codes.
            string[] Registros(string[] linhas, params string[] registros) => linhas.Where(l => registros.Any(r => l.StartsWith($"|{r}|"))).ToArray();
            // Field 6 of E020 holds the situation. The valid note is written as 00 and the
            // cancelled one as 90, one line each.
            Assert.Equal(new[] { "00", "90" }, Registros(laIcms, "E020").Select(l => l.Split('|')[6]));
            Assert.StartsWith("|G400|2010,00|", Registros(laGia, "G400").Single());
            // No total line may contain 3200 (the cancelled sale alone) or 5210 (both sales
            // added). The expected result is an empty sequence.
            Assert.Equal(new string[0], Registros(laIcms, "E305", "E310", "E330", "E520", "E525").Concat(Registros(laGia, "G050", "G400", "G410", "G460", "8030", "8040", "8535", "8550")).Where(l => l.Contains("3200") || l.Contains("5210")));
            Assert.Contains(Registros(laIcms, "E310"), l => l.Contains("|6102|") && l.Contains("|2010,00|"));
            Assert.EndsWith("|265,32|", Registros(laGia, "G420").Single());
            // G050 counts documents, and field 6 must be 1 because only the valid note counts.
            Assert.Equal("1", Registros(laGia, "G050").Single().Split('|')[6]);
            // Fields 7 to 10 of the single G025 line: first number 101, last number 102, then 1
            // and 1 for the valid and cancelled notes.
            Assert.Equal(new[] { "101", "102", "1", "1" }, Registros(laGia, "G025").Single().Split('|').Skip(7).Take(4));
        }

        /// <summary>
        /// LA-GIA/ICMS: o G420 leva ao VL_02 o crédito do resumo da apuração do ICMS-ST, e ao VL_01 o do ICMS próprio; o total de créditos do 8560 (VL_08) é só o do
        /// ICMS próprio, e o 8565 escreve uma linha por código de ajuste, com a soma dos seus valores.
        /// </summary>
        [Fact]
        public void LaGiaG420SeparaOCreditoDoIcmsEODoIcmsSt()
        {
            var store = new StoreSefEmMemoria { ConteudoArquivo = ConteudoArquivoSefEnum.ResumosInformacoesConsolidadas };
            // ICMS credit 1000.00 and ICMS-ST credit 150.00 come from two different summaries, so
            // a swap shows up in G420.
            store.ResumoApuracaoIcms.ValorCreditoMovFiscal = 1000m;
            store.ResumoApuracaoIcmsSt.ValorCreditoMovFiscal = 150m;
            // Two adjustments with code 101 (30 + 20) and one with 205 (7). 8565 must give 101 →
            // 50,00 and 205 → 7,00.
            store.AjusteApuracaoIcms.AddRange(new[] { new AjusteApuracaoMovimento { AjusteApuracao = "101", Valor = 30m }, new AjusteApuracaoMovimento { AjusteApuracao = "101", Valor = 20m }, new AjusteApuracaoMovimento { AjusteApuracao = "205", Valor = 7m } });

            var linhas = Gerar(s => new SefFileFactory(s).Create(), store);
            var g420 = linhas.Single(l => l.StartsWith("|G420|")).Split('|');

            // Fields 2 and 3 of G420 are VL_01 and VL_02.
            Assert.Equal(new[] { "1000,00", "150,00" }, new[] { g420[2], g420[3] });
            // Field 6 of 8560 must be 1000,00, with the 150.00 ICMS-ST credit left out.
            Assert.Equal("1000,00", linhas.Single(l => l.StartsWith("|8560|")).Split('|')[6]);
            Assert.Equal(new[] { "|8565|101|50,00|", "|8565|205|7,00|" }, linhas.Where(l => l.StartsWith("|8565|")));
        }

        /// <summary>LA-ICMS: duas notas de comunicação (modelo 21) do mesmo participante, dia e série saem em dois E100, cada uma com o seu número.</summary>
        [Fact]
        public void LaIcmsEscreveUmE100PorNota()
        {
            // The two notes differ only in number, so any grouping by participant, day and series
            // would merge them.
            Movimento Nota(int numero) => new Movimento
            {
                IndicadorOperacao = IndicadorOperacaoEnum.Entrada, ObjType = 18, DocEntry = numero, Serial = numero, Model = "21", SeriesStr = "1", CardCode = "F001", Cfop = "1303", Estado = "PE", Situacao = "00",
                DocDoc = new DateTime(2024, 3, 5), DocLanc = new DateTime(2024, 3, 5), ValorContabil = 100m, Utilizacao = 1, Participante = new Participante { Codigo = "F001" }
            };
            var store = new StoreSefEmMemoria { ConteudoArquivo = ConteudoArquivoSefEnum.ClassificacaoSefii, NaturezasOperacoes = new List<Natureza> { new Natureza { Codigo = 1, ClasseOperacao = "1" } } };
            store.Movimentos.AddRange(new[] { Nota(501), Nota(502) });

            var e100 = Gerar(s => new SefFileFactory(s).Create(), store).Where(l => l.StartsWith("|E100|")).ToArray();

            // Field 12 of E100 is the note number. The numbers are sorted because the test does
            // not fix the output order.
            Assert.Equal(new[] { "501", "502" }, e100.Select(l => l.Split('|')[12]).OrderBy(n => n));
        }

        /// <summary>
        /// LA-ICMS: o E540 da apuração do IPI leva a diferença entre débitos e créditos só ao saldo devedor, quando os débitos são maiores, e zera o credor;
        /// o E305 de cada dia leva ao VL_BC_IPI a base do IPI das notas, não a do ICMS.
        /// </summary>
        [Fact]
        public void LaIcmsE540DaOSaldoDoIpiSoAoLadoDevedor()
        {
            // The IPI amount also sets DocEntry and Serial, so the two notes get different
            // numbers. BaseIcms 800 and BaseIpi 1000 differ on purpose.
            Movimento Nota(IndicadorOperacaoEnum operacao, string cfop, decimal ipi) => new Movimento
            {
                IndicadorOperacao = operacao, ObjType = 13, DocEntry = (int)ipi, Serial = (int)ipi, Model = "55", SeriesStr = "1", Cfop = cfop, Estado = "PE", Situacao = "00",
                DocDoc = new DateTime(2024, 3, 5), DocLanc = new DateTime(2024, 3, 5), ValorContabil = 1000m, BaseIcms = 800m, BaseIpi = 1000m, ValorIpi = ipi, Utilizacao = 1, Participante = new Participante()
            };
            var store = new StoreSefEmMemoria { ConteudoArquivo = ConteudoArquivoSefEnum.ClassificacaoSefii, NaturezasOperacoes = new List<Natureza> { new Natureza { Codigo = 1, ClasseOperacao = "1" } } };
            // IPI debit 100 on the exit and credit 30 on the entry. 100 − 30 = 70 goes to the
            // debit balance and the credit balance stays 0,00.
            store.Movimentos.AddRange(new[] { Nota(IndicadorOperacaoEnum.Saida, "5101", 100m), Nota(IndicadorOperacaoEnum.Entrada, "1101", 30m) });

            var linhas = Gerar(s => new SefFileFactory(s).Create(), store);
            var e540 = linhas.Single(l => l.StartsWith("|E540|")).Split('|');

            // Fields 15 and 16 of E540 are the debit and credit balances.
            Assert.Equal(new[] { "70,00", "0,00" }, e540.Skip(15).Take(2));
            // Both E305 lines must carry 1000,00 in field 20, the IPI base, and not the 800.00
            // ICMS base.
            Assert.Equal(new[] { "1000,00", "1000,00" }, linhas.Where(l => l.StartsWith("|E305|")).Select(l => l.Split('|')[20]));
        }

        /// <summary>LA-GIA/ICMS: o 8525 dos itens incentivados leva ao NBMSH o NCM do item, não o seu código.</summary>
        [Fact]
        public void LaGia8525LevaONcmDoItem()
        {
            var store = new StoreSefEmMemoria { ConteudoArquivo = ConteudoArquivoSefEnum.ResumosInformacoesConsolidadas };
            // The item code is A001 and its NCM is 73181500. 8525 must show the code, the
            // description, then the NCM and the unit, in that order.
            store.Items.Add(new Item { Codigo = "A001", Descricao = "Parafuso", CodigoNcm = "73181500", Unidade = "UN" });
            store.Movimentos.Add(new Movimento
            {
                IndicadorOperacao = IndicadorOperacaoEnum.Saida, ObjType = 13, DocEntry = 1, Serial = 1, Model = "55", Cfop = "5101", Estado = "PE", Situacao = "00",
                DocDoc = new DateTime(2024, 3, 5), DocLanc = new DateTime(2024, 3, 5), Item = "A001", ValorContabil = 100m, Utilizacao = 1, Participante = new Participante()
            });

            var linhas = Gerar(s => new SefFileFactory(s).Create(), store);

            Assert.StartsWith("|8525|A001|Parafuso|73181500|UN|", linhas.Single(l => l.StartsWith("|8525|")));
        }

        /// <summary>LA-GIA/ICMS: o 8110 soma o ICMS da compra do ativo (1551) que vale, e não o da nota cancelada.</summary>
        [Fact]
        public void LaGia8110NaoSomaANotaCancelada()
        {
            var store = new StoreSefEmMemoria { ConteudoArquivo = ConteudoArquivoSefEnum.ResumosInformacoesConsolidadas };
            // Both purchases use CFOP 1551. The valid one has ICMS 180.00 and the cancelled one
            // 70.00.
            Movimento Compra(int docEntry, string situacao, decimal icms) => new Movimento
            {
                IndicadorOperacao = IndicadorOperacaoEnum.Entrada, ObjType = 18, DocEntry = docEntry, Serial = docEntry, Model = "55", Cfop = "1551", Estado = "PE", Situacao = situacao,
                DocDoc = new DateTime(2024, 3, 5), DocLanc = new DateTime(2024, 3, 5), Item = "A001", ValorContabil = 1000m, ValorIcms = icms, Utilizacao = 1, Participante = new Participante()
            };
            store.Movimentos.AddRange(new[] { Compra(1, "00", 180m), Compra(2, "02", 70m) });

            var linhas = Gerar(s => new SefFileFactory(s).Create(), store);

            // The whole 8110 line is compared. 180,00 appears alone, with no 250,00 that would
            // mean the cancelled note was added.
            Assert.Equal("|8110|0|0,00|0,00|180,00|0,00|", linhas.Single(l => l.StartsWith("|8110|")));
        }

        /// <summary>
        /// LA-GIA/ICMS: o G030 escreve a redução Z de cada dia com movimento do período, não só as da data do primeiro movimento (uma compra do dia 3);
        /// e o G030 de uma redução Z dada escreve só a linha dessa redução, com a quantidade e os totais dos seus cupons.
        /// </summary>
        [Fact]
        public void LaGiaG030EscreveAsReducoesZDosDiasDoMovimento()
        {
            var store = new StoreSefEmMemoria { ConteudoArquivo = ConteudoArquivoSefEnum.ResumosInformacoesConsolidadas };
            // The ECF with code 1 is referenced by both Z reductions through EquipamentoId. Its
            // NumeroCaixa 2 and model 2D show up in every G030 line.
            store.EquipamentosEcfs.Add(new EquipamentoEcf { Codigo = 1, NumeroCaixa = 2, ModeloDocumento = "2D" });
            store.ReducoesZ.AddRange(new[]
            {
                new ReducaoZ { Codigo = 10, EquipamentoId = 1, DataEmissao = new DateTime(2024, 3, 5), CooInicial = 100, CooFinal = 120 },
                new ReducaoZ { Codigo = 11, EquipamentoId = 1, DataEmissao = new DateTime(2024, 3, 6), CooInicial = 121, CooFinal = 130 }
            });
            // A movement linked to a Z reduction gets model 2D. One without a reduction (id 0)
            // gets model 55.
            Movimento Nota(IndicadorOperacaoEnum operacao, int dia, int reducaoZ, decimal valor) => new Movimento
            {
                IndicadorOperacao = operacao, ObjType = 13, DocEntry = dia, Serial = dia, Model = reducaoZ > 0 ? "2D" : "55", Cfop = "5102", Estado = "PE", Situacao = "00", ReducaoZId = reducaoZ,
                DocDoc = new DateTime(2024, 3, dia), DocLanc = new DateTime(2024, 3, dia), ValorContabil = valor, ValorIcms = valor * 0.18m, Utilizacao = 1, Participante = new Participante()
            };
            // The entry on day 3 is the earliest movement and has no reduction. Reductions 10 and
            // 11 come from the sales on days 5 and 6.
            store.Movimentos.AddRange(new[] { Nota(IndicadorOperacaoEnum.Entrada, 3, 0, 400m), Nota(IndicadorOperacaoEnum.Saida, 5, 10, 50m), Nota(IndicadorOperacaoEnum.Saida, 6, 11, 100m) });
            // This builder is used only to call RegistroG030 by itself for one reduction, apart
            // from the generated file.
            var texto = new StringBuilderSped(new System.Text.StringBuilder());

            var linhas = Gerar(s => new SefFileFactory(s).Create(), store);
            // Append is given only the first reduction, so the builder must hold exactly one G030
            // line.
            new GaldeZa.DI.SefII.BlocoG.RegistroG030(store).Append(texto, store.ReducoesZ[0]);

            // ICMS is 18% of the value: 50 → 9,00 and 100 → 18,00. The COO ranges 100–120 and
            // 121–130 come from the two reductions.
            Assert.Equal(new[] { "|G030|2D|2|0|100|120|1|50,00|0,00|9,00|0,00|", "|G030|2D|2|0|121|130|1|100,00|0,00|18,00|0,00|" }, linhas.Where(l => l.StartsWith("|G030|")));
            Assert.Equal("|G030|2D|2|0|100|120|1|50,00|0,00|9,00|0,00|", texto.ToString().Trim());
        }

        /// <summary>e-Doc: cada C600 da redução Z escreve o seu C605, com o ISS dos itens do cupom somado, no lugar do VL_ISS.</summary>
        [Fact]
        public void EdocC600EscreveOC605ComOIssDoCupom()
        {
            var store = new StoreSefEmMemoria { ConteudoArquivo = ConteudoArquivoSefEnum.ExtratoDocumentosFiscais };
            store.EquipamentosEcfs.Add(new EquipamentoEcf { Codigo = 1, NumeroCaixa = 2, ModeloDocumento = "2D" });
            store.ReducoesZ.Add(new ReducaoZ { Codigo = 10, EquipamentoId = 1, DataEmissao = new DateTime(2024, 3, 5), CooInicial = 100, CooFinal = 120 });
            // Both items belong to the same coupon (DocEntry 1, Serial 101) and reduction 10, so
            // their ISS must add up in a single C605.
            Movimento Item(string item, decimal iss) => new Movimento
            {
                IndicadorOperacao = IndicadorOperacaoEnum.Saida, ObjType = 13, DocEntry = 1, Serial = 101, Model = "2D", Cfop = "5102", Estado = "PE", Situacao = "00", ReducaoZId = 10,
                DocDoc = new DateTime(2024, 3, 5), DocLanc = new DateTime(2024, 3, 5), Item = item, Qtd = 1m, ValorContabil = 100m, ValorIss = iss, Utilizacao = 1, Participante = new Participante()
            };
            store.Movimentos.AddRange(new[] { Item("S001", 5m), Item("S002", 2.5m) });

            var linhas = Gerar(s => new SefFileFactory(s).Create(), store);

            // 5.00 + 2.50 = 7,50 in the ISS field, with all other fields empty.
            Assert.Equal(new[] { "|C605|||||7,50|||" }, linhas.Where(l => l.StartsWith("|C605|")));
        }

        /// <summary>Os filtros do movimento que o SEF II e a DAPI aplicam.</summary>
        [Fact]
        public void FiltrosDoSefIIEDaDapiSeparamContribuinteComunicacaoImportacaoEExportacoes()
        {
            // M fills only CFOP, model and direction, which is all these filters read here. The
            // defaults are model 55 and an exit.
            Movimento M(string cfop, string modelo = "55", IndicadorOperacaoEnum operacao = IndicadorOperacaoEnum.Saida) => new Movimento { Cfop = cfop, Model = modelo, IndicadorOperacao = operacao };
            var movimentos = new List<Movimento> { M("6108"), M("6102"), M("5307", "22"), M("3102", operacao: IndicadorOperacaoEnum.Entrada), M("7101"), M("5501"), M("6502") };

            // Only 6108 is left as non-contributor. The contributor filter keeps the other six of
            // the seven movements.
            Assert.Equal(new[] { "6108" }, movimentos.SomenteNaoContribuinteGia().Select(c => c.Cfop));
            Assert.Equal(6, movimentos.SomenteContribuinteGia().Count());
            // 5307 with model 22 is the only communication movement. The same CFOP with model 55
            // would not show whether the model is checked.
            Assert.Equal(new[] { "5307" }, movimentos.SomenteComunicacao().Select(c => c.Cfop));
            Assert.DoesNotContain(movimentos.SomenteNaoImportados(), c => c.Cfop == "3102");
            // 7101 is the only direct export. 5501 and 6502 are the indirect ones, kept in input
            // order.
            Assert.Equal(new[] { "7101" }, movimentos.SomenteExportacoesDiretas().Select(c => c.Cfop));
            Assert.Equal(new[] { "5501", "6502" }, movimentos.SomenteExportacoesIndiretas().Select(c => c.Cfop));
        }

        /// <summary>
        /// RelatoriosEmMemoria is an in-memory store for the FCP test. Salvar appends to Salvos,
        /// and RemoverPor drops entries matching entity, apuration and tax type.
        /// </summary>
        private sealed class RelatoriosEmMemoria : ITodosOsRelatoriosAjusteApuracao
        {
            public readonly List<RelatorioAjusteApuracao> Salvos = new List<RelatorioAjusteApuracao>();
            public void Salvar(RelatorioAjusteApuracao relatorio) => Salvos.Add(relatorio);
            public void RemoverPor(int entidadeId, int apuracaoId, int tipoImposto) => Salvos.RemoveAll(r => r.EntidadeId == entidadeId && r.ApuracaoId == apuracaoId && r.TipoImposto == tipoImposto);
        }

        /// <summary>O demonstrativo do FCP guarda crédito, débito e o saldo apurado, que não fica negativo.</summary>
        [Fact]
        public void RelatorioDoFcpGuardaCreditoDebitoESaldoNuncaNegativo()
        {
            // The current kernel is saved so the finally block can restore it for other tests in
            // the collection.
            var anterior = GaldeZa.Ecf.UI.AppExtentions.Kernel;
            var relatorios = new RelatoriosEmMemoria();
            var kernel = GaldeZa.Ecf.UI.AppExtentions.CrieKernel();
            // Binding the in-memory store as a constant lets the service, which resolves its
            // dependencies through the global kernel, save into Salvos.
            kernel.Bind<ITodosOsRelatoriosAjusteApuracao>().ToConstant(relatorios);
            GaldeZa.Ecf.UI.AppExtentions.Kernel = kernel;
            try
            {
                var servico = new ServicoDeEncerramentoApuracaoPeriodo();
                var store = new ApuracaoStore { EntidadeId = 3, ApuracaoPeriodoId = 70, ImpostoId = 10 };

                // With 120 then 20, the saved fields are 20, 120 and the balance 120 − 20 = 100.
                servico.GerarRelatorioAjustesFCP(store, 120m, 20m, "FCP ICMS");
                // With 10 then 30, the balance would be 10 − 30 = −20, and it is stored as 0.
                servico.GerarRelatorioAjustesFCP(store, 10m, 30m, "FCP ST");

                var fcp = relatorios.Salvos[0];
                // The report takes entity, apuration period and tax id from the store, and its
                // category from the last argument.
                Assert.Equal((3, 70, 10, "FCP ICMS"), (fcp.EntidadeId, fcp.ApuracaoId, fcp.TipoImposto, fcp.NomeCategoria));
                Assert.Equal(new[] { 20m, 120m, 100m }, fcp.Campos.Select(c => c.Valor));
                Assert.Equal("Demonstrativo FCP ICMS Apurado", fcp.Campos[2].Descricao);
                Assert.Equal(0m, relatorios.Salvos[1].Campos[2].Valor);
            }
            finally
            {
                GaldeZa.Ecf.UI.AppExtentions.Kernel = anterior;
            }
        }

        /// <summary>As parcelas de crédito de um bem do CIAP vão da parcela seguinte às já tomadas até a 48ª, uma por mês, com o saldo dividido.</summary>
        [Fact]
        public void CreditosDoBemDoCiapSaoAsParcelasRestantesMesAMes()
        {
            // Parcelas 3 gives installments 46, 47 and 48, the last three of 48. The balance of
            // 300 is split into 100 each.
            var bem = new CiapBem { ID = 5, Parcelas = 3, DataReferencia = new DateTime(2024, 1, 31), SaldoICMSAcumulado = 300m };

            var parcelas = new CiapCreditService().CreateBy(bem);

            Assert.Equal(new[] { 46, 47, 48 }, parcelas.Select(p => p.ParcelaId));
            // The dates step one month from the reference date. Once a day is cut short at the end
            // of February, the next installment keeps that shorter day.
            Assert.Equal(new[] { new DateTime(2024, 1, 31), new DateTime(2024, 2, 29), new DateTime(2024, 3, 29) }, parcelas.Select(p => p.DataMov));
            Assert.All(parcelas, p => Assert.Equal(100m, p.ValorPrevistoApropriacao));
        }

        /// <summary>
        /// A apropriação do CIAP pela janela, no servidor HANA do substituto: de novembro, duas vendas tributadas (valor contábil 3.899,00),
        /// uma isenta (1.000,00) e uma cancelada (520,00), que não entra no total das saídas; o índice 0,7959 aplica-se à parcela de
        /// 100,00 do bem, que fica apropriada.
        /// </summary>
        [Fact]
        public void A_apropriacao_do_CIAP_deixa_a_venda_cancelada_fora_do_indice()
        {
            // The global connection parameter is saved, because connecting below replaces it, and
            // it is restored in finally.
            var anterior = Obberel.DI.Connection.Instance.ConnectionParameter;
            try
            {
                // Disposing the test server at the end of the using block drops it even when an
                // assertion fails.
                using (var servidor = new PostgresDeTeste())
                {
                    servidor.EmpresaSap("SBODEMOBR");
                    // Conectar must return null for the test to go on, with the server type,
                    // credentials and databases given here.
                    Assert.Null(GaldeZa.UI.Inicio.Conectar(new GaldeZa.UI.Configuracoes { ServerType = "Hana", Server = servidor.Servidor(), UserName = PostgresDeTeste.Usuario, Password = PostgresDeTeste.Senha, DataBase = "SBO_TaxOne", CompanyDb = "SBODEMOBR" }));
                    // Notes 1 and 2 (CFOP 6403) add 2000 + 1500 plus ICMS-ST 228 + 171 = 3899.
                    // Note 4 (CST 040) adds 1000 for a total of 4899. Note 3 is cancelled and its
                    // 520 is left out. One credit of 100 is pending for the asset.
                    servidor.Sql(@"SET search_path TO ""SBODEMOBR"";
INSERT INTO ""ONFT"" (""AbsId"", ""Code"") VALUES (1, 'ICMS'), (4, 'ICMS-ST');
INSERT INTO ""OSTT"" (""AbsId"", ""Name"", ""NfTaxId"") VALUES (10, 'ICMS', 1), (13, 'ICMS-ST', 4);
INSERT INTO ""OINV"" (""DocEntry"", ""ObjType"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""CardCode"", ""Serial"", ""BPLId"") VALUES
  (1, '13', 'N', '2026-11-05', '2026-11-05', 'C001', 101, 1), (2, '13', 'N', '2026-11-12', '2026-11-12', 'C001', 102, 1),
  (3, '13', 'Y', '2026-11-20', '2026-11-20', 'C002', 103, 1), (4, '13', 'N', '2026-11-25', '2026-11-25', 'C002', 104, 1);
INSERT INTO ""INV1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Quantity"", ""Price"", ""LineTotal"", ""CFOPCode"", ""CSTCode"") VALUES
  (1, 0, '13', 'A001', 10, 200, 2000, '6403', '010'), (2, 0, '13', 'A001', 10, 150, 1500, '6403', '010'),
  (3, 0, '13', 'A001', 4, 130, 520, '5102', '000'), (4, 0, '13', 'A002', 10, 100, 1000, '5102', '040');
INSERT INTO ""INV4"" (""DocEntry"", ""LineNum"", ""ObjType"", ""StaType"", ""BaseSum"", ""TaxRate"", ""TaxSum"") VALUES
  (1, 0, '13', 10, 2000, 12, 240), (1, 0, '13', 13, 2600, 18, 228), (2, 0, '13', 10, 1500, 12, 180), (2, 0, '13', 13, 1950, 18, 171), (3, 0, '13', 10, 520, 18, 93.6);
SET search_path TO ""SBO_TaxOne"";
INSERT INTO ""Entidade"" (""ID"", ""RazaoSocial"", ""UF"", ""CompanyDb"", ""BusinessPlaceId"") VALUES (1, 'EMPRESA', 'SP', 'SBODEMOBR', 1);
INSERT INTO ""ApuracaoPeriodo"" (""ID"", ""Entidade"", ""Imposto"", ""DataInicial"", ""DataFinal"", ""Status"") VALUES (1, 1, 1, '2026-11-01', '2026-11-30', 2);
INSERT INTO ""CiapCfopsEncerramento"" (""EntidadeId"", ""Cfop"") VALUES (1, '6403'), (1, '5102');
INSERT INTO ""CiapBem"" (""ID"", ""EntidadeId"", ""TipoBem"", ""CodBem"", ""DescricaoBem"", ""NumeroOrdem"", ""DataReferencia"", ""Parcelas"", ""ValorICMS"", ""SaldoICMSAcumulado"") VALUES
  (1, 1, 1, 'MAQ01', 'Máquina', '1', '2026-10-01', 48, 4800, 4800);
INSERT INTO ""CiapBemMovCreditos"" (""ID"", ""CiapBemId"", ""DataMov"", ""ParcelaId"", ""ParcelaStatusId"", ""ValorPrevistoApropriacao"") VALUES (1, 1, '2026-11-30', 2, 0, 100);
INSERT INTO ""CiapEncerramento"" (""Id"", ""EncerramentoStatusId"", ""EntidadeId"", ""PeriodoId"", ""DataRefIn"", ""DataReffn"") VALUES (1, 0, 1, 1, '2026-11-01', '2026-11-30');");

                    // The task is looked up by its display name and run for entity 1 over the same
                    // month as the closing row.
                    GaldeZa.UI.Tarefas.Todas.Single(t => t.Nome == "CIAP – apropriação dos créditos").Executar(new GaldeZa.UI.Execucao { Entidade = "1", Inicio = new DateTime(2026, 11, 1), Fim = new DateTime(2026, 11, 30), Pasta = "." });

                    var encerramento = DBTaxOne.GetByKey<CiapEncerramento>(1);
                    // The index is 3899 / 4899 ≈ 0.7959, and the appropriated amount is 100 ×
                    // index ≈ 79.59. The index is rounded to four places before comparing.
                    Assert.Equal((3899m, 4899m, 0.7959m, 79.59m), (encerramento.TotalTributadoExportacao, encerramento.TotalSaidasPeriodo, Math.Round(encerramento.IndiceApropriacao, 4), encerramento.TotalApropriado));
                    // After appropriation the closing must be Fechado, where the inserted row had
                    // status 0.
                    Assert.Equal(CiapEncerramentoStatusEnum.Fechado, encerramento.EncerramentoStatusEnum);
                }
            }
            finally
            {
                Obberel.DI.Connection.Instance.ConnectionParameter = anterior;
            }
        }

        /// <summary>G126: o índice é a razão das saídas tributadas sobre o total, e a parcela apropriada é a do ICMS vezes o índice.</summary>
        [Fact]
        public void G126CalculaIndiceDasSaidasEParcelaApropriada()
        {
            // 750 / 1000 = 0.75, and 40 × 0.75 = 30.
            var g126 = new CiapEncerramentoG126 { ValorSaidasTributada = 750m, ValorTotalSaidas = 1000m, ValorParcelaICMS = 40m };

            new CiapEncerramentoG126Servico().AplicarCalculos(g126);

            Assert.Equal(0.75m, g126.IndicePercSaidas);
            Assert.Equal(30m, g126.ValorParcelaApropriada);

            // sem saídas no período, o índice e a parcela apropriada são zero
            var semSaidas = new CiapEncerramentoG126 { ValorSaidasTributada = 0m, ValorTotalSaidas = 0m, ValorParcelaICMS = 40m };
            // With a zero total of exits, the service must return zero and not divide by zero.
            new CiapEncerramentoG126Servico().AplicarCalculos(semSaidas);
            Assert.Equal(0m, semSaidas.ValorParcelaApropriada);
        }

        /// <summary>Os bens do CIAP lidos do arquivo separado por ponto e vírgula, sem o cabeçalho nem os comentários, com o saldo a apropriar;
        /// o bem sem a vida útil entra com zero.</summary>
        [Fact]
        public void BensDoCiapLidosDoArquivo()
        {
            // GetTempFileName creates an empty file, which is overwritten and deleted in finally.
            var arquivo = Path.GetTempFileName();
            // The header line and the line starting with # must be skipped. The second asset
            // leaves the last field empty.
            File.WriteAllText(arquivo, string.Join(Environment.NewLine,
                "Entidade;TipoBem;CodBem;Descricao;Ordem;Lre;Folha;Item;Data;Parcelas;Icms;SaldoAnterior;Conta;CentroCusto;Funcao;VidaUtil",
                "# comentário",
                "1;1;MAQ01;Torno CNC;1;10;20;IT01;2024-01-31;48;4800;480;4320;1.2.01;CC1;Producao;120",
                "1;1;MAQ02;Fresadora;2;10;21;IT02;2024-01-31;48;2400;240;2160;1.2.01;CC1;Producao;"));
            try
            {
                var bens = new CiapBemLayoutService().AddByFile(arquivo);
                var bem = bens.First();

                // The expected balance is 4320, which is ICMS 4800 minus the previous 480.
                Assert.Equal(("MAQ01", "Torno CNC", 48, 4800m, 4320m), (bem.CodBem, bem.DescricaoBem, bem.Parcelas, bem.ValorICMS, bem.SaldoICMSAcumulado));
                // An empty useful-life field gives 0 and does not fail the import.
                Assert.Equal(("MAQ02", 0), (bens[1].CodBem, bens[1].VidaUtilBem));
            }
            finally
            {
                File.Delete(arquivo);
            }
        }

        /// <summary>A planilha vazia do G126 exportada pelo serviço, preenchida, volta na importação como a tabela do G126, pelos nomes das colunas do registro.</summary>
        [Fact]
        public void PlanilhaDoG126ExportadaEPreenchidaVoltaNaImportacao()
        {
            // The path has no extension. The export writes to this path plus .xlsx, which is the
            // file opened and then deleted.
            var arquivo = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var servico = new ExcelServiceCiapEncerramentoG126(new GaldeZa.DI.Excel.ExportadorParaExcel(), new GaldeZa.DI.Excel.ImportadorDeExcel());
            try
            {
                // Wait blocks until the export finishes so the file exists before it is opened.
                servico.ExportarPlanilhaVaziaAsync(arquivo).Wait();
                using (var planilha = new OfficeOpenXml.ExcelPackage(new FileInfo(arquivo + ".xlsx")))
                {
                    var folha = planilha.Workbook.Worksheets.Single();
                    // Header text in row 1 is mapped to its column number. Cells are then
                    // addressed by the G126 field descriptions, not by a fixed position.
                    var colunas = Enumerable.Range(1, folha.Dimension.End.Column).ToDictionary(c => folha.Cells[1, c].Text, c => c);
                    folha.Cells[2, colunas[CiapEncerramentoG126.FieldsDescription.CodProduto]].Value = "MAQ01";
                    folha.Cells[2, colunas[CiapEncerramentoG126.FieldsDescription.ValorParcelaICMS]].Value = 40m;
                    // Save writes the filled row 2 back to the same file before it is imported.
                    planilha.Save();
                }

                // The import returns one table per sheet. Single requires exactly one.
                var tabela = servico.ImportarPlanilhaAsync(arquivo + ".xlsx").Result.Single();

                Assert.Equal(CiapEncerramentoG126.Definition.TableName, tabela.TableName);
                // The one data row must be read back under the same column name used to write it.
                Assert.Equal("MAQ01", tabela.Rows.Cast<System.Data.DataRow>().Single()[CiapEncerramentoG126.FieldsDescription.CodProduto]);
            }
            finally
            {
                // The temp path itself was never created, so only the .xlsx file needs deleting.
                File.Delete(arquivo + ".xlsx");
            }
        }
    }
}
