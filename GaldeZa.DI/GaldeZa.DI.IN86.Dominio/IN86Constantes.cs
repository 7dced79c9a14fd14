/*
 * Holds the fixed values shared by code that builds the numbered files and registers: payment-term
 * and yes/no codes, an accepted list of document models, a list of SAP document numbers, short
 * file codes, display titles, and field widths. Nothing here has behaviour; every member is
 * static, so values are read straight from the class without an instance.
 */
namespace GaldeZa.DI.IN86.Dominio
{
    public static class IN86Constantes
    {
        /// <summary>
        /// These are const strings, so the compiler copies their text into each calling assembly;
        /// changing a value only reaches callers after they are rebuilt.
        /// </summary>
        public const string A_VISTA = "1";
        public const string A_PRAZO = "2";
        public const string SIM = "S";
        public const string NAO = "N";

        /// <summary>
        /// The strings keep their leading zeros, so "01" matches and "1" does not. The private
        /// setter stops the array from being replaced, but its elements can still be overwritten by
        /// index. The list holds 30 codes.
        /// </summary>
        public static string[] ModelosRegistroC100 { get; private set; } = { "01", "1B", "04", "55", "65", "06", "21", "22", "57", "24", "14", "15", "16", "13", "10", "11", "09", "08", "17", "25", "03", "07", "02", "20", "18", "26", "27", "60", "63", "67" };

        //Sap
        public static int[] DOCUMENTOS_MARKETING_SAP = { 13, 15, 16, 14, 13, 18, 20, 19, 21, 18 };

        /// <summary>
        /// Each code is its section number with the dots removed. For example, 4.2.1 gives "421"
        /// and 4.10.1 gives "4101". These are plain static fields rather than const or readonly, so
        /// they are read at run time and any assignment is seen by every reader.
        /// </summary>
        public static string ARQUIVO_4_2_1 = "421";
        public static string ARQUIVO_4_3_1 = "431";
        public static string ARQUIVO_4_3_2 = "432";
        public static string ARQUIVO_4_3_3 = "433";
        public static string ARQUIVO_4_3_4 = "434";
        public static string ARQUIVO_4_3_5 = "435";
        public static string ARQUIVO_4_3_6 = "436";
        public static string ARQUIVO_4_3_8 = "438";
        public static string ARQUIVO_4_3_9 = "439";
        public static string ARQUIVO_4_9_1 = "491";
        public static string ARQUIVO_4_9_4 = "494";
        public static string ARQUIVO_4_9_5 = "495";
        public static string ARQUIVO_4_10_1 = "4101";
        public static string ARQUIVO_4_10_2 = "4102";
        public static string ARQUIVO_4_10_4 = "4104";
        public static string ARQUIVO_4_10_5 = "4105";
        public static string ARQUIVO_4_10_6 = "4106";
        public static string ARQUIVO_4_11_1 = "4111";
        public static string ARQUIVO_4_11_2 = "4112";
        public static string ARQUIVO_4_11_3 = "4113";
        public static string ARQUIVO_4_11_4 = "4114";
        public static string ARQUIVO_4_11_5 = "4115";

