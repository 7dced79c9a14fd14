using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.EFDContribuicoes;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao;
using GaldeZa.DI.PisCofins.Settings.Repository.NaturezaTipoCredito;
using GaldeZa.DI.ProcessosReferenciado;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedFiscal;
using GaldeZa.DI.SpedPisCofins.NaturezaDaReceita;
using GaldeZa.Dominio.SpedEcf.PlanoDeContas;
using Obberel.DI.B1.Itens;
using GaldeZa.Dominio.FonteDeDadosFiscais.LancamentosContabeis.LancamentosContabeisDoRegistroF120Contribuicoes;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Configuracoes.BlocoI;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Enumeradores.BlocoI;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Models.BlocoI;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Servicos.BlocoI;
using GaldeZa.Dominio.Sbo.LancamentosContabeis;
using GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP;
using GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.SPEDContribuicoes;
using GaldeZa.Ecf.UI;
using Obberel.DI;
using Xunit;
using VersaoLayoutEnum = GaldeZa.DI.EFDContribuicoes.VersaoLayoutEnum;

namespace GaldeZa.DI.Tests
{
    /// <summary>
    /// Each test builds its own store through Store, so no store content carries from one test to
    /// the next.
    /// </summary>
    public class EfdContribuicoesTests
    {
        /// <summary>O store da EFD Contribuições com os dados em memória, como o ContribStore os deixa depois de LoadMoviment.</summary>
        internal sealed class StoreEmMemoria : IContribStore
        {
            public int EntidadeId { get; set; }
            public DateTime DataInicio { get; set; }
            public DateTime DataFinal { get; set; }
            public string NumeroReciboAnterior { get; set; }
            public VersaoLayoutEnum VersaoLayout { get; set; }
            public FinalidadeSpedFiscalEnum Finalidade { get; set; }
            public IndicadorSituacaoEspecialEnum IndicadorSituacao { get; set; }
            public NaturezaPisCofinsEnum IndicadorNatureza { get; set; }
            public AtividadePisCofinsEnum IndicadorAtividade { get; set; }
            public IncidenciaTributariaEnum IndicadorIncidenciaTributaria { get; set; }
            public ApropriacaoCreditoEnum IndicadorApropriacaoCredito { get; set; }
            public TipoContribuicaoEnum IndicadorTipoContribuicao { get; set; }
            public RegimeCumulativoEnum IndicadorRegimeCumulativo { get; set; }
            public List<Movimento> MovimentoCumulativoEhNaoCumulativoF100 { get; set; } = new List<Movimento>();
            public IList<RelcaoCstCodNatureza> RelcaoCstCodNaturezas { get; set; } = new List<RelcaoCstCodNatureza>();
            public List<ProcessoReferenciado> ProcessoReferenciados { get; set; } = new List<ProcessoReferenciado>();
            public List<MovimentoContrib> MovimentosLista { get; set; } = new List<MovimentoContrib>();
            /// <summary>
            /// Wraps MovimentosLista as a query each time it is read, so documents added to the
            /// list after a writer is built are still enumerated.
            /// </summary>
            public IQueryable<MovimentoContrib> Movimentos => MovimentosLista.AsQueryable();
            public List<Participante> ParticipantesLista { get; set; } = new List<Participante>();
            public IQueryable<Participante> Participantes => ParticipantesLista.AsQueryable();
            public List<Participante> ParticipantesF100Lista { get; set; } = new List<Participante>();
            public IQueryable<Participante> ParticipantesF100 => ParticipantesF100Lista.AsQueryable();
            public List<Participante> PartipantesF100NoMovimentoLista { get; set; } = new List<Participante>();
            public IQueryable<Participante> PartipantesF100NoMovimento => PartipantesF100NoMovimentoLista.AsQueryable();
            public List<Participante> Participantes1011Lista { get; set; } = new List<Participante>();
            public IQueryable<Participante> Participantes1011 => Participantes1011Lista.AsQueryable();
            public List<Estabelecimento> Estabelecimentos { get; set; } = new List<Estabelecimento>();
            public IList<Contabilista> Contabilistas { get; set; } = new List<Contabilista>();
            public List<Unidade> Unidades { get; set; } = new List<Unidade>();
            public List<ItemContrib> Items { get; set; } = new List<ItemContrib>();
            public List<Natureza> NaturezasOperacoes { get; set; } = new List<Natureza>();
            public List<ItemContrib> ItemsNaoListadosRegistro0200 { get; set; } = new List<ItemContrib>();
            public List<InformacaoComplementar> InformacoesComplementares { get; set; } = new List<InformacaoComplementar>();
            public List<PlanoConta> PlanoContas { get; set; } = new List<PlanoConta>();
            public List<CentroCusto> CentroCustos { get; set; } = new List<CentroCusto>();
            public List<ReducaoZ> ReducoesZ { get; set; } = new List<ReducaoZ>();
            public List<EquipamentoEcf> EquipamentosEcfs { get; set; } = new List<EquipamentoEcf>();
            public List<PisCofinsF100> F100Records { get; set; } = new List<PisCofinsF100>();
            public List<PisCofinsF120> F120Records { get; set; } = new List<PisCofinsF120>();
            public List<PisCofinsF130> F130Records { get; set; } = new List<PisCofinsF130>();
            public List<PisCofinsF150> F150Records { get; set; } = new List<PisCofinsF150>();
            public List<PisCofinsF200> F200Records { get; set; } = new List<PisCofinsF200>();
            public List<PisCofinsF525> F525Records { get; set; } = new List<PisCofinsF525>();
            public List<PisCofinsF600> F600Records { get; set; } = new List<PisCofinsF600>();
            public List<PisCofinsF700> F700Records { get; set; } = new List<PisCofinsF700>();
            public List<PisCofinsF800> F800Records { get; set; } = new List<PisCofinsF800>();
            public List<PisCofinsM100> M100Records { get; set; } = new List<PisCofinsM100>();
            public List<PisCofinsM200> M200Records { get; set; } = new List<PisCofinsM200>();
            public List<PisCofinsM350> M350Records { get; set; } = new List<PisCofinsM350>();
            public List<PisCofinsM500> M500Records { get; set; } = new List<PisCofinsM500>();
            public List<PisCofinsM600> M600Records { get; set; } = new List<PisCofinsM600>();
            public List<PisCofinsI100> I100Records { get; set; } = new List<PisCofinsI100>();
            public List<AlteracaoItemPeriodo> AlteracaoItemPeriodoList { get; set; } = new List<AlteracaoItemPeriodo>();
            public List<PisCofins1100> ControleCreditosPis1100 { get; set; } = new List<PisCofins1100>();
            public List<PisCofins1500> ControleCreditosCofins1500 { get; set; } = new List<PisCofins1500>();
            public List<PisCofins1300> PisCofins1300Records { get; set; } = new List<PisCofins1300>();
            public List<PisCofins1700> PisCofins1700Records { get; set; } = new List<PisCofins1700>();
            public List<PisCofins1800> Registros1800 { get; set; } = new List<PisCofins1800>();
            public List<BlocPCfops> CfopsBlocoP { get; set; } = new List<BlocPCfops>();
            public List<BlocPCfopsExclusos> CfopsBlocoPDevolucao { get; set; } = new List<BlocPCfopsExclusos>();
            public List<string> NcmAtividadeSujeitas { get; set; } = new List<string>();
            public bool ContribuicaoPrevidenciariaReceitaBruta { get; set; }
            public IndicadorIncidenciaPeriodoReceitaBrutaEnum IndicadorIncidenciaPeriodoReceitaBruta { get; set; }
            public CodigoReceitaContribuicaoApuradaEnum ContribuicaoPrevidenciariaCodigoReceita { get; set; }
            public IndicadorGeracaoRegistroC100Enum IndicadorGeracaoRegistroC100 { get; set; }
            public IndicadorGeracaoRegistroC100Enum IndicadorApuracaoRegistroC100 { get; set; }
            public IndicadorComposicaoReceitaEnum IndicadorComposicaoReceita { get; set; }
            public List<VinculoDoPlanoReceitaComPlanoEntidade> VigenciaDoVinculoDoPlanoDeContas { get; set; } = new List<VinculoDoPlanoReceitaComPlanoEntidade>();
            public string CodigoReceitaM205 { get; set; }
            public string CodigoReceitaM605 { get; set; }
            public string CodigoReceitaM205Cumulativa { get; set; }
            public string CodigoReceitaM605Cumulativa { get; set; }
            /// <summary>
            /// Loading does nothing here; each test fills the lists directly before calling a
            /// writer.
            /// </summary>
            public void LoadMoviment() { }
            /// <summary>
            /// Answers with the Consolidada flag. ArquivoDeTeste reads it to decide whether blocks
            /// A, C and D are added.
            /// </summary>
            public bool IsEscrituracaoConsolidada() => Consolidada;
            public bool Consolidada { get; set; }
            /// <summary>
            /// These regime and generation checks return a constant false, whatever the store
            /// holds.
            /// </summary>
            public bool IsRegimeCompetencia() => false;
            public bool IsRegimeCaixa() => false;
            public bool IsIndustria() => false;
            public bool IsFinanceira() => false;
            public bool IsGenerateC100_C170_C400() => false;
            public bool IsGenerateC180_C190_C490() => false;
            public bool CalcularDiferencaArredondamento { get; set; }
            public List<MovimentoReceitaCaixa> MovimentoReceitaCaixa { get; set; } = new List<MovimentoReceitaCaixa>();
            public List<PisCofins0120> PisCofins0120List { get; set; } = new List<PisCofins0120>();
            public PisCofinsSetting PisCofinsSetting { get; set; }
            public List<ApuracaoPeriodoResumo> ResumoApuracaoIcms { get; set; } = new List<ApuracaoPeriodoResumo>();
            public List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsDetalhe { get; set; } = new List<ApuracaoPeriodoDetalhe>();
            public ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoPIS { get; set; } = new ConcurrentDictionary<string, ApuracaoPisCofinsContrib>();
            public ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoCOFINS { get; set; } = new ConcurrentDictionary<string, ApuracaoPisCofinsContrib>();
            public ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoEntradas { get; set; } = new ConcurrentDictionary<string, ApuracaoPisCofinsContrib>();
            public ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoEntradasPorEntidade { get; set; } = new ConcurrentDictionary<string, ApuracaoPisCofinsContrib>();
            public List<PisCofinsM215> M215Records { get; set; } = new List<PisCofinsM215>();
            public List<PisCofinsM615> M615Records { get; set; } = new List<PisCofinsM615>();
            public bool IndicadorEscruturacaoC010EhConcolidado_1_C180_C190_C490 { get; set; }
            public bool IndicadorEscruturacaoC010EhIndivisualizado_2_C100_C170_C400 { get; set; }
            public MovimentoContrib ObterMovimentoDeMovimentoCaixa(IGrouping<object,MovimentoReceitaCaixa> movimentosCaixa) => default;
            public MovimentoContrib ObterMovimentoDeAgrupamento(IGrouping<object, MovimentoContrib> movimentosAgrupados) => default;
            /// <summary>
            /// Collects every document passed to ConsiderarBaseApuracaoEntradas, so a test can
            /// inspect what a writer sent to the input base. The F150 test reads its PIS and COFINS
            /// from here.
            /// </summary>
            public List<MovimentoContrib> Entradas { get; } = new List<MovimentoContrib>();
            /// <summary>
            /// The record name is ignored and only the document is kept. Repeated calls append
            /// repeated entries.
            /// </summary>
            public void ConsiderarBaseApuracaoEntradas(MovimentoContrib movimento, string registro) => Entradas.Add(movimento);
            /// <summary>
            /// Documents sent to the output base are dropped, and ApurarImposto computes nothing.
            /// </summary>
            public void ConsiderarBaseApuracao(MovimentoContrib movimento, string registro) { }
            public void ApurarImposto() { }
            public NaturezaTipoCreditoConfigRepositorio NaturezaTipoCreditoConfigRepositorio { get; set; }
            public List<MovimentoContrib> MovimentosF550PorLCM { get; set; } = new List<MovimentoContrib>();
            public List<PisCofinsF550> RegistrosF550 { get; set; } = new List<PisCofinsF550>();
            public PisCofinsServico PisCofinsServico { get; set; }
            public decimal ReceitaBrutaNaoAcumulativaTributadaMercadoInterno { get; set; }
            public decimal ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno { get; set; }
            public decimal ReceitaBrutaNaoAcumulativaExportacao { get; set; }
            public decimal ReceitaBrutaCumulativa { get; set; }
            public decimal ReceitaBrutaTotal { get; set; }
            public List<MovimentoReceitaCaixa> ConsolidacaoContabil { get; set; } = new List<MovimentoReceitaCaixa>();
            public Entidade Entidade { get; set; }
            public List<PisCofinsM220> AjustesRegistroM220CriadosManualmente { get; set; } = new List<PisCofinsM220>();
            public List<PisCofinsM620> AjustesRegistroM620CriadosManualmente { get; set; } = new List<PisCofinsM620>();
            public List<MovimentoDevolucaoRegistroAjusteContribuicoes> MovimentosDevolucaoRegistrosM220_M620 { get; set; } = new List<MovimentoDevolucaoRegistroAjusteContribuicoes>();
            public List<MovimentoDevolucaoRegistroAjusteContribuicoes> MovimentosRegistrosM215_M615 { get; set; } = new List<MovimentoDevolucaoRegistroAjusteContribuicoes>();
            public List<PisCofinsM215> AjustesRegistroM215CriadosManualmente { get; set; } = new List<PisCofinsM215>();
            public List<PisCofinsM211> AjustesRegistroM211CriadosManualmente { get; set; } = new List<PisCofinsM211>();
            public List<PisCofinsM611> AjustesRegistroM611CriadosManualmente { get; set; } = new List<PisCofinsM611>();
            public List<PisCofinsM615> AjustesRegistroM615CriadosManualmente { get; set; } = new List<PisCofinsM615>();
            public List<PisCofinsM230> AjustesRegistroM230CriadosManualmente { get; set; } = new List<PisCofinsM230>();
            public List<PisCofinsM630> AjustesRegistroM630CriadosManualmente { get; set; } = new List<PisCofinsM630>();
            public List<PisCofins1050> Registros1050 { get; set; } = new List<PisCofins1050>();
            public Entidade ObterEntidadeOstensiva() => default;
            /// <summary>
            /// Hands the given CNPJ back unchanged.
            /// </summary>
            public string ObterCnpjDaEntidade(string cnpj) => cnpj;
            public List<NaturezaTipoCreditoConfig> ConfiguracoesNaturezaTipoCredito { get; set; } = new List<NaturezaTipoCreditoConfig>();
            public List<BrazilFuelIndexer> CodigoProdutoTabelaAnps { get; set; } = new List<BrazilFuelIndexer>();
            public List<DefinicoesNcmRegistroC600> DefinicoesNcmRegistroC600List { get; set; } = new List<DefinicoesNcmRegistroC600>();
        }

