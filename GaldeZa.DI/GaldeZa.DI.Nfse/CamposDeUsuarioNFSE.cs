/*
 * Gathers user-defined field names as public const strings, so the rest of the code can refer to
 * each field through one constant instead of repeating its literal. The class has no instance
 * members or behaviour and serves only as a named holder for the 54 values. All values but one
 * begin with U_TX_.
 */
namespace GaldeZa.DI.Nfse
{
    public class CamposDeUsuarioNfse
    {
        /// <summary>
        /// Because each value is const, it is copied into every assembly that uses it when that
        /// assembly is built; after a string here changes, each such assembly must be rebuilt, or
        /// it keeps the old text.
        /// </summary>
        public const string NUMERO_FISCAL_ELETRONICO = "U_TX_NDfe";
        public const string CODIGO_OBRA = "U_TX_CodObra";
        public const string CODIGO_ART = "U_TX_CodArt";
        public const string NATUREZA_OPERACAO = "U_TX_Ttrib";
        public const string ENDERECO_DE_PRESTACAO = "U_TX_EndPres";
        public const string CODIGO_CLASSIFICACAO_TRIBUTARIA_IMPOSTO = "U_TX_cclas";
        /// <summary>
        /// Differs from CODIGO_CLASSIFICACAO_TRIBUTARIA_IMPOSTO only by the missing underscore
        /// after U_TX. The two are separate field names, and a comparison against one never matches
        /// the other.
        /// </summary>
        public const string CODIGO_CLASSIFICACAO_TRIBUTARIA_IMPOSTO_ALTERNATIVO = "U_TXcclas";
        public const string CODIGO_CLASSIFICACAO_TRIBUTARIA_LINHA = "U_TX_cclasstr";
        /// <summary>
        /// Begins with the full value of CODIGO_CLASSIFICACAO_TRIBUTARIA_LINHA, so a prefix match
        /// on U_TX_cclasstr hits both fields; only an exact comparison tells them apart.
        /// </summary>
        public const string CODIGO_CLASSIFICACAO_TRIBUTARIA_REGULAR = "U_TX_cclasstrreg";
        public const string DESCONTO_CONDICIONADO = "U_TX_IsDeCon";
        public const string MOTIVO_CANCELAMENTO = "U_TX_CancelId";
        public const string QUERY_NFSE = "U_TX_QueryPrint";
        public const string MUNICIPIO_INCIDENCIA = "U_TX_MunIncidNfse";
        public const string MUNICIPIO_INCIDENCIA_IBS_CBS = "U_TX_MunIncidIbsCbsMunicipal";
        public const string INSTRUCOES_DE_PAGAMENTO = "U_TX_InstPgtoNfse";
        public const string DESCRICAO_MATERIAIS = "U_TX_DescMatNfse";
        public const string VALOR_MATERIAIS = "U_TX_ValorMatNfse";
        public const string NUMERO_ENCAPSULAMENTO = "U_TX_NrEncapsNfse";
        public const string INFORMAR_ALIQUOTA_ISS_NOTA_CONTROL = "U_TX_AliqIssNtCtrl";
        public const string INFORMAR_VALOR_ISS_NOTA_CONTROL = "U_TX_VlrIssNtCtrl";
        public const string CODIGO_CREDITO_PRESUMIDO = "U_TX_cCredPresumido";
        public const string RESPONSAVEL_RETENCAO = "U_TX_RespRetNfse";
        public const string TIPO_DE_ENTE_GOVERNAMENTAL = "U_TX_TpEnteGov";
        public const string CODIGO_PAIS_BACEN = "U_TX_CodBacen";
        public const string NOME_PAIS_BACEN = "U_TX_NomeBacen";
        public const string INFORMAR_ALIQUOTA_ISS_NACIONAL_DOC = "U_TX_InfAliqIssDoc";
        public const string INFORMAR_ALIQUOTA_ISS_NACIONAL_PN = "U_TX_InfAliqIssPn";
        public const string TIPO_OPERACAO_GOV_E_BENS_IMOVEIS = "U_TX_tpOper";
        public const string USO_CONSUMO_PESSOAL = "U_TX_IndFinal";
        public const string INDICADOR_DE_DESTINACAO = "U_TX_indDest";
        public const string REGRA_PARA_TOMADOR_RIBEIRAO_PRETO_SP = "U_TX_RegraImTomRibPreto";
        public const string DESC_LINHA_DEVE_DEDUZIR_BC = "U_TX_DescLinhaDeveDeduzirBc";
        public const string SERVICO_PRESTADO_EM_VIAS_PUBLICAS = "U_TX_ServicoPrestadoViasPublicas";
        public const string VALOR_TOTAL_RECEBIDO = "U_TX_TotalRec";
        public const string CFPS = "U_TX_Cfps";
        public const string CST = "U_TX_Cst";
        public const string CEI = "U_TX_CodCei";
        public const string DATA_DE_COMPETENCIA = "U_TX_DtComp";
        public const string SUBSTITUICAO = "U_TX_ToReplace";
        public const string CODIGO_PAIS = "U_TX_CodPais";
        public const string RPS_DPS_INTEGRACAO = "U_TX_RpsDpsIntegracao";
        public const string NUMERO_PROCESSO = "U_TX_NumProc";
        public const string TIPO_SUSPENSAO_ISS = "U_TX_tpSusp";
        public const string CONDICAO_DE_PAGAMENTO = "U_TX_CondPagamento";
        public const string OPERACAO_DE_FORNECIMENTO = "U_TX_cIndOp";
        public const string TIPO_IMUNIDADE_ISSQN = "U_TX_tpImunidade";
        public const string REGIME_ESPECIAL_DE_TRIBUTACAO = "U_TX_RegEspecialTributacao";
        public const string MOTIVO_DA_NAO_INFORMACAO_DO_NIF = "U_TX_cNaoNIF";
        public const string NCM = "U_TX_NcmNfse";
        public const string CODIGO_TRIBUTACAO_MUNICIPAL = "U_TX_cTribMun";
        public const string CODIGO_LOCAL_INCIDENCIA = "U_TX_idLocalIncidencia";
        /// <summary>
        /// The last three constants use a CAMPO_ prefix in their C# names, but their values take
        /// the same U_TX_ form as the rest.
        /// </summary>
        public const string CAMPO_DESCRICAO_EMAIL_CUSTOMIZADO = "U_TX_DescEmail";
        public const string CAMPO_ENDERECO_INFORMADO = "U_TX_EnderecoInformado";
        public const string CAMPO_TRIBUTACAO_SAO_PAULO_SP = "U_TX_TpTribSaoPauloSp";
    }
}