        /// <summary>
        /// Most of these are display titles for the sections and files. Each title's suffix matches
        /// the ARQUIVO code of the same number. For example, REGISTROS_4_3_1 goes with
        /// ARQUIVO_4_3_1, which is "431". The 4.3.x and 4.9.x file titles begin with a space that
        /// is part of the string value, while the 4.2.1, 4.10.x and 4.11.x titles do not.
        /// </summary>
        public const string DADOS_CADASTRAIS = "Dados Cadastrais";
        public const string REGISTROS_4_2 = "Registros 4.2 - Fornecedor / Cliente";
        public const string REGISTROS_4_2_1 = "4.2.1 Arquivo de Fornecedores / Clientes";
        public const string REGISTROS_4_3 = "Registros 4.3 - Documentos Fiscais";
        public const string REGISTROS_4_3_1 = " 4.3.1 Arquivo Mestre de Mercadorias/Serviços - Notas Fiscais de Saída ou de Entrada Emitidas pela Pessoa Jurídica";
        public const string REGISTROS_4_3_2 = " 4.3.2 Arquivo de Itens de Mercadorias/Serviços - Notas Fiscais de Saída ou de Entrada Emitidas pela Pessoa Jurídica";
        public const string REGISTROS_4_3_3 = " 4.3.3 Arquivo Mestre de Mercadorias/Serviços (Entradas) – Emitidas por Terceiros";
        public const string REGISTROS_4_3_4 = " 4.3.4 Arquivo de Itens de Mercadorias/Serviços (Entradas) - Emitidas por Terceiros";
        public const string REGISTROS_4_3_5 = " 4.3.5 Arquivo Mestre de Notas Fiscais de Serviço Emitidas pela Pessoa Jurídica";
        public const string REGISTROS_4_3_6 = " 4.3.6 Arquivo de Itens de Notas Fiscais de Serviço Emitidas pela Pessoa Jurídica";
        public const string REGISTROS_4_3_8 = " 4.3.8 Arquivo Mestre de Notas Fiscais de Serviço Emitidas por Terceiro";
        public const string REGISTROS_4_3_9 = " 4.3.9 Arquivo de Itens de Notas Fiscais de Serviço Emitidas por terceiros";
        public const string REGISTROS_4_9 = "Registros 4.9 - Arquivos auxiliares";
        public const string REGISTROS_4_9_1 = " 4.9.1 Arquivo de Cadastro de Pessoas Jurídicas e Físicas – Cadastro Fornecedores/Clientes";
        public const string REGISTROS_4_9_4 = " 4.9.4 Arquivo Tabela de Natureza da Operação";
        public const string REGISTROS_4_9_5 = " 4.9.5 Arquivo Tabela de Mercadorias/Serviços";
        public const string REGISTRO_4_10 = "Registros 4.10 - Arquivos Complementares - Pis e Cofins";
        public const string REGISTRO_4_10_1 = "4.10.1 Arquivo Complementar de Registro de Saída de Mercadorias/Serviços";
        public const string REGISTRO_4_10_2 = "4.10.2 Arquivo Complementar de Registro de Saída de Serviços, Não Sujeitos ao ICMS";
        public const string REGISTRO_4_10_4 = "4.10.4 Arquivo Complementar de Registro de Entrada de Mercadorias/Serviços, emitidas pela própria PJ";
        public const string REGISTRO_4_10_5 = "4.10.5 Arquivo Complementar de Registro de Entrada de Mercadorias/Serviços, emitidas por terceiros";
        public const string REGISTRO_4_10_6 = "4.10.6 Arquivo Complementar de Registro de Entrada de Serviços, não sujeitos ao ICMS";
        public const string REGISTRO_4_11 = "4.11 Arquivos complementares – Retenção na fonte e Previdência Social";
        public const string REGISTRO_4_11_1 = "4.11.1 Arquivo complementar de registro de saída de Mercadorias/Serviços - Retenção na fonte e Previdência Social";
        public const string REGISTRO_4_11_2 = "4.11.2 Arquivo complementar de registro de saída de serviços, não sujeitos ao ICMS";
        public const string REGISTRO_4_11_3 = "4.11.3 Arquivo complementar de registro de entrada de Mercadorias/Serviços, emitidas pela própria PJ";
        public const string REGISTRO_4_11_4 = "4.11.4 Arquivo complementar de registro de entrada de Mercadorias/Serviços, emitidas por terceiros";
        public const string REGISTRO_4_11_5 = "4.11.5 Arquivo complementar de registro de entrada de serviços, não sujeitos ao ICMS";

        /// <summary>
        /// Size limits per field. The name suffix ties each limit to a file code: the _4_9_1 limits
        /// belong to file "491", the _4_3_2 limits to "432", and so on. The file 4.9.1 fields have
        /// different limits, for example 70 for name, 60 for address, and 8 for postal code.
        /// </summary>
        public const int TAMANHO_CAMPO_DESCRICAO_COMPLEMENTAR_ARQUIVO_4_3_4 = 45;
        public const int TAMANHO_CAMPO_DESCRICAO_COMPLEMENTAR_ARQUIVO_4_3_6 = 45;
        public const int TAMANHO_CAMPO_NOMEOURAZAOSOCIAL_ARQUIVO_4_9_1 = 70;
        public const int TAMANHO_CAMPO_ENDERECO_ARQUIVO_4_9_1 = 60;
        public const int TAMANHO_CAMPO_BAIRRO_ARQUIVO_4_9_1 = 20;
        public const int TAMANHO_CAMPO_MUNICIPIO_ARQUIVO_4_9_1 = 20;
        public const int TAMANHO_CAMPO_PAIS_ARQUIVO_4_9_1 = 20;
        public const int TAMANHO_CAMPO_CEP_ARQUIVO_4_9_1 = 8;
        public const int TAMANHO_CAMPO_UNIDADE_ARQUIVO_4_3_2 = 3;
        public const int TAMANHO_CAMPO_DESCRICAO_ARQUIVO_4_9_5 = 45;
        public const int TAMANHO_CAMPO_DESCRICAO_ARQUIVO_4_3_2 = 45;
        public const int TAMANHO_CAMPO_OBSERVACAO_ARQUIVO_4_3_1 = 45;
        public const int TAMANHO_CAMPO_IE_ARQUIVO_4_9_1 = 14;
        public const int TAMANHO_CAMPO_IM_ARQUIVO_4_9_1 = 14;
    }
}
