/*
 * Holds fixed display strings for the DECRED sections and the register types R01 to R07. It also
 * has two helpers that each pair a DecredApuracao column name with a map from stored integer codes
 * to enum descriptions. The keys come from DecredApuracao.FieldsName, so renaming a column changes
 * the key a caller looks up.
 */
using System.Collections.Generic;
using GaldeZa.DI.DECRED.Dominio.Enumeradores;
using TaxOne.Tipos;

namespace GaldeZa.DI.DECRED.Dominio
{
    public static class DecredConstantes
    {
        public const string DADOS_CADASTRAIS = "Dados Cadastrais";
        public const string REGISTRO_R01 = "Registro Tipo R01 - Dados do Declarante";
        public const string REGISTRO_R02 = "Registro Tipo R02 - Dados do Representante Legal";
        public const string REGISTRO_R03 = "Registro Tipo R03 - Dados do Responsável Pelo Preenchimento";
        public const string PAGAMENTOS_EFETUADOS = "Pagamentos Efetuados";
        public const string REGISTRO_R04 = "Registro Tipo R04 - Pagamentos Efetuados Por Pessoas Físicas";
        public const string REGISTRO_R05 = "Registro Tipo R05 - Pagamentos Efetuados Por Pessoas Jurídicas";
        public const string PAGAMENTOS_EFETUADOS_CREDENCIADOS = "Repasses Efetuados Para Credenciados";
        public const string REGISTRO_R06 = "Registro Tipo R06 - Repasses Efetuados para Credenciados Pessoas Físicas";
        public const string REGISTRO_R07 = "Registro Tipo R07 - Repasses Efetuados para Credenciados Pessoas Jurídicas";

        /// <summary>
        /// Maps TipoDeclaracao codes to descriptions: a stored 1 resolves to
        /// DeclaracaoRetificadora's description and a stored 0 to DeclaracaoOriginal's. The keys
        /// are boxed Int32 values, so a lookup with a boxed long 1 finds nothing, because boxed
        /// values of different types are not equal.
        /// </summary>
        public static KeyValuePair<string, Dictionary<object, string>> ObterFormatacaoTipoDeclaracao()
        {
            var formatacao = new Dictionary<object, string>
            {
                { 0, TipoDeclaracaoEnum.DeclaracaoOriginal.GetDescription() },
                { 1, TipoDeclaracaoEnum.DeclaracaoRetificadora.GetDescription() }
            };

            return new KeyValuePair<string, Dictionary<object, string>>(DecredApuracao.FieldsName.TipoDeclaracao, formatacao);
        }

        /// <summary>
        /// TipoDeclarante codes run from 1 to 3 and there is no entry for 0. A default-initialised
        /// TipoDeclarante therefore has no description here.
        /// </summary>
        public static KeyValuePair<string, Dictionary<object, string>> ObterFormatacaoTipoDeclarante()
        {
            var formatacao = new Dictionary<object, string>
            {
                { 1, TipoDeclaranteEnum.PJEmissoraCartaoCredito.GetDescription()},
                { 2, TipoDeclaranteEnum.PJAdministracaoEstabelecimentosCapturaCartaoCredito.GetDescription()},
                { 3, TipoDeclaranteEnum.PJSituacao1E2.GetDescription()}
            };
            
            return new KeyValuePair<string, Dictionary<object, string>>(DecredApuracao.FieldsName.TipoDeclarante, formatacao);
        }
    }
}
