/*
 * Builds and holds one Ninject kernel for the program, mapping each repository and service
 * interface to the class that implements it. The Kernel property creates the kernel lazily through
 * CrieKernel on the first read and keeps it in a static field. Every later CurrentKernel or
 * Resolve call, from any object, therefore reaches the same kernel. CrieKernel reads the company
 * database name from Connection.Instance at that moment, so the connection has to be set up before
 * the first resolve, and a kernel built earlier keeps whatever company it saw.
 */
using GaldeZa.Dominio.Abstracoes.Produtos;
using GaldeZa.Dominio.AjusteApuracaoMov;
using GaldeZa.Dominio.Apuracao;
using GaldeZa.Dominio.Apuracao.AjusteApuracaoRelatorio;
using GaldeZa.Dominio.ConfiguracoesGerais.Entidades;
using GaldeZa.Dominio.ConfiguracoesGerais.Importers;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.EFDContribuicoes.Detalhamento;
using GaldeZa.Dominio.FonteDeDadosFiscais.LancamentosContabeis.LancamentosContabeisDoRegistroF120Contribuicoes;
using GaldeZa.Dominio.Sbo.CamposDeUsuarios;
using GaldeZa.Dominio.Sbo.ContasAPagar;
using GaldeZa.Dominio.Sbo.ContasAReceber;
using GaldeZa.Dominio.Sbo.Configuracoes;
using GaldeZa.Dominio.Sbo.Documentos;
using GaldeZa.Dominio.Sbo.Empresas;
using GaldeZa.Dominio.Sbo.LancamentosContabeis;
using GaldeZa.Dominio.Sbo.Localizacoes;
using GaldeZa.Dominio.Sbo.Parceiros;
using GaldeZa.Dominio.Sbo.Produtos;
using GaldeZa.Dominio.Sbo.Produtos.Precos;
using GaldeZa.Dominio.SpedFiscal;
using GaldeZa.Infra.Sbo.Produtos;
using Ninject;
using Obberel.DI;
using TaxOne.Infra.EFDContribuicoes.Repositorios.Detalhamento;

namespace GaldeZa.Ecf.UI
{
    /// <summary>
    /// O kernel do programa: liga cada repositório que os serviços pedem à classe que o implementa, e o entrega a
    /// quem chama this.CurrentKernel() ou this.Resolve&lt;T&gt;(). É criado no primeiro pedido, depois que o
    /// programa conectou (Connection.Instance), e vale para a empresa do SAP Business One dessa conexão.
    /// </summary>
    public static class AppExtentions
    {
        /// <summary>
        /// Shared by every caller in the process. It stays null until the first read of Kernel or
        /// an explicit assignment.
        /// </summary>
        private static IKernel _kernel;

        /// <summary>
        /// Reading returns the stored kernel or builds one. Assigning null makes the next read call
        /// CrieKernel again, which then picks up the company of the current connection.
        /// </summary>
        public static IKernel Kernel
        {
            get { return _kernel ?? (_kernel = CrieKernel()); }
            // Assigning a kernel replaces the stored one, so every later CurrentKernel and Resolve
            // call uses the new bindings.
            set { _kernel = value; }
        }

        /// <summary>
        /// The origem argument is not used. It only lets the method be called as an extension on
        /// any object, as in this.CurrentKernel() inside a form.
        /// </summary>
        public static IKernel CurrentKernel(this object origem)
        {
            return Kernel;
        }

        /// <summary>
        /// Resolves through Ninject's Get, which builds T by constructor injection from the
        /// bindings in CrieKernel. For an interface with no binding, Ninject raises an activation
        /// error instead of returning null.
        /// </summary>
        public static T Resolve<T>(this object origem)
        {
            return Kernel.Get<T>();
        }

