namespace GaldeZa.DI.DCTF.Settings
{
    /// <summary>
    /// As opções para indicar a forma de tributação, pela opção ou pelo
    /// regime de tributação da pessoa jurídica, são as seguintes:
    ///
    /// 0 - Lucro Real Trimestral
    /// 1 - Lucro Real Estimativa
    /// 2 - Tributação Presumida
    /// 3 - Tributação Arbitrada
    /// 4 - Imune de IRPJ
    /// 5 - Isenta de IRPJ
    /// 8 - Declarante Não Contribuinte de IRPJ
    /// </summary>
    public enum FormaTributacaoLucroDctfEnum
    {
        /// <summary>
        /// Values follow the declaration codes and skip 6 and 7, so they are not positions. Give
        /// any new member its explicit code.
        /// </summary>
        RealTrimestral = 0,
        RealEstimativa = 1,
        Presumido = 2,
        Arbitrado = 3,
        ImuneIRPJ = 4,
        IsentaIRPJ = 5,
        DeclaranteNaoContribuinteIRPJ = 8
    }

    /// <summary>
    /// Para indicar a qualificação da pessoa jurídica do declarante:
    /// 01 – Financeira, exceto as entidades abrangidas pelos códigos 02, 03, 04 e 05.
    /// 02 – Seguradora, Capitalização ou Entidade de Previdência Complementar
    /// 03 – Corretora, de Câmbio,e de Títulos,Valores Mobiliários e Contrato de Futuros ou Comissária de Valores Mobiliários
    /// 04 – Cooperativa de Credito
    /// 05 – Entidade Fechada de Previdência
    /// 06 – Sociedade Cooperativa (exceto cooperativas de crédito, de produção agropecuária e as de Consumo) ou S. Coop. CBA – Central de Cooperativas Brasileiras da Agricultura.
    /// 07 – Pessoa Jurídica em Geral
    /// 08 – Sociedade cooperativa de produção agropecuária que aderiu ao parcelamento
    /// 09 – Autarquia ou Fundação Pública
    /// 10 – Órgão Público vinculado à Administração Direta
    /// 11 – Empresas Públicas ou Sociedades de Economia Mista
    /// 12 – Mais de uma das situações acima indicadas
    /// </summary>
    public enum QualificacaoPessoaJuridicaDctfEnum
    {
        /// <summary>
        /// The same names carry different numbers here and in QualificacaoPessoaJuridicaMITEnum;
        /// CooperativaCredito is 4 here and 3 there. A cast between the two enums changes the
        /// meaning, so match them by name or with an explicit table.
        /// </summary>
        Financeira = 1,
        SociedadeSeguradoraCapitalizacao = 2,
        CorretoraAutonomaSeguro = 3,
        CooperativaCredito = 4,
        EntidadeFechadaPrevidencia = 5,
        SociedadeCooperativa = 6,
        PJGeral = 7,
        SociedadeCooperativaProducaoAgropecuaria = 8,
        AutarquiaFundaçãoPublica = 9,
        OrgãoPublicoAdministracaoDireta = 10,
        EmpresaPublicaSociedadeEconomiaMista = 11,
        MaisUmaQualificacao = 12
    }
    /// <summary>
    /// Para indicar a qualificação da pessoa jurídica do declarante:
    /// 01 – Pessoa Jurídica em Geral
    /// 02 - Agência de fomento
    /// 03 – Cooperativa de Crédito
    /// 04 – Sociedade Corretora de Seguros
    /// 05 – Sociedade Seguradora de Capitalização de Previdência Complementar
    /// 06 – Entidade Fechada de Previdência
    /// 07 – Sociedade Cooperativa (exceto de produção agropecuária)
    /// 08 – Sociedade Cooperativa de Produção Agropecuária
    /// 09 – Fundação ou Autarquia de Direito Público
    /// 10 – Empresa Pública ou Sociedade de Economia Mista
    /// 11 – Órgão Público vinculado à Administração Direta
    /// 12 – Mais de uma das situações acima
    /// </summary>
    public enum QualificacaoPessoaJuridicaMITEnum
    {
        /// <summary>
        /// The service casts this value to int and writes it as QualificacaoPj, so these numbers
        /// are the output codes and must not be renumbered.
        /// </summary>
        PJGeral = 1,
        AgenciaFomento = 2,
        CooperativaCredito = 3,
        SociedadeCorretoraSeguros = 4,
        SociedadeSeguradoraCapitalizacao = 5,
        EntidadeFechadaPrevidencia = 6,
        SociedadeCooperativa = 7,
        SociedadeCooperativaProducaoAgropecuaria = 8,
        AutarquiaFundaçãoPublica = 9,
        EmpresaPublicaSociedadeEconomiaMista = 10,
        OrgãoPublicoAdministracaoDireta = 11,
        MaisUmaQualificacao = 12
    }
    /// <summary>
    /// Para indicar qual a forma de tributação:
    /// 0 - Não Preenchido
    /// 1 - Não Cumulativo – Lucro Real
    /// 2 - Cumulativo – Lucro Presumido ou Arbitrado
    /// 3 - Não Cumulativo (Cumulativo
    /// 4 - Não Aplicada
    /// </summary>
    public enum RegimeApuracaoDctfEnum
    {
        /// <summary>
        /// The service casts this value to int and writes it as RegimePisCofins when the rules
        /// allow. 0 is also what an unset field holds.
        /// </summary>
        NãoPreenchido = 0,
        NãoCumulativo = 1,
        Cumulativo = 2,
        NãoCumulativoCumulativo = 3,
        NãoAplica = 4
    }

