/*
 * Provides the fixed list of judicial-action codes as a lookup domain keyed by AcaoJudicialEnum
 * and bound to the table named in Definition.TableName. The constructor only subscribes to
 * OnBeforeLoadValues. When that event is raised, the handler assigns InicialValues a new list of
 * seventeen ID/description pairs, so each raise replaces the list rather than appending to it.
 * ProcessoReferenciado stores one of these codes as the integer AcaojudicialId and reads it back
 * through AcaoJudicialReferenciadoEnum.
 */
namespace GaldeZa.DI.ProcessosReferenciado
{
    using System;
    using System.Collections.Generic;
    using Obberel.DI;

    [Serializable]
    public class AcaoJudicial : TableAdapterDomain<AcaoJudicialEnum>
    {
        #region Construtor

        public AcaoJudicial()
            : base(Definition.TableName)
        {
            // The subscription is per instance, so each AcaoJudicial created, including those
            // inside the seed list, carries its own handler, yet none of them builds a list until
            // its own event is raised.
            this.OnBeforeLoadValues += OnOnBeforeLoadValues;

        }

        #endregion

        #region Metodos

        private void OnOnBeforeLoadValues(object sender, TableAdapterEventArgs tableAdapterEventArgs)
        {
            // Entries 10 to 16 repeat the decision kinds of entries 2 to 7 and 9 with a suffix
            // about suspended enforceability of the contribution. Entries 1 and 8 have no such
            // counterpart, and Outros closes the list. The Description strings are only the text
            // paired with each code, while each ID is a distinct AcaoJudicialEnum member, the type
            // ProcessoReferenciado casts its stored integer back to.
            InicialValues = new List<TableAdapter>()
            {
                new AcaoJudicial(){ID=AcaoJudicialEnum.DecisaoJudicialTransitadaJulgadoFavorPessoaJuridica,Description="Decisão Judicial Transitada em Julgado, a favor da Pessoa Jurídica"},
                new AcaoJudicial(){ID=AcaoJudicialEnum.DecisaoJudicialNaoTransitadaJulgadoFavorPessoaJuridica,Description="Decisão Judicial Não Transitada em Julgado, a favor da Pessoa Jurídica"},
                new AcaoJudicial(){ID=AcaoJudicialEnum.DecisaoJudicialOriundaLiminarMandadoSegurança,Description="Decisão Judicial oriunda de Liminar em Mandado de Segurança"},
                new AcaoJudicial(){ID=AcaoJudicialEnum.DecisaoJudicialOriundaLiminarMedidaCautelar,Description="Decisão Judicial oriunda de Liminar em Medida Cautelar"},
                new AcaoJudicial(){ID=AcaoJudicialEnum.DecisaoJudicialOriundaAntecipacaoTutela,Description="Decisão Judicial oriunda de Antecipação de Tutela"},
                new AcaoJudicial(){ID=AcaoJudicialEnum.DecisaoJudicialVinculadaDepositoAdministrativoJudicialMontanteIntegral,Description="Decisão Judicial Vinculada a Depósito Administrativo ou Judicial em Montante Integral"},
                new AcaoJudicial(){ID=AcaoJudicialEnum.MedidaJudicialPessoaJuridicaNaoautor,Description="Medida Judicial em que a Pessoa Jurídica não é o autor"},
                new AcaoJudicial(){ID=AcaoJudicialEnum.SumulaVinculanteAprovadaPeloSTF,Description="Súmula Vinculante aprovada pelo STF"},
                new AcaoJudicial(){ID=AcaoJudicialEnum.DecisaoJudicialLiminarMandadoSegurançaColetivo,Description="Decisão judicial oriunda de liminar em mandado de segurança coletivo"},
                new AcaoJudicial(){ID=AcaoJudicialEnum.DecisaoJudicialNaoTransitadaJulgadoFavorPessoaJuridicaExigibilidadeSuspensaContribuicao,Description="Decisão judicial não transitada em julgado, a favor da pessoa jurídica - Exigibilidade suspensa d ccontribuição"},
                new AcaoJudicial(){ID=AcaoJudicialEnum.DecisaoJudicialOriundaLiminarMandadoSegurancaExigibilidadeSuspensaContribuicao,Description="Decisão judicial oriunda de liminar em mandado de segurança - Exigibilidade suspensa de contribuição"},
                new AcaoJudicial(){ID=AcaoJudicialEnum.DecisaoJudicialOriundaLiminarMedidaCautelarExigibilidadeSuspensaContribuicao,Description="Decisão judicial oriunda de liminar em medida cautelar - Exigibilidade suspensa de contribuição"},
                new AcaoJudicial(){ID=AcaoJudicialEnum.DecisaoJudicialOriundaAntecipacaoTutelaExigibilidadeSuspensaContribuicao,Description="Decisão judicial oriunda de antecipação de tutela - Exigibilidade suspensa de contribuição"},
                new AcaoJudicial(){ID=AcaoJudicialEnum.DecisaoJudicialVinculadaDepositoAdministrativoJudicialMontanteIntegralExigibilidadeSuspensaContribuicao,Description="Decisão judicial vinculada a depósito administrativo ou judicial em montante integral - Exigibilidade suspensa de contribuição"},
                new AcaoJudicial(){ID=AcaoJudicialEnum.MedidaJudicialPessoaJuridicaNãoEOAutorExigibilidadeSuspensaContribuicao,Description="Medida judicial em que a pessoa jurídica não é o autor - Exigibilidade suspensa de contribuição"},
                new AcaoJudicial(){ID=AcaoJudicialEnum.DecisaoJudicialOriundaLiminarMandadSegurançaColetivoExigibilidadeSuspensaContribuicao,Description="Decisão judicial oriunda de liminar em mandado de segurança coletivo - Exigibilidade suspensa de contribuição"},
                new AcaoJudicial(){ID=AcaoJudicialEnum.Outros,Description="Outros"},


            };
        }
        #endregion

        #region Definition

        public struct Definition
        {
            #region Metodos (static)

            /// <summary>
            /// Passed to the base constructor as this domain's table name, and it is spelled the
            /// same as the enum type's name.
            /// </summary>
            public static readonly string TableName = "AcaoJudicialEnum";


            #endregion
        }

        #endregion

    }
}
