/*
 * Tax-related enums: tax codes, apuração scope, tax and adjustment kinds, periodicity and
 * adjustment-movement type. Several enums give one value more than one name, so a comparison or
 * switch on that value matches every alias, and Enum.ToString may return any of the names. Numbers
 * overlap between ImpostoTipoEnum and TipoImpostoEnum without meaning the same tax, so casting one
 * to the other by number can change the tax.
 */
using GaldeZa.DI.Helpers;
using GaldeZa.DI.Helpers.Enum;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Settings;

namespace GaldeZa.DI.Impostos
{
    /// <summary>
    /// Only the CodigoImposto members carry an EnumDescription. The aliases are separate fields
    /// without one, so a lookup that reaches the value through an alias name finds no attribute.
    /// </summary>
    public enum ImpostoTipoEnum
    {
        [EnumDescription(1)]
        CodigoImpostoIcms = 1,
        [EnumDescription(2)]
        CodigoImpostoIpi = 2,
        /// <summary>
        /// A numeric cast to TipoImpostoEnum does not keep this meaning: 3 there is Pis, and
        /// ICMS-ST is 2.
        /// </summary>
        [EnumDescription(3)]
        CodigoImpostoIcmsSt = 3,
        [EnumDescription(4)]
        CodigoImpostoPis = 4,
        [EnumDescription(5)]
        CodigoImpostoCofins = 5,
        [EnumDescription(6)]
        CodigoImpostoSimples = 6,
        [EnumDescription(7)]
        CodigoImpostoIcmsDifal = 7,
        [EnumDescription(8)]
        CodigoImpostosIcmsSubApuracao = 8,
        [EnumDescription(9)]
        CodigoImpostoFcp = 9,
        [EnumDescription(10)]
        CodigoImpostoIss = 10,
        /// <summary>
        /// ICMSProprio, ICMS and Icms are all 1; ICMSSubstituicaoTributaria, ICMS_ST, ICMST and
        /// IcmsSt are all 3.
        /// </summary>
        ICMSProprio = CodigoImpostoIcms, ICMSSubstituicaoTributaria = CodigoImpostoIcmsSt,
        ICMS = CodigoImpostoIcms, ICMS_ST = CodigoImpostoIcmsSt, Difal = CodigoImpostoIcmsDifal, Fcp = CodigoImpostoFcp, ISS = CodigoImpostoIss,
        ICMST = CodigoImpostoIcmsSt, ICMSDif = CodigoImpostoIcmsDifal, FCP = CodigoImpostoFcp, Icms = CodigoImpostoIcms, IcmsSt = CodigoImpostoIcmsSt,

        #region "FUST E FUNTTEL"

        /// <summary>
        /// FUST 50, FUNTTEL 51 and ICMSSTRE 60 share their numbers with TipoImpostoEnum's FUST,
        /// FUNTTEL and ICMSSTRegimeEspecial. Values 11 to 49 are unused here.
        /// </summary>
        [EnumDescription(50)]
        CodigoImpostoFUST = 50,
        [EnumDescription(51)]
        CodigoImpostoFUNTTEL = 51,

        #endregion "FUST E FUNTTEL"

        [EnumDescription(60)]
        CodigoImpostoICMSSTRE = 60

    }

    /// <summary>
    /// NaoDefinido is -1, but an unset field defaults to 0, which is Interna, so an unset value
    /// cannot be told apart from an internal one.
    /// </summary>
    public enum IndTipoApuracaoEnum
    {
        [EnumDescription(-1)]
        NaoDefinido = -1,
        [EnumDescription(0)]
        Interna = 0,
        OperacaoInterna = Interna,
        [EnumDescription(1)]
        Interestadual = 1,
        [EnumDescription(2)]
        Exterior = 2
    }

