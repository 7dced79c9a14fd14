using System;
using System.Collections.Generic;
using System.Linq;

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
            new Tarefa("DIME (SC)", execucao => new GaldeZa.DI.DIME.ArquivoDime(StoreDime(execucao)).CreateFile(execucao.Pasta, Documento(execucao))),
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
            // Dimob: o cadastro da Dimob da entidade no ano da data inicial, processado pelo serviço da Dimob (as notas do ano) e gravado antes do arquivo.
            new Tarefa("Dimob", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var servico = GaldeZa.DI.Dimob.DimobServico.ObterInstancia();
                var cadastro = servico.ObterListaDimobCadastroDaEmpresa().First(c => c.EntidadeId == entidade.ID && c.AnoCalendario == execucao.Inicio.Year);
                servico.Processar(cadastro, false);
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
                    Processo = GaldeZa.DI.Apuracao.StatusPeriodoEnum.Fechado, ApuracaoPeriodosEntidades = periodos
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
                    MudancaDomicilio = gia.MudancaDomicilio, InventarioId = gia.InventarioFinId, GerarSegmentoM = gia.GerarSegmentoM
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
            // DIEF-PA: a configuração da DIEF (DiefPaSetting) da entidade que cobre as datas escolhidas, com o inventário final atual.
            new Tarefa("DIEF-PA", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var dief = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DiefPA.Settings.DiefPaSetting>(new KeyValuePair<string, object>(GaldeZa.DI.DiefPA.Settings.DiefPaSetting.FieldsName.EntidadeId, entidade.ID)).First(d => d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                return new GaldeZa.DI.DiefPA.ArquivoDiefPa(new GaldeZa.DI.DiefPA.Settings.DiefPaStore
                {
                    EntidadeId = entidade.ID, DataInicio = dief.DataInicial, DataFinal = dief.DataFinal, InventarioId = dief.EstoqueFinalAtual,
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
                return string.Join(Environment.NewLine, periodos.Select(p => $"Período {p.ID}: {servico.ObterHistoricoDocumentosGeradosPorApuracao(p).Count} notas de provisão"));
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
            // CIAP – G126 (planilha): a pasta nomeia a planilha; as linhas G126 vão ao primeiro bem do encerramento do CIAP da entidade nas datas.
            new Tarefa("CIAP – G126 (planilha)", execucao =>
            {
                var tabelas = new GaldeZa.DI.Ciap.ExcelServiceCiapEncerramentoG126(new GaldeZa.DI.Excel.ExportadorParaExcel(), new GaldeZa.DI.Excel.ImportadorDeExcel()).ImportarPlanilhaAsync(execucao.Pasta).Result;
                var detalhe = EncerramentoCiap(execucao).CiapEncerramentoDetalheList.First();
                var servico = new GaldeZa.DI.Ciap.CiapEncerramentoG126Servico();
                servico.SalvarPorPlanilha(tabelas, detalhe);
                return string.Join(Environment.NewLine, servico.ObterTodosPorId(detalhe.ID).Select(l => $"{l.CodProduto}: parcela {l.NumeroParcela}; apropriada {l.ValorParcelaApropriada:0.00}"));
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
        };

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

        /// <summary>Os stores da apuração dos períodos de ICMS abertos da entidade nas datas escolhidas, com o movimento carregado.</summary>
        private static List<GaldeZa.DI.Apuracao.ApuracaoImpostos.ApuracaoStore> StoresDaApuracaoIcms(Execucao execucao)
        {
            var entidade = int.Parse(execucao.Entidade);
            return GaldeZa.DI.DBTaxOne.CreateObject<GaldeZa.DI.Apuracao.ApuracaoPeriodo>().GetByEntity(entidade, 0, GaldeZa.DI.Apuracao.StatusPeriodoEnum.Aberto, execucao.Inicio, execucao.Fim)
                .Where(p => GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Impostos.Imposto>(p.Imposto).Tipo == (int)GaldeZa.DI.Impostos.TipoImpostoEnum.Icms)
                .Select(p =>
                {
                    var store = new GaldeZa.DI.Apuracao.ApuracaoImpostos.ApuracaoStore { EntidadeId = entidade, DataInicio = execucao.Inicio, DataFinal = execucao.Fim, ImpostoId = p.Imposto, ApuracaoPeriodoId = p.ID, Processo = GaldeZa.DI.Apuracao.StatusPeriodoEnum.Aberto };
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
            var empresa = new SAPbobsCOM.Company { Server = parametros.Server, CompanyDB = parametros.CompanyDb, UserName = parametros.UserName, DbUserName = parametros.UserName, DbPassword = parametros.DBPassword };
            if (empresa.Connect() != 0)
                throw new InvalidOperationException("SAP Business One: " + empresa.GetLastErrorDescription());
            return empresa;
        }
    }
}
