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
            // DES de Nova Lima: a configuração da DES (DesNovaLimaMgSetting) da entidade que cobre as datas escolhidas, no leiaute texto do ISS Digital.
            new Tarefa("DES Nova Lima (MG)", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var des = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DES.DesNovaLimaMg.Settings.DesNovaLimaMgSetting>(new KeyValuePair<string, object>(GaldeZa.DI.DES.DesNovaLimaMg.Settings.DesNovaLimaMgSetting.FieldsName.EntidadeId, entidade.ID)).First(d => d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                return new GaldeZa.DI.DES.DesNovaLimaMg.Settings.DesNovaLimaMgArquivo(new GaldeZa.DI.DES.DesNovaLimaMg.Settings.DesNovaLimaMgStore
                {
                    EntidadeId = entidade.ID, DataInicio = des.DataInicial, DataFinal = des.DataFinal, TipoDeclaracao = des.TipoDeclacao
                }).CreateFile(execucao.Pasta, entidade.CNPJ ?? entidade.CPF);
            }),
            // DES de Porto Alegre: a configuração da DES (DesPortoAlegreRsSetting) da entidade que cobre as datas escolhidas, com o seu tipo de escrituração.
            new Tarefa("DES Porto Alegre (RS)", execucao =>
            {
                var entidade = GaldeZa.DI.DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(int.Parse(execucao.Entidade), "Entidade");
                var des = GaldeZa.DI.DBTaxOne.GetAll<GaldeZa.DI.DES.DesPortoAlegreRs.Settings.DesPortoAlegreRsSetting>(new KeyValuePair<string, object>(GaldeZa.DI.DES.DesPortoAlegreRs.Settings.DesPortoAlegreRsSetting.FieldsName.EntidadeId, entidade.ID)).First(d => d.DataInicial <= execucao.Fim && d.DataFinal >= execucao.Inicio);
                return new GaldeZa.DI.DES.DesPortoAlegreRs.Settings.DesPortoAlegreRsArquivo(new GaldeZa.DI.DES.DesPortoAlegreRs.Settings.RepositoryDesPortoAlegreRs
                {
                    EntidadeId = entidade.ID, DataInicio = des.DataInicial, DataFinal = des.DataFinal, TipoEscrituraracao = des.TipoEscrituracao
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
        };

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
