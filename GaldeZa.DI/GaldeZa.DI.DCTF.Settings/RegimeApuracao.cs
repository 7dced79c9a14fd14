/*
 * Provides a fixed lookup of calculation regimes keyed by RegimeApuracaoDctfEnum. The constructor
 * passes the Definition table name to TableAdapterDomain and subscribes to OnBeforeLoadValues.
 * That handler sets InicialValues to five entries, each pairing an enum member with its Definition
 * description.
 */
namespace GaldeZa.DI.DCTF.Settings
{
    using Obberel.DI;
    using System.Collections.Generic;

    public class RegimeApuracao : TableAdapterDomain<RegimeApuracaoDctfEnum>
    {

        #region Struct

        /// <summary>
        /// Holds the table name and five descriptions, each used once by the handler.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "RegimeApuracaoDctfEnum";
            public static readonly string DescricaoNaoPreenchido = "Não preenchido";
            public static readonly string DescricaoNaoCumulativo = "Não-cumulativo";
            public static readonly string DescricaoCumulativo = "Cumulativo";
            public static readonly string DescricaoNaoCumulativoCumulativo = "Não-cumulativo e Cumulativo";
            public static readonly string DescricaoNaoAplica = "Não se aplica";
        }

        #endregion Struct

        #region Construtores

        public RegimeApuracao() : base(Definition.TableName)
        {
            OnBeforeLoadValues += RegimeApuracao_OnBeforeLoadValues;
        }

        /// <summary>
        /// Replaces InicialValues with a new list on every raise, so entries are not duplicated.
        /// The enum names use ã while the Definition names use a plain a, so the two are matched by
        /// meaning; for example, NãoCumulativo pairs with DescricaoNaoCumulativo.
        /// </summary>
        private void RegimeApuracao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            this.InicialValues = new List<TableAdapter>
            {
                new RegimeApuracao() { ID = RegimeApuracaoDctfEnum.NãoPreenchido
                                            , Description = Definition.DescricaoNaoPreenchido },

                new RegimeApuracao() { ID = RegimeApuracaoDctfEnum.NãoCumulativo
                                            , Description = Definition.DescricaoNaoCumulativo },

                new RegimeApuracao() { ID = RegimeApuracaoDctfEnum.Cumulativo
                                            , Description = Definition.DescricaoCumulativo },

                new RegimeApuracao() { ID = RegimeApuracaoDctfEnum.NãoCumulativoCumulativo
                                            , Description = Definition.DescricaoNaoCumulativoCumulativo },

                new RegimeApuracao() { ID = RegimeApuracaoDctfEnum.NãoAplica
                                            , Description = Definition.DescricaoNaoAplica },
            };
        }

        #endregion Construtores
    }
}
