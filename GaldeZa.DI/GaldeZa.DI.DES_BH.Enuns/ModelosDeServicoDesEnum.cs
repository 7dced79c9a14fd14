/*
 * Lists the service document models as numbered codes, each with a Description attribute from
 * System.ComponentModel holding its readable label. The numbers are explicit and not contiguous:
 * 18 and 19 are absent after 17, and 27 is absent between 26 and 28. A member's code therefore
 * cannot be found from its position or by adding one to its neighbour.
 */
using System.ComponentModel;

namespace GaldeZa.DI.DES_BH.Enuns
{
    /// <summary>
    /// Each member's integer value is the code itself, so casting an input number gives a named
    /// member only for the listed codes; Enum.IsDefined returns false for 18, 19 or 27.
    /// </summary>
    public enum ModelosDeServicoDesEnum
    {
        [Description("NF de Serviços")]
        NfServico = 1,

        [Description("NF Fatura de Serviços")]
        NfFaturaDeServico = 2,

        [Description("NF de Serviços Avulsa")]
        NfDeServicosAvulsa = 3,

        [Description("Ingresso Fiscal")]
        IngressoFiscal = 4,

        [Description("NFS-e – Nota Fiscal de Serviços Eletrônica")]
        NfServicoEletronica = 5,

        [Description("NF Serviços de Conhecimentos de Transporte")]
        NfDeServicosDeConhecimentosDeTransporte = 6,

        [Description("NF de Venda e Serviços Modelo 1")]
        NfVendaDeServicosModelo1 = 7,

        [Description("NF Fatura de Venda e Serviços Modelo 1")]
        NfFaturaDeVendaEServicosModelo1 = 8,

        [Description("NF de Venda e Serviços Modelo 1A")]
        NfDeVendaEServicoModelo1A = 9,

        [Description("NF Fatura de Venda e Serviços Modelo 1A")]
        NfFaturaFaturaDeVendaEServicoModelo1A = 10,

        [Description("NF de Venda e Serviços Transporte")]
        NfDeVendaEServicoTransporte = 11,

        [Description("NF Fatura de Venda e Serviços de Transporte")]
        NfFaturaDeVendaEServicoDeTransporte = 12,

        [Description("Cupom Fiscal")]
        CuponFiscal = 13,

        [Description("DANFE – Documento Auxiliar da NF-e /NF-e – Nota Fiscal Eletrônica")]
        Danf = 14,

        /// <summary>
        /// Code 15 stays a member although its label says it is unused in DES 3.0, so a parsed 15
        /// still maps to a defined value.
        /// </summary>
        [Description("Não utilizado na DES 3.0")]
        NaoUrilizadoNaDes3 = 15,

        [Description("NF de Outros Municípios")]
        NfDeOutrosMunicipios = 16,

        [Description("Outros Documentos")]
        OutrosDocumentos = 17,

        [Description("Borderô")]
        Bordero = 20,

        [Description("Transporte Coletivo Urbano")]
        TransporteColetivoUrbano = 21,

        [Description("F.I.E.S./Bolsas Escolares")]
        FiesBolsasEscolares = 22,

        [Description("RPA – Recibo de Pagamento de Autônomo")]
        RPA = 23,

        [Description("CT - Conhecimento de Transporte")]
        ConhecimentoDeTransporte = 24,

        [Description("DACTE – Documento Auxiliar do CT-e/CT-e – Conhecimento de Transporte Eletrônico")]
        DCTE = 25,

        [Description("NF de Serviço de Telecomunicação")]
        NotaFiscalDeServicoDeTelecomunicacao = 26,

        [Description("NFS-e – Nota Fiscal de Serviços Eletrônica Nacional")]
        NfServicoEletronicaNacional = 28
    }
}
