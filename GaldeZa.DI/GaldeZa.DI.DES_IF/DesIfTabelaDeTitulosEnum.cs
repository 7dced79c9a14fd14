/*
 * Institution title codes numbered contiguously from 0. Because BancosMultiplos is 0, it is also
 * the value of any unset field of this type. An uninitialised value therefore looks the same as a
 * deliberate choice of multiple banks.
 */
namespace GaldeZa.DI.DES_IF
{
    /// <summary>
    /// Conforme HELP DES WEB.PDF - PREENCHIMENTO DO ARQUIVO DA DESIF 2021
    /// </summary>
    public enum DesIfTabeladeTitulosEnum
    {
        BancosMultiplos = 0,
        BancosComerciaiseBancodeCambio = 1,
        BancosdeDesenvolvimento = 2,
        AgenciasdeFomentooudeDesenvolvimento = 3,
        BancosdeInvestimentos = 4,
        SociedadesdeCreditoFinanciamentoeInvestimento = 5,
        SociedadesdeCreditoaoMicroempreendedor = 6,
        SociedadesdeArrendamentoMercantil = 7,
        SociedadesCorretorasdeTituloseValoresMobiliarioseCambio = 8,
        SociedadesDistribuidorasdeTituloseValoresMobiliarios = 9,
        SociedadesdeCreditoImobiliarioeAssociacoesdePoupancaeEmprestimo = 10,
        CompanhiasHipotecarias = 11,
        CaixasEconomicas = 12,
        CooperativasdeCredito = 13,
        BancodoBrasilSA = 14,
        CaixaEconomicaFederal = 15,
        BancoNacionaldeDesenvolvimentoEconomicoeSocial = 16,
        AdministradorasdeConsorcio = 17,
        EmpresasemLiquidacaoExtrajudicial = 18,
        InstituicaoDePagamento = 19
    }
}
