/*
 * Coded options for DIMP records, such as environment, authorization kind, file purpose, operation
 * nature, technology, card brand and yes/no indicators. Most enums pin explicit numbers. The
 * others take the implicit C# sequence, so reordering their members changes their values.
 */
using System;
using System.ComponentModel;

namespace GaldeZa.DI.DIMP.Dominio.Enum
{
    public enum TipoAmbienteEnum
    {
        Producao = 1,
        Homologacao = 2,
    }
    public enum TipoAutorizacaoEnum
    {
        Inclusao = 1,
        Exclusao = 2,
    }
    public enum CodigoFinalidadeEnum
    {
        RemessaArquivoNormal = 1,
        RemessaArquivoRetificacao = 2,
        RemessaArquivoIntimacao = 3,
        RemessaArquivoZerado = 4,
        RemessaArquivoEncerramento = 5,
        AutorizacaoInstituicaoParceiro = 6,
        OperacoesDispensadas = 7,
        NaoRealizaOperacoes = 8,
        ApenasTransacoeesWhiteLabel = 9
    }

    /// <summary>
    /// Nenhum is -1, so by implicit increment CPF becomes 0 and CNPJ becomes 1. Inserting a member
    /// before CPF would shift both.
    /// </summary>
    public enum NaturezaJuridicaOrigemEnum
    {
        Nenhum = -1,
        CPF,
        CNPJ

    }

    /// <summary>
    /// Nao is 0 and Sim is 1, so an unassigned field defaults to Nao.
    /// </summary>
    public enum DetemInfoSellerEnum
    {
        Nao,
        Sim
    }

    /// <summary>
    /// Values run 1 to 11 without gaps, and the two Excluido members hold 9 and 10, so
    /// RecepcaoPagamentoEstabelecimento stays at 11.
    /// </summary>
    public enum NaturezaOperacaoEnum
    {
        CartaoCredito = 1,
        CartaoDebito = 2,
        Boleto = 3,
        Transferencia = 4,
        PagamentoDinheiro = 5,
        Pix = 6,
        Voucher = 7,
        Saque = 8,
        Excluido = 9,
        Excluido2 = 10,
        RecepcaoPagamentoEstabelecimento = 11
    }

    public enum TipoTecnologiaEnum
    {
        TEF_POS_INTEGRADOS = 1,
        MOBILE = 2,
        POS = 3,
        E_COMMERCE = 4,
        Demais_Tecnologia = 5,
        URA_MOTO = 6,
        Pagamento_Efetuado = 7,
        Conta_Individual = 8,
        COnta_Conjunta = 9
    }

    /// <summary>
    /// Each Description attribute holds a text label for its member. EmBranco is 0 and is therefore
    /// the default, and 98 and 99 leave a gap after 4.
    /// </summary>
    public enum OpcaoBandeiraDoCartaoEnum
    {

        [Description("Em branco")]
        EmBranco = 0,
        [Description("Visa")]
        Visa = 1,
        [Description("Mastercard")]
        Mastercard = 2,
        [Description("American Express")]
        AmericanExpress = 3,
        [Description("Sorocred")]
        Sorocred = 4,
        [Description("Cartão Loja")]
        CartaoLoja = 98,
        [Description("Outros")]
        Outros = 99
    }

    public enum TerminalEnum
    {
        Proprio = 0,
        Terceiro = 1
    }

    /// <summary>
    /// Values are implicit: ChargeBack is 0, CancelamentoOperacional is 1 and CorrecaoLancamento is
    /// 2.
    /// </summary>
    public enum TipoCancelamentoEnum
    {
        ChargeBack,
        CancelamentoOperacional,
        CorrecaoLancamento
    }

    /// <summary>
    /// Nenhum at -1 is a third state apart from Nao at 0, which is the default of an unassigned
    /// field.
    /// </summary>
    public enum ExisteTransacoesEnum
    {
        Nenhum = -1,
        Nao = 0,
        Sim = 1
    }

    public enum IndicadorOperacaoComercialPagamentoEnum
    {
        NaoRealizaIntermediacaoOuServico,
        RealizaIntermediacaoOuServico
    }

    /// <summary>
    /// As with ExisteTransacoesEnum, Nenhum is -1, and Dinamico at 0 is the default.
    /// </summary>
    public enum IndicadorTipoPixEnum
    {
        Nenhum = -1,
        Dinamico = 0,
        Estatico = 1
    }

    /// <summary>
    /// Nao is 0 and Sim is 1 by implicit numbering, so an unassigned value reads as Nao.
    /// </summary>
    public enum LiquidantePertenceEnum
    {
        Nao,
        Sim
    }

}