        /// <summary>
        /// Builds a one-month store for entity 1. For a first-of-month start, DataFinal is the last
        /// day of that month, so 2024-01-01 gives 2024-01-31. The store carries one establishment,
        /// code 1, whose CNPJ the tests expect in the F010 and I010 lines; tests needing branches
        /// add more to Estabelecimentos. With consolidada left false, ArquivoDeTeste also writes
        /// blocks A, C and D.
        /// </summary>
        internal static StoreEmMemoria Store(DateTime inicio, bool consolidada = false) => new StoreEmMemoria
        {
            EntidadeId = 1,
            DataInicio = inicio,
            DataFinal = inicio.AddMonths(1).AddDays(-1),
            VersaoLayout = VersaoLayoutEnum.PeriodoApuracao_01_01_2020,
            IndicadorSituacao = IndicadorSituacaoEspecialEnum.None,
            Consolidada = consolidada,
            PisCofinsSetting = new PisCofinsSetting(),
            Estabelecimentos = new List<Estabelecimento>
            {
                new Estabelecimento { Codigo = 1, Nome = "Empresa Teste", Cnpj = "11222333000181", UF = "SP", CodigoMunicipio = 3550308 }
            }
        };

        /// <summary>O arquivo da EFD Contribuições com os blocos de documentos e o 9, que só leem o store.</summary>
        private sealed class ArquivoDeTeste : Arquivo
        {
            /// <summary>
            /// Blocks are added in output order. Bloco9 receives the file itself rather than the
            /// store and is added last. The first test checks its 9900 and 9999 lines against what
            /// the other blocks wrote.
            /// </summary>
            public ArquivoDeTeste(IContribStore store) : base("SpedPisCofins", true)
            {
                // A consolidated bookkeeping keeps only blocks F and 9. The default store is not
                // consolidated, so the first test sees A, C and D before F.
                if (!store.IsEscrituracaoConsolidada())
                {
                    AddBloco(new EFDContribuicoes.BlocoA.BlocoA(store));
                    AddBloco(new EFDContribuicoes.BlocoC.BlocoC(store));
                    AddBloco(new EFDContribuicoes.BlocoD.BlocoD(store));
                }
                AddBloco(new EFDContribuicoes.BlocoF.BlocoF(store));
                AddBloco(new EFDContribuicoes.Bloco9.Bloco9(this));
            }

