/*
 * Holds the code values for NFTS status, service taxation, document type, indicator and retained
 * ISS as static strings. SituacaoNormal "N" and TributacaoServicoNormal "T" equal the defaults
 * that RegistroE2 writes for SituacaoNFTS and TributacaoServico.
 */
namespace GaldeZa.DI.NFTS.Service
{
    public static class ConstantesNFTS
    {
        //DI-IRPRET-NFTS-SITUACAO
        public static string SituacaoRegular = "00";
        public static string SituacaoNormal = "N";
        public static string SituacaoCancelada = "C";

        //DI-IRPRET-NFTS-SERVICO
        public static string TributacaoServicoNormal = "T";
        public static string TributacaoServicoImune = "I";
        public static string TributacaoServicoSuspenso = "J";

        //DI-IRPRET-3-TIPO-DOCUMENTO
        public static string Cpf = "1";
        public static string Cnpj = "2";
        public static string Exterior = "3";

        //DI-IRPRET-2-INDICADOR
        public static string CfopEntrada = "3";
        public static string CfopSaida = "7";

        //DI-IRPRET-NFTS-FORNECEDOR-RETIDO
        public static string ISSRetidoPeloTomado = "1";
        /// <summary>
        /// The retained-ISS codes run from "1" to "5" as one-character strings, which fits the
        /// one-character ISSRetido field of RegistroE2.
        /// </summary>
        public static string NftsSemIssRetido = "2";
        public static string IssRetidoPeloItermediario = "3";
        public static string IssRetidorPeloTomador = "4";
        public static string IssRetidorPeloTomadorDescuprimento = "5";
    }
}
