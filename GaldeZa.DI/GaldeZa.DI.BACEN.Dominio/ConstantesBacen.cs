/*
 * Holds the fixed codes and display texts used for BACEN remittance files, and builds lookup
 * tables that turn stored codes into readable labels. Each Obter method creates a new dictionary
 * from code to label and returns it paired with the name of the field it formats, so a caller can
 * apply the table to that column. Remittance type and period keys are single-letter strings, while
 * account nature and file status keys are integer enum values. The methods share no state and can
 * be called in any order.
 */
namespace GaldeZa.DI.BACEN.Dominio
{
    using GaldeZa.DI.BACEN.Dominio.Enumeradores;
    using GaldeZa.DI.COSIF.Dominio.ComunicacaoBACEN;
    using TaxOne.Tipos;
    using System;
    using System.Collections.Generic;

    public static class ConstantesBacen
    {
        /// <summary>
        /// Remittance type codes, matched to the _DESC labels below by ObterFormatacaoTipoRemessa;
        /// "I" is the same text as TIPO_PERIODO_APURACAO_INTERMEDIARIA, so a value's meaning
        /// depends on the field it came from.
        /// </summary>
        public const string TIPO_REMESSA_PRIMEIRA = "I";
        public const string TIPO_REMESSA_SUBSTITUICAO = "S";
        /// <summary>
        /// Environment and section labels are display texts, accented characters included.
        /// </summary>
        public const string AMBIENTE_HOMOLOGACAO = "Homologação";
        public const string AMBIENTE_PRODUÇÃO = "Produção";
        public const string TIPO_REMESSA_PRIMEIRA_DESC = "Primeira Remessa";
        public const string TIPO_REMESSA_SUBSTITUICAO_DESC = "Remessa De Substituição";
        public const string ABERTURA_IDENTIFICACAO = "Abertura e Identificação";
        public const string DEMONSTRACOES_FINANCEIRAS = "Demonstrações Financeiras";
        public const string BALANCO_PATRIMONIAL = "Balanço Patrimonial";
        public const string DEMONSTRACAO_RESULTADO = "Demonstrativo de Resultado";
        public const string DEMONSTRACAO_RESULTADO_ABRANGENTE = "Demonstrativo de Resultado Abrangente";
        public const string DEMOSTRACAO_FLUXO_CAIXA = "Demonstração dos Fluxos de Caixa";
        public const string DEMOSTRACAO_DAS_MUTACOES_DO_PATRIMONIO = "Demonstração das Mutações do Patrimônio";
        public const string COMUNICACAO_BACEN = "Comunicação BACEN";
        public const string COMUNICACAO_REGISTRO_9010_9011 = "Comunicação Registros 9010/9011";

        /// <summary>
        /// DETALHE and TIPO_DEBITO both hold "D", and TOTALIZADOR shares "T" with
        /// TIPO_PERIODO_APURACAO_TRIMESTRE, so these codes can only be told apart by the field they
        /// belong to.
        /// </summary>
        public const string TOTALIZADOR = "T";
        public const string DETALHE = "D";
        public const string TIPO_CREDITO = "C";
        public const string TIPO_DEBITO = "D";
        /// <summary>
        /// Period codes; each is paired with the DESCRICAO constant of the same suffix in
        /// ObterFormatacaoPeriodoApuracao.
        /// </summary>
        public const string TIPO_PERIODO_APURACAO_ANO = "A";
        public const string TIPO_PERIODO_APURACAO_SEMESTRE = "S";
        public const string TIPO_PERIODO_APURACAO_TRIMESTRE = "T";
        public const string TIPO_PERIODO_APURACAO_INTERMEDIARIA = "I";
        public const string DESCRICAO_PERIODO_APURACAO_ANO = "Ano";
        public const string DESCRICAO_PERIODO_APURACAO_SEMESTRE = "Semestre";
        public const string DESCRICAO_PERIODO_APURACAO_TRIMESTRE = "Trimestre";
        public const string DESCRICAO_PERIODO_APURACAO_INTERMEDIARIA = "Intermediária";

        /// <summary>
        /// Record identifiers, used exactly as written.
        /// </summary>
        public const string IDENTIFICACAO_9010 = "AINF9010";
        public const string IDENTIFICACAO_9011 = "AINF9011";
        public const string IDENTIFICACAO_4111 = "ACOS111";

        /// <summary>
        /// Names for base-date entries: a default name plus one short name per statement.
        /// </summary>
        public const string NOME_DT_BASE_PADRAO = "DtBase";
        public const string NOME_DT_BASE_BP = "BP";
        public const string NOME_DT_BASE_DRE = "DRE";
        public const string NOME_DT_BASE_DRA = "DRA";
        public const string NOME_DT_BASE_DFC = "DFC";
        public const string NOME_DT_BASE_DMP = "DMP";

