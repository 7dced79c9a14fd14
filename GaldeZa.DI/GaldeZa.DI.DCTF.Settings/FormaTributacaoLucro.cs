/*
 * Provides a fixed lookup of profit-taxation forms keyed by FormaTributacaoLucroDctfEnum and
 * stored under the table name in Definition. The constructor passes that name to
 * TableAdapterDomain and subscribes to OnBeforeLoadValues. When the base raises that event, the
 * handler fills InicialValues with seven instances, each pairing an enum member as ID with a
 * Description taken from the Definition constants.
 */
namespace GaldeZa.DI.DCTF.Settings
{
    using Obberel.DI;
    using System.Collections.Generic;

    public class FormaTributacaoLucro : TableAdapterDomain<FormaTributacaoLucroDctfEnum>
    {

        #region Struct

        /// <summary>
        /// Holds the table name and the description texts; the handler reads these constants, so
        /// editing a text here changes the Description stored for that ID.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "FormaTributacaoLucroDctfEnum";
            public static readonly string DescricaoRealTrimestral = "Real/Trimestral";
            public static readonly string DescricaoRealEstimativa = "Real/Estimativa";
            public static readonly string DescricaoPresumido = "Presumido";
            public static readonly string DescricaoArbitrado = "Arbitrado";
            public static readonly string DescricaoImuneIRPJ = "Imune do IRPJ";
            public static readonly string DescricaoIsentaIRPJ = "Isenta do IRPJ";
            public static readonly string DescricaoDeclaranteNaoContribuinteIRPJ = "Declarante não é Contribuinte do IRPJ";
            public static readonly string DescricaoOptantePeloSimplesNacional = "Optante pelo Simples Nacional";
        }

        #endregion Struct

        #region Construtores

        public FormaTributacaoLucro() : base(Definition.TableName)
        {
            // Every instance subscribes its own handler, including each entry the handler itself
            // builds, because those entries also run this constructor.
            OnBeforeLoadValues += FormaTributacaoLucro_OnBeforeLoadValues;
        }

        private void FormaTributacaoLucro_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Assigning a new list replaces whatever InicialValues held, so raising the event
            // twice still leaves seven entries rather than fourteen. Each entry is a fresh
            // FormaTributacaoLucro whose ID is an enum member and whose Description is the
            // matching Definition string.
            this.InicialValues = new List<TableAdapter>
            {
                new FormaTributacaoLucro() { ID = FormaTributacaoLucroDctfEnum.RealTrimestral
                                            , Description = Definition.DescricaoRealTrimestral },

                new FormaTributacaoLucro() { ID = FormaTributacaoLucroDctfEnum.RealEstimativa
                                            , Description = Definition.DescricaoRealEstimativa },

                new FormaTributacaoLucro() { ID = FormaTributacaoLucroDctfEnum.Presumido
                                            , Description = Definition.DescricaoPresumido },

                new FormaTributacaoLucro() { ID = FormaTributacaoLucroDctfEnum.Arbitrado
                                            , Description = Definition.DescricaoArbitrado },

                new FormaTributacaoLucro() { ID = FormaTributacaoLucroDctfEnum.ImuneIRPJ
                                            , Description = Definition.DescricaoImuneIRPJ },

                new FormaTributacaoLucro() { ID = FormaTributacaoLucroDctfEnum.IsentaIRPJ
                                            , Description = Definition.DescricaoIsentaIRPJ },

                new FormaTributacaoLucro() { ID = FormaTributacaoLucroDctfEnum.DeclaranteNaoContribuinteIRPJ
                                            , Description = Definition.DescricaoDeclaranteNaoContribuinteIRPJ },
            };
        }

        #endregion Construtores
    }
}
