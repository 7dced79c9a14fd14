using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GaldeZa.UI
{
    /// <summary>Os dados que a janela entrega a uma tarefa.</summary>
    public class Execucao
    {
        public string Entidade { get; set; }
        public DateTime Inicio { get; set; }
        public DateTime Fim { get; set; }
        public string Pasta { get; set; }
    }

    /// <summary>Uma tarefa da biblioteca: o nome na lista e o serviço do GaldeZa.DI que ela chama, que devolve o arquivo gerado.</summary>
    public class Tarefa
    {
        public Tarefa(string nome, Func<Execucao, string> executar)
        {
            Nome = nome;
            Executar = executar;
        }

        public string Nome { get; }
        public Func<Execucao, string> Executar { get; }
        public override string ToString() => Nome;
    }

    /// <summary>As tarefas que a janela principal lista.</summary>
    public static class Tarefas
    {
        public static readonly List<Tarefa> Todas = new List<Tarefa>
        {
            // DIRF: o período da DIRF cadastrado para a entidade que cobre as datas escolhidas.
            new Tarefa("DIRF", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var periodo = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.Dirf.DirfPeriodo>(new KeyValuePair<string, object>(GaldeZa.DI.Dirf.DirfPeriodo.FieldsName.EntidadeId, entidade.ID)).First(p => p.DataInicio <= execucao.Fim && p.DataFim >= execucao.Inicio);
                return new GaldeZa.DI.Dirf.Layout.DirfArquivo(new GaldeZa.DI.Dirf.Layout.DirfStore { EntidadeId = entidade.ID, DirfId = periodo.Id, DataInicio = periodo.DataInicio, DataFinal = periodo.DataFim, AnoReferenciaAtual = periodo.AnoReferenciaAtual }).CreateFile(execucao.Pasta, entidade.CNPJ ?? entidade.CPF);
            }),
            // DCTF: a declaração (DeclaracaoDebitoCreditoSetting) da entidade que cobre as datas escolhidas, com a sua situação e qualificação.
            new Tarefa("DCTF", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var dctf = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DCTF.Settings.DeclaracaoDebitoCreditoSetting>(new KeyValuePair<string, object>(GaldeZa.DI.DCTF.Settings.DeclaracaoDebitoCreditoSetting.FieldsName.EntidadeId, entidade.ID)).First(d => d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                return new GaldeZa.DI.DCTF.Layout.DctfArquivo(new GaldeZa.DI.DCTF.Layout.DctfStore { EntidadeId = entidade.ID, DctfId = dctf.Id, DataInicio = dctf.DataInicial, DataFinal = dctf.DataFinal, SituacaoDctfEnum = dctf.SituacaoDctfEnum, QualificacaoPessoaJuridicaDctfEnum = dctf.QualificacaoPessoaJuridicaDctfEnum }).CreateFile(execucao.Pasta, entidade.CNPJ ?? entidade.CPF);
            }),
            // DIME (SC): a configuração da DIME (DimeSCSetting) da entidade que cobre as datas escolhidas, com as suas linhas dos quadros 36 e 48.
            new Tarefa("DIME (SC)", execucao => new GaldeZa.DI.DIME.ArquivoDime(StoreDime(execucao)).CreateFile(execucao.Pasta, Documento(execucao)).Split(';')[0]),
            // GIA-SP: a escrituração da GIA-SP da entidade com as datas escolhidas, gerada pelo serviço da GIA-SP.
            new Tarefa("GIA-SP", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var servico = new GaldeZa.DI.GIA.GiaSP.GIASPServico();
                var gia = servico.ObterEscrituracaoPorData(new List<GaldeZa.DI.Entidades.Entidade> { entidade }, execucao.Inicio, execucao.Fim).First();
                return servico.GerarArquivoGIASP(entidade, gia, execucao.Pasta);
            }),
            new Tarefa("SPED Contábil (ECD)", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(Convert.ToInt32(execucao.Entidade), "Entidade");
                return new GaldeZa.DI.SpedContabil.SpedContabilArquivo(new GaldeZa.DI.SpedContabil.ContabilStore(
                        historicoPadrao: GaldeZa.Ecf.UI.AppExtentions.Resolve<GaldeZa.DI.Sped.IHistoricoPadraoRepository>(execucao),
                        movimentoContabilRepository: GaldeZa.Ecf.UI.AppExtentions.Resolve<GaldeZa.DI.Sped.IMovimentoContabilRepository>(execucao),
                        vigenciaDoPlanoDeContasRepository: GaldeZa.Ecf.UI.AppExtentions.Resolve<GaldeZa.Dominio.SpedEcf.PlanoDeContas.IVigenciaDoPlanoDeContasRepository>(execucao),
                        vinculoDoPlanoReceitaComPlanoEntidadeRepository: GaldeZa.Ecf.UI.AppExtentions.Resolve<GaldeZa.Dominio.SpedEcf.PlanoDeContas.IVinculoDoPlanoReceitaComPlanoEntidadeRepository>(execucao))
                    {
                        EntidadeId = entidade.ID,
                        Entidade = entidade,
                        DataInicial = execucao.Inicio,
                        DataFinal = execucao.Fim,
                        Computador = Environment.MachineName,
                        Usuario = GaldeZa.Ecf.UI.AppExtentions.Resolve<GaldeZa.Dominio.Sbo.Configuracoes.IUsuarioDoSapConectado>(execucao).UserId
                    })
                    .CreateFile(execucao.Pasta, !string.IsNullOrEmpty(entidade.CNPJ) ? entidade.CNPJ : entidade.CPF);
            }),
            new Tarefa("EFD Contribuições", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(Convert.ToInt32(execucao.Entidade), "Entidade");
                var servico = new GaldeZa.DI.PisCofins.Settings.PisCofinsServico();
                var escrituracao = servico.ObterEscrituracaoPorData(new List<GaldeZa.DI.Entidades.Entidade> { entidade }, execucao.Inicio, execucao.Fim).FirstOrDefault()
                    ?? throw new InvalidOperationException("Não há escrituração da EFD Contribuições da entidade no período.");
                return new GaldeZa.DI.EFDContribuicoes.PisConfinsArquivo(servico.ObterParametroPisCofins(escrituracao))
                    .CreateFile(execucao.Pasta, entidade.CNPJ ?? entidade.CPF);
            }),
            // SPED Fiscal (EFD ICMS/IPI): a escrituração (SpedFiscalSetting) da entidade com as datas escolhidas, gerada pelo serviço do SPED Fiscal.
            new Tarefa("SPED Fiscal (EFD ICMS/IPI)", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var servico = new GaldeZa.DI.SpedFiscal.SpedFiscalServico();
                var escrituracao = servico.ObterEscrituracaoPorData(new List<GaldeZa.DI.Entidades.Entidade> { entidade }, execucao.Inicio, execucao.Fim).FirstOrDefault()
                    ?? throw new InvalidOperationException("Não há escrituração do SPED Fiscal da entidade no período.");
                return servico.GerarArquivoSped(escrituracao, execucao.Pasta, Environment.UserName);
            }),
            // LCDPR: o período do LCDPR (registro 0000 cadastrado) da entidade que cobre as datas escolhidas.
            new Tarefa("LCDPR", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var periodo = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.Lcdpr.Settings.LcdprRegistro0000>(new KeyValuePair<string, object>(GaldeZa.DI.Lcdpr.Settings.LcdprRegistro0000.FieldsName.EntidadeId, entidade.ID)).First(p => p.DataInicio <= execucao.Fim && p.DataFinal >= execucao.Inicio);
                return new GaldeZa.DI.Lcdpr.Layout.LcdprArquivo(new GaldeZa.DI.Lcdpr.Layout.LcdprStore { EntidadeId = entidade.ID, LcdprId = periodo.ID, DataInicio = periodo.DataInicio, DataFinal = periodo.DataFinal }).CreateFile(execucao.Pasta, periodo.CpfDeclarante);
            }),
            // Dimob: o cadastro da Dimob da entidade no ano da data inicial, processado pelo serviço da Dimob (as notas do ano) e gravado antes do arquivo,
            // com o município da entidade na empresa do SAP Business One.
            new Tarefa("Dimob", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var servico = GaldeZa.DI.Dimob.DimobServico.ObterInstancia();
                var cadastro = servico.ObterListaDimobCadastroDaEmpresa().First(c => c.EntidadeId == entidade.ID && c.AnoCalendario == execucao.Inicio.Year);
                cadastro.CarregarRegistrosFilhos();
                servico.Processar(cadastro, false);
                cadastro.County = Obberel.DI.B1.Helpers.B1Helper.GetCounty(entidade.Municipio, entidade.CompanyDb);
                cadastro.Update();
                return new GaldeZa.DI.Dimob.RegistosDimob.DimobArquivo(cadastro).CreateFile(execucao.Pasta, cadastro);
            }),
            // DES de Barueri: a configuração da DES (DesBarueriSetting) da entidade que cobre as datas escolhidas; o mês e o ano vão no nome do arquivo.
            new Tarefa("DES Barueri", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var des = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DES.DesBarueri.Settings.DesBarueriSetting>(new KeyValuePair<string, object>(GaldeZa.DI.DES.DesBarueri.Settings.DesBarueriSetting.FieldsName.EntidadeId, entidade.ID)).First(d => d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                return new GaldeZa.DI.DES.DesBarueri.Settings.DesBarueriArquivo(new GaldeZa.DI.DES.DesBarueri.Settings.DesBarueriStore { EntidadeId = entidade.ID, DataInicio = des.DataInicial, DataFinal = des.DataFinal, TipoOperacao = des.TipoOperacao, VersaoArquvo = des.VersaodoArquivo }).CreateFile(execucao.Pasta, des.DataInicial.ToString("MMyyyy"));
            }),
            // DES do Rio de Janeiro: a configuração da DES (DesRioJaneiroRjSetting) da entidade que cobre as datas escolhidas; o mês e o ano vão no nome do arquivo.
            new Tarefa("DES Rio de Janeiro", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var des = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DES.DesRioJaneiroRj.Settings.DesRioJaneiroRjSetting>(new KeyValuePair<string, object>(GaldeZa.DI.DES.DesRioJaneiroRj.Settings.DesRioJaneiroRjSetting.FieldsName.EntidadeId, entidade.ID)).First(d => d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                return new GaldeZa.DI.DES.DesRioJaneiroRj.Settings.DesRioJaneiroRjArquivo(new GaldeZa.DI.DES.DesRioJaneiroRj.Settings.DesRioJaneiroRjStore { EntidadeId = entidade.ID, DataInicio = des.DataInicial, DataFinal = des.DataFinal, VersaoArquvo = des.VersaodoArquivo }).CreateFile(execucao.Pasta, des.DataInicial.ToString("MMyyyy"));
            }),
            // Apuração de impostos: o serviço de encerramento fecha os períodos de apuração abertos da entidade nas datas escolhidas.
            new Tarefa("Apuração de impostos (encerramento do período)", execucao =>
            {
                var entidade = int.Parse(execucao.Entidade);
                var periodos = GaldeZa.DI.DBTaxOne.CreateObject<GaldeZa.DI.Apuracao.ApuracaoPeriodo>().GetByEntity(entidade, 0, GaldeZa.DI.Apuracao.StatusPeriodoEnum.Aberto, execucao.Inicio, execucao.Fim);
                if (periodos.Count == 0)
                    return "Nenhum período de apuração aberto da entidade nessas datas.";
                new GaldeZa.DI.Apuracao.ApuracaoImpostos.ServicoDeEncerramentoApuracaoPeriodo().ApuracaoPeriodoEmLote(new GaldeZa.DI.Apuracao.ApuracaoImpostos.ApuracaoStore
                {
                    EntidadeId = entidade, DataInicio = execucao.Inicio, DataFinal = execucao.Fim,
                    Processo = GaldeZa.DI.Apuracao.StatusPeriodoEnum.Fechado,
                    // O DIFAL, a subapuração e o FCP fecham em conjunto com a apuração do ICMS (EncerramentoApuracaoICMSDifal, EncerramentoSubApuracao): o serviço não os apura sozinhos.
                    ApuracaoPeriodosEntidades = periodos.FindAll(p => !new[] { GaldeZa.DI.Impostos.ImpostoTipoEnum.CodigoImpostoIcmsDifal, GaldeZa.DI.Impostos.ImpostoTipoEnum.CodigoImpostosIcmsSubApuracao, GaldeZa.DI.Impostos.ImpostoTipoEnum.CodigoImpostoFcp }
                        .Contains((GaldeZa.DI.Impostos.ImpostoTipoEnum)GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Impostos.Imposto>(p.Imposto, "Imposto").Tipo))
                });
                return "Períodos de apuração: " + string.Join(", ", periodos.ConvertAll(p => $"{p.ID} ({GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Apuracao.ApuracaoPeriodo>(p.ID).StatusEnum})"));
            }),
            // GIA-TO: a configuração da GIA-TO (GiaToSetting) da entidade que cobre as datas escolhidas, escrita pelo ArquivoGiaTo com o store que lê o movimento.
            new Tarefa("GIA-TO", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var gia = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.GIA.GiaTO.GiaToSetting>(new KeyValuePair<string, object>(GaldeZa.DI.GIA.GiaTO.GiaToSetting.FieldsName.EntidadeId, entidade.ID)).First(g => g.DataInicial <= execucao.Fim && g.DataFinal >= execucao.Inicio);
                return new GaldeZa.DI.GIA.GiaTO.ArquivoGiaTo(new GaldeZa.DI.GIA.GiaTO.GiaToStore
                {
                    EntidadeId = entidade.ID, DataInicio = gia.DataInicial, DataFinal = gia.DataFinal, DataReferencia = gia.DataReferencia,
                    TipoGiaToEnum = gia.TipoGiaToEnum, TipoEscrituracaoGiaToEnum = gia.TipoEscrituracaoGiaToEnum, TipoEstabelecimentoGiaToEnum = gia.TipoEstabelecimentoGiaToEnum,
                    PortadorTare = gia.PortadorTare, NumeroTare = gia.NumeroTare, DataVencimentoTare = gia.DataVencimentoTare, UsuarioEcf = gia.UsuarioEcf,
                    MudancaDomicilio = gia.MudancaDomicilio, InventarioIniId = gia.InventarioIniId, InventarioId = gia.InventarioFinId, GerarSegmentoM = gia.GerarSegmentoM
                }).CreateFile(execucao.Pasta, entidade.CNPJ ?? entidade.CPF);
            }),
            // GIA-ST: a escrituração da GIA-ST da entidade com as datas escolhidas, gerada pelo serviço da GIA-ST.
            new Tarefa("GIA-ST", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var servico = new GaldeZa.DI.GIA.GiaST.GiaSTServico();
                var gia = servico.ObterEscrituracaoPorData(new List<GaldeZa.DI.Entidades.Entidade> { entidade }, execucao.Inicio, execucao.Fim).First();
                return servico.GerarArquivoGIAST(entidade, gia, execucao.Pasta);
            }),
            // GIA-MS: a configuração da GIA-MS (GiaSettingMS) da entidade que cobre as datas escolhidas, escrita pelo GiaArquivoMS com o store que lê o movimento.
            new Tarefa("GIA-MS", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var gia = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.GIA.GiaMS.GiaSettingMS>(new KeyValuePair<string, object>(GaldeZa.DI.GIA.GiaMS.GiaSettingMS.FieldsName.EntidadeId, entidade.ID)).First(g => g.DataInicial <= execucao.Fim && g.DataFinal >= execucao.Inicio);
                return new GaldeZa.DI.GIA.GiaMS.GiaArquivoMS(new GaldeZa.DI.GIA.GiaMS.StoreGiaMs
                {
                    EntidadeId = entidade.ID, DataInicial = gia.DataInicial, DataFinal = gia.DataFinal, FormaEntrega = gia.FormaEntregaEnum,
                    TipoRegimeTributarioId = gia.TipoRegimeTributarioGiaEnum, TipoGia = gia.TipoGiaEnum,
                    QuantidadeFuncionarios = gia.QuantidadeFuncionarios, FolhaPagamento = gia.FolhaPagamento, EncargosTrabalhistas = gia.EncargosTrabalhistas
                }).CreateFile(execucao.Pasta, entidade.CNPJ ?? entidade.CPF);
            }),
            // DAPI (MG): a escrituração da DAPI da entidade com as datas escolhidas, gerada pelo serviço da DAPI.
            new Tarefa("DAPI (MG)", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var servico = new GaldeZa.DI.DAPIServico();
                var dapi = servico.ObterEscrituracaoPorData(new List<GaldeZa.DI.Entidades.Entidade> { entidade }, execucao.Inicio, execucao.Fim).First();
                return servico.GerarArquivoDAPIMG(entidade, dapi, execucao.Pasta);
            }),
            // DIMP: a escrituração da DIMP da entidade que cobre as datas escolhidas, carregada pelo procedimento da DIMP e escrita pelo arquivo da DIMP.
            new Tarefa("DIMP", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var dimp = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DIMP.Dominio.DIMPEscrituracao>(new KeyValuePair<string, object>(GaldeZa.DI.DIMP.Dominio.DIMPEscrituracao.FieldsName.EntidadeId, entidade.ID)).First(d => d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                new GaldeZa.DI.DIMP.Infra.ServicoDoCarregamentoDimp().CarregarDimp(dimp);
                return new GaldeZa.DI.DIMP.Arquivo.DIMPArquivo(new GaldeZa.DI.DIMP.Infra.DIMPCargaDeDados(dimp)).CreateFile(execucao.Pasta, entidade.CNPJ ?? entidade.CPF);
            }),
            // DMA-BA: a configuração da DMA (DmaBASetting) da entidade que cobre as datas escolhidas, com os seus inventários, motivo e obrigação de preenchimento.
            new Tarefa("DMA-BA", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var dma = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DmaBA.Settings.DmaBASetting>(new KeyValuePair<string, object>(GaldeZa.DI.DmaBA.Settings.DmaBASetting.FieldsName.EntidadeId, entidade.ID)).First(d => d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                return new GaldeZa.DI.DmaBA.Settings.DmaBaArquivo(new GaldeZa.DI.DmaBA.Settings.ParametroDmaBA
                {
                    EntidadeId = entidade.ID, DataInicio = dma.DataInicial, DataFinal = dma.DataFinal, DataReferencia = dma.DataReferencia,
                    Retificadora = dma.FinalidadeArquivoId, MotivoPreenchimento = dma.MotivoPreenchimentoDmaEnum, InformacoesContribuinte = dma.ObrigacaoPreenchimentoDmaEnum,
                    EncerramentoBalanco = dma.DataEncerramentoBalanco, InventarioFiscalIdInicial = dma.InventarioFiscalIdInicial, InventarioFiscalIdFinal = dma.InventarioFiscalId
                }).CreateFile(execucao.Pasta, entidade.CNPJ ?? entidade.CPF);
            }),
            // DIEF-PA: a configuração da DIEF (DiefPaSetting) da entidade que cobre as datas escolhidas, com os seus quatro inventários.
            new Tarefa("DIEF-PA", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var dief = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DiefPA.Settings.DiefPaSetting>(new KeyValuePair<string, object>(GaldeZa.DI.DiefPA.Settings.DiefPaSetting.FieldsName.EntidadeId, entidade.ID)).First(d => d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                return new GaldeZa.DI.DiefPA.ArquivoDiefPa(new GaldeZa.DI.DiefPA.Settings.DiefPaStore
                {
                    EntidadeId = entidade.ID, DataInicio = dief.DataInicial, DataFinal = dief.DataFinal, InventarioId = dief.EstoqueFinalAtual,
                    EstoqueIncialAnteriorId = dief.EstoqueIncialAnterior, EstoqueFinalAnteriorId = dief.EstoqueFinalAnterior, EstoqueIncialAtualId = dief.EstoqueIncialAtual,
                    TipoDeclaracaoDiefEnum = dief.TipoDeclaracaoDiefEnum, PossuiMovimento = dief.PossuiMovimento, TipoTributacaoDiefEnum = dief.TipoTributacaoDiefEnum,
                    FormaEscrituracaoDiefEnum = dief.FormaEscrituracaoDiefEnum, TipoContribuinteDiefEnum = dief.TipoContribuinteDiefEnum, TrocouMunicipio = dief.TrocouMunicipio,
                    AnexoIIIDeclaracaoSemReceitas = dief.AnexoIIIDeclaracaoSemReceitas, AnexoIAnualDeclaracaoSemServico = dief.AnexoIAnualDeclaracaoSemServico,
                    AnexoVSemOperacoesCartaoCreditoDebito = dief.AnexoVSemOperacoesCartaoCreditoDebito, AnexoIMensalDeclaracaoSemServico = dief.AnexoIMensalDeclaracaoSemServico,
                    OutrasReceitasMes = dief.OutrasReceitasMes, IcmsDiferenciado = dief.IcmsDiferenciado, IcmsDiferenciadoStInterna = dief.IcmsDiferenciadoStInterna
                }).CreateFile(execucao.Pasta, entidade.CNPJ ?? entidade.CPF);
            }),
            // IN 86: a apuração do IN 86 da entidade que cobre as datas escolhidas; o serviço carrega os registros do período, grava-os e escreve um arquivo por registro na pasta.
            new Tarefa("IN 86", execucao =>
            {
                var apuracao = new GaldeZa.DI.IN86.Infra.IN86Servico().ObterIN86ApuracoesPorEntidade(int.Parse(execucao.Entidade)).First(a => a.DataInicial <= execucao.Fim && a.DataFinal >= execucao.Inicio);
                var servico = new GaldeZa.DI.IN86.Infra.IN86Servico(apuracao);
                servico.CarregarRegistros();
                servico.GerarTodosArquivosIN86(execucao.Pasta, apuracao);
                return execucao.Pasta;
            }),
            // Importação de XML (NF-e 4.00 e 3.10, NFC-e, CF-e SAT, CF-e ECF e os seus cancelamentos): a pasta nomeia o arquivo; o serviço o grava no movimento do
            // equipamento da entidade do emitente, na empresa do SAP da entidade escolhida, e a janela mostra o cupom gravado com os seus itens.
            new Tarefa("Importação de XML (NF-e, NFC-e, CF-e)", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var xml = new GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.XmlProcService().GetXml(System.IO.File.ReadAllText(execucao.Pasta))
                    ?? throw new InvalidOperationException("O arquivo não é um XML de NF-e, NFC-e ou CF-e.");
                new GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.XmlImportService().ImportFromFile(execucao.Pasta, entidade.CompanyDb);
                var chave = xml.ChCanc;
                var cupons = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.ImpressoraFiscal.MovEcf>(new KeyValuePair<string, object>(GaldeZa.DI.ImpressoraFiscal.MovEcf.FieldsName.ChaveAcesso, chave));
                var itens = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.ImpressoraFiscal.MovEcfItem>(new KeyValuePair<string, object>(GaldeZa.DI.ImpressoraFiscal.MovEcfItem.FieldsName.ChaveAcesso, chave));
                return $"Chave {chave}: {cupons.Count} cupom(ns) gravado(s) ({string.Join(", ", cupons.ConvertAll(c => $"nº {c.NumDoc}, cancelado: {c.CupomCancelado}"))}), {itens.Count} item(ns).";
            }),
            // Registros da DIMP (planilha): a pasta nomeia a planilha com uma folha por registro (0002, 0300, 0600, 0100, 0200, 1200, 1500, 1600, 1100); vão para a escrituração
            // da DIMP da entidade que cobre as datas escolhidas, e a janela mostra quantos registros 0002, 0300, 0100, 0200, 1100 e 1200 ela tem depois.
            new Tarefa("DIMP: importação dos registros (planilha)", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var dimp = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DIMP.Dominio.DIMPEscrituracao>(new KeyValuePair<string, object>(GaldeZa.DI.DIMP.Dominio.DIMPEscrituracao.FieldsName.EntidadeId, entidade.ID)).First(d => d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                var servico = GaldeZa.Ecf.UI.AppExtentions.Resolve<GaldeZa.DI.DIMP.Infra.DIMPEscrituracaoServico>(execucao);
                servico.ImportarRegistros0002Excel(execucao.Pasta, dimp);
                servico.ImportarRegistros0300Excel(execucao.Pasta, dimp);
                servico.ImportarRegistros0600Excel(execucao.Pasta, dimp);
                servico.ImportarRegistros0100_0105Excel(execucao.Pasta, dimp, new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true });
                servico.ImportarRegistros0200_0201Excel(execucao.Pasta, dimp);
                servico.ImportarRegistros1200_1220Excel(execucao.Pasta, dimp);
                servico.ImportarRegistros1500Excel(execucao.Pasta, dimp);
                servico.ImportarRegistros1600Excel(execucao.Pasta, dimp);
                servico.ImportarRegistros1100_1110_1115_1120_Excel(execucao.Pasta, dimp);
                int Quantos<T>(string campo) where T : Obberel.DI.TableAdapter, new() => GaldeZa.DI.DBTaxOne.GetAll<T>(dimp.Id, campo).Count;
                return $"Escrituração da DIMP {dimp.Id}: {Quantos<GaldeZa.DI.DIMP.Dominio.DIMPRegistro0002>(GaldeZa.DI.DIMP.Dominio.DIMPRegistro0002.FieldsName.DIMPEscrituracaoId)} registro(s) 0002, "
                    + $"{Quantos<GaldeZa.DI.DIMP.Dominio.DIMPRegistro0300>(GaldeZa.DI.DIMP.Dominio.DIMPRegistro0300.FieldsName.DIMPEscrituracaoId)} 0300, {Quantos<GaldeZa.DI.DIMP.Dominio.DIMPRegistro0100>(GaldeZa.DI.DIMP.Dominio.DIMPRegistro0100.FieldsName.DIMPEscrituracaoId)} 0100, "
                    + $"{Quantos<GaldeZa.DI.DIMP.Dominio.DIMPRegistro0200>(GaldeZa.DI.DIMP.Dominio.DIMPRegistro0200.FieldsName.DIMPEscrituracaoId)} 0200, {Quantos<GaldeZa.DI.DIMP.Dominio.DIMPRegistro1100>(GaldeZa.DI.DIMP.Dominio.DIMPRegistro1100.FieldsName.DIMPEscrituracaoId)} 1100 e "
                    + $"{Quantos<GaldeZa.DI.DIMP.Dominio.DIMPRegistro1200>(GaldeZa.DI.DIMP.Dominio.DIMPRegistro1200.FieldsName.DIMPEscrituracaoId)} 1200.";
            }),
            // Códigos de serviço (planilha): a pasta nomeia a planilha; a primeira folha, com as colunas do cadastro, vira os códigos de serviço da entidade escolhida.
            new Tarefa("Códigos de serviço (planilha)", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var folha = new GaldeZa.DI.Excel.ImportadorDeExcel().LeituraDeArquivoExcel(execucao.Pasta).First();
                foreach (var codigo in new GaldeZa.DI.Servicos.CodigoServico().CarregarArquivoExcel(folha))
                {
                    codigo.EntidadeId = entidade.ID;
                    codigo.Add();
                }
                var gravados = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.Servicos.CodigoServico>(new KeyValuePair<string, object>(GaldeZa.DI.Servicos.CodigoServico.FieldsName.EntidadeId, entidade.ID));
                return $"{gravados.Count} código(s) de serviço da entidade: {string.Join(", ", gravados.ConvertAll(c => $"{c.ItemCode} ({c.NumeroCodigoServico})"))}.";
            }),
            // Códigos da DMS de Goiânia: a pasta nomeia o arquivo delimitado (código, município, estado); os códigos lidos são gravados e a janela os conta.
            new Tarefa("Códigos de municípios da DMS Goiânia (arquivo)", execucao =>
            {
                var codigos = new GaldeZa.DI.Servicos.CodigoDmsGoianiaService().ReadFromFile(execucao.Pasta);
                GaldeZa.DI.DBTaxOne.SaveLines(codigos);
                return $"{codigos.Count} código(s) lido(s); {GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.Servicos.CodigoMunicipioDmsGoiania>().Count} na tabela.";
            }),
            // Download do movimento do PDV (WelmeLor): a integração com o PDV cadastrada por último para a entidade dá a conta e a empresa; o serviço pede ao portal as
            // NFC-e do mês da data inicial, baixa o arquivo, extrai os XML na pasta e a janela mostra o histórico gravado do download.
            new Tarefa("Download do movimento do PDV (WelmeLor)", execucao =>
            {
                var entidade = int.Parse(execucao.Entidade);
                var servico = new GaldeZa.DI.ImpressoraFiscal.IntegracaoWelmeLor.ServicoIntegracaoWelmeLor();
                var cadastro = servico.ObterMovimento(entidade, GaldeZa.DI.ImpressoraFiscal.IntegracaoWelmeLor.IntegracaoPdvStatusEnum.Nenhum, null, null).OrderByDescending(i => i.Id).FirstOrDefault()
                    ?? throw new InvalidOperationException("Não há integração com o PDV cadastrada para a entidade.");
                var integracao = GaldeZa.DI.DBTaxOne.CreateObject<GaldeZa.DI.ImpressoraFiscal.IntegracaoWelmeLor.IntegracaoPdv>();
                integracao.EntidadeId = entidade;
                integracao.CdEmpresa = cadastro.CdEmpresa;
                integracao.Usuario = cadastro.Usuario;
                integracao.Senha = cadastro.Senha;
                integracao.Situacao = cadastro.Situacao;
                integracao.FiltrarDocMvPorDataDeSaida = cadastro.FiltrarDocMvPorDataDeSaida;
                integracao.PeriodoEnum = GaldeZa.DI.ImpressoraFiscal.IntegracaoWelmeLor.IntegracaoPdvPeriodoEnum.Mes;
                integracao.DataConsulta = execucao.Inicio;
                integracao.DataFormatada = execucao.Inicio.ToString("yyyy-MM");
                integracao.Caminho = execucao.Pasta;
                integracao = servico.ObterUrlDeDownloadEcf(servico.AdcionarInfDownload(integracao));
                if (integracao.StatusEnum == GaldeZa.DI.ImpressoraFiscal.IntegracaoWelmeLor.IntegracaoPdvStatusEnum.ConsultaUrl)
                {
                    var arquivo = servico.RealizarDownloadDoEcf(integracao);
                    servico.ExtrairArquivos(integracao, arquivo);
                    servico.MoverArquivos(integracao, arquivo);
                }
                return string.Join(Environment.NewLine, servico.ObterMovimentoHist(integracao.Id).ConvertAll(h => $"{h.Hist} ({h.Quantidade} arquivo(s))"));
            }),
            // Sistemas externos (Skill, CashOne, AGL/Tax4All, MasterMaq): cada importação do sistema (IData.All) traz, para a entidade escolhida, o que o banco de
            // integração dele tem, e a janela mostra quantos registros cada uma tinha a trazer e as chaves das notas da entidade que ficaram gravadas.
            new Tarefa("Sistemas externos: Skill", execucao => ImportarDeSistemaExterno(new GaldeZa.DI.DataImport.SkillData(), execucao)),
            new Tarefa("Sistemas externos: CashOne", execucao => ImportarDeSistemaExterno(new GaldeZa.DI.DataImport.CashOneData(), execucao)),
            new Tarefa("Sistemas externos: AGL/Tax4All", execucao => ImportarDeSistemaExterno(new GaldeZa.DI.DataImport.AglData(), execucao)),
            new Tarefa("Sistemas externos: MasterMaq", execucao => ImportarDeSistemaExterno(new GaldeZa.DI.DataImport.MasterMaqData(), execucao)),
            // Cat 52 (ECF) e NFC-e/SAT: a pasta nomeia o arquivo; o XML vai pela importação de NFC-e/SAT (na empresa do SAP da entidade escolhida), o resto pela de
            // Cat 52, que acha a entidade pelo CNPJ do arquivo; o serviço move o arquivo para a subpasta do resultado, e a janela mostra essa subpasta e os cupons da entidade.
            new Tarefa("Cat 52 (ECF) e NFC-e/SAT", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var equipamentos = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.ImpressoraFiscal.ECF>(new KeyValuePair<string, object>(GaldeZa.DI.ImpressoraFiscal.ECF.FieldsName.Entidade, entidade.ID));
                var servico = new GaldeZa.DI.ImpressoraFiscal.DataImport.ServicoDeImportacaoSat();
                var arquivos = 0;
                var pasta = System.IO.Path.GetDirectoryName(execucao.Pasta);
                // O serviço guarda o erro só no log e move o arquivo para "erros" (com outro nome, se já houver um igual): um arquivo a mais lá é a falha.
                var erros = System.IO.Path.Combine(pasta, "erros");
                var emErros = System.IO.Directory.Exists(erros) ? System.IO.Directory.GetFiles(erros).Length : 0;
                if (execucao.Pasta.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                    servico.ImportarNfceSat(equipamentos.FirstOrDefault(), execucao.Pasta, entidade.CompanyDb, true, ref arquivos);
                else
                    servico.ImportarCat52(equipamentos.FirstOrDefault(), execucao.Pasta, true, ref arquivos);
                if (System.IO.Directory.Exists(erros) && System.IO.Directory.GetFiles(erros).Length > emErros)
                    throw new InvalidOperationException($"O arquivo não foi importado: o serviço o moveu para {erros} (o motivo fica no log).");
                var destino = System.IO.Directory.GetDirectories(pasta).FirstOrDefault(d => System.IO.File.Exists(System.IO.Path.Combine(d, System.IO.Path.GetFileName(execucao.Pasta))));
                var cupons = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.ImpressoraFiscal.ECF>(new KeyValuePair<string, object>(GaldeZa.DI.ImpressoraFiscal.ECF.FieldsName.Entidade, entidade.ID))
                    .Sum(e => GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.ImpressoraFiscal.MovEcf>(new KeyValuePair<string, object>(GaldeZa.DI.ImpressoraFiscal.MovEcf.FieldsName.ECF, e.ID)).Count);
                return $"Arquivo movido para {destino ?? pasta}; {cupons} movimento(s) de ECF gravado(s) na entidade.";
            }),
            // SEF II (PE) – LA-ICMS: a configuração do SEF II (SettingSef) da entidade que cobre as datas escolhidas, escrita pelo LaIcmsArquivo com o StoreSef.
            new Tarefa("SEF II (PE) – LA-ICMS", execucao => new GaldeZa.DI.SefII.Arquivos.LaIcmsArquivo(StoreSef(execucao, GaldeZa.DI.SefII.TabelaExternas.ConteudoArquivoSefEnum.ClassificacaoSefii)).CreateFile(execucao.Pasta, Documento(execucao))),
            // SEF II (PE) – LA-GIA/ICMS: a mesma configuração, escrita pelo LaGiaIcmsArquivo.
            new Tarefa("SEF II (PE) – LA-GIA/ICMS", execucao => new GaldeZa.DI.SefII.Arquivos.LaGiaIcmsArquivo(StoreSef(execucao, GaldeZa.DI.SefII.TabelaExternas.ConteudoArquivoSefEnum.ResumosInformacoesConsolidadas)).CreateFile(execucao.Pasta, Documento(execucao))),
            // SEF II (PE) – e-Doc: a mesma configuração, escrita pelo EdocArquivo (extrato dos documentos fiscais).
            new Tarefa("SEF II (PE) – e-Doc", execucao => new GaldeZa.DI.SefII.Arquivos.EdocArquivo(StoreSef(execucao, GaldeZa.DI.SefII.TabelaExternas.ConteudoArquivoSefEnum.ExtratoDocumentosFiscais)).CreateFile(execucao.Pasta, Documento(execucao))),
            // SEF II (PE) – LA Inventário: a mesma configuração, com o seu inventário, escrita pelo LaInventarioArquivo.
            new Tarefa("SEF II (PE) – LA Inventário", execucao => new GaldeZa.DI.SefII.Arquivos.LaInventarioArquivo(StoreSef(execucao, GaldeZa.DI.SefII.TabelaExternas.ConteudoArquivoSefEnum.LivroDeRegistroDoInventario)).CreateFile(execucao.Pasta, Documento(execucao))),
            // SEF II (PE) – Lançamentos de controles fiscais: a mesma configuração, escrita pelo LancamentoControleFiscais.
            new Tarefa("SEF II (PE) – Lançamentos de controles fiscais", execucao => new GaldeZa.DI.SefII.Arquivos.LancamentoControleFiscais(StoreSef(execucao, GaldeZa.DI.SefII.TabelaExternas.ConteudoArquivoSefEnum.ControlesFiscais)).CreateFile(execucao.Pasta, Documento(execucao))),
            // DIME (SC) – arquivo de análise: a configuração da DIME da entidade que cobre as datas, com o movimento carregado, escrita pelo ArquivoAnalise.
            new Tarefa("DIME (SC) – arquivo de análise", execucao =>
            {
                var store = StoreDime(execucao);
                store.LoadMovimento();
                return new GaldeZa.DI.DIME.ArquivoAnalise(store).GerarArquivo(execucao.Pasta, store.EntidadeId, store);
            }),
            // Apuração ICMS – geração de ajustes: os períodos de ICMS abertos da entidade nas datas; o serviço gera os ajustes do ICMS diferido configurados para o imposto.
            new Tarefa("Apuração ICMS – geração de ajustes (ICMS diferido)", execucao => string.Join(Environment.NewLine, StoresDaApuracaoIcms(execucao).Select(store =>
            {
                new GaldeZa.DI.Apuracao.ApuracaoImpostos.ServicoGeracaoAjusteApuracao().AdicionarAjustesICMSDIFERIDO(store, store.ImpostosMovimentoAjuste
                    .Where(c => c.ImpostoId == store.ImpostoId && c.CatImposto == (int)GaldeZa.DI.Impostos.TipoImpostoEnum.ICMSDiferido).ToList());
                return $"Período {store.ApuracaoPeriodoId}: {GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.ApuracaoAjustes.AjusteApuracaoMovimento>(new KeyValuePair<string, object>(GaldeZa.DI.ApuracaoAjustes.AjusteApuracaoMovimento.FieldsName.PeriodoApuracao, store.ApuracaoPeriodoId)).Count} ajustes";
            }))),
            // Apuração ICMS – relatório dos ajustes do FCP: os mesmos períodos; o FCP das saídas (débito) e das entradas (crédito) vai ao demonstrativo do encerramento.
            new Tarefa("Apuração ICMS – relatório dos ajustes do FCP", execucao => string.Join(Environment.NewLine, StoresDaApuracaoIcms(execucao).Select(store =>
            {
                var debito = store.Movimentos.Where(c => c.IndicadorOperacao == GaldeZa.DI.Sped.IndicadorOperacaoEnum.Saida).Sum(c => c.ValorFcpIcms);
                var credito = store.Movimentos.Where(c => c.IndicadorOperacao == GaldeZa.DI.Sped.IndicadorOperacaoEnum.Entrada).Sum(c => c.ValorFcpIcms);
                new GaldeZa.DI.Apuracao.ApuracaoImpostos.ServicoDeEncerramentoApuracaoPeriodo().GerarRelatorioAjustesFCP(store, debito, credito, "FCP ICMS");
                return string.Join(Environment.NewLine, GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.Dominio.Apuracao.AjusteApuracaoRelatorio.RelatorioAjusteApuracaoLinha>(
                        new KeyValuePair<string, object>(GaldeZa.Dominio.Apuracao.AjusteApuracaoRelatorio.RelatorioAjusteApuracaoLinha.FieldsName.ApuracaoId, store.ApuracaoPeriodoId))
                    .Select(l => $"{l.NomeCategoria}: {l.Descricao} = {l.Valor:0.00}"));
            }))),
            // Apuração ICMS – informações adicionais: os valores declaratórios da entidade replicados às outras entidades da mesma raiz de CNPJ.
            new Tarefa("Apuração ICMS – informações adicionais (replicar às filiais)", execucao =>
            {
                var entidade = Entidade(execucao);
                var servico = new GaldeZa.DI.Apuracao.InormacoesAdicionais.ApuracaoPeriodoInfAdicionalServico();
                var filiais = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.Entidades.Entidade>().Where(e => e.ID != entidade.ID && !string.IsNullOrEmpty(entidade.CNPJ) && TaxOne.Tipos.StringExtentions.OnlyNumbers(e.CNPJ ?? "").StartsWith(TaxOne.Tipos.StringExtentions.OnlyNumbers(entidade.CNPJ).Substring(0, 8))).ToList();
                servico.ReplicarConfiguracaoEmLote(servico.ObterValoresDeclaratorios(entidade.ID), filiais);
                return string.Join(Environment.NewLine, filiais.Select(f => $"Entidade {f.ID}: {servico.ObterValoresDeclaratorios(f.ID).Count} informações adicionais"));
            }),
            // Apuração ICMS – provisão: os períodos de apuração fechados da entidade nas datas; o serviço lança a nota de entrada do imposto a recolher no SAP Business One.
            new Tarefa("Apuração de impostos – provisão do imposto apurado", execucao =>
            {
                var servico = new GaldeZa.DI.Impostos.Contabilizacao.Repositorio.ContabilizacaoApuracao.ContabilizacaoApuracaoServico();
                var periodos = GaldeZa.DI.DBTaxOne.CreateObject<GaldeZa.DI.Apuracao.ApuracaoPeriodo>().GetByEntity(int.Parse(execucao.Entidade), 0, GaldeZa.DI.Apuracao.StatusPeriodoEnum.Fechado, execucao.Inicio, execucao.Fim);
                foreach (var periodo in periodos)
                    servico.CriarProvisionamento(periodo, EmpresaSap());
                return string.Join(Environment.NewLine, periodos.Select(p => $"Período {p.ID}: {servico.ObterHistoricoDocumentosGeradosPorApuracao(p).Count(h => h.ObjType == (int)SAPbobsCOM.BoObjectTypes.oPurchaseInvoices)} notas de provisão"));
            }),
            // Apuração de impostos – contabilização: os mesmos períodos fechados, com os cenários de contabilização ativos do imposto e da entidade.
            new Tarefa("Apuração de impostos – contabilização", execucao =>
            {
                var servico = new GaldeZa.DI.Impostos.Contabilizacao.Repositorio.ContabilizacaoApuracao.ContabilizacaoApuracaoServico();
                var entidade = Entidade(execucao);
                var periodos = GaldeZa.DI.DBTaxOne.CreateObject<GaldeZa.DI.Apuracao.ApuracaoPeriodo>().GetByEntity(entidade.ID, 0, GaldeZa.DI.Apuracao.StatusPeriodoEnum.Fechado, execucao.Inicio, execucao.Fim);
                foreach (var periodo in periodos)
                {
                    var imposto = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Impostos.Imposto>(periodo.Imposto, "Imposto");
                    var cenarios = servico.ObterTodosCenariosContabilizacoesAtivosPorImpostoEEntidade(imposto.Tipo, entidade.ID);
                    servico.CriarContabilizacaoImposto(new GaldeZa.DI.Impostos.Contabilizacao.Repositorio.ContabilizacaoApuracao.ParametrosContabilizacao
                    {
                        Imposto = imposto, ApuracaoPeriodo = periodo, Entidade = entidade, ApuracoesPeriodoResumo = servico.ObterApuracaoPeriodoResumo(periodo),
                        CenariosContabilizacao = cenarios, AjustesApuracaoMovimentos = servico.ObterAjustesMovimentosDoImposto(periodo, imposto, cenarios)
                    }, EmpresaSap());
                }
                return string.Join(Environment.NewLine, periodos.Select(p => $"Período {p.ID}: {servico.ObterHistoricoContabilizacaoPorApuracao(p).Count} lançamentos"));
            }),
            // Apuração de impostos – consulta em PDF: o resumo dos períodos de apuração da entidade nas datas, no layout da consulta, impresso em PDF na pasta.
            new Tarefa("Apuração de impostos – consulta em PDF", execucao =>
            {
                var resumos = GaldeZa.DI.DBTaxOne.CreateObject<GaldeZa.DI.Apuracao.ApuracaoPeriodo>().GetByEntity(int.Parse(execucao.Entidade), 0, null, execucao.Inicio, execucao.Fim)
                    .SelectMany(p => new GaldeZa.DI.Impostos.Contabilizacao.Repositorio.ContabilizacaoApuracao.ContabilizacaoApuracaoServico().ObterApuracaoPeriodoResumo(p)).ToList();
                var pdf = System.IO.Path.Combine(execucao.Pasta, $"ApuracaoImpostos{execucao.Inicio:yyyyMM}.pdf");
                new GaldeZa.DI.Relatorios.ServicoGerarPDFRelatorio().ExportarParaPdf(new GaldeZa.DI.Relatorios.RelatorioServico().ObterArquivoRelatorio("ApuracaoICMS.frx"),
                    new Dictionary<string, System.Collections.IEnumerable> { ["ApuracaoPeriodoResumo"] = resumos }, pdf);
                return pdf;
            }),
            // CIAP – apropriação: o encerramento do CIAP da entidade nas datas, calculado pelo serviço (índice das saídas tributadas) e com as parcelas dos bens apropriadas.
            new Tarefa("CIAP – apropriação dos créditos", execucao =>
            {
                var servico = new GaldeZa.DI.Ciap.CiapApropriationService();
                var encerramento = servico.GetEncerramento(EncerramentoCiap(execucao));
                servico.Save(encerramento);
                servico.ApropriarCreditosBem(encerramento);
                servico.Save(encerramento);
                var gravado = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Ciap.CiapEncerramento>(encerramento.Id);
                return $"Encerramento {gravado.Id}: índice {gravado.IndiceApropriacao:0.0000}, apropriado {gravado.TotalApropriado:0.00}, {gravado.EncerramentoStatusEnum}";
            }),
            // CIAP – encerramento G126: as linhas G126 do encerramento do CIAP da entidade nas datas, recalculadas pelo serviço e gravadas.
            new Tarefa("CIAP – encerramento G126", execucao =>
            {
                var servico = new GaldeZa.DI.Ciap.CiapEncerramentoG126Servico();
                var linhas = EncerramentoCiap(execucao).CiapEncerramentoDetalheList.SelectMany(d => servico.ObterTodosPorId(d.ID)).ToList();
                foreach (var linha in linhas)
                {
                    servico.AplicarCalculos(linha);
                    linha.Update();
                }
                return string.Join(Environment.NewLine, linhas.Select(l => $"{l.CodProduto}: parcela {l.NumeroParcela}; índice {l.IndicePercSaidas:0.0000}; apropriada {l.ValorParcelaApropriada:0.00}"));
            }),
            // CIAP – bens (arquivo): a pasta nomeia o arquivo .csv dos bens; cada bem lido ganha as suas parcelas de crédito e é gravado.
            new Tarefa("CIAP – bens (arquivo)", execucao =>
            {
                var bens = new GaldeZa.DI.Ciap.CiapBemLayoutService().AddByFile(execucao.Pasta);
                foreach (var bem in bens)
                {
                    bem.CiapBemMovCreditosList = new GaldeZa.DI.Ciap.CiapCreditService().CreateBy(bem);
                    GaldeZa.DI.DBTaxOne.Save(bem);
                }
                return string.Join(Environment.NewLine, bens.Select(b => GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Ciap.CiapBem>(b.ID)).Select(b => $"{b.CodBem} {b.DescricaoBem}: {b.CiapBemMovCreditosList.Count} parcelas de {b.SaldoICMSAcumulado:0.00}"));
            }),
            // CIAP – G126 (planilha): a pasta nomeia a planilha; cada bem do encerramento do CIAP da entidade nas datas recebe as linhas G126 do seu código.
            new Tarefa("CIAP – G126 (planilha)", execucao =>
            {
                var tabelas = Task.Run(() => new GaldeZa.DI.Ciap.ExcelServiceCiapEncerramentoG126(new GaldeZa.DI.Excel.ExportadorParaExcel(), new GaldeZa.DI.Excel.ImportadorDeExcel()).ImportarPlanilhaAsync(execucao.Pasta)).Result
                    .Where(t => t.TableName == GaldeZa.DI.Ciap.CiapEncerramentoG126.Definition.TableName).ToList();
                var detalhes = EncerramentoCiap(execucao).CiapEncerramentoDetalheList;
                var servico = new GaldeZa.DI.Ciap.CiapEncerramentoG126Servico();
                foreach (var detalhe in detalhes)
                    servico.SalvarPorPlanilha(tabelas.Select(t => new System.Data.DataView(t, $"[{GaldeZa.DI.Ciap.CiapEncerramentoG126.FieldsDescription.CodProduto}] = '{detalhe.CodBem}'", null, System.Data.DataViewRowState.CurrentRows).ToTable(t.TableName)), detalhe);
                return string.Join(Environment.NewLine, detalhes.SelectMany(d => servico.ObterTodosPorId(d.ID).Select(l => $"{d.CodBem}: {l.CodProduto} parcela {l.NumeroParcela}; ICMS {l.ValorParcelaICMS:0.00}; apropriada {l.ValorParcelaApropriada:0.00}")));
            }),
            // SPED Fiscal – Bloco G: a pasta com os arquivos do Bloco G; o período do Bloco G da entidade nas datas recebe os bens, contas, centros de custo e o movimento lidos.
            new Tarefa("SPED Fiscal – importação do Bloco G", execucao =>
            {
                var entidade = Entidade(execucao);
                var periodo = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.SpedFiscal.BlocoGImport.BlocoGPeriodo>(new KeyValuePair<string, object>(GaldeZa.DI.SpedFiscal.BlocoGImport.BlocoGPeriodo.FieldsName.EntidadeId, entidade.ID)).First(p => p.DataInicio <= execucao.Fim && p.DataFim >= execucao.Inicio);
                new GaldeZa.DI.SpedFiscal.BlocoGImport.DataImport.BlocoGImportService(periodo).ImportFromFolder(execucao.Pasta);
                var gravado = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.SpedFiscal.BlocoGImport.BlocoGPeriodo>(periodo.Id);
                return $"Bloco G {gravado.Id}: {gravado.Items.Count} bens, {gravado.PlanoContas.Count} contas, {gravado.CentroCustos.Count} centros de custo";
            }),
            // SPED Fiscal – registro 1601: a pasta nomeia a planilha; as linhas vão à entidade e são lidas de volta no período.
            new Tarefa("SPED Fiscal – registro 1601 (planilha)", execucao =>
            {
                var servico = new GaldeZa.DI.SpedFiscal.Repositorio.Registro1601Servico();
                servico.ImpotarArquivoExcel(execucao.Pasta, Entidade(execucao));
                return string.Join(Environment.NewLine, servico.ObterRegistros1601Por(int.Parse(execucao.Entidade), execucao.Inicio, execucao.Fim).Select(r => $"{r.DataOperacao:dd/MM/yyyy} {r.CodigoParticipantePagador}: vendas {r.ValorTotalBrutoVendas:0.00} e serviços {r.ValorTotalBrutoPrestacaoServico:0.00}"));
            }),
            // SPED Fiscal – índice de participação dos municípios: a pasta nomeia o arquivo; os índices lidos são gravados e mostrados.
            new Tarefa("SPED Fiscal – índice de participação dos municípios", execucao =>
                string.Join(Environment.NewLine, ((List<GaldeZa.DI.SpedFiscal.IndiceParticipacaoFiscal>)new GaldeZa.DI.SpedFiscal.IndiceParticipacaoFiscalImport().Importar(execucao.Pasta))
                    .Select(i => GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.SpedFiscal.IndiceParticipacaoFiscal>(i.Id)).Select(i => $"{i.Codigo} {i.Descricao} {i.Data:dd/MM/yyyy}"))),
            // GIA-PR: a configuração da GIA-PR (GiaSettingPR) da entidade que cobre as datas escolhidas, escrita pelo GiaArquivoPR com o store que lê o movimento.
            new Tarefa("GIA-PR", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var gia = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.GIA.Campos.GiaSettingPR>(new KeyValuePair<string, object>(GaldeZa.DI.GIA.Campos.GiaSettingPR.FieldsName.EntidadeId, entidade.ID)).First(g => g.DataInicial <= execucao.Fim && g.DataFinal >= execucao.Inicio);
                return new GaldeZa.DI.GIA.GiaPR.GiaArquivoPR(new GaldeZa.DI.GIA.GiaPR.StoreGiaPR
                {
                    EntidadeId = entidade.ID, DataInicial = gia.DataInicial, DataFinal = gia.DataFinal, TipoGiaId = gia.TipoGiaEnumPR,
                    TipoRegimeTributarioId = gia.TipoRegimeTributarioEnumPR, QuantidadeFuncionarios = gia.NumeroFuncionarios, ValorFolhaPagamento = gia.ValorFolhaPagamento
                }).CreateFile(execucao.Pasta, entidade.CNPJ ?? entidade.CPF);
            }),
            // DIAP (AP): a configuração da DIAP (DiapSetting) da entidade que cobre as datas escolhidas, com os seus inventários e respostas.
            new Tarefa("DIAP (AP)", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var diap = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DIAP.Settings.DiapSetting>(new KeyValuePair<string, object>(GaldeZa.DI.DIAP.Settings.DiapSetting.FieldsName.EntidadeId, entidade.ID)).First(d => d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                return new GaldeZa.DI.DIAP.Settings.DiapArquivo(new GaldeZa.DI.DIAP.Settings.StoreDiap
                {
                    EntidadeId = entidade.ID, DataInicio = diap.DataInicial, DataFinal = diap.DataFinal, InventarioInicialId = diap.InventarioInicialId, InventarioFinalId = diap.InventarioFinalId,
                    DiapPeriodicidadeEnum = diap.DiapPeriodicidadeEnum, DiapMotivoEnum = diap.DiapMotivoEnum, DiapTipoEnum = diap.DiapTipoEnum,
                    DiapOrigemDestinoEnum = diap.DiapOrigemDestinoEnum, DiapDestinoEnum = diap.DiapDestinoEnum,
                    FuncionariosInicio = diap.FuncionariosInicio, FuncionariosFim = diap.FuncionariosFim, CaixaInicio = diap.CaixaInicio, CaixaFim = diap.CaixaFim,
                    HouveMovimentacaoEntradaSaida = diap.HouveMovimentacaoEntradaSaida, HouveReducaoBaseCalculo = diap.HouveReducaoBaseCalculo,
                    HouveOperacaoInterestadual = diap.HouveOperacaoInterestadual, HouveMovimentacaoEstoque = diap.HouveMovimentacaoEstoque
                }).CreateFile(execucao.Pasta, entidade.CNPJ ?? entidade.CPF);
            }),
            // FCI: o último arquivo da FCI (ArquivoFci) da entidade criado até a data final, com os seus itens.
            new Tarefa("FCI", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var arquivo = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.FCI.ArquivoFci>(new KeyValuePair<string, object>(GaldeZa.DI.FCI.ArquivoFci.FieldsName.EntidadeId, entidade.ID)).Where(a => a.DataCriacao <= execucao.Fim).OrderBy(a => a.DataCriacao).Last();
                return new GaldeZa.DI.FCI.FciArquivo(new GaldeZa.DI.FCI.StoreFci(arquivo)).CreateFile(execucao.Pasta, entidade.CNPJ ?? entidade.CPF);
            }),
            // Convênio ICMS 74/2017: o período do convênio (Convenio742017Periodo) da entidade que cobre as datas escolhidas, com as faturas gravadas nele.
            new Tarefa("Convênio ICMS 74/2017", execucao =>
            {
                var periodo = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.Convenio.Convenio74_2017.Convenio742017Periodo>(new KeyValuePair<string, object>(GaldeZa.DI.Convenio.Convenio74_2017.Convenio742017Periodo.FieldsName.EntidadeId, int.Parse(execucao.Entidade))).First(p => p.DataInicioPeriodo <= execucao.Fim && p.DataFinalPeriodo >= execucao.Inicio);
                return new GaldeZa.DI.Convenio.Convenio74_2017.Arquivo.Convenio742017Arquivo(new GaldeZa.DI.Convenio.Convenio74_2017.Arquivo.Convenio742017Store(periodo)).CreateFile(execucao.Pasta, periodo);
            }),
            // GIA-RS: a configuração da GIA-RS (GiaRsSetting) da entidade que cobre as datas escolhidas, escrita pelo GiaRSArquivo com o parâmetro que lê o movimento.
            new Tarefa("GIA-RS", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var gia = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.GIA.GiaRS.GiaRsSetting>(new KeyValuePair<string, object>(GaldeZa.DI.GIA.GiaRS.GiaRsSetting.FieldsName.EntidadeId, entidade.ID)).First(g => g.DataInicial <= execucao.Fim && g.DataFinal >= execucao.Inicio);
                return new GaldeZa.DI.GIA.GiaRS.GiaRSArquivo(new GaldeZa.DI.GIA.GiaRS.ParametroGiaRS
                {
                    EntidadeId = entidade.ID, DataInicial = gia.DataInicial, DataFinal = gia.DataFinal, DataReferencia = gia.DataReferencia, TipoGiaId = gia.TipoGiaEnumRs,
                    Faturamento = gia.Faturamento, QuantidadeFuncionarios = gia.NumeroFuncionarios, ValorFolhaPagamento = gia.ValorFolhaPagamento,
                    InicioAtividade = gia.InicioAtividades ? "S" : "N", TerminoAtividade = gia.TerminoAtividades ? "S" : "N", RealizouOperSubsTrib = gia.RealizouOperSubsTrib ? "S" : "N"
                }).CreateFile(execucao.Pasta, entidade.CNPJ ?? entidade.CPF);
            }),
            // DIF-TO: a configuração da DIF-TO (DifToSetting) da entidade que cobre as datas escolhidas, escrita pelo ArquivoDifTo com o store que lê o movimento.
            new Tarefa("DIF-TO", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var dif = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DIF.DIF_TO.DifToSetting>(new KeyValuePair<string, object>(GaldeZa.DI.DIF.DIF_TO.DifToSetting.FieldsName.EntidadeId, entidade.ID)).First(d => d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                return new GaldeZa.DI.DIF.DIF_TO.ArquivoDifTo(new GaldeZa.DI.DIF.DIF_TO.DifToStore
                {
                    EntidadeId = entidade.ID, DataInicio = dif.DataInicial, DataFinal = dif.DataFinal, DataReferencia = dif.DataReferencia,
                    TipoDifToEnum = dif.TipoDifToEnum, FinalidadeArquivoDifToEnum = dif.FinalidadeArquivoDifToEnum, TipoEscrituracaoDifToEnum = dif.TipoEscrituracaoDifToEnum,
                    TipoEstabelecimentoDifToEnum = dif.TipoEstabelecimentoDifToEnum, RetificacaoArquivoDifToEnum = dif.RetificacaoArquivoDifToEnum, MudancaDomicilio = dif.MudancaDomicilio,
                    InventarioIniId = dif.InventarioIniId, InventarioFinId = dif.InventarioFinId, CodIBGEMunicipioAnterior = dif.CodIBGECidadeAnterior,
                    DataInicialMunicipioAnterior = dif.DataInicialCidadeAnterior, DataFinalMunicpioAnterior = dif.DataFinalCidadeAnterior,
                    SaldoCaixaInicial = dif.SaldoCaixaInicial, SaldoCaixaFinal = dif.SaldoCaixaFinal, ValorPatrimonioLiquido = dif.ValorPatrimonioLiquido
                }).CreateFile(execucao.Pasta, entidade.CNPJ ?? entidade.CPF);
            }),
            // Convênio ICMS 201/2017: o período do convênio (Convenio2012017Pariodo) da entidade que cobre as datas escolhidas, com as faturas gravadas nele.
            new Tarefa("Convênio ICMS 201/2017", execucao =>
            {
                var periodo = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.Convenio.Convenio201_2017.Convenio2012017Pariodo>(new KeyValuePair<string, object>(GaldeZa.DI.Convenio.Convenio201_2017.Convenio2012017Pariodo.FieldsName.EntidadeId, int.Parse(execucao.Entidade))).First(p => p.DataInicioPeriodo <= execucao.Fim && p.DataFinalPeriodo >= execucao.Inicio);
                return new GaldeZa.DI.Convenio.Convenio201_2017.Arquivo.Convenio2012017Arquivo(new GaldeZa.DI.Convenio.Convenio201_2017.Arquivo.Convenio2012017Store(periodo)).CreateFile(execucao.Pasta, periodo);
            }),
            // DECLAN-IPM (RJ): a escrituração da DECLAN (EscrituracaoDeclan) da entidade cujo período cobre as datas escolhidas, com o resumo das operações gravado nela, escrita pelo EscrituracaoDeclanArquivo.
            new Tarefa("DECLAN-IPM (RJ)", execucao =>
            {
                var escrituracao = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DeclanRJ.EscrituracaoDeclan>(new KeyValuePair<string, object>(GaldeZa.DI.DeclanRJ.EscrituracaoDeclan.FieldsName.EntidadeId, int.Parse(execucao.Entidade))).First(e => e.DataInicial <= execucao.Fim && e.DataFinal >= execucao.Inicio);
                escrituracao.LoadResumoOperacoes();
                return new GaldeZa.DI.DeclanRJ.Registros.EscrituracaoDeclanArquivo().GerarArquivo(execucao.Pasta, escrituracao);
            }),
            // DES de Curitiba: a configuração da DES (DesPrSetting) da entidade que cobre as datas escolhidas; o mês e o ano vão no nome do arquivo.
            new Tarefa("DES Curitiba (PR)", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var des = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DES.DesCuritibaPr.Settings.DesPrSetting>(new KeyValuePair<string, object>(GaldeZa.DI.DES.DesCuritibaPr.Settings.DesPrSetting.FieldsName.EntidadeId, entidade.ID)).First(d => d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                return new GaldeZa.DI.DES.DesCuritibaPr.Settings.DesPrArquivo(new GaldeZa.DI.DES.DesCuritibaPr.Settings.DesPrStore
                {
                    EntidadeId = entidade.ID, DataInicio = des.DataInicial, DataFinal = des.DataFinal, TipoDeclaracao = des.TipoDeclaracao,
                    DesconsiderarNotasDeCuritiba = des.DesconsiderarNotas, ConsiderarNotasDeServicoPrestado = des.ConsiderarNotasDeServicosPrestados,
                    DeconsiderarNotasCanceladasDeServicosPrestados = des.DesconsiderarNotasCanceladasDeServicosPrestados
                }).CreateFile(execucao.Pasta, des.DataInicial.ToString("MMyyyy"));
            }),
            // DES de Nova Lima: a configuração da DES (DesNovaLimaMgSetting) da entidade que cobre as datas escolhidas, no leiaute texto do ISS Digital ou,
            // quando a versão da configuração é a Abaco 1.0, no XML do lote de NFS-e, que a janela mostra.
            new Tarefa("DES Nova Lima (MG)", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var des = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DES.DesNovaLimaMg.Settings.DesNovaLimaMgSetting>(new KeyValuePair<string, object>(GaldeZa.DI.DES.DesNovaLimaMg.Settings.DesNovaLimaMgSetting.FieldsName.EntidadeId, entidade.ID)).First(d => d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                var store = new GaldeZa.DI.DES.DesNovaLimaMg.Settings.DesNovaLimaMgStore { EntidadeId = entidade.ID, DataInicio = des.DataInicial, DataFinal = des.DataFinal, TipoDeclaracao = des.TipoDeclacao };
                if (des.Versao == (int)GaldeZa.DI.DES.DesNovaLimaMg.DesNovaLimaDesVersaoEnum.AbacoV100)
                {
                    var desde = DateTime.Now.AddSeconds(-1);
                    new GaldeZa.DI.DES.DesNovaLimaMg.Registros.AbacoVersao100.DesNovaLimaMgArquivoXml(store).NovaLimaFileCreatorService(store, execucao.Pasta);
                    return string.Join(Environment.NewLine, ArquivosGravados(execucao.Pasta, "DES_NOVALIMA_", desde));
                }
                return new GaldeZa.DI.DES.DesNovaLimaMg.Settings.DesNovaLimaMgArquivo(store).CreateFile(execucao.Pasta, entidade.CNPJ ?? entidade.CPF);
            }),
            // DES de Porto Alegre: a configuração da DES (DesPortoAlegreRsSetting) da entidade que cobre as datas escolhidas, com o seu tipo de escrituração;
            // a configuração não guarda o tipo de registro e o arquivo só escreve a relação dos serviços prestados: o store lê as saídas (Prestador).
            new Tarefa("DES Porto Alegre (RS)", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var des = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DES.DesPortoAlegreRs.Settings.DesPortoAlegreRsSetting>(new KeyValuePair<string, object>(GaldeZa.DI.DES.DesPortoAlegreRs.Settings.DesPortoAlegreRsSetting.FieldsName.EntidadeId, entidade.ID)).First(d => d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                return new GaldeZa.DI.DES.DesPortoAlegreRs.Settings.DesPortoAlegreRsArquivo(new GaldeZa.DI.DES.DesPortoAlegreRs.Settings.RepositoryDesPortoAlegreRs
                {
                    EntidadeId = entidade.ID, DataInicio = des.DataInicial, DataFinal = des.DataFinal, TipoEscrituraracao = des.TipoEscrituracao,
                    TipoRegistro = GaldeZa.DI.DES.DesPortoAlegreRs.Settings.RepositoryDesPortoAlegreRs.TipoRegistroEnum.Prestador
                }).CreateFile(execucao.Pasta, entidade.CNPJ ?? entidade.CPF);
            }),
            // DES de Blumenau: a configuração da DES (DesScConfig) da entidade que cobre as datas escolhidas, com o tipo de declaração de serviços.
            new Tarefa("DES Blumenau (SC)", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var des = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DES.DESBlumenauSC.Configuracao.DesScConfig>(new KeyValuePair<string, object>(GaldeZa.DI.DES.DESBlumenauSC.Configuracao.DesScConfig.FieldsName.EntidadeId, entidade.ID)).First(d => d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                return new GaldeZa.DI.DES.DESBlumenauSC.Configuracao.DesScArquivo(new GaldeZa.DI.DES.DESBlumenauSC.Configuracao.DesScStore
                {
                    EntidadeId = entidade.ID, DataInicio = des.DataInicial, DataFinal = des.DataFinal,
                    DesconsiderarNotasCanceladas = des.DesconsiderarNotasCanceladas, TipoDeclaracaoServico = des.TipoDeclaracaoServicoEnum
                }).CreateFile(execucao.Pasta, des.DataInicial.ToString("MMyyyy"));
            }),
            // DES de Belo Horizonte: a escrituração (EscrituracaoDesBh) da entidade que cobre as datas escolhidas; o repositório da DES-BH carrega as notas de serviço e o arquivo as escreve.
            new Tarefa("DES Belo Horizonte (DES-BH)", execucao =>
            {
                var escrituracao = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DES_BH.EscrituracaoDesBh>(new KeyValuePair<string, object>(GaldeZa.DI.DES_BH.EscrituracaoDesBh.FieldsName.Entidade, int.Parse(execucao.Entidade))).First(d => d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                GaldeZa.DI.DES_BH.DesBhRepository.ObterInstacia().CarregaNotasDeServico(escrituracao);
                return new GaldeZa.DI.DES_BH.Registros.EscrituracaoArquivo().GerarArquivo(execucao.Pasta, escrituracao);
            }),
            // DES de Jundiaí: a escrituração (DesJundiaiEscrituracao) da entidade que cobre as datas escolhidas; o serviço carrega o leiaute de interface e o arquivo o escreve na pasta.
            new Tarefa("DES Jundiaí (SP)", execucao =>
            {
                var escrituracao = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DES.DesJundiai.Dominio.DesJundiaiEscrituracao>(new KeyValuePair<string, object>(GaldeZa.DI.DES.DesJundiai.Dominio.DesJundiaiEscrituracao.FieldsName.EntidadeId, int.Parse(execucao.Entidade))).First(d => d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                new GaldeZa.DI.DES.DesJundiai.Infra.DesJundiaiServico().CarregarRegistrosEscrituracao(escrituracao);
                return new GaldeZa.DI.DES.DesJundiai.Arquivo.Registros.EscrituracaoDesJundiai().GerarArquivoLayoutInterface(execucao.Pasta, escrituracao);
            }),
            // DES de Santana de Parnaíba: a escrituração (DesSantanaSpEscrituracao) da entidade que cobre as datas escolhidas; o serviço carrega as notas tomadas e prestadas e o arquivo as escreve na pasta.
            new Tarefa("DES Santana de Parnaíba (SP)", execucao =>
            {
                var servico = new GaldeZa.DI.DES_Santana_SP.Infra.DesSantanaServico();
                var escrituracao = servico.ObterEscrituracoesDesSantana().First(d => d.EntidadeId == int.Parse(execucao.Entidade) && d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                servico.CarregarRegistrosEscrituracao(escrituracao);
                return new GaldeZa.DI.DES_Santana_SP.Infra.EscrituracaoDesSantanaSP().GerarArquivoServicos(execucao.Pasta, escrituracao);
            }),
            // DES de Japaratinga: a escrituração (EscrituracaoDesJaparatinga) da entidade que cobre as datas escolhidas; o serviço carrega as notas de serviços tomados e o arquivo as escreve na pasta.
            new Tarefa("DES Japaratinga (AL)", execucao =>
            {
                var escrituracao = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DESJaparatingaAL.EscrituracaoDesJaparatinga>(new KeyValuePair<string, object>(GaldeZa.DI.DESJaparatingaAL.EscrituracaoDesJaparatinga.FieldsName.EntidadeId, int.Parse(execucao.Entidade))).First(d => d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                new GaldeZa.DI.DES.DESJaparatingaAL.DesJaparatingaServico().CarregarRegistrosEscrituracao(escrituracao);
                return new GaldeZa.DI.DES.DESJaparatingaAL.Registros.DesEscrituracaoJaparatinga().GerarArquivoServicos(execucao.Pasta, escrituracao);
            }),
            // DES-IF: o período da DES-IF (DesIfPeriodo) da entidade que cobre as datas escolhidas, com o seu módulo e tipo de declaração.
            new Tarefa("DES-IF", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var periodo = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DES_IF.DesIfPeriodo>(new KeyValuePair<string, object>(GaldeZa.DI.DES_IF.DesIfPeriodo.FieldsName.EntidadeId, entidade.ID)).First(d => d.DataInicio <= execucao.Fim && d.DataFim >= execucao.Inicio);
                return new GaldeZa.DI.DES_IF.Layout.DesIfArquivo(new GaldeZa.DI.DES_IF.Layout.DesIfStore
                {
                    EntidadeId = entidade.ID, DesIf = periodo.Id, DataInicio = periodo.DataInicio, DataFinal = periodo.DataFim,
                    ModuloDaDeclaracao = periodo.ModuloDaDeclaracaoEnum
                }).CreateFile(execucao.Pasta, entidade.CNPJ ?? entidade.CPF);
            }),
            // DES-IF, importação dos módulos: o período da DES-IF da entidade que cobre as datas escolhidas recebe do serviço de importação os registros do seu
            // módulo (sem agrupar o 0430, como o serviço faz por padrão) e é gravado; a janela mostra quantos registros de cada tipo ficaram, lidos de volta.
            new Tarefa("DES-IF: importação dos módulos", execucao =>
            {
                var periodo = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DES_IF.DesIfPeriodo>(new KeyValuePair<string, object>(GaldeZa.DI.DES_IF.DesIfPeriodo.FieldsName.EntidadeId, int.Parse(execucao.Entidade))).First(d => d.DataInicio <= execucao.Fim && d.DataFim >= execucao.Inicio);
                periodo = new GaldeZa.DI.DES_IF.DesIfImportService().ImportModulo(periodo, GaldeZa.Ecf.UI.AppExtentions.Resolve<GaldeZa.Dominio.Sbo.Configuracoes.IUsuarioDoSapConectado>(execucao).UserId, false);
                periodo.StateRecord = Obberel.DI.eState.Edit;
                GaldeZa.DI.DBTaxOne.Save(periodo);
                var gravado = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.DES_IF.DesIfPeriodo>(periodo.Id, "Período da DesIf");
                return $"0100: {gravado.desIfRegistro0100.Count}, 0200: {gravado.desIfRegistro0200.Count}, 0300: {gravado.desIfRegistro0300.Count}, 0400: {gravado.desIfRegistro0400.Count}, " +
                       $"0410: {gravado.desIfRegistro0410.Count}, 0430: {gravado.desIfRegistro0430.Count}, 0440: {gravado.desIfRegistro0440.Count}, 1000: {gravado.desIfRegistro1000.Count}";
            }),
            // NFS-e, importação da AIDF: a pasta nomeia o arquivo da AIDF; o serviço grava os RPS autorizados para a configuração da NFS-e da entidade
            // (SettingEntityEnv), e a janela mostra os que ficaram disponíveis com a data de hoje, lidos de volta.
            new Tarefa("NFS-e: importação da AIDF", execucao =>
            {
                var entidadeId = int.Parse(execucao.Entidade);
                var configuracao = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.Nfse.SettingEntityEnv>(new KeyValuePair<string, object>(GaldeZa.DI.Nfse.SettingEntityEnv.FieldsName.EntityId, entidadeId)).First();
                new GaldeZa.DI.Nfse.BlocoAidf.ServicoDeBlocoAidf().ImportarArquivo(configuracao, execucao.Pasta);
                var importados = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.Nfse.BlocoAidf.BlocoAidf>(new KeyValuePair<string, object>(GaldeZa.DI.Nfse.BlocoAidf.BlocoAidf.FieldsName.EntidadeId, entidadeId)).Where(b => b.DataDeImportacao == DateTime.Now.Date).ToList();
                return $"{importados.Count} RPS: " + string.Join(", ", importados.Select(b => $"{b.NumeroRps} ({b.CodigoVerificacao})"));
            }),
            // DMS: a configuração da DMS (DmsSetting) da entidade que cobre as datas escolhidas, com a data de referência, o tipo de serviço e o Simples Nacional.
            new Tarefa("DMS", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var dms = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DMS.DmsSetting>(new KeyValuePair<string, object>(GaldeZa.DI.DMS.DmsSetting.FieldsName.EntidadeId, entidade.ID)).First(d => d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                return new GaldeZa.DI.DMS.ArquivoDms(new GaldeZa.DI.DMS.StoreDms
                {
                    EntidadeId = entidade.ID, DataInicial = dms.DataInicial, DataFinal = dms.DataFinal, DataReferencia = dms.DataReferencia,
                    TipoServicoPrestadoId = dms.TipoServicoPrestadoEnum, SimlesNacional = dms.SimplesNacional
                }).CreateFile(execucao.Pasta, entidade.IE);
            }),
            // DDS: o registro A da DDS (DDSRegistroA) da entidade com a competência nas datas escolhidas.
            new Tarefa("DDS", execucao =>
            {
                var entidadeId = int.Parse(execucao.Entidade);
                var dds = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DDS.DDSRegistroA>(new KeyValuePair<string, object>(GaldeZa.DI.DDS.DDSRegistroA.FieldsName.EntidadeId, entidadeId)).First(d => d.Competencia >= execucao.Inicio && d.Competencia <= execucao.Fim);
                return new GaldeZa.DI.DDS.Layout.DdsArquivo(new GaldeZa.DI.DDS.Layout.DDSStore { EntidadeId = entidadeId, DdsId = dds.ID, Competencia = dds.Competencia }).CreateFile(execucao.Pasta, string.Empty);
            }),
            // DAI (SP): o cadastro da DAI (DaiSpCadastro) da entidade que cobre as datas escolhidas, com os detalhes gravados no período.
            new Tarefa("DAI (SP)", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var cadastro = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DAI.DaiSpCadastro>(new KeyValuePair<string, object>(GaldeZa.DI.DAI.DaiSpCadastro.FieldsName.EntidadeId, entidade.ID)).First(d => d.DataInicialDoPeriodo <= execucao.Fim && d.DataFinalDoPeriodo >= execucao.Inicio);
                cadastro.Entidade = entidade;
                return new GaldeZa.DI.DAI.GeracaoDeArquivo.DaiSpArquivo(cadastro).CreateFile(execucao.Pasta, cadastro);
            }),
            // DAI (SP), importação da planilha: a pasta nomeia a planilha (.xlsx); as linhas lidas vão para o cadastro da DAI da entidade que cobre as datas
            // escolhidas, gravado com elas, e a janela mostra quantas ficaram no período e quantas a planilha trouxe sem IPTU.
            new Tarefa("DAI (SP): importação da planilha", execucao =>
            {
                var cadastro = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DAI.DaiSpCadastro>(new KeyValuePair<string, object>(GaldeZa.DI.DAI.DaiSpCadastro.FieldsName.EntidadeId, int.Parse(execucao.Entidade))).First(d => d.DataInicialDoPeriodo <= execucao.Fim && d.DataFinalDoPeriodo >= execucao.Inicio);
                var servico = new GaldeZa.DI.DAI.ServicoDeExportacaoEImportacaoDaDaiSp();
                servico.LeituraDeArquivoExcel(execucao.Pasta, Environment.UserName);
                cadastro.DaiSpDetalhes = servico.DaiSpDetalhes;
                cadastro.StateRecord = Obberel.DI.eState.Edit;
                GaldeZa.DI.DBTaxOne.Save(cadastro);
                cadastro.CarregarDaiSpDetalhes();
                return $"{cadastro.DaiSpDetalhes.Count} detalhe(s) da DAI no período; {servico.QtdDeLinhasNaoImportadas} linha(s) sem IPTU não importada(s).";
            }),
            // Dmed: o período da Dmed (DmedPeriodo) da entidade que cobre as datas escolhidas; o store lê o responsável, os movimentos e os beneficiários.
            new Tarefa("Dmed", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var periodo = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.Dmed.DmedPeriodo>(new KeyValuePair<string, object>(GaldeZa.DI.Dmed.DmedPeriodo.FieldsName.EntidadeId, entidade.ID)).First(p => p.DataInicio <= execucao.Fim && p.DataFim >= execucao.Inicio);
                return new GaldeZa.DI.Dmed.Layout.DmedArquivo(new GaldeZa.DI.Dmed.Layout.DmedStore { EntidadeId = entidade.ID, DmedId = periodo.Id, DataInicio = periodo.DataInicio, DataFinal = periodo.DataFim, Retificadora = periodo.Retificadora, SituacaoEspecial = periodo.SituacaoEspecial }).CreateFile(execucao.Pasta, entidade.CNPJ ?? entidade.CPF);
            }),
            // BACEN COSIF (documentos 4010 e 4016): a apuração do COSIF da entidade que cobre as datas escolhidas, com os seus balancetes e balanços; um arquivo por documento.
            new Tarefa("BACEN COSIF 4010/4016", execucao =>
            {
                var apuracao = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.COSIF.Dominio.CosifApuracao>(new KeyValuePair<string, object>(GaldeZa.DI.COSIF.Dominio.CosifApuracao.FieldsName.EntidadeId, int.Parse(execucao.Entidade))).First(a => a.DataInicial <= execucao.Fim && a.DataFinal >= execucao.Inicio);
                apuracao.PreencherLinhas();
                return string.Join(Environment.NewLine, new[] { GaldeZa.DI.COSIF.Dominio.TipoRegistroBacenEnum.Registro4010, GaldeZa.DI.COSIF.Dominio.TipoRegistroBacenEnum.Registro4016 }
                    .Select(tipo => new GaldeZa.DI.COSIF.Arquivo.Registros.ArquivoBacenCOSIF(new GaldeZa.DI.COSIF.Dominio.ParametrosBacenCOSIF { CosifApuracao = apuracao, TipoRegistro = tipo }).GerarArquivo(execucao.Pasta)));
            }),
            // DECRED: a apuração da DECRED da entidade que cobre as datas escolhidas; o serviço carrega e grava os registros R02 a R07 e o arquivo os escreve.
            new Tarefa("DECRED", execucao =>
            {
                var servico = GaldeZa.Ecf.UI.AppExtentions.Resolve<GaldeZa.DI.DECRED.Infra.DecredApuracaoServico>(execucao);
                var apuracao = servico.ObterDecredApuracaoPorEntidade(int.Parse(execucao.Entidade)).First(a => a.DataInicial <= execucao.Fim && a.DataFinal >= execucao.Inicio);
                servico.CarregarRegistros(apuracao);
                return new GaldeZa.DI.DECRED.Arquivo.ArquivoDECRED().GerarArquivo(execucao.Pasta, apuracao);
            }),
            // DCI (Suframa, mensal): a configuração da DCI (DCISetting) da entidade que cobre as datas escolhidas, com as notas, os mandados e as retificações que o store lê.
            new Tarefa("DCI (Suframa)", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var setting = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DCI.DCISetting>(new KeyValuePair<string, object>(GaldeZa.DI.DCI.DCISetting.FieldsName.Entidade, entidade.ID)).First(d => d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                return new GaldeZa.DI.DCI.Mensal.DCIArquivo(new GaldeZa.DI.DCI.DCIStore(setting)).CreateFile(execucao.Pasta, entidade.CNPJ ?? entidade.CPF);
            }),
            // DCR-e: os itens do DCR-e (DCREItemPai) da entidade nas datas escolhidas, com as suas linhas (itens filhos) gravadas; um arquivo por item, com os itens filhos e as notas que o repositório lê.
            new Tarefa("DCR-e", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var repositorio = new GaldeZa.DI.DCR_e.Repositorio.DcreRepositorio();
                var arquivos = repositorio.ObterTodosDCREItemPaisPor(execucao.Inicio, execucao.Fim).Where(i => i.EntidadeID == entidade.ID).Select(item =>
                {
                    item.PreencherLinhas();
                    repositorio.dcreItemPai = item;
                    repositorio.quantLinhasRegistro = 0;
                    return new GaldeZa.DI.DCR_e.Registros.DCREArquivo(repositorio).CreateFile(execucao.Pasta, (entidade.CNPJ ?? entidade.CPF) + "_" + item.CodigoItem);
                }).ToList();
                return arquivos.Count == 0 ? "Nenhum item do DCR-e da entidade nessas datas." : string.Join(Environment.NewLine, arquivos);
            }),
            // PER/DCOMP: a apuração do PER/DCOMP da entidade que cobre as datas escolhidas; o serviço carrega os registros do movimento e o arquivo individual escreve os R11, R12 e R13 do mês inicial.
            new Tarefa("PER/DCOMP", execucao =>
            {
                var servico = new GaldeZa.DI.PER_DCOMP.Infra.PERDCOMP_Servico();
                var apuracao = servico.ObterApuracoesPor(int.Parse(execucao.Entidade)).First(a => a.DataInicial <= execucao.Fim && a.DataFinal >= execucao.Inicio);
                servico.CarregarMovimentos(apuracao);
                var mes = new System.Globalization.CultureInfo("pt-BR").DateTimeFormat.GetMonthName(execucao.Inicio.Month);
                return string.Join(Environment.NewLine, new[] { GaldeZa.DI.PER_DCOMP.Dominio.Enums.TipoRegistroIndividualEnum.RegistroR11, GaldeZa.DI.PER_DCOMP.Dominio.Enums.TipoRegistroIndividualEnum.RegistroR12, GaldeZa.DI.PER_DCOMP.Dominio.Enums.TipoRegistroIndividualEnum.RegistroR13 }.Select(tipo =>
                {
                    var parametros = servico.ObterParametros(char.ToUpper(mes[0]) + mes.Substring(1), execucao.Inicio);
                    parametros.Apuracao = apuracao;
                    parametros.Servico = servico;
                    parametros.TipoRegistroIndividual = tipo;
                    return new GaldeZa.DI.PER_DCOMP.Arquivo.Individual.ArquivoPER_DCOMP(parametros).GerarArquivo(execucao.Pasta);
                }));
            }),
            // BACEN COSIF em XML (documentos 4010 e 4016): a apuração do COSIF da entidade que cobre as datas escolhidas; o serviço do COSIF grava um XML por documento.
            new Tarefa("BACEN COSIF 4010/4016 (XML)", execucao =>
            {
                var servico = new GaldeZa.DI.COSIF.Repositorio.CosifServico();
                var apuracao = servico.ObterApuracoesPor(int.Parse(execucao.Entidade)).First(a => a.DataInicial <= execucao.Fim && a.DataFinal >= execucao.Inicio);
                apuracao.PreencherLinhas();
                var inicio = DateTime.Now.AddSeconds(-1);
                servico.GerarArquivoXml(execucao.Pasta, apuracao, GaldeZa.DI.COSIF.Dominio.TipoRegistroBacenEnum.Registro4010);
                servico.GerarArquivoXml(execucao.Pasta, apuracao, GaldeZa.DI.COSIF.Dominio.TipoRegistroBacenEnum.Registro4016);
                return string.Join(Environment.NewLine, ArquivosGravados(execucao.Pasta, "ACOS0", inicio));
            }),
            // ECD, conglomerados econômicos (K100, K200, K210, K300): a pasta nomeia a planilha; o período K030 da entidade que cobre as datas escolhidas recebe o que o serviço lê e é gravado.
            new Tarefa("ECD - conglomerados econômicos K300 (planilha)", execucao =>
            {
                var periodo = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.SpedContabil.ConglomeradosEconomicos.ConglomeradoEconomicoPeriodoK030>(new KeyValuePair<string, object>(GaldeZa.DI.SpedContabil.ConglomeradosEconomicos.ConglomeradoEconomicoPeriodoK030.FieldsName.EntidadeId, int.Parse(execucao.Entidade))).First(p => p.DataInicial <= execucao.Fim && p.DataFinal >= execucao.Inicio);
                new GaldeZa.DI.SpedContabil.ConglomeradosEconomicos.ConglomeradoEconomicosServicos().ImpotarArquivoExcel(execucao.Pasta, periodo);
                periodo.Update();
                var chave = new KeyValuePair<string, object>(GaldeZa.DI.SpedContabil.ConglomeradosEconomicos.ConglomeradoEconomicoSaldoContaK300.FieldsName.BlocoKPeriodoId, periodo.Id);
                return $"K100: {GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.SpedContabil.ConglomeradosEconomicos.ConglomeradoEconomicoEmpresaConsolidadaK100>(chave).Count}, " +
                       $"K200: {GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.SpedContabil.ConglomeradosEconomicos.ConglomeradoEconomicoPlanoDeContaK200>(chave).Count}, " +
                       $"K300: {GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.SpedContabil.ConglomeradosEconomicos.ConglomeradoEconomicoSaldoContaK300>(chave).Count} gravados no período {periodo.Id}";
            }),
            // Atualização do programa: o manifesto do endereço da chave UrlManifestoAtualizacao do App.config; o pacote do add-on mais recente para a versão instalada é baixado na pasta e conferido pelo SHA-256.
            new Tarefa("Atualização do programa (download)", execucao =>
            {
                var servico = new GaldeZa.DI.Atualizacao.ServicoDeAtualizacao(new GaldeZa.DI.Atualizacao.ProdutoDeAtualizacao("GaldeZa", "GaldeZa", "galdeza.json", "GaldeZa", "GaldeZa", () => GaldeZa.DI.DBTaxOne.Instance, true));
                var pacote = servico.ObterPacotesAplicaveis(servico.ObterManifesto(), GaldeZa.DI.Atualizacao.ComponenteAtualizacaoEnum.AddOn, GaldeZa.DI.Atualizacao.InstalacaoLocal.DoAddOn()).FirstOrDefault();
                return pacote == null ? "Nenhum pacote de atualização para a versão instalada." : servico.BaixarEConferir(pacote, execucao.Pasta);
            }),
            // BACEN COSIF, balancete do 4010 (planilha): a pasta nomeia a planilha; a apuração do COSIF da entidade que cobre as datas escolhidas recebe as contas que o serviço lê e é gravada.
            new Tarefa("BACEN COSIF - balancete 4010 (planilha)", execucao =>
            {
                var servico = new GaldeZa.DI.COSIF.Repositorio.CosifServico();
                var apuracao = servico.ObterApuracoesPor(int.Parse(execucao.Entidade)).First(a => a.DataInicial <= execucao.Fim && a.DataFinal >= execucao.Inicio);
                servico.ImpotarCosifBalanceteBalancoArquivoExcel(execucao.Pasta, apuracao, GaldeZa.DI.COSIF.Dominio.TipoRegistroBacenEnum.Registro4010);
                servico.SalvarApuracaoCofif(apuracao);
                return $"Apuração {apuracao.Id}: {apuracao.CosifBalancetes.Count} conta(s) do balancete gravada(s) ({string.Join(", ", apuracao.CosifBalancetes.Select(c => c.CodigoContaContabil + " → " + c.CodigoContaCosif))}).";
            }),
            // Exportação para o Excel: as contas do balancete da apuração do COSIF da entidade que cobre as datas escolhidas, pelo exportador da biblioteca, numa planilha na pasta.
            new Tarefa("BACEN COSIF - exportar balancete (Excel)", execucao =>
            {
                var apuracao = new GaldeZa.DI.COSIF.Repositorio.CosifServico().ObterApuracoesPor(int.Parse(execucao.Entidade)).First(a => a.DataInicial <= execucao.Fim && a.DataFinal >= execucao.Inicio);
                apuracao.PreencherLinhas();
                var exportador = new GaldeZa.DI.Excel.ExportadorParaExcel();
                exportador.Adicionar(apuracao.CosifBalancetes, ColunasDoBalanceteCosif, "Balancete");
                var arquivo = System.IO.Path.Combine(execucao.Pasta, $"Balancete_COSIF_{apuracao.Id}");
                exportador.Exportar(arquivo, true);
                return arquivo + ".xlsx";
            }),
            // Declaração de exportação (planilha): as declarações de exportação da entidade com data nas datas escolhidas, uma planilha por declaração (cabeçalho, linhas e exemplos), que a importação lê de volta.
            new Tarefa("Declaração de exportação (planilha)", execucao =>
            {
                var declaracoes = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DeclaracaoExportacoes.DeclaracaoExportacao>(new KeyValuePair<string, object>(GaldeZa.DI.DeclaracaoExportacoes.DeclaracaoExportacao.FieldsName.EntidadeId, int.Parse(execucao.Entidade)))
                    .Where(d => d.DataDeclaracao >= execucao.Inicio && d.DataDeclaracao <= execucao.Fim).ToList();
                if (declaracoes.Count == 0)
                    return "Nenhuma declaração de exportação da entidade nessas datas.";
                return string.Join(Environment.NewLine, declaracoes.Select(d =>
                {
                    var arquivo = System.IO.Path.Combine(execucao.Pasta, "DeclaracaoExportacao_" + d.NumeroDeclaracao);
                    new GaldeZa.DI.DeclaracaoExportacoes.ServicoDeExcelDeclaracaoExportacao().ExportDeclaracaoExcel(arquivo, new List<GaldeZa.DI.DeclaracaoExportacoes.DeclaracaoExportacao> { d });
                    return arquivo + ".xlsx";
                }));
            }),
            // Apuração PIS/COFINS: a escrituração da EFD Contribuições da entidade no período; o store carrega o movimento, recebe a base que os registros do arquivo gravaram e apura (M100 a M600).
            new Tarefa("Apuração PIS/COFINS", execucao =>
            {
                var (servico, escrituracao) = EscrituracaoContribuicoes(execucao);
                var store = servico.ObterParametroPisCofins(escrituracao);
                store.LoadMoviment();
                foreach (var baseApuracao in servico.ObterApuracaoPisCofinsContrib(escrituracao))
                    (baseApuracao.TipoApuracao == (int)GaldeZa.DI.EFDContribuicoes.TiposApuracaoContrib.Pis ? store.BaseApuracaoPIS
                        : baseApuracao.TipoApuracao == (int)GaldeZa.DI.EFDContribuicoes.TiposApuracaoContrib.Cofins ? store.BaseApuracaoCOFINS : store.BaseApuracaoEntradas)
                        .TryAdd(baseApuracao.ID.ToString(), baseApuracao);
                store.ApurarImposto();
                return ApuracaoGravada(servico, escrituracao);
            }),
            // Recálculo da apuração PIS/COFINS: o M200 e o M600 gravados da escrituração do período, recalculados com os seus ajustes (M215, M220, M230...), créditos e retenções, e gravados.
            new Tarefa("Recálculo da apuração PIS/COFINS", execucao =>
            {
                var (servico, escrituracao) = EscrituracaoContribuicoes(execucao);
                var store = servico.ObterParametroPisCofins(escrituracao);
                store.LoadMoviment();
                var m200 = servico.ObterRegistrosM200(escrituracao);
                var m600 = servico.ObterRegistrosM600(escrituracao);
                new GaldeZa.DI.EFDContribuicoes.ApuracaoImpostoPisCofins(store).RecalcularApuracaoPisCofins(escrituracao, m200, m600,
                    servico.ObterRegistrosM100(escrituracao), servico.ObterRegistrosM500(escrituracao), servico.ObterRegistros1100(escrituracao), servico.ObterRegistros1500(escrituracao));
                var ajustes = new GaldeZa.DI.EFDContribuicoes.CalcularAjustesContribuicoesServico();
                m200.ForEach(ajustes.AtualizarValorTotalContribuicaoPISNoPeriodo);
                m600.ForEach(ajustes.AtualizarValorTotalContribuicaoCOFINSDoNoPeriodo);
                return ApuracaoGravada(servico, escrituracao);
            }),
            // Ajustes das contribuições PIS/COFINS (M220/M620): os ajustes do movimento e os manuais sobre o M210 e o M610 gravados da escrituração do período, que são totalizados e gravados.
            new Tarefa("Ajustes das contribuições PIS/COFINS", execucao =>
            {
                var (servico, escrituracao) = EscrituracaoContribuicoes(execucao);
                var store = servico.ObterParametroPisCofins(escrituracao);
                store.LoadMoviment();
                var ajustes = new GaldeZa.DI.EFDContribuicoes.CalcularAjustesContribuicoesServico();
                // O serviço refaz os ajustes automáticos e devolve ao M210/M610 os manuais, que o store guardou ao carregar: os gravados saem antes, como na apuração.
                foreach (var m200 in servico.ObterRegistrosM200(escrituracao))
                {
                    m200.M210List.ForEach(m210 => { m210.M220List.ForEach(a => a.Remove()); m210.M220List.Clear(); m210.M230List.ForEach(a => a.Remove()); m210.M230List.Clear(); });
                    ajustes.DefinirAjustesContribuicoesPIS(m200.M210List, store);
                    ajustes.AtualizarValorTotalContribuicaoPISNoPeriodo(m200);
                }
                foreach (var m600 in servico.ObterRegistrosM600(escrituracao))
                {
                    m600.M610List.ForEach(m610 => { m610.M620List.ForEach(a => a.Remove()); m610.M620List.Clear(); m610.M630List.ForEach(a => a.Remove()); m610.M630List.Clear(); });
                    ajustes.DefinirAjustesContribuicoesCOFINS(m600.M610List, store);
                    ajustes.AtualizarValorTotalContribuicaoCOFINSDoNoPeriodo(m600);
                }
                return ApuracaoGravada(servico, escrituracao);
            }),
            // Créditos PIS/COFINS por entidade: os créditos (M100/M500) apurados sobre a base de entradas que os registros do arquivo gravaram para a escrituração do período.
            new Tarefa("Créditos PIS/COFINS", execucao =>
            {
                var (servico, escrituracao) = EscrituracaoContribuicoes(execucao);
                var store = servico.ObterParametroPisCofins(escrituracao);
                store.LoadMoviment();
                var entradas = new System.Collections.Concurrent.ConcurrentDictionary<string, GaldeZa.DI.EFDContribuicoes.ApuracaoPisCofinsContrib>(servico.ObterApuracaoPisCofinsContrib(escrituracao)
                    .Where(b => b.TipoApuracao == (int)GaldeZa.DI.EFDContribuicoes.TiposApuracaoContrib.Entrada).ToDictionary(b => b.ID.ToString()));
                var creditos = new GaldeZa.DI.EFDContribuicoes.Detalhamento.ApuracaoDeCreditosPisCofinsPorEntidade(store);
                creditos.ApurarImposto(entradas);
                return $"Créditos apurados: PIS {creditos.ObterCreditosApuradosPis():N2}, COFINS {creditos.ObterCreditosApuradosCofins():N2}";
            }),
            // Controle de créditos PIS/COFINS (1100/1500): os saldos de crédito da escrituração anterior (a de crédito da configuração) trazidos para a do período, lidos de volta.
            new Tarefa("Controle de créditos PIS/COFINS (1100/1500)", execucao =>
            {
                var (servico, escrituracao) = EscrituracaoContribuicoes(execucao);
                new GaldeZa.DI.Sped.Repositories.ControleCreditosPisServico().CarregarCreditoPis(escrituracao);
                new GaldeZa.DI.Sped.Repositories.ControleCreditosCofinsServico().CarregarCreditoCOFINS(escrituracao);
                var pis = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.PisCofins.Settings.PisCofins1100>(new KeyValuePair<string, object>(GaldeZa.DI.PisCofins.Settings.PisCofins1100.FieldsName.PisCofinsSettingId, escrituracao.Id));
                var cofins = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.PisCofins.Settings.PisCofins1500>(new KeyValuePair<string, object>(GaldeZa.DI.PisCofins.Settings.PisCofins1500.FieldsName.PisCofinsSettingId, escrituracao.Id));
                return $"1100: {pis.Count} registro(s), saldo {pis.Sum(c => c.SaldoCreditoFim):N2}; 1500: {cofins.Count} registro(s), saldo {cofins.Sum(c => c.SaldoCreditoFim):N2}";
            }),
            // Controle de retenções PIS/COFINS (1300/1700): as retenções com saldo da escrituração anterior trazidas para a do período, lidas de volta.
            new Tarefa("Controle de retenções PIS/COFINS (1300/1700)", execucao =>
            {
                var (servico, escrituracao) = EscrituracaoContribuicoes(execucao);
                new GaldeZa.DI.Sped.Repositories.ControleRetencaoPISServico().CarregarRetencaoPIS(escrituracao);
                new GaldeZa.DI.Sped.Repositories.ControleRetencaoCOFINSServico().CarregarRetencaoCOFINS(escrituracao);
                var pis = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.PisCofins.Settings.PisCofins1300>(new KeyValuePair<string, object>(GaldeZa.DI.PisCofins.Settings.PisCofins1300.Name.PisCofinsSettingId, escrituracao.Id));
                var cofins = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.PisCofins.Settings.PisCofins1700>(new KeyValuePair<string, object>(GaldeZa.DI.PisCofins.Settings.PisCofins1700.Name.PisCofinsSettingId, escrituracao.Id));
                return $"1300: {pis.Count} registro(s), saldo {pis.Sum(c => c.SaldoRetencao):N2}; 1700: {cofins.Count} registro(s), saldo {cofins.Sum(c => c.SaldoRetencao):N2}";
            }),
            // Regime de caixa PIS/COFINS: a consolidação contábil dos lançamentos das contas configuradas para o registro 1900 da entidade no período.
            new Tarefa("Regime de caixa PIS/COFINS (consolidação contábil)", execucao =>
            {
                var consolidacao = new GaldeZa.DI.PisCofins.Settings.RegimeCompetenciaCaixa.ConfiguracaoLCMRegimeCompetenciaCaixaServico().ObterConsolidacaoContabil(int.Parse(execucao.Entidade), execucao.Inicio, execucao.Fim);
                return string.Join(Environment.NewLine, consolidacao.Select(c => $"{c.AcctCode} CST PIS {c.CstPis} COFINS {c.CstCofins}: {c.SumAppliedLine:N2}").DefaultIfEmpty("Nenhum lançamento das contas do registro 1900 no período."));
            }),
            // Importação do F100 (planilha): a planilha da pasta, com as linhas das entidades da matriz, para a escrituração da EFD Contribuições do período; mostra os F100 gravados.
            new Tarefa("Importação do F100 (planilha)", execucao =>
            {
                var (servico, escrituracao) = EscrituracaoContribuicoes(execucao);
                var f100 = new GaldeZa.DI.PisCofins.Settings.PisCofinsF100Service();
                f100.preecherRegistroF100DoArquivoExcel(execucao.Pasta, escrituracao.EntidadeId, escrituracao);
                var gravados = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.PisCofins.Settings.PisCofinsF100>(new KeyValuePair<string, object>(GaldeZa.DI.PisCofins.Settings.PisCofinsF100.FieldsName.PisCofinsSettingId, escrituracao.Id));
                return $"F100 da escrituração: {gravados.Count}, valor {gravados.Sum(c => c.ValorItem):N2}";
            }),
            // Importação do F120 (planilha): a planilha da pasta, com as linhas da entidade, para a escrituração da EFD Contribuições do período; mostra os F120 gravados.
            new Tarefa("Importação do F120 (planilha)", execucao =>
            {
                var (servico, escrituracao) = EscrituracaoContribuicoes(execucao);
                new GaldeZa.DI.PisCofins.Settings.PisCofinsF120Service().LerESalvarRegistrosF120DoArquivoExcel(execucao.Pasta, escrituracao.Id, GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(escrituracao.EntidadeId, "Entidade"));
                var gravados = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.PisCofins.Settings.PisCofinsF120>(new KeyValuePair<string, object>(GaldeZa.DI.PisCofins.Settings.PisCofinsF120.FieldsName.PisCofinsSettingId, escrituracao.Id));
                return $"F120 da escrituração: {gravados.Count}";
            }),
            // Importação do F600 (planilha): a planilha da pasta para a escrituração da EFD Contribuições do período; mostra os F600 gravados.
            new Tarefa("Importação do F600 (planilha)", execucao =>
            {
                var (servico, escrituracao) = EscrituracaoContribuicoes(execucao);
                new GaldeZa.DI.PisCofins.Settings.PisCofinsF600Service().importarRegistroF600DoArquivoExcel(execucao.Pasta, escrituracao.EntidadeId, escrituracao.Id);
                var gravados = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.PisCofins.Settings.PisCofinsF600>(new KeyValuePair<string, object>(GaldeZa.DI.PisCofins.Settings.PisCofinsF600.FieldsName.PisCofinsSettingId, escrituracao.Id));
                return $"F600 da escrituração: {gravados.Count}";
            }),
            // Relação CST × natureza da receita (planilha): as linhas da planilha da pasta que ainda não estão cadastradas, gravadas.
            new Tarefa("Relação CST × natureza da receita (planilha)", execucao =>
            {
                var linhas = new GaldeZa.DI.SpedPisCofins.NaturezaDaReceita.RelacaoCstCodigoNaturezaImport().CarregarLinhasPlanilha(execucao.Pasta);
                linhas.ForEach(l => GaldeZa.DI.DBTaxOne.Save(l));
                return $"Relações gravadas: {linhas.Count}" + string.Concat(linhas.Select(l => $"{Environment.NewLine}{l.EntidadeId} {l.ItemCode} CST {l.CstCod} natureza {l.CodigoNatureza}"));
            }),
            // Importação do F200 (planilha): as operações da atividade imobiliária da planilha da pasta, para a escrituração da EFD Contribuições do período; mostra os F200 gravados.
            new Tarefa("Importação do F200 (planilha)", execucao =>
            {
                var (servico, escrituracao) = EscrituracaoContribuicoes(execucao);
                new GaldeZa.DI.PisCofins.Settings.Repository.PisCofinsF200Servico().ImpotarArquivoExcel(execucao.Pasta, escrituracao);
                var gravados = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.PisCofins.Settings.PisCofinsF200>(new KeyValuePair<string, object>(GaldeZa.DI.PisCofins.Settings.PisCofinsF200.FieldsName.EntidadeId, escrituracao.EntidadeId));
                return $"F200 da entidade: {gravados.Count}";
            }),
            // Receitas do Bloco I (planilha): a folha "Receitas" da planilha da pasta, gravada pelo serviço das tabelas do bloco I; mostra as receitas cadastradas.
            new Tarefa("Receitas do Bloco I (planilha)", execucao =>
            {
                var tabelas = Task.Run(() => new GaldeZa.DI.PisCofins.Settings.ImportacaoBlocoI.ExcelServiceBlocoI(null, new GaldeZa.DI.Excel.ImportadorDeExcel()).ImportarPlanilhaAsync(execucao.Pasta)).Result;
                var servico = new GaldeZa.DI.PisCofins.Settings.ImportacaoBlocoI.TabelasBlocoIService(GaldeZa.Ecf.UI.AppExtentions.Resolve<GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Configuracoes.BlocoI.ITodasAsReceitasBlocoI>(execucao));
                servico.ImportarPlanilha(tabelas);
                return string.Join(Environment.NewLine, servico.ObterTodasReceitas().Select(r => $"{r.Codigo} {r.Descricao} ({r.Registro}, campo {r.NumeroCampo})"));
            }),
            // Ajustes M220/M620 (planilha): as folhas "M220" e "M620" da planilha da pasta, sobre o primeiro M210 e o primeiro M610 da escrituração da EFD Contribuições do período.
            new Tarefa("Ajustes M220/M620 (planilha)", execucao =>
            {
                var (servico, escrituracao) = EscrituracaoContribuicoes(execucao);
                var excel = new GaldeZa.DI.PisCofins.Settings.ImportacaoBlocoM.ExcelServiceBlocoM(null, new GaldeZa.DI.Excel.ImportadorDeExcel());
                var tabelas = Task.Run(() => excel.ImportarPlanilhaAsync(execucao.Pasta)).Result;
                var m210 = servico.ObterRegistrosM200(escrituracao).SelectMany(m => m.M210List).First();
                var m610 = servico.ObterRegistrosM600(escrituracao).SelectMany(m => m.M610List).First();
                var m220 = tabelas.Where(t => t.TableName == "M220").SelectMany(t => excel.MapearM220(t, escrituracao.EntidadeId, escrituracao.DataFinal, m210.Id, m210.CodigoContribSocial, out _)).ToList();
                var m620 = tabelas.Where(t => t.TableName == "M620").SelectMany(t => excel.MapearM620(t, escrituracao.EntidadeId, escrituracao.DataFinal, m610.Id, m610.CodigoContribSocial, out _)).ToList();
                GaldeZa.DI.DBTaxOne.SaveLines(m220);
                GaldeZa.DI.DBTaxOne.SaveLines(m620);
                return $"M220 gravados: {m220.Count}, valor {m220.Sum(m => m.ValorAjuste):N2}; M620 gravados: {m620.Count}, valor {m620.Sum(m => m.ValorAjuste):N2}";
            }),
            // Contribuição diferida M230/M630 (planilha): as folhas PisCofinsM230 e PisCofinsM630 da planilha da pasta, sobre o primeiro M210 e o primeiro M610 da escrituração do período.
            new Tarefa("Contribuição diferida M230/M630 (planilha)", execucao =>
            {
                var (servico, escrituracao) = EscrituracaoContribuicoes(execucao);
                var importador = new GaldeZa.DI.Excel.ImportadorDeExcel();
                var m230 = new GaldeZa.DI.PisCofins.Settings.Servicos.RegistroM230ContribuicoesServico();
                var m210 = m230.ObterRegistrosM200(escrituracao).SelectMany(m => m.M210List).First();
                m230.SalvarPorPlanilha(Task.Run(() => new GaldeZa.DI.PisCofins.Excel.ExcelServiceRegistroM230Contrib(null, importador).ImportarPlanilhaAsync(execucao.Pasta)).Result, m210, escrituracao);
                var m630 = new GaldeZa.DI.PisCofins.Settings.Servicos.RegistroM630ContribuicoesServico();
                var m610 = m630.ObterRegistrosM600(escrituracao).SelectMany(m => m.M610List).First();
                m630.SalvarPorPlanilha(Task.Run(() => new GaldeZa.DI.PisCofins.Excel.ExcelServiceRegistroM630Contrib(null, importador).ImportarPlanilhaAsync(execucao.Pasta)).Result, m610, escrituracao);
                m210.LoadListM230();
                m610.LoadListM630();
                return $"M230 do M210 {m210.CodigoContribSocial}: {m210.M230List.Count}; M630 do M610 {m610.CodigoContribSocial}: {m610.M630List.Count}";
            }),
            // Atividades e códigos de receita da contribuição previdenciária (planilha): as linhas da planilha da pasta, a partir da 3ª, gravadas; mostra as gravadas.
            new Tarefa("Atividades e códigos de receita (planilha)", execucao =>
            {
                var servico = new GaldeZa.DI.PisCofins.Settings.AtividadeContribuicaoReceitaLayoutService();
                var codigos = servico.ReadFromExcelFile(execucao.Pasta);
                servico.SaveExcelImportedByTableCodAtivCodReceitaBruta(codigos);
                return string.Join(Environment.NewLine, codigos.Select(c => $"{c.Codigo} {c.Ncm} {c.Aliquota:N2} {c.DataInicio:dd/MM/yyyy}-{c.DataFim:dd/MM/yyyy}"));
            }),
            // Relatório da apuração PIS/COFINS: a base da apuração, o M200/M600 e os créditos da escrituração do período, exportados em PDF na pasta.
            new Tarefa("Relatório da apuração PIS/COFINS", execucao =>
            {
                var (servico, escrituracao) = EscrituracaoContribuicoes(execucao);
                var pdf = System.IO.Path.Combine(execucao.Pasta, "ApuracaoPisCofins.pdf");
                new GaldeZa.DI.EFDContribuicoes.Relatorios.ApuracaoPisCofins.RelatorioAPuracaoPisCofinsServico().GerarPdf(servico.ObterApuracaoPisCofinsContrib(escrituracao), escrituracao, pdf);
                return pdf;
            }),
            // Provisão PIS/COFINS: as notas de entrada da provisão do PIS e da COFINS apurados na escrituração do período, na empresa do SAP Business One da entidade.
            new Tarefa("Provisão PIS/COFINS", execucao =>
            {
                var (servico, escrituracao) = EscrituracaoContribuicoes(execucao);
                var provisao = new GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao.ConfiguracaoProvisaoContabilizacaoPISCOFINSServico();
                if (provisao.ExisteAlgumaNotaEntradaNoPeriodo(escrituracao))
                    throw new InvalidOperationException("Foram geradas notas de entrada nesse período. Cancele-as antes de realizar outra provisão.");
                provisao.GerarProvisionamentoPISCOFINS(escrituracao, EmpresaDoSap(escrituracao.EntidadeId));
                return string.Join(Environment.NewLine, provisao.ObterHistoricoNotasEntradaPorApuracao(escrituracao).Select(h => $"Nota de entrada {h.DocEntry}: {h.Valor:N2}"));
            }),
            // Contabilização PIS/COFINS: os lançamentos do M205/M605 pelos cenários, do F100 e do F120 da escrituração do período, na empresa do SAP Business One da entidade.
            new Tarefa("Contabilização PIS/COFINS (M205/M605, F100, F120)", execucao =>
            {
                var (servico, escrituracao) = EscrituracaoContribuicoes(execucao);
                var contabilizacao = new GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao.ConfiguracaoProvisaoContabilizacaoPISCOFINSServico();
                if (Enum.GetValues(typeof(GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao.TipoContabilizacaoEnum)).Cast<int>().Any(tipo => contabilizacao.ExisteAlgumLCMGeradoNoPeriodo(escrituracao, tipo)))
                    throw new InvalidOperationException("Foram gerados LCM's nesse periodo. Cancele eles antes de realizar outra contabilização.");
                var empresa = EmpresaDoSap(escrituracao.EntidadeId);
                contabilizacao.GerarContabilizacaoM205_M605(escrituracao, empresa, GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao.TipoContabilizacaoEnum.ContabilizacaoPISCOFINS);
                contabilizacao.GerarContabilizacaoF100(escrituracao, empresa, GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao.TipoContabilizacaoEnum.ContabilizacaoF100);
                contabilizacao.GerarContabilizacaoF120(escrituracao, empresa);
                return string.Join(Environment.NewLine, Enum.GetValues(typeof(GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao.TipoContabilizacaoEnum)).Cast<int>()
                    .SelectMany(tipo => contabilizacao.ObterHistoricoLCMPorApuracao(escrituracao, tipo)).Select(h => $"LCM {h.TransId}: PIS {h.ValorPIS:N2}, COFINS {h.ValorCOFINS:N2}"));
            }),
            // DAC (AL): o ParametroDac da entidade e das datas escolhidas, com a finalidade original e a periodicidade mensal que ele tem por padrão; o DacArquivo carrega o movimento e a apuração.
            new Tarefa("DAC (AL)", execucao => new GaldeZa.DI.DAC.Settings.DacArquivo(new GaldeZa.DI.DAC.Settings.ParametroDac { EntidadeId = int.Parse(execucao.Entidade), DataInicio = execucao.Inicio, DataFinal = execucao.Fim })
                .CreateFile(execucao.Pasta, Documento(execucao))),
            // Ressarcimento ICMS-ST ADRC-ST (cálculo): o ressarcimento (RessarcimentoIcmsADRCST) da entidade que cobre as datas escolhidas, calculado pelo RessarcimentoICMSADRCSTServico e gravado fechado; mostra o que ficou gravado.
            new Tarefa("Ressarcimento ICMS-ST ADRC-ST (cálculo)", execucao =>
            {
                var servico = new GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoICMSADRCSTServico();
                var ressarcimento = servico.CarregarRessarcimento(RessarcimentoAdrcSt(execucao));
                servico.Salvar(ressarcimento);
                var gravado = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoIcmsADRCST>(ressarcimento.ID);
                return $"Ressarcimento ADRC-ST {gravado.ID} ({gravado.RessarcimentoStStatusEnum}): {gravado.RessarcimentoEntradas.Count} entrada(s), {gravado.RessarcimentoSaidas.Count} saída(s), "
                    + $"{gravado.RessarcimentoDevolucoesEntradas.Count} devolução(ões) de entrada, {gravado.RessarcimentoDevolucoesSaidas.Count} devolução(ões) de saída";
            }),
            // Ressarcimento ICMS-ST ADRC-ST (arquivo): o ressarcimento da entidade que cobre as datas escolhidas, com o que o cálculo gravou, escrito pelo RessarcimentoADRCSTArquivo.
            new Tarefa("Ressarcimento ICMS-ST ADRC-ST (arquivo)", execucao =>
            {
                var ressarcimento = RessarcimentoAdrcSt(execucao);
                return new GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTArquivo(new GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoADRCSTStore
                {
                    EntidadeId = ressarcimento.EntidadeId, DataInicio = ressarcimento.DataInicial, DataFinal = ressarcimento.DataFinal, RessarcimentoADRCSTId = ressarcimento.ID,
                    Finalidade = ressarcimento.ressarcimentoStFinalidadeEnum, RessarcimentoIcmsADRCST = ressarcimento
                }, ressarcimento).CreateFile(execucao.Pasta, Documento(execucao));
            }),
            // Ressarcimento ICMS-ST: o ressarcimento (RessarcimentoIcmsSt) da entidade que cobre as datas escolhidas, calculado pelo RessarcimentoService, fechado e gravado; mostra o que ficou gravado.
            new Tarefa("Ressarcimento ICMS-ST (cálculo)", execucao =>
            {
                var servico = new GaldeZa.DI.RessarcimentoSt.RessarcimentoService();
                var ressarcimento = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.RessarcimentoSt.RessarcimentoIcmsSt>(new KeyValuePair<string, object>(GaldeZa.DI.RessarcimentoSt.RessarcimentoIcmsSt.FieldsName.EntidadeId, int.Parse(execucao.Entidade)))
                    .First(r => r.DataInicial <= execucao.Fim && r.DataFinal >= execucao.Inicio);
                servico.Save(servico.CalcularRessarcimentoSt(ressarcimento));
                var gravado = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.RessarcimentoSt.RessarcimentoIcmsSt>(ressarcimento.ID);
                return $"Ressarcimento ICMS-ST {gravado.ID} ({gravado.RessarcimentoStStatusEnum}): {gravado.RessarcimentoIcmsStEntradasList.Count} entrada(s), {gravado.RessarcimentoIcmsStSaidasList.Count} saída(s), "
                    + $"a ressarcir {gravado.TotalRessarcimento:N2} (ICMS {gravado.TotalRessarcimentoICMS:N2}), saldo {gravado.SaldoRessarcimento:N2} (ICMS {gravado.SaldoRessarcimentoICMS:N2})";
            }),
            // GIA-RJ: a configuração da GIA-RJ (GiaRjSetting) da entidade que cobre as datas escolhidas, escrita pelo GiaRjArquivo com o store que lê o movimento e a apuração.
            new Tarefa("GIA-RJ", execucao =>
            {
                var gia = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.GIA.GiaRJ.Settings.GiaRjSetting>(new KeyValuePair<string, object>(GaldeZa.DI.GIA.GiaRJ.Settings.GiaRjSetting.FieldsName.EntidadeId, int.Parse(execucao.Entidade)))
                    .First(g => g.DataInicial <= execucao.Fim && g.DataFinal >= execucao.Inicio);
                return new GaldeZa.DI.GIA.GiaRJ.Settings.GiaRjArquivo(new GaldeZa.DI.GIA.GiaRJ.Settings.StoreGiaRj { EntidadeId = gia.EntidadeId, DataInicio = gia.DataInicial, DataFinal = gia.DataFinal })
                    .CreateFile(execucao.Pasta, Documento(execucao));
            }),
            // DCTF, suspensões (planilha): a pasta nomeia a planilha com as folhas "Lista de Suspensões" e "Lista de Débitos Suspensos"; o repositório do processo grava as
            // suspensões com os seus débitos para a declaração da entidade que cobre as datas escolhidas; voltam do banco as suspensões da entidade.
            new Tarefa("DCTF - suspensões (planilha)", execucao =>
            {
                var entidade = Entidade(execucao);
                var dctf = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DCTF.Settings.DeclaracaoDebitoCreditoSetting>(new KeyValuePair<string, object>(GaldeZa.DI.DCTF.Settings.DeclaracaoDebitoCreditoSetting.FieldsName.EntidadeId, entidade.ID)).First(d => d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                var repositorio = new GaldeZa.DI.DCTF.Repositorio.DadosDoProcessoRepository();
                repositorio.ImportarPlanilha(new GaldeZa.DI.Excel.ImportadorDeExcel().LeituraDeArquivoExcel(execucao.Pasta), dctf.Id);
                return string.Join(Environment.NewLine, GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DCTF.Settings.ListaSuspensoes>(new KeyValuePair<string, object>(GaldeZa.DI.DCTF.Settings.ListaSuspensoes.FieldsName.EntidadeId, entidade.ID))
                    .Select(l => $"Suspensão {l.Id} do débito {l.DebitoId}, processo {l.NumeroProcesso}: {string.Join(", ", repositorio.GetListaDebitosSuspensosByListaSuspensaoId(l.Id).Select(d => d.ValorSuspenso.ToString("N2")))}"));
            }),
            // E-mail da entidade (SMTP): o e-mail de teste do serviço de envio, pelo servidor, a porta, a conta e o TLS do cadastro da entidade, ao endereço de e-mail dela (e à cópia cadastrada).
            new Tarefa("E-mail de teste da entidade (SMTP)", execucao =>
            {
                var entidade = Entidade(execucao);
                new GaldeZa.DI.Entidades.SendMailService().SendTest(entidade, entidade.EmailSMTPEmail);
                return $"E-mail de teste enviado por {entidade.EnderecoSMTPEmail}:{entidade.PortaSMTPEmail} de {entidade.EmailSMTPEmail} para {entidade.EmailSMTPEmail}" + (string.IsNullOrWhiteSpace(entidade.EnviarCopiaEmail) ? "." : $", com cópia para {entidade.EnviarCopiaEmail}.");
            }),
            // BACEN, demonstrações financeiras: a apuração do BACEN da entidade que cobre as datas escolhidas, com as suas demonstrações; a DRE, a DRA, a DMPL, a DFC, o balanço
            // patrimonial (ativo e passivo pela natureza da conta) e o seu resumo em PDF, que os serviços dos relatórios gravam na pasta temporária, vão para a pasta.
            new Tarefa("BACEN - demonstrações financeiras (PDF)", execucao =>
            {
                var apuracao = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.BACEN.Dominio.BacenApuracao>(new KeyValuePair<string, object>(GaldeZa.DI.BACEN.Dominio.BacenApuracao.FieldsName.EntidadeId, int.Parse(execucao.Entidade))).First(a => a.DataInicial <= execucao.Fim && a.DataFinal >= execucao.Inicio);
                var pdfs = new Dictionary<string, Func<string>>
                {
                    ["DRE"] = () => new GaldeZa.DI.BACEN.Repositorio.Relatorio.RelatorioDemonstracaoResultadoServico().CriarRelatorioTemporario(apuracao),
                    ["DRA"] = () => new GaldeZa.DI.BACEN.Repositorio.Relatorio.RelatorioDemonstracaoResultadoAbrangenteServico().CriarRelatorioTemporario(apuracao),
                    ["DMPL"] = () => new GaldeZa.DI.BACEN.Repositorio.Relatorio.RelatorioDemostracaoDasMutacoesDoPatrimonioServico().CriarRelatorioTemporario(apuracao),
                    ["DFC"] = () => new GaldeZa.DI.BACEN.Repositorio.Relatorio.RelatorioDemonstracaoDoFluxoDeCaixaServico().CriarRelatorioTemporario(apuracao),
                };
                var arquivos = pdfs.Select(pdf =>
                {
                    var arquivo = System.IO.Path.Combine(execucao.Pasta, $"{pdf.Key}_{apuracao.Id}.pdf");
                    System.IO.File.Copy(pdf.Value(), arquivo, true);
                    return arquivo;
                }).ToList();
                arquivos.Add(System.IO.Path.Combine(execucao.Pasta, $"BalancoPatrimonial_{apuracao.Id}.pdf"));
                System.IO.File.WriteAllBytes(arquivos.Last(), new GaldeZa.DI.BACEN.Repositorio.Relatorio.RelatorioBalancoPatrimonialServico().CriarRelatorioTemporario(apuracao));
                arquivos.Add(System.IO.Path.Combine(execucao.Pasta, $"ResumoBalancoPatrimonial_{apuracao.Id}.pdf"));
                System.IO.File.WriteAllBytes(arquivos.Last(), new GaldeZa.DI.BACEN.Repositorio.Relatorio.ResumoBalancoPatrimonialServico().CriarRelatorioTemporario(apuracao));
                return string.Join(Environment.NewLine, arquivos);
            }),
            // Dmed, importação: o período da Dmed da entidade que cobre as datas escolhidas, com os seus filtros (notas 55 e 99 autorizadas, filiais, data de pagamento); os movimentos
            // que o serviço de importação lê das notas de saída do SAP Business One substituem os do período e voltam do banco.
            new Tarefa("Dmed - importação dos movimentos", execucao =>
            {
                var entidade = Entidade(execucao);
                var periodo = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.Dmed.DmedPeriodo>(new KeyValuePair<string, object>(GaldeZa.DI.Dmed.DmedPeriodo.FieldsName.EntidadeId, entidade.ID)).First(p => p.DataInicio <= execucao.Fim && p.DataFim >= execucao.Inicio);
                var movimentos = new GaldeZa.DI.Dmed.DmedImportService().Import(entidade.ID, periodo.DataInicio, periodo.DataFim, periodo.FiltrarPorNotasDeSaida55e99Autorizadas, periodo.ConsiderarFiliais, periodo.FiltrarNotasDeSaidaPorDataDePagamento);
                periodo.DmedMovimentos.ForEach(m => m.Remove());
                movimentos.ForEach(m => m.DmedPeriodoId = periodo.Id);
                GaldeZa.DI.DBTaxOne.SaveLines(movimentos);
                periodo.LoadDmedMovimento();
                return string.Join(Environment.NewLine, periodo.DmedMovimentos.Select(m => $"Nota {m.DocEntry}: {m.Nome} ({m.Cpf}) {m.ValorPago:N2}"));
            }),
            // Dmed, movimentos por CPF (Excel): os movimentos gravados do período da Dmed da entidade que cobre as datas escolhidas, agrupados pelo CPF com o total pago de cada um,
            // pelo exportador da biblioteca, numa planilha na pasta.
            new Tarefa("Dmed - movimentos por CPF (Excel)", execucao =>
            {
                var periodo = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.Dmed.DmedPeriodo>(new KeyValuePair<string, object>(GaldeZa.DI.Dmed.DmedPeriodo.FieldsName.EntidadeId, int.Parse(execucao.Entidade))).First(p => p.DataInicio <= execucao.Fim && p.DataFim >= execucao.Inicio);
                var arquivo = System.IO.Path.Combine(execucao.Pasta, $"Dmed_{periodo.Id}");
                new GaldeZa.DI.Helpers.ExportadorDeExcelComProgressBar<GaldeZa.DI.Dmed.DmedMovimento>().ExportarExcel(new GaldeZa.DI.Helpers.ParametrosExcel<GaldeZa.DI.Dmed.DmedMovimento>
                {
                    FilePath = arquivo,
                    NomeArquivo = "Dmed",
                    Grupos = periodo.DmedMovimentos.GroupBy(m => m.Cpf).ToList(),
                    Colunas = new[] { GaldeZa.DI.Dmed.DmedMovimento.FieldsName.Cpf, GaldeZa.DI.Dmed.DmedMovimento.FieldsName.Nome, GaldeZa.DI.Dmed.DmedMovimento.FieldsName.ValorPago, GaldeZa.DI.Dmed.DmedMovimento.FieldsName.DocEntry }
                        .ToDictionary(c => c, c => typeof(GaldeZa.DI.Dmed.DmedMovimento.FieldsDescription).GetField(c).GetValue(null).ToString())
                });
                return arquivo + ".xlsx";
            }),
            // BACEN CADOC 4111: o CADOC 4111 da entidade que cobre as datas escolhidas; o serviço troca os saldos diários pelo movimento de cada dia do SAP Business One nas contas
            // do plano COSIF dele (as contas sem movimento com zero) e os grava; voltam do banco os saldos de cada dia.
            new Tarefa("BACEN CADOC 4111 - saldos contábeis diários", execucao =>
            {
                var servico = new GaldeZa.DI.CADOC4111.Repositorio.Cadoc4111Servico();
                var cadoc = servico.ObterPor(int.Parse(execucao.Entidade)).First(c => c.DataInicial <= execucao.Fim && c.DataFinal >= execucao.Inicio);
                servico.DefinirMovimentacoesContabeis(cadoc);
                cadoc.StateRecord = Obberel.DI.eState.Edit;
                servico.SalvarCadoc4111(cadoc);
                return string.Join(Environment.NewLine, GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.CADOC4111.Dominio.SaldoContabilDiario>(new KeyValuePair<string, object>(GaldeZa.DI.CADOC4111.Dominio.SaldoContabilDiario.FieldsName.Cadoc4111Id, cadoc.Id))
                    .OrderBy(d => d.DataLanc).ThenBy(d => d.Ordem).Select(d => $"{d.DataLanc:dd/MM/yyyy} {d.CodigoContaContabil} ({d.CodigoContaCosif}) {d.TipoConta} {d.ValorTotalConta:N2}"));
            }),
            // BACEN CADOC 4111, saldos (planilha): a pasta nomeia a planilha; os saldos que o serviço lê entram, no dia da data inicial, no CADOC 4111 da entidade que cobre as datas
            // escolhidas, que é gravado; voltam do banco os saldos desse dia.
            new Tarefa("BACEN CADOC 4111 - saldos (planilha)", execucao =>
            {
                var servico = new GaldeZa.DI.CADOC4111.Repositorio.Cadoc4111Servico();
                var cadoc = servico.ObterPor(int.Parse(execucao.Entidade)).First(c => c.DataInicial <= execucao.Fim && c.DataFinal >= execucao.Inicio);
                servico.ImportarArquivoExcel(execucao.Pasta, cadoc, execucao.Inicio.Date);
                cadoc.StateRecord = Obberel.DI.eState.Edit;
                servico.SalvarCadoc4111(cadoc);
                return string.Join(Environment.NewLine, GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.CADOC4111.Dominio.SaldoContabilDiario>(new KeyValuePair<string, object>(GaldeZa.DI.CADOC4111.Dominio.SaldoContabilDiario.FieldsName.Cadoc4111Id, cadoc.Id))
                    .Where(d => d.DataLanc == execucao.Inicio.Date).OrderBy(d => d.Ordem).Select(d => $"{d.Ordem} {d.CodigoContaContabil} ({d.CodigoContaCosif}) {d.TipoConta} {d.ValorTotalConta:N2}"));
            }),
            // BACEN, plano COSIF padrão (planilha): a pasta nomeia a planilha (folha PlanoContasCosifPadrao); as contas que o serviço lê entram no período do plano COSIF da entidade
            // em vigor na data final, que é gravado; voltam do banco as contas do período.
            new Tarefa("BACEN - plano COSIF padrão (planilha)", execucao =>
            {
                var servico = new GaldeZa.DI.BACEN.Repositorio.PlanoContasCosifPadraoServico();
                var periodo = PeriodoDoPlanoCosif(servico.ObterPeriodosPor(int.Parse(execucao.Entidade)), execucao);
                servico.SalvarPlanoContasPorPlanilha(Task.Run(() => new GaldeZa.DI.BACEN.Dominio.Excel.ExcelServicePlanoContasCosif(new GaldeZa.DI.Excel.ExportadorParaExcel(), new GaldeZa.DI.Excel.ImportadorDeExcel()).ImportarPlanilhaAsync(execucao.Pasta)).Result, periodo);
                periodo.StateRecord = Obberel.DI.eState.Edit;
                servico.SalvarPlanoContasCosifPeriodo(periodo);
                return string.Join(Environment.NewLine, servico.ObterPor(periodo.Id).Select(c => $"{c.ContaContabil} {c.DescricaoContaContabil} (nível {c.Nivel}, pai {c.ContaPai})"));
            }),
            // BACEN, vínculos do plano COSIF com o plano de contas do SAP (planilha): a pasta nomeia a planilha (folha VinculosPlanoContas); os vínculos que o serviço lê entram nas
            // contas do período do plano COSIF da entidade em vigor na data final, que são gravadas; voltam do banco os vínculos de cada conta.
            new Tarefa("BACEN - vínculos do plano COSIF (planilha)", execucao =>
            {
                var servico = new GaldeZa.DI.BACEN.Repositorio.MapeamentoPlanoContasServico();
                var periodo = PeriodoDoPlanoCosif(servico.ObterPeriodosPor(int.Parse(execucao.Entidade)), execucao);
                servico.SalvarVinculosPorPlanilha(Task.Run(() => new GaldeZa.DI.BACEN.Dominio.Excel.ExcelServiceMapeamentoPlanoContas(new GaldeZa.DI.Excel.ExportadorParaExcel(), new GaldeZa.DI.Excel.ImportadorDeExcel()).ImportarPlanilhaAsync(execucao.Pasta)).Result, periodo);
                periodo.PlanosContasCosifPadrao.ForEach(c => c.StateRecord = Obberel.DI.eState.Edit);
                periodo.StateRecord = Obberel.DI.eState.Edit;
                GaldeZa.DI.DBTaxOne.Save(periodo);
                return string.Join(Environment.NewLine, servico.ObterPor(periodo.Id).Where(c => c.VinculosContas.Any()).Select(c => $"{c.ContaContabil}: {string.Join(", ", c.VinculosContas.Select(v => v.ContaSAPCodigo))}"));
            }),
            // Provisionamento de impostos retidos: para cada imposto retido com provisionamento configurado na entidade, as linhas dos lançamentos das notas de entrada
            // do período nas contas do imposto, agrupadas como o imposto manda, viram a nota de provisão no SAP Business One; a saída lê de volta o histórico gravado.
            new Tarefa("Provisionamento de impostos retidos", execucao =>
            {
                var entidade = Entidade(execucao);
                var configuracoes = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.ProvisioningWts.ProvisioningWt>(new KeyValuePair<string, object>(GaldeZa.DI.ProvisioningWts.ProvisioningWt.FieldsName.EntityId, entidade.ID));
                foreach (var imposto in configuracoes.Select(c => c.TaxTypeId).Distinct().Select(id => GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.ProvisioningWts.WtType>(id)))
                {
                    var lancamentos = new GaldeZa.DI.ProvisioningWts.ProvisioningWtQuery().GetData(entidade.ID, imposto.Id, execucao.Inicio, execucao.Fim).Select(l => new GaldeZa.DI.ProvisioningWts.ProvisioningJournalEntry
                    {
                        TransId = l.TransId, TransLineId = l.TransLineId, CardCode = l.CardCode, Account = l.Account, LineMemo = l.LineMemo, RefDate = l.RefDate, Credit = l.Credit, Debit = l.Debit,
                        Saldo = l.Saldo, OcrCode = l.ProfitCode, OcrCode2 = l.OcrCode2, OcrCode3 = l.OcrCode3, OcrCode4 = l.OcrCode4, OcrCode5 = l.OcrCode5, TaxTypeId = imposto.Id
                    }).ToList();
                    if (lancamentos.Count == 0) continue;
                    foreach (var provisionamento in new GaldeZa.DI.ProvisioningWts.ProvisionamentoServicos().Agrupar(lancamentos, configuracoes, imposto))
                    {
                        var sbo = new GaldeZa.DI.ProvisioningWts.ProvisioningSbo(provisionamento);
                        var documento = sbo.GetDocument();
                        sbo.Add(new GaldeZa.DI.ProvisioningWts.ProvisionamentoAuxiliar
                        {
                            ProvisioningSbo = sbo, DocProvisionamento = new GaldeZa.DI.ProvisioningWts.DocProvisionamento(documento), ProvisioningWt = provisionamento, Linhas = documento.Lines, WtType = imposto
                        });
                    }
                }
                return HistoricoDoProvisionamento(entidade);
            }),
            // Provisionamento de impostos retidos – cancelamento: as notas de provisão ainda não canceladas dos lançamentos do período, de cada imposto retido configurado na
            // entidade, como o histórico as lista (ProvisioningWtDocQuery, pela data do lançamento), são canceladas no SAP Business One (o esboço, apagado) e marcadas no histórico.
            new Tarefa("Provisionamento de impostos retidos – cancelamento", execucao =>
            {
                var entidade = Entidade(execucao);
                var impostos = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.ProvisioningWts.ProvisioningWt>(new KeyValuePair<string, object>(GaldeZa.DI.ProvisioningWts.ProvisioningWt.FieldsName.EntityId, entidade.ID)).Select(c => c.TaxTypeId).Distinct();
                var notas = impostos.SelectMany(imposto => new GaldeZa.DI.ProvisioningWts.ProvisioningWtDocQuery().GetData(entidade.ID, imposto, execucao.Inicio, execucao.Fim, 1).Rows.Cast<System.Data.DataRow>())
                    .Where(nota => Convert.ToString(nota["CANCELED"]) != "Y").Select(nota => (DocEntry: Convert.ToInt32(nota["DocEntry"]), Esboco: Convert.ToInt32(nota["IsDraft"]) == 1)).Distinct().ToList();
                foreach (var nota in notas)
                    new GaldeZa.DI.ProvisioningWts.ProvisioningCancel(entidade, nota.DocEntry, nota.Esboco).CancelSboDocument();
                return HistoricoDoProvisionamento(entidade);
            }),
            // DOT-ES: a declaração da DOT (DeclaracaoDotES) da entidade que cobre as datas escolhidas; o ServicoDotES grava os quadros e os detalhamentos do movimento,
            // e o GeradorXMLDotEs escreve o XML na pasta.
            new Tarefa("DOT-ES", execucao =>
            {
                var declaracao = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DotES.Dominio.Configuracoes.DeclaracaoDotES>(new KeyValuePair<string, object>(GaldeZa.DI.DotES.Dominio.Configuracoes.DeclaracaoDotES.FieldsName.EntidadeId, int.Parse(execucao.Entidade)))
                    .First(d => d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                var inicio = DateTime.Now.AddSeconds(-1);
                new GaldeZa.DI.DotES.Infra.ServicoDotES(declaracao).CarregarRegistros();
                GaldeZa.DI.DotES.Arquivo.GeradorXMLDotEs.Escrever(GaldeZa.DI.DotES.Arquivo.GeradorXMLDotEs.ObterXmlDotEs(declaracao,
                    GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.DotES.Dominio.Quadros.QuadroA>(declaracao.QuadroAId), GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.DotES.Dominio.Quadros.QuadroBCD>(declaracao.QuadroBCDId), Entidade(execucao).IE), execucao.Pasta);
                return ArquivosGravados(execucao.Pasta, "arquivo_dot_es_", inicio).Last();
            }),
            // Ressarcimento ICMS CAT 42: o ressarcimento (RessarcimentoIcmsCat42) da entidade que cobre as datas escolhidas, calculado pelo RessarcimentoICMSCat42Service e gravado fechado; mostra o que ficou gravado.
            new Tarefa("Ressarcimento ICMS CAT 42 (cálculo)", execucao =>
            {
                var servico = new GaldeZa.DI.RessarcimentoICMSCat42.RessarcimentoICMSCat42Service();
                var ressarcimento = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.RessarcimentoICMSCat42.RessarcimentoIcmsCat42>(new KeyValuePair<string, object>(GaldeZa.DI.RessarcimentoICMSCat42.RessarcimentoIcmsCat42.FieldsName.EntidadeId, int.Parse(execucao.Entidade)))
                    .First(r => r.DataInicial <= execucao.Fim && r.DataFinal >= execucao.Inicio);
                servico.Save(servico.CalcularRessarcimentoCat42(ressarcimento));
                var gravado = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.RessarcimentoICMSCat42.RessarcimentoIcmsCat42>(ressarcimento.ID);
                return $"Ressarcimento CAT 42 {gravado.ID} ({gravado.RessarcimentoStStatusEnum}): {gravado.RessarcimentoIcmsCat42DocumentoFiscalList.Count} documento(s), {gravado.RessarcimentoIcmsCat42RegistroSaldosList.Count} saldo(s), "
                    + $"ressarcimento {gravado.TotalRessarcimento:N2}, complemento {gravado.TotalComplemento:N2}, ICMS da operação própria {gravado.TotalICMSOperacao:N2}";
            }),
            // Portaria CAT 17/99: a configuração (Cat1799Setting) da entidade que cobre as datas escolhidas, escrita pelo Cat1799Arquivo com o store que lê o movimento,
            // os saldos iniciais do inventário e as reduções Z.
            new Tarefa("Portaria CAT 17/99", execucao =>
            {
                var setting = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.Cat1799.Cat1799Setting>(new KeyValuePair<string, object>(GaldeZa.DI.Cat1799.Cat1799Setting.FieldsName.EntidadeId, int.Parse(execucao.Entidade)))
                    .First(c => c.DataInicial <= execucao.Fim && c.DataFinal >= execucao.Inicio);
                return new GaldeZa.DI.Cat1799.Cat1799Arquivo(new GaldeZa.DI.Cat1799.Cat1799Store { EntidadeId = setting.EntidadeId, DataInicio = setting.DataInicial, DataFinal = setting.DataFinal })
                    .CreateFile(execucao.Pasta, Documento(execucao));
            }),
            // FCI, importação do retorno: a pasta nomeia o arquivo de retorno da FCI, lido pelo FciImportService; a FciService copia o hash, as datas e os códigos FCI
            // para o último arquivo da FCI da entidade criado até a data final, como a tarefa da FCI o acha, e ele é gravado; voltam do banco os itens com o seu código FCI.
            new Tarefa("FCI: importação do retorno", execucao =>
            {
                var arquivo = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.FCI.ArquivoFci>(new KeyValuePair<string, object>(GaldeZa.DI.FCI.ArquivoFci.FieldsName.EntidadeId, int.Parse(execucao.Entidade))).Where(a => a.DataCriacao <= execucao.Fim).OrderBy(a => a.DataCriacao).Last();
                new GaldeZa.DI.FCI.FciService().ProcessaRetornoArquivoFci(arquivo, new GaldeZa.DI.FCI.DataImport.FciImportService().GetFciReturnFile(execucao.Pasta));
                GaldeZa.DI.DBTaxOne.Save(arquivo);
                var gravado = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.FCI.ArquivoFci>(arquivo.Id);
                return $"Arquivo da FCI {gravado.Id} (hash {gravado.HashCode}, validado em {gravado.DataValidacao:dd/MM/yyyy}): " + string.Join(", ", gravado.Items.Select(i => $"{i.CodigoMercadoria} {i.CodigoFci}"));
            }),
            // Ressarcimento ICMS-ST (CSV): as entradas e as saídas que o cálculo gravou no ressarcimento da entidade que cobre as datas escolhidas, exportadas pelo RessarcimentoService
            // em dois CSV na pasta.
            new Tarefa("Ressarcimento ICMS-ST (CSV)", execucao =>
            {
                var servico = new GaldeZa.DI.RessarcimentoSt.RessarcimentoService();
                var ressarcimento = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.RessarcimentoSt.RessarcimentoIcmsSt>(new KeyValuePair<string, object>(GaldeZa.DI.RessarcimentoSt.RessarcimentoIcmsSt.FieldsName.EntidadeId, int.Parse(execucao.Entidade)))
                    .First(r => r.DataInicial <= execucao.Fim && r.DataFinal >= execucao.Inicio);
                var entradas = System.IO.Path.Combine(execucao.Pasta, $"RessarcimentoIcmsSt_{ressarcimento.ID}_Entradas.csv");
                var saidas = System.IO.Path.Combine(execucao.Pasta, $"RessarcimentoIcmsSt_{ressarcimento.ID}_Saidas.csv");
                servico.ExoprtToCsvEntradas(ressarcimento.RessarcimentoIcmsStEntradasList.Select(e => new GaldeZa.DI.RessarcimentoSt.RessarcimentoIcmsStEntradasFileHelpers(e)).ToList(), entradas);
                servico.ExoprtToCsvSaidas(ressarcimento.RessarcimentoIcmsStSaidasList.Select(e => new GaldeZa.DI.RessarcimentoSt.RessarcimentoIcmsStSaidasFileHelpers(e)).ToList(), saidas);
                return entradas + Environment.NewLine + saidas;
            }),
            // NFS-e, importação do bloco de Pré-NFS-e: a pasta nomeia o XML do bloco; a inscrição sequencial é a inscrição municipal da entidade (só os dígitos) e o
            // sequencial do bloco, o do cabeçalho do XML; o serviço grava o bloco e as suas notas para a configuração da NFS-e da entidade (SettingEntityEnv), e a janela as mostra, lidas de volta.
            new Tarefa("NFS-e: importação do bloco de Pré-NFS-e", execucao =>
            {
                var entidade = Entidade(execucao);
                var configuracao = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.Nfse.SettingEntityEnv>(new KeyValuePair<string, object>(GaldeZa.DI.Nfse.SettingEntityEnv.FieldsName.EntityId, entidade.ID)).First();
                GaldeZa.DI.Nfse.Bloco.Pre_NFS_E_XML xml;
                using (var arquivo = System.IO.File.OpenRead(execucao.Pasta))
                    xml = (GaldeZa.DI.Nfse.Bloco.Pre_NFS_E_XML)new System.Xml.Serialization.XmlSerializer(typeof(GaldeZa.DI.Nfse.Bloco.Pre_NFS_E_XML)).Deserialize(arquivo);
                var inscricao = new string((entidade.IM ?? "").Where(char.IsDigit).ToArray());
                var servico = new GaldeZa.DI.Nfse.Bloco.ServicoDeBloco();
                servico.ImportarBloco(inscricao, xml.cabecalho.Cab_Bloco_Pre_NFS_e, execucao.Pasta, configuracao);
                var bloco = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.Nfse.Bloco.Bloco>(new KeyValuePair<string, object>(GaldeZa.DI.Nfse.Bloco.Bloco.FieldsName.EntidadeId, entidade.ID),
                    new KeyValuePair<string, object>(GaldeZa.DI.Nfse.Bloco.Bloco.FieldsName.InscricaoSequencial, long.Parse(inscricao)),
                    new KeyValuePair<string, object>(GaldeZa.DI.Nfse.Bloco.Bloco.FieldsName.SequencialDoBloco, long.Parse(xml.cabecalho.Cab_Bloco_Pre_NFS_e))).Single();
                return $"Bloco {bloco.SequencialDoBloco} ({bloco.StatusIdEnum}): " + string.Join(", ", servico.ObterNotasPorBloco(bloco.Id).Rows.Cast<System.Data.DataRow>()
                    .Select(n => $"{n[GaldeZa.DI.Nfse.Bloco.BlocoNfse.FieldsName.SeqAprovado]} ({n[GaldeZa.DI.Nfse.Bloco.BlocoNfse.FieldsName.CodigoValidacao]})"));
            }),
            // DES de Vitória: a escrituração (DESVitoriaEscrituracao) da entidade que cobre as datas escolhidas; o serviço carrega os serviços tomados (as notas de entrada
            // pagas no período) e os prestados, e o arquivo escreve a declaração de cada um na pasta; a janela mostra os dois arquivos.
            new Tarefa("DES Vitória (ES)", execucao =>
            {
                var servico = new GaldeZa.DI.DES.DESVitoria.Infra.DESVitoriaServico();
                var escrituracao = servico.ObterEscrituracoesDESVitoria().First(d => d.EntidadeId == int.Parse(execucao.Entidade) && d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                servico.CarregarRegistrosEscrituracao(escrituracao);
                var arquivo = new GaldeZa.DI.DES.DESVitoria.Arquivo.Registros.EscrituracaoArquivoDESVitoria();
                return arquivo.GerarArquivoServicosTomados(execucao.Pasta, escrituracao) + Environment.NewLine + arquivo.GerarArquivoServicosPrestados(execucao.Pasta, escrituracao);
            }),
            // NFTS (São Paulo), lote: as notas de serviço tomado da entidade nas datas escolhidas, ainda sem lote, vão para um lote novo; o lote é processado no leiaute
            // escolhido na versão da NFTS (LayoutVersaoNfts) e escrito na pasta; a janela mostra o arquivo.
            new Tarefa("NFTS (São Paulo): lote", execucao =>
            {
                var entidadeId = int.Parse(execucao.Entidade);
                var servico = new GaldeZa.DI.NFTS.ServiceNfts();
                servico.FillLoteByRvs(entidadeId, servico.GetNotaServico(entidadeId, execucao.Inicio, execucao.Fim, null, DateTime.MinValue, DateTime.MinValue), null);
                var lote = servico.GetLoteOpened(entidadeId).OrderBy(l => l.Id).Last();
                var versao = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.NFTS.NftsSelectVersao>().First();
                var registros = servico.GetNfsByLote(lote.Id);
                if (versao.Versao == 1)
                    servico.ProcessarLote(lote, execucao.Pasta, registros, versao);
                else if (versao.Versao == 2)
                    servico.ProcessarLoteVersao24Layout001(lote, execucao.Pasta, registros, versao);
                else
                    servico.ProcessarLoteVersao28(lote, execucao.Pasta, registros, versao);
                return System.IO.Path.Combine(execucao.Pasta, lote.Name);
            }),
            // DES de Baixa Grande do Ribeiro: a configuração (DESBaixaGrandeRibeiroConfiguracao) da entidade que cobre as datas escolhidas; o serviço lê as notas de
            // serviço tomado do período e escreve o XML da declaração na pasta, que a janela mostra.
            new Tarefa("DES Baixa Grande do Ribeiro (PI)", execucao =>
            {
                var servico = new GaldeZa.DI.DES.DESBaixaGrandeDoRibeiro.Repositorio.DESBaixaGrandeDoRibeiroServico();
                var configuracao = servico.ObterTodasConfiguracoes().First(c => c.EntidadeId == int.Parse(execucao.Entidade) && c.DataInicial <= execucao.Fim && c.DataFinal >= execucao.Inicio);
                var desde = DateTime.Now.AddSeconds(-1);
                servico.GerarArquivoXML(configuracao, execucao.Pasta);
                return string.Join(Environment.NewLine, ArquivosGravados(execucao.Pasta, "DES_BAIXA_GRANDE_DO_RIBEIRO_", desde));
            }),
            // Declaração REST (Goiânia): a apuração da REST (RESTApuracao) da entidade que cobre as datas escolhidas; o serviço lê as notas de entrada de serviço (ISS)
            // pagas no período, grava os registros na apuração e escreve o arquivo na pasta, que a janela mostra.
            new Tarefa("Declaração REST", execucao =>
            {
                var desde = DateTime.Now.AddSeconds(-1);
                var apuracao = new GaldeZa.DI.DeclaracaoREST.Infra.RESTServico().ObterRESTApuracoesPorEntidade(int.Parse(execucao.Entidade)).First(a => a.DataInicial <= execucao.Fim && a.DataFinal >= execucao.Inicio);
                var servico = new GaldeZa.DI.DeclaracaoREST.Infra.RESTServico(apuracao);
                servico.CarregarRegistros();
                servico.GerarArquivo(execucao.Pasta);
                return string.Join(Environment.NewLine, ArquivosGravados(execucao.Pasta, "", desde));
            }),
            // Declaração REST, novo leiaute: a apuração (RESTNovoLayoutApuracao) da entidade que cobre as datas escolhidas, com o código do serviço contratado; o serviço
            // lê as notas de entrada de serviço (ISS) pagas no período, grava o cabeçalho e os detalhes na apuração e escreve o arquivo na pasta, que a janela mostra.
            new Tarefa("Declaração REST (novo leiaute)", execucao =>
            {
                var desde = DateTime.Now.AddSeconds(-1);
                var apuracao = new GaldeZa.DI.DeclaracaoREST.Infra.RESTNovoLayoutServico().ObterRESTNovoLayoutApuracoesPorEntidade(int.Parse(execucao.Entidade)).First(a => a.DataInicial <= execucao.Fim && a.DataFinal >= execucao.Inicio);
                var servico = new GaldeZa.DI.DeclaracaoREST.Infra.RESTNovoLayoutServico(apuracao);
                servico.CarregarRegistros();
                servico.GerarArquivo(execucao.Pasta);
                return string.Join(Environment.NewLine, ArquivosGravados(execucao.Pasta, "", desde));
            }),
            // DCIP (SC): o período da DCIP da entidade que começa nas datas; os créditos de DCIP da apuração da DIME (ajustes de outros créditos com a declaração),
            // com o tipo de crédito e o SAT da relação dos ajustes, vão ao registro 40, gravado na pasta.
            new Tarefa("DCIP (SC)", execucao =>
            {
                var store = StoreDime(execucao);
                store.LoadMovimento();
                var servico = new GaldeZa.DI.DCIP.Repositorio.DCIPServico();
                var informacoes = new GaldeZa.DI.DCIP.Dominio.DCIPInformacoesFiscais
                {
                    Entidade = Entidade(execucao),
                    DCIPPeriodo = servico.ObterDCIPPeriodoPorEntidade(store.EntidadeId).First(p => p.DataInicial >= execucao.Inicio && p.DataInicial <= execucao.Fim),
                    Registros40 = store.ObterCreditosAutorizacaoEspeciais(GaldeZa.DI.DIME.Settings.Dominio.TipoCreditoAutorizacaoEspecial.CreditoDCIP),
                    RelacaoAjusteDCIPOutrosCreditos = servico.ObterRelacaoAjusteDCIPOutrosCreditosPorEntidade(store.EntidadeId)
                };
                var texto = new GaldeZa.DI.Sped.StringBuilderSped(new System.Text.StringBuilder());
                new GaldeZa.DI.DCIP.Arquivo.Registros.Registro40(informacoes).Append(texto);
                var arquivo = System.IO.Path.Combine(execucao.Pasta, $"DCIP{informacoes.DCIPPeriodo.DataInicial:yyyyMM}.txt");
                System.IO.File.WriteAllText(arquivo, texto.ToString());
                return arquivo;
            }),
            // Apuração ICMS – ajustes da planilha: a pasta nomeia a planilha; cada linha vira um ajuste da apuração (com o código da Sefaz da UF, o tipo do imposto e a
            // operação), e os ajustes da entidade nas datas são lidos de volta.
            new Tarefa("Apuração ICMS – ajustes da apuração (planilha)", execucao =>
            {
                var movimento = GaldeZa.DI.DBTaxOne.CreateObject<GaldeZa.DI.ApuracaoAjustes.AjusteApuracaoMovimento>();
                new GaldeZa.DI.ApuracaoAjustes.AjusteApuracaoServicoImportacaoExcel().ImportarAjutesDeApuracaoExcel(execucao.Pasta, ref movimento);
                return string.Join(Environment.NewLine, GaldeZa.DI.DBTaxOne.CreateObject<GaldeZa.DI.ApuracaoAjustes.AjusteApuracaoMovimento>().GetByPeriod(int.Parse(execucao.Entidade), execucao.Inicio, execucao.Fim)
                    .Select(a => $"{a.DataDocumento:dd/MM/yyyy} {a.AjusteApuracao} {a.CodigoAjusteSefaz}: {a.Valor:0.00}, imposto {a.TipoImposto}, {a.IndicadorOperacaoEnum}"));
            }),
            // SPED Fiscal – Bloco K: importa do SAP o estoque escriturado, as ordens de produção e as desmontagens da entidade nas datas (a apuração do período aberta)
            // no período do Bloco K, e o estoque (K200) e a produção (K230/K250) gravados são lidos de volta.
            new Tarefa("SPED Fiscal – Bloco K (importação da produção)", execucao =>
            {
                var servico = new GaldeZa.DI.SpedFiscal.BlocoKImport.BlocoKImportService();
                servico.Import(int.Parse(execucao.Entidade), execucao.Inicio, execucao.Fim, false);
                var periodo = servico.GetBlocoKPeriodoOrNull(int.Parse(execucao.Entidade), execucao.Inicio, execucao.Fim);
                periodo.LoadEstoquesEscriturados();
                periodo.LoadItensProduzidos();
                periodo.LoadIndTerItensProduzidos();
                return string.Join(Environment.NewLine, periodo.EstoquesEscriturados.Select(k => $"K200 {k.CodigoItem}: {k.QuantidadeEstoque:0.000} ({k.IndicadorEstoqueEnum})")
                    .Append($"K230: {periodo.ItensProduzidos.Count} ordem(ns); K250: {periodo.IndTerItensProduzidos.Count} item(ns) industrializado(s) por terceiros"));
            }),
            // DIRF, importação: o período da DIRF da entidade que cobre as datas escolhidas, com o seu tipo de data; o serviço de importação lê o IR retido das notas de
            // entrada do SAP Business One (GetRetencaoDirf, na tabela RetencoesDirf) e a saída lista as retenções lidas de volta.
            new Tarefa("DIRF - importação das retenções", execucao =>
            {
                var entidade = Entidade(execucao);
                var periodo = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.Dirf.DirfPeriodo>(new KeyValuePair<string, object>(GaldeZa.DI.Dirf.DirfPeriodo.FieldsName.EntidadeId, entidade.ID)).First(p => p.DataInicio <= execucao.Fim && p.DataFim >= execucao.Inicio);
                return string.Join(Environment.NewLine, new GaldeZa.DI.Dirf.DirfImportService().Import(entidade.ID, periodo.DataInicio, periodo.DataFim, periodo.TipoData)
                    .Select(m => $"Nota {m.DocEntry}: {m.CardName} ({m.CNPJ ?? m.CPF}) receita {m.CodigoReceita} em {m.DtRetencao:dd/MM/yyyy}; base {m.BaseIr:N2}; IR {m.TotalIr:N2}"));
            }),
            // DCTF, importação dos movimentos: a declaração da entidade que cobre as datas escolhidas; o DctfStore importa, pela data do documento, os débitos dos tributos
            // retidos nas notas de entrada do SAP Business One (GetMovDCTF, na tabela DctfMovimento) e a saída lista os débitos lidos de volta.
            new Tarefa("DCTF - importação dos movimentos", execucao =>
            {
                var entidade = Entidade(execucao);
                var dctf = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DCTF.Settings.DeclaracaoDebitoCreditoSetting>(new KeyValuePair<string, object>(GaldeZa.DI.DCTF.Settings.DeclaracaoDebitoCreditoSetting.FieldsName.EntidadeId, entidade.ID)).First(d => d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                return string.Join(Environment.NewLine, new GaldeZa.DI.DCTF.Layout.DctfStore().ImportDctf(entidade.ID, GaldeZa.DI.Sped.Models.TipoDataReceitaCaixaEnum.DataDocumento, dctf.DataInicial, dctf.DataFinal)
                    .Select(m => $"Nota {m.DocEntry}: grupo {m.TipoRegistro}; receita {m.CodigoReceita}; período {m.PeriodoApuracao:dd/MM/yyyy}; vencimento {m.DataVencimento:dd/MM/yyyy}; débito {m.ValorDebitoApurado:N2}"));
            }),
            // BACEN, demonstrativo COSIF (planilha): a pasta nomeia a planilha (folha ContaDemonstrativoCosif); o demonstrativo COSIF da entidade em vigor na data final recebe as
            // contas lidas, no tipo que a lista de tipos traz primeiro (balanço patrimonial), com os vínculos às contas do seu período do plano COSIF; voltam do banco as contas.
            new Tarefa("BACEN - demonstrativo COSIF (planilha)", execucao =>
            {
                var servico = new GaldeZa.DI.BACEN.Repositorio.DemonstrativoCosifServico();
                var demonstrativo = servico.ObterDemonstrativosPor(int.Parse(execucao.Entidade)).Where(d => d.DataVigencia <= execucao.Fim).OrderByDescending(d => d.DataVigencia).First();
                servico.SalvarContasDemonstrativoPorPlanilha(Task.Run(() => new GaldeZa.DI.BACEN.Dominio.Excel.ExcelServiceDemonstrativoCosif(new GaldeZa.DI.Excel.ExportadorParaExcel(), new GaldeZa.DI.Excel.ImportadorDeExcel()).ImportarPlanilhaAsync(execucao.Pasta)).Result,
                    demonstrativo, GaldeZa.DI.BACEN.Dominio.TipoDemonstrativoCosifEnum.BALANCO_PATRIMONIAL);
                demonstrativo.StateRecord = Obberel.DI.eState.Edit;
                servico.SalvarDemonstrativo(demonstrativo);
                return string.Join(Environment.NewLine, servico.ObterDemonstrativoPor(demonstrativo.Id).ContasDemonstrativoCosif
                    .Select(c => $"{c.IDConta} {c.CodigoConta} {c.DescricaoConta} (nível {c.Nivel}, pai {c.ContaPaiId}): {c.VinculosContasCosif.Count} conta(s) COSIF"));
            }),
            // Saídas DIRBI: as linhas das notas de saída da entidade nas datas escolhidas, com a situação e, nos CST do PIS sem contribuição (04 a 09), a natureza da receita e a sua
            // descrição, que o serviço do relatório monta pelos repositórios do programa; vão para uma planilha na pasta.
            new Tarefa("Saídas DIRBI (Excel)", execucao =>
            {
                var saidas = new GaldeZa.DI.Relatorios.RelatorioSaidasDIRBIServico(GaldeZa.Ecf.UI.AppExtentions.Resolve<GaldeZa.Dominio.Relatorios.LivrosFiscais.RelatorioSaidasDirb.Servico.ITodosOsDocumentosDaDirby>(execucao),
                        GaldeZa.Ecf.UI.AppExtentions.Resolve<GaldeZa.Dominio.ConfiguracoesGerais.SituacaoDeMovimentosFiscais.ITodasAsSituacoesDeMovimentosFiscais>(execucao))
                    .ObterSaidasDIRBI(new GaldeZa.Dominio.Relatorios.LivrosFiscais.RelatorioSaidasDirb.Modelo.ParametrosDoLivro { EntidadeId = int.Parse(execucao.Entidade), DataInicial = execucao.Inicio, DataFinal = execucao.Fim });
                var arquivo = System.IO.Path.Combine(execucao.Pasta, $"SaidasDIRBI_{execucao.Entidade}_{execucao.Inicio:yyyyMM}");
                var exportador = new GaldeZa.DI.Excel.ExportadorParaExcel();
                exportador.AdicionarInformacoes(saidas, new[] { "DocEntry", "ItemCode", "CstPis", "Situacao", "CodigoNaturezaDaReceita", "DescricaoCodigoNaturezaDaReceita" }.ToDictionary(c => c), "SaidasDIRBI");
                exportador.Exportar(false, arquivo);
                return arquivo + ".xlsx";
            }),
            // BACEN, resumos das demonstrações: a apuração do BACEN da entidade que cobre as datas escolhidas; os resumos da DRE, da DRA, da DFC e da DMPL, que os serviços
            // abrem na pré-visualização (o PDF na pasta temporária), vão para a pasta.
            new Tarefa("BACEN - resumos das demonstrações (PDF)", execucao =>
            {
                var apuracao = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.BACEN.Dominio.BacenApuracao>(new KeyValuePair<string, object>(GaldeZa.DI.BACEN.Dominio.BacenApuracao.FieldsName.EntidadeId, int.Parse(execucao.Entidade))).First(a => a.DataInicial <= execucao.Fim && a.DataFinal >= execucao.Inicio);
                var resumos = new Dictionary<string, Action>
                {
                    ["ResumoDRE"] = () => new GaldeZa.DI.BACEN.Repositorio.Relatorio.ResumoDemonstracaoResultadoServico().GerarRelatorio(apuracao),
                    ["ResumoDRA"] = () => new GaldeZa.DI.BACEN.Repositorio.Relatorio.ResumoDemonstracaoResultadoAbrangenteServico().GerarRelatorio(apuracao),
                    ["ResumoDFC"] = () => new GaldeZa.DI.BACEN.Repositorio.Relatorio.ResumoDemonstracaoDoFluxoDeCaixa().GerarRelatorio(apuracao),
                    ["ResumoDMPL"] = () => new GaldeZa.DI.BACEN.Repositorio.Relatorio.ResumoDemostracaoDasMutacoesDoPatrimonioServico().GerarRelatorio(apuracao),
                };
                return string.Join(Environment.NewLine, resumos.Select(r => PdfDaPreVisualizacao(r.Value, System.IO.Path.Combine(execucao.Pasta, $"{r.Key}_{apuracao.Id}.pdf"))));
            }),
            // BACEN COSIF, relatório 4010/4016: a apuração do COSIF da entidade que cobre as datas escolhidas, com os seus balancetes e balanços; o relatório de cada documento,
            // que o serviço abre na pré-visualização, vai para a pasta.
            new Tarefa("BACEN COSIF - relatório 4010/4016 (PDF)", execucao =>
            {
                var apuracao = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.COSIF.Dominio.CosifApuracao>(new KeyValuePair<string, object>(GaldeZa.DI.COSIF.Dominio.CosifApuracao.FieldsName.EntidadeId, int.Parse(execucao.Entidade))).First(a => a.DataInicial <= execucao.Fim && a.DataFinal >= execucao.Inicio);
                apuracao.PreencherLinhas();
                return string.Join(Environment.NewLine, new[] { GaldeZa.DI.COSIF.Dominio.TipoRegistroBacenEnum.Registro4010, GaldeZa.DI.COSIF.Dominio.TipoRegistroBacenEnum.Registro4016 }
                    .Select(tipo => PdfDaPreVisualizacao(() => new GaldeZa.DI.COSIF.Repositorio.Relatorio.RelatorioBacen4010_4016Servico().GerarRelatorio(apuracao, tipo),
                        System.IO.Path.Combine(execucao.Pasta, $"Relatorio{(tipo == GaldeZa.DI.COSIF.Dominio.TipoRegistroBacenEnum.Registro4010 ? "4010" : "4016")}_{apuracao.Id}.pdf"))));
            }),
            // ECD, vigência do plano referencial (planilha): a pasta nomeia a planilha (código, nome e referência desde a segunda linha); as contas que o serviço lê, as com
            // referência, são gravadas e voltam do banco.
            new Tarefa("ECD - vigência do plano referencial (planilha)", execucao =>
            {
                var contas = new GaldeZa.DI.SpedContabil.ReferenciaVigenciaLayoutService().ReadFromExcelFile(execucao.Pasta);
                contas.ForEach(c => GaldeZa.DI.DBTaxOne.Save(c));
                return string.Join(Environment.NewLine, GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.PlanoContasReferencias.PlanoContaReferenciaVigencia>().Select(c => $"{c.CtaCodRef}: {c.Account}"));
            }),
            // BACEN COSIF, envio ao BACEN: a apuração do COSIF da entidade que cobre as datas escolhidas, com o seu ambiente e a sua autorização; o arquivo de cada documento
            // (4010 e 4016) vai ao STA do BACEN (o protocolo, depois o conteúdo), o estado é consultado e a saída lista o histórico gravado do envio.
            new Tarefa("BACEN COSIF 4010/4016 - envio ao BACEN", execucao =>
            {
                var apuracao = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.COSIF.Dominio.CosifApuracao>(new KeyValuePair<string, object>(GaldeZa.DI.COSIF.Dominio.CosifApuracao.FieldsName.EntidadeId, int.Parse(execucao.Entidade))).First(a => a.DataInicial <= execucao.Fim && a.DataFinal >= execucao.Inicio);
                apuracao.PreencherLinhas();
                var comunicacao = new GaldeZa.DI.COSIF.Repositorio.ComunicacaoBACEN.ApuracaoComunicacaoBACEN { ApuracaoId = apuracao.Id, TipoAmbiente = apuracao.TipoAmbiente, TokenAutorizacao = apuracao.TokenAutorizacao };
                var servico = new GaldeZa.DI.COSIF.Repositorio.ComunicacaoBACEN.ComunicacaoBACENServico();
                return string.Join(Environment.NewLine, new[] { GaldeZa.DI.COSIF.Dominio.TipoRegistroBacenEnum.Registro4010, GaldeZa.DI.COSIF.Dominio.TipoRegistroBacenEnum.Registro4016 }.SelectMany(tipo =>
                {
                    var arquivo = new GaldeZa.DI.COSIF.Arquivo.Registros.ArquivoBacenCOSIF(new GaldeZa.DI.COSIF.Dominio.ParametrosBacenCOSIF { CosifApuracao = apuracao, TipoRegistro = tipo }).GerarArquivo(execucao.Pasta);
                    servico.EnviarArquivo(new GaldeZa.DI.COSIF.Repositorio.ComunicacaoBACEN.ParametrosDaComunicacaoDoArquivoBACEN(comunicacao, arquivo, tipo, null, null));
                    servico.ConsultarStatusArquivo(servico.ObterEnvioArquivoBACEN(comunicacao, tipo), comunicacao);
                    return servico.ObterHistoricoEnvioArquivoBACENModeloPorApuracao(comunicacao, tipo).Select(h => $"{tipo}: protocolo {h.Protocolo}, estado {h.StatusId}: {h.Mensagem}");
                }));
            }),
            // Notas fiscais modelo 21/22 em PDF: as notas de saída modelo 21/22 da entidade nas datas escolhidas, cada uma pelo layout das configurações das notas da
            // entidade (o padrão ou o do Crystal Reports), na pasta; a saída lista os PDFs.
            new Tarefa("Notas fiscais modelo 21/22 - PDF", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var configuracoes = ConfiguracoesDasNotasModelo21_22(entidade.ID);
                configuracoes.CaminhoDoDiretorio = execucao.Pasta;
                var servicos = new GaldeZa.DI.Modelo21_22.NotaModelo22Servicos();
                foreach (var nota in servicos.ObterNotasFiscaisModelo21_22(new GaldeZa.DI.Modelo21_22.ParametrosNotaModelo21_22 { Entidade = entidade, DataInicial = execucao.Inicio, DataFinal = execucao.Fim }))
                    servicos.ExecutarOpcaoArquivo(nota, GaldeZa.Dominio.Sbo.Documentos.OpcoesDeArquivoEnum.PDF, configuracoes, servicos);
                return string.Join(Environment.NewLine, System.IO.Directory.GetFiles(execucao.Pasta, "*.pdf").OrderBy(f => f));
            }),
            // Notas fiscais modelo 21/22, geração automática dos PDFs: o serviço passa pelas configurações das notas de todas as entidades e gera o PDF das notas do período
            // corrente que ainda não o têm, na pasta de cada configuração; a saída é o que ele registrou e os PDFs da pasta da entidade.
            new Tarefa("Notas fiscais modelo 21/22 - geração automática dos PDFs", execucao =>
            {
                var log = new LogDaTarefa();
                var servicos = new GaldeZa.DI.Modelo21_22.NotaModelo22Servicos();
                servicos.ExecutarGeracaoPDFNotasModelo21_22(log, servicos);
                var pasta = ConfiguracoesDasNotasModelo21_22(int.Parse(execucao.Entidade)).CaminhoDoDiretorio;
                return string.Join(Environment.NewLine, log.Linhas.Concat(string.IsNullOrEmpty(pasta) || !System.IO.Directory.Exists(pasta) ? new string[0] : System.IO.Directory.GetFiles(pasta, "*.pdf").OrderBy(f => f)));
            }),
            // Convênio ICMS 74/2017, notas: as notas modelo 21/22 de saída do período do convênio da entidade que cobre as datas escolhidas, como o convênio as lista.
            new Tarefa("Convênio ICMS 74/2017 - notas do período", execucao =>
            {
                var periodo = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.Convenio.Convenio74_2017.Convenio742017Periodo>(new KeyValuePair<string, object>(GaldeZa.DI.Convenio.Convenio74_2017.Convenio742017Periodo.FieldsName.EntidadeId, int.Parse(execucao.Entidade))).First(p => p.DataInicioPeriodo <= execucao.Fim && p.DataFinalPeriodo >= execucao.Inicio);
                return string.Join(Environment.NewLine, new GaldeZa.DI.Convenio.Convenio74_2017.Convenio742017Servicos().ObterNotas(periodo).Select(c => $"{c.ModeloNf} {c.SerieNf} {c.NumeroFaturaComercial} {c.CpfCnpjDestinatario} {c.RazaoSocial}: {c.ValorDaFatura}"));
            }),
            // Convênio ICMS 201/2017, notas: os itens das notas modelo 21/22 de saída do período do convênio da entidade que cobre as datas escolhidas, como o convênio os lista.
            new Tarefa("Convênio ICMS 201/2017 - notas do período", execucao =>
            {
                var periodo = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.Convenio.Convenio201_2017.Convenio2012017Pariodo>(new KeyValuePair<string, object>(GaldeZa.DI.Convenio.Convenio201_2017.Convenio2012017Pariodo.FieldsName.EntidadeId, int.Parse(execucao.Entidade))).First(p => p.DataInicioPeriodo <= execucao.Fim && p.DataFinalPeriodo >= execucao.Inicio);
                return string.Join(Environment.NewLine, new GaldeZa.DI.Convenio.Convenio201_2017.Convenio2012017Servicos().ObterNotas(periodo).Select(c => $"{c.ModeloNF} {c.SerieNF} {c.NumFatura} item {c.NumOrdemItem} {c.ItemCode}: {c.ValorDoItem} de {c.TotalDaFatura}"));
            }),
            // DIA (AM), notas a declarar: a pasta nomeia o arquivo das notas a declarar que a SEFAZ-AM entrega; o serviço da DIA abre com ele um processo da entidade
            // e grava as notas e os seus itens; voltam do banco o processo, as notas e os itens gravados.
            new Tarefa("DIA (AM) - notas a declarar (importação)", execucao =>
            {
                new GaldeZa.DI.DIA.ServiceDia().Add(int.Parse(execucao.Entidade), execucao.Pasta);
                var processo = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DIA.ProcessDia>(new KeyValuePair<string, object>(GaldeZa.DI.DIA.ProcessDia.FieldsName.Descricao, System.IO.Path.GetFileName(execucao.Pasta))).Single();
                var notas = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DIA.NotasDeclararDia>(new KeyValuePair<string, object>(GaldeZa.DI.DIA.NotasDeclararDia.FieldsName.ProcessDiaId, processo.Id));
                return $"Processo da DIA {processo.Id} ({processo.Status}), {notas.Count} nota(s) a declarar:" + string.Concat(notas.Select(n =>
                    Environment.NewLine + $"{n.Ordem} {n.ChaveNfe}: " + string.Join(", ", new GaldeZa.DI.DIA.ServiceDia().GetItensDia(n.Id).Select(i => $"item {i.Ordem} {i.CodProdutoNfe} {i.ValorItem:N2}"))));
            }),
            // DIA (AM), declaração mensal: o último processo da DIA da entidade com a data de apresentação nas datas escolhidas; o serviço da DIA escreve a declaração em XML na pasta.
            new Tarefa("DIA (AM) - declaração mensal (XML)", execucao =>
            {
                var processo = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DIA.ProcessDia>(new KeyValuePair<string, object>(GaldeZa.DI.DIA.ProcessDia.FieldsName.EntidadeId, int.Parse(execucao.Entidade)))
                    .Where(p => p.DataApresentacao.Date >= execucao.Inicio.Date && p.DataApresentacao.Date <= execucao.Fim.Date).OrderBy(p => p.Id).Last();
                var desde = DateTime.Now.AddSeconds(-1);
                new GaldeZa.DI.DIA.ServiceDia().CreatXmlProcess(processo, execucao.Pasta);
                return ArquivosGravados(execucao.Pasta, $"Dia-{processo.Id}-", desde).Last();
            }),
            // DIA (AM), gabarito (matriz nacional): o gabarito da DIA da entidade que cobre as datas escolhidas; o serviço da DIA escreve em XML na pasta os itens das entradas de outras UF.
            new Tarefa("DIA (AM) - gabarito (XML)", execucao =>
            {
                var gabarito = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DIA.GabaritoDia>(new KeyValuePair<string, object>(GaldeZa.DI.DIA.GabaritoDia.FieldsName.EntidadeId, int.Parse(execucao.Entidade))).First(g => g.DataInicial <= execucao.Fim && g.DataFinal >= execucao.Inicio);
                var desde = DateTime.Now.AddSeconds(-1);
                new GaldeZa.DI.DIA.ServiceDia().CreateXml(gabarito, execucao.Pasta);
                return ArquivosGravados(execucao.Pasta, $"gabarito-{gabarito.EntidadeId}", desde).Last();
            }),
            // DES de Recife: a escrituração (DESRecifeEscrituracao) da entidade que cobre as datas escolhidas; o serviço carrega e grava os RPS (registro 20),
            // os serviços recebidos (40) e o rodapé (90), e o arquivo os escreve; a janela mostra o arquivo gravado.
            new Tarefa("DES Recife (PE)", execucao =>
            {
                var escrituracao = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DES.DESRecifePE.Dominio.DESRecifeEscrituracao>(new KeyValuePair<string, object>(GaldeZa.DI.DES.DESRecifePE.Dominio.DESRecifeEscrituracao.FieldsName.EntidadeId, int.Parse(execucao.Entidade))).First(d => d.DataInicioPeriodoTransferido <= execucao.Fim && d.DataFimPeriodoTransferido >= execucao.Inicio);
                var desde = DateTime.Now.AddSeconds(-1);
                new GaldeZa.DI.DES.DESRecifePE.Infra.DESRecifeServico().CarregarRegistrosEscrituracao(escrituracao);
                new GaldeZa.DI.DES.DESRecifePE.Arquivo.Registros.EscrituracaoArquivoDESRecife().GerarArquivo(execucao.Pasta, escrituracao);
                return string.Join(Environment.NewLine, ArquivosGravados(execucao.Pasta, "EXP_DES_Recife_", desde));
            }),
            // SISCOSERV, lote de venda: os pedidos de venda de serviço ao exterior do período (RVS) e os seus faturamentos (RF) entram num lote novo da entidade, que o
            // serviço processa nos ZIPs de XMLs na pasta; a saída lista cada ZIP e os seus XMLs.
            new Tarefa("SISCOSERV - lote de venda (RVS e faturas)", execucao => LoteDoSiscoserv(execucao, true)),
            // SISCOSERV, lote de aquisição: os pedidos de compra de serviço do exterior do período (RAS) e os seus pagamentos (RP), da mesma forma.
            new Tarefa("SISCOSERV - lote de aquisição (RAS e pagamentos)", execucao => LoteDoSiscoserv(execucao, false)),
            // Análise fiscal, exportação: a configuração da exportação da análise fiscal que cobre as datas escolhidas e tem a entidade (senão, a detalhada das entradas e
            // saídas da entidade, em Excel), com as datas escolhidas; os movimentos item a item que a procedure de movimentos gera vão para a planilha (ou o CSV) na pasta.
            new Tarefa("Análise fiscal - exportação dos movimentos (Excel/CSV)", execucao =>
            {
                var entidade = int.Parse(execucao.Entidade);
                var servico = new GaldeZa.DI.AnaliseFiscal.ExportacaoAnaliseFiscal.ExportacaoAnaliseFiscalServico { GerarArquivoWorker = new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true } };
                var configuracao = servico.ObterTodasExportacaoAnaliseFiscalConfiguracao().FirstOrDefault(c => c.DataInicial <= execucao.Fim && c.DataFinal >= execucao.Inicio && c.ExportacaoAnaliseFiscalEntidades.Any(e => e.EntidadeId == entidade))
                    ?? new GaldeZa.DI.AnaliseFiscal.ExportacaoAnaliseFiscal.ExportacaoAnaliseFiscalConfiguracao
                    {
                        TipoExportacao = (int)GaldeZa.DI.AnaliseFiscal.ExportacaoAnaliseFiscal.eTipoExportacao.Detalhada, IndicadorOperacao = (int)GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais.IndicadorOperacaoEnum.RE,
                        TipoArquivo = (int)TipoArquivoEnum.Excel,
                        ExportacaoAnaliseFiscalEntidades = new List<GaldeZa.DI.AnaliseFiscal.ExportacaoAnaliseFiscal.ExportacaoAnaliseFiscalEntidade> { new GaldeZa.DI.AnaliseFiscal.ExportacaoAnaliseFiscal.ExportacaoAnaliseFiscalEntidade { EntidadeId = entidade } }
                    };
                configuracao.DataInicial = execucao.Inicio;
                configuracao.DataFinal = execucao.Fim;
                configuracao.Diretorio = execucao.Pasta;
                var desde = DateTime.Now.AddSeconds(-1);
                servico.ExportarAnaliseFiscalExcel(configuracao);
                return string.Join(Environment.NewLine, System.IO.Directory.GetFiles(execucao.Pasta, "AnáliseMovimentoFiscal_*").Where(a => System.IO.File.GetLastWriteTime(a) >= desde).OrderBy(a => a));
            }),
            // Exportação indireta: as notas de entrada com fim específico de exportação (utilização configurada, chave de acesso e prazo do controle) entram no controle da
            // exportação indireta, e os itens das declarações de exportação da entidade nas datas escolhidas recebem as chaves dessas notas; a saída lista as chaves gravadas.
            new Tarefa("Exportação indireta - chaves das notas de entrada", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var servico = new GaldeZa.DI.DeclaracaoExportacoes.ServicoDeExportacaoIndireta();
                var declaracoes = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DeclaracaoExportacoes.DeclaracaoExportacao>(new KeyValuePair<string, object>(GaldeZa.DI.DeclaracaoExportacoes.DeclaracaoExportacao.FieldsName.EntidadeId, entidade.ID))
                    .Where(d => d.DataDeclaracao >= execucao.Inicio && d.DataDeclaracao <= execucao.Fim).ToList();
                foreach (var declaracao in declaracoes)
                {
                    servico.CarregarDocumentos(declaracao.Itens, entidade);
                    servico.DistribuirChaveDeExportacao(declaracao.Itens, entidade);
                    declaracao.Itens.ForEach(i => i.Update());
                }
                return string.Join(Environment.NewLine, declaracoes.SelectMany(d => d.Itens.SelectMany(i => GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DeclaracaoExportacoes.DeclaracaoExportacaoItensChave>(new KeyValuePair<string, object>(GaldeZa.DI.DeclaracaoExportacoes.DeclaracaoExportacaoItensChave.FieldsName.ItemId, i.Id))
                    .Select(c => $"Declaração {d.NumeroDeclaracao}, item {i.ItemCode}: chave {c.ChaveNfe} (nota {c.Serial}), quantidade {c.Quantidade.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)}"))));
            }),
            // ECD, plano de contas referencial: a pasta nomeia a tabela do plano publicada pela Receita Federal (texto, uma conta por linha separada por "|");
            // o proxy do plano da ECD grava as contas (as que já estão são atualizadas) e a saída lista as contas da tabela, lidas de volta.
            new Tarefa("ECD - plano de contas referencial (arquivo da Receita)", execucao =>
            {
                var proxy = new GaldeZa.DI.PlanoContasReferencias.PlanoReferencialProxy(GaldeZa.DI.PlanoContasReferencias.PlanoContaEnum.SpedContabil);
                proxy.AddByFile(execucao.Pasta, false);
                var contas = proxy.GetAll();
                return $"{contas.Count} conta(s){Environment.NewLine}" + string.Join(Environment.NewLine, contas.OrderBy(c => c.CtaCodRef).Select(c => $"{c.CtaCodRef} {c.Tipo} {c.CtaDescRef} ({c.DataValidadeInicio:dd/MM/yyyy})"));
            }),
            // Boletos do BankPlus, estado: cada nota de saída cancelada da empresa da entidade nas datas escolhidas passa pela validação dos seus boletos no
            // BankPlus, com as opções dos parâmetros de emissão nacional da entidade; a saída lista os boletos das notas com o estado, lidos de volta do BankPlus.
            new Tarefa("Boletos do BankPlus - estado dos boletos das notas canceladas", execucao =>
            {
                var entidade = Entidade(execucao);
                var parametros = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.Nfse.ParametrosDeEmissaoNacional>(new KeyValuePair<string, object>(GaldeZa.DI.Nfse.ParametrosDeEmissaoNacional.FieldsName.EntityId, entidade.ID)).First();
                var sql = Obberel.DI.SqlDialects.SqlDialectFactory.Generator;
                var notas = Obberel.DI.Connection.Instance.SqlServerQuery($"SELECT {sql.SetQuote("DocEntry")}, {sql.SetQuote("ObjType")}, {sql.SetQuote("U_ChaveAcesso")} FROM {sql.MakeFullTableName(entidade.CompanyDb, "OINV")} " +
                    $"WHERE {sql.SetQuote("CANCELED")} = 'Y' AND {sql.SetQuote("DocDate")} BETWEEN '{execucao.Inicio:yyyy-MM-dd}' AND '{execucao.Fim:yyyy-MM-dd}'").Rows.Cast<System.Data.DataRow>().ToList();
                var servico = new GaldeZa.DI.Boletos.ServicoDoStatusDeBoletos();
                notas.ForEach(nota => servico.ValidarDocComBoletoEmAberto(new GaldeZa.DI.Boletos.DadosDoBoleto
                {
                    CompanyDb = entidade.CompanyDb, DocEntry = Convert.ToInt32(nota["DocEntry"]), DocType = Convert.ToInt32(nota["ObjType"]), KeyNfe = Convert.ToString(nota["U_ChaveAcesso"]),
                    ValidarBoletosBankPlus = parametros.ValidarBoletosBankPlus, BloquearCancelamentoBank = parametros.BloquearCancelamentoBank, AlterarStatusBoletoBank = parametros.AlterarStatusBoletoBank
                }));
                var banco = GaldeZa.DI.Helpers.AuxiliarConexaoBanco.EhBancoCCC(entidade.CompanyDb) ? entidade.CompanyDb : "IntegrationBank";
                var boletos = Obberel.DI.Connection.Instance.SqlServerQuery($"SELECT T1.{sql.SetQuote("ID")}, T1.{sql.SetQuote("DocEntry")}, T1.{sql.SetQuote("Status")} FROM {sql.MakeFullTableName(banco, "IV_IB_BillOfExchange")} T1 " +
                    $"INNER JOIN {sql.MakeFullTableName(banco, "IV_IB_CompanyLocal")} T2 ON T1.{sql.SetQuote("CompanyID")} = T2.{sql.SetQuote("Id")} WHERE T2.{sql.SetQuote("CompanyDb")} = '{entidade.CompanyDb.Replace("'", "''")}'").Rows.Cast<System.Data.DataRow>();
                return string.Join(Environment.NewLine, boletos.Where(b => notas.Any(n => Convert.ToInt32(n["DocEntry"]) == Convert.ToInt32(b["DocEntry"]))).OrderBy(b => Convert.ToInt64(b["ID"]))
                    .Select(b => $"nota {b["DocEntry"]}: boleto {b["ID"]}, estado {b["Status"]}"));
            }),
            // EFD Contribuições, M350: o PIS sobre a folha de salários que a entidade informou para as datas escolhidas, lido pelo serviço do Bloco M.
            new Tarefa("EFD Contribuições - PIS sobre a folha de salários (M350)", execucao =>
                string.Join(Environment.NewLine, new GaldeZa.DI.EFDContribuicoes.BlocoM.BlocoMService().GetRecordM350By(int.Parse(execucao.Entidade), execucao.Inicio, execucao.Fim)
                    .Select(m => $"M350 de {m.DocDate:dd/MM/yyyy}: folha {m.ValorTotalFolhaSalarios:N2}, base {m.ValorTotalBaseCalculo:N2}, alíquota {m.AliquotaPISPASEPFolhaSalarios:N2}%, PIS {m.ValorTotalContribuiçaoSocialSobreFolhaSalarios:N2}"))),
            // Entidades: o cadastro pelo assistente das filiais ativas do SAP Business One da empresa da entidade que ainda não são entidades.
            new Tarefa("Entidades - cadastro pelas filiais do SAP", execucao =>
            {
                var entidade = Entidade(execucao);
                var servico = new GaldeZa.DI.Entidades.ServicoDeCadastroDeEntiades();
                var cadastradas = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.Entidades.Entidade>().Where(e => e.CompanyDb == entidade.CompanyDb).Select(e => e.BusinessPlaceId).ToList();
                var novas = servico.ObterEntidadesDoSapParaImportar(entidade.CompanyDb, entidade.IsCloud).Where(e => !cadastradas.Contains(e.BusinessPlaceId)).ToList();
                novas.ForEach(servico.CadastrarEntidade);
                return string.Join(Environment.NewLine, novas.Select(e => $"Entidade {e.ID}: filial {e.BusinessPlaceId} {e.RazaoSocial}, CNPJ {e.CNPJ}, IE {e.IE}, município {e.Municipio}-{e.UF}, CNAE {e.CnaeId}"));
            }),
            // NFS-e: o acompanhamento das notas de serviço da entidade cujo documento do SAP foi lançado no período, pelo serviço da tela de acompanhamento.
            new Tarefa("NFS-e - acompanhamento das notas do período", execucao =>
            {
                var notas = new GaldeZa.DI.Nfse.FollowUpService().GetDocs(int.Parse(execucao.Entidade), null, execucao.Inicio, execucao.Fim, 0, 0, 0, GaldeZa.DI.Nfse.DocStatusEnum.None, null, null);
                return notas == null ? string.Empty : string.Join(Environment.NewLine, notas.Rows.Cast<System.Data.DataRow>()
                    .Select(r => $"RPS {r["NumRPS"]} do documento {r["DocEntry"]} (nota {r["Serial"]}) de {r["CardName"]}: {Convert.ToDecimal(r["DocTotal"]):N2}, CNPJ {r["TaxId0"]}, situação {r["StatusId"]}"));
            }),
        };

        private static string ImportarDeSistemaExterno(GaldeZa.DI.DataImport.IData sistema, Execucao execucao)
        {
            var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
            var importados = new List<string>();
            foreach (var importacao in sistema.All)
            {
                var quantidade = importacao.Count(entidade);
                importacao.Excute(entidade);
                importados.Add($"{importacao.Name}: {(quantidade < 0 ? "executada" : quantidade + " registro(s)")}");
            }
            // As chaves das notas da entidade no banco das notas (Process, Entidade.GetDbInvName), lidas de volta.
            var sql = Obberel.DI.SqlDialects.SqlDialectFactory.Generator;
            var notas = Obberel.DI.Connection.Instance.SqlServerQuery($"SELECT {sql.SetQuote("DocType")}, {sql.SetQuote("DocEntry")}, {sql.SetQuote("KeyNfe")} FROM {sql.MakeFullTableName(entidade.GetDbInvName(), "Process")} " +
                $"WHERE {sql.SetQuote("CompanyId")} = {entidade.ID} ORDER BY {sql.SetQuote("DocType")}, {sql.SetQuote("DocEntry")}").Rows.Cast<System.Data.DataRow>();
            return $"{sistema.Name}{Environment.NewLine}{string.Join(Environment.NewLine, importados.Concat(notas.Select(n => $"nota {n["DocType"]}/{n["DocEntry"]}: chave {n["KeyNfe"]}")))}";
        }

        private static GaldeZa.DI.Entidades.Entidade Entidade(Execucao execucao) => GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");

        private static string Documento(Execucao execucao)
        {
            var entidade = Entidade(execucao);
            return entidade.CNPJ ?? entidade.CPF;
        }

        /// <summary>O store da configuração da DIME (DimeSCSetting) da entidade que cobre as datas escolhidas, com as suas linhas dos quadros 36 e 48.</summary>
        private static GaldeZa.DI.DIME.DimeStore StoreDime(Execucao execucao)
        {
            var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
            var dime = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DIME.Settings.DimeSCSetting>(new KeyValuePair<string, object>(GaldeZa.DI.DIME.Settings.DimeSCSetting.FieldsName.EntidadeId, entidade.ID)).First(d => d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
            dime.PreencherLinhas();
            return new GaldeZa.DI.DIME.DimeStore
            {
                EntidadeId = entidade.ID, DataInicio = dime.DataInicial, DataFinal = dime.DataFinal, DimeScSetting = dime,
                TipoDeclaracaoEnum = dime.TipoDeclaracaoDimeEnum, RegimeApuracaoEnum = dime.RegimeApuracaoDimeEnum, ApuracaoConsolidadaEnum = dime.ApuracaoConsolidadaDimeEnum,
                TransferenciaCreditoPeriodoEnum = dime.TransferenciaCreditoPeriodoDimeEnum, PossuiMovimentoEnum = dime.PossuiMovimentoDimeEnum,
                SubstitutoTributarioEnum = dime.SubstitutoTributarioDimeEnum, EscritaContabilEnum = dime.EscritaContabilDimeEnum,
                QuantidadeFuncionarios = dime.NumeroFuncionarios, EstoqueInicial = dime.EstoqueInicial, EstoqueFinal = dime.EstoqueFinal, EstoqueTotal = dime.EstoqueTotal,
                AtivoPassivoId = dime.AtivoPassivoId, ResultadoId = dime.ResultadoId, DespesasId = dime.DespesasId,
                BalancoCheck = dime.BalancoCheck, DataIniBalanco = dime.DataIniBanlanco, DataFimBalanco = dime.DataFimBanlanco,
                BaseDeCalculoCreditoPresumido = dime.BaseDeCalculoCreditoPresumido, DebitoSaidaCreditoPresumido = dime.DebitoSaidaCreditoPresumido,
                CreditoPresumido = dime.CreditoPresumido, SaldoDevedorCreditoPresumido = dime.SaldoDevedorCreditoPresumido,
                ImpostoARecolherCreditoPresumido = dime.ImpostoARecolherCreditoPresumido, PossuiCreditoPresumido = dime.ExisteCreditoPresumido,
                InformacoesAdicionaisMunicipio = dime.InformacoesAdicionaisMunicipio, Registros48 = dime.Registros48, Registro36Dime = dime.ConfiguracoesDimeReg36
            };
        }

        /// <summary>O StoreSef da configuração do SEF II (SettingSef) da entidade que cobre as datas, com o conteúdo do arquivo pedido.</summary>
        private static GaldeZa.DI.SefII.StoreSef StoreSef(Execucao execucao, GaldeZa.DI.SefII.TabelaExternas.ConteudoArquivoSefEnum conteudo)
        {
            var sef = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.SefII.SettingSef>(new KeyValuePair<string, object>(GaldeZa.DI.SefII.SettingSef.FieldsName.EntidadeId, int.Parse(execucao.Entidade))).First(s => s.DataInicial <= execucao.Fim && s.DataFinal >= execucao.Inicio);
            return new GaldeZa.DI.SefII.StoreSef
            {
                EntidadeId = sef.EntidadeId, DataInicio = sef.DataInicial, DataFinal = sef.DataFinal, VersaoLayout = sef.LayoutVersaoIdEnum, Finalidade = sef.FinalidadeArquivoEnum,
                ConteudoArquivo = conteudo, ConteudoArquivoSefEnum = conteudo, GuiaInformacoesEconomicoFiscaisEnum = sef.GuiaInformacoesEconomicoFiscaisEnum,
                CodigoBeneficiarioIcms = sef.BeneficiarioIcmsId, InventarioId = sef.InventarioFiscalId
            };
        }

        /// <summary>Os stores da apuração dos períodos de ICMS abertos da entidade nas datas escolhidas, carregados como o encerramento os lê (com os impostos vinculados aos ajustes e o movimento).</summary>
        private static List<GaldeZa.DI.Apuracao.ApuracaoImpostos.ApuracaoStore> StoresDaApuracaoIcms(Execucao execucao)
        {
            var entidade = int.Parse(execucao.Entidade);
            return GaldeZa.DI.DBTaxOne.CreateObject<GaldeZa.DI.Apuracao.ApuracaoPeriodo>().GetByEntity(entidade, 0, GaldeZa.DI.Apuracao.StatusPeriodoEnum.Aberto, execucao.Inicio, execucao.Fim)
                .Where(p => GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Impostos.Imposto>(p.Imposto).Tipo == (int)GaldeZa.DI.Impostos.TipoImpostoEnum.Icms)
                .Select(p =>
                {
                    var store = new GaldeZa.DI.Apuracao.ApuracaoImpostos.ApuracaoStore { EntidadeId = entidade, DataInicio = execucao.Inicio, DataFinal = execucao.Fim, ImpostoId = p.Imposto, ApuracaoPeriodoId = p.ID, Processo = GaldeZa.DI.Apuracao.StatusPeriodoEnum.Fechado };
                    store.LoadMoviment();
                    return store;
                }).ToList();
        }

        /// <summary>O encerramento do CIAP da entidade que cobre as datas escolhidas, com os seus bens.</summary>
        private static GaldeZa.DI.Ciap.CiapEncerramento EncerramentoCiap(Execucao execucao) =>
            GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.Ciap.CiapEncerramento>(new KeyValuePair<string, object>(GaldeZa.DI.Ciap.CiapEncerramento.FieldsName.EntidadeId, int.Parse(execucao.Entidade)))
                .First(e => e.DataRefIn <= execucao.Fim && e.DataReffn >= execucao.Inicio);

        /// <summary>A empresa do SAP Business One da conexão, pela DI API.</summary>
        private static SAPbobsCOM.Company EmpresaSap()
        {
            var parametros = Obberel.DI.Connection.Instance.ConnectionParameter;
            var empresa = new SAPbobsCOM.Company { Server = parametros.Server, CompanyDB = parametros.CompanyDb, UserName = parametros.UserName, DbUserName = parametros.DBUser, DbPassword = parametros.DBPassword };
            if (empresa.Connect() != 0)
                throw new InvalidOperationException("SAP Business One: " + empresa.GetLastErrorDescription());
            return empresa;
        }

        /// <summary>Os arquivos que um serviço gravou na pasta desde o início, pelo começo do nome; o serviço que junta a pasta e o nome com '\\' os deixa, fora do Windows, ao lado da pasta.</summary>
        private static IEnumerable<string> ArquivosGravados(string pasta, string prefixo, DateTime desde)
        {
            var pai = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(pasta).TrimEnd(System.IO.Path.DirectorySeparatorChar));
            return System.IO.Directory.GetFiles(pasta, prefixo + "*").Concat(System.IO.Directory.GetFiles(pai, System.IO.Path.GetFileName(pasta.TrimEnd(System.IO.Path.DirectorySeparatorChar)) + "\\" + prefixo + "*"))
                .Where(a => System.IO.File.GetLastWriteTime(a) >= desde).OrderBy(a => a);
        }

        /// <summary>As colunas da planilha do balancete do COSIF, com os títulos que a importação lê.</summary>
        public static readonly Dictionary<string, string> ColunasDoBalanceteCosif = new Dictionary<string, string>
        {
            { nameof(GaldeZa.DI.COSIF.Dominio.CosifBalanceteBalanco.Ordem), GaldeZa.DI.COSIF.Dominio.CosifBalanceteBalanco.FieldsDescription.Ordem },
            { nameof(GaldeZa.DI.COSIF.Dominio.CosifBalanceteBalanco.CodigoContaContabil), GaldeZa.DI.COSIF.Dominio.CosifBalanceteBalanco.FieldsDescription.CodigoContaContabil },
            { nameof(GaldeZa.DI.COSIF.Dominio.CosifBalanceteBalanco.NomeContaContabil), GaldeZa.DI.COSIF.Dominio.CosifBalanceteBalanco.FieldsDescription.NomeContaContabil },
            { nameof(GaldeZa.DI.COSIF.Dominio.CosifBalanceteBalanco.CodigoContaCosif), GaldeZa.DI.COSIF.Dominio.CosifBalanceteBalanco.FieldsDescription.CodigoContaCosif },
            { nameof(GaldeZa.DI.COSIF.Dominio.CosifBalanceteBalanco.ValorTotalConta), GaldeZa.DI.COSIF.Dominio.CosifBalanceteBalanco.FieldsDescription.ValorTotalConta },
            { nameof(GaldeZa.DI.COSIF.Dominio.CosifBalanceteBalanco.TipoConta), GaldeZa.DI.COSIF.Dominio.CosifBalanceteBalanco.FieldsDescription.TipoConta }
        };

        /// <summary>O serviço da EFD Contribuições e a escrituração da entidade com as datas escolhidas, como a tarefa da EFD Contribuições a acha.</summary>
        private static (GaldeZa.DI.PisCofins.Settings.PisCofinsServico, GaldeZa.DI.PisCofins.Settings.PisCofinsSetting) EscrituracaoContribuicoes(Execucao execucao)
        {
            var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
            var servico = new GaldeZa.DI.PisCofins.Settings.PisCofinsServico();
            return (servico, servico.ObterEscrituracaoPorData(new List<GaldeZa.DI.Entidades.Entidade> { entidade }, execucao.Inicio, execucao.Fim).FirstOrDefault()
                ?? throw new InvalidOperationException("Não há escrituração da EFD Contribuições da entidade no período."));
        }

        /// <summary>A empresa do SAP Business One da entidade, conectada com o servidor da conexão e o usuário da entidade.</summary>
        private static SAPbobsCOM.Company EmpresaDoSap(int entidadeId)
        {
            var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(entidadeId, "Entidade");
            var conexao = Obberel.DI.Connection.Instance.ConnectionParameter;
            var empresa = new SAPbobsCOM.Company
            {
                Server = conexao.Server, CompanyDB = entidade.CompanyDb, UserName = entidade.UserName, Password = entidade.Password,
                DbUserName = conexao.DBUser, DbPassword = conexao.DBPassword, UseTrusted = false, language = SAPbobsCOM.BoSuppLangs.ln_Portuguese_Br
            };
            if (empresa.Connect() != 0)
                throw new InvalidOperationException($"Não foi possível conectar a empresa [{entidade.CompanyDb}]: [{empresa.GetLastErrorCode()}]-[{empresa.GetLastErrorDescription()}]");
            return empresa;
        }

        /// <summary>O M200 e o M600 gravados da escrituração, lidos de volta.</summary>
        private static string ApuracaoGravada(GaldeZa.DI.PisCofins.Settings.PisCofinsServico servico, GaldeZa.DI.PisCofins.Settings.PisCofinsSetting escrituracao) =>
            string.Concat(servico.ObterRegistrosM200(escrituracao).Select(m => $"M200: não cumulativa {m.ValorContribNaoCumulativa:N2}, cumulativa {m.ValorTotalContribCumulativaPeriodo:N2}, a recolher {m.ValorTotalContribRecolherPagar:N2}{Environment.NewLine}"))
            + string.Concat(servico.ObterRegistrosM600(escrituracao).Select(m => $"M600: não cumulativa {m.ValorContribNaoCumulativa:N2}, cumulativa {m.ValorTotalContribCumulativaPeriodo:N2}, a recolher {m.ValorTotalContribRecolherPagar:N2}{Environment.NewLine}"));

        /// <summary>O ressarcimento ADRC-ST (RessarcimentoIcmsADRCST) da entidade que cobre as datas escolhidas, com as entradas e saídas gravadas nele.</summary>
        private static GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoIcmsADRCST RessarcimentoAdrcSt(Execucao execucao) =>
            GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoIcmsADRCST>(new KeyValuePair<string, object>(GaldeZa.DI.RessarcimentoICMSADRCST.RessarcimentoIcmsADRCST.FieldsName.EntidadeId, int.Parse(execucao.Entidade)))
                .First(r => r.DataInicial <= execucao.Fim && r.DataFinal >= execucao.Inicio);

        /// <summary>O período do plano COSIF padrão da entidade em vigor na data final escolhida, com as suas contas.</summary>
        private static GaldeZa.DI.BACEN.Dominio.PlanoContasCosifPadraoPeriodo PeriodoDoPlanoCosif(IEnumerable<GaldeZa.DI.BACEN.Dominio.PlanoContasCosifPadraoPeriodo> periodos, Execucao execucao) =>
            periodos.Where(p => p.DataVigencia <= execucao.Fim).OrderByDescending(p => p.DataVigencia).First();

        /// <summary>As notas de provisão de impostos retidos da entidade, lidas do histórico (ProvisioningWtDocument).</summary>
        private static string HistoricoDoProvisionamento(GaldeZa.DI.Entidades.Entidade entidade) =>
            string.Join(Environment.NewLine, GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.ProvisioningWts.ProvisioningWtDocument>(new KeyValuePair<string, object>(GaldeZa.DI.ProvisioningWts.ProvisioningWtDocument.FieldsName.EntityId, entidade.ID))
                .Select(d => $"Nota de provisão {d.DocEntry}{(d.IsDraft ? " (esboço)" : "")}: lançamento {d.TransId}, linha {d.TransLineId}{(d.Canceled == "Y" ? ", cancelada" : "")}"));

        /// <summary>O PDF que a pré-visualização de um relatório (Report.Show) deixa na pasta temporária, levado ao arquivo dado.</summary>
        private static string PdfDaPreVisualizacao(Action gerar, string arquivo)
        {
            var antes = new HashSet<string>(System.IO.Directory.GetFiles(System.IO.Path.GetTempPath(), "Relatorio*.pdf"));
            gerar();
            var pdf = System.IO.Directory.GetFiles(System.IO.Path.GetTempPath(), "Relatorio*.pdf").Single(a => !antes.Contains(a));
            System.IO.File.Copy(pdf, arquivo, true);
            System.IO.File.Delete(pdf);
            return arquivo;
        }

        /// <summary>As configurações das notas modelo 21/22 da entidade, ou as de fábrica.</summary>
        private static GaldeZa.DI.NotaModelo22.NotaModelo22Config ConfiguracoesDasNotasModelo21_22(int entidadeId) =>
            GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.NotaModelo22.NotaModelo22Config>(new KeyValuePair<string, object>(GaldeZa.DI.NotaModelo22.NotaModelo22Config.FieldsName.EntidadeId, entidadeId)).FirstOrDefault() ?? new GaldeZa.DI.NotaModelo22.NotaModelo22Config();

        /// <summary>O registro de um serviço que roda sozinho, guardado para a saída da tarefa.</summary>
        private sealed class LogDaTarefa : TaxOne.Tipos.Log.ILog
        {
            public List<string> Linhas { get; } = new List<string>();
            private void Registrar(object mensagem, Exception erro) => Linhas.Add(erro == null ? $"{mensagem}" : $"{mensagem}: {erro.Message}");
            public void Debug(object mensagem, Exception erro = null) => Registrar(mensagem, erro);
            public void DebugFormat(string formato, params object[] args) => Registrar(string.Format(formato, args), null);
            public void Info(object mensagem, Exception erro = null) => Registrar(mensagem, erro);
            public void InfoFormat(string formato, params object[] args) => Registrar(string.Format(formato, args), null);
            public void Warn(object mensagem, Exception erro = null) => Registrar(mensagem, erro);
            public void WarnFormat(string formato, params object[] args) => Registrar(string.Format(formato, args), null);
            public void Error(object mensagem, Exception erro = null) => Registrar(mensagem, erro);
            public void ErrorFormat(string formato, params object[] args) => Registrar(string.Format(formato, args), null);
            public void Fatal(object mensagem, Exception erro = null) => Registrar(mensagem, erro);
        }

        /// <summary>O lote do SISCOSERV da entidade com as notas de serviço e os pedidos faturados do período, processado na pasta: os ZIPs gravados e os seus XMLs.</summary>
        private static string LoteDoSiscoserv(Execucao execucao, bool venda)
        {
            var entidade = int.Parse(execucao.Entidade);
            var tipo = venda ? GaldeZa.DI.SISCOSERV.TypeFileLoteEnum.RVS : GaldeZa.DI.SISCOSERV.TypeFileLoteEnum.RAS;
            var servico = new GaldeZa.DI.SISCOSERV.ServiceSiscoserv();
            var notas = servico.GetNotaServico(entidade, execucao.Inicio, execucao.Fim, string.Empty, DateTime.MinValue, DateTime.MinValue, venda);
            var pedidos = servico.GetPedidoVenda(entidade, execucao.Inicio, execucao.Fim, venda);
            servico.FillLoteByRvs(entidade, notas, string.Empty, venda, tipo);
            var lote = servico.GetLote((int)(venda ? GaldeZa.DI.SISCOSERV.RegTypeLoteEnum.Venda : GaldeZa.DI.SISCOSERV.RegTypeLoteEnum.Aquisicao), (int)GaldeZa.DI.SISCOSERV.StatusLoteEnum.New, entidade).OrderBy(l => l.Id).Last();
            servico.PreencherLotePorPedido(entidade, pedidos, lote.Id.ToString(), venda, tipo);
            lote = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.SISCOSERV.LoteSiscoserv>(lote.Id);
            if (venda)
                servico.ProcessarLoteVenda(lote, execucao.Pasta, servico.GetNfsByLote(lote.Id), servico.GetNfsBPedido(lote.Id));
            else
                servico.ProcessarLoteAquisicao(lote, execucao.Pasta, servico.GetNfsByLote(lote.Id), servico.GetNfsBPedido(lote.Id));
            var zips = new[] { lote.Name, (venda ? "RF" : "RP") + lote.Name.Substring(3) }.Select(n => System.IO.Path.Combine(execucao.Pasta, n)).Where(System.IO.File.Exists);
            return string.Join(Environment.NewLine, zips.Select(z => { using (var zip = Ionic.Zip.ZipFile.Read(z)) return $"{z}: {string.Join(", ", zip.EntryFileNames.OrderBy(n => n))}"; }));
        }
    }
}