        public const string NOME_VALOR_DT_BASE = "ValorDtBase";

        /// <summary>
        /// Maps the two remittance codes to their descriptions and keys the result by the
        /// TipoRemessa field name from BacenApuracao.
        /// </summary>
        public static KeyValuePair<string, Dictionary<object, string>> ObterFormatacaoTipoRemessa()
        {
            // A new dictionary is built on every call, so a caller that changes the returned table
            // does not affect any other caller.
            var tipoRemessaFormat = new Dictionary<object, string>();
            // Keys are strings here, so a lookup must pass the string "I" or "S"; a char 'I' boxed
            // as object would not match.
            tipoRemessaFormat.Add(ConstantesBacen.TIPO_REMESSA_PRIMEIRA, ConstantesBacen.TIPO_REMESSA_PRIMEIRA_DESC);
            tipoRemessaFormat.Add(ConstantesBacen.TIPO_REMESSA_SUBSTITUICAO, ConstantesBacen.TIPO_REMESSA_SUBSTITUICAO_DESC);
            return new KeyValuePair<string, Dictionary<object, string>>(BacenApuracao.FieldsName.TipoRemessa, tipoRemessaFormat);
        }

        /// <summary>
        /// Maps each account nature enum member to its description, keyed by the NaturezaConta
        /// field name taken from BalancoPatrimonial rather than from BacenApuracao.
        /// </summary>
        public static KeyValuePair<string, Dictionary<object, string>> ObterFormatacaoNaturezaConta()
        {
            var naturezaContaFormat = new Dictionary<object, string>();
            // Convert.ToInt32 stores the key as a boxed int, so a lookup must also pass an int:
            // looking up (object)NaturezaContaEnum.ContaDoAtivo finds nothing, because a boxed
            // enum never equals a boxed int.
            naturezaContaFormat.Add(Convert.ToInt32(NaturezaContaEnum.ContaDoAtivo), NaturezaContaEnum.ContaDoAtivo.GetDescription());
            naturezaContaFormat.Add(Convert.ToInt32(NaturezaContaEnum.ContaDoPassivo), NaturezaContaEnum.ContaDoPassivo.GetDescription());
            naturezaContaFormat.Add(Convert.ToInt32(NaturezaContaEnum.PatrimonioLiquido), NaturezaContaEnum.PatrimonioLiquido.GetDescription());
            naturezaContaFormat.Add(Convert.ToInt32(NaturezaContaEnum.ContasDeResultado), NaturezaContaEnum.ContasDeResultado.GetDescription());
            naturezaContaFormat.Add(Convert.ToInt32(NaturezaContaEnum.ContasDeCompensacao), NaturezaContaEnum.ContasDeCompensacao.GetDescription());
            // Dictionary.Add throws ArgumentException if two of these members share the same
            // integer value.
            naturezaContaFormat.Add(Convert.ToInt32(NaturezaContaEnum.Outras), NaturezaContaEnum.Outras.GetDescription());
            return new KeyValuePair<string, Dictionary<object, string>>(BalancoPatrimonial.FieldsName.NaturezaConta, naturezaContaFormat);
        }
        
        /// <summary>
        /// Builds the period code table of four string keys and returns it under the
        /// PeriodoApuracao field name.
        /// </summary>
        public static KeyValuePair<string, Dictionary<object, string>> ObterFormatacaoPeriodoApuracao()
        {
            var periodoApuracaoFormat = new Dictionary<object, string>();
            periodoApuracaoFormat.Add(ConstantesBacen.TIPO_PERIODO_APURACAO_ANO, ConstantesBacen.DESCRICAO_PERIODO_APURACAO_ANO);
            periodoApuracaoFormat.Add(ConstantesBacen.TIPO_PERIODO_APURACAO_SEMESTRE, ConstantesBacen.DESCRICAO_PERIODO_APURACAO_SEMESTRE);
            periodoApuracaoFormat.Add(ConstantesBacen.TIPO_PERIODO_APURACAO_TRIMESTRE, ConstantesBacen.DESCRICAO_PERIODO_APURACAO_TRIMESTRE);
            periodoApuracaoFormat.Add(ConstantesBacen.TIPO_PERIODO_APURACAO_INTERMEDIARIA, ConstantesBacen.DESCRICAO_PERIODO_APURACAO_INTERMEDIARIA);
            return new KeyValuePair<string, Dictionary<object, string>>(BacenApuracao.FieldsName.PeriodoApuracao, periodoApuracaoFormat);
        }

