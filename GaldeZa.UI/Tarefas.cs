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
                foreach (var m200 in servico.ObterRegistrosM200(escrituracao))
                {
                    ajustes.DefinirAjustesContribuicoesPIS(m200.M210List, store);
                    ajustes.AtualizarValorTotalContribuicaoPISNoPeriodo(m200);
                }
                foreach (var m600 in servico.ObterRegistrosM600(escrituracao))
                {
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
                return string.Join(Environment.NewLine, consolidacao.Select(c => $"{c.AcctCode} CST PIS {c.CstPis} COFINS {c.CstCofins}: {c.DocTotal:N2}").DefaultIfEmpty("Nenhum lançamento das contas do registro 1900 no período."));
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
                var tabelas = new GaldeZa.DI.PisCofins.Settings.ImportacaoBlocoI.ExcelServiceBlocoI(null, new GaldeZa.DI.Excel.ImportadorDeExcel()).ImportarPlanilhaAsync(execucao.Pasta).Result;
                var servico = new GaldeZa.DI.PisCofins.Settings.ImportacaoBlocoI.TabelasBlocoIService(GaldeZa.Ecf.UI.AppExtentions.Resolve<GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Configuracoes.BlocoI.ITodasAsReceitasBlocoI>(execucao));
                servico.ImportarPlanilha(tabelas);
                return string.Join(Environment.NewLine, servico.ObterTodasReceitas().Select(r => $"{r.Codigo} {r.Descricao} ({r.Registro}, campo {r.NumeroCampo})"));
            }),
            // Ajustes M220/M620 (planilha): as folhas "M220" e "M620" da planilha da pasta, sobre o primeiro M210 e o primeiro M610 da escrituração da EFD Contribuições do período.
            new Tarefa("Ajustes M220/M620 (planilha)", execucao =>
            {
                var (servico, escrituracao) = EscrituracaoContribuicoes(execucao);
                var excel = new GaldeZa.DI.PisCofins.Settings.ImportacaoBlocoM.ExcelServiceBlocoM(null, new GaldeZa.DI.Excel.ImportadorDeExcel());
                var tabelas = excel.ImportarPlanilhaAsync(execucao.Pasta).Result;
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
                m230.SalvarPorPlanilha(new GaldeZa.DI.PisCofins.Excel.ExcelServiceRegistroM230Contrib(null, importador).ImportarPlanilhaAsync(execucao.Pasta).Result, m210, escrituracao);
                var m630 = new GaldeZa.DI.PisCofins.Settings.Servicos.RegistroM630ContribuicoesServico();
                var m610 = m630.ObterRegistrosM600(escrituracao).SelectMany(m => m.M610List).First();
                m630.SalvarPorPlanilha(new GaldeZa.DI.PisCofins.Excel.ExcelServiceRegistroM630Contrib(null, importador).ImportarPlanilhaAsync(execucao.Pasta).Result, m610, escrituracao);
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
                provisao.GerarProvisionamentoPISCOFINS(escrituracao, EmpresaDoSap(escrituracao.EntidadeId));
                return string.Join(Environment.NewLine, provisao.ObterHistoricoNotasEntradaPorApuracao(escrituracao).Select(h => $"Nota de entrada {h.DocEntry}: {h.Valor:N2}"));
            }),
            // Contabilização PIS/COFINS: os lançamentos do M205/M605 pelos cenários, do F100 e do F120 da escrituração do período, na empresa do SAP Business One da entidade.
            new Tarefa("Contabilização PIS/COFINS (M205/M605, F100, F120)", execucao =>
            {
                var (servico, escrituracao) = EscrituracaoContribuicoes(execucao);
                var contabilizacao = new GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao.ConfiguracaoProvisaoContabilizacaoPISCOFINSServico();
                var empresa = EmpresaDoSap(escrituracao.EntidadeId);
                contabilizacao.GerarContabilizacaoM205_M605(escrituracao, empresa, GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao.TipoContabilizacaoEnum.ContabilizacaoPISCOFINS);
                contabilizacao.GerarContabilizacaoF100(escrituracao, empresa, GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao.TipoContabilizacaoEnum.ContabilizacaoF100);
                contabilizacao.GerarContabilizacaoF120(escrituracao, empresa);
                return string.Join(Environment.NewLine, Enum.GetValues(typeof(GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao.TipoContabilizacaoEnum)).Cast<int>()
                    .SelectMany(tipo => contabilizacao.ObterHistoricoLCMPorApuracao(escrituracao, tipo)).Select(h => $"LCM {h.TransId}: PIS {h.ValorPIS:N2}, COFINS {h.ValorCOFINS:N2}"));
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
            // Registros da DIMP (planilha): a pasta nomeia a planilha com uma folha por registro (0002, 0300, 0600, 0200, 1200, 1500, 1600, 1100); vão para a escrituração
            // da DIMP da entidade que cobre as datas escolhidas, e a janela mostra quantos registros 0002 e 0300 ela tem depois.
            new Tarefa("DIMP: importação dos registros (planilha)", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var dimp = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DIMP.Dominio.DIMPEscrituracao>(new KeyValuePair<string, object>(GaldeZa.DI.DIMP.Dominio.DIMPEscrituracao.FieldsName.EntidadeId, entidade.ID)).First(d => d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                var servico = GaldeZa.Ecf.UI.AppExtentions.Resolve<GaldeZa.DI.DIMP.Infra.DIMPEscrituracaoServico>(execucao);
                servico.ImportarRegistros0002Excel(execucao.Pasta, dimp);
                servico.ImportarRegistros0300Excel(execucao.Pasta, dimp);
                servico.ImportarRegistros0600Excel(execucao.Pasta, dimp);
                servico.ImportarRegistros0200_0201Excel(execucao.Pasta, dimp);
                servico.ImportarRegistros1200_1220Excel(execucao.Pasta, dimp);
                servico.ImportarRegistros1500Excel(execucao.Pasta, dimp);
                servico.ImportarRegistros1600Excel(execucao.Pasta, dimp);
                servico.ImportarRegistros1100_1110_1115_1120_Excel(execucao.Pasta, dimp);
                var registro0002 = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DIMP.Dominio.DIMPRegistro0002>(new KeyValuePair<string, object>(GaldeZa.DI.DIMP.Dominio.DIMPRegistro0002.FieldsName.DIMPEscrituracaoId, dimp.Id)).Count;
                var registro0300 = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DIMP.Dominio.DIMPRegistro0300>(new KeyValuePair<string, object>(GaldeZa.DI.DIMP.Dominio.DIMPRegistro0300.FieldsName.DIMPEscrituracaoId, dimp.Id)).Count;
                return $"Escrituração da DIMP {dimp.Id}: {registro0002} registro(s) 0002 e {registro0300} registro(s) 0300.";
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
            // integração dele tem, e a janela mostra quantos registros cada uma deixou.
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
                if (execucao.Pasta.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                    servico.ImportarNfceSat(equipamentos.FirstOrDefault(), execucao.Pasta, entidade.CompanyDb, true, ref arquivos);
                else
                    servico.ImportarCat52(equipamentos.FirstOrDefault(), execucao.Pasta, true, ref arquivos);
                var pasta = System.IO.Path.GetDirectoryName(execucao.Pasta);
                var destino = System.IO.Directory.GetDirectories(pasta).FirstOrDefault(d => System.IO.File.Exists(System.IO.Path.Combine(d, System.IO.Path.GetFileName(execucao.Pasta))));
                var cupons = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.ImpressoraFiscal.ECF>(new KeyValuePair<string, object>(GaldeZa.DI.ImpressoraFiscal.ECF.FieldsName.Entidade, entidade.ID))
                    .Sum(e => GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.ImpressoraFiscal.MovEcf>(new KeyValuePair<string, object>(GaldeZa.DI.ImpressoraFiscal.MovEcf.FieldsName.ECF, e.ID)).Count);
                return $"Arquivo movido para {destino ?? pasta}; {cupons} movimento(s) de ECF gravado(s) na entidade.";
            }),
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

        private static string ImportarDeSistemaExterno(GaldeZa.DI.DataImport.IData sistema, Execucao execucao)
        {
            var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
            var importados = new List<string>();
            foreach (var importacao in sistema.All)
            {
                importacao.Excute(entidade);
                var quantidade = importacao.Count(entidade);
                importados.Add($"{importacao.Name}: {(quantidade < 0 ? "executada" : quantidade + " registro(s)")}");
            }
            return $"{sistema.Name}{Environment.NewLine}{string.Join(Environment.NewLine, importados)}";
        }
    }
}
