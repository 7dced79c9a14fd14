/*
 * Provides a fixed lookup of legal-entity qualifications keyed by
 * QualificacaoPessoaJuridicaDctfEnum and stored under the table name in Definition. The
 * constructor passes that name to TableAdapterDomain and subscribes to OnBeforeLoadValues. The
 * handler then sets InicialValues to twelve entries, each pairing an enum member with a Portuguese
 * description. Unlike the other lookups, the description texts are written inline rather than kept
 * as Definition constants.
 */
namespace GaldeZa.DI.DCTF.Settings
{
    using Obberel.DI;
    using System.Collections.Generic;

    public class QualificacaoPessoaJuridica : TableAdapterDomain<QualificacaoPessoaJuridicaDctfEnum>
    {
        #region Struct

        /// <summary>
        /// Only the table name is kept here; the descriptions live in the handler below.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "QualificacaoPessoaJuridicaDctfEnum";
        }

        #endregion Struct

        #region Construtores

        public QualificacaoPessoaJuridica() : base(Definition.TableName)
        {
            // Each instance subscribes its own handler, including the twelve instances the handler
            // builds.
            OnBeforeLoadValues += QualificacaoPessoaJuridica_OnBeforeLoadValues;
        }

        /// <summary>
        /// Assigning a new list replaces the previous InicialValues, so the event can be raised
        /// repeatedly without duplicating entries. Some enum member names contain accented letters
        /// such as ç and ã, which C# accepts in identifiers, so a rename here must match the enum
        /// exactly.
        /// </summary>
        private void QualificacaoPessoaJuridica_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Editing a description changes only the text paired with that ID. The entries keep
            // the order in which they are written in this list.
            this.InicialValues = new List<TableAdapter>
            {
                new QualificacaoPessoaJuridica() { ID = QualificacaoPessoaJuridicaDctfEnum.Financeira
                                            , Description = "Financeira" },

                 new QualificacaoPessoaJuridica() { ID = QualificacaoPessoaJuridicaDctfEnum.SociedadeSeguradoraCapitalizacao
                                            , Description = "Sociedade Seguradora, de Capitalização ou Entidade Aberta de Previdência Complementar (com fins lucrativos)" },

                 new QualificacaoPessoaJuridica() { ID = QualificacaoPessoaJuridicaDctfEnum.CorretoraAutonomaSeguro
                                            , Description = "Corretora Autônoma de Seguro" },

                 new QualificacaoPessoaJuridica() { ID = QualificacaoPessoaJuridicaDctfEnum.CooperativaCredito
                                            , Description = "Cooperativa de Crédito" },

                 new QualificacaoPessoaJuridica() { ID = QualificacaoPessoaJuridicaDctfEnum.EntidadeFechadaPrevidencia
                                            , Description = "Entidade Fechada de Previdência Complementar ou Entidade Aberta de Previdência Complementar (sem fins lucrativos)" },

                  new QualificacaoPessoaJuridica() { ID = QualificacaoPessoaJuridicaDctfEnum.SociedadeCooperativa
                                            , Description = "Sociedade Cooperativa" },

                  new QualificacaoPessoaJuridica() { ID = QualificacaoPessoaJuridicaDctfEnum.PJGeral
                                            , Description = "PJ em Geral" },

                  new QualificacaoPessoaJuridica() { ID = QualificacaoPessoaJuridicaDctfEnum.SociedadeCooperativaProducaoAgropecuaria
                                            , Description = "Sociedade Cooperativa de Produção Agropecuária ou de Consumo" },

                  new QualificacaoPessoaJuridica() { ID = QualificacaoPessoaJuridicaDctfEnum.AutarquiaFundaçãoPublica
                                            , Description = "Autarquia/Fundação Pública" },

                  new QualificacaoPessoaJuridica() { ID = QualificacaoPessoaJuridicaDctfEnum.OrgãoPublicoAdministracaoDireta
                                            , Description = "Órgão Público da Administração Direta" },

                  new QualificacaoPessoaJuridica() { ID = QualificacaoPessoaJuridicaDctfEnum.EmpresaPublicaSociedadeEconomiaMista
                                            , Description = "Empresa Pública/Sociedade de Economia Mista/Demais PJ de que trata o inc. III, art. 34, Lei 10.833/2005" },

                  new QualificacaoPessoaJuridica() { ID = QualificacaoPessoaJuridicaDctfEnum.MaisUmaQualificacao
                                            , Description = "Mais de uma qualificação durante o mês" },


            };
        }

        #endregion   
    }
}