        /// <summary>
        /// Unlike the other builders, the column name comes from the caller, so the same status
        /// table can format any column that stores a status value.
        /// </summary>
        public static KeyValuePair<string, Dictionary<object, string>> ObterFormatacaoStatusArquivoBacen(string nomeColuna)
        {
            var statusArquivoBacenFormat = new Dictionary<object, string>();
            // Sixteen status members are added, each keyed by its integer value with the text from
            // GetDescription; a stored status outside these values has no entry in the table.
            statusArquivoBacenFormat.Add(Convert.ToInt32(StatusEnvioArquivoBACENEnum.Nenhum), StatusEnvioArquivoBACENEnum.Nenhum.GetDescription());
            statusArquivoBacenFormat.Add(Convert.ToInt32(StatusEnvioArquivoBACENEnum.ProtocoloGerado), StatusEnvioArquivoBACENEnum.ProtocoloGerado.GetDescription());
            statusArquivoBacenFormat.Add(Convert.ToInt32(StatusEnvioArquivoBACENEnum.ArquivoDisponívelDownload), StatusEnvioArquivoBACENEnum.ArquivoDisponívelDownload.GetDescription());
            statusArquivoBacenFormat.Add(Convert.ToInt32(StatusEnvioArquivoBACENEnum.TransmissaoIniciada), StatusEnvioArquivoBACENEnum.TransmissaoIniciada.GetDescription());
            statusArquivoBacenFormat.Add(Convert.ToInt32(StatusEnvioArquivoBACENEnum.TransmissaoFinalizada), StatusEnvioArquivoBACENEnum.TransmissaoFinalizada.GetDescription());
            statusArquivoBacenFormat.Add(Convert.ToInt32(StatusEnvioArquivoBACENEnum.ArquivoProcessoMontagemOuValidacaoFormato), StatusEnvioArquivoBACENEnum.ArquivoProcessoMontagemOuValidacaoFormato.GetDescription());
            statusArquivoBacenFormat.Add(Convert.ToInt32(StatusEnvioArquivoBACENEnum.ArquivoRecebidoBacen), StatusEnvioArquivoBACENEnum.ArquivoRecebidoBacen.GetDescription());
            statusArquivoBacenFormat.Add(Convert.ToInt32(StatusEnvioArquivoBACENEnum.ArquivoEntregueParaDestinatario), StatusEnvioArquivoBACENEnum.ArquivoEntregueParaDestinatario.GetDescription());
            statusArquivoBacenFormat.Add(Convert.ToInt32(StatusEnvioArquivoBACENEnum.ArquivoProcessamentoAplicaçãoNegocio), StatusEnvioArquivoBACENEnum.ArquivoProcessamentoAplicaçãoNegocio.GetDescription());
            statusArquivoBacenFormat.Add(Convert.ToInt32(StatusEnvioArquivoBACENEnum.ArquivoAceito), StatusEnvioArquivoBACENEnum.ArquivoAceito.GetDescription());
            statusArquivoBacenFormat.Add(Convert.ToInt32(StatusEnvioArquivoBACENEnum.ArquivoCancelado), StatusEnvioArquivoBACENEnum.ArquivoCancelado.GetDescription());
            statusArquivoBacenFormat.Add(Convert.ToInt32(StatusEnvioArquivoBACENEnum.ArquivoInconsistente), StatusEnvioArquivoBACENEnum.ArquivoInconsistente.GetDescription());
            statusArquivoBacenFormat.Add(Convert.ToInt32(StatusEnvioArquivoBACENEnum.ArquivoRejeitado), StatusEnvioArquivoBACENEnum.ArquivoRejeitado.GetDescription());
            statusArquivoBacenFormat.Add(Convert.ToInt32(StatusEnvioArquivoBACENEnum.DownloadIniciado), StatusEnvioArquivoBACENEnum.DownloadIniciado.GetDescription());
            statusArquivoBacenFormat.Add(Convert.ToInt32(StatusEnvioArquivoBACENEnum.DownloadFinalizado), StatusEnvioArquivoBACENEnum.DownloadFinalizado.GetDescription());
            statusArquivoBacenFormat.Add(Convert.ToInt32(StatusEnvioArquivoBACENEnum.ErroInterno), StatusEnvioArquivoBACENEnum.ErroInterno.GetDescription());
            // A null nomeColuna is accepted here, because the KeyValuePair constructor does not
            // check its key.
            return new KeyValuePair<string, Dictionary<object, string>>(nomeColuna, statusArquivoBacenFormat);
        }
    }
}
