namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>IND_NAT_REC dos registros F600 e 1700.</summary>
    public enum NaturezaReceitaEnum
    {
        ReceitaNaturezaNaoCumulativa = 0,
        ReceitaNaturezaCumulativa = 1,
        ReceitaNaturezaCumulativaNaoCumulativa = 2
    }

    /// <summary>IND_AJ dos registros M220/M620 e M215/M615.</summary>
    public enum IndicadorTipoAjusteEnum
    {
        AjusteReducao = 0,
        AjusteAcrescimo = 1,
        /// <summary>Como o ContribStore marca a exclusão do ICMS da base (Cosit 13) nos M215/M615: uma redução.</summary>
        Outros = AjusteReducao
    }

    /// <summary>COD_AJ (tabela 4.3.8) dos ajustes de contribuição e de crédito.</summary>
    public enum AjustesContribuicaoCreditosEnum
    {
        AjusteOriundoAcaoJudicial = 1,
        AjusteOriundoProcessoAdministrativo = 2,
        AjusteOriundoLegislacaoTributaria = 3,
        AjusteOriundoEspecificamenteRTT = 4,
        AjusteOriundoOutrasSituacoes = 5,
        Estorno = 6,
        AjusteCPRBAdocaoRegimeCaixa = 7,
        AjusteCPRBDiferimentoValoresRecolherPeriodo = 8,
        AjusteCPRBAdicaoValoresDiferidosPeriodoAnterior = 9,
        AjusteReducaoLinearIsencao = 41,
        AjusteReducaoLinearAliquotaZero = 42,
        AjusteReducaoLinearCreditoTributario = 43
    }

    /// <summary>IND_AJ_BC (tabela 4.3.18) dos ajustes da base de cálculo, M215/M615.</summary>
    public enum AjustesDaBaseDeCalculoEnum
    {
        VendasCanceladasDeReceitasTributadasPeriodosAnteriores = 1,
        DevolucoesDeVendasTributadasPeriodosAnteriores = 2,
        ICMSaRecolherSobreOperacoesProprias = 21,
        OutrosValoresAExcluirVinculadosADecisaoJudicial = 41,
        OutrosValoresAExcluirNaoVinculadosADecisaoJudicial = 42
    }

    /// <summary>IDENT_BENS_IMOB dos registros F120/F130.</summary>
    public enum BensGruposEnum
    {
        None = 0,
        Edificacoes = 1,
        EdificacoesBenfeitoriasImoveisTerceiros = 2,
        Instalacoes = 3,
        Maquinas = 4,
        Equipamentos = 5,
        Veiculos = 6,
        Outros = 99
    }

    /// <summary>IND_ORIG_CRED do registro F130 (0 interno, 1 importação).</summary>
    public enum AquisicoesGrupoEnum
    {
        Nenhum = -1,
        AquisicaoMercadoInterno = 0,
        AquisicaoMercadoExterno = 1
    }

    /// <summary>Como a importação do F100 agrupa as linhas dos lançamentos contábeis.</summary>
    public enum AgrupamentoDoMovimentoContabilEnum
    {
        NaoAgrupar = 0,
        AgruparPorContaContabil = 1,
        AgruparPorContaContabilEParceiro = 2
    }

    /// <summary>IND_NAT_DED do registro F700.</summary>
    public enum IndicadorNaturezaF700Enum
    {
        DeducaoNaturezaNaoCumulativa = 0,
        DeducaoaturezaNaoCumulativa = DeducaoNaturezaNaoCumulativa,
        DeducaoNaturezaCumulativa = 1
    }

    /// <summary>IND_NAT_EVEN do registro F800.</summary>
    public enum IndicadorNaturezaEventoSucessaoF800Enum
    {
        Incorporacao = 1,
        Fusao = 2,
        CisaoTotal = 3,
        CisaoParcial = 4,
        Outros = 99
    }

    /// <summary>IND_ATIV do registro I010.</summary>
    public enum IndicadorOperacoesBlocoIEnum
    {
        OperacoesInstituicoesFinanceirasAssemelhadas = 1,
        OperacoesSegurosPrivados = 2,
        OperacoesPrevidenciaComplementar = 3,
        OperacoesCapitalizacao = 4,
        OperacoesPlanosAssistenciaSaude = 5,
        RealizouOperacoes = 6
    }

    /// <summary>TipoDeLancamento da configuração de LCM do F100: o valor do item é o saldo, só o crédito ou só o débito.</summary>
    public enum eTipoDeLancamento
    {
        Customizado = 0,
        Debito = 1,
        Credito = 2
    }

    /// <summary>IND_ORIG_CRED do registro 1100/1500: a origem do crédito.</summary>
    public enum IndicadorOrigemCreditoEnum
    {
        None = 0,
        CreditoDecorrentedeOperacoesProprias = 1,
        CreditoTransferidoporPessoaJuridicaSucedida = 2
    }
}

namespace GaldeZa.DI.Sped.Extentions
{
    /// <summary>NaturezaReceitaId dos registros 1300/1700: a retenção é do regime não cumulativo ou do cumulativo.</summary>
    public enum RegimesPisCofinsTipoEnum
    {
        NaoCumulativo = 0,
        Cumulativo = 1
    }
}