            /// <summary>
            /// Writes the whole file into a fresh builder on each call and splits it on newlines.
            /// Carriage returns are trimmed and empty pieces dropped, so the trailing newline adds
            /// no empty line and the array length can be compared with the 9999 total.
            /// </summary>
            public string[] Linhas()
            {
                var stringBuilder = new StringBuilderSped(new StringBuilder());
                GetContent(stringBuilder);
                return stringBuilder.ToString().Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length > 0).ToArray();
            }
        }

        /// <summary>
        /// Builds one service revenue of 1000.00 with CST 01 for both taxes. PIS is 1000 × 1.65% =
        /// 16.50 and COFINS is 1000 × 7.6% = 76.00, which the first test reads back in the F100
        /// line. The argument becomes EntidadeId, which the second test uses to place the F100
        /// under establishment 2.
        /// </summary>
        private static PisCofinsF100 ReceitaF100(int estabelecimento) => new PisCofinsF100
        {
            EntidadeId = estabelecimento, TipoOperacaoId = 1, CardCode = "C001", ItemCode = "SERV", DocDate = new DateTime(2024, 1, 15), ValorItem = 1000m,
            CstPis = "01", BaseCalculoPis = 1000m, AliquotaPis = 1.65m, ValorPis = 16.5m,
            CstCofins = "01", BaseCalculoCofins = 1000m, AliquotaCofins = 7.6m, ValorCofins = 76m,
            ContaContabil = "3.1.1", InformacaoComplementar = "Receita de aluguel"
        };

