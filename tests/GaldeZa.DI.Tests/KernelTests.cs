/*
 * Checks the dependency kernel and the SQL text that the SAP repositories build from the shared
 * Connection.Instance settings. The constructor swaps in a SQL Server 2008 connection on
 * SBO_TaxOne with company SBO_DEMO. Dispose puts the previous parameters back and clears
 * AppExtentions.Kernel, so a later kernel is not left with this test's company. The query tests
 * need no database: they compare the returned SQL strings with the expected text. The entity test
 * reads a row from an in-memory DataTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using GaldeZa.DI.DECRED.Infra;
using GaldeZa.Dominio.ConfiguracoesGerais.Entidades;
using GaldeZa.Dominio.FonteDeDadosFiscais.LancamentosContabeis.LancamentosContabeisDoRegistroF120Contribuicoes;
using GaldeZa.Dominio.Sbo;
using GaldeZa.Dominio.Sbo.Documentos;
using GaldeZa.Dominio.Sbo.Documentos.Filtros;
using GaldeZa.Dominio.Sbo.Empresas;
using GaldeZa.Dominio.Sbo.LancamentosContabeis;
using GaldeZa.Dominio.Sbo.Parceiros;
using GaldeZa.Ecf.UI;
using GaldeZa.Infra.Sbo.Produtos;
using Ninject;
using Ninject.Parameters;
using Ninject.Syntax;
using Obberel.DI;
using Xunit;

namespace GaldeZa.DI.Tests
{
    [Collection("Connection")]
    public class KernelTests : IDisposable
    {
        /// <summary>
        /// This is captured when the instance is created, before the constructor's Conectar
        /// replaces it, so Dispose can restore the exact previous parameters.
        /// </summary>
        private readonly ConnectionParameter m_Anterior = Connection.Instance.ConnectionParameter;
        /// <summary>
        /// The CompanyDb value becomes the database prefix in the generated SQL, as in
        /// [SBO_DEMO].[dbo].[CRD7].
        /// </summary>
        private readonly IEmpresaDoSap m_Empresa = new EmpresaDoSap { CompanyDb = "SBO_DEMO" };

        public KernelTests()
        {
            Conectar(DbServerType.SqlServer2008);
        }

        public void Dispose()
        {
            Connection.Instance.ConnectionParameter = m_Anterior;
            AppExtentions.Kernel = null;
        }

        private static void Conectar(DbServerType tipo)
        {
            // Only the server type, database, company and user are set. The server type decides
            // the SQL dialect, for example the date literal format checked in
            // DatasDasConsultasSeguemOServidor.
            Connection.Instance.ConnectionParameter = new ConnectionParameter { DbServerType = tipo, Database = "SBO_TaxOne", CompanyDb = "SBO_DEMO", UserName = "manager" };
        }

        [Fact]
        public void ServicoPedidoAoKernelRecebeAEmpresaDaConexao()
        {
            // The kernel is cleared first so CurrentKernel builds it from the connection set in
            // the constructor; the company it returns must match that connection.
            AppExtentions.Kernel = null;
            var servico = ((IResolutionRoot)this.CurrentKernel()).Get<DecredContasContaveisASeremReduzidasRepasseServico>(Array.Empty<IParameter>());

            // The property is non-public, so it is read by reflection. Assert.Same then proves
            // that the kernel gives back one shared IEmpresaDoSapConectada instance, not a new one
            // per request.
            var empresa = (IEmpresaDoSapConectada)typeof(DecredContasContaveisASeremReduzidasRepasseServico)
                .GetProperty("EmpresaDoSapConectada", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(servico);
            Assert.Equal("SBO_DEMO", empresa.CompanyDb);
            Assert.Same(empresa, this.Resolve<IEmpresaDoSapConectada>());
        }

        // O que os caminhos das tarefas (SPED Fiscal, ECD, Dimob, apuração) pedem ao kernel: cada um sai montado, com o que o seu construtor pede.
        [Fact]
        public void KernelMontaTudoQueAsTarefasLhePedem()
        {
            AppExtentions.Kernel = null;
            var pedidos = new[]
            {
                typeof(GaldeZa.Dominio.Sbo.Produtos.ITodosOsProdutosDeEstruturaDoSap), typeof(GaldeZa.Dominio.Sbo.Produtos.ITodosOsProdutosDoSap),
                typeof(GaldeZa.Dominio.Abstracoes.Produtos.ITodosOsPrecosDosProdutosDoSap), typeof(GaldeZa.Dominio.Abstracoes.Produtos.ITodasEstruturasDeProdutosDoSap),
                typeof(GaldeZa.Dominio.FonteDeDadosFiscais.SPEDFiscal.Ciap.ITodosDocumentosDoCiap), typeof(ITodosOsParceirosDoSap),
                typeof(GaldeZa.Dominio.ConfiguracoesGerais.Importers.ITodosOsImporters), typeof(IEmpresaDoSap), typeof(ITodosOsParceirosDosDocumentos),
                typeof(GaldeZa.Dominio.AjusteApuracaoMov.ITodosOsAjusteApuracaoMovimento), typeof(GaldeZa.Dominio.SpedFiscal.ITodosOsFiltrosCardCode),
                typeof(GaldeZa.Dominio.SpedFiscal.ITodosOsFiltrosCnpj), typeof(GaldeZa.Dominio.Sbo.Depositos.ITodosOsDepositoSap),
                typeof(GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais.IProcedureDeGeracaoDeMovimentos),
                typeof(GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais.ITodosOsMovimentosFiscais), typeof(GaldeZa.DI.Sped.Repositories.MovimentoRepositorio),
                typeof(GaldeZa.DI.Sped.IHistoricoPadraoRepository), typeof(GaldeZa.DI.Sped.IMovimentoContabilRepository),
                typeof(GaldeZa.Dominio.SpedEcf.PlanoDeContas.IVigenciaDoPlanoDeContasRepository), typeof(GaldeZa.Dominio.SpedEcf.PlanoDeContas.IVinculoDoPlanoReceitaComPlanoEntidadeRepository),
                typeof(GaldeZa.Dominio.Sbo.Configuracoes.IUsuarioDoSapConectado), typeof(GaldeZa.Dominio.Contexto.IDbConnectionString),
                typeof(TaxOne.Infra.BancoDeDados.DataConnectionFactory), typeof(ITodasAsEntidades), typeof(GaldeZa.Dominio.Contexto.IControleDeTransacao),
                typeof(GaldeZa.Dominio.Apuracao.AjusteApuracaoRelatorio.ITodosOsRelatoriosAjusteApuracao), typeof(GaldeZa.Dominio.Apuracao.ITodosOsDetalhesDaApuracaoPeriodo),
                typeof(ITodosOsSubstitutosTributariosDasEntidades), typeof(TaxOne.Infra.AjusteApuracaoMov.TodosOsAjustesApuracaoMovimento), typeof(ITodasAsLinhasDoLCMDoSAP)
            };

            // If any requested type cannot be built, Get throws and the test fails on that type;
            // otherwise the resolved object must implement or derive from the requested type.
            foreach (var pedido in pedidos)
                Assert.IsAssignableFrom(pedido, this.CurrentKernel().Get(pedido));
        }

        [Fact]
        public void DatasDasConsultasSeguemOServidor()
        {
            // SQL Server gets the compact yyyyMMdd literal. After switching to Hana in the middle
            // of the test, the same date becomes yyyy-MM-dd.
            Assert.Equal("'20250131'", LiteraisSql.Data(new DateTime(2025, 1, 31)));
            Conectar(DbServerType.Hana);
            Assert.Equal("'2025-01-31'", LiteraisSql.Data(new DateTime(2025, 1, 31)));
        }

        [Fact]
        public void ProdutosPedemCadaCodigoUmaVezComAspasEscapadasEOsCamposDeUsuario()
        {
            // The duplicate "B" must appear only once, and the quote in A'1 is doubled to A''1.
            // The user field U_TX_NCM is appended after the last fixed column, QryGroup64.
            var sql = TodosOsProdutosDoSap.Consulta(m_Empresa, new[] { "A'1", "B", "B" }, "U_TX_NCM");

            Assert.EndsWith("WHERE [ItemCode] IN ('A''1', 'B')", sql);
            Assert.Contains("[QryGroup64], [U_TX_NCM] FROM", sql);
        }

        [Fact]
        public void ParceiroTrazAIdentificacaoFiscalDaLinhaSemEndereco()
        {
            var sql = TodosOsParceirosDoSap.Consulta(m_Empresa, "C001");

            // COALESCE makes a null Address count as empty, so only the address-less CRD7 line is
            // joined.
            Assert.Contains("LEFT JOIN [SBO_DEMO].[dbo].[CRD7] T1 ON T1.[CardCode] = T0.[CardCode] AND COALESCE(T1.[Address], '') = ''", sql);
        }

        [Fact]
        public void FiltroDoLcmSoRestringeFiliaisContasETipoQuandoDados()
        {
            // An empty branch list and an account list holding only an empty code add no
            // restriction. Only the date range is left, with dates written as SQL Server literals.
            var periodo = new ParametrosBuscaLCM { DataInicial = new DateTime(2025, 1, 1), DataFinal = new DateTime(2025, 1, 31), BPLIds = new int[0], ContasContabeis = new[] { "" } };
            Assert.Equal("T1.[RefDate] BETWEEN '20250101' AND '20250131'", TodasAsLinhasDoLCMDoSAP.Filtro(periodo));

            var completo = new ParametrosBuscaLCM("SBO_DEMO", new DateTime(2025, 1, 1), new DateTime(2025, 1, 31), 3, "30", 1, "1.01");
            // With branch 3, account "1.01" and transaction type "30", each condition is appended
            // after the date range in this order: branch, account, type.
            Assert.EndsWith("AND T1.[BPLId] IN (3) AND T1.[Account] IN ('1.01') AND T1.[TransType] = '30'", TodasAsLinhasDoLCMDoSAP.Filtro(completo));
            Assert.EndsWith("GROUP BY T1.[Account], T1.[BPLId], T1.[ProfitCode]", LancamentosContabeisReceitaBruta.Consulta(completo));
        }

        [Fact]
        public void TabelasDoDocumentoVemDoTipoDeObjeto()
        {
            Assert.Equal(new[] { "OPCH", "PCH1", "PCH4", "PCH12" }, new[] { TabelasDoDocumentoDoSap.Cabecalho(18), TabelasDoDocumentoDoSap.Linhas(18), TabelasDoDocumentoDoSap.Impostos(18), TabelasDoDocumentoDoSap.Extensoes(18) });
            // Object type 18 maps to the OPCH table family. Type 30 has no entry, so the lookup
            // throws KeyNotFoundException.
            Assert.Throws<KeyNotFoundException>(() => TabelasDoDocumentoDoSap.Cabecalho(30));

            var sql = TodosOsDocumentosDoSap.ConsultaDasFiliais(m_Empresa, new FiltroDocumentoSapPorTipo { TiposDeObjetos = new[] { 13, 18, 13 } },
                new FiltroDocumentoSapPorData { DataInicial = new DateTime(2025, 1, 1), DataFinal = new DateTime(2025, 1, 31) });
            // Splitting on the marker and subtracting one counts its occurrences. The types 13,
            // 18, 13 must give two CANCELED filters, one for each distinct table (OINV and OPCH),
            // joined by UNION.
            Assert.Equal(2, sql.Split(new[] { "[CANCELED] = 'N'" }, StringSplitOptions.None).Length - 1);
            Assert.Contains("[OINV] WHERE", sql);
            Assert.Contains(" UNION SELECT [BPLId] FROM [SBO_DEMO].[dbo].[OPCH]", sql);
        }

        [Fact]
        public void EntidadeLidaConverteAsColunasENaoTocaNasQueFaltamOuSaoNulas()
        {
            var tabela = new DataTable();
            tabela.Columns.Add("ID", typeof(long));
            tabela.Columns.Add("CompanyDb", typeof(string));
            tabela.Columns.Add("ConsiderarNaturezaPorCst", typeof(string));
            tabela.Columns.Add("MatrizConsolidadora", typeof(int));
            tabela.Columns.Add("Coluna", typeof(string));
            // ID is stored as a long and ConsiderarNaturezaPorCst as "Y". MatrizConsolidadora is
            // null, and "Coluna" has no matching property on Entidade.
            tabela.Rows.Add(7L, "SBO_DEMO", "Y", DBNull.Value, "x");

            using (var reader = tabela.CreateDataReader())
            {
                // Read moves the reader onto the first row; Ler then maps only that current row.
                reader.Read();
                var entidade = LeitorDeRegistros.Ler<Entidade>(reader);
                Assert.Equal(7, entidade.ID);
                Assert.Equal("SBO_DEMO", entidade.CompanyDb);
                // The "Y" text becomes true.
                Assert.True(entidade.ConsiderarNaturezaPorCst);
                // The null column leaves the property at its default value of 0.
                Assert.Equal(0, entidade.MatrizConsolidadora);
            }
        }
    }
}
