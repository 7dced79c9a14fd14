/*
 * Supplies the eleven suspension-reason options keyed by MotivoSuspensaoEnum, the type behind
 * ListaSuspensoes.MotivoSuspensaoEnum. The constructor hooks OnBeforeLoadValues. The handler
 * replaces InicialValues with one new instance per member and takes each label from Definition.
 * NaoPreenchido leads the list, as it does in IndicadorDeDeposito and IndicadorDoProcesso.
 */
using Obberel.DI;

namespace GaldeZa.DI.DCTF.Settings
{
    public class MotivoDaSuspensao : TableAdapterDomain<MotivoSuspensaoEnum>
    {
        #region Definição da DI
        /// <summary>
        /// Labels are public static readonly strings, so they can be read without an instance or a
        /// load. Each label is used exactly once in the handler, in the same order as declared
        /// here.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "MotivoDaSuspensaoMITEnum";
            public static readonly string DescricaoNaoPreenchido = "Não Preenchido";
            public static readonly string DescricaoLiminarMandadoSeguranca = "Liminar em Mandado de Segurança";
            public static readonly string DescricaoDepositoJudicialMontanteIntegral = "Depósito judicial do montante integral";
            public static readonly string DescricaoAntecipacaoTutela = "Antecipação de tutela";
            public static readonly string DescricaoLiminarMedidaCautelar = "Liminar em Medida Cautelar";
            public static readonly string DescricaoSentencaMandadoSegurancaFavoravel = "Sentença em Mandado de Segurança favorável ao contribuinte";
            public static readonly string DescricaoSentencaAcaoOrdinarioFavoravel = "Sentença em Ação Ordinária favorável ao contribuiente e confirmada pelo TRF";
            public static readonly string DescricaoAcordaoTRFFavoravel = "Acórdão do TRF favorável ao contribuinte";
            public static readonly string DescricaoAcordaoSTJRecursoEspecialFavoravel = "Acórdão do STJ em Recurso Especial favorável ao contribu";
            public static readonly string DescricaoAcordaoSTFRecursoExtraordinarioFavoravel = "Acórdão do STF em Recurso Extraordinário favorável ao contribuinte";
            public static readonly string DescricaoSentenca1aInstanciaNaoTransitada = "Sentença de 1ª instância não transitada em julgado com efeito suspensivo";
        }
        #endregion

        public MotivoDaSuspensao() : base(Definition.TableName)
        {
            // Hooking the event in the constructor gives every instance its own subscription,
            // including the instances built inside the list.
            OnBeforeLoadValues += MotivoDaSuspensao_OnBeforeLoadValues;
        }

        private void MotivoDaSuspensao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Assigned fresh on each firing, so a second load replaces the list instead of
            // extending it. A new MotivoSuspensaoEnum member appears here only if an entry and a
            // Definition label are added for it.
            InicialValues = new System.Collections.Generic.List<TableAdapter>
            {
                new MotivoDaSuspensao(){ID = MotivoSuspensaoEnum.NaoPreenchido, Description = Definition.DescricaoNaoPreenchido},
                new MotivoDaSuspensao(){ID = MotivoSuspensaoEnum.LiminarMandadoSeguranca, Description = Definition.DescricaoLiminarMandadoSeguranca},
                new MotivoDaSuspensao(){ID = MotivoSuspensaoEnum.DepositoJudicialMontanteIntegral, Description = Definition.DescricaoDepositoJudicialMontanteIntegral},
                new MotivoDaSuspensao(){ID = MotivoSuspensaoEnum.AntecipacaoTutela, Description = Definition.DescricaoAntecipacaoTutela},
                new MotivoDaSuspensao(){ID = MotivoSuspensaoEnum.LiminarMedidaCautelar, Description = Definition.DescricaoLiminarMedidaCautelar},
                new MotivoDaSuspensao(){ID = MotivoSuspensaoEnum.SentencaMandadoSegurancaFavoravel, Description = Definition.DescricaoSentencaMandadoSegurancaFavoravel},
                new MotivoDaSuspensao(){ID = MotivoSuspensaoEnum.SentencaAcaoOrdinarioFavoravel, Description = Definition.DescricaoSentencaAcaoOrdinarioFavoravel},
                new MotivoDaSuspensao(){ID = MotivoSuspensaoEnum.AcordaoTRFFavoravel, Description = Definition.DescricaoAcordaoTRFFavoravel},
                new MotivoDaSuspensao(){ID = MotivoSuspensaoEnum.AcordaoSTJRecursoEspecialFavoravel, Description = Definition.DescricaoAcordaoSTJRecursoEspecialFavoravel},
                new MotivoDaSuspensao(){ID = MotivoSuspensaoEnum.AcordaoSTFRecursoExtraordinarioFavoravel, Description = Definition.DescricaoAcordaoSTFRecursoExtraordinarioFavoravel},
                new MotivoDaSuspensao(){ID = MotivoSuspensaoEnum.Sentenca1aInstanciaNaoTransitada, Description = Definition.DescricaoSentenca1aInstanciaNaoTransitada},
            };
        }
    }
}