        /// <summary>
        /// With one F100 and no documents, blocks A, C and D are expected to open with indicator 1
        /// and close with a count of 2: only their opening and closing lines. Block F opens with 0
        /// and counts 4: F001, F010, F100 and F990.
        /// </summary>
        [Fact]
        public void BlocosDoArquivoEscrevemOsF100DoStoreEOBloco9FechaComOTotalDeLinhas()
        {
            var store = Store(new DateTime(2024, 1, 1));
            store.F100Records.Add(ReceitaF100(1));

            // Constructing the file runs every block against the store; Linhas then returns all of
            // it as separate lines.
            var linhas = new ArquivoDeTeste(store).Linhas();

            Assert.Equal(new[] { "|A001|1|", "|A990|2|", "|C001|1|", "|C990|2|", "|D001|1|", "|D990|2|", "|F001|0|", "|F010|11222333000181|" }, linhas.Take(8));
            // Dates come out as ddMMyyyy (15012024) and amounts use a decimal comma. Bases and
            // rates have four decimals, item and tax values two. StartsWith leaves the later F100
            // fields unchecked.
            Assert.StartsWith("|F100|1|C001|SERV|15012024|1000,00|01|1000,0000|1,6500|16,50|01|1000,0000|7,6000|76,00|", linhas[8]);
            Assert.Equal("|F990|4|", linhas[9]);
            // Bloco9 is expected to count one F100 in its 9900 lines. Its closing 9999 line must
            // equal the number of lines Linhas returned, including itself.
            Assert.Contains("|9900|F100|1|", linhas);
            Assert.Equal($"|9999|{linhas.Length}|", linhas.Last());
        }

        /// <summary>
        /// There are two establishments, but only the branch (code 2) has an F100. Exactly one F010
        /// is expected, carrying the branch CNPJ and followed directly by that F100.
        /// </summary>
        [Fact]
        public void BlocoFAbreUmF010SoParaOEstabelecimentoComF100EVemVazioSemMovimento()
        {
            var store = Store(new DateTime(2024, 1, 1));
            store.Estabelecimentos.Add(new Estabelecimento { Codigo = 2, Nome = "Filial", Cnpj = "11222333000262", UF = "SP", CodigoMunicipio = 3550308 });
            store.F100Records.Add(ReceitaF100(2));

            var linhas = new ArquivoDeTeste(store).Linhas();
            Assert.Equal(new[] { "|F010|11222333000262|" }, linhas.Where(l => l.StartsWith("|F010|")));
            Assert.StartsWith("|F100|", linhas[Array.IndexOf(linhas, "|F010|11222333000262|") + 1]);

            // A fresh store with no F records is expected to give an F001 with indicator 1, an
            // F990 counting two lines, and no F010 at all.
            var semMovimento = new ArquivoDeTeste(Store(new DateTime(2024, 1, 1))).Linhas();
            Assert.Contains("|F001|1|", semMovimento);
            Assert.Contains("|F990|2|", semMovimento);
            Assert.DoesNotContain(semMovimento, l => l.StartsWith("|F010|"));
        }

        /// <summary>
        /// The document is a cancelled model 55 note, situation 02. The expected line keeps the
        /// indicators 1 and 0 from IndOper and IndEmit, an empty participant, then model, situation
        /// and series. The number is padded to nine digits (000000123), followed by the access key.
        /// Twenty pipes then leave every later field empty, including the dates and amounts.
        /// </summary>
        [Fact]
        public void C100DaNotaCanceladaLevaSituacaoNumeroEChaveEDeixaADataVazia()
        {
            var store = Store(new DateTime(2024, 1, 1));
            // The writer is given a non-null Entidade; Store leaves it null.
            store.Entidade = new Entidade();
            store.MovimentosLista.Add(new MovimentoContrib
            {
                Entidade = 1, ObjType = 13, DocEntry = 9, IndEmit = "0", IndOper = "1", Model = "55", Situacao = "02", SeriesStr = "1", Serial = 123,
                ChaveNfe = "35240111222333000181550010000001231000000095", CFOP = "5102", DocDate = new DateTime(2024, 1, 5), ValorContabil = 500m
            });
            var stringBuilder = new StringBuilderSped(new StringBuilder());

            // The writer is called directly for establishment 1 instead of through BlocoC, so the
            // builder holds exactly the C100 line and its newline.
            new EFDContribuicoes.BlocoC.RegistroC100(store).Append(stringBuilder, store.Estabelecimentos[0]);

            Assert.Equal("|C100|1|0||55|02|1|000000123|35240111222333000181550010000001231000000095|" + new string('|', 20) + "\n", stringBuilder.ToString());
        }

        /// <summary>O M105 e o M505 de um grupo sem quantidade deixam vazia a quantidade total da base, sem repetir a do grupo anterior.</summary>
        [Fact]
        public void M105EM505DoGrupoSemQuantidadeDeixamAQuantidadeTotalVazia()
        {
            // Each parent holds two groups with the same CST: the first has a total quantity of
            // 10, the second none. The second group's line therefore shows whether the earlier
            // quantity is carried over.
            var m100 = new PisCofinsM100();
            m100.RegistrosM105.AddRange(new[] { new PisCofinsM105 { CodigoBaseCalculoCredito = "01", CstPis = "50", QuantidadeTotalBaseCalculoCredito = 10m }, new PisCofinsM105 { CodigoBaseCalculoCredito = "02", CstPis = "50" } });
            var m500 = new PisCofinsM500();
            m500.RegistrosM505.AddRange(new[] { new PisCofinsM505 { CodigoBaseCalculoCredito = "01", CstCofins = "50", QuantidadeTotalBaseCalculoCredito = 10m }, new PisCofinsM505 { CodigoBaseCalculoCredito = "02", CstCofins = "50" } });
            var stringBuilder = new StringBuilderSped(new StringBuilder());

            // Both writers are built with null, and each is fed its parent record directly through
            // Append.
            new EFDContribuicoes.BlocoM.RegistroM105(null).Append(stringBuilder, m100);
            new EFDContribuicoes.BlocoM.RegistroM505(null).Append(stringBuilder, m500);

            // After splitting on pipes, index 0 is the empty text before the leading pipe, so
            // index 8 is the total base quantity. It is expected as 10,000 with three decimals for
            // the first group and empty for the second, for both PIS and COFINS.
            Assert.Equal(new[] { "10,000", "", "10,000", "" }, stringBuilder.ToString().Split('\n').Where(l => l.Length > 0).Select(l => l.Split('|')[8]));
        }