    /// <summary>
    /// Imposto;
    /// </summary>
    public enum TipoImpostoEnum
    {
        /// <summary>
        /// None is 0, the default of an unset field.
        /// </summary>
        None = 0,
        Icms = 1,
        IcmsSt = 2,
        /// <summary>
        /// ICMSST and the later ICMS are aliases: IcmsSt and ICMSST are both 2, and Icms and ICMS
        /// are both 1.
        /// </summary>
        ICMSST = IcmsSt,
        Pis = 3,
        PisSt = 4,
        Cofins = 5,
        CofinsSt = 6,
        ICMS = Icms,
        II = 7,
        IPI = 8,
        Iss = 9,
        Ir = 10,
        Inss = 11,
        Csll = 12,
        Fethab = 13,
        Facs = 14,
        Fabov = 15,
        IcmsDifAliquota = 16,
        IcmsStAnt = 17,
        Simples = 18,
        /// <summary>Pertence ao grupo de DIFAL de Contribuintes da 215</summary>
        DifalEC8715 = 19,
        ICMSCreditoEstimulo = 20,
        /// <summary>Pertence ao grupo de Fundo de Combate a Pobreza</summary>
        ICMSFCombatePobreza = 21,
        ICMSFCombatePobrezaSt = 22,
        FTI = 23,
        UEAFaturamento = 24,
        UEACreditoEstimulo = 25,
        FMPES = 26,
        /// <summary>Pertence a divisão de Ressarcimentos</summary>
        RessarcimentoICMS = 27,
        RessarcimentoICMSST = 28,
        /// <summary>Pertence ao grupo de DIFAL de Contribuintes da 215</summary>
        IcmsDifAliquotaCredito = 29,
        IcmsDifAliquotaDebito = 30,
        IcmsEfetivo = 31,
        IcmsOutrasUfs = 32,
        /// <summary>Pertence ao grupo de ICMS Presumido</summary>
        ICMSCreditoPresumido = 33,
        ICMSEstornoCreditoPresumido = 34,
        ICMSEstornoDebitoPresumido = 35,
        ICMSCreditoCompensarPresumido = 36,
        ICMSStDestacado = 37,
        ICMSOutras = 38,
        ICMSIsentas = 39,
        SENAR = 40,
        GILRAT = 41,
        ICMSEstornoDebitoCompensarPresumido = 42,
        ICMSAdicionalFCP = 43,
        /// <summary>Pertence a divisão FECOP</summary>
        AdicionalFECOPDeducao = 44,
        AdicionalFECOPDebitoEspecial = 45,
        ICMSEstornoCreditoDFLei5005 = 46,
        ICMSEstornoDebitoDFLei5005 = 47,
        ICMSOutroDebitoDFLei5005V1 = 48,
        IcmsDifAliquotaDevolucao = 49,
        FUST = 50,
        FUNTTEL = 51,
        ICMSOutroDebitoDFLei5005V2 = 52,
        ICMSOutroDebitoDFLei5005V3 = 53,
        ICMSOutroDebitoDFLei5005V4 = 54,
        ICMSOutroDebitoDFLei5005V5 = 55,
        CreditoCIAP = 56,
        ICMSDeducaoLei38455 = 57,
        ICMSEstornoLei38455 = 58,
        ICMSAntecipado = 59,
        ICMSSTRegimeEspecial = 60,
        ICMSIncentivado = 61,
        ICMSCreditoOutorgado = 62,
        /// <summary>
        /// No member is 63; the numbering skips from 62 to 64.
        /// </summary>
        ICMSCreditoOutorgadoProGoias = 64,
        ICMSProtegeProGoias = 65,
        OutrosImpostos = 66,
        DeducaoIncentivo = 67,
        FUNDAP = 68,
        ProtegeGO=69,
        IAGRO = 70,
        ICMSDiferido = 71,

        #region REFORMA TRIBUTÁRIA
        CIDE = 72,
        PISAdicional=73,
        COFINSAdicional=74,
        IBSUF=75,
        IBSMUN=76,
        CBS=77,
        IS=78,
        #endregion

        CreditoPresumidoPRODEPE = 79,
        /// <summary>
        /// The accented identifier is legal C#, but code naming it must use the same accented
        /// character.
        /// </summary>
        CréditoPresumidoPRODEPEForadoNordeste = 80,
        ICMSDIFALLocaldeEntrega =81,
        ICMSFCPLocaldeEntrega =82,
        EstornoCreditoOperacoesIncentivadas = 83,

        Cclasstrib = 84,
        pRedAliqIBSUF = 85,
        pAliqEfetIBSUF = 86,
        pRedAliqIBSMun = 87,
        pAliqEfetIBSMun = 88,
        pRedAliqCBS = 89,
        pAliqEfetCBS = 90,
        CSTReg = 91,
        CclasstribReg = 92,
        pAliqEfetRegIBSUF = 93,
        vTribRegIBSMun = 94,
        pAliqEfetRegCBS = 95,
        vTribRegCBS = 96,
        pDifIBSUF = 97,
        vDifIBSUF = 98,
        pDifIBSMun = 99,
        vDifIBSMun = 100,
        pDifCBS = 101,
        vDifCBS = 102,
        ICMSAntecipadoSaldoATransportar = 103,
        FCPStAntecipado = 104,

        // Nomes que o encerramento da apuração usa para os mesmos tipos, e os tipos do regime especial de MG e da sub-apuração.
        ISS = Iss,
        ICMSProteGO = ProtegeGO,
        ICMSFundap = FUNDAP,
        ICMSSubstituicao = IcmsSt,
        DifAlqInterEstadual = IcmsDifAliquota,
        DifDIFALEmenda87 = DifalEC8715,
        /// <summary>
        /// Several aliases share one target: DifAlqInterEstadual and ICMSDifal are both 16,
        /// ICMSDifalST and DifDIFALEmenda87 are both 19, and FapoICMS and ICMSFCPDifal are both 21.
        /// </summary>
        ICMSDifal = IcmsDifAliquota,
        ICMSDifalST = DifalEC8715,
        ICMSStAntecipada = IcmsStAnt,
        FcpStAntecipadoRecolher = FCPStAntecipado,
        FapoICMS = ICMSFCombatePobreza,
        ICMSFCPDifal = ICMSFCombatePobreza,
        /// <summary>
        /// New explicit numbers resume here at 105, after FCPStAntecipado (104). Values 105 to 108
        /// are distinct members, and 109 is the next free value. A new member given a number
        /// already in use becomes another alias.
        /// </summary>
        IcmsCompPresumidoEntradas = 105,
        IcmsRcomp = 106,
        IcmsMetadeAliquotaDevolucao = 107,
        SubApuracao = 108,
        ICMSSubApuracao = SubApuracao

    }


    /// <summary>
    /// Periodicidade;
    /// </summary>
    public enum PeriodicidadeEnum
    {
        /// <summary>
        /// Diária;
        /// </summary>
        Daily = 1,

        /// <summary>
        /// Quinzenal;
        /// </summary>
        ThirdMonth = 2,

        /// <summary>
        /// Mensal;
        /// </summary>
        Monthly = 3,

        /// <summary>
        /// Anual;
        /// </summary>
        Annual = 4
    }

    /// <summary>
    /// Normal is 0, so an unset adjustment type reads as Normal.
    /// </summary>
    public enum TipoAjusteApuracaoMovimentoEnum
    {
        Normal = 0,
        Encerramento = 1,
    }
}
