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
            new Tarefa("DIME (SC)", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var dime = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DIME.Settings.DimeSCSetting>(new KeyValuePair<string, object>(GaldeZa.DI.DIME.Settings.DimeSCSetting.FieldsName.EntidadeId, entidade.ID)).First(d => d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                dime.PreencherLinhas();
                return new GaldeZa.DI.DIME.ArquivoDime(new GaldeZa.DI.DIME.DimeStore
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
                }).CreateFile(execucao.Pasta, entidade.CNPJ ?? entidade.CPF);
            }),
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
        };
    }
}
