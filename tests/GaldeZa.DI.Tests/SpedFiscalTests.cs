/*
 * Tests for the SPED Fiscal writers. Most tests build a FiscalStore with all sixteen constructor
 * arguments null and the period's data assigned directly, then either render a whole BlocoE
 * through ArquivoDeTeste or call a single record's Append on a StringBuilderSped. The output is
 * split on newlines and pipes and compared, sometimes only on a chosen slice of fields. The first
 * test assembles two empty blocks plus block 9 to check how the closing records count lines.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GaldeZa.DI.Sped;
using Xunit;

namespace GaldeZa.DI.Tests
{
    public class SpedFiscalTests
    {
        /// <summary>Um arquivo com os blocos que o teste lhe dá; o conteúdo é o que Arquivo.GetContent escreve.</summary>
        private sealed class ArquivoDeTeste : Arquivo
        {
            public ArquivoDeTeste() : base("SFDv", true)
            {
            }

            /// <summary>
            /// Renders the file through GetContent and returns its lines, without the empty piece
            /// left by the final newline.
            /// </summary>
            public string[] Linhas()
            {
                var stringBuilder = new StringBuilderSped(new StringBuilder());
                GetContent(stringBuilder);
                return stringBuilder.ToString().Split('\n').Where(l => l.Length > 0).ToArray();
            }
        }

        /// <summary>Abertura de um bloco sem movimento, como a dos registros X001 do SPED Fiscal.</summary>
        private sealed class Abertura : RegistroAbertura
        {
            /// <summary>
            /// Exists only to make RegistroAbertura instantiable under a given record name. With
            /// nothing else in its block it writes the indicator 1.
            /// </summary>
            public Abertura(string registro) : base(registro)
            {
            }
        }

        /// <summary>
        /// Builds a block of just an opening record and its closing record. The closing record
        /// receives the opening instance so it can count the block's lines, giving 2: the opening
        /// plus itself.
        /// </summary>
        private static Bloco BlocoSemMovimento(string abertura, System.Func<IRegistro, IRegistro> encerramento)
        {
            var registroAbertura = new Abertura(abertura);
            return new Bloco { Registros = new List<IRegistro> { registroAbertura, encerramento(registroAbertura) } };
        }

        [Fact]
        public void Os_blocos_sem_movimento_fecham_com_as_suas_linhas_e_o_bloco_9_conta_cada_registro_do_arquivo()
        {
            var arquivo = new ArquivoDeTeste();
            arquivo.Blocos.Add(BlocoSemMovimento("0001", r => new SpedFiscal.Bloco0.Registro0990(r)));
            arquivo.Blocos.Add(BlocoSemMovimento("H001", r => new SpedFiscal.BlocoH.RegistroH990(r)));
            // Block 9 is added last and is given the file, so it sees the two blocks already in
            // Blocos.
            arquivo.Blocos.Add(new SpedFiscal.Bloco9.Bloco9(arquivo));

            // Worked counts: the 9900 list has eight entries, including itself and 9999. 9990
            // gives 1 (9001) + 8 + 1 + 1 = 11, and 9999 gives the four lines of the first two
            // blocks plus those 11, which is 15. Unlike the ECD test, this block 9 writes its own
            // 9999 line.
            Assert.Equal(new[]
            {
                "|0001|1|",
                "|0990|2|",
                "|H001|1|",
                "|H990|2|",
                "|9001|0|",
                "|9900|0001|1|",
                "|9900|0990|1|",
                "|9900|H001|1|",
                "|9900|H990|1|",
                "|9900|9001|1|",
                "|9900|9900|8|",
                "|9900|9990|1|",
                "|9900|9999|1|",
                "|9990|11|",
                "|9999|15|"
            }, arquivo.Linhas());
        }

        /// <summary>O FiscalStore como o serviço do SPED Fiscal o cria, com os dados do período postos em memória (sem LoadMoviment).</summary>
        private static SpedFiscal.FiscalStore StoreEmMemoria()
        {
            // All sixteen constructor arguments are null. The writers read the period, the
            // establishment and the empty lists assigned here. The ICMS summary holds a debit of
            // 1800 and a credit of 1000, leaving a balance of 800 to pay.
            return new SpedFiscal.FiscalStore(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null)
            {
                EntidadeId = 1,
                DataInicio = new System.DateTime(2024, 3, 1),
                DataFinal = new System.DateTime(2024, 3, 31),
                Estabelecimento = new Sped.Models.Estabelecimento { Codigo = 1, UF = "SP", IndicadorAtividade = Entidades.AtividadeEnum.Other },
                Movimentos = new List<Movimento>(),
                Impostos = new List<Impostos.Imposto>(),
                AjusteDaApuracao = new List<ApuracaoAjustes.AjusteApuracao>(),
                AjusteDaApuracaoMov = new List<ApuracaoAjustes.AjusteApuracaoMovimento>(),
                AjusteApuracaoUfs = new List<ApuracaoAjustes.AjusteApuracaoUF>(),
                ApuracaoPeriodoSts = new List<Apuracao.ApuracaoPeriodoSt>(),
                ApuracaoPeriodoStUfs = new List<Apuracao.ApuracaoPeriodoStUf>(),
                ResumoApuracaoIcmsSt = new List<Apuracao.ApuracaoPeriodoResumo>(),
                ResumoApuracaoDifal = new List<Apuracao.ApuracaoPeriodoResumo>(),
                ResumoApuracaoFcp = new List<Apuracao.ApuracaoPeriodoResumo>(),
                ResumoApuracaoIcmsDetalhe = new List<Apuracao.ApuracaoPeriodoDetalhe>(),
                ResumoApuracaoIcmsInfAdicional = new List<Apuracao.InormacoesAdicionais.ApuracaoPeriodoInfAdicional>(),
                ResumoApuracaoIcms = new Apuracao.ApuracaoPeriodoResumo
                {
                    ValorDebitoMovFiscal = 1800m,
                    ValorCreditoMovFiscal = 1000m,
                    ValorSaldoApuracao = 800m,
                    ValorImpostoRecolher = 800m
                }
            };
        }

        [Fact]
        public void O_bloco_E_do_SPED_Fiscal_escreve_a_apuracao_do_ICMS_do_periodo_com_o_FiscalStore()
        {
            var arquivo = new ArquivoDeTeste();
            arquivo.Blocos.Add(new SpedFiscal.BlocoE.BlocoE(StoreEmMemoria()));

            // BlocoE writes E001 with 0, E100 with the period bounds, E110 from
            // ResumoApuracaoIcms, and E990 counting its four lines. In E110 the 1800 debit is the
            // first value, the 1000 credit the fifth, and the 800 balance and 800 to pay the tenth
            // and twelfth.
            Assert.Equal(new[]
            {
                "|E001|0|",
                "|E100|01032024|31032024|",
                "|E110|1800,00|0,00|0,00|0,00|1000,00|0,00|0,00|0,00|0,00|800,00|0,00|800,00|0,00|0,00|",
                "|E990|4|"
            }, arquivo.Linhas());
        }

        /// <summary>E250 de MG: a obrigação do regime especial sai uma vez, com o total dos seus ajustes, tirado só da primeira obrigação do ICMS-ST apurado, e as demais saem inteiras.</summary>
        [Fact]
        public void O_E250_de_MG_escreve_cada_obrigacao_do_ICMS_ST_e_uma_vez_a_do_regime_especial()
        {
            // Worked example: MG has 150 to pay, split into obligation 001 for 100 and 002 for 50.
            // The 30 of regime-special adjustments comes out of the first obligation only, 100 -
            // 30 = 70, and is written once under code 090 right after it. Obligation 002 stays at
            // 50, so the three lines still add up to 150.
            var store = StoreEmMemoria();
            store.ResumoApuracaoIcmsSt.Add(new Apuracao.ApuracaoPeriodoResumo { UF = "MG", ValorImpostoRecolher = 150m });
            Apuracao.ApuracaoPeriodoDetalhe Obrigacao(string codigo, decimal valor) => new Apuracao.ApuracaoPeriodoDetalhe { UF = "MG", CodigoObrigacao = codigo, ValorRecolher = valor, DataVencimentoObrigacao = new System.DateTime(2024, 4, 9) };
            store.ResumoApuracaoIcmsStDetalhe = new List<Apuracao.ApuracaoPeriodoDetalhe> { Obrigacao("001", 100m), Obrigacao("002", 50m) };
            store.AJustesRegimeEspecialICMSST.Add(new ApuracaoAjustes.AjusteApuracaoMovimento { Valor = 30m });
            store.MovimentoAjusteICMSSTRegimeEspecial = new Impostos.MovimentoAjusteVinculado { CodigoObrigacao = "090" };
            var arquivo = new ArquivoDeTeste();
            arquivo.Blocos.Add(new SpedFiscal.BlocoE.BlocoE(store));

            // Splitting |E250|001|70,00|... on pipes gives an empty first piece and then the
            // record name, so Skip(2).Take(2) keeps the obligation code and its value.
            var e250 = arquivo.Linhas().Where(l => l.StartsWith("|E250|")).Select(l => string.Join("|", l.Split('|').Skip(2).Take(2))).ToArray();

            Assert.Equal(new[] { "001|70,00", "090|30,00", "002|50,00" }, e250);
        }

        /// <summary>
        /// Imposto 7 ties each adjustment to the tax with ID 7, which the E111 test registers as
        /// ICMS.
        /// </summary>
        private static ApuracaoAjustes.AjusteApuracaoMovimento Ajuste(int id, string codigo, string uf, string complemento, decimal valor) =>
            new ApuracaoAjustes.AjusteApuracaoMovimento { ID = id, Imposto = 7, CodigoAjusteSefaz = codigo, UF = uf, Complemento = complemento, Valor = valor };

        [Fact]
        public void O_E111_soma_os_ajustes_do_ICMS_da_UF_por_codigo_e_complemento_e_deixa_os_de_documento_e_de_outra_UF()
        {
            var store = StoreEmMemoria();
            // Registers ID 7 as ICMS so the adjustments built with Imposto 7 are read as ICMS
            // adjustments.
            store.Impostos.Add(new Impostos.Imposto { ID = 7, Tipo = (int)Impostos.TipoImpostoEnum.Icms });
            // Adjustments 1 and 2 share code and complement and sum to 100 + 50.5 = 150.50; the
            // trailing space of their complement is dropped in the output. Adjustment 3 stands
            // alone at 10. The document-level code of adjustment 4 and the MG adjustment 5 produce
            // no E111.
            store.AjusteDaApuracaoMov.AddRange(new[]
            {
                Ajuste(1, "SP020001", "SP", "CREDITO ATIVO ", 100m),
                Ajuste(2, "SP020001", "SP", "CREDITO ATIVO ", 50.5m),
                Ajuste(3, "SP000002", "SP", "ESTORNO", 10m),
                Ajuste(4, "SP10090718", "SP", "DOCUMENTO", 99m),
                Ajuste(5, "MG020001", "MG", "OUTRA UF", 7m)
            });
            var arquivo = new ArquivoDeTeste();
            arquivo.Blocos.Add(new SpedFiscal.BlocoE.BlocoE(store));

            var e111 = arquivo.Linhas().Where(l => l.StartsWith("|E111|")).ToArray();

            Assert.Equal(new[] { "|E111|SP020001|CREDITO ATIVO|150,50|", "|E111|SP000002|ESTORNO|10,00|" }, e111);
        }

        /// <summary>Os ajustes da sub-apuração do ICMS no 1921: cada código com os seus processos (1922) logo abaixo dele.</summary>
        [Fact]
        public void O_1921_leva_os_1922_de_cada_codigo_logo_abaixo_dele()
        {
            // Each sub-apuração adjustment carries IndApuracaoICMSid 3, a document number and a
            // process of its own, so each code gets exactly one 1922.
            ApuracaoAjustes.AjusteApuracaoMovimento SubApuracao(int id, string codigo, string processo) => new ApuracaoAjustes.AjusteApuracaoMovimento
            {
                ID = id, Imposto = 7, TipoImposto = 8, Entidade = 1, IndApuracaoICMSid = 3, CodigoAjusteSefaz = codigo, Complemento = "AJUSTE", Valor = 10m, NumeroDocumento = "1", ProcessoNumero = processo
            };
            var store = StoreEmMemoria();
            store.AjusteDaApuracaoMov.AddRange(new[] { SubApuracao(1, "SP021001", "P1"), SubApuracao(2, "SP021002", "P2") });
            var texto = new StringBuilder();

            // The parent ApuracaoPeriodoResumo passed as the upper key has Imposto 7 and
            // IndApuracaoICMSId 3, the same values the adjustments hold.
            new SpedFiscal.Bloco1.Registro1921(store).Append(new StringBuilderSped(texto), new object[] { new Apuracao.ApuracaoPeriodoResumo { Imposto = 7, IndApuracaoICMSId = 3 } });

            // Lines are trimmed only for the empty check. Each line is then cut to the record name
            // and its first field; for a 1922 that field is the 1 seen in the expected list.
            var linhas = texto.ToString().Split('\n').Where(l => l.Trim().Length > 0).Select(l => string.Join("|", l.Split('|').Take(3))).ToArray();
            Assert.Equal(new[] { "|1921|SP021001", "|1922|1", "|1921|SP021002", "|1922|1" }, linhas);
        }

        [Fact]
        public void So_o_estabelecimento_industrial_apura_o_IPI_no_E500_com_o_E510_por_CFOP_e_CST_e_o_E520()
        {
            // The two model 55 lines share CFOP 5101 and CST 50. They sum to 1100 + 550 = 1650
            // accounting value, 1000 + 500 = 1500 base and 100 + 50 = 150 IPI in one E510. The
            // model 57 line does not appear in E510.
            var store = StoreEmMemoria();
            store.Movimentos.AddRange(new[]
            {
                new Movimento { Model = "55", Cfop = "5101", CstIpi = "50", ValorContabil = 1100m, BaseIpi = 1000m, ValorIpi = 100m },
                new Movimento { Model = "55", Cfop = "5101", CstIpi = "50", ValorContabil = 550m, BaseIpi = 500m, ValorIpi = 50m },
                new Movimento { Model = "57", Cfop = "5352", CstIpi = "50", ValorContabil = 300m, BaseIpi = 300m, ValorIpi = 30m }
            });
            // The IPI summary gives the 150 debit and the 150 to pay that E520 writes in its
            // second and last fields.
            store.ResumoApuracaoIpi = new Apuracao.ApuracaoPeriodoResumo { ValorDebitoMovFiscal = 150m, ValorImpostoRecolher = 150m };
            // Both files share this store, and outros is rendered only after the activity changes.
            // It still has no E5 lines, so the activity takes effect when BlocoE is constructed.
            var outros = new ArquivoDeTeste();
            outros.Blocos.Add(new SpedFiscal.BlocoE.BlocoE(store));
            store.Estabelecimento.IndicadorAtividade = Entidades.AtividadeEnum.IndustrialOrTreatedIndustrial;
            var industria = new ArquivoDeTeste();
            industria.Blocos.Add(new SpedFiscal.BlocoE.BlocoE(store));

            Assert.DoesNotContain(outros.Linhas(), l => l.StartsWith("|E5"));
            Assert.Equal(new[]
            {
                "|E500|0|01032024|31032024|",
                "|E510|5101|50|1650,00|1500,00|150,00|",
                "|E520|0,00|150,00|0,00|0,00|0,00|0,00|150,00|"
            }, industria.Linhas().Where(l => l.StartsWith("|E5")).ToArray());
        }

        /// <summary>
        /// Builds a model 59 sale whose number is both Serial and DocEntry. All cupons share the
        /// equipment serial and the date.
        /// </summary>
        private static Movimento CupomSat(int numero, string situacao, decimal valor) => new Movimento
        {
            IndicadorOperacao = IndicadorOperacaoEnum.Saida, Model = "59", Situacao = situacao, Serial = numero, DocEntry = numero,
            NumeroSerieEquipamento = "900001234", DocLanc = new System.DateTime(2024, 3, 5), ValorContabil = valor, ValorMercadoria = valor
        };

        /// <summary>
        /// With Layout16 the denied cupom (situation 04) is written with its date and value; with
        /// Layout17 it is left out. In both layouts the cancelled one (02) keeps only model,
        /// situation and number.
        /// </summary>
        [Theory]
        [InlineData(SpedFiscal.VersaoLayoutEnum.Layout16, new[] { "|C800|59|00|1|05032024|100,00|", "|C800|59|02|2|", "|C800|59|04|3|05032024|70,00|" })]
        [InlineData(SpedFiscal.VersaoLayoutEnum.Layout17, new[] { "|C800|59|00|1|05032024|100,00|", "|C800|59|02|2|" })]
        public void O_C800_escreve_o_cupom_cancelado_sem_valores_e_deixa_o_denegado_a_partir_do_leiaute_017(SpedFiscal.VersaoLayoutEnum leiaute, string[] inicios)
        {
            var store = StoreEmMemoria();
            store.VersaoLayoutEnum = leiaute;
            store.PerfilSpedFiscalEnum = SpedFiscal.PerfilSpedFiscalEnum.perfilA;
            store.Movimentos.AddRange(new[] { CupomSat(1, "00", 100m), CupomSat(2, "02", 80m), CupomSat(3, "04", 70m) });
            var stringBuilder = new StringBuilderSped(new StringBuilder());

            new SpedFiscal.BlocoC.RegistroC800(store).Append(stringBuilder);

            var linhas = stringBuilder.ToString().Split('\n').Where(l => l.Length > 0).ToArray();
            // The line count must match exactly, while each line is checked only by prefix, so its
            // trailing fields are not compared.
            Assert.Equal(inicios.Length, linhas.Length);
            Assert.All(inicios.Zip(linhas, (inicio, linha) => new { inicio, linha }), p => Assert.StartsWith(p.inicio, p.linha));
        }

        /// <summary>Perfil B: o D600 consolida as notas de comunicação do dia e conta os documentos, não as suas linhas.</summary>
        [Fact]
        public void O_D600_conta_os_documentos_consolidados()
        {
            // Two notes with two items each give four movements. The piece at index 7 of the D600
            // split must read 2, the number of notes, not 4.
            var store = StoreEmMemoria();
            store.PerfilSpedFiscalEnum = SpedFiscal.PerfilSpedFiscalEnum.perfilB;
            store.Municipios = new List<TabelasTemporarias.Municipio>();
            foreach (var (nota, item) in new[] { (1, "S1"), (1, "S2"), (2, "S1"), (2, "S2") })
                store.Movimentos.Add(new Movimento
                {
                    IndicadorOperacao = IndicadorOperacaoEnum.Saida, Model = "21", Situacao = "00", SeriesStr = "1", Serial = nota, DocEntry = nota, Item = item,
                    DocDoc = new System.DateTime(2024, 3, 5), DocLanc = new System.DateTime(2024, 3, 5), ValorContabil = 50m
                });
            var stringBuilder = new StringBuilderSped(new StringBuilder());

            new SpedFiscal.BlocoD.RegistroD600(store).Append(stringBuilder);

            Assert.Equal("2", stringBuilder.ToString().Split('|')[7]);
        }

        /// <summary>O D610 do item consolidado leva a alíquota, a base e o ICMS nessa ordem, como no leiaute.</summary>
        [Fact]
        public void O_D610_escreve_aliquota_base_e_ICMS_na_ordem_do_leiaute()
        {
            // ItemsDoBlocoK is an empty list, and the single movement is passed directly to Append
            // as the consolidated item.
            var store = StoreEmMemoria();
            store.ItemsDoBlocoK = new List<Item>();
            var stringBuilder = new StringBuilderSped(new StringBuilder());

            new SpedFiscal.BlocoD.RegistroD610(store).Append(stringBuilder, new List<Movimento> { new Movimento { Item = "S1", CstIcms = "000", Cfop = "5303", AliqIcms = 12m, BaseIcmsMod21 = 200m, ValorIcmsMod21 = 24m } });

            // Pieces 10 to 12 of the split must be the 12% rate, the base of 200 and ICMS of 24,
            // which is 12% of 200.
            Assert.Equal("12,00|200,00|24,00", string.Join("|", stringBuilder.ToString().Split('|').Skip(10).Take(3)));
        }

        /// <summary>Sem a lista de preços, o VL_INV do H005 soma só os itens que o H010 escreve: o de quantidade zerada fica de fora dos dois.</summary>
        [Fact]
        public void O_H005_soma_so_os_itens_com_quantidade_como_os_H010()
        {
            // Item A001 counts 2 units worth 100. B002 has quantity 0, so its 30 is left out and
            // VL_INV is 100,00. MotivoId 1 is printed zero-padded as 01.
            var store = StoreEmMemoria();
            store.Entidade = new Entidades.Entidade();
            store.Inventario = new List<SpedFiscal.InventarioFiscal> { new SpedFiscal.InventarioFiscal { DataInventario = new System.DateTime(2024, 2, 29), MotivoId = 1 } };
            store.InventarioItens = new[] { ("A001", 2m, 100m), ("B002", 0m, 30m) }.Select(i => new SpedFiscal.InventarioFiscalItem { Item = i.Item1, CodPropriedade = "1", Qtd = i.Item2, VlTotal = i.Item3 }).ToList();
            store.InventarioAdicional = new List<SpedFiscal.InventarioFiscal>();
            var stringBuilder = new StringBuilderSped(new StringBuilder());

            new SpedFiscal.BlocoH.RegistroH005(store).Append(stringBuilder);

            // Exactly one H005 line is expected; only the trailing newline is trimmed.
            Assert.Equal("|H005|29022024|100,00|01|", stringBuilder.ToString().TrimEnd('\n'));
        }

        /// <summary>Perfil B: o C321 de um item leva a quantidade e o valor acumulados das suas linhas no resumo do C320.</summary>
        [Fact]
        public void O_C321_acumula_a_quantidade_das_linhas_do_mesmo_item()
        {
            // Two lines of document 7 for item A001, each 2 units worth 10, must merge into one
            // C321 of 4,000 units (three decimals) and 20,00.
            var store = StoreEmMemoria();
            store.PerfilSpedFiscalEnum = SpedFiscal.PerfilSpedFiscalEnum.perfilB;
            store.ItemsDoBlocoK = new List<Item>();
            foreach (var linha in new[] { 0, 1 })
                store.Movimentos.Add(new Movimento
                {
                    IndicadorOperacao = IndicadorOperacaoEnum.Saida, Model = "02", Situacao = "00", DocEntry = 7, Item = "A001", CstIcms = "000", Cfop = "5102", Qtd = 2m, ValorMercadoria = 10m
                });
            var registroC320 = new SpedFiscal.BlocoC.RegistroC320(store);
            // The C320 gets C321 as its only child record.
            registroC320.RegistroFilhos = new List<IRegistroMovimentoFilho> { new SpedFiscal.BlocoC.RegistroC321(store) };
            var stringBuilder = new StringBuilderSped(new StringBuilder());

            registroC320.Append(stringBuilder);

            // Each C321 is cut to its first five fields plus a closing pipe, so the empty field
            // between the quantity and the value is compared too.
            Assert.Equal(new[] { "|C321|A001|4,000||20,00|" }, stringBuilder.ToString().Split('\n').Where(l => l.StartsWith("|C321|")).Select(l => string.Join("|", l.Split('|').Take(6)) + "|"));
        }

        /// <summary>Perfil A: cada C460 da redução Z leva logo abaixo o C465 com a chave do seu cupom, e não as das notas do período.</summary>
        [Fact]
        public void O_C465_leva_a_chave_do_cupom_do_seu_C460()
        {
            // Both reduction items have MovEcfId 10, the Codigo of the ReducaoZ passed to Append,
            // and each carries its own key. The model 55 note with key NOTA5 must not appear in
            // any C465.
            var store = StoreEmMemoria();
            store.PerfilSpedFiscalEnum = SpedFiscal.PerfilSpedFiscalEnum.perfilA;
            store.EquipamentosEcfs = new List<EquipamentoEcf> { new EquipamentoEcf { Codigo = 1, ModeloDocumento = "60" } };
            store.ItensDaReducao = new[] { (101, "CHAVE101"), (102, "CHAVE102") }.Select(c => new ImpressoraFiscal.MovEcfItem { MovEcfId = 10, CupomFiscal = c.Item1, ChaveAcesso = c.Item2, Situacao = "00" }).ToList();
            store.Movimentos.Add(new Movimento { Model = "55", Serial = 5, ChaveNfe = "NOTA5" });
            var registroC460 = new SpedFiscal.BlocoC.RegistroC460(store);
            // C465 is added as the child of C460, so each C460 line is followed by the lines C465
            // writes for it.
            registroC460.Registros.Add(new SpedFiscal.BlocoC.RegistroC465(store));
            var stringBuilder = new StringBuilderSped(new StringBuilder());

            registroC460.Append(stringBuilder, new ReducaoZ { Codigo = 10, EquipamentoId = 1, CooFinal = 120 });

            // C460 lines map to the record name and C465 lines to the name plus the key, so the
            // check fixes both order and pairing.
            Assert.Equal(new[] { "C460", "C465|CHAVE101", "C460", "C465|CHAVE102" },
                stringBuilder.ToString().Split('\n').Where(l => l.Length > 0).Select(l => l.StartsWith("|C465|") ? "C465|" + l.Split('|')[2] : l.Split('|')[1]));
        }

        /// <summary>Duas declarações de exportação que só diferem na data de averbação: cada 1100 leva logo abaixo só o 1105 da sua nota.</summary>
        [Fact]
        public void O_1100_leva_so_os_1105_da_sua_declaracao()
        {
            // The two declarations share the number and the declaration date. They differ only in
            // the averbação day and the note, 1 or 2.
            var store = StoreEmMemoria();
            store.Registro1100 = true;
            store.Declaracoes = new List<SpedFiscal.DeclaracaoExportacaoDocumento>();
            foreach (var (nota, averbacao) in new[] { (1, 10), (2, 20) })
                store.Declaracoes.Add(new SpedFiscal.DeclaracaoExportacaoDocumento
                {
                    NumeroDeclaracao = "2400000001", DataDeclaracao = new System.DateTime(2024, 3, 5), DataAverbacao = new System.DateTime(2024, 3, averbacao),
                    CodigoModeloFiscal = "55", SeriesStr = "1", Serial = nota, DocDate = new System.DateTime(2024, 3, 4), ItemCode = "A001"
                });
            var stringBuilder = new StringBuilderSped(new StringBuilder());

            // The 1105 record is the only child of 1100 and has no children of its own.
            new SpedFiscal.Bloco1.Registro1100(store, new List<IRegistroFilho> { new SpedFiscal.Bloco1.Registro1105(store, new List<IRegistroFilho>()) }).Append(stringBuilder);

            // For a 1105, the piece at index 4 of the split is the note number. The expected list
            // shows each 1100 followed by exactly one 1105, with note 1 first and then note 2.
            var linhas = stringBuilder.ToString().Split('\n').Where(l => l.Length > 0).Select(l => l.StartsWith("|1105|") ? l.Split('|')[4] : l.Split('|')[1]).ToArray();
            Assert.Equal(new[] { "1100", "1", "1100", "2" }, linhas);
        }

        /// <summary>O D730 da NFCom (62) sai por CST, CFOP e alíquota do documento: os itens tributado e isento da mesma nota dão duas linhas.</summary>
        [Fact]
        public void O_D730_separa_os_itens_da_nota_por_cst_cfop_e_aliquota()
        {
            // Two items of the same model 62 document. One has CST 0.00, CFOP 5301 and 18% on a
            // base of 100; the other has CST 0.40, CFOP 5307 and no rate or base. Both carry an
            // accounting value of 100.
            var movimentos = new[] { ("0.00", "5301", 18m, 100m), ("0.40", "5307", 0m, 0m) }.Select(i => new Movimento
            {
                Model = "62", ObjType = 13, DocEntry = 1, CodClassificacaoItem = "0101", CstIcms = i.Item1, Cfop = i.Item2, AliqIcms = i.Item3, BaseIcms = i.Item4, ValorContabil = 100m
            }).ToList();
            var stringBuilder = new StringBuilderSped(new StringBuilder());

            // An empty RegistroFilhos list keeps child records out, and the movements go straight
            // to Append.
            new SpedFiscal.BlocoD.RegistroD730(StoreEmMemoria()) { RegistroFilhos = new List<IRegistroMovimentoFilho>() }.Append(stringBuilder, movimentos);

            // CSTs are printed without the dot, as 000 and 040. The taxed line gives 18% of 100 =
            // 18,00; the exempt line has zero base and zero ICMS. Both have an operation value of
            // 100,00.
            Assert.Equal(new[] { "|D730|000|5301|18,00|100,00|100,00|18,00", "|D730|040|5307|0,00|100,00|0,00|0,00" },
                stringBuilder.ToString().Split('\n').Where(l => l.Length > 0).Select(l => string.Join("|", l.Split('|').Take(8))).ToArray());
        }

        [Fact]
        public void O_C100_da_nota_cancelada_leva_situacao_serie_numero_e_chave_e_deixa_a_data_e_os_valores_vazios()
        {
            // A cancelled (02) own-issued model 55 exit, series 1, number 123, with a full access
            // key. DocumentosInutilizados is an empty list.
            var store = StoreEmMemoria();
            store.DocumentosInutilizados = new List<SpedFiscal.DocumentosInutilizadosPorFaixa>();
            store.Movimentos.Add(new Movimento
            {
                IndicadorOperacao = IndicadorOperacaoEnum.Saida, IndicadorEmitente = IndicadorEmitenteEnum.EmissaoPropria, Model = "55", Situacao = "02",
                SeriesStr = "1", Serial = 123, DocEntry = 9, ChaveNfe = "35240311222333000181550010000001231000000095",
                DocDoc = new System.DateTime(2024, 3, 5), DocLanc = new System.DateTime(2024, 3, 5), ValorContabil = 500m
            });
            var stringBuilder = new StringBuilderSped(new StringBuilder());

            new SpedFiscal.BlocoC.RegistroC100(store).Append(stringBuilder);

            // Expected fields: operation 1, issuer 0, an empty third field, model 55, situation
            // 02, series padded to 001, number padded to nine digits, and the key. Twenty more
            // pipes follow for the remaining fields, date and values included, all empty.
            Assert.Equal("|C100|1|0||55|02|001|000000123|35240311222333000181550010000001231000000095|" + new string('|', 20) + "\n", stringBuilder.ToString());
        }

        /// <summary>
        /// The complete key yields the first day of the month shown in the expected value. A
        /// ten-character key and a null key both fall back to the date passed in.
        /// </summary>
        [Theory]
        [InlineData("35240312345678000190550010000012341000012345", "2024-03-01")]
        [InlineData("3524031234", "2024-02-20")]
        [InlineData(null, "2024-02-20")]
        public void A_data_do_documento_exportado_vem_do_ano_e_mes_da_chave_da_NFe_ou_da_nota_quando_nao_ha_chave_inteira(string chave, string esperada)
        {
            // The second argument is the fallback date, used when there is no complete key.
            var data = StoreEmMemoria().ObterDataEmissaoNotaAPartirDaChave(chave, new System.DateTime(2024, 2, 20));

            Assert.Equal(System.DateTime.Parse(esperada, System.Globalization.CultureInfo.InvariantCulture), data);
        }
    }
}