        /// <summary>O D500 da conta de comunicação tomada com crédito (modelo 22) leva a base e o ICMS do documento.</summary>
        [Fact]
        public void D500DaContaDeComunicacaoLevaABaseEOIcms()
        {
            // The document is a purchased model 22 bill with CST 50 for both taxes, a 200.00 ICMS
            // base and 36.00 of ICMS.
            var store = Store(new DateTime(2024, 1, 1));
            store.Entidade = new Entidade();
            store.MovimentosLista.Add(new MovimentoContrib
            {
                Entidade = 1, ObjType = 18, DocEntry = 7, IndEmit = "1", IndOper = "0", Model = "22", Situacao = "00", SeriesStr = "1", Serial = 55, CstPis = "50", CstCOFINS = "50",
                DocDate = new DateTime(2024, 1, 5), DocLanc = new DateTime(2024, 1, 6), ValorContabil = 200m, ValorMercadoria = 200m, BaseICMS = 200m, ValorICMS = 36m
            });
            var stringBuilder = new StringBuilderSped(new StringBuilder());

            // The D500 gets an empty child list, so no child records follow it. The check only
            // looks for the base and the ICMS written side by side.
            new EFDContribuicoes.BlocoD.RegistroD500(store) { Registros = new List<IRegistro>() }.Append(stringBuilder, store.Estabelecimentos[0]);

            Assert.Contains("|200,00|36,00|", stringBuilder.ToString());
        }

