/*
 * Gathers the fixed labels and codes used around the Recife escrituração: section and file names,
 * note model codes, a state abbreviation, tax regime codes, a country code and two placeholder
 * CPF/CNPJ values.
 */
namespace GaldeZa.DI.DES.DESRecifePE.Dominio
{
    public class ConstantesDESRecife
    {
        #region Escrituração

        public const string ESCRITURACAO = "Escrituração";
        public const string NOME_ARQUIVO = "Recife_Escrituracao";
        public const string REGISTROS = "Registros";
        public const string DETALHE = "Tipo 20 - Detalhe";
        public const string DETALHE_CUPONS = "Tipo 30 - Detalhe Cupons";
        public const string SERVICOS_RECEBIDOS = "Tipo 40 - Serviços Recebidos";
        #endregion
        #region Modelos de Notas
        public const string NF_SERVICO_MODELO_3 = "03";
        public const string NF_SERVICO_MODELO_3A = "3A";
        public const string NF_SERVICO_AVULSA = "3B";
        public const string NF_SERVICO_ELETRONICA = "99";
        public const string NF_SERVICO_MODELO_55 = "55";
        public const string NF_SERVICO_MODELO_17 = "17";
        #endregion
        #region Estados
        public const string ESTADO_PE = "PE";
        /// <summary>
        /// Unlike the other members, this one is static rather than const, so its value is read at
        /// run time and not compiled into callers.
        /// </summary>
        public static string RPA = "RPA";
        #endregion
        #region Regime Tributário do Estabelecimento
        public const short CODIGO_OPTANTE = 1;
        public const short CODIGO_NAO_OPTANTE = 2;
        public const short CODIGO_OPTANTE_MEI = 3;
        #endregion
        public const string CODIGO_PAIS_BRASIL = "1058";
        /// <summary>
        /// Fourteen zeros, the same count given to the CpfCnpjTomador column in DESRecifeDetalhe.
        /// </summary>
        public const string CPF_CNPJ_VAZIO = "00000000000000";
        public const string CPF_CNPJ_EXTERIOR = "99999999050";
    }
}