    /// <summary>
    /// Para indicar qual a forma de tributação:
    /// 1 - Real Anual
    /// 2 - Real trimestral
    /// 3 - Lucro presumido
    /// 4 - Arbitrado
    /// 5 - Imune de IRPJ
    /// 6 - Isenta de IRPJ
    /// 7 - Optante pelo Simples Nacional
    /// </summary>
    public enum FormaTributacaoMITEnum
    {
        RealAnual = 1,
        RealTrimestral = 2,
        Presumido = 3,
        Arbitrado = 4,
        ImuneIRPJ = 5,
        IsentaIRPJ = 6,
        OptantePeloSimplesNacional = 7
    }


    /// <summary>
    /// The numbering differs from SituacaoDctfEnum: CisaoTotal is 3 here and 5 there.
    /// </summary>
    public enum SituacaoEventoEspecialEnum
    {
        NãoPreenchido = 0,
        /// <summary>
        /// Extinção
        /// </summary>
        Extincao = 1,
        /// <summary>
        /// Fusão
        /// </summary>
        Fusao = 2,
        /// <summary>
        /// Cisão Total
        /// </summary>
        CisaoTotal = 3,
        /// <summary>
        /// Cisão Parcial
        /// </summary>
        CisaoParcial = 4,
        /// <summary>
        /// Incorporação – Incorporada
        /// </summary>
        IncorporacaoIncorporada = 5,
        /// <summary>
        /// Incorporação – Incorporadora
        /// </summary>
        IncorporacaoIncorporadora = 6,
    }

    /// <summary>
    /// The service casts this value to int and writes it as VariacoesMonetarias.
    /// </summary>
    public enum CriterioReconhecimentoDctfEnum
    {
        NãoPreenchido = 0,
        RegimeCaixa = 1,
        RegimeCompetência = 2,
        RegimeCaixaPortariaMinisterial = 3,
        NãoAplica = 4,
        SemAlteraçãoRegime = 5,
    }

    public enum SituacaoPessoaJuridicaDctfEnum
    {
        Naopreenchido = 0,
        PJIniciouAtividades = 1,
        PJExcluídaSimples = 2,
        SurgimentoNovaPJ = 3,
        PJNaoEnquadra = 4,
    }

    public enum SituacaoDctfEnum
    {
        Normal = 0,
        Extincao = 1,
        Fusao = 2,
        IncorporacaoIncorporada = 3,
        IncorporacaoIncorporadora = 4,
        CisaoTotal = 5,
        CisaoParcial = 6,
        /// <summary>
        /// Original and TituloOriginal are aliases of Normal, and all three are 0. ToString of 0
        /// may return any of these names, so compare values, not names.
        /// </summary>
        Original = Normal,
        TituloOriginal = Normal
    }
    public enum IndicadorDoProcessoEnum
    {
        /// <summary>
        /// 0 means not filled, so an unset field is neither Sim nor Nao.
        /// </summary>
        NaoPreenchido = 0,
        Sim = 1,
        Nao = 2,
    }

    public enum IndicadorDepositoEnum
    {
        NaoPreenchido = 0,
        Sim = 1,
        Nao = 2,
    }

    public enum AnoCalendario2014DctfEnum
    {
        NãoPreenchido = 0,
        Aplicação1 = 1,
        Aplicação2 = 2,
        Aplicação3 = 3,
        NãoOptante = 4,
    }

    /// <summary>
    /// No member is 0, so the default value of this type is not a named member.
    /// </summary>
    public enum TipoSuspensaoEnum
    {
        ProcessoAdministrativo = 1,
        ProcessoJudicial = 2
    }

    /// <summary>
    /// Codes 3, 6 and 7 are not used; keep the explicit numbers.
    /// </summary>
    public enum MotivoSuspensaoEnum
    {
        NaoPreenchido = 0,
        LiminarMandadoSeguranca = 1,
        DepositoJudicialMontanteIntegral = 2,
        AntecipacaoTutela = 4,
        LiminarMedidaCautelar = 5,
        SentencaMandadoSegurancaFavoravel = 8,
        SentencaAcaoOrdinarioFavoravel = 9,
        AcordaoTRFFavoravel = 10,
        AcordaoSTJRecursoEspecialFavoravel = 11,
        AcordaoSTFRecursoExtraordinarioFavoravel = 12,
        Sentenca1aInstanciaNaoTransitada = 13
    }
}
