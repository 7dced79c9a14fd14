/*
 * Shared text and number constants for COSIF remittances and reports: remittance type codes and
 * labels, register numbers with their descriptions, sign characters, account type codes, report
 * headers and environment labels. Since these are const, their values are compiled into each
 * caller, so changing one requires rebuilding the projects that use it.
 */
namespace GaldeZa.DI.COSIF.Dominio
{
    public static class ConstantesCosif
    {
        /// <summary>
        /// "I" and "S" are the same letters as the members of the documentoTipoRemessa enums.
        /// </summary>
        public const string TIPO_REMESSA_PRIMEIRA = "I";

        public const string TIPO_REMESSA_SUBSTITUICAO = "S";

        public const string TIPO_REMESSA_PRIMEIRA_DESC = "Primeira Remessa";

        public const string TIPO_REMESSA_SUBSTITUICAO_DESC = "Remessa De Substituição";

        public const string ABERTURA_IDENTIFICACAO = "Abertura e Identificação";

        public const string DESC_CABECALHO_REGISTROS = "Balancetes e Balanços Patrimoniais Analíticos";

        public const string DESC_REGISTRO_4010 = "[Registro 4010]-Balancetes";

        public const string DESC_REGISTRO_4016 = "[Registro 4016]-Balanços Patrimoniais Analíticos";

        public const int REGISTRO_4010 = 4010;

        /// <summary>
        /// These hold the actual register numbers, whereas TipoRegistroBacenEnum numbers
        /// Registro4010 as 1 and Registro4016 as 2.
        /// </summary>
        public const int REGISTRO_4016 = 4016;

        public const string DEMONSTRACOES_FINANCEIRAS = "Demonstrações Financeiras";

        public const string BALANCO_PATRIMONIAL = "Balanço Patrimonial";

        public const string SINAL_MAIS = "+";

        public const string SINAL_MENOS = "-";

        public const string TIPO_CONTA_ANALITICA = "A";

        public const string TIPO_CONTA_ANALITICA_DESC = "Analítica";

        /// <summary>
        /// "S" is also TIPO_REMESSA_SUBSTITUICAO, so only the context tells account type from
        /// remittance type.
        /// </summary>
        public const string TIPO_CONTA_SINTETICA = "S";

        public const string TIPO_CONTA_SINTETICA_DESC = "Sintética";

        public const string CABECALHO_RELATORIO_4010 = "4010 - Balancete Patrimonial Analítico";

        public const string CABECALHO_RELATORIO_4016 = "4016 - Balanço Patrimonial Analítico";

        public const string AMBIENTE_HOMOLOGACAO = "Homologação";

        /// <summary>
        /// The identifier itself contains accented letters and must be referenced exactly so.
        /// </summary>
        public const string AMBIENTE_PRODUÇÃO = "Produção";
    }
}
