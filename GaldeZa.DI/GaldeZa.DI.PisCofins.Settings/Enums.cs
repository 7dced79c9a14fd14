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
        AjusteAcrescimo = 1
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
}
