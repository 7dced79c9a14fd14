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
            // DCR-e: os itens do DCR-e (DCREItemPai) da entidade nas datas escolhidas; um arquivo por item, com os itens filhos e as notas que o repositório lê.
            new Tarefa("DCR-e", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var repositorio = new GaldeZa.DI.DCR_e.Repositorio.DcreRepositorio();
                var arquivos = repositorio.ObterTodosDCREItemPaisPor(execucao.Inicio, execucao.Fim).Where(i => i.EntidadeID == entidade.ID).Select(item =>
                {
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
        };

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
    }
}