        /// <summary>
        /// Each call returns a new, independent kernel and does not store it. Only the Kernel
        /// getter keeps the result, so calling this directly yields a second set of constant and
        /// singleton instances.
        /// </summary>
        public static IKernel CrieKernel()
        {
            // Bindings made with To<T>() and no scope use Ninject's default transient scope. Every
            // Get or constructor injection of them therefore builds a fresh instance.
            var kernel = new StandardKernel();
            // If ConnectionParameter is null, the company receives a null CompanyDb. The value is
            // read once here and is not refreshed for the life of this kernel.
            var empresa = new EmpresaDoSapConectada(Connection.Instance.ConnectionParameter?.CompanyDb);
            // Both interfaces are bound with ToConstant to the same object. Every class asking for
            // the connected company or a plain IEmpresaDoSap receives that one instance.
            kernel.Bind<IEmpresaDoSapConectada>().ToConstant(empresa);
            kernel.Bind<IEmpresaDoSap>().ToConstant(empresa);
            kernel.Bind<IControleDeTransacao>().To<ControleDeTransacao>();
            kernel.Bind<IDataConnectionFactory>().To<TaxOne.Infra.BancoDeDados.DataConnectionFactory>();
            kernel.Bind<IDbConnectionString>().To<BancosDaConexao>();
            // This is the only singleton binding besides the two constants. The same
            // UsuarioDoSapConectado is handed out for the lifetime of this kernel, while the
            // classes bound below are rebuilt on each request.
            kernel.Bind<IUsuarioDoSapConectado>().To<UsuarioDoSapConectado>().InSingletonScope();
            // From here on, each line maps one interface to one class. Order does not matter to
            // Ninject, but binding one interface twice without conditions makes Get fail with an
            // ambiguity error rather than pick one.
            kernel.Bind<ITodosOsProdutosDoSap>().To<TodosOsProdutosDoSap>();
            // Types outside the imported namespaces are written with their full names on both
            // sides of the binding.
            kernel.Bind<GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.DocumentosFiscaisDeServico.ITodasNotasDeSaidaDeServico>().To<GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.DocumentosFiscaisDeServico.TodasNotasDeSaidaDeServico>();
            kernel.Bind<ITodasAsEntidades>().To<TodasAsEntidades>();
            kernel.Bind<ITodosOsParceirosDoSap>().To<TodosOsParceirosDoSap>();
            kernel.Bind<GaldeZa.Dominio.FonteDeDadosFiscais.SPEDFiscal.Ciap.ITodosDocumentosDoCiap>().To<GaldeZa.Infra.FonteDeDadosFiscais.SPEDFiscal.Ciap.TodosDocumentosDoCiap>();
            kernel.Bind<GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais.IProcedureDeGeracaoDeMovimentos>().To<GaldeZa.Infra.FonteDeDadosFiscais.MovimentosFiscais.ProcedureDeGeracaoDeMovimentos>();
            kernel.Bind<GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais.ITodosOsMovimentosFiscais>().To<GaldeZa.Infra.FonteDeDadosFiscais.MovimentosFiscais.TodosOsMovimentosFiscais>();
            kernel.Bind<GaldeZa.Dominio.Sbo.Depositos.ITodosOsDepositoSap>().To<GaldeZa.Infra.Sbo.Depositos.TodosOsDepositoSap>();
            kernel.Bind<IServicoDeParceirosDoSap>().To<ServicoDeParceirosDoSap>();
            kernel.Bind<ITodasAsLinhasDoLCMDoSAP>().To<TodasAsLinhasDoLCMDoSAP>();
            kernel.Bind<GaldeZa.Dominio.FonteDeDadosFiscais.DECRED.ITodosOsLancamentosContabeisDecred>().To<GaldeZa.Infra.FonteDeDadosFiscais.DECRED.TodosOsLancamentosContabeisDecred>();
            kernel.Bind<GaldeZa.Dominio.FonteDeDadosFiscais.Dmed.ITodosOsMovimentosDaDmed>().To<GaldeZa.Infra.FonteDeDadosFiscais.Dmed.TodosOsMovimentosDaDmed>();
            kernel.Bind<ILancamentosContabeisReceitaBruta>().To<LancamentosContabeisReceitaBruta>();
            kernel.Bind<ITodasAsContasAPagar>().To<TodasAsContasAPagar>();
            kernel.Bind<ITodasAsContasAReceber>().To<TodasAsContasAReceber>();
            kernel.Bind<ITodosOsDocumentosDoSap>().To<TodosOsDocumentosDoSap>();
            kernel.Bind<ITodosOsImpostosDoDocumentoDoSap>().To<TodosOsImpostosDoDocumentoDoSap>();
            kernel.Bind<ITodasExtensoesDosImpostosDoDocumento>().To<TodasExtensoesDosImpostosDoDocumento>();
            // The structure, structure-line and price repositories work the same way as the
            // partner one: they receive the company as a method argument and need nothing
            // injected.
            kernel.Bind<ITodosOsProdutosDeEstruturaDoSap>().To<TodosOsProdutosDeEstruturaDoSap>();
            kernel.Bind<ITodosOsItensPropriedade>().To<TodosOsItensPropriedade>();
            kernel.Bind<GaldeZa.Dominio.Sbo.Usuarios.ITodosOsUsuariosDoSap>().To<GaldeZa.Infra.Sbo.Usuarios.TodosOsUsuariosDoSap>();
            kernel.Bind<ITodosOsCamposDeUsuariosDoSap>().To<TodosOsCamposDeUsuariosDoSap>();
            kernel.Bind<ITodosOsMunicipiosDoSap>().To<TodosOsMunicipiosDoSap>();
            kernel.Bind<ITodosOsFiltrosCardCode>().To<TodosOsFiltrosCardCode>();
            kernel.Bind<ITodosOsFiltrosCnpj>().To<TodosOsFiltrosCnpj>();
            kernel.Bind<IReceitaBrutaRepository>().To<ReceitaBrutaRepository>();
            kernel.Bind<ICreditoPorEntidadeRepository>().To<CreditoPorEntidadeRepository>();
            // TodasEstruturasDeProdutosDoSap returns one OITT header per parent code, or null
            // through FirstOrDefault when there is none.
            kernel.Bind<ITodasEstruturasDeProdutosDoSap>().To<TodasEstruturasDeProdutosDoSap>();
            kernel.Bind<ITodosOsPrecosDosProdutosDoSap>().To<TodosOsPrecosDosProdutosDoSap>();
            kernel.Bind<ITodosOsParceirosDosDocumentos>().To<TodosOsParceirosDosDocumentos>();
            kernel.Bind<ITodosOsImporters>().To<TodosOsImporters>();
            kernel.Bind<ITodosOsAjusteApuracaoMovimento>().To<TaxOne.Infra.AjusteApuracaoMov.TodosOsAjustesApuracaoMovimento>();
            kernel.Bind<ITodosOsDetalhesDaApuracaoPeriodo>().To<TodosOsDetalhesDaApuracaoPeriodo>();
            kernel.Bind<ITodosOsSubstitutosTributariosDasEntidades>().To<TodosOsSubstitutosTributariosDasEntidades>();
            kernel.Bind<ITodosOsRelatoriosAjusteApuracao>().To<TodosOsRelatoriosAjusteApuracao>();
            kernel.Bind<GaldeZa.Dominio.ApuracaoAjuste.ITodosOsAjustesDeApuracaoUF>().To<GaldeZa.Dominio.ApuracaoAjuste.TodosOsAjustesDeApuracaoUF>();
            kernel.Bind<GaldeZa.Dominio.ApuracaoAjuste.ITodosOsAjustesDeApuracao>().To<GaldeZa.Dominio.ApuracaoAjuste.TodosOsAjustesDeApuracao>();
            kernel.Bind<GaldeZa.Dominio.ConfiguracoesGerais.Impostos.ITodosOsImpostos>().To<GaldeZa.Dominio.ConfiguracoesGerais.Impostos.TodosOsImpostos>();
            kernel.Bind<GaldeZa.Dominio.SpedEcf.PlanoDeContas.IVigenciaDoPlanoDeContasRepository>().To<GaldeZa.Infra.SpedEcf.PlanoDeContas.VigenciaDoPlanoDeContasRepository>();
            kernel.Bind<GaldeZa.Dominio.SpedEcf.PlanoDeContas.IVinculoDoPlanoReceitaComPlanoEntidadeRepository>().To<GaldeZa.Infra.SpedEcf.PlanoDeContas.VinculoDoPlanoReceitaComPlanoEntidadeRepository>();
            kernel.Bind<GaldeZa.DI.Sped.IMovimentoContabilRepository>().To<GaldeZa.DI.Sped.Repositories.MovimentoContabilRepositorio>();
            kernel.Bind<GaldeZa.DI.Sped.IHistoricoPadraoRepository>().To<GaldeZa.DI.Sped.Repositories.HistoricoPadraoRepository>();
            kernel.Bind<ITodosOsLcmsF550>().To<TodosOsLcmsF550>();
            kernel.Bind<GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Configuracoes.BlocoI.ITodasAsConfiguracoesContaContabilBlocoI>().To<TaxOne.Infra.EFDContribuicoes.Repositorios.BlocoI.TodasAsConfiguracoesContaContabilBlocoI>();
            kernel.Bind<GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Servicos.BlocoI.ITodosOsRegistrosI100>().To<TaxOne.Infra.EFDContribuicoes.Repositorios.BlocoI.TodosOsRegistrosI100>();
            kernel.Bind<GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Servicos.BlocoI.ITodosOsRegistrosI200>().To<TaxOne.Infra.EFDContribuicoes.Repositorios.BlocoI.TodosOsRegistrosI200>();
            kernel.Bind<GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Servicos.BlocoI.ITodosOsRegistrosI300>().To<TaxOne.Infra.EFDContribuicoes.Repositorios.BlocoI.TodosOsRegistrosI300>();
            kernel.Bind<GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Configuracoes.BlocoI.ITodasAsReceitasBlocoI>().To<TaxOne.Infra.EFDContribuicoes.Repositorios.BlocoI.TodasAsReceitasBlocoI>();
            kernel.Bind<GaldeZa.DI.PisCofins.Settings.IF130Servico>().To<GaldeZa.DI.PisCofins.Settings.F130Servico>();
            kernel.Bind<GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao.IRepositorioConfiguracaoCenarioContabilizacao>().To<GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao.RepositorioConfiguracaoCenarioContabilizacao>();
            kernel.Bind<GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.SPEDContribuicoes.ITodasLinhasCabecalhosDocumentosSAPConsideradosNoAjustePISCOFINS>().To<GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.SPEDContribuicoes.TodasLinhasCabecalhosDocumentosSAPConsideradosNoAjustePISCOFINS>();
            kernel.Bind<GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.SPEDContribuicoes.ITodasLinhasCabecalhosDocumentosSAPRegistroF100>().To<GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.SPEDContribuicoes.TodasLinhasCabecalhosDocumentosSAPRegistroF100>();
            kernel.Bind<GaldeZa.Dominio.ConfiguracoesGerais.ModelosFiscais.ITodosOsModelosFiscaisPorReferencia>().To<GaldeZa.Dominio.ConfiguracoesGerais.ModelosFiscais.TodosOsModelosFiscaisPorReferencia>();
            // Two different interfaces map to the same class TodasAsEcf. Because both bindings are
            // transient, resolving each gives a separate TodasAsEcf, so the two share no instance
            // state.
            kernel.Bind<GaldeZa.Dominio.ECFs.ITodasAsEcf>().To<GaldeZa.Infra.ECFs.TodasAsEcf>();
            kernel.Bind<GaldeZa.Dominio.ECFs.IServicoDeEcf>().To<GaldeZa.Infra.ECFs.TodasAsEcf>();
            kernel.Bind<GaldeZa.Dominio.Nfse.NotaFiscalDeServicos.ITodosOsDoc>().To<GaldeZa.Dominio.Nfse.NotaFiscalDeServicos.TodosOsDoc>();
            kernel.Bind<GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.DocumentosFiscaisDeServico.ITodasNotasDeEntradaDeServico>().To<GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.DocumentosFiscaisDeServico.TodasNotasDeEntradaDeServico>();
            kernel.Bind<GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.DocumentosFiscaisDeServico.ITodosOsImpostosRetidosDoDocumento>().To<GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.DocumentosFiscaisDeServico.TodosOsImpostosRetidosDoDocumento>();
            kernel.Bind<GaldeZa.Dominio.Relatorios.LivrosFiscais.RelatorioSaidasDirb.Servico.ITodosOsDocumentosDaDirby>().To<TaxOne.Infra.FonteDeDadosFiscais.DIRBI.TodosOsDocumentosDaDirby>();
            kernel.Bind<GaldeZa.Dominio.Relatorios.LivrosFiscais.RelatorioSaidasDirb.Servico.ICodigoNaturezaDirbi>().To<TaxOne.Infra.FonteDeDadosFiscais.DIRBI.TodosOsCodigosNaturezaDirbi>();
            kernel.Bind<GaldeZa.Dominio.Relatorios.LivrosFiscais.RelatorioSaidasDirb.Servico.IRelacaoCstCodDeNatureza>().To<TaxOne.Infra.FonteDeDadosFiscais.DIRBI.TodasAsRelacoesCstCodDeNatureza>();
            kernel.Bind<GaldeZa.Dominio.ConfiguracoesGerais.SituacaoDeMovimentosFiscais.ITodasAsSituacoesDeMovimentosFiscais>().To<GaldeZa.Dominio.ConfiguracoesGerais.SituacaoDeMovimentosFiscais.TodasAsSituacoesDeMovimentosFiscais>();
            kernel.Bind<GaldeZa.Dominio.FonteDeDadosFiscais.DES.DesRecifePE.IServicoDESRecife>().To<GaldeZa.Dominio.FonteDeDadosFiscais.DES.DesRecifePE.ServicoDESRecife>();
            kernel.Bind<GaldeZa.Dominio.ConfiguracoesGerais.Servicos.ITodosOsCodigosDeServicos>().To<GaldeZa.Dominio.ConfiguracoesGerais.Servicos.TodosOsCodigosDeServicos>();
            kernel.Bind<ITodasAsDescricoesDeCnae>().To<TodasAsDescricoesDeCnae>();
            // This is the last binding. A class whose constructor needs an interface not bound in
            // this method fails when resolved, not when the kernel is built.
            kernel.Bind<GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais.IAnaliseDeMovimentoFiscalRepositorio>().To<GaldeZa.DI.AnaliseFiscal.AnaliseDeMovimentoFiscalRepository>();
            // The kernel is returned without being stored here; the Kernel getter is what keeps it
            // in _kernel.
            return kernel;
        }
    }
}

// Os arquivos abrem o mesmo kernel sob o nome antigo (TaxOne.Ecf.UI, que GlobalUsings.cs aponta para
// GaldeZa.Ecf.UI) e importam GaldeZa.Ecf.UI.Commands.
namespace TaxOne.Ecf.UI { }
namespace GaldeZa.Ecf.UI.Commands { }
