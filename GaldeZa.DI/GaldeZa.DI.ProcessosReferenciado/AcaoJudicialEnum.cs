/*
 * Lists the types of judicial decision for a referenced process.
 */
namespace GaldeZa.DI.ProcessosReferenciado
{
    /// <summary>
    /// Values 12–17 and 19 repeat 2–7 and 9 with 10 added, and their names add the suspension of
    /// the contribution's enforceability. 10, 11 and 18 are not members. There is no zero member,
    /// so default(AcaoJudicialEnum) has no name.
    /// </summary>
    public enum AcaoJudicialEnum
    {
        DecisaoJudicialTransitadaJulgadoFavorPessoaJuridica = 1,
        DecisaoJudicialNaoTransitadaJulgadoFavorPessoaJuridica = 2,
        DecisaoJudicialOriundaLiminarMandadoSegurança = 3,
        DecisaoJudicialOriundaLiminarMedidaCautelar = 4,
        DecisaoJudicialOriundaAntecipacaoTutela = 5,
        DecisaoJudicialVinculadaDepositoAdministrativoJudicialMontanteIntegral = 6,
        MedidaJudicialPessoaJuridicaNaoautor = 7,
        SumulaVinculanteAprovadaPeloSTF = 8,
        DecisaoJudicialLiminarMandadoSegurançaColetivo = 9,
        DecisaoJudicialNaoTransitadaJulgadoFavorPessoaJuridicaExigibilidadeSuspensaContribuicao = 12,
        DecisaoJudicialOriundaLiminarMandadoSegurancaExigibilidadeSuspensaContribuicao = 13,
        DecisaoJudicialOriundaLiminarMedidaCautelarExigibilidadeSuspensaContribuicao = 14,
        DecisaoJudicialOriundaAntecipacaoTutelaExigibilidadeSuspensaContribuicao = 15,
        DecisaoJudicialVinculadaDepositoAdministrativoJudicialMontanteIntegralExigibilidadeSuspensaContribuicao = 16,
        MedidaJudicialPessoaJuridicaNãoEOAutorExigibilidadeSuspensaContribuicao = 17,
        DecisaoJudicialOriundaLiminarMandadSegurançaColetivoExigibilidadeSuspensaContribuicao = 19,
        Outros = 99,
        /// <summary>
        /// This alias shares the value 3 with DecisaoJudicialOriundaLiminarMandadoSegurança. A
        /// switch on the value cannot tell the two names apart.
        /// </summary>
        MandadoSeguranca = DecisaoJudicialOriundaLiminarMandadoSegurança,
    }

}