        /// <summary>O D209 de cada D200 (o da EFD Contribuições e o de PisCofins) leva só os processos dos documentos do grupo.</summary>
        [Fact]
        public void D209LevaSoOsProcessosDosDocumentosDoD200()
        {
            // Two documents fall on consecutive launch days, 5 and 6 January. Each is tied by
            // ObjType and DocEntry to its own process, P5 or P6, and the test expects each
            // document to form its own D200 group.
            var store = Store(new DateTime(2024, 1, 1));
            for (var dia = 5; dia <= 6; dia++)
            {
                store.MovimentosLista.Add(new MovimentoContrib { Entidade = 1, ObjType = 13, DocEntry = dia, IndOper = "1", Model = "07", Situacao = "00", SeriesStr = "1", Serial = dia, CFOP = "5353", DocLanc = new DateTime(2024, 1, dia), ValorContabil = 100m });
                store.ProcessoReferenciados.Add(new ProcessoReferenciado { EntidadeId = 1, ObjType = 13, NumeroDocumento = dia, NumeroProcesso = "P" + dia, TipoProcessoId = 1 });
            }
            var stringBuilder = new StringBuilderSped(new StringBuilder());

            // The D200 writer gets a D209 child. The PisCofins D209 is then called with a list
            // naming only document 6, so it should write just P6.
            new EFDContribuicoes.BlocoD.RegistroD200(store) { Registros = new List<IRegistro> { new EFDContribuicoes.BlocoD.RegistroD209(store) } }.Append(stringBuilder, store.Estabelecimentos[0]);
            new PisCofins.BlocoD.RegistroD209(store).Append(stringBuilder, new List<Movimento> { new Movimento { Entidade = 1, ObjType = 13, DocEntry = 6 } });

            // D200 lines are cut to their tag, so only the order of parents and processes is
            // compared. Each D200 must be followed by the D209 of its own document, never by both
            // processes. The final line comes from the PisCofins writer.
            var linhas = stringBuilder.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.StartsWith("|D200|") ? "|D200|" : l.TrimEnd('\r'));
            Assert.Equal(new[] { "|D200|", "|D209|P5|1|", "|D200|", "|D209|P6|1|", "|D209|P6|1|" }, linhas);
        }

        /// <summary>O F150 leva às entradas da apuração o PIS e a COFINS do estoque de abertura pela alíquota em percentual.</summary>
        [Fact]
        public void F150LevaAsEntradasOPisEACofinsDaAliquotaEmPercentual()
        {
            // The opening-stock credit base is 1000.00, with rates given as percentages. PIS is
            // 1000 × 1.65% = 16.50 and COFINS is 1000 × 7.6% = 76.00, both expected to reach the
            // input base.
            var store = Store(new DateTime(2024, 1, 1));
            store.F150Records.Add(new PisCofinsF150 { EntidadeId = 1, CodigoBaseCalculoEstoqueAbertura = "18", BaseCalculoMensalCreditoEstoqueAbertura = 1000m, CstPis = "50", AliquotaPisPasep = 1.65m, CstCofins = "50", AliquotaCofins = 7.6m });

            // The written line is thrown away. Only what the writer passed to Entradas is checked,
            // and Single demands exactly one entry.
            new EFDContribuicoes.BlocoF.RegistroF150(store).Append(new StringBuilderSped(new StringBuilder()), store.Estabelecimentos[0]);

            Assert.Equal((16.5m, 76m), (store.Entradas.Single().ValorPIS, store.Entradas.Single().ValorCOFINS));
        }

        /// <summary>O 1100 do crédito próprio, depois do crédito de sucessão, deixa o CNPJ do cedente vazio; o crédito utilizado de outras formas (VL_CRED_OUT) sai no 1100 da EFD Contribuições e no de PisCofins.</summary>
        [Fact]
        public void Registro1100SoLevaOCnpjDoCedenteNoCreditoDeSucessao()
        {
            // The first credit comes with origin 2 and a transferor CNPJ; the second is own credit
            // with origin 1, written after it. A CNPJ kept from the previous record would
            // therefore show in the second line. Its balance is 100.00 available less 30.00 used
            // otherwise, leaving 70.00.
            var store = Store(new DateTime(2024, 1, 1));
            store.ControleCreditosPis1100.Add(new PisCofins1100 { PeriodoApuracaoCredito = new DateTime(2023, 12, 1), IndicadorOrigemCredito = 2, CnpjCedenteCredito = "99888777000166", TipoCredito = 101 });
            store.ControleCreditosPis1100.Add(new PisCofins1100 { PeriodoApuracaoCredito = new DateTime(2023, 12, 1), IndicadorOrigemCredito = 1, TipoCredito = 101, SaldoCreditoDisponivelEscrituracao = 100m, ValorCreditoOutras = 30m, SaldoCreditoFim = 70m });
            var stringBuilder = new StringBuilderSped(new StringBuilder());

            // Each writer appends two lines to the same builder. Indices 0 and 1 come from the EFD
            // Contribuições writer and indices 2 and 3 from the PisCofins one, so indices 1 and 3
            // are the own-credit lines.
            new EFDContribuicoes.Bloco1.Registro1100(store, new List<IRegistroEstabelecimento>()).Append(stringBuilder);
            new PisCofins.Bloco1.Registro1100(store, new List<IRegistroEstabelecimento>()).Append(stringBuilder);

            var linhas = stringBuilder.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.StartsWith("|1100|122023|02|99888777000166|101|", linhas[0]);
            Assert.StartsWith("|1100|122023|01||101|", linhas[1]);
            // Splitting on pipes puts an empty piece first, so Skip(17).Take(2) reads fields 17
            // and 18, counting REG as field 1. These are the other-use credit and the final
            // balance.
            Assert.Equal(new[] { "30,00|70,00", "30,00|70,00" }, new[] { linhas[1], linhas[3] }.Select(l => string.Join("|", l.Split('|').Skip(17).Take(2))));
        }

        /// <summary>O 1500 da EFD Contribuições e o de PisCofins levam o crédito da COFINS utilizado de outras formas (VL_CRED_OUT) antes do saldo final.</summary>
        [Fact]
        public void Registro1500LevaOCreditoUtilizadoDeOutrasFormas()
        {
            // This is an own COFINS credit: 500.00 available, 120.00 used otherwise, 380.00 final.
            // The pair 120,00|380,00 at fields 17 and 18 is expected from both writers, placing
            // the other-use value just before the final balance.
            var store = Store(new DateTime(2024, 1, 1));
            store.ControleCreditosCofins1500.Add(new PisCofins1500 { PeriodoApuracaoCredito = new DateTime(2023, 12, 1), IndicadorOrigemCredito = 1, TipoCredito = 101, SaldoCreditoDisponivelEscrituracao = 500m, ValorCreditoOutras = 120m, SaldoCreditoFim = 380m });
            var stringBuilder = new StringBuilderSped(new StringBuilder());

            // The EFD Contribuições 1500 takes only the store, while the PisCofins one also takes
            // a list of establishment records.
            new EFDContribuicoes.Bloco1.Registro1500(store).Append(stringBuilder);
            new PisCofins.Bloco1.Registro1500(store, new List<IRegistroEstabelecimento>()).Append(stringBuilder);

            var linhas = stringBuilder.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(new[] { "120,00|380,00", "120,00|380,00" }, linhas.Select(l => string.Join("|", l.Split('|').Skip(17).Take(2))));
        }

        /// <summary>O processo administrativo sai só no 1020; o 1010 leva só as ações judiciais.</summary>
        [Fact]
        public void Registro1010LevaSoAsAcoesJudiciaisEO1020OsProcessosAdministrativos()
        {
            // J1 carries judicial section and court data, and A1 carries an administrative action
            // id. Each register is expected to write exactly one line, for its own kind.
            var store = Store(new DateTime(2024, 1, 1));
            store.ProcessoReferenciados.Add(new ProcessoReferenciado { EntidadeId = 1, NumeroProcesso = "J1", TipoProcessoId = 1, SecaoJudiciaria = "SP", Vara = "01", AcaojudicialId = 12, DataProcesso = new DateTime(2023, 5, 10) });
            store.ProcessoReferenciados.Add(new ProcessoReferenciado { EntidadeId = 1, NumeroProcesso = "A1", TipoProcessoId = 3, AcaoAdiministrativaId = 1, DataProcesso = new DateTime(2023, 6, 20) });
            var stringBuilder = new StringBuilderSped(new StringBuilder());

            new EFDContribuicoes.Bloco1.Registro1010(store, new List<IRegistroFilho>()).Append(stringBuilder);
            new EFDContribuicoes.Bloco1.Registro1020(store, new List<IRegistroEstabelecimento>()).Append(stringBuilder);

            var linhas = stringBuilder.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            // Fields 1 and 2 of each line give the register and the process number, so a process
            // written by the wrong register would add a line or change a pair.
            Assert.Equal(new[] { "1010|J1", "1020|A1" }, linhas.Select(l => string.Join("|", l.Split('|').Skip(1).Take(2))));
        }
    
        /// <summary>
        /// Serves ledger lines from a list. The parameter-based lookup keeps lines whose account is
        /// among those requested and whose branch equals the requested branch. Single throws unless
        /// exactly one branch id is passed. The other lookups return empty results.
        /// </summary>
        private sealed class LancamentosEmMemoria : ITodasAsLinhasDoLCMDoSAP
        {
            public List<LinhaLancamentoContabilSap> Linhas { get; } = new List<LinhaLancamentoContabilSap>();
            public IEnumerable<LinhaLancamentoContabilSap> ObterTodasAsLinhasDoLCMDoSAPPorContaContabil(ParametrosBuscaLCM parametros) =>
                Linhas.Where(l => parametros.ContasContabeis.Contains(l.Account) && l.BPLId == parametros.BPLIds.Single());
            public IEnumerable<LinhaLancamentoContabilComCamposUsuario> ObterTodasAsLinhasDoLCMDoSAPPorContaContabil(List<int> bplIds, DateTime dataInicial, DateTime dataFinal, string contaContabil, string companyDb) =>
                Enumerable.Empty<LinhaLancamentoContabilComCamposUsuario>();
            public List<int> ObterTransIdsDeLCMSCanceladosPorDocEntry(ParametrosBuscaLCM parametros, int[] docEntrys) => new List<int>();
            public IEnumerable<(string DocEntry, string ObjType)> ObterLcmsExistentesEmLote(string companyDb, string[] docEntries, string[] objTypes) => Enumerable.Empty<(string, string)>();
        }

        /// <summary>
        /// Filters Todas by entity on every call and returns a new list.
        /// </summary>
        private sealed class ConfiguracoesEmMemoria : ITodasAsConfiguracoesContaContabilBlocoI
        {
            public List<ConfiguracaoPorContaContabilBlocoI> Todas { get; } = new List<ConfiguracaoPorContaContabilBlocoI>();
            public List<ConfiguracaoPorContaContabilBlocoI> ObterTodasPor(int entidadeId) => Todas.Where(c => c.EntidadeId == entidadeId).ToList();
        }

        [Fact]
        public void BlocoIAutomaticoDeduzDaBaseSoDoImpostoQueAConfiguracaoDaDeducaoDiz()
        {
            // Account 3.1 has two credits, 600 + 400 = 1000 of revenue. Account 4.1 has one debit
            // of 100. All lines are in branch 1 and inside the period.
            var lancamentos = new LancamentosEmMemoria();
            lancamentos.Linhas.Add(new LinhaLancamentoContabilSap { Account = "3.1", BPLId = 1, RefDate = new DateTime(2024, 1, 10), Credit = 600m });
            lancamentos.Linhas.Add(new LinhaLancamentoContabilSap { Account = "3.1", BPLId = 1, RefDate = new DateTime(2024, 1, 20), Credit = 400m });
            lancamentos.Linhas.Add(new LinhaLancamentoContabilSap { Account = "4.1", BPLId = 1, RefDate = new DateTime(2024, 1, 25), Debit = 100m });
            var configuracoes = new ConfiguracoesEmMemoria();
            // Account 3.1 has two field 02 configurations that differ only in complement code.
            // Account 4.1 is a field 04 deduction marked APENAS_PIS. All configurations belong to
            // entity 7, which the parameters pass as the establishment code.
            configuracoes.Todas.Add(new ConfiguracaoPorContaContabilBlocoI { EntidadeId = 7, ContaContabil = "3.1", CstPisCofins = "01", AliqPis = 0.65m, AliqCofins = 4m, NumeroCampo = NumeroCampoEnum.Campo02, CodigoComplemento = "0101" });
            configuracoes.Todas.Add(new ConfiguracaoPorContaContabilBlocoI { EntidadeId = 7, ContaContabil = "3.1", CstPisCofins = "01", AliqPis = 0.65m, AliqCofins = 4m, NumeroCampo = NumeroCampoEnum.Campo02, CodigoComplemento = "0102" });
            configuracoes.Todas.Add(new ConfiguracaoPorContaContabilBlocoI { EntidadeId = 7, ContaContabil = "4.1", CstPisCofins = "01", AliqPis = 0.65m, AliqCofins = 4m, NumeroCampo = NumeroCampoEnum.Campo04, CodigoComplemento = "020101", CompoeReducaoBase = CompoeReducaoEnum.APENAS_PIS });

            var registros = new List<PisCofinsI100LinqModel>();
            // The remaining dependencies are null; the generated records are added to the list
            // passed by ref.
            new BlocoIServico(lancamentos, configuracoes, null, null, null).GerarRegistrosBlocoIAutomaticos(
                new ParametrosGeracaoBlocoI { CodigoEstabelecimento = 7, BplId = 1, Inicio = new DateTime(2024, 1, 1), Fim = new DateTime(2024, 1, 31) }, ref registros);

            // The same CST and rates are expected to yield a single I100 with the revenue counted
            // once (1000, not 2000), even though two configurations match 3.1. The deduction
            // reaches PIS only: the PIS base is 1000 − 100 = 900 and PIS is 900 × 0.65% = 5.85.
            // The COFINS base stays 1000 and COFINS is 1000 × 4% = 40.00.
            var i100 = Assert.Single(registros);
            Assert.Equal(1, i100.CstPisCofins);
            Assert.Equal(1000m, i100.ValorTotalFaturamento);
            Assert.Equal(100m, i100.ValorTotalGeral);
            Assert.Equal(900m, i100.ValorBasePisPasep);
            Assert.Equal(5.85m, i100.ValorPisPasep);
            Assert.Equal(1000m, i100.ValorBaseCofins);
            Assert.Equal(40m, i100.ValorCofins);
            // One I200 is expected per field, 02 then 04. The field 02 I200 holds two I300s, one
            // per complement code.
            Assert.Equal(new[] { "02", "04" }, i100.i200s.Select(i => i.NumeroCampoI100));
            Assert.Equal(2, i100.i200s.First().i300s.Count);
        }

        /// <summary>O bloco I abre um I010 por estabelecimento com I100, com o indicador de atividade do I100 dele; o estabelecimento sem I100 fica sem I010.</summary>
        [Fact]
        public void BlocoIAbreOI010ComOIndicadorDoI100DoProprioEstabelecimento()
        {
            // There are three establishments. Codes 1 and 2 each have an I100, with operation
            // indicators 1 and 2; code 3 has none.
            var store = Store(new DateTime(2024, 1, 1));
            store.Estabelecimentos.Add(new Estabelecimento { Codigo = 2, Nome = "Filial", Cnpj = "11222333000262", UF = "SP", CodigoMunicipio = 3550308 });
            store.Estabelecimentos.Add(new Estabelecimento { Codigo = 3, Nome = "Filial sem bloco I", Cnpj = "11222333000343", UF = "SP", CodigoMunicipio = 3550308 });
            store.I100Records.Add(new PisCofinsI100 { EntidadeId = 1, IndicadorOperId = 1, CstPisCofins = 1 });
            store.I100Records.Add(new PisCofinsI100 { EntidadeId = 2, IndicadorOperId = 2, CstPisCofins = 1 });
            var stringBuilder = new StringBuilderSped(new StringBuilder());

            // RegistroI001 is driven from the store alone and is expected to write the I010 lines
            // of the establishments below it.
            new PisCofins.BlocoI.RegistroI001(store).Append(stringBuilder);

            // Splitting on both line endings keeps carriage returns out of the comparison. The
            // expected I010 lines carry the CNPJ and the indicator padded to two digits, in
            // establishment order, with none for code 3.
            var linhas = stringBuilder.ToString().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(new[] { "|I010|11222333000181|01||", "|I010|11222333000262|02||" }, linhas.Where(l => l.StartsWith("|I010|")));
        }
    }

    /// <summary>O serviço da EFD Contribuições e o seu store pelo kernel do programa, e as consultas e o F130 que o kernel lhes dá.</summary>
    [Collection("Connection")]
    public class EfdContribuicoesKernelTests : IDisposable
    {
        /// <summary>
        /// The field initializer runs when xUnit builds the instance for each test, before the
        /// constructor body replaces the connection. This captures whatever parameters were in
        /// place so Dispose can restore them.
        /// </summary>
        private readonly ConnectionParameter m_Anterior = Connection.Instance.ConnectionParameter;

        /// <summary>
        /// Points the shared connection at fixed database names. The SQL assertions below expect
        /// CompanyDb, SBO_DEMO, as the default table prefix.
        /// </summary>
        public EfdContribuicoesKernelTests()
        {
            Connection.Instance.ConnectionParameter = new ConnectionParameter { DbServerType = DbServerType.SqlServer2008, Database = "SBO_TaxOne", CompanyDb = "SBO_DEMO", UserName = "manager" };
        }

        /// <summary>
        /// Restores the previous connection and clears the static kernel, so neither carries into
        /// later tests. The Connection collection keeps xUnit from running its tests in parallel
        /// with each other while they change these statics.
        /// </summary>
        public void Dispose()
        {
            Connection.Instance.ConnectionParameter = m_Anterior;
            AppExtentions.Kernel = null;
        }

        [Fact]
        public void ServicoMontaOStoreComAsDependenciasDoKernel()
        {
            // Any kernel left from another test is cleared before the service is constructed.
            AppExtentions.Kernel = null;
            Assert.NotNull(new PisCofinsServico());

            // O que ObterParametroPisCofins e o construtor do ContribStore pedem ao kernel (o construtor lê depois o usuário do SAP no banco).
            Assert.NotNull(this.Resolve<TaxOne.Infra.BancoDeDados.IDataConnectionFactory>());
            Assert.NotNull(this.Resolve<GaldeZa.Dominio.Sbo.Configuracoes.IUsuarioDoSapConectado>());
            Assert.NotNull(this.Resolve<ILancamentosContabeisReceitaBruta>());
            Assert.IsType<F130Servico>(this.Resolve<IF130Servico>());
            Assert.NotNull(this.Resolve<IVigenciaDoPlanoDeContasRepository>());
            Assert.NotNull(this.Resolve<IVinculoDoPlanoReceitaComPlanoEntidadeRepository>());
            Assert.IsType<TodasLinhasCabecalhosDocumentosSAPConsideradosNoAjustePISCOFINS>(this.Resolve<ITodasLinhasCabecalhosDocumentosSAPConsideradosNoAjustePISCOFINS>());
            Assert.NotNull(this.Resolve<ITodosOsLcmsF550>());
            Assert.NotNull(this.Resolve<ITodasAsLinhasDoLCMDoSAP>());
            Assert.NotNull(this.Resolve<GaldeZa.Dominio.ConfiguracoesGerais.Entidades.ITodasAsEntidades>());
            Assert.NotNull(this.Resolve<GaldeZa.Dominio.Sbo.CamposDeUsuarios.ITodosOsCamposDeUsuariosDoSap>());
        }

        [Fact]
        public void DocumentosDoAjusteFiltramSoOQueAConfiguracaoInforma()
        {
            var parametros = new ParametrosDocumentoSapContrib
            {
                ObjType = 13, DataInicial = new DateTime(2025, 1, 1), DataFinal = new DateTime(2025, 1, 31), BPLId = new int[0],
                CFOPS = new[] { "5102" }, CSTS = new string[0], Utilizacoes = new[] { "9" }, ModelosFiscais = new[] { "55" }
            };
            // With no branches and no CSTs, the query is expected to leave out those IN clauses
            // entirely. CFOPs become a quoted IN list, usages an unquoted one, and only
            // uncancelled documents are read.
            var sql = TodasLinhasCabecalhosDocumentosSAPConsideradosNoAjustePISCOFINS.Consulta(parametros);

            Assert.Contains("FROM [SBO_DEMO].[dbo].[OINV] T0 INNER JOIN [SBO_DEMO].[dbo].[INV1] T1", sql);
            Assert.Contains("T1.[CFOPCode] IN ('5102')", sql);
            Assert.Contains("T1.[Usage] IN (9)", sql);
            Assert.Contains("T0.[CANCELED] = 'N'", sql);
            Assert.DoesNotContain("CSTfPIS] IN", sql);
            Assert.DoesNotContain("BPLId] IN", sql);
            Assert.DoesNotContain("[Project]", sql);

            // The second pass adds three options. Cancellations after the period turn the
            // cancellation test into an OR that also keeps documents cancelled after DataFinal,
            // written as 20250131. A project filter applies on item lines. DbInvOneName replaces
            // the company database in the table names.
            parametros.ConsiderarCancelamentoForaPeriodo = true;
            parametros.Projeto = "P1";
            parametros.ConsiderarProjetoNaLinhaDoItem = true;
            parametros.DbInvOneName = "SBO_FILIAL";
            sql = TodasLinhasCabecalhosDocumentosSAPConsideradosNoAjustePISCOFINS.Consulta(parametros);

            Assert.Contains("[SBO_FILIAL].[dbo].[OINV]", sql);
            Assert.Contains("(T0.[CANCELED] = 'N' OR (T0.[CANCELED] = 'Y' AND T0.[CancelDate] > '20250131'))", sql);
            Assert.Contains("T1.[Project] = 'P1'", sql);
        }

        [Fact]
        public void DocumentosDoF100TrazemOPisEACofinsDasCategoriasDaEntidade()
        {
            // Passing true as the second argument is expected to give the F100 query. Object type
            // 18 joins PCH4 on document and line. It links entity 3 tax categories from the
            // DBTaxOne database for tax types 3 and 5, labelled PIS for 3 and COFINS otherwise.
            var sql = TodasLinhasCabecalhosDocumentosSAPConsideradosNoAjustePISCOFINS.Consulta(new ParametrosDocumentoSapContrib
            {
                ObjType = 18, DBTaxOne = "SBO_TaxOne", EntidadeID = 3, DataInicial = new DateTime(2025, 1, 1), DataFinal = new DateTime(2025, 1, 31)
            }, true);

            Assert.Contains("INNER JOIN [SBO_DEMO].[dbo].[PCH4] T4 ON T4.[DocEntry] = T1.[DocEntry] AND T4.[LineNum] = T1.[LineNum]", sql);
            Assert.Contains("[SBO_TaxOne].[dbo].[EntidadeCategoriaImposto] EC ON EC.[CategoriaImpostoId] = ST.[NfTaxId] AND EC.[EntidadeId] = 3 AND EC.[TipoImpostoId] IN (3, 5)", sql);
            Assert.Contains("CASE EC.[TipoImpostoId] WHEN 3 THEN 'PIS' ELSE 'COFINS' END AS [TipoImposto]", sql);
        }

        [Fact]
        public void F130DivideAAquisicaoPelasParcelasEAplicaAsAliquotas()
        {
            // An acquisition of 4800.00 spread over forty-eight instalments gives a base of 4800 /
            // 48 = 100.00. PIS is then 100 × 1.65% = 1.65 and COFINS 100 × 7.6% = 7.60. The third
            // argument of CriarRegistro is expected back as PisCofinsSettingId.
            var configuracao = new PisCofinsF130DocumentSetting { EntidadeId = 2, CstF130 = "50", AliqPis = 1.65m, AliqCofins = 7.6m, NumeroParcelas = NumeroParcelasEnum.QuarentaOito, BensGrupoId = 1 };
            var linha = new LinhaCabecalhoDocumentoSAP { DocDate = new DateTime(2025, 1, 10), LineTotal = 4800m, AcctCode = "1.2.3" };

            var f130 = F130Servico.CriarRegistro(linha, configuracao, 9);

            Assert.Equal(4800m, f130.ValorAquisicao);
            Assert.Equal(100m, f130.ValorBaseCalculoCredito);
            Assert.Equal(1.65m, f130.ValorPis);
            Assert.Equal(7.6m, f130.ValorCofins);
            Assert.Equal("50", f130.CstCofins);
            Assert.True(f130.GeradoAutomatico);
            Assert.Equal(9, f130.PisCofinsSettingId);

            // Switching the same configuration to Integral is expected to take the whole 4800.00
            // as the credit base.
            configuracao.NumeroParcelas = NumeroParcelasEnum.Integral;
            Assert.Equal(4800m, F130Servico.CriarRegistro(linha, configuracao, 9).ValorBaseCalculoCredito);
        }
    }
}
